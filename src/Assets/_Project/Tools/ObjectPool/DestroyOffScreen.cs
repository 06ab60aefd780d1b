using UnityEngine;

public class DestroyOffScreen : MonoBehaviour
{
    static Transform mainCameraTransform = null;

    public bool useRenderer;

    Renderer testRenderer;

    // Use this for initialization
    void Start()
    {
        if (useRenderer)
        {
            testRenderer = gameObject.GetComponentInChildren<Renderer>();
        }
        if (mainCameraTransform == null)
        {
            GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
            mainCameraTransform = camera.transform;
        }
    }

	// Update is called once per frame
	void Update () 
	{
		if( transform.position.x < mainCameraTransform.position.x)
		{
            if (testRenderer == null || (testRenderer != null && testRenderer.isVisible == false))
            {
                // This object is behind the camera now, respawn this or destroy it
                ObjectPoolManager.ObjectDestroyed(gameObject);
            }
		}
	}
}
