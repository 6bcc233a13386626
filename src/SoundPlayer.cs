/*
 * Plays sound effects through one persistent AudioSource, looking clips up by name in a shared
 * table loaded from the Sounds resources folder. The instance accessor finds an existing player or
 * creates one with an AudioSource. Awake keeps the first instance alive across scene loads and
 * destroys later duplicates. Playback follows UserSettings: nothing plays when the sound volume is
 * zero, and a requested volume is capped at the user's volume. A name with no exact match falls
 * back to a random clip whose name contains it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SoundPlayer : MonoBehaviour
{
	private static SoundPlayer _instance;

	public static SoundPlayer instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<SoundPlayer>();
			}

			if (_instance == null)
			{
				// AddComponent runs Awake immediately, before the AudioSource below exists, so
				// Awake's lookup gets null and the audioSource getter fetches the source later.
				_instance = new GameObject("SoundPlayer").AddComponent<SoundPlayer>();
				_instance.gameObject.AddComponent<AudioSource>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Static, so the clip table is loaded once and survives when the player object is replaced.
	/// </summary>
	static Dictionary<string, AudioClip> sounds;

	private AudioSource audioSource
	{
		get
		{
			if (_audioSource == null)
			{
				_audioSource = GetComponent<AudioSource>();
			}
			return _audioSource;
		}
		set { _audioSource = value; }
	}

	private AudioSource _audioSource;

	void Awake()
	{
		// The second test lets the object already registered as the instance pass its own Awake
		// instead of destroying itself.
		if (_instance == null || _instance == this)
		{
			_instance = this;
			// DontDestroyOnLoad only works on root objects, so the player is detached from any
			// parent first.
			transform.parent = null;
			DontDestroyOnLoad(gameObject);
			if (sounds == null)
			{
				sounds = new Dictionary<string, AudioClip>();
				LoadSounds();
			}
			this.audioSource = GetComponent<AudioSource>();

		}
		else
		{
			Destroy(gameObject);
		}
	}

	void LoadSounds()
	{
		// Every asset under Resources/Sounds is cast to AudioClip, so a non-audio asset there
		// throws InvalidCastException.
		var clips = Resources.LoadAll("Sounds");
		for (int i = 0; i < clips.Length; ++i)
		{
			var clip = (AudioClip) clips[i];
			// When names repeat, the first clip loaded wins.
			if (!sounds.ContainsKey(clip.name))
			{
				sounds.Add(clip.name, clip);
			}
		}
	}

	public void Play(AudioClip clip)
	{
		if (UserSettings.SoundEnabled)
		{
			audioSource.PlayOneShot(clip, UserSettings.SoundVolume);
		}
	}

	public void Play(AudioClip clip, float volume)
	{
		// Example: with a user volume of 0.5, a request for 0.8 plays at 0.5, while a request for
		// 0.3 plays at 0.3.
		if (volume > UserSettings.SoundVolume)
		{
			volume = UserSettings.SoundVolume;
		}
		if (UserSettings.SoundEnabled)
		{
			audioSource.PlayOneShot(clip, volume);
		}
	}

	public void Play(string name)
	{
		// Example: if only "hit1" and "hit2" exist, Play("hit") picks one of them at random; if no
		// key contains the name, null comes back and nothing plays.
		if (!sounds.ContainsKey(name))
		{
			name = GetRandomSound(name);
		}
		if (!string.IsNullOrEmpty(name) && sounds.ContainsKey(name))
		{
			Play(sounds[name]);
		}
	}

    public void Play(string name, float volume)
    {
        if (!sounds.ContainsKey(name))
        {
            name = GetRandomSound(name);
        }
        if (!string.IsNullOrEmpty(name) && sounds.ContainsKey(name))
        {
            Play(sounds[name], volume);
        }
    }

    public void PlayClick()
	{
		Play("click");
	}

    /// <summary>
    /// The substring match is case-sensitive, and an empty name matches every key.
    /// </summary>
    private static string GetRandomSound(string name)
    {
        List<string> keys = new List<string>();

        foreach (var pair in sounds)
        {
            if (pair.Key.Contains(name))
            {
                keys.Add(pair.Key);
            }
        }
        if (keys.Count > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so the index stays between
            // 0 and Count - 1.
            return keys[UnityEngine.Random.Range(0, keys.Count)];
        }

        return null;
    }

}
