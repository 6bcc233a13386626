/*
 * Keeps the sound and music volumes in static fields, read from PlayerPrefs when the class is
 * first used and written back whenever a setter runs. Both setters clamp volumes to the range 0 to
 * 1, and a volume of zero doubles as the off switch. On the WP8 player, music is forced to zero in
 * memory.
 */
using UnityEngine;

public static class UserSettings
{
	static float soundVolume;
	static float musicVolume;
    static float _goldMultiplier;

    static UserSettings()
    {
        soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        // This runs after the load, so on this platform the stored music volume is ignored.
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            musicVolume = 0;
        }
    }

    public static float SoundVolume
    {
        get { return soundVolume; }
    }

    public static bool SoundEnabled
    {
        get { return soundVolume > 0; }
    }

    public static float MusicVolume
    {
        get { return musicVolume; }
    }

    public static bool MusicEnabled
    {
        get { return musicVolume > 0; }
    }

    public static float goldMultiplier
    {
        get { return 1; }
    }

    public static void SetSoundVolume(float volume)
    {
        // Example: 1.4 becomes 1 and -0.2 becomes 0 before being stored.
        soundVolume = Mathf.Clamp01(volume);
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
    }

	public static void SetMusicVolume(float volume)
	{
		musicVolume = Mathf.Clamp01(volume);
		// The clamped value is saved before the platform override, so PlayerPrefs keeps the
		// requested volume while the in-memory value is zero.
		PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            musicVolume = 0;
        }
	}
	
}
