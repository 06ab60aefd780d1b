/*
 * The second splash screen. It starts the background and logo black and plays SplashIntro, and its
 * colour methods fade both over one second. ShowMainMenu broadcasts ChangeState with GS_MAINMENU
 * to the scene manager object and its children.
 */
using UnityEngine;

public class SplashScreen2 : MonoBehaviour
{
    public GameObject SceneManager;
    public GameObject Background;
    public GameObject Logo;

    // Use this for initialization
	void Start ()
    {
        // Both colours are set to black before the animation starts, so the first fade begins from
        // black.
        Background.GetComponent<UISprite>().color = Color.black;
        Logo.GetComponent<UISprite>().color = Color.black;
        animation.Play("SplashIntro");
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void ShowMainMenu()
    {
        SceneManager.BroadcastMessage("ChangeState", GameState.GS_MAINMENU);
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
