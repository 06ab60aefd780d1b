/*
 * Opens the Android store page built from RatePopUp's URL parts, records the current release
 * number as rated, saves PlayerPrefs and hides the rate popup.
 */
using UnityEngine;

public class RateThisApp : MonoBehaviour
{

    void OnClick()
    {
        string url = RatePopUp.androidBaseURL + RatePopUp.androidAppID;
        Application.OpenURL(url);

        PlayerPrefs.SetInt(RatePopUp.prefLastVerRated, ReleaseVersion.number);
        PlayerPrefs.Save();
        transform.parent.parent.GetComponent<RatePopUp>().sceneManager.HideRateAppPopUp();
    }
}
