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
		App42Log.Console("Attribute Name is "+session.GetAttributeList()[0].GetName());
		App42Log.Console("Attribute Value is "+session.GetAttributeList()[0].GetValue());
		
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
		
		
		AppControl.AuthLoginVerified = true;
	
	}
	public void OnException(Exception e)
	{
				
		App42Log.Console("Exception : "+e);

		AppControl.AuthLoginVerified = true;
	}	
	
}

public class AppControl : MonoBehaviour {

	public static bool sessionLogout, AuthLoginVerified, successLoggedin, FLogger;
	public static string fbpass, fbid, fbatoken, sessionid, RegDeb, LoginDeb;

	/*
	 *  Saves the player data and, for a signed-in user, replaces the cloud document with it.
	 */
	public static void UpdateInfo()
	{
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
		InGameData.level = InGameData.exp / 10 + 1;
	}
}
