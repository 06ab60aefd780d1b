/*
 * On click, calls No on the grandparent's Confirmation component.
 */
using UnityEngine;

public class ConfirmationBtnNo : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.GetComponent<Confirmation>().No();
    }
}
