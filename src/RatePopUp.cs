/*
 * Decides when to show a rating prompt, keeping its state in PlayerPrefs for each release.
 * DecrementTrigger counts the stored trigger total down while prompting is still allowed. Once
 * that total reaches zero, ShouldShowRatePopUp starts a web request and must be polled on later
 * calls until it reports the outcome. The pending request sits in a static field that all calls
 * share.
 */
using UnityEngine;

public class RatePopUp : MonoBehaviour
{

    public static int numInitialTriggers = 10;
    public static int numRemindTriggers = 7;
    public static string iosAppID = "YOUR_IOS_APP_ID";//apple
	
	public static string androidAppID = "YOUR_PACKAGE_NAME";// android
    public static string amazonAppID = "YOUR_PACKAGE_NAME"; //amazon
    public static string iosBaseURL = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=";//ios constant
    public static string androidBaseURL = "market://details?id=";//android constant
    public static string amazonBaseURL = "amzn://apps/android?p=";//amazon constant
    public static string currentVersionID = "0";

    public static string prefNeverShow = "Rate_NeverShow";  // Save as int - 0=false and 1=true
    public static string prefLastVerRated = "Rate_LastRatedVersion";
    public static string prefNumTriggersLeft = "Rate_NumTriggersLeft";


    static bool testing = false;

    /// <summary>
    /// Prompting is allowed unless the never-show flag is 1 or the last rated version equals
    /// ReleaseVersion.number; the testing flag overrides both.
    /// </summary>
    static bool ShouldProcess()
    {
        if ((PlayerPrefs.GetInt(prefNeverShow, 0) == 0) && (PlayerPrefs.GetInt(prefLastVerRated, -1) != ReleaseVersion.number))
        {
            return true;
        }
        else if (testing)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void DecrementTrigger()
    {
        if (ShouldProcess())
        {
            // A missing key reads as numInitialTriggers, so the first call stores 9 when the
            // default is 10.
            PlayerPrefs.SetInt(prefNumTriggersLeft, (PlayerPrefs.GetInt(prefNumTriggersLeft, numInitialTriggers) - 1));
            PlayerPrefs.Save();
        }
    }

    static WWW connectionTesting;
    /// <summary>
    /// A count at or below zero starts the request and returns RPUC_TESTING. Later calls return
    /// RPUC_TESTING until it finishes, then RPUC_SUCCEEDED if there was no error, otherwise
    /// RPUC_FAILED.
    /// </summary>
    public static RatePopUpConnection ShouldShowRatePopUp()
    {
        
        RatePopUpConnection response = RatePopUpConnection.RPUC_FAILED;
        if (connectionTesting != null)
        {
            if (connectionTesting.isDone)
            {
                if (connectionTesting.error == null)
                {
                    response = RatePopUpConnection.RPUC_SUCCEEDED;
                }
                // Clearing the field lets a later call start a fresh check.
                connectionTesting = null;
            }
            else
            {
                response = RatePopUpConnection.RPUC_TESTING;
            }
        }
        else if (ShouldProcess())
        {
            int triggerCount = PlayerPrefs.GetInt(prefNumTriggersLeft, numInitialTriggers);

            if ((triggerCount <= 0) || testing)
            {
                connectionTesting = new WWW("http://www.google.com");
                response = RatePopUpConnection.RPUC_TESTING;
            }
        }

        return response;
    }

    public SceneManager sceneManager;
    public void Hide()
    {
        Destroy(gameObject);
    }
}
