/*
 * Maps runner and pick-up events to clips and sends each to one of six AudioSources that Awake
 * adds to this object. AudioManager finds this component and sets its volume in Start, which needs
 * Awake to have made the sources first. Boost, magnet, invincibility and slow time loop through
 * PlayLoop until their Stop method is called. Every other sound plays once. Enum values with no
 * case here play nothing.
 */
using UnityEngine;

// Plays the runner's and the pick-ups' sound effects. One-shots share a source; the combo sound has its own
// (its pitch follows the coin tier) and each power-up loops on its own source until it is stopped.
public class EffectPlayer : MonoBehaviour {
	
	// Runner sounds
	public AudioClip leftFoot;
	public AudioClip rightFoot;
	public AudioClip jump;
	public AudioClip land;
	public AudioClip tumble;
	public AudioClip grapple;
	public AudioClip die;
	public AudioClip revive;
	public AudioClip passHazard;
	
	// Pick-up sounds
	public AudioClip coin;
	public AudioClip hugeCoin;
	public AudioClip boost;
	public AudioClip magnet;
	public AudioClip invincible;
	public AudioClip slowTime;
	public AudioClip comboBoost;
	public AudioClip mysteryBox;
	public AudioClip comboIncrease;
	public AudioClip comboDecrease;
	
	/// <summary>
	/// Made in Awake and never set from the scene, so every method below needs Awake to have run.
	/// </summary>
	private AudioSource effectSource;
	private AudioSource comboSource;
	private AudioSource boostSource;
	private AudioSource magnetSource;
	private AudioSource invincibleSource;
	private AudioSource slowTimeSource;
	
	void Awake () {
		effectSource = gameObject.AddComponent<AudioSource>();
		comboSource = gameObject.AddComponent<AudioSource>();
		boostSource = AddLoopSource();
		magnetSource = AddLoopSource();
		invincibleSource = AddLoopSource();
		slowTimeSource = AddLoopSource();
	}
	
	public void SetVolume(float volume) {
		// This list has to name every source Awake adds, or a new one will ignore the volume set
		// on the options screen.
		foreach (AudioSource source in new AudioSource[] { effectSource, comboSource, boostSource, magnetSource, invincibleSource, slowTimeSource }) {
			source.volume = volume;
		}
	}
	
	public void PlayNinjaEffect(PlayerEffectType type) {
		switch (type) {
		case PlayerEffectType.LEFTFOOT:
			PlayOnce(effectSource, leftFoot);
			break;
		case PlayerEffectType.RIGHTFOOT:
			PlayOnce(effectSource, rightFoot);
			break;
		case PlayerEffectType.JUMP:
			PlayOnce(effectSource, jump);
			break;
		case PlayerEffectType.LAND:
			PlayOnce(effectSource, land);
			break;
		case PlayerEffectType.TUMBLE:
			PlayOnce(effectSource, tumble);
			break;
		case PlayerEffectType.GRAPPLE:
			PlayOnce(effectSource, grapple);
			break;
		case PlayerEffectType.DIE:
			PlayOnce(effectSource, die);
			break;
		case PlayerEffectType.REVIVE:
			PlayOnce(effectSource, revive);
			break;
		case PlayerEffectType.PASSHAZARD:
			PlayOnce(effectSource, passHazard);
			break;
		}
	}
	
	public void PlayPickUpEffect(PickUpType type) {
		switch (type) {
		case PickUpType.COIN:
			PlayOnce(effectSource, coin);
			break;
		case PickUpType.HUGECOIN:
			PlayOnce(effectSource, hugeCoin);
			break;
		case PickUpType.BOOST:
			PlayLoop(boostSource, boost);
			break;
		case PickUpType.MAGNET:
			PlayLoop(magnetSource, magnet);
			break;
		case PickUpType.INVINCIBLE:
			PlayLoop(invincibleSource, invincible);
			break;
		case PickUpType.SLOWTIME:
			PlayLoop(slowTimeSource, slowTime);
			break;
		case PickUpType.COMBOBOOST:
			PlayOnce(effectSource, comboBoost);
			break;
		case PickUpType.MYSTERYBOX:
			PlayOnce(effectSource, mysteryBox);
			break;
		// Increase and decrease share comboSource, so the pitch from ResetComboIncrease applies to
		// both.
		case PickUpType.COMBOINCREASE:
			PlayOnce(comboSource, comboIncrease);
			break;
		case PickUpType.COMBODECREASE:
			PlayOnce(comboSource, comboDecrease);
			break;
		}
	}
	
	public void StopBoostEffect() {
		boostSource.Stop();
	}
	
	public void StopMagnetEffect() {
		magnetSource.Stop();
	}
	
	public void StopInvincibleEffect() {
		invincibleSource.Stop();
	}
	
	public void StopSlowTimeEffect() {
		slowTimeSource.Stop();
	}
	
	// Sets the pitch of the combo sound for the coin tier
	public void ResetComboIncrease(float pitch) {
		// The pitch stays on comboSource until it is set again, and it also changes how fast the
		// combo clips play.
		comboSource.pitch = pitch;
	}
	
	AudioSource AddLoopSource() {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
		return source;
	}
	
	void PlayOnce(AudioSource source, AudioClip clip) {
		// A clip the scene left empty plays nothing
		if (clip != null) {
			// PlayOneShot lets clips overlap on one source, so a footstep does not cut off a coin
			// sound.
			source.PlayOneShot(clip);
		}
	}
	
	void PlayLoop(AudioSource source, AudioClip clip) {
		// Setting the clip and calling Play restarts the loop from its start, so picking up the
		// same power-up again starts it over instead of playing it twice at once.
		source.clip = clip;
		source.Play();
	}
}
