using UnityEngine; 
using UnityEngine.Networking; 
using UnityEngine.Networking.Match; 
using UnityEngine.SceneManagement;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.session;
using UnityEngine.UI;
using System;
using System.Net.Sockets;
using Facebook.Unity;
using com.shephertz.app42.paas.sdk.csharp.social;
using System.Collections.Generic;

/// <summary>
/// Success only logs; nothing in this file waits on this result.
/// </summary>
public class FBLinkCallBack : App42CallBack {
	
	
	public void OnSuccess(object response) {

		Debug.Log ("Facebook has been linked to user... going to save score");


		
	}
	
	public void OnException(Exception e) {
		
		
		App42Log.Console("Exception : "+e);
	}


}

public class FBLinkStartCallBack : App42CallBack {
	
	
	public void OnSuccess(object response) {
		
		Debug.Log ("Facebook new app token is linked...");
		
		
		
	}
	
	public void OnException(Exception e) {
		
		
		App42Log.Console("Exception : "+e);
	}
	
	
}

public class ResetPasswordCallBack : App42CallBack

{
	
	public void OnSuccess(object response)
	{
		App42Response apiResponse = (App42Response)response;
		Debug.Log("response is "+apiResponse);
		// Used as the logout callback on application quit; success clears sessionLogout.
		AppControl.sessionLogout = false;
		
		
	}
	
	public void OnException(Exception e)
	{
		
		
		App42Log.Console("Exception : "+e);
	}
}

public class SetSessionAtt : App42CallBack{
	
	public void OnSuccess(object response)
	{
		Session session = (Session)response;
		App42Log.Console("sessionId is"+session.GetSessionId());
		// Reads attribute [0] only, so a session with no attributes throws here.
		App42Log.Console("Attribute Name is "+session.GetAttributeList()[0].GetName());
		App42Log.Console("Attribute Value is "+session.GetAttributeList()[0].GetValue());
		
		// Setting successLoggedin stops AppControl.Update from sending the attribute again.
		AppControl.AuthLoginVerified = true;
		AppControl.successLoggedin = true;
		
	}
	public void OnException(Exception e)
	{
		
		
		App42Log.Console("Exception : "+e);
	}	
	
	
}

public class GetSessionAtt : App42CallBack{
	
	public void OnSuccess(object response)
	{
		Session session = (Session)response;
		if(session.GetAttributeList()[0].GetValue()=="true")
		{
					

		}
		
		
		App42Log.Console("sessionId is"+session.GetSessionId());
		
		
		// Set on both success and failure, so Update goes on to mark the session either way.
		AppControl.AuthLoginVerified = true;
	
	}
	public void OnException(Exception e)
	{
				
		App42Log.Console("Exception : "+e);

		AppControl.AuthLoginVerified = true;
	}	
	
}

public class AppControl : MonoBehaviour {

	/// <summary>
	/// Callbacks only set these flags and fields; Update acts on them on the next frame.
	/// </summary>
	public static bool sessionLogout, AuthLoginVerified, successLoggedin, FLogger;
	public static string fbpass, fbid, fbatoken, sessionid, RegDeb, LoginDeb;

	void Update () {
		// Once GetSessionAtt has verified a login, the session is marked as logged in.
		if (AuthLoginVerified && !successLoggedin) {
			// Cleared before the request so one verification sends SetAttribute only once.
			AuthLoginVerified = false;
			App42API.BuildSessionService ().SetAttribute (sessionid, "loggedin", "true", new SetSessionAtt ());
		}
		// AuthCallBack found the Facebook user: its new token is linked, and the player is signed in
		// as a password login is (GetFromStorage loads the save, then checks the session).
		if (FLogger) {
			// Cleared first so the link and load run once per AuthCallBack result.
			FLogger = false;
			new SocialService ("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY").LinkUserFacebookAccount (fbid, fbatoken, "YOUR_FACEBOOK_APP_ID", "YOUR_FACEBOOK_APP_SECRET", new FBLinkStartCallBack ());
			InGameData.username = fbid;
			App42API.BuildStorageService ().FindDocumentByKeyValue ("PlayerData", "AccountInfo", "username", fbid, new GetFromStorage ());
		}
	}

	/*
	 *  Facebook sign-in. A signed-in player has Facebook linked to the account (UserCallBack);
	 *  otherwise the App42 user of that Facebook id is signed in, or created (AuthCallBack).
	 */
	public void FBLogin()
	{
		FB.Init (() => FB.LogInWithReadPermissions (new List<string> { "public_profile", "email" }, FBLoginResult));
	}

	void FBLoginResult(ILoginResult result)
	{
		// A cancelled login leaves fbid, fbatoken and fbpass as they were.
		if (result.Cancelled) {
			Debug.Log ("Facebook login cancelled");
			return;
		}
		fbid = result.AccessToken.UserId;
		fbatoken = result.AccessToken.TokenString;
		// The password App42 keeps for this Facebook user.
		fbpass = "fb" + fbid;
		FB.API ("/me?fields=name,email", HttpMethod.GET, FBProfile);
	}

	void FBProfile(IGraphResult result)
	{
		InGameData.name = (string)result.ResultDictionary ["name"];
		InGameData.emailid = (string)result.ResultDictionary ["email"];
		UserService userService = App42API.BuildUserService ();
		// An already signed-in player is re-authenticated so the Facebook account is linked to
		// that user.
		if (successLoggedin) {
			userService.Authenticate (InGameData.username, InGameData.password, new UserCallBack ());
		} else {
			userService.Authenticate (fbid, fbpass, new AuthCallBack ());
		}
	}

	/*
	 *  Saves the player data and, for a signed-in user, replaces the cloud document with it.
	 */
	public static void UpdateInfo()
	{
		// SaveData runs first because the document body is read from PlayerPrefs "PlayerData" just
		// below.
		InGameData.SaveData ();
		if (successLoggedin) {
			StorageService storageService = App42API.BuildStorageService ();
			storageService.UpdateDocumentByKeyValue ("PlayerData", "AccountInfo", "username", InGameData.username, PlayerPrefs.GetString ("PlayerData"), new UpdateFromStorage ());
		}
	}

	/*
	 *  One level per 10 exp, starting at level 1.
	 */
	public static void CalculateLevel()
	{
		// Integer division: exp 0–9 gives level 1, exp 25 gives level 3.
		InGameData.level = InGameData.exp / 10 + 1;
	}
}
