/*
 * Drives the multiplayer lobby: it greets the player, holds the host's match settings, creates a
 * room or lists and joins existing ones through NetworkMatch, and hands created or joined matches
 * to CustomManager. In game it toggles the inventory and share overlays, hiding the joystick while
 * the inventory is open and re-equipping the gun on close. Leaving drops the matchmaker connection
 * and, on success, resets CustomManager and returns to the main menu; quitting logs the App42
 * session out.
 */
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using System;
using System.Net.Sockets;
using UnityEngine.Networking;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.session;
using Facebook.Unity;

public partial class CustomHUD : MonoBehaviour {
 
	
	public Text crtext;
	public Text jrtext;
	public Text cpstext;
	public Text jpstext;
	public Text LogText;
	public Text LTa;
	public Text LTb;
	
	public InputField jpass;
	public InputField cpass;
	public InputField[] clearfield;
	public  Dropdown TeamADropCol;
	public Text[] Infotext;

	
	public List<string> roomName = new List<string>();
	
	public List<GameObject> ColPanels = new List<GameObject>();
	

	public GameObject[] MultiPanel;
	public GameObject[] Panels;
	public GameObject[] DeathList;
	public GameObject ShowRoomPanel;
	public GameObject loading;
	public Transform PublicRoomParent;

	public CustomManager manager;
	public NetworkMatch matchMaker;
	public int myTeam;
	public int teamAcolor;
	public int teamBcolor;
	public int gameMode;
	public int mapNo;
	public float mapTime;
	
	public CanvasGroup Inven;
	public CanvasGroup ShareBox;

	public Image GunImg;
	public Image ArmImg;
	public GameManager gm;
	private List<MatchInfoSnapshot>  publicRoomList = new List<MatchInfoSnapshot>();
	
	public List<int> MapMode = new List<int>();

	
	
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		manager = GetComponent<CustomManager> ();
		
