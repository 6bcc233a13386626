// Stand-in for the Facebook plugin (SPFacebook and its singleton base): sign-in and posting answered at once through the plugin's events.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	public event Action OnInitCompleteAction;
	public event Action<bool> OnFocusChangedAction;
	public event Action<FB_APIResult> OnAuthCompleteAction;
	public event Action<FBPostResult> OnPostingCompleteAction;
	public event Action<FB_APIResult> OnUserDataRequestCompleteAction;
	public event Action<FB_APIResult> OnFriendsDataRequestCompleteAction;
	public event Action<FB_APIResult> OnPlayerScoresRequestCompleteAction;
	public event Action<FB_APIResult> OnAppScoresRequestCompleteAction;
	public event Action<FB_APIResult> OnSubmitScoreRequestCompleteAction;
	public event Action<FB_APIResult> OnDeleteScoresRequestCompleteAction;

	public bool IsLoggedIn { get; private set; }
	public FacebookUserInfo userInfo = new FacebookUserInfo();
	public List<FacebookUserInfo> friendsList = new List<FacebookUserInfo>();
	public Dictionary<string, int> userScores = new Dictionary<string, int>();
	public Dictionary<string, int> appScores = new Dictionary<string, int>();

	public void Init()
	{
		Debug.Log("[Facebook] Init");
		if (OnInitCompleteAction != null) OnInitCompleteAction();
	}

	/// <summary>
	/// Any scopes are accepted and sign-in succeeds at once with no dialog, while the real plugin
	/// answers only after the user finishes or cancels the Facebook sign-in, so a failed or
	/// cancelled login never happens here.
	/// </summary>
	public void Login(string scopes)
	{
		Debug.Log("[Facebook] Login " + scopes);
		IsLoggedIn = true;
		if (OnAuthCompleteAction != null) OnAuthCompleteAction(new FB_APIResult { IsSucceeded = true });
	}

	public void Post(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
	{
		Debug.Log("[Facebook] Post \"" + linkName + "\" " + link + (IsLoggedIn ? "" : " (not logged in, fails)"));
		if (OnPostingCompleteAction != null) OnPostingCompleteAction(new FBPostResult { IsSucceeded = IsLoggedIn });
	}

	public int GetCurrentPlayerIntScoreByAppId(string appId)
	{
		int score;
		return userScores.TryGetValue(appId, out score) ? score : 0;
	}

	public int GetScoreByUserId(string userId)
	{
		int score;
		return appScores.TryGetValue(userId, out score) ? score : 0;
	}
}

public static class FB
{
	public static string AppId = string.Empty;
	public static string UserId = string.Empty;
}

public class FB_APIResult
{
	public bool IsSucceeded;
	public string Error;
}

public class FBPostResult
{
	public bool IsSucceeded;
}

public class FacebookUserInfo
{
	public void LoadProfileImage(FacebookProfileImageSize size) { Debug.Log("[Facebook] LoadProfileImage " + size); }
}
