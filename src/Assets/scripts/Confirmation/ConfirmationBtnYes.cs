/*
 * On click, calls Yes on the grandparent's Confirmation component.
 */
using UnityEngine;

public class ConfirmationBtnYes : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        transform.parent.parent.GetComponent<Confirmation>().Yes();
    }
}
