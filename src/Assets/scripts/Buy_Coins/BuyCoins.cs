/*
 * Runs the coin-store screen. On start it registers itself as the StoreInterface's BuyScreen, logs
 * an analytics event and disables the block-ads button if ads are already locked. While the public
 * isPurchasing flag is true, Update dims the screen and pulses the back label. PurchaseSucceed or
 * PurchaseFailed then show a result and start a two-second wait, after which Update clears the
 * flags and sets purchaseDone. Later frames restore the Back label, hide the dimming sprite and
 * enable the colliders in CollisionItems. GoBack does nothing while a purchase is under way.
 */
using UnityEngine;

public class BuyCoins : MonoBehaviour
{
    public GameObject SceneManager;
    
    public GameObject BlockAdsButton;
    
    public GameObject Black;
    public GameObject[] CollisionItems;
    
    public GameObject BackLabelObject;
    public UILabel BackLabel;
    
    private UISprite BlackSprite;
    public UILabel BlockAdsLabel;
    
    public bool isPurchasing;
    protected bool isWaiting;
    protected bool purchaseDone;
    
    private float startWaitTime;
    private Localization localization;
    
    private void Start()
    {
        // Requires an object tagged LocalizationManager; if none exists, this chain throws a
        // NullReferenceException.
        localization = GameObject.FindGameObjectWithTag("LocalizationManager").GetComponent<LocalizationManager>().TextObject.GetComponent<Localization>();
        
        BlackSprite = Black.GetComponent<UISprite>();
        BlackSprite.enabled = false;
        
        GameObject storeObject = GameObject.FindGameObjectWithTag("StoreInterface");
        
        if (storeObject != null)
        {
            StoreInterface store = storeObject.GetComponent<StoreInterface>();
            
            if (store != null)
            {
                store.StoreStartInitialization();
                store.BuyScreen = gameObject;
            }
        }
        
        if (FlurryAdapter.adapter != null)
        {
            Debug.Log("******************************** OPEN COIN STORE ***************************");
            FlurryAdapter.adapter.LogEvent("Opened Coin Store");
        }
        
        if (PlayerInfo.Instance.AdsLocked == 1)
        {
            BlockAdsButton.GetComponent<BoxCollider>().enabled = false;
            BlockAdsLabel.text = localization.Get("AdsBlocked");
        }
    }
    
    private void Update()
    {
        if (isPurchasing)
        {
            // Cleared here so that the restore branch below cannot run until this purchase's own
            // wait has finished.
            purchaseDone = false;
            BlackSprite.enabled = true;
            
            if (isWaiting)
            {
                // Worked example: PurchaseSucceed at Time.time 10.0, then at 12.1 the difference
                // is 2.1 > 2.0, so the flags clear and purchaseDone is set for the next frame.
                if (Time.time - startWaitTime > 2.0f)
                {
                    isWaiting = false;
                    isPurchasing = false;
                    
                    startWaitTime = 0;
                    
                    purchaseDone = true;
                }
            }
            else
            {
                BackLabel.text = localization.Get("Waiting");
                
                // A new one-second tween starts only when the colour sits exactly at clear or
                // white, so frames in between start nothing and the label fades back and forth.
                if (BackLabel.color.Equals(Color.clear))
                {                
                    TweenColor.Begin(BackLabelObject, 1.0f, Color.white);
                }
                else if (BackLabel.color.Equals(Color.white))
                {
                    TweenColor.Begin(BackLabelObject, 1.0f, Color.clear);
                }
            }
        }
        else if (purchaseDone)
        {
            BlackSprite.enabled = false;
            BackLabel.text = localization.Get("Back");
            TweenColor.Begin(BackLabelObject, 0f, Color.white);
            TurnOnCollision();
        }
    }

    public void GoBack()
    {
        // Blocks leaving the screen while a purchase is pending or waiting.
        if (isPurchasing)
        {
            return;
        }

        this.SceneManager.GetComponent<SceneManager>().HideBuyCoins();
    }

    public void Hide()
    {
        Destroy(gameObject);
    }
    
    public void PurchaseSucceed()
    {
        BackLabel.text = localization.Get("Done");
        // A zero-length tween forces the label to full white at once, since the pulse may have
        // left it clear.
        TweenColor.Begin(BackLabelObject, 0f, Color.white);
        startWaitTime = Time.time;
        
        // The timer branch in Update only runs while isPurchasing is still true.
        isWaiting = true;
    }
    
    public void PurchaseFailed()
    {
        BackLabel.text = localization.Get("Failed");
        TweenColor.Begin(BackLabelObject, 0f, Color.white);
        startWaitTime = Time.time;
        
        isWaiting = true;
    }

    private void TurnOffCollision()
    {
        foreach (GameObject collidingObject in CollisionItems)
        {
            collidingObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void TurnOnCollision()
    {
        foreach (GameObject collidingObject in CollisionItems)
        {
            collidingObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
