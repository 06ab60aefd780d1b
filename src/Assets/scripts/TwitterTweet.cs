/*
 * Puts the player's score into a localized message and posts it through a TwitterInterface found
 * by tag. It asks the player to log in at start when not logged in. Post does the same check, but
 * when it has to ask for a login it does not post, so the player must press post again. Cancel
 * asks the SceneManager to hide the panel.
 */
using UnityEngine;

public class TwitterTweet : MonoBehaviour
{
	public GameObject SceneManager;
	public GameObject Tweet;
	public GameObject Player;

	private TwitterInterface Twitter;

	// Use this for initialization
	void Start ()
	{
		// FindWithTag returns null when no object has the tag, and the GetComponent call then
		// throws.
		GameObject twitter = GameObject.FindWithTag ( "TwitterInterface" );
		Twitter = twitter.GetComponent<TwitterInterface>();
		Tweet.GetComponent<UILocalize> ().key = "FacebookPostMessageGOOGLE";
		// Update repeats this replacement every frame; once "[number]" has been replaced, the text
		// has nothing left to change.
		Tweet.GetComponent<UILabel> ().text = Tweet.GetComponent<UILabel> ().text.Replace ( "[number]", Player.GetComponent<Player>().Score.ToString () );

		if ( !Twitter.IsLoggedIn () )
		{
			Twitter.LogIn ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Tweet.GetComponent<UILabel> ().text = Tweet.GetComponent<UILabel> ().text.Replace ( "[number]", Player.GetComponent<Player>().Score.ToString () );
	}

	public void Cancel ()
	{
		SceneManager.GetComponent<SceneManager> ().HideTwitterTweet ();
	}

	public void PostTweet ()
	{
		if ( !Twitter.IsLoggedIn () )
		{
			Twitter.LogIn ();
			return;
		}

		// The posted text is whatever the label shows at that moment.
		Twitter.Tweet (Tweet.GetComponent<UILabel> ().text);
	}

	public void Hide ()
	{
		Destroy(this.gameObject);
	}
}
