using UnityEngine;

// Plays the title music on the menus and the game music during a run, looping, on one AudioSource.
public class MusicPlayer : MonoBehaviour {
	
	public AudioClip titleMusic;
	public AudioClip gameMusic;
	
	private AudioSource source;
	
	void Awake () {
		source = gameObject.AddComponent<AudioSource>();
		// The music loops until another clip replaces it.
		source.loop = true;
	}
	
	public void PlayTitleMusic() {
		Play(titleMusic);
	}
	
	public void PlayGameMusic() {
		Play(gameMusic);
	}
	
	public void SetVolume(float volume) {
		source.volume = volume;
	}
	
	void Play(AudioClip music) {
		// Keep playing if this music is already on
		if (source.clip == music && source.isPlaying) {
			return;
		}
		source.clip = music;
		source.Play();
	}
}
