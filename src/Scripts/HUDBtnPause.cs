using UnityEngine;

public class HUDBtnPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnClick()
	{
		//for some reason this button is able to fire even when the time scale is 0, which is wierd
		if (Time.timeScale == 0)
		{
			return;
		}

        GameObject sceneManager = GameObject.FindWithTag("SceneManager");
        sceneManager.GetComponent<SceneManager>().storedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        transform.parent.parent.GetComponent<HUD>().Pause();
	}
}
