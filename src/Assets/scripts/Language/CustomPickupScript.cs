using UnityEngine;

public class CustomPickupScript : MonoBehaviour {
	
	public Material english;
	public Material chinese;
	
	
	// Use this for initialization
	void Start () {
		gameObject.renderer.material = chinese;
	}
	
	// Update is called once per frame
	void Update () {

	}

		
}
