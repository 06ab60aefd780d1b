using UnityEngine;

public class TwitterTweetBtnPost : MonoBehaviour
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
		transform.parent.parent.GetComponent<TwitterTweet>().PostTweet ();
	}
}
