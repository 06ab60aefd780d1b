using UnityEngine;

public class TwitterTweetBtnBack : MonoBehaviour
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
		transform.parent.parent.GetComponent<TwitterTweet>().Cancel ();
	}
}
