/*
 * The first splash screen. It plays SplashIntro over a black background, and its colour methods
 * tween the background and logo to white or to black over one second. ShowMainMenu moves the game
 * to GS_SPLASH2, not to the main menu.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    public GameObject SceneManager;
    public GameObject Background;
    public GameObject Logo;

    // Use this for initialization
	void Start ()
    {
        animation.Play("SplashIntro");

        Background.GetComponent<UISprite>().spriteName = "gui_Black";
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void ShowMainMenu()
    {
        SceneManager.BroadcastMessage("ChangeState", GameState.GS_SPLASH2);
    }

    void IntroColorChange()
    {
        TweenColor.Begin(Background, 1.0f, Color.white);
        TweenColor.Begin(Logo, 1.0f, Color.white);
    }

    void OutroColorChange()
    {
        TweenColor.Begin(Background, 1.0f, Color.black);
        TweenColor.Begin(Logo, 1.0f, Color.black);
    }

    void Hide()
    {
        Destroy(gameObject);
    }
}
