/*
 * Attaches animation events to a character's clips so footstep, jump, landing and tumble sounds
 * play in step with the animation. Start records the parent's name and schedules InitAudioSync
 * 0.05 seconds later. InitAudioSync picks foot timings by that name and adds events to each clip
 * the Animation has. Each event names one of the sound methods below, which forward to
 * AudioManager.effectPlayer when one exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Audio_PlayEffectWithAnimation : MonoBehaviour {
	
	public Animation myAnim;
	public string character;
	
	
	private float leftFootTime;
	private float rightFootTime;
	
	// The clips are shared by every copy of a character: their events are added once
	private static HashSet<AnimationClip> syncedClips = new HashSet<AnimationClip>();
	
	// Use this for initialization
	void Start () {
		// The name is assigned on the next line, before this delayed call runs.
		Invoke("InitAudioSync", 0.05f);
		character = transform.parent.gameObject.name;
		
	}
	
	void InitAudioSync(){
		// Times are in seconds into the clip; any name not listed uses 0.08 and 0.26.
		switch (character){
		case "BaseChickCharacter(Clone)":
			rightFootTime = 0.06f;
			leftFootTime = 0.24f;
			break;
		case "BaseNinja2Character(Clone)":
			rightFootTime = 0.08f;
			leftFootTime = 0.26f;
			break;
		case "BasePandaCharacter(Clone)":
			rightFootTime = 0.20f;
			leftFootTime = 0.50f;
			break;
		case "BaseRaidenCharacter(Clone)":
			rightFootTime = 0.08f;
			leftFootTime = 0.26f;
			break;
		case "BaseRedneckCharacter(Clone)":
			rightFootTime = 0.20f;
			leftFootTime = 0.50f;
			break;
		default:
			rightFootTime = 0.08f;
			leftFootTime = 0.26f;
			break;
		}
		
		if (myAnim == null){
			myAnim = (Animation)GetComponentInChildren(typeof(Animation));
		}
		
		// Add returns false for a run clip already recorded, so a character sharing that clip
		// skips the whole method and no clip gets duplicate events. A missing run clip is recorded
		// as null in the same way.
		if (!syncedClips.Add(myAnim.GetClip("run"))){
			return;
		}
		
		// Each step cycle gets a right foot event and then a left foot event at the per-character
		// times; the two wall run clips below get the same pair.
		if (myAnim.GetClip("run")){
		
			AnimationEvent evt = new AnimationEvent();
			
			evt.time = rightFootTime;
			evt.functionName = "RightFootSound";
			
			myAnim["run"].clip.AddEvent(evt);
			
			AnimationEvent evt2 = new AnimationEvent();
			
			evt2.time = leftFootTime;
			evt2.functionName = "LeftFootSound";
			
			myAnim["run"].clip.AddEvent(evt2);
		}
		
		if (myAnim.GetClip("wall_run_right")){
		
			AnimationEvent evt = new AnimationEvent();
			
			evt.time = rightFootTime;
			evt.functionName = "RightFootSound";
			
			myAnim["wall_run_right"].clip.AddEvent(evt);
			
			AnimationEvent evt2 = new AnimationEvent();
			
			evt2.time = leftFootTime;
			evt2.functionName = "LeftFootSound";
			
			myAnim["wall_run_right"].clip.AddEvent(evt2);
		}
		
		
		if (myAnim.GetClip("wall_run_left")){
		
			AnimationEvent evt = new AnimationEvent();
			
			evt.time = rightFootTime;
			evt.functionName = "RightFootSound";
			
			myAnim["wall_run_left"].clip.AddEvent(evt);
			
			AnimationEvent evt2 = new AnimationEvent();
			
			evt2.time = leftFootTime;
			evt2.functionName = "LeftFootSound";
			
			myAnim["wall_run_left"].clip.AddEvent(evt2);
		}
		
		
		// One-shot sounds fire 0.01 seconds into the clip.
		if (myAnim.GetClip("roll")){
		
			AnimationEvent evt = new AnimationEvent();
			evt.time = 0.01f;
			evt.functionName = "TumbleSound";
		
			myAnim["roll"].clip.AddEvent(evt);
		}
		
		if (myAnim.GetClip("jump")){

			AnimationEvent evt = new AnimationEvent();
			evt.time = 0.01f;
			
			evt.functionName = "JumpSound";
		
			myAnim["jump"].clip.AddEvent(evt);	
			
		}
		
		if (myAnim.GetClip("land")){
			AnimationEvent evt = new AnimationEvent();
			evt.time = 0.01f;
			
			evt.functionName = "LandSound";
		
			myAnim["land"].clip.AddEvent(evt);		
		}
		
		
		if (myAnim.GetClip("wall_jump_right")){
			AnimationEvent evt = new AnimationEvent();
			evt.time = 0.01f;
			
			evt.functionName = "JumpSound";
		
			myAnim["wall_jump_right"].clip.AddEvent(evt);	
		}
		
		if (myAnim.GetClip("wall_jump_left")){
			AnimationEvent evt = new AnimationEvent();
			evt.time = 0.01f;
			
			evt.functionName = "JumpSound";
		
			myAnim["wall_jump_left"].clip.AddEvent(evt);	
		}
		
		// The land clip gets a second event at the same time, so landing plays both LandSound and
		// TumbleSound.
		if (myAnim.GetClip("land")){
			AnimationEvent evt = new AnimationEvent();
			evt.time = 0.01f;
			
			evt.functionName = "TumbleSound";
		
			myAnim["land"].clip.AddEvent(evt);		
		}
	
	}
	
	/// <summary>
	/// Called by name through the animation events added above; does nothing when no effect player
	/// exists.
	/// </summary>
	void RightFootSound(){
		if (AudioManager.effectPlayer){
			AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.RIGHTFOOT);
		}
		
	}
	
	void LeftFootSound(){
		if (AudioManager.effectPlayer){
			AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.LEFTFOOT);
		}
		
	}
	
	void TumbleSound(){
		if (AudioManager.effectPlayer){
			AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.TUMBLE);
		}
	}
	
	void JumpSound(){
		if (AudioManager.effectPlayer){
			AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.JUMP);
		}
	}
	
	void LandSound(){
		if (AudioManager.effectPlayer){
			AudioManager.effectPlayer.PlayNinjaEffect(PlayerEffectType.LAND);
		}
	}
	
}
