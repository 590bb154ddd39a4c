using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static fields hold the live state. GetData copies it out of PlayerPrefs and SaveData writes it
/// back.
/// </summary>
public class InGameData : MonoBehaviour {

	/*
	 *  Class containing global variables (throughout the game) all fields have to be static
	 *  Initialize variables below
	 */ 

	public static string username, emailid, password, name;
	public static int level, coins, exp, kills, CTierNo, AKills, BKills, CKills, DKills,maxCTierNo;
	public static List<int> PStatus=new List<int> (), SStatus=new List<int> (), MStatus=new List<int> (), LStatus=new List<int> (),AStatus=new List<int> ();

	// Use this for initialization
	void Start () {
		// SetData must run first so the key holds JSON on first launch before GetData parses it.
		SetData ();
		GetData ();
	}

	// Update is called once per frame
	void Update () {
	}

	/*
	 *  When game runs for the first time set the player data based on default values
	 *  when the game relaunches, do nothing.
	 */ 
	public static void SetData()
	{
		// A missing key reads back as empty, so defaults are written only on first launch.
		if (PlayerPrefs.GetString ("PlayerData") == string.Empty) {
			PlayerData pd = new PlayerData ();
			pd.coins = 2000;
			pd.CTierNo = 1;
			// List lengths are 15, 12, 29, 6 and 10, and indexes used elsewhere must stay inside
			// them. Saves that already exist keep their stored lengths.
			for (int i = 0; i < 15; i++) { 
				pd.PStatus.Add (0);
			}

			for (int i = 0; i < 12; i++) { 
				pd.SStatus.Add (0);
			}

			for (int i = 0; i < 29; i++) {
				pd.MStatus.Add (0);
			}

			for (int i = 0; i < 6; i++) { 
				pd.LStatus.Add (0);
			}

			for (int i = 0; i < 10; i++) {
				pd.AStatus.Add (0);
			}
			//Initial bought weapon
			pd.PStatus [0] = 2;
			//Converts playerdata to a json string for serializing
			string json = JsonUtility.ToJson (pd);
			//Save to PlayerPrefs as important data
			PlayerPrefs.SetString ("PlayerData", json);

		}
		Debug.Log ("HS:" );
	}
	/*
	 *  Function that updates player data based on PlayerPrefs
	 */
	public static void GetData()
	{

		Debug.Log ("enter");
		string json = PlayerPrefs.GetString ("PlayerData");
		PlayerData data = JsonUtility.FromJson<PlayerData> (json);
		Debug.Log ("PlayerData loaded");
		username = data.username;
		emailid = data.emailid;
		name = data.name;
		password = data.password;
		coins = data.coins;
		kills = data.kills;
		level = data.level;
		exp = data.exp;
		CTierNo = data.CTierNo;
		AKills = data.AKills;
		BKills = data.BKills;
		CKills = data.CKills;
		DKills = data.DKills;
		Debug.Log (PStatus.Count+" "+data.PStatus.Count);
		// The lists are taken by reference from the parsed object, replacing the initial empty
		// lists.
		PStatus = data.PStatus;
		SStatus = data.SStatus;
		MStatus = data.MStatus;
		LStatus = data.LStatus;
		AStatus = data.AStatus;
		maxCTierNo=data.maxCTierNo;
		// A save without maxCTierNo parses it as 0, which is raised to 1.
		if (maxCTierNo==0) {
			maxCTierNo=1;
		}
		Debug.Log ("HS:" + data.coins);

	}
	/*
	 *  Function that saves(deletes and recreates) player data onto PlayerPrefs.
	 */
	public static void SaveData()
	{
		Debug.Log ("enter");

		string json = PlayerPrefs.GetString ("PlayerData");

		PlayerData data = JsonUtility.FromJson<PlayerData> (json);
	

		// With nothing stored, a fresh PlayerData is filled entirely from the statics.
		if(json==string.Empty)
		{
			data = new PlayerData (); 
		}
		Debug.Log ("enters");
		data.username=username;
		Debug.Log ("pass");
		data.password=password;
		Debug.Log ("enterssd");
		data.name=name;
		data.level=level;
		data.kills=kills;
		data.coins=coins;
		data.emailid=emailid;
		data.CTierNo = CTierNo;
		data.exp = exp;
		data.AKills = AKills;
		data.BKills = BKills;
		data.CKills = CKills;
		data.DKills = DKills;
		Debug.Log ("enter" + data.PStatus.Count + "  " + PStatus.Count);
		data.PStatus = PStatus;
		data.SStatus = SStatus;
		data.MStatus = MStatus;
		data.LStatus = LStatus;
		data.AStatus = AStatus;
		data.maxCTierNo=maxCTierNo;
		Debug.Log ("enter");
		// PlayerData fields not assigned above keep the values read from the stored JSON.
		PlayerPrefs.SetString ("PlayerData", JsonUtility.ToJson (data));
	}
}
