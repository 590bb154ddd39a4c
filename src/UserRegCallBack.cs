/*
 * Callbacks for the App42 SDK's asynchronous calls, chained to register or log in a player, create
 * or load their saved data in the PlayerData database's AccountInfo collection, and link a
 * Facebook account. Each OnSuccess casts the response to the type it expects, copies what it needs
 * into static fields on AppControl and InGameData, then usually starts the next service call with
 * another callback from this file. Registration runs UserRegCallBack then StorageCreation, and
 * login runs UserLogInCallBack then GetFromStorage. AppControl.sessionid must be set before any of
 * them asks for the "loggedin" session attribute.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using System;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.session;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.social;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Handles a new account: it fills the player's identity fields, gives them starting values and
/// stores their first save as a cloud document.
/// </summary>
public class UserRegCallBack : App42CallBack
{
    public void OnSuccess(object response)
    {
        User user = (User)response;
            App42Log.Console("userName is " + user.GetUserName());
            StorageService storageService = App42API.BuildStorageService();
            string dbName = "PlayerData";
            string collectionName = "AccountInfo";
            InGameData.username = user.GetUserName();
            InGameData.emailid = user.GetEmail();
            // The session id is stored before the attribute request on the next line, which reads
            // it from AppControl.
            AppControl.sessionid = user.GetSessionId();
            SessionService sessionService = App42API.BuildSessionService();
            sessionService.GetAttribute(AppControl.sessionid, "loggedin", new GetSessionAtt());
            // New players start at level 1 with 10 coins, and these values are set before SaveData
            // so the saved data includes them.
            InGameData.level = 1;
            InGameData.coins = 10;
            InGameData.SaveData();
            
            // The document inserted is whatever string PlayerPrefs holds under "PlayerData" after
            // SaveData runs, so it carries the defaults above.
            string data = PlayerPrefs.GetString("PlayerData");
            storageService.InsertJSONDocument(dbName, collectionName, data, new StorageCreation());

    }
    
    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);
        AppControl.RegDeb = e.ToString();


    }
    

}

/// <summary>
/// Starts loading a returning player's save by searching AccountInfo for documents whose "username"
/// key equals the logged-in user's name.
/// </summary>
public class UserLogInCallBack : App42CallBack
{
    public void OnSuccess(object response)
    {
        
        User user = (User)response;
        App42Log.Console("userName is " + user.GetUserName());
        StorageService storageService = App42API.BuildStorageService();

        string dbName = "PlayerData";
        string collectionName = "AccountInfo";
        string query = user.GetUserName();
        AppControl.sessionid = user.GetSessionId();
        storageService.FindDocumentByKeyValue(dbName, collectionName, "username", query, new GetFromStorage());
        
    }
    
    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);
        AppControl.LoginDeb = e.ToString();

    }
    
    
    
    
    
}

/// <summary>
/// Runs after the registration insert and only logs the new document ids, then requests the
/// "loggedin" attribute again, so registration asks for it twice in all.
/// </summary>
public class StorageCreation : App42CallBack
{
    public void OnSuccess(object response)
    {
        
        Storage storage = (Storage)response;
            IList<Storage.JSONDocument> jsonDocList = storage.GetJsonDocList();
            for (int i = 0; i < jsonDocList.Count; i++)
            {
                App42Log.Console("objectId is " + jsonDocList[i].GetDocId());
                
                
            }
            SessionService sessionService = App42API.BuildSessionService();
            sessionService.GetAttribute(AppControl.sessionid, "loggedin", new GetSessionAtt());


    }
    
    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);

    }
}

/// <summary>
/// Copies the found save into PlayerPrefs and reloads the in-game state from it.
/// </summary>
public class GetFromStorage : App42CallBack
{
    public void OnSuccess(object response)
    {
        Debug.Log("Loaded ra");
        Storage storage = (Storage)response;
        
            IList<Storage.JSONDocument> jsonDocList = storage.GetJsonDocList();
            // Each document overwrites the same PlayerPrefs key, so with two matches the second
            // one's JSON is what remains. With none, the stored data and InGameData are left as
            // they were.
            for (int i = 0; i < jsonDocList.Count; i++)
            {
                // The FromJson and ToJson round trip keeps only the fields PlayerData declares,
                // since JsonUtility ignores any other fields in the document.
                PlayerData data = JsonUtility.FromJson<PlayerData>(jsonDocList[i].GetJsonDoc());
                string json = JsonUtility.ToJson(data);
                PlayerPrefs.SetString("PlayerData", json);
                InGameData.GetData();
                Debug.Log("ing " + InGameData.coins + " " + data.username);
                Debug.Log("loaddeda");
                Debug.Log("loaddedb");

            }
            SessionService sessionService = App42API.BuildSessionService();
            sessionService.GetAttribute(AppControl.sessionid, "loggedin", new GetSessionAtt());
            Debug.Log("Loaded a"); 
    }
    
    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);

    }
}

/// <summary>
/// Loads documents into PlayerPrefs and InGameData in the same way as GetFromStorage, with extra
/// logging of each document id and body.
/// </summary>
public class UpdateFromStorage : App42CallBack
{
    public void OnSuccess(object response)
    {
        Storage storage = (Storage)response;
            IList<Storage.JSONDocument> jsonDocList = storage.GetJsonDocList();
            for (int i = 0; i < jsonDocList.Count; i++)
            {
                App42Log.Console("objectId is " + jsonDocList[i].GetDocId());
                App42Log.Console("jsonDoc is " + jsonDocList[i].GetJsonDoc());
                PlayerData data = JsonUtility.FromJson<PlayerData>(jsonDocList[i].GetJsonDoc());
                string json = JsonUtility.ToJson(data);
                PlayerPrefs.SetString("PlayerData", json);
                
                InGameData.GetData();
                Debug.Log("loadded");
                
            }
            SessionService sessionService = App42API.BuildSessionService();
            sessionService.GetAttribute(AppControl.sessionid, "loggedin", new GetSessionAtt());



    }
    
    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);

    }
}

/// <summary>
/// Result of checking the Facebook-derived App42 user.
/// </summary>
public class AuthCallBack : App42CallBack
{
    public void OnSuccess(object response)
    {
        Debug.Log("User is already present... going to link fb to app42");
        User user = (User)response;
        App42Log.Console("userName is " + user.GetUserName());
        App42Log.Console("emailId is " + user.GetEmail());
        AppControl.sessionid = user.GetSessionId();
        // This flag is the only result kept when the user already exists; no stored data is loaded
        // here.
        AppControl.FLogger = true;

    }
    
    /// <summary>
    /// Any exception reaching this handler, whatever its cause, creates a new user from the
    /// Facebook id and password, and registration then continues in UserRegCallBack.
    /// </summary>
    public void OnException(Exception e)
    {
        Debug.Log("User not found... creating new app 42 user");
        App42Log.Console("Exception : " + e);

        UserService userService = App42API.BuildUserService();
        userService.CreateUser(AppControl.fbid, AppControl.fbpass, InGameData.emailid, new UserRegCallBack());

    }
    
}

/// <summary>
/// After a user call succeeds, it records the session id and links the App42 user to the Facebook
/// id and access token held on AppControl.
/// </summary>
public class UserCallBack : App42CallBack
{
    public void OnSuccess(object response)
    {
        
        User user = (User)response;
        App42Log.Console("userName is " + user.GetUserName());
        App42Log.Console("emailId is " + user.GetEmail());
        AppControl.sessionid = user.GetSessionId();
        SocialService socialService = new SocialService("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
        //Making SocialService Object with apiKey and secretKey
        socialService.LinkUserFacebookAccount(AppControl.fbid, AppControl.fbatoken, "YOUR_FACEBOOK_APP_ID", "YOUR_FACEBOOK_APP_SECRET", new FBLinkCallBack());
    }
    
    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);

    }
    
}
