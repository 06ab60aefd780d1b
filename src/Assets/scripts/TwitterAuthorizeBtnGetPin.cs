using UnityEngine;

public class TwitterAuthorizeBtnGetPin : MonoBehaviour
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
