using UnityEngine;

public class BackInTrainingMenu : MonoBehaviour {

    // Update is called once per frame
    void Update()
    {
        // The back key arrives as Escape and returns straight to the menu, with no sound.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel("MenuGame");

        }
    }

    
}
