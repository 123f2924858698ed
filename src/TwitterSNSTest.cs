/*
 * A test screen for TwitterSNS: an immediate-mode GUI grid of buttons, each calling one method of
 * its singleton. The buttons post text, a screenshot or a downloaded image, follow an account, log
 * in or out, and log the login state. Image posting runs as a coroutine that downloads the bytes
 * first.
 */
using System;
using UnityEngine;
using System.Collections;

public class TwitterSNSTest : MonoBehaviour {

	/// <summary>
	/// Three columns with 10-pixel gaps fit across the shorter screen side; for example, 640 gives
	/// 200-pixel buttons at x 10, 220 and 430. The rows sit at y 10, 80 and 150. The width is
	/// computed once, when the component is created.
	/// </summary>
	private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40)/3;
	private float _buttonHeight = 60;

	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, _buttonWidth, _buttonHeight), "Post Message\n(Without Link)"))
		{
			// The random number makes the text of each test message differ.
			TwitterSNS.Instance ().PostMessage ("This is a test message. (TEST MSGID: " + UnityEngine.Random.value + ")");
		}
		
		if (GUI.Button(new Rect(20 + _buttonWidth, 10, _buttonWidth, _buttonHeight), "Post Message\n(With Link)"))
		{
			TwitterSNS.Instance ().PostMessage ("Cool unity3d plugins here. (TEST MSGID: " + UnityEngine.Random.value + ")", "http://www.welsavo.com");
		}

		if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 10, _buttonWidth, _buttonHeight), "Post ScreenShot"))
		{
			TwitterSNS.Instance ().PostScreenShot ("ScreenShot Description");
		}
		
		if (GUI.Button(new Rect(10, 80, _buttonWidth, _buttonHeight), "Post Image"))
		{
			StartCoroutine(LoadImageFromWeb("http://www.welsavo.com/img/welsavo-app-icon.png"));
		}
		
		if (GUI.Button(new Rect(20 + _buttonWidth, 80, _buttonWidth, _buttonHeight), "Follow User"))
		{
			TwitterSNS.Instance ().FollowUser ("welsavo");
		}
		
		if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 80, _buttonWidth, _buttonHeight), "Login"))
		{
			TwitterSNS.Instance ().Login ();
		}

		if (GUI.Button(new Rect(10, 150, _buttonWidth, _buttonHeight), "Logout"))
		{
			TwitterSNS.Instance ().Logout ();
		}
		
		if (GUI.Button(new Rect(20 + _buttonWidth, 150, _buttonWidth, _buttonHeight), "Is User Logged In?"))
		{
			Debug.Log("TwitterSNS.Instance().IsUserLoggedIn(): " + TwitterSNS.Instance ().IsUserLoggedIn ());
		}
	}


	void Update()
	{
		// Pressing Escape quits the application.
		if (Input.GetKeyDown (KeyCode.Escape)) Application.Quit();
	}
	
	IEnumerator LoadImageFromWeb (string url)
	{
		WWW www = new WWW(url);
		// Waits until the download ends; a failed request posts nothing.
		yield return www;
		
		if (www.error != null)
		{
			Debug.Log("LoadImageFromWeb: " + www.error);
			yield break;
		}
		
		byte[] imgBytes = www.bytes;
		// The downloaded bytes are passed on as they are, without being decoded into a texture
		// first.
		TwitterSNS.Instance ().PostImage (imgBytes, "Image description");
	}
}
