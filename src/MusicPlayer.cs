/*
 * Keeps a single persistent music player that plays random clips loaded from Resources/Music, with
 * separate menu and game pools. Scene index 0 counts as menu and any other index as game. Awake
 * keeps the first instance alive across scene loads and destroys later copies. OnLevelWasLoaded
 * switches between menu and game and restarts playback when the scene index changes. Update
 * replaces a track of the wrong kind and starts a new one whenever nothing is playing, unless Stop
 * was called. Stifle lowers the volume to 0.2 for a set time, after which Update restores it from
 * UserSettings.
 */
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{

	#region Vars


	/// <summary>
	/// Filled by the Instance getter, which creates a new GameObject when none exists, or by Awake
	/// on a scene copy.
	/// </summary>
	private static MusicPlayer instance;
	private AudioSource aSource;

	// AudioClip
	private List<AudioClip> all_List;
	private List<AudioClip> menu_List;
	private List<AudioClip> game_List;

	// Stifle
	private float stifleTime;
	private float stifleTimer;
	private bool stifle;

	// Stop
	private bool stop;

    // Level
	private int currentLevel = -1;
	private bool inGame;

	// Track Type
	private bool menuTrack;
	private bool gameTrack;


	#endregion


	#region Properties


	public static MusicPlayer Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("MusicPlayer");
				instance = go.AddComponent<MusicPlayer>();
			}
			return instance;
		}
	}

	bool InMenu
	{
		get { return !inGame; }
	}

	bool InGame
	{
		get { return inGame; }
	}


	#endregion


	#region Init


	void Awake()
	{
		if (instance == null || instance == this)
		{
			instance = this;
			// DontDestroyOnLoad only keeps root objects, so the player is unparented first.
			this.transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
			LoadMusic();
			aSource = GetComponent<AudioSource>();
			VolumeToSettings();
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	void LoadMusic()
	{
		//  Load all musics in Resources/Music
		
        // All
		if (all_List == null)
		{
			all_List = new List<AudioClip>();

			Object[] objs = Resources.LoadAll("Music");
			foreach (Object obj in objs)
			{
				// Every asset in the folder must be an AudioClip, or this cast throws.
				all_List.Add((AudioClip)obj);
			}
		}

        // Menu
		if (menu_List == null)
		{
			menu_List = new List<AudioClip>();

			Object[] objsMenu = Resources.LoadAll("Music/Menu");
			foreach (Object objMenu in objsMenu)
			{
				menu_List.Add((AudioClip)objMenu);
			}
		}

		// Game
		if (game_List == null)
		{
			game_List = new List<AudioClip>();

			Object[] objsGame = Resources.LoadAll("Music/Game");
			foreach (Object objGame in objsGame)
			{
				game_List.Add((AudioClip)objGame);
			}
		}
	}


	#endregion

	void PlayClip(AudioClip clip)
	{
		aSource.clip = clip;
		aSource.Play();
	}

	public void Play()
	{
		stop = false;
		if (UserSettings.MusicEnabled)
		{
			PlayRandomTrack();
		}
	}

	public void Stop()
	{
		stop = true;
		aSource.Stop();
	}

	void Update()
	{

        // Choose track by type
		if (InMenu && !menuTrack)
		{
			// A stopped track lets the check below pick one of the right kind in the same frame.
			aSource.Stop();
		}

		if (InGame && !gameTrack)
		{
			aSource.Stop();
		}

        //  Play random track when nothing is playing
		if (UserSettings.MusicEnabled && !stop && !aSource.isPlaying)
		{
			// The stop flag set by Stop keeps this from restarting music until Play is called
			// again.
			PlayRandomTrack();
		}

        // Mute
		if (stifle)
		{
			// Time is counted with deltaTime; for example, Stifle(2) at 60 fps restores the volume
			// after about 120 frames.
			if (stifleTimer >= stifleTime)
			{
				VolumeToSettings();
				stifleTimer = 0;
				stifle = false;
			}
			else
			{
				stifleTimer += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// If the fitting pool and the all pool are both empty, nothing plays and the flags are left as
	/// they were.
	/// </summary>
	public void PlayRandomTrack()
	{
		List<AudioClip> clips = null;

        // Choose list by location
		if (InMenu && menu_List.Count > 0)
		{
			clips = menu_List;
			menuTrack = true;
			gameTrack = false;
		}
		else if (InGame && game_List.Count > 0)
		{
			clips = game_List;
			menuTrack = false;
			gameTrack = true;
		}
		else if (all_List.Count > 0)
		{
			clips = all_List;
			// The fallback track counts as this place's, so Update does not replace it every frame.
			menuTrack = InMenu;
			gameTrack = InGame;
		}

		if (clips != null)
		{
            // Clip Random
			int rand = UnityEngine.Random.Range(0, clips.Count);
            // Set and Play
			PlayClip(clips[rand]);
		}
	}

	public void VolumeToSettings()
	{
		aSource.volume = UserSettings.MusicVolume;
	}

	/// <summary>
	/// Volume is only lowered, never raised. A call during an active mute replaces the duration but
	/// keeps the elapsed timer.
	/// </summary>
	public void Stifle(float time)
	{
        // Stifle Mute
		if (aSource.volume > 0.2f)
		{
			aSource.volume = 0.2f;
		}

		stifleTime = time;
		stifle = true;
	}

	void OnLevelWasLoaded()
	{
        // Checking Level
		if (instance == this)
        {
			int level = Application.loadedLevel;
            inGame = level > 0;

			// Playback restarts only when the scene index changes, so reloading the same scene
			// keeps the current track.
			if (currentLevel != level)
				Play();

			currentLevel = level;
		}			
	}
}
