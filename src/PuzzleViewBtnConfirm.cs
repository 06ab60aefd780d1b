/*
 * The puzzle view's confirm button. UpdateInfo puts it in select or purchase mode, which also sets
 * its label's localization key, and a click calls the matching method on the PuzzleView two levels
 * up.
 */
using UnityEngine;

public class PuzzleViewBtnConfirm : MonoBehaviour
{
    public GameObject ButtonLabel;
    /// <summary>
    /// The default is false, so a click before either setter runs goes to PurchaseCharacter.
    /// </summary>
    private bool shouldSelect = false;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetToSelect()
    {
        shouldSelect = true;
        ButtonLabel.GetComponent<UILocalize>().key = "Select";
    }

    public void SetToPurchase()
    {
        shouldSelect = false;
        ButtonLabel.GetComponent<UILocalize>().key = "Purchase";
    }

    void OnClick()
    {
        if(shouldSelect)
        {
            gameObject.transform.parent.parent.GetComponent<PuzzleView>().SelectCharacter();
        }
        else
        {
            gameObject.transform.parent.parent.GetComponent<PuzzleView>().PurchaseCharacter();
        }
    }
}
