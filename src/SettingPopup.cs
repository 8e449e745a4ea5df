/*
 * Settings popup with music and sound toggles. Show syncs the toggles to SoundManager and flags
 * DataLoader that settings are open. Each toggle flips its SoundManager flag at once. The flags
 * are saved and the DataLoader flag cleared only when the popup closes, by the close button, the
 * back button or Escape.
 */
using UnityEngine;

public class SettingPopup : Popup {

    public UIButton btnMusic;
    public UIButton btnSound;
    public UIButton CloseButton;
    public UIButton BackButton;

    /// <summary>
    /// True until the tween-in ends and again from the tween-out, so closing is ignored during
    /// either animation.
    /// </summary>
    private bool isClosing = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Update only runs while the popup object is active, so Escape closes it only when it is
        // shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleClose(this.gameObject);
        }
	}

    public override void Show(object data = null)
    {
        UpdateGUI();
        if (CloseButton != null)
        {
            UIEventListener.Get(CloseButton.gameObject).onClick -= HandleClose;
            UIEventListener.Get(CloseButton.gameObject).onClick += HandleClose;
        }

        if (BackButton != null)
        {
            UIEventListener.Get(BackButton.gameObject).onClick -= HandleClickButtonClose;
            UIEventListener.Get(BackButton.gameObject).onClick += HandleClickButtonClose;
        }

        if (btnMusic != null)
        {
            UIEventListener.Get(btnMusic.gameObject).onClick -= OnPlayMusic;
            UIEventListener.Get(btnMusic.gameObject).onClick += OnPlayMusic;
        }
        if (btnSound != null)
        {
            UIEventListener.Get(btnSound.gameObject).onClick -= OnPlaySound;
            UIEventListener.Get(btnSound.gameObject).onClick += OnPlaySound;
        }

        base.Show(data);
    }

    void UpdateGUI()
    {
        DataLoader.isShowingPopupSetting = true;

        // A toggle is on when its setting is off, hence the negation.
        btnMusic.GetComponent<UIToggle>().value = !SoundManager.isPlayingMusic;
        btnSound.GetComponent<UIToggle>().value = !SoundManager.isPlayingSound;
    }

    void HandleClickButtonClose(GameObject go)
    {
        // Unlike the close button, the back button also plays the click sound.
        HandleClose(go);
        SoundManager.PlaySound(KAudioClip.BUTTON);
    }

    void HandleClose(GameObject go)
    {
        if (isClosing) return;
        // Both flags are saved here and nowhere else in this class.
        SoundManager.SavePlayingMusic(SoundManager.isPlayingMusic);
        SoundManager.SavePlayingSound(SoundManager.isPlayingSound);

        DataLoader.isShowingPopupSetting = false;
        Hide();
    }

    public override void TweenInComplete()
    {
        base.TweenInComplete();
        isClosing = false;
    }

    public override void TweenOut()
    {
        isClosing = true;
        base.TweenOut();
    }

    void OnPlayMusic(GameObject go)
    {
        SoundManager.isPlayingMusic = !SoundManager.isPlayingMusic;
        SoundManager.PlaySound(KAudioClip.BUTTON);
        // Background music starts or stops to match the new flag.
        if (SoundManager.isPlayingMusic)
        {
            SoundManager.PlayBGSound(KAudioClip.BACKGROUND);
        }
        else
        {
            SoundManager.StopBGSound(KAudioClip.BACKGROUND);
        }
    }

    void OnPlaySound(GameObject go)
    {
        SoundManager.isPlayingSound = !SoundManager.isPlayingSound;
        SoundManager.PlaySound(KAudioClip.BUTTON);
        // Turning sound off also stops sounds already playing.
        if (!SoundManager.isPlayingSound)
        {
            SoundManager.StopAllSound();
        }
    }
}
