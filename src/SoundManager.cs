/*
 * Static audio helper. The two switches are read from PlayerPrefs on first use and cached, and
 * PlaySound and PlayBGSound check them before loading anything. Each play loads its clip by name
 * through Resources. AudioSources are added to the shared holder object only when first needed,
 * and each sound name reuses its own source, so replaying a name restarts it instead of layering a
 * second copy. If the holder is gone, the next access rebuilds it and forgets the cached sources.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the clips of Resources/AudioClip on a hidden object kept across scenes: one looping music
/// source and one source per sound. The music and sound switches are kept in PlayerPrefs.
/// </summary>
public class SoundManager {
	public const string KEY_PLAYING_MUSIC = "PlayingMusic";
	public const string KEY_PLAYING_SOUND = "PlayingSound";

	/// <summary>
	/// Null until first read, so PlayerPrefs is consulted at most once; the public setters change
	/// only this cache, and only the Save methods also write the stored value.
	/// </summary>
	private static bool? playingMusic;
	private static bool? playingSound;
	private static GameObject holder;
	private static AudioSource bgSource;
	private static Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	public static bool isPlayingMusic {
		get {
			if (playingMusic == null) {
				// A missing key defaults to 1, so music and sound start switched on for a new
				// player.
				playingMusic = PlayerPrefs.GetInt(KEY_PLAYING_MUSIC, 1) == 1;
			}
			return playingMusic.Value;
		}
		set { playingMusic = value; }
	}

	public static bool isPlayingSound {
		get {
			if (playingSound == null) {
				playingSound = PlayerPrefs.GetInt(KEY_PLAYING_SOUND, 1) == 1;
			}
			return playingSound.Value;
		}
		set { playingSound = value; }
	}

	public static void SavePlayingMusic(bool value) {
		isPlayingMusic = value;
		PlayerPrefs.SetInt(KEY_PLAYING_MUSIC, value ? 1 : 0);
	}

	public static void SavePlayingSound(bool value) {
		isPlayingSound = value;
		PlayerPrefs.SetInt(KEY_PLAYING_SOUND, value ? 1 : 0);
	}

	private static GameObject Holder {
		get {
			if (holder == null) {
				holder = new GameObject("SoundManager");
				holder.hideFlags = HideFlags.HideInHierarchy;
				Object.DontDestroyOnLoad(holder);
				// A fresh holder has none of the old components, so sources cached on the
				// destroyed one are dropped and recreated on demand.
				sources.Clear();
				bgSource = null;
			}
			return holder;
		}
	}

	private static AudioClip LoadClip(string name) {
		AudioClip clip = Resources.Load(Config.AudioClipPath + "/" + name, typeof(AudioClip)) as AudioClip;
		if (clip == null) {
			Debug.LogWarning("Sound not found: " + name);
		}
		return clip;
	}

	public static void PlaySound(string name, TypeSoundX type = TypeSoundX.Sound, bool loop = false) {
		if (!isPlayingSound) {
			return;
		}
		AudioClip clip = LoadClip(name);
		if (clip == null) {
			return;
		}
		AudioSource source;
		// A source whose component was destroyed compares equal to null in Unity, so it is
		// replaced rather than reused.
		if (!sources.TryGetValue(name, out source) || source == null) {
			source = Holder.AddComponent<AudioSource>();
			sources[name] = source;
		}
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}

	public static void PlayBGSound(string name) {
		if (!isPlayingMusic) {
			return;
		}
		// Asking for the track that is already playing does nothing, so callers can request it
		// repeatedly without restarting it.
		if (bgSource != null && bgSource.isPlaying && bgSource.clip != null && bgSource.clip.name == name) {
			return;
		}
		AudioClip clip = LoadClip(name);
		if (clip == null) {
			return;
		}
		if (bgSource == null) {
			bgSource = Holder.AddComponent<AudioSource>();
		}
		bgSource.clip = clip;
		bgSource.loop = true;
		bgSource.Play();
	}

	public static void StopBGSound(string name) {
		if (bgSource != null && bgSource.clip != null && bgSource.clip.name == name) {
			bgSource.Stop();
		}
	}

	public static void StopSound(string name) {
		AudioSource source;
		if (sources.TryGetValue(name, out source) && source != null) {
			source.Stop();
		}
	}

	/// <summary>
	/// Stops every sound; the music plays on.
	/// </summary>
	public static void StopAllSound() {
		foreach (AudioSource source in sources.Values) {
			if (source != null) {
				source.Stop();
			}
		}
	}

	/// <summary>
	/// Stops and drops every source, the music included.
	/// </summary>
	public static void ClearAllSound() {
		// Object.Destroy takes effect at the end of the frame, so the sounds are stopped first to
		// silence them at once.
		StopAllSound();
		foreach (AudioSource source in sources.Values) {
			Object.Destroy(source);
		}
		sources.Clear();
		if (bgSource != null) {
			bgSource.Stop();
			Object.Destroy(bgSource);
		}
		bgSource = null;
	}
}
