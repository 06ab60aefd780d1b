/*
 * Drives a post-score panel. On start it finds the FacebookInterface by tag, points the message
 * label at a localization key, fills the player's score into its "[number]" placeholder, and
 * starts a login if none is active. PostMessage is reached from the post button and either logs in
 * or posts the label text. Cancel asks SceneManager to hide the panel.
 */
using UnityEngine;

public class FacebookPost : MonoBehaviour
{
    public GameObject SceneManager;
    public GameObject Message;
    public GameObject Player;
    private FacebookInterface facebook;

	// Use this for initialization
	void Start () 
    {
        GameObject fbobject = GameObject.FindWithTag("FacebookInterface");
        this.facebook = fbobject.GetComponent<FacebookInterface>();

        Message.GetComponent<UILocalize>().key = "FacebookPostMessageGOOGLE";
        Message.GetComponent<UILabel>().text = Message.GetComponent<UILabel>().text.Replace("[number]", Player.GetComponent<Player>().Score.ToString());

		if (!this.facebook.IsLoggedIn())
		{
			this.facebook.LogIn();
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
        Message.GetComponent<UILabel>().text = Message.GetComponent<UILabel>().text.Replace("[number]", Player.GetComponent<Player>().Score.ToString());
	}

    public void Cancel()
    {
        SceneManager.GetComponent<SceneManager>().HideFacebookPost();
    }

    public void PostMessage()
    {
		if (!this.facebook.IsLoggedIn())
		{
       		this.facebook.LogIn();
		}
		else
		{
        	this.facebook.Post(this.Message.GetComponent<UILabel>().text);
		}
    }

    public void Hide()
    {
        GameObject.Destroy(gameObject);
    }
}
