// Stands in for the Prime31 Twitter and Facebook plug-ins for Android: a local sign-in, no network.
// Logging in succeeds at once and the signed-in user is remembered for the session; each post is
// recorded in the public list `posts`, which tests can read.
using System.Collections.Generic;

public static class TwitterAndroid
{
	public static List<string> posts = new List<string>();
	private static string user;

	public static bool isLoggedIn()
	{
		return user != null;
	}

	public static void showLoginDialog()
	{
		user = "local user";
	}

	public static void postUpdate(string status)
	{
		if (isLoggedIn())
		{
			posts.Add(status);
		}
	}
}

public static class FacebookAndroid
{
	public static List<string> posts = new List<string>();
	private static string user;

	public static bool isSessionValid()
	{
		return user != null;
	}

	public static void login()
	{
		user = "local user";
	}

	public static void postMessage(string message)
	{
		if (isSessionValid())
		{
			posts.Add(message);
		}
	}
}
