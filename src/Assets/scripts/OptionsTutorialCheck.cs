using UnityEngine;

public class OptionsTutorialCheck : MonoBehaviour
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
			PlayerInfo.Instance.ShowTutorial = 1;
		}
		else
		{
			// Off
			PlayerInfo.Instance.ShowTutorial = 0;
		}
	}
}
