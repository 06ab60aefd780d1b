using UnityEngine;

public class OptionsMusicSlider : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.gameObject.GetComponent<UISlider>().sliderValue = PlayerInfo.Instance.MusicVolumeLevel;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnSliderChange()
	{
		float value = this.gameObject.GetComponent<UISlider>().sliderValue;
		
		AudioManager.AM.SetMusicVolume(value);
		PlayerInfo.Instance.MusicVolumeLevel = value;
	}
}
