using UnityEngine;

// The game's audio: sits in the scene with a MusicPlayer and an EffectPlayer on it or its children.
// Callers reach it through the statics, set when it wakes.
public class AudioManager : MonoBehaviour {
	
	public static AudioManager AM;
	public static MusicPlayer musicPlayer;
	public static EffectPlayer effectPlayer;
	
	void Awake () {
		AM = this;
		musicPlayer = GetComponentInChildren<MusicPlayer>();
		effectPlayer = GetComponentInChildren<EffectPlayer>();
	}
	
	// Use this for initialization
	void Start () {
		// Apply the volumes saved from the options screen
		SetMusicVolume(PlayerInfo.Instance.MusicVolumeLevel);
		SetEffectVolume(PlayerInfo.Instance.EffectsVolumeLevel);
	}
	
	public void SetMusicVolume(float volume) {
		musicPlayer.SetVolume(volume);
	}
	
	public void SetEffectVolume(float volume) {
		effectPlayer.SetVolume(volume);
	}
}
