/*
 * Wraps the SPFacebook plugin as a scene component and tracks whether the user is logged in. On
 * Awake it subscribes to the plugin's completion callbacks and then starts initialisation. Login
 * and PostMessage forward requests to the plugin. The OnAuth and OnPost callbacks raise OnLogined
 * and OnPosted so UI code can react to a finished login or post.
 */
using UnityEngine;

public class FBManager : MonoBehaviour
{
	public delegate void fbEvent();
	public event fbEvent OnLogined;
	public event fbEvent OnPosted;
	
	
	private	bool IsUserInfoLoaded;
	private	bool IsFrindsInfoLoaded;
	
	private  static FBManager _instance;
	private SPFacebook _fb;
	
	/// <summary>
	/// This class only ever sets this flag to true, either at init when a session already exists or
	/// after a successful login.
	/// </summary>
	public bool IsAuntificated { get; private set; }
	public static FBManager instance
	{
		get{
			// Found in the scene on first access; this stays null if no FBManager exists there.
			if(_instance==null) _instance = FindObjectOfType(typeof(FBManager)) as FBManager;
			return _instance;
		}
	}
	
	private SPFacebook fb
	{
		get { 
			// Cached on first access so every handler works against the same plugin object.
			if (_fb == null)
				_fb = SA_Singleton<SPFacebook>.Instance;
			return _fb;
		}
	}
	
	void Awake() 
	{
		// Handlers are attached before Init is called, so OnInit is already subscribed when
		// initialisation completes.
		fb.OnInitCompleteAction += OnInit;
		fb.OnFocusChangedAction += OnFocusChanged;
		fb.OnAuthCompleteAction += OnAuth;
		fb.OnPostingCompleteAction += OnPost;
		fb.OnPlayerScoresRequestCompleteAction += OnPlayerScoreRequestComplete;
		fb.OnAppScoresRequestCompleteAction += OnAppScoreRequestComplete;
		fb.OnSubmitScoreRequestCompleteAction += OnSubmitScoreRequestComplete;
		fb.OnDeleteScoresRequestCompleteAction += OnDeleteScoreRequestComplete;
		fb.Init();
	}
	
	public void Login()
	{
		if(!IsAuntificated){
			// Requests email and publish permissions; the result arrives later in OnAuth.
			fb.Login("email,publish_actions");
		}
		else{
		}
	}
	
	public void PostMessage(string link, string name, string caption, string description, string picPath, string actionName, string actionLink)
	{
		// Does nothing when not logged in, so callers must log in first and wait for OnLogined.
		if(IsAuntificated)
			fb.Post(string.Empty,  link,  name,  caption,  description,  picPath, actionName, actionLink, string.Empty);
	}
	
	private void OnLikesLoaded(FB_APIResult result)
	{ 
	}
	
	private  void OnFocusChanged(bool focus)
	{ 
	}
	
	private  void OnUserDataLoaded(FB_APIResult result)
	{	
		// Unsubscribes itself first so it handles one request only; on success it also starts
		// loading the square profile image.
		fb.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		if(result.IsSucceeded) {
			IsUserInfoLoaded = true;
			fb.userInfo.LoadProfileImage(FacebookProfileImageSize.square);
		} else {
			Debug.Log("Opps, user data load failed, something was wrong");
		}
	}
	
	private  void OnFriendsDataLoaded(FB_APIResult res)
	{
		fb.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
		
		// Success here is judged by a null Error rather than by IsSucceeded.
		if(res.Error == null) {
			foreach(FacebookUserInfo fr in fb.friendsList) {
				fr.LoadProfileImage(FacebookProfileImageSize.square);
			}
			IsFrindsInfoLoaded = true;
		} else {
			Debug.Log("Opps, friends data load failed, something was wrong");
		}
	}
	
	private void OnInit()
	{
		// A session restored at init sets the flag but does not raise OnLogined.
		if (fb.IsLoggedIn) {
			IsAuntificated = true;
		} else {
		}
	}
	
	private void OnAuth(FB_APIResult result)
	{
		if (fb.IsLoggedIn) {
			IsAuntificated = true;
			// OnLogined fires only on success, so listeners waiting for it are not called when
			// login fails.
			if (OnLogined != null) OnLogined();
		} else {
			Debug.Log("Failed to log in");
		}
	}
	
	private void OnPost(FBPostResult res)
	{
		if(res.IsSucceeded) {
			if (OnPosted != null) OnPosted();
		} else {
			Debug.Log("Oops, post failed, something was wrong");
		}
	}
	
	private void OnPlayerScoreRequestComplete(FB_APIResult result)
	{
		if(result.IsSucceeded) {
			string output = "Player has scores in " + fb.userScores.Count + " apps\n";				
			output += "Current Player Score = " + fb.GetCurrentPlayerIntScoreByAppId(FB.AppId);
		} else {
		}
	}
	
	private void OnAppScoreRequestComplete(FB_APIResult result) 
	{
		if(result.IsSucceeded) {
			string output = "Loaded " + fb.appScores.Count + " scores results\n";
			output += "Current Player Score = " + fb.GetScoreByUserId(FB.UserId);
		} else {
		}
	}
	
	
	private void OnSubmitScoreRequestComplete(FB_APIResult result)
	{
		if(result.IsSucceeded) {
			string output = "Score successfully submited\n";			
			output += "Current Player Score = " + fb.GetScoreByUserId(FB.UserId);
		} else {
		}
	}
	
	
	
	
	private void OnDeleteScoreRequestComplete(FB_APIResult result)
	{
		if(result.IsSucceeded) {
			string output = "Score successfully deleted\n";			
			output += "Current Player Score = " + fb.GetScoreByUserId(FB.UserId);
		} else {
		}
	}
}
