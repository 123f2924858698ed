/*
 * Keeps a Twitter listener object alive, starts the TwitterSNS singleton, and connects handlers to
 * static TwitterSNSAgent events only while the component is enabled. Most handlers just log when
 * debug is on. A successful screenshot post grants a 500 gold reward, marks the current level as
 * tweeted and saves. A failed screenshot post shows the Twitter button again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Regster this component to "TwitterSNS" game object
/// </summary> 

public class TwitterSNSListener : MonoBehaviour {
	
	/// <summary>
	/// Controls only the log output; the screenshot reward and the button restore run whatever this
	/// is set to.
	/// </summary>
	public bool debug = true;
	
	/// <summary>
	/// Static, so every instance shares it; it is passed by reference so RetainGameObject can read
	/// and update it.
	/// </summary>
	private static bool _instanceFound = false;
	
	void Awake(){
		// Runs before TwitterSNS.Instance(), so the object is retained before the Twitter system
		// is set up.
		TwitterSNSAgent.RetainGameObject( ref _instanceFound, this.gameObject, null );
		//Init TwitterSNS
		TwitterSNS.Instance();
	}

	/// <summary>
	/// The events are static, so each subscription here needs a matching removal in OnDisable.
	/// Without it, a disabled or destroyed listener would keep receiving callbacks, and re-enabling
	/// it would add duplicate handlers.
	/// </summary>
	void OnEnable () {
		//Register event handlers
		TwitterSNSAgent.OnUserLoggedIn += OnUserLoggedIn;
		TwitterSNSAgent.OnUserFailedToLogIn += OnUserFailedToLogIn;
		TwitterSNSAgent.OnUserLoggedOut += OnUserLoggedOut;

		TwitterSNSAgent.OnScreenShotPosted += OnScreenShotPosted;
		TwitterSNSAgent.OnFailedToPostScreenShot += OnFailedToPostScreenShot;

		TwitterSNSAgent.OnMessagePosted += OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage += OnFailedToPostMessage;

		TwitterSNSAgent.OnUserInfoArrived += OnUserInfoArrived;
		TwitterSNSAgent.OnFailedToGetUserInfo += OnFailedToGetUserInfo;
		
		TwitterSNSAgent.OnUserTimelineDataArrived += OnUserTimelineDataArrived;
		TwitterSNSAgent.OnFailedToGetUserTimelineData += OnFailedToGetUserTimelineData;
		
		TwitterSNSAgent.OnImagePosted += OnImagePosted;
		TwitterSNSAgent.OnFailedToPostImage += OnFailedToPostImage;
		
		TwitterSNSAgent.OnUserFollowed += OnUserFollowed;
		TwitterSNSAgent.OnFailedToFollowUser += OnFailedToFollowUser;
	}
	
	/// <summary>
	/// Mirrors OnEnable one for one; keep the two lists in step when adding an event.
	/// </summary>
	void OnDisable(){
		//Unregister event handlers
		TwitterSNSAgent.OnUserLoggedIn -= OnUserLoggedIn;
		TwitterSNSAgent.OnUserFailedToLogIn -= OnUserFailedToLogIn;
		TwitterSNSAgent.OnUserLoggedOut -= OnUserLoggedOut;

		TwitterSNSAgent.OnScreenShotPosted -= OnScreenShotPosted;
		TwitterSNSAgent.OnFailedToPostScreenShot -= OnFailedToPostScreenShot;

		TwitterSNSAgent.OnMessagePosted -= OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage -= OnFailedToPostMessage;
	
		TwitterSNSAgent.OnUserInfoArrived -= OnUserInfoArrived;
		TwitterSNSAgent.OnFailedToGetUserInfo -= OnFailedToGetUserInfo;
		
		TwitterSNSAgent.OnUserTimelineDataArrived -= OnUserTimelineDataArrived;
		TwitterSNSAgent.OnFailedToGetUserTimelineData -= OnFailedToGetUserTimelineData;
		
		TwitterSNSAgent.OnImagePosted -= OnImagePosted;
		TwitterSNSAgent.OnFailedToPostImage -= OnFailedToPostImage;
		
		TwitterSNSAgent.OnUserFollowed -= OnUserFollowed;
		TwitterSNSAgent.OnFailedToFollowUser -= OnFailedToFollowUser;
	}
	
	
	void OnUserLoggedIn()
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnUserLoggedIn() Fired.");
	}
		
	void OnUserFailedToLogIn(string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnUserFailedToLogIn() Fired. Error: " + err);
	}
	
	void OnUserLoggedOut()
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnUserLoggedOut() Fired.");
	}

	void OnScreenShotPosted()
	{
		if (debug) {
						Debug.Log (GetType ().ToString () + " - OnScreenShotPosted() Fired.");
				}

        // GameObject.Find sees only active objects; if no active object is named Twitter, this
        // throws and the reward below is skipped.
        GameObject.Find("Twitter").SetActive(false);

        // The reward is added to two separate counters: the scene's ScoreAction and the static
        // UIController total.
        FindObjectOfType<ScoreAction>().gold += 500;
				// The first index is offset by one, the second is not: currentLevels 2 and
				// currentLevel 3 set [1,3].
				UIController.levelTweet[LevelsController.currentLevels - 1,LevelsController.currentLevel] = true;
		UIController.gold += 500;
        // Called after both the gold and the tweet flag change, so one save stores both.
        UIController.Save();
	}	

	void OnFailedToPostScreenShot(string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnFailedToPostScreenShot() Fired. Error: " + err);
        // Makes the button available again so the player can retry posting.
        ClickAction.twitterButton.SetActive(true);
	}

	void OnImagePosted()
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnImagePosted() Fired.");
	}	
	
	void OnFailedToPostImage(string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnFailedToPostImage() Fired. Error: " + err);
	}	
	
	
	void OnMessagePosted()
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnMessagePosted() Fired.");

	}	
	
	void OnFailedToPostMessage(string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnFailedToPostMessage() Fired. Error: " + err);
	}
	
	
	void OnUserTimelineDataArrived( List<TwitterTimelineStatus> statuses)
	{
		if( debug ){
			Debug.Log( GetType().ToString() + " - OnUserTimelineDataArrived() Fired.");
			// Only null is guarded; an empty list logs nothing beyond the header line.
			if( statuses != null ){
				for(int i=0; i < statuses.Count; i++){
					// Each status is logged with its list index, id, creation date and text.
					Debug.Log("StatusInfo["+i+"]: id -> " + statuses[i].id + ", dateCreated -> " + statuses[i].dateCreated.ToString()	+ ", text -> " + statuses[i].text	);
				}
			}
		}
	}	
	
	void OnFailedToGetUserTimelineData(string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnFailedToGetUserTimelineData() Fired. Error: " + err);
	}	
	
	
	void OnUserInfoArrived(TwitterUserInfo userInfo)
	{
		if( debug ){
			// userInfo is dereferenced only when debug is on.
			Debug.Log( GetType().ToString() + " - OnUserInfoArrived Fired. id -> " + userInfo.id +
			           ", screenName -> " + userInfo.screenName);
		}
	}	
	
	void OnFailedToGetUserInfo(string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnFailedToGetUserInfo() Fired. Error: " + err);
	}
	
	
	void OnUserFollowed( string userScreenName )
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnUserFollowed() Fired. userScreenName: " + userScreenName);
	}
	
	/// <summary>
	/// Reports both the target screen name and the error in one line.
	/// </summary>
	void OnFailedToFollowUser(string userScreenName, string err)
	{
		if( debug )
			Debug.Log( GetType().ToString() + " - OnFailedToFollowUser() Fired. userScreenName -> " + userScreenName + ", Error -> " + err);
	}
}
