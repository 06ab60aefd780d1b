/*
 * A yes/no dialog. Yes and No hide it through SceneManager, then broadcast Confirm or Cancel to
 * the object given to SetConfirmingObject, which must be set before either is called.
 */
using UnityEngine;

public class Confirmation : MonoBehaviour
{
    public GameObject SceneManager;
    private GameObject InteractingObject;
    
    public GameObject Message;
    
    void Start()
    {
    }

    void Update()
    {
    }

    public void Yes()
    {
        this.SceneManager.GetComponent<SceneManager>().HideConfirmation();
        InteractingObject.BroadcastMessage("Confirm");
    }

    public void No()
    {
        this.SceneManager.GetComponent<SceneManager>().HideConfirmation();
        InteractingObject.BroadcastMessage("Cancel");
    }

    public void SetConfirmingObject(GameObject confirm)
    {
        InteractingObject = confirm;
    }

    public void SetMessage(string message)
    {
        // Sets a localization key, not display text; UILocalize resolves the shown string.
        Message.GetComponent<UILocalize>().key = message;
    }
    
    public void Hide()
    {
        Destroy(this.gameObject);
    }
}
