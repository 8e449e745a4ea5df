/*
 * On Escape, plays the button sound, hides ads, then loads the MenuGame scene.
 */
using UnityEngine;

public class BackInResult : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SoundManager.PlaySound(KAudioClip.BUTTON, TypeSoundX.Sound, false);
            GoogleAdsController.Hide();
            Application.LoadLevel("MenuGame");
			
        }
	}

    
}
