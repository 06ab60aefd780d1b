/*
 * Button script whose Start, Update and OnClick handlers do nothing.
 */
using UnityEngine;

public class BuyCoinsBtnValue4 : MonoBehaviour 
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
    }
}
