/*
 * Drives one networked match round, covering setup, countdown, timer, score display and
 * end-of-match results. Each frame, Update runs the timer and win check, which only proceed on the
 * server, and then refreshes the HUD. The HUD refresh also starts the countdown and shows the end
 * panel once gameEnded is set. Server-side match state reaches clients through the SyncVar fields.
 * The local player's kills, deaths, exp and cash stay local and are added to InGameData when the
 * end panel first shows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


public class GameManager : NetworkBehaviour {

	/// <summary>
	/// Per-player stats for this client only; they are not synchronized, and SetEndPanel persists
	/// them.
	/// </summary>
	public int        myTeam;
	public int        myKills;
	public int        myDeaths;
	public int        myExp;
	public int        myCash;
	
	//to be synchronized from server to client
	[SyncVar]
	public int        teamAKills;
	[SyncVar]
	public int        teamBKills;
	[SyncVar]
	public int        teamA;
	[SyncVar]
	public int        teamB;
	[SyncVar]
	public int        gameMode;
	[SyncVar]
	public int        teamACaptures;
	[SyncVar]
	public int        teamBCaptures;
	[SyncVar]
	public int        mapNo;
	[SyncVar]
	public int        slotA;
	[SyncVar]
	public int        slotB;
	[SyncVar]
	public float      mapTimer;
	 
 	[SyncVar]
	public bool       gameEnded;
	[SyncVar]
	public bool       gameStart;
	[SyncVar]
	public bool       TeamAFlagged;
	[SyncVar]
	public bool       TeamBFlagged;
 	[SyncVar]
	public bool       start;
	[SyncVar]
	public bool       canSlot;

	private CustomHUD chud;
	[SyncVar]
	public int        teamAColor;
	[SyncVar]
	public int        teamBColor;
	public SpriteRenderer TeamAFlag;
	public SpriteRenderer TeamBFlag;
	 
	public List <GameObject> TeamAPC = new List<GameObject>();
	public List <GameObject> TeamBPC = new List<GameObject>();
	 
	public PlayerController myPlayer;
	  
	public GameObject EndPanel; 
	public GameObject StartPanel;
	public Text StartMsg;
	/// <summary>
	/// Guards SetEndPanel so results are saved at most once per GameManager.
	/// </summary>
	private bool endpanShown;
	public Text Ann;
	/// <summary>
	/// Holds the running announcement so SetAnn can cancel it before starting a new one.
	/// </summary>
	private Coroutine annRoutine;

	public Image[] teamColors;
	public Text[]  ScorePanel;
	public Text[]  EndText;

	[SyncVar]
	public Vector3 FlagAPos;
	[SyncVar]
	public Vector3 FlagBPos;
	 
	/// <summary>
	/// Registers this manager on the CustomHUD found on the object named "NM", then charges one
	/// coin for entering the match and saves it immediately.
	/// </summary>
	void Start () {
		chud     = GameObject.Find("NM").GetComponent<CustomHUD>();
		chud.gm  = this.gameObject.GetComponent<GameManager>();
		myTeam   = chud.myTeam;

		Debug.Log("id" + netId);
		//Reduce coin by 1
		InGameData.coins--;
		InGameData.SaveData();
	} 
	void Update () {
		MapTimer();
		WinChecker();
		SetNumbers();

	} 
	/// <summary>
	/// Copies the lobby settings from CustomHUD into SyncVars and zeroes the team kills. Both flags
	/// start as held, so CTF draws them opaque.
	/// </summary>
	[Server]
	public void SetServerSetting()
	{
		if (!NetworkServer.active)
		{
			Debug.LogWarning ("[Server] function 'System.Void GameManager::SetServerSetting()' called on client");
			return;
		}
		mapTimer       = chud.mapTime;
		teamAKills     = 0;
		teamBKills     = 0; 
 		teamAColor     = chud.teamAcolor;
		teamBColor     = chud.teamBcolor;
		gameMode       = chud.gameMode;
		mapNo          = chud.mapNo;
    	TeamAFlagged   = true;
    	TeamBFlagged   = true;
		 
	}

	public void ResetStat()
	{
		myKills  = 0;
		myDeaths = 0;
		myExp    = 0;
		myCash   = 0;
	}

	 
	/// <summary>
	/// Runs every frame. Each null UI reference is looked up by object name once, so a missing
	/// object makes GetComponent throw here.
	/// </summary>
	void SetNumbers()
	{

		if ( ScorePanel[0] == null)
		{
			ScorePanel[0] = GameObject.Find("ScoreTimer").GetComponent<Text>();
		}
		if ( ScorePanel[1] == null)
		{
			ScorePanel[1] = GameObject.Find("TeamAScore").GetComponent<Text>();
		}
		if ( ScorePanel[2] == null)
		{
			ScorePanel[2] = GameObject.Find("TeamBScore").GetComponent<Text>();
		}
		if ( ScorePanel[3] == null)
		{
			ScorePanel[3] = GameObject.Find("CashText").GetComponent<Text>();
		}
		if ( ScorePanel[4] == null)
		{
			ScorePanel[4] = GameObject.Find("HPText").GetComponent<Text>();
		}
		if ( ScorePanel[5] == null)
		{
			ScorePanel[5] = GameObject.Find("ARText").GetComponent<Text>();
		}

		if (teamColors[0] == null)
		{
			teamColors[0]   = GameObject.Find("TeamAColor").GetComponent<Image>();
		}
		if (teamColors[1] == null)
		{
			teamColors[1]   = GameObject.Find("TeamBColor").GetComponent<Image>();
		}		
		if (EndPanel == null)
		{
			EndPanel    = GameObject.Find("EndPan"); 
		}
		if (EndText[0] == null)
		{
			EndText[0]    = GameObject.Find("EndResultText").GetComponent<Text>(); 
		}
		if (EndText[1] == null)
		{
			EndText[1]    = GameObject.Find("EndKills").GetComponent<Text>();  
		}	

		if (EndText[2] == null)
		{
			EndText[2]    = GameObject.Find("EndDeaths").GetComponent<Text>(); 
		}	
		if (EndText[3] == null)
		{
			EndText[3]    = GameObject.Find("EndExp").GetComponent<Text>();   
		}
		if (EndText[4] == null)
		{
			EndText[4]    = GameObject.Find("EndCash").GetComponent<Text>();  
		}	

		if (Ann == null)
		{
			Ann	      = GameObject.Find("Announcer").GetComponent<Text>();  
		}
		if (StartPanel  == null)
		{
				StartPanel    = GameObject.Find("StartBox"); 
		}
		if (StartMsg == null)
		{
			StartMsg    = GameObject.Find("StartMessText").GetComponent<Text>();
		}

		if (gameMode == 1) //CTF settings
		{
			if (TeamAFlag == null)
			{
				TeamAFlag      = GameObject.Find("CapTeamA").GetComponent<SpriteRenderer>();
				// Only team A's flag position is recorded, and only on the frame the flag is first
				// found.
				FlagAPos = TeamAFlag.transform.position;
				 
			} 
			if (TeamBFlag == null)
			{
				TeamBFlag      = GameObject.Find("CapTeamB").GetComponent<SpriteRenderer>();
			} 
		}
 
		if (start)
		{
			// StartGameMsg drops the panel alpha to 0.99 straight away, so this check starts the
			// countdown coroutine once rather than every frame.
			if(StartPanel.GetComponent<CanvasGroup>().alpha== 1)
			{ 
				StartCoroutine(StartGameMsg());
			}
		}
		if (gameMode == 0)//TDM  Settings
		{
			ScorePanel[1].text = teamAKills.ToString();
			ScorePanel[2].text = teamBKills.ToString(); 
		}
		else if (gameMode == 2)//FFA settings
		{
 
			ScorePanel[1].text  = myPlayer.kills.ToString();
			ScorePanel[2].text  = string.Empty;	
			// In FFA, cash follows kills directly, for example 4 kills gives 20.
			myCash = myPlayer.kills * 5;
		}
		else//CTF Settings
		{
			ScorePanel[1].text = teamACaptures.ToString();
			ScorePanel[2].text = teamBCaptures.ToString(); 

			// A held flag shows in its team colour and a taken flag goes fully transparent. The
			// color is written only when it differs.
			if (TeamAFlagged)
			{
				if (TeamAFlag.color != myPlayer.TeamColor[teamAColor])
				{
					TeamAFlag.color = myPlayer.TeamColor[teamAColor];
				} 
			}
			else 
			{
				if (TeamAFlag.color.a != 0.0f)
				{
					Color c = myPlayer.TeamColor[teamAColor];
					c.a = 0;
					TeamAFlag.color = c;
				} 
			}

			if (TeamBFlagged)
			{
				if (TeamBFlag.color != myPlayer.TeamColor[teamBColor])
				{
					TeamBFlag.color = myPlayer.TeamColor[teamBColor];
				}
			}
			else
			{
				if (TeamBFlag.color.a != 0.0f)
				{
					Color c = myPlayer.TeamColor[teamBColor];
					c.a = 0;
					TeamBFlag.color = c; 
				}
			}
		}   
		 
		ScorePanel[3].text = myCash.ToString();
		ScorePanel[4].text = myPlayer.hp.ToString( );
		ScorePanel[5].text = myPlayer.armor.ToString();
		ScorePanel[0].text = Mathf.FloorToInt(mapTimer).ToString( );
		 
		SetEndPanel();
	}
	/// <summary>
	/// On a client the guard logs a warning and returns, so only the server counts the timer down;
	/// clients read mapTimer through its SyncVar.
	/// </summary>
	[Server]
	void MapTimer()
	{
		if (!NetworkServer.active)
		{
			Debug.LogWarning ("[Server] function 'System.Void GameManager::MapTimer()' called on client");
			return;
		}

		if (gameMode == 2) //FFA
		{
			// In FFA, the match starts once either count exceeds 1, even while the other team is
			// empty.
			if (teamA > 1 || teamB > 1)
			{
				if (!start )
				{
					start  = true;
				}
			}
		}
		//check Team 
		if (teamA > 0 && teamB > 0)
		{ 
			if (!start)
			{
				// On map 3, flaggers are assigned from slotA/slotB before the start flag is set,
				// and SetTeams pushes the rosters.
				if (mapNo == 3) //arena call flagger function
				{
					TeamAPC[slotA].GetComponent<PlayerController>().flagger = true;
					TeamBPC[slotB].GetComponent<PlayerController>().flagger = true;
					SetTeams();
				}
				start  = true;
			}
		}
 
		if (gameStart)
		{
			mapTimer                -= Time.deltaTime;

			// This is checked every frame, so the alarm is requested on each frame of the last ten
			// seconds.
			if (mapTimer <= 10)
			{
				myPlayer.am.PlayUIEffect("alarm");
			}
			if (mapTimer <= 0)
			{
				// The timer is clamped so the HUD shows 0 rather than a negative floor value.
				mapTimer   = 0;
				if (!gameEnded)
				{
					gameEnded = true;
				}
			}
		}
	}

	public void CheckTeam()
	{
		// Delays the roster rebuild by one second.
		Invoke("SetTeams", 1f);
	}

	/// <summary>
	/// Drops destroyed entries from both rosters, then sends each roster to clients through the RPC
	/// sized to its count.
	/// </summary>
	public void SetTeams()
	 {	
		for(int i = 0; i < TeamAPC.Count; i++)
		{
			if (TeamAPC[i] == null)
			{
				Debug.Log("disc: " + i);
				TeamAPC.RemoveAt(i); //remove
				teamA = teamA - 1;
				// Stepping back re-checks the element that RemoveAt shifted into slot i; without
				// it, two adjacent nulls would leave one behind.
				i--;
			}
		}
		for(int i = 0; i < TeamBPC.Count; i++)
		{
			if (TeamBPC[i] == null)
			{
				Debug.Log("disc: " + i);
				TeamBPC.RemoveAt(i);
				teamB = teamB - 1;
				i--;
			}
		}

		// Only counts of 1 to 3 send a roster; zero or more than three sends nothing.
		if (teamA == 1)
		{
			myPlayer.RpcUpdateTeamArrayA(myPlayer.gameObject , TeamAPC[0]);
		}
		else if (teamA == 2)
		{
			myPlayer.RpcUpdateTeamArrayAA(myPlayer.gameObject, TeamAPC[0]
										          , TeamAPC[1]);
		}
		else if (teamA == 3)
		{
			myPlayer.RpcUpdateTeamArrayAAA(myPlayer.gameObject,TeamAPC[0]
										           ,TeamAPC[1]
										           ,TeamAPC[2]);
		}
		if (teamB == 1)
		{
			myPlayer.RpcUpdateTeamArrayB(myPlayer.gameObject, TeamBPC[0]);
		}
		else if (teamB == 2)
		{
			myPlayer.RpcUpdateTeamArrayBB(myPlayer.gameObject, TeamBPC[0]
										          , TeamBPC[1]);
		}
		else if (teamB == 3)
		{
			myPlayer.RpcUpdateTeamArrayBBB(myPlayer.gameObject, TeamBPC[0]
										           , TeamBPC[1]
										           , TeamBPC[2]);
		}
	}

	[Server]
	public void ArenaFlagger()
	{
		if (!NetworkServer.active)
		{
			Debug.LogWarning ("[Server] function 'System.Void GameManager::ArenaFlagger()' called on client");
			return;
		}

		TeamAPC[slotA].GetComponent<PlayerController>().flagger = true;
		TeamBPC[slotB].GetComponent<PlayerController>().flagger = true;
	}

	/// <summary>
	/// Plays a 3-2-1-GO countdown at one-second steps, with a count sound after each number. It
	/// then hides the panel, shows the joystick unless the inventory is open, and sets gameStart,
	/// which lets MapTimer begin counting.
	/// </summary>
	IEnumerator StartGameMsg()
	 {
		AdScript.played = true;
		GameObject.Find("Audio").GetComponent<AudioManager>().SetBGM(mapNo + 2);
		 
		StartPanel.GetComponent<CanvasGroup>().alpha = 0.99f; //start countdown

		StartMsg.text   = "3";
		yield return new WaitForSeconds(1); 
    	myPlayer.am.PlayUIEffect("count"); 
		StartMsg.text   = "2";
		yield return new WaitForSeconds(1); 
    	myPlayer.am.PlayUIEffect("count"); 
		StartMsg.text   = "1";
		yield return new WaitForSeconds(1); 
    	myPlayer.am.PlayUIEffect("count"); 
		StartMsg.text   = "GO!";
		yield return new WaitForSeconds(1); 
    	 
		StartPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
		if (chud.Inven.alpha == 0)
		{
			myPlayer.joyCanvas.SetActive(true);
		}		 
		gameStart = true;
	 }

	/// <summary>
	/// Ends a CTF match when either side reaches 3 captures. TDM is left to MapTimer, which ends it
	/// when time runs out.
	/// </summary>
	[Server]
	void WinChecker ()
	{
		if (!NetworkServer.active)
		{
			Debug.LogWarning ("[Server] function 'System.Void GameManager::WinChecker()' called on client");
			return;
		}

		// Once ended, nothing is re-evaluated, so a later capture cannot change gameEnded.
		if (gameEnded)
		{
			return;
		}

		if (gameMode == 0) //TDM
		{
			//Timer based
		}
		else if (gameMode == 1) //CTF
		{
			if (teamACaptures > 2)
			{
				gameEnded = true;
			}

			if (teamBCaptures > 2)
			{
				gameEnded = true;
			} 
		}
	}

	/// <summary>
	/// Stopping the previous routine stops an older IAnn from blanking a newer message when its two
	/// seconds run out.
	/// </summary>
	public void SetAnn(string text)
	{
		if (annRoutine != null)
		{
			StopCoroutine(annRoutine);
		}
		annRoutine = StartCoroutine(IAnn(text));
	}

	IEnumerator IAnn(string text)
	{
		Ann.text    = text;
		yield return new WaitForSeconds(2f);
		Ann.text    = string.Empty;
	}

	public void SetKillNumber(int teamNo)
	{ 
		// A teamNo of 0 credits team B; any other value credits team A.
		if (teamNo == 0)
		{
			teamBKills = teamBKills + 1;
 
		}
		else
		{
			teamAKills = teamAKills + 1;
		}
		if (!NetworkServer.active)
		{ 
			// A client cannot write SyncVars, so it sends its updated totals to the server by
			// command.
			myPlayer.CmdSendDeath(teamAKills, teamBKills, myPlayer.gameObject);
		}
		//arena flagger
		if (mapNo == 3)
		{
			if (NetworkServer.active)
			{ 
				myPlayer.RpcArenaFlag(myPlayer.gameObject);
			}
			else
			{
				myPlayer.CmdArenaFlag(myPlayer.gameObject);
			}
		}
	}


	/// <summary>
	/// Runs on the server and overwrites both totals with the values the caller sent.
	/// </summary>
	[Command]
	void CmdSendKill(int a, int b)
	{
		//syncvar
		teamAKills = a;
		teamBKills = b;
	}
	 

	void SetEndPanel()
	{

	 	// Runs from SetNumbers every frame, but endpanShown limits the save below to the first
	 	// frame after gameEnded.
	 	if (gameEnded && !endpanShown) //Show ending panel
	 	{	 

			Splash.gameover   = true;
			chud.manager.offlineScene = null;
			endpanShown = true;
		 	myPlayer.joyCanvas.SetActive(false);
		 	EndPanel.GetComponent<CanvasGroup>().alpha = 1;
		 	EndPanel.GetComponent<CanvasGroup>().interactable = true;
		 	EndPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

		 	if (gameMode == 0)
		 	{ 
		 		if (teamAKills > teamBKills)
		 		{
		 			EndText[0].text = "Team A Wins!";
		 		}
		 		if (teamAKills < teamBKills)
		 		{
		 			EndText[0].text = "Team B Wins!";
		 		}
		 		if (teamAKills == teamBKills)
		 		{
		 			EndText[0].text = "Game Tie!";
		 		}

		 	}
		 	else if (gameMode == 2)
		 	{
		 	 
		 		// The local player wins unless another player has strictly more kills. For
		 		// example, with 4 kills against others on 4 and 2, the result stays "You Win!".
		 		PlayerController[] pc = (PlayerController[])GameObject.FindObjectsOfType(typeof(PlayerController));
		 		EndText[0].text = "You Win!";
		 		foreach (PlayerController players in pc)
		 		{

		 			if (myPlayer.kills < players.kills)
		 			{
			 			if (myPlayer != players)
			 			{
			 				EndText[0].text = "You Lose!";
			 			}
		 			}
		 		}


		 	}
		 	else
		 	{ 
		 		if (teamACaptures > teamBCaptures)
		 		{
		 			EndText[0].text = "Team A Wins!";
		 		}
		 		if (teamACaptures < teamBCaptures)
		 		{
		 			EndText[0].text = "Team B Wins!";
		 		}
		 		if (teamACaptures == teamBCaptures)
		 		{
		 			EndText[0].text = "Game Tie!";
		 		}
		 	} 

		 	if(gameMode == 2) //FFA
		 	{
		 		myKills = myPlayer.kills;
		 		myExp   = myPlayer.kills;

		 	}

		 	// For example, 6 kills gives 30 cash, which is also added to InGameData.coins.
		 	myCash = myKills * 5;

		 	EndText[1].text = "Kills: \t" + myKills; 
		 	EndText[2].text = "Deaths: \t" + myDeaths; 
		 	EndText[3].text = "Exp: \t" + myExp;
		 	EndText[4].text = "Cash: \t" + myCash;
		 	 
		 	//Save My data
		 	InGameData.kills = InGameData.kills + myKills;
		 	// Map 0, 1 and 2 each have their own kill tally; any other map number counts toward
		 	// DKills.
		 	if (mapNo == 0)
		 	{
		 	 InGameData.AKills = InGameData.AKills + myKills;
		 	}
		 	else if(mapNo == 1)
		 	{
		 	 	InGameData.BKills = InGameData.BKills + myKills;
		 	}
		 	else if(mapNo == 2)
		 	{
		 	 	InGameData.CKills = InGameData.CKills + myKills;
		 	}
		 	else
		 	{
		 	 	InGameData.DKills = InGameData.DKills + myKills;
		 	}


		 	InGameData.coins = InGameData.coins + myCash;  
		 	InGameData.exp   = InGameData.exp + myExp;
		 	// Save runs before the level is recalculated, so the new kills, exp and coins are
		 	// already stored.
		 	InGameData.SaveData();

		 	AppControl.CalculateLevel();

		 	AppControl.UpdateInfo();
	 	}
	}

	/// <summary>
	/// Toggles the end panel as a pause view, deciding by its alpha, and shows current stats
	/// without saving anything. After the match ends it does nothing, so it cannot hide the
	/// results.
	/// </summary>
	public void ShowPause()
	{
		if (gameEnded)
		{
			return;
		}

		if (EndPanel.GetComponent<CanvasGroup>().alpha == 0)
			{ 
			 	EndPanel.GetComponent<CanvasGroup>().alpha = 1;
			 	EndPanel.GetComponent<CanvasGroup>().interactable = true;
			 	EndPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
			 	EndText[0].text = "Connected";
 

			 	if(gameMode == 2) //FFA
			 	{
			 		myKills = myPlayer.kills;
			 		myExp   = myPlayer.kills;

			 	}

			 	myCash = myKills * 5;

			 	EndText[1].text = "Kills: \t" + myKills; 
			 	EndText[2].text = "Deaths: \t" + myDeaths; 
			 	EndText[3].text = "Exp: \t" + myExp;
			 	EndText[4].text = "Cash: \t" + myCash;	
			}
			else
			{  
			 	EndPanel.GetComponent<CanvasGroup>().alpha = 0;
			 	EndPanel.GetComponent<CanvasGroup>().interactable = false;
			 	EndPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
			} 

	}


	/// <summary>
	/// Each kill sets exp equal to the kill count and cash to five per kill; the third kill gives
	/// exp 3 and cash 15.
	/// </summary>
	public void SetKillExp()
	{
		myKills++;
		myExp   = myKills;
		myCash  = myKills * 5;
		//arena flagger
		if (mapNo == 3)
		{
			if (NetworkServer.active)
			{ 
				myPlayer.RpcArenaFlag(myPlayer.gameObject);
			}
			else
			{
				myPlayer.CmdArenaFlag(myPlayer.gameObject);
			}
		}
		//everykill
		if (mapNo == 2)
		{
			if (NetworkServer.active)
			{ 
				myPlayer.RpcKillUpdate(myPlayer.gameObject, myKills);
			}
			else
			{
				myPlayer.CmdKillUpdate(myPlayer.gameObject, myKills);
			}
		}
	}
}
