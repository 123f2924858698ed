// Stand-ins for the three services the game calls: in-app billing (GoogleIAB), analytics
// (GoogleAnalytics) and the Twitter plug-in (TwitterSNS, TwitterSNSAgent, TwitterUserInfo,
// TwitterTimelineStatus). None reaches a server.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Billing: a purchase is printed and answered unpaid, so nothing is ever credited.
/// </summary>
public class GoogleIAB
{
	private static GoogleIAB instance;

	public static GoogleIAB Instance()
	{
		return instance ?? (instance = new GoogleIAB());
	}

	public void Purchase(string product)
	{
		Engine.Print("GoogleIAB: purchase of " + product + " answered: not paid");
	}
}

/// <summary>
/// Analytics: an event is printed.
/// </summary>
public static class GoogleAnalytics
{
	public static void LogEvent(string category, string action, string label)
	{
		Engine.Print("GoogleAnalytics: " + category + " | " + action + " | " + label);
	}
}

public class TwitterUserInfo
{
	public string id;
	public string screenName;
}

public class TwitterTimelineStatus
{
	public string id;
	public DateTime dateCreated;
	public string text;
}

/// <summary>
/// The plug-in's events, and the keeping of one listener object across scenes.
/// </summary>
public static class TwitterSNSAgent
{
	public static event Action OnUserLoggedIn, OnUserLoggedOut, OnScreenShotPosted, OnMessagePosted, OnImagePosted;
	public static event Action<string> OnUserFailedToLogIn, OnFailedToPostScreenShot, OnFailedToPostMessage,
		OnFailedToGetUserInfo, OnFailedToGetUserTimelineData, OnFailedToPostImage, OnUserFollowed;
	public static event Action<string, string> OnFailedToFollowUser;
	public static event Action<TwitterUserInfo> OnUserInfoArrived;
	public static event Action<List<TwitterTimelineStatus>> OnUserTimelineDataArrived;

	/// <summary>
	/// The first listener object is kept across scenes; a second one is destroyed.
	/// </summary>
	public static void RetainGameObject(ref bool instanceFound, GameObject go, object unused)
	{
		if (instanceFound)
		{
			UnityEngine.Object.Destroy(go);
			return;
		}
		instanceFound = true;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	internal static void Raise(Action e) { if (e != null) e(); }
	internal static void Raise(Action<string> e, string s) { if (e != null) e(s); }

	internal static void LoggedIn() { Raise(OnUserLoggedIn); }
	internal static void LoggedOut() { Raise(OnUserLoggedOut); }
	internal static void Posted(string what)
	{
		Raise(what == "message" ? OnMessagePosted : what == "image" ? OnImagePosted : OnScreenShotPosted);
	}
	internal static void Failed(string what, string error)
	{
		Raise(what == "message" ? OnFailedToPostMessage : what == "image" ? OnFailedToPostImage : OnFailedToPostScreenShot, error);
	}
	internal static void Followed(string user) { Raise(OnUserFollowed, user); }
}

/// <summary>
/// The Twitter service: keeps a signed-in flag; a post or follow made while signed out signs in
/// first, as the service's own sign-in page would. A post is printed and its success event raised;
/// an empty text or image raises its failure event.
/// </summary>
public class TwitterSNS
{
	private static TwitterSNS instance;
	private bool loggedIn;

	public static TwitterSNS Instance()
	{
		return instance ?? (instance = new TwitterSNS());
	}

	public void Login()
	{
		loggedIn = true;
		Engine.Print("TwitterSNS: signed in");
		TwitterSNSAgent.LoggedIn();
	}

	public void Logout()
	{
		loggedIn = false;
		Engine.Print("TwitterSNS: signed out");
		TwitterSNSAgent.LoggedOut();
	}

	public bool IsUserLoggedIn()
	{
		return loggedIn;
	}

	public void PostMessage(string text)
	{
		Post("message", text);
	}

	public void PostMessage(string text, string url)
	{
		Post("message", string.IsNullOrEmpty(text) ? text : text + " " + url);
	}

	public void PostScreenShot(string description)
	{
		Post("screenshot", description);
	}

	public void PostImage(byte[] image, string description)
	{
		Post("image", image == null || image.Length == 0 ? null : description);
	}

	public void FollowUser(string user)
	{
		if (!loggedIn) Login();
		Engine.Print("TwitterSNS: followed " + user);
		TwitterSNSAgent.Followed(user);
	}

	private void Post(string what, string text)
	{
		if (!loggedIn) Login();
		if (string.IsNullOrEmpty(text))
		{
			Engine.Print("TwitterSNS: " + what + " not posted: empty");
			TwitterSNSAgent.Failed(what, "empty " + what);
			return;
		}
		Engine.Print("TwitterSNS: posted " + what + ": " + text);
		TwitterSNSAgent.Posted(what);
	}
}
