/*
 * Game-wide enums and small data structs, plus tween direction and trigger enums in the
 * AnimationOrTween namespace.
 */
using UnityEngine;

public struct AnimColorParam
{
	public Color newColor;
	public float time;
}
/// <summary>
/// Playable characters count up from 0, so NUM_CHARS equals their count (4: NINJA 0, TURTLE 1,
/// RAIDEN 2, REDNECK 3). CHAR_NONE and CHAR_PANDA sit below zero, outside that range.
/// </summary>
public enum CharacterEnum { CHAR_NONE = -2, CHAR_PANDA = -1, CHAR_NINJA = 0, CHAR_TURTLE, CHAR_RAIDEN, CHAR_REDNECK,
	NUM_CHARS
};
public enum ComboType
{
	NONE, FAIL, OK, GOOD, GREAT, TUTORIAL_FILL, TUTORIAL_EMPTY
};
public enum GameState
{
	GS_SPLASH, GS_SPLASH2, GS_MAINMENU, GS_PLAY, GS_ENDSCREEN
};
public enum HazardInputType
{
    HIT_DUCK, HIT_JUMP, HIT_TURN_RIGHT, HIT_TURN_LEFT, HIT_CLICK
};
public enum HazardRecoverType
{
	HRT_NONE, HRT_JUMP, HRT_DODGE, HRT_DUCK, HRT_CLICK, HRT_TURN, HRT_JUMP_DUCK, HRT_GO_DOWN
};
public enum LANGUAGES { ENGLISH, SPANISH, FRENCH, GERMAN, ITALIAN, CHINESE };
public enum PickUpType
{
	COIN, HUGECOIN, BOOST, MAGNET, INVINCIBLE, SLOWTIME, COMBOBOOST, MYSTERYBOX, COMBOINCREASE, COMBODECREASE
};
public enum PlayerEffectType
{
	LEFTFOOT, RIGHTFOOT, JUMP, LAND, TUMBLE, GRAPPLE, DIE, REVIVE, PASSHAZARD
};
public struct PuzzlePieceInfo
{
	public string character;
	public int index;
}
public enum RatePopUpConnection {
	RPUC_TESTING,
	RPUC_SUCCEEDED,
	RPUC_FAILED
}
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	/// <summary>
	/// Uses the same signed values as Direction, with -1 for reverse and 1 for forward.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
