/*
 * Fills the end-of-run screen with the player's score, distance and coins. It shows a full-screen
 * ad every few runs, turning off the colliders in CollisionItems until the ad closes. Button
 * scripts broadcast Home, TryAgain or Store to it; each hands off to SceneManager, resets the ad
 * flag and destroys this screen.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour
{
    public GameObject SceneManager;

    public GameObject Player;
    public GameObject Background;
    public GameObject TryAgainButton;
    public GameObject TryAgainButtonBack;
    public GameObject TryAgainButtonText;
    public GameObject HomeButton;
    public GameObject HomeButtonBack;
    public GameObject HomeButtonText;
    public GameObject StoreButton;
    public GameObject StoreButtonBack;
    public GameObject StoreButtonText;
    public GameObject FacebookButton;
    public GameObject FacebookButtonBack;
    public GameObject FacebookButtonText;
    public GameObject TwitterButton;
    public GameObject TwitterButtonBack;
    public GameObject TwitterButtonText;
    public GameObject Score;
    public GameObject Distance;
    public GameObject Coins;
    
    public GameObject[] CollisionItems;

    /// <summary>
    /// Static flags persist across end screens; showedAd stops a screen from being counted again
    /// until Home, TryAgain or Store resets it.
    /// </summary>
    private static bool showedAd = false;
    /// <summary>
    /// Counts down once per counted end screen.
    /// </summary>
    private static int timesLeftUntilShowAd = 3;

    private void Start()
    {
        Player playerScript = this.Player.GetComponent<Player>();
        Score.GetComponent<UILabel>().text = playerScript.Score.ToString();
        int dis = (int)playerScript.Distance;
        Distance.GetComponent<UILabel>().text = dis.ToString();
        Coins.GetComponent<UILabel>().text = playerScript.Coins.ToString();

        // Trace from 3: screens one and two take it to 2 and 1, screen three reaches 0, resets to
        // 5 and tries an ad. Later ads come on screens 8, 13 and so on.
        if (!showedAd)
        {
            showedAd = true;
            --timesLeftUntilShowAd;
            
            if (timesLeftUntilShowAd <= 0)
            {
                timesLeftUntilShowAd = 5;

                // Colliders go off only if the ad is actually shown; AdSpaceClosed turns them back
                // on.
                if (FlurryAdapter.AttemptToShowFullScreenAd(1, AdSpaceClosed))
                {
                    TurnOffCollision();
                }
            }
        }
        
        // Both share buttons are removed whenever this screen starts.
        Destroy(FacebookButton);
        Destroy(TwitterButton);
    }

    void AdSpaceClosed(string adSpace)
    {
        TurnOnCollision();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Private but still reached, because Unity's BroadcastMessage calls non-public methods.
    /// </summary>
    private void Home()
    {
        this.SceneManager.GetComponent<SceneManager>().RebootToMain();
        showedAd = false;
        Hide();
    }

    private void TryAgain()
    {
        this.SceneManager.GetComponent<SceneManager>().RestartGame();
        showedAd = false;
        Hide();
    }

    private void Hide()
    {
        Destroy(this.gameObject);
    }

    private void Store()
    {
        this.SceneManager.GetComponent<SceneManager>().ShowStore();
        showedAd = false;
        Hide();
    }

    private void ShowTwitterAuthorize()
    {
        this.SceneManager.GetComponent<SceneManager>().ShowTwitterAuthorize();
    }

    private void ShowTwitterTweet()
    {
        this.SceneManager.GetComponent<SceneManager>().ShowTwitterTweet();
    }

    private void ShowFacebookPost()
    {
        this.SceneManager.GetComponent<SceneManager>().ShowFacebookPost();
    }

    private void TurnOffCollision()
    {
        foreach (GameObject collidingObject in CollisionItems)
        {
            // A null entry ends the loop, so items after it keep their current collider state.
            if (collidingObject == null)
            {
                return;
            }
            
            collidingObject.GetComponent<BoxCollider>().enabled = false;
        }

        return;
    }

    private void TurnOnCollision()
    {
        foreach (GameObject collidingObject in CollisionItems)
        {
            if (collidingObject == null)
            {
                return;
            }

            collidingObject.GetComponent<BoxCollider>().enabled = true;
        }

        return;
    }
}
