using UnityEngine;

public class OptionsComboCheck : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnActivate()
	{
		bool isChecked = this.gameObject.GetComponent<UICheckbox>().isChecked;
		
		if (isChecked)
		{
			// On
			PlayerInfo.Instance.ShowComboIndicators = 1;
		}
		else
		{
			// Off
			PlayerInfo.Instance.ShowComboIndicators = 0;
		}
	}
}
