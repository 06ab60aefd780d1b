using UnityEngine;

public class StoreBtnMoreCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick(){

        GameObject sceneManager = GameObject.FindWithTag("SceneManager");
        if(sceneManager != null){
            sceneManager.GetComponent<SceneManager>().ShowBuyCoins();
        }

    }
}