		matchMaker = gameObject.AddComponent<NetworkMatch>();
		matchMaker.baseUri = new System.Uri("https://eu1-mm.unet.unity3d.com/");

	}
	
	void OnEnable()
	{

		string playername = string.Empty;
		
		// A non-empty Facebook password means a Facebook sign-in, so the Facebook display name is
		// shown instead of the account username.
		if (AppControl.fbpass == string.Empty || AppControl.fbpass == null)
		{
			playername = InGameData.username;
		}else{
			playername = InGameData.name;
		}

		Infotext [0].text = "Hi, " + playername;
		Infotext [1].text = "Level: " +InGameData.level+ " Cash: "+ InGameData.coins ;
		foreach (InputField a in clearfield) {
			a.characterLimit = 12; 
		}
	}

	void Start ()
	{


		TeamADropCol.value = 1;



		// CustomManager's matchmaker is started only when no server or client is running and none
		// exists yet, so returning to the lobby does not start a second one.
		if (!NetworkServer.active && !NetworkClient.active && manager.matchMaker == null)
			manager.StartMatchMaker();
		
		
		
	}

	void Update ()
	{
		

	}

	public void ShowInventory(int a)
	{
		// The tier view (1) only opens the overlay; any other value opens the armor view or, when
		// the overlay is already visible, closes it, restores the joystick and re-equips the gun.
		if (a == 1) {
			if(Inven.alpha==0)
			{							
				GetComponent<Inventory>().SetTiers();
				Inven.alpha=1;
				Inven.interactable = true;
				Inven.blocksRaycasts=true;	
				gm.myPlayer.joyCanvas.SetActive(false);
			}
		}
		else{
			if(Inven.alpha==0)
			{
				GetComponent<Inventory>().SetArmor();
				Inven.alpha=1;
				Inven.interactable = true;
				Inven.blocksRaycasts=true;
				gm.myPlayer.joyCanvas.SetActive(false);

			}
			else
			{
				Inven.alpha=0;
				Inven.interactable = false;
				Inven.blocksRaycasts=false;							
				gm.myPlayer.joyCanvas.SetActive(true);
				gm.myPlayer.InitializeGun();
			}
		}

	}


	public void ShowShare()
	{
		if(ShareBox.alpha==0)
		{
			ShareBox.alpha=1;
			ShareBox.interactable = true;
			ShareBox.blocksRaycasts=true;				
			
		}
		else
		{
			ShareBox.alpha=0;
			ShareBox.interactable = false;
			ShareBox.blocksRaycasts=false;
			gm.myPlayer.InitializeGun();

		}

	}

	
	public void ShowHidePanels(int a){

		// Clears the status texts and every input field before switching, so the new panel opens
		// empty.
		crtext.text=jpstext.text=jrtext.text=cpstext.text="";
		for(int i=0; i<clearfield.Length;i++)
		{
			clearfield[i].text="";
		}

		for (int i = 0; i < MultiPanel.Length; i++) {
			MultiPanel[i].SetActive(false);
		}
		
		MultiPanel [a].SetActive (true);

		// Game mode 2 hides the DeathList objects; every other mode shows them.
		if (gameMode == 2) {
			foreach(GameObject s in DeathList)
			{s.SetActive(false);}
		
		}
		else{
			foreach(GameObject s in DeathList)
			{s.SetActive(true);}
		}

		Debug.Log (MultiPanel[a].name);

		// Refreshes the room list: first page, up to 10 matches, no name filter, drawn by
		// ShowListToPanel.
		matchMaker.ListMatches (0, 10, "", true, 0, 0, ShowListToPanel);
		
		
	}

	public void SelectMap(int a)
	{
		mapNo = a;
	
	}

	public void SetMyTeam(Dropdown d)
	{
		myTeam = d.value;
	}

	public void SetGameMode(int d)
	{
		gameMode = d;			
	}
	

	public void SetTeamAColor(Dropdown d)
	{
		teamAcolor = d.value;			
	}

	public void SetTeamBColor(Dropdown d)
	{
		teamBcolor = d.value;			
	}

	public void SetMapTime(Dropdown d)
	{
		// Dropdown index maps to match length in seconds: 0 is 180, 1 is 300, 2 is 600; other
		// indices leave mapTime unchanged.
		if (d.value == 0) {
			mapTime=180.0f;
		} else if (d.value == 1) {
			mapTime=300.0f;
		} else if (d.value == 2) {
			mapTime=600.0f;
		}
	
	}



	public void CreateMatchRoom(string name)
	{

		// Creation is refused when both teams picked the same color.
		if(teamAcolor==teamBcolor){return;}
		
		matchMaker.CreateMatch (name, 8, true, "", "", "", 0, 0, OnMatchCreate);
	
	}

	public void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matches) {
		List<MatchInfoSnapshot>  filter = new List<MatchInfoSnapshot>();
		
		roomName.Clear ();
		
						
		
		// Only rooms named "quickmatch" with fewer than 8 players qualify; the first one found is
		// joined, and with none nothing happens.
		foreach (MatchInfoSnapshot match in matches) {
			
			if(match.currentSize<8 && match.name == "quickmatch")
			{filter.Add(match);Debug.Log("Match Elo:"+match.name);}
			
			
			
		}
		
		if(filter.Count==0)
		{					
			return;
		}
		manager.matchName = filter [0].name;
		manager.matchSize = (uint)filter [0].currentSize;
		
		
		matchMaker.JoinMatch (filter [0].networkId, "", "", "",0,0,OnMatchJoined);
			
		Debug.Log ("Joined Room");
			
			
		

	}

	public void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo){

		Debug.Log ("Created:" + matchInfo.networkId);
		manager.OnMatchCreate (success, extendedInfo, matchInfo);

	}

	public void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo){


		Debug.Log ("Joined:" + matchInfo.networkId);
		manager.OnMatchJoined (success, extendedInfo, matchInfo);
	}

	void ShowListToPanel(bool success, string extendedInfo, List<MatchInfoSnapshot> matches) {
		
		roomName.Clear ();
		foreach (GameObject a in ColPanels) {
			Destroy(a);
		}
		ColPanels.Clear ();
		publicRoomList.Clear ();
		MapMode.Clear ();
		int y = -30;
		int shown = 0;
		foreach (MatchInfoSnapshot match in matches) {
			// Full rooms are skipped, and rooms whose name contains "$$$" are kept in
			// publicRoomList but get no row.
			if(match.currentSize<8)
			{publicRoomList.Add (match);
				if(!match.name.Contains("$$$")){
				Debug.Log("Match Elo:"+match.averageEloScore);
				

				GameObject r = Instantiate(ShowRoomPanel,Vector3.zero,Quaternion.identity) as GameObject;
				r.transform.SetParent(PublicRoomParent);
				// Rows stack downward 60 units apart from y = -30: the first at -30, the second at
				// -90, the third at -150.
				r.GetComponent<RectTransform>().anchoredPosition =new Vector2(0,y);
				
				string label = match.name;
				// The match's averageEloScore carries the map number, turned into a label suffix
				// and stored in MapMode in row order.
				if(match.averageEloScore==0){label+= " (Forest)";}
				else if(match.averageEloScore==1){label+= " (Desert)";}
				else if(match.averageEloScore==2){label+= " (Snow)";}
				else if(match.averageEloScore==3){label+= " (Space)";}
				MapMode.Add(match.averageEloScore);
				r.transform.FindChild("Name").GetComponent<Text>().text = label;
				r.transform.FindChild("Number").GetComponent<Text>().text = match.currentSize+"/8";
				if(match.averageEloScore==2){r.transform.FindChild("Mode").gameObject.SetActive(false);}
				Debug.Log("a "+ shown);

				// Copied into a fresh local each pass so each button's lambda keeps its own row
				// number rather than the final count.
				int index=shown;
				r.transform.FindChild("Button").GetComponent<Button>().onClick.AddListener(() => {JoinPublicRoom(index);});

				shown++;
				y-=60;
				r.SetActive(true);
				r.transform.localScale = new Vector2(1f,1f);
				ColPanels.Add (r);
		}
		}
			
			
		}

				
	}

	

	
	public void LeaveRoom()
	{
		
		
		
		// Drops this node's connection; OnMatchmakerDrop finishes the teardown.
		manager.matchMaker.DropConnection(manager.matchInfo.networkId, manager.matchInfo.nodeId, 0, OnMatchmakerDrop);
		
	}
	

	
	public void GoMain()
	{
		SceneManager.LoadScene("MainMenu");
	}

	void OnMatchmakerDrop(bool success, string extendedInfo)
	{
		Debug.Log("Dropped connection; " + extendedInfo);
		if(success)
		{
			
			// The matchmaker is restarted after stopping so the lobby can list and create matches
			// again once the menu loads.
			manager.StopHost();
			manager.StopMatchMaker();
			manager.StartMatchMaker();
			SceneManager.LoadScene("MainMenu");
		}
	}


	
	void OnApplicationQuit(){
		UserService userService = App42API.BuildUserService();
		// Ends the App42 session on quit; its callback clears AppControl.sessionLogout.
		userService.Logout(AppControl.sessionid,new ResetPasswordCallBack());
		
		
	}

	
}
