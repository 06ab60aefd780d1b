using UnityEngine;

// Facebook through the Facebook plug-in. Found by the tag "FacebookInterface".
public class FacebookInterface : MonoBehaviour
{
    public bool IsLoggedIn()
    {
        return FacebookAndroid.isSessionValid();
    }

    public void LogIn()
    {
        FacebookAndroid.login();
    }

    public void Post(string message)
    {
        FacebookAndroid.postMessage(message);
    }
}
