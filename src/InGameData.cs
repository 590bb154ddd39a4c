using UnityEngine;
using System.Collections.Generic;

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
		if (PlayerPrefs.GetString ("PlayerData") == string.Empty) {
			PlayerData pd = new PlayerData ();
			pd.coins = 2000;
			pd.CTierNo = 1;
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
		PlayerData inGameData = JsonUtility.FromJson<PlayerData> (json);
		Debug.Log ("PlayerData loaded");
		username = inGameData.username;
		emailid = inGameData.emailid;
		name = inGameData.name;
		password = inGameData.password;
		coins = inGameData.coins;
		kills = inGameData.kills;
		level = inGameData.level;
		exp = inGameData.exp;
		CTierNo = inGameData.CTierNo;
		AKills = inGameData.AKills;
		BKills = inGameData.BKills;
		CKills = inGameData.CKills;
		DKills = inGameData.DKills;
		Debug.Log (PStatus.Count+" "+inGameData.PStatus.Count);
		PStatus = inGameData.PStatus;
		SStatus = inGameData.SStatus;
		MStatus = inGameData.MStatus;
		LStatus = inGameData.LStatus;
		AStatus = inGameData.AStatus;
		maxCTierNo=inGameData.maxCTierNo;
		if (maxCTierNo==0) {
			maxCTierNo=1;
		}
		Debug.Log ("HS:" + inGameData.coins);

	}
	/*
	 *  Function that saves(deletes and recreates) player data onto PlayerPrefs.
	 */
	public static void SaveData()
	{
		Debug.Log ("enter");

		string json = PlayerPrefs.GetString ("PlayerData");

		PlayerData inGameData = JsonUtility.FromJson<PlayerData> (json);
	

		if(json==string.Empty)
		{
			inGameData = new PlayerData (); 
		}
		Debug.Log ("enters");
		inGameData.username=username;
		Debug.Log ("pass");
		inGameData.password=password;
		Debug.Log ("enterssd");
		inGameData.name=name;
		inGameData.level=level;
		inGameData.kills=kills;
		inGameData.coins=coins;
		inGameData.emailid=emailid;
		inGameData.CTierNo = CTierNo;
		inGameData.exp = exp;
		inGameData.AKills = AKills;
		inGameData.BKills = BKills;
		inGameData.CKills = CKills;
		inGameData.DKills = DKills;
		Debug.Log ("enter" + inGameData.PStatus.Count + "  " + PStatus.Count);
		inGameData.PStatus = PStatus;
		inGameData.SStatus = SStatus;
		inGameData.MStatus = MStatus;
		inGameData.LStatus = LStatus;
		inGameData.AStatus = AStatus;
		inGameData.maxCTierNo=maxCTierNo;
		Debug.Log ("enter");
		string json2 = JsonUtility.ToJson (inGameData);
		PlayerPrefs.SetString ("PlayerData", json2);
	}
}
