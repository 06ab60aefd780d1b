using UnityEngine;

public class TwitterAuthorizeBtnAuthorize : MonoBehaviour
{


	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnClick ()
	{

	}
}
