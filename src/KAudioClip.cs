/*
 * Holds string keys for sound clips as public static fields; they are not const, so any code can
 * reassign them.
 */
using UnityEngine;

public class KAudioClip {
	
		public static string BUTTON =  "button";
		public static string BACKGROUND =  "bg";
		public static string AMAZING =  "amazing";
		public static string EXCELLENT =  "excellent";
		public static string GOOD =  "good";
		public static string RIGHT =  "right";
		public static string WRONG =  "wrong";
		public static string TIT_1S = "tit_1s";
		public static string TIT_OUTTIME = "tit_outtime";
		public static string COMBO_SOUND = "combo_sound";	
}
