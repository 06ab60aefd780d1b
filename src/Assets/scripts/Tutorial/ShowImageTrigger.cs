/*
 * Shows a tutorial image once per activation. The first entry instantiates the prefab at the UI
 * camera anchor and parents it there, and PoolStart resets the flag so a pooled block can show it
 * again.
 */
using UnityEngine;

public class ShowImageTrigger : MonoBehaviour {
    public GameObject tutorialGUIPrefab;
    private bool activated = false;
	// Use this for initialization
	void Start () {
        activated = false;
	}

    void PoolStart()
    {
        Start();
    }

    void OnTriggerEnter(Collider collider)
    {
        if(activated || tutorialGUIPrefab == null)
        {
            return;
        }

        GameObject uiCameraAnchor = GameObject.FindWithTag("UICameraAnchor");
        // x and y follow the anchor while z is fixed at 1.
        GameObject instance = (GameObject)Instantiate(tutorialGUIPrefab, 
            new Vector3(uiCameraAnchor.transform.position.x, uiCameraAnchor.transform.position.y, 1), 
            uiCameraAnchor.transform.rotation);
        instance.transform.parent = uiCameraAnchor.transform;
        // Setting localScale after parenting makes the image take the anchor's scale, instead of
        // the world scale it had before parenting.
        instance.transform.localScale = new Vector3(1, 1, 1);

        activated = true;
    }
}
