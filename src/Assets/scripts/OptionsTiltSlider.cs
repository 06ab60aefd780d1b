using UnityEngine;

public class OptionsTiltSlider : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.gameObject.GetComponent<UISlider>().sliderValue = PlayerInfo.Instance.TiltSensitivity;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnSliderChange()
	{
		float value = this.gameObject.GetComponent<UISlider>().sliderValue;
		
		// Clamp the value
		if (value <= 0.0f)
		{
			// Only values at or below zero become 0.1; 0.05 is kept as is.
			value = 0.1f;
		}
		
		PlayerInfo.Instance.TiltSensitivity = value;
	}
}
