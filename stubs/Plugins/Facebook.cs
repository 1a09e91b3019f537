// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid, Facebook, FacebookManager,
// P31Error, HTTPVerb): Facebook sign-in can't be had here, so there is never a session. A login or a
// re-authorisation raises its failure event with a P31Error, a graph request or a score post calls
// back with an error, and a dialog or a logout shows nothing.
using System;
using System.Collections.Generic;
using Prime31;

namespace Prime31
{
	public enum HTTPVerb
	{
		GET,
		POST
	}

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}
	}
}

public enum FacebookSessionDefaultAudience
{
	OnlyMe
}

public static class FacebookManager
{
	// With no session these two are never raised; the game subscribes to them.
#pragma warning disable 0067
	public static event Action sessionOpenedEvent;

	public static event Action<P31Error> loginFailedEvent;

	public static event Action reauthorizationSucceededEvent;
#pragma warning restore 0067

	public static event Action<P31Error> reauthorizationFailedEvent;

	internal static void raiseLoginFailed(P31Error error)
	{
		if (loginFailedEvent != null)
		{
			loginFailedEvent(error);
		}
	}

	internal static void raiseReauthorizationFailed(P31Error error)
	{
		if (reauthorizationFailedEvent != null)
		{
			reauthorizationFailedEvent(error);
		}
	}
}

public static class FacebookAndroid
{
	internal const string NoSession = "no Facebook session: sign-in is not available here";

	public static bool isSessionValid()
	{
		return false;
	}

	public static List<object> getSessionPermissions()
	{
		return new List<object>();
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		FacebookManager.raiseLoginFailed(new P31Error(NoSession));
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		FacebookManager.raiseReauthorizationFailed(new P31Error(NoSession));
	}

	public static void logout()
	{
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
	{
		completionHandler(FacebookAndroid.NoSession, null);
	}

	public void graphRequest(string graphPath, HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
	{
		completionHandler(FacebookAndroid.NoSession, null);
	}

	public void postScoreWithoutAppAcessToken(int score, Action<bool, string> completionHandler)
	{
		completionHandler(false, FacebookAndroid.NoSession);
	}
}
