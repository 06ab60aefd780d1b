/*
 * Resets the remaining trigger count to the reminder amount, saves PlayerPrefs and hides the rate
 * popup through its scene manager.
 */
using UnityEngine;

public class RateThisLater : MonoBehaviour
{

    void OnClick()
    {
        Debug.Log("Rate this later");
        PlayerPrefs.SetInt(RatePopUp.prefNumTriggersLeft, RatePopUp.numRemindTriggers);
        PlayerPrefs.Save();
        transform.parent.parent.GetComponent<RatePopUp>().sceneManager.HideRateAppPopUp();
    }
}
