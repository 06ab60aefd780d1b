using UnityEngine;

public class StoreBtnBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick(){
        transform.parent.parent.BroadcastMessage("GoBack");
    }
}
