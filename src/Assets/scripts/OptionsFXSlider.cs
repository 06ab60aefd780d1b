using UnityEngine;

public class OptionsFXSlider : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.gameObject.GetComponent<UISlider>().sliderValue = PlayerInfo.Instance.EffectsVolumeLevel;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnSliderChange()
	{
		float value = this.gameObject.GetComponent<UISlider>().sliderValue;
		
		AudioManager.AM.SetEffectVolume(value);
		PlayerInfo.Instance.EffectsVolumeLevel = value;
		
		AudioManager.effectPlayer.PlayPickUpEffect(PickUpType.COIN);	
	}
}
