/*
 * Holds image name strings as public static fields for star states, right and wrong icons, score
 * tiers, map buttons, and menu music and sound toggles. None are const, so any code can reassign
 * them.
 */
using UnityEngine;

public class Texturekeys  {

	
	/// <summary>
	/// help map
	/// </summary>
	
	public static string STAR_ACTIVE = "ngoisao_Ac";
	public static string STAR_DEACTIVE = "ngoisao_IN";
	public static string ICON_RIGHT = "icon_right";
	public static string ICON_WRONG = "icon_wrong";
	public static string AMAZING_SCORE = "amazing";
	public static string EXCELLENCE_SCORE = "excellence";
	public static string GOOD_SCORE = "good";
	public static string BUTTON_MAP_ACTIVE = "btn";
	public static string BUTTON_MAP_NEXT = "btn_active";
	/// <summary>
	/// StarActive holds the same text as STAR_ACTIVE, but the two are separate fields and can drift
	/// apart if one is reassigned.
	/// </summary>
	public static string StarActive = "ngoisao_Ac";
	public static string PUPASS_STAR_ACTIVE = "star";
	public static string PUPASS_STAR_DEACTIVE = "invalid_star";
	public static string MAINMENU_MUSIC_ACTIVE = "music";
	public static string MAINMENU_MUSIC_DEACTIVE = "music_invisible";
	public static string MAINMENU_SOUND_ACTIVE = "sound";
	public static string MAINMENU_SOUND_DEACTIVE = "sound_invisible";
}
