/*
 * Stores 1 in the never-show preference, saves it and hides the rate popup.
 */
using UnityEngine;

public class RateThisNever : MonoBehaviour
{

    void OnClick()
    {
        Debug.Log("Never ask again");
        PlayerPrefs.SetInt(RatePopUp.prefNeverShow, 1);
        PlayerPrefs.Save();
        transform.parent.parent.GetComponent<RatePopUp>().sceneManager.HideRateAppPopUp();
    }
}
