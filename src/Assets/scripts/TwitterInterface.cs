using UnityEngine;

// Twitter through the Twitter plug-in. Found by the tag "TwitterInterface".
public class TwitterInterface : MonoBehaviour
{
	public bool IsLoggedIn ()
	{
		return TwitterAndroid.isLoggedIn ();
	}

	public void LogIn ()
	{
		TwitterAndroid.showLoginDialog ();
	}

	public void Tweet (string message)
	{
		TwitterAndroid.postUpdate ( message );
	}
}
