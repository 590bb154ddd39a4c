/*
 * Runs a single match: Start calls PlayGame, which assigns teams, spawns every player and starts a
 * countdown coroutine that sets gameStart after about five seconds. Each frame, Update counts the
 * map timer down once gameStart is set, ends capture matches after a team passes two captures, and
 * refreshes the HUD. SetNumbers finds missing UI references by object name and then calls
 * SetEndPanel, which shows results once and saves cash and exp to InGameData. myTeam, gameMode,
 * the team colours and mapTimer are static, so values set through the dropdown handlers persist
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

public class AIGameManager : MonoBehaviour {

	//game pick
	public int myKills;
	public int myDeaths;
	public int myExp;
	public int myCash;

	public static int myTeam = 0;
	public static int gameMode;
	public static int teamAColor;
	public static int teamBColor;

	public int teamAKills;
	public int teamBKills;
	public int teamA = 0;
	public int teamB = 0;
	public int teamACaptures;
	public int teamBCaptures;

	public int mapNo;
	public static float mapTimer;
	public bool gameEnded;
	public bool gameStart;
	public bool TeamAFlagged;
	public bool TeamBFlagged;
	public bool start;

	public SpriteRenderer TeamAFlag;
	public SpriteRenderer TeamBFlag;

	public PlayerAI myPlayer;
	public PlayerAI[] TeamAPlayers;
	public PlayerAI[] TeamBPlayers;
	public PlayerAI[] AllPlayers;

	public Dropdown TACol;

	public GameObject[] MultiPanel;
	public GameObject EndPanel;
	public GameObject StartPanel;
	public Text StartMsg;
	bool endpanShown;
	public Image[] teamColors;
	public Text Ann;

	public Text[] ScorePanel;
	public Text[] EndText;

	public CanvasGroup Inven;

	public Image GunI;
	public Image ArmI;

	public Vector3 FlagAPos;
	public Vector3 FlagBPos;

	Coroutine annRoutine;

	// Use this for initialization
	void Start () {

		// Match setup runs as soon as the scene starts.
		PlayGame ();

	}
	
	// Update is called once per frame
	void Update () {

		MapTimer ();

		WinChecker ();

		SetNumbers ();

	}

	/// <summary>
	/// Hides every panel and then shows panel a. Indices 0 and 1 also show panel 2, so panel 2
	/// stays visible under either of them; a must be a valid MultiPanel index.
	/// </summary>
	public void ShowHidePanels(int a){


		for(int i = 0; i < MultiPanel.Length; i++){

			MultiPanel [i].SetActive (false);

		}

		if (a == 0 || a == 1) {

			MultiPanel [2].SetActive (true);

		} 

		MultiPanel [a].SetActive (true);

		Debug.Log (MultiPanel [a].name);

	}

	/// <summary>
	/// Makes panel 3 visible and clickable through its CanvasGroup, then sets up the teams before
	/// starting the countdown coroutine, which reads StartPanel and StartMsg.
	/// </summary>
	public void PlayGame(){

		MultiPanel [3].GetComponent<CanvasGroup> ().alpha = 1;
		MultiPanel [3].GetComponent<CanvasGroup> ().interactable = true;
		MultiPanel [3].GetComponent<CanvasGroup> ().blocksRaycasts = true;

		SetServerSetting ();

		start = true;

		StartCoroutine (StartGameMsg ());


		AdScript.played = true;

	}

	public void GoMain () {
		
		SceneManager.LoadScene ("MainMenu");

	}

	public void SetMyTeam(Dropdown d){
	
		myTeam = d.value;

	}

	public void SetGameMode(int d){

		gameMode = d;

	}

	public void SetTeamAColor(Dropdown d){

		teamAColor = d.value;

	}
	public void SetTeamBColor(Dropdown d){

		teamBColor = d.value;

	}

	/// <summary>
	/// Maps dropdown index 0, 1 and 2 to 180, 300 and 600 seconds. Any other index leaves mapTimer
	/// unchanged.
	/// </summary>
	public void SetMapTime(Dropdown d){

		if (d.value == 0) {

			mapTimer = 180;

		} else if (d.value == 1) {

			mapTimer = 300;

		} else if (d.value == 2) {

			mapTimer = 600;

		}

	}

	public void SetServerSetting(){
	
		// Reset kills
		teamAKills = 0;
		teamBKills = 0;

		// Set Flag true
		TeamAFlagged = true;
		TeamBFlagged = true;

		// Turn joystick off until game sets
		myPlayer.joyCanvas.SetActive(false);

		// Swaps slot 0 of the two team arrays before the loops below, so the player who held
		// TeamAPlayers[0] gets teamNo 1 and spawns as team B index 0.
		if (myTeam == 1) { // Dont put me on team A

			PlayerAI temp = TeamBPlayers[0];
			TeamBPlayers[0] = TeamAPlayers[0];
			TeamAPlayers[0] = temp;

		}

		// teamNo is set before SetCharSpr and SpawnMe. Each team passes indices starting at 0, so
		// the two teams use overlapping spawn indices.
		for (int i = 0; i < TeamAPlayers.Length; i++) {

			TeamAPlayers [i].teamNo = 0;
			TeamAPlayers [i].SetCharSpr ();

			TeamAPlayers [i].SpawnMe (i);




		}


		for (int i = 0; i < TeamBPlayers.Length; i++) {

			TeamBPlayers [i].teamNo = 1;
			TeamBPlayers [i].SetCharSpr ();

			TeamBPlayers [i].SpawnMe (i);



		}

		// Runs after both team loops and overrides them: every player gets teamNo 1 and a distinct
		// tag by AllPlayers index, for example "Team0", "Team1".
		if (gameMode == 2) {

			for (int i = 0; i < AllPlayers.Length; i++) {
				AllPlayers [i].teamNo = 1;
				AllPlayers [i].tag = "Team" + i;
			}
		}

		SetFlagBot ();


	}

	/// <summary>
	/// Only capture mode gets a flag bot, picked at random from the team that is not myTeam. The
	/// int Random.Range excludes its upper bound, so with four players ran is 0 to 3.
	/// </summary>
	public void SetFlagBot(){

		if (gameMode != 1)
			return;

		if (myTeam == 0) {
			int ran = Random.Range (0, TeamBPlayers.Length);
			TeamBPlayers [ran].FlagBot = true;
		} else {
			int ran = Random.Range (0, TeamAPlayers.Length);
			TeamAPlayers [ran].FlagBot = true;
		}

	}

	public void ResetStat(){

		myKills = 0;
		myDeaths = 0;
		myExp = 0;
		myCash = 0;

	}

	/// <summary>
	/// Called every frame. Each UI reference that is null is looked up by name, and Unity treats
	/// destroyed objects as null, so a lost reference is found again on a later frame.
	/// </summary>
	void SetNumbers(){

		if (ScorePanel [0] == null) {

			ScorePanel [0] = GameObject.Find ("ScoreTimer").GetComponent<Text> ();

		}

		if (ScorePanel [1] == null) {

			ScorePanel [1] = GameObject.Find ("TeamAScore").GetComponent<Text> ();

		}

		if (ScorePanel [2] == null) {

			ScorePanel [2] = GameObject.Find ("TeamBScore").GetComponent<Text> ();

		}

		if (ScorePanel [3] == null) {

			ScorePanel [3] = GameObject.Find ("CashText").GetComponent<Text> ();

		}

		if (ScorePanel [4] == null) {

			ScorePanel [4] = GameObject.Find ("HPText").GetComponent<Text> ();

		}

		if (ScorePanel [5] == null) {

			ScorePanel [5] = GameObject.Find ("ARText").GetComponent<Text> ();

		}

		// team color
		if (teamColors [0] == null) {

			teamColors [0] = GameObject.Find ("TeamAColor").GetComponent<Image>();
			// The colour is applied only when the image is first found, so a later change to
			// teamAColor shows only after the reference is looked up again.
			teamColors [0].color = myPlayer.TeamColor [teamAColor];

		}

		if (teamColors [1] == null) {

			teamColors [1] = GameObject.Find ("TeamBColor").GetComponent<Image>();
			teamColors [1].color = myPlayer.TeamColor [teamBColor];

			// Free-for-all hides team B's colour, which matches the blank team B score below.
			if (gameMode == 2) {

				teamColors [1].gameObject.SetActive (false);

			}
		}


		if (EndPanel == null) {

			EndPanel = GameObject.Find ("EndPan");

		}

		if (EndText [0] == null) {

			EndText [0] = GameObject.Find ("EndResultText").GetComponent<Text> ();

		}

		if (EndText [1] == null) {

			EndText [1] = GameObject.Find ("EndKills").GetComponent<Text> ();

		}

		if (EndText [2] == null) {

			EndText [2] = GameObject.Find ("EndDeaths").GetComponent<Text> ();

		}

		if (EndText [3] == null) {

			EndText [3] = GameObject.Find ("EndExp").GetComponent<Text> ();

		}

		if (EndText [4] == null) {

			EndText [4] = GameObject.Find ("EndCash").GetComponent<Text> ();

		}

		if (StartPanel == null) {

			StartPanel = GameObject.Find ("StartBox");

		}

		if (StartMsg == null) {

			StartMsg = GameObject.Find ("StartMessText").GetComponent<Text> ();

		}

		if (Ann == null) {

			Ann = GameObject.Find ("Announcer").GetComponent<Text> ();

		}

		// Flag objects are looked up only in capture mode, and their positions are recorded at
		// that moment.
		if (gameMode == 1) {

			if (TeamAFlag == null) {

				TeamAFlag = GameObject.Find ("CapTeamA").GetComponent<SpriteRenderer> ();
				FlagAPos = TeamAFlag.transform.position;

			}

			if (TeamBFlag == null) {

				TeamBFlag = GameObject.Find ("CapTeamB").GetComponent<SpriteRenderer> ();
				FlagBPos = TeamBFlag.transform.position;

			}

		}

		// Mode 0 shows team kills, mode 2 shows only this player's kills, and every other mode
		// shows captures and updates the flags.
		if (gameMode == 0) {

			ScorePanel [1].text = teamAKills.ToString ();
			ScorePanel [2].text = teamBKills.ToString ();

		} else if (gameMode == 2) {

			ScorePanel [1].text = myPlayer.kills.ToString ();
			ScorePanel [2].text = string.Empty;

		} else {

			ScorePanel [1].text = teamACaptures.ToString ();
			ScorePanel [2].text = teamBCaptures.ToString ();

			// A flag shows in full team colour while its Flagged field is true and in the same
			// colour at alpha 0 otherwise. The checks skip the assignment when the flag is already
			// in that state.
			if(TeamAFlagged){

				if (TeamAFlag.color != myPlayer.TeamColor [teamAColor]) {

					TeamAFlag.color = myPlayer.TeamColor [teamAColor];

				}

			}else{

				if (TeamAFlag.color.a != 0) {

					Color32 c = myPlayer.TeamColor [teamAColor];
					c.a = 0;

					TeamAFlag.color = c;

				}
			}

			if(TeamBFlagged){

				if (TeamBFlag.color != myPlayer.TeamColor [teamBColor]) {

					TeamBFlag.color = myPlayer.TeamColor [teamBColor];

				}

			}else{

				if (TeamBFlag.color.a != 0) {

					Color32 c = myPlayer.TeamColor [teamBColor];
					c.a = 0;

					TeamBFlag.color = c;

				}
			}

		}

		ScorePanel [3].text = myCash.ToString ();
		ScorePanel [4].text = myPlayer.hp.ToString ();
		ScorePanel [5].text = myPlayer.armor.ToString ();

		// Shows whole seconds rounded down, so 179.6 displays as 179.
		ScorePanel [0].text = Mathf.FloorToInt(mapTimer).ToString ();

		// Runs after the EndPanel and EndText lookups above, so the end panel can use them on the
		// same frame.
		SetEndPanel ();

	}

	/// <summary>
	/// Stops the previous announcement so its 2-second wait cannot clear newer text early. For
	/// example, calls at 0 s and 1.5 s keep the second text until 3.5 s.
	/// </summary>
	public void SetAnn(string text){

		if (annRoutine != null)
			StopCoroutine (annRoutine); //Stop earlier command
		annRoutine = StartCoroutine (IAnn(text));

	}

	IEnumerator IAnn(string text){

		Ann.text = text;
		yield return new WaitForSeconds (2.0f);
		Ann.text = string.Empty;

	}

	/// <summary>
	/// Toggles EndPanel by its alpha with the current stats. It is ignored after the match ends, so
	/// the results panel cannot be hidden.
	/// </summary>
	public void ShowPause(){

		if (gameEnded)
			return;

		if (EndPanel.GetComponent<CanvasGroup> ().alpha == 0) {

			EndPanel.GetComponent<CanvasGroup> ().alpha = 1;
			EndPanel.GetComponent<CanvasGroup> ().interactable = true;
			EndPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;

			EndText [0].text = "Connected";
			EndText [1].text = "Kills: \t" + myKills;
			EndText [2].text = "Deaths: \t" + myDeaths;
			EndText [3].text = "Exp: \t" + myExp;
			EndText [4].text = "Cash: \t" + myCash;

		} else {

			EndPanel.GetComponent<CanvasGroup> ().alpha = 0;
			EndPanel.GetComponent<CanvasGroup> ().interactable = false;
			EndPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		}

	}

	/// <summary>
	/// The timer runs only after the countdown sets gameStart. At 10 seconds or less, the alarm is
	/// requested every frame. At zero the timer is clamped and gameEnded is set, and SetEndPanel
	/// later clears gameStart.
	/// </summary>
	void MapTimer(){

		if(teamA > 0 && teamB > 0 && !start){
			start = true;
		}

		if (gameStart) {

			mapTimer -= Time.deltaTime;

			if (mapTimer <= 10) {

				myPlayer.am.PlayUIEffect ("alarm");

			}

			if (mapTimer <= 0) {

				mapTimer = 0;

				if (gameEnded)
					return;

				gameEnded = true;

			}

		}

	}

	/// <summary>
	/// Shows 3, 2, 1 and GO! one second apart after a one-second delay, so gameStart is set about
	/// five seconds after PlayGame. The joystick is re-enabled only if the inventory is closed.
	/// </summary>
	IEnumerator StartGameMsg(){

		yield return new WaitForSeconds (1.0f);
		StartPanel.GetComponent<CanvasGroup> ().alpha = 0.99f;

		StartMsg.text = "3";

		yield return new WaitForSeconds (1.0f);
		myPlayer.am.PlayUIEffect ("count");
		StartMsg.text = "2";

		yield return new WaitForSeconds (1.0f);
		myPlayer.am.PlayUIEffect ("count");
		StartMsg.text = "1";

		yield return new WaitForSeconds (1.0f);
		myPlayer.am.PlayUIEffect ("count");
		StartMsg.text = "GO!";

		yield return new WaitForSeconds (1.0f);

		StartPanel.GetComponent<CanvasGroup> ().alpha = 0;

		if (Inven.alpha == 0) {

			myPlayer.joyCanvas.SetActive (true);

		}

		gameStart = true;

	}

	/// <summary>
	/// Capture mode ends at three captures for either team. Modes 0 and 2 end only when MapTimer
	/// reaches zero.
	/// </summary>
	void WinChecker() {
	
		if (gameEnded)
			return;

		if (gameMode == 0) {
			
		} else if (gameMode == 1) {

			if (teamACaptures > 2)
				gameEnded = true;

			if (teamBCaptures > 2)
				gameEnded = true;
			
		}
			

	}

	/// <summary>
	/// Exp equals the kill count and cash is 5 per kill, so after 3 kills exp is 3 and cash is 15.
	/// </summary>
	public void SetKillExp(){

		myKills += 1;
		myExp = myKills;
		myCash = myKills * 5;

	}

	/// <summary>
	/// teamNo 0 adds a kill to team B. Any other value adds one to team A.
	/// </summary>
	public void SetKillNumber(int teamNo){

		if (teamNo == 0) {
			
			teamBKills += 1;

		} else {

			teamAKills += 1;

		}

	}

	/// <summary>
	/// endpanShown makes this run once per match, so rewards are added and saved only once.
	/// Clearing gameStart stops the timer.
	/// </summary>
	void SetEndPanel(){

		if (gameEnded && !endpanShown){
		
			endpanShown = true;
			gameStart = false;

			myPlayer.joyCanvas.SetActive (false);

			EndPanel.GetComponent<CanvasGroup> ().alpha = 1;
			EndPanel.GetComponent<CanvasGroup> ().interactable = true;
			EndPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;

			if (gameMode == 0) {

				if(teamAKills > teamBKills)
					EndText [0].text = "Team A Wins!";
				if(teamAKills < teamBKills)
					EndText [0].text = "Team B Wins!";
				if(teamAKills == teamBKills)
					EndText [0].text = "Game Tie!";

			} else if(gameMode ==  2){ // ffa

				// You win if your kill count is at least as high as every other player's, so
				// a tie for the best score counts as a win.
				PlayerAI[] players = (PlayerAI[])FindObjectsOfType (typeof(PlayerAI));

				EndText [0].text = "You Win!";

				foreach(PlayerAI p in players){

					if(myPlayer.kills < p.kills && myPlayer != p)
						EndText [0].text = "You Lose!";

				}

			}else{

				if(teamACaptures > teamBCaptures)
					EndText [0].text = "Team A Wins!";
				if(teamACaptures < teamBCaptures)
					EndText [0].text = "Team B Wins!";
				if(teamACaptures == teamBCaptures)
					EndText [0].text = "Game Tie!";
				
			}



			EndText [1].text = "Kills: \t" + myKills;
			EndText [2].text = "Deaths: \t" + myDeaths;
			EndText [3].text = "Exp: \t" + myExp;
			EndText [4].text = "Cash: \t" + myCash;

			// Rewards are added to the stored totals and saved before the level is recalculated
			// and the info is updated.
			InGameData.coins += myCash;
			InGameData.exp += myExp;

			InGameData.SaveData();

			AppControl.CalculateLevel ();

			AppControl.UpdateInfo ();

		}

	}

	/// <summary>
	/// a == 1 only opens the tier view. Any other value toggles the armor view, and closing it
	/// restores the joystick and calls InitializeGun.
	/// </summary>
	public void ShowInventory(int a){

		if(a == 1){ // From Attack Tier button

			if (Inven.alpha == 0) {
				
				GetComponent<Inventory> ().SetTiers ();

				Inven.alpha = 1;
				Inven.interactable = true;
				Inven.blocksRaycasts = true;

				myPlayer.joyCanvas.SetActive (false);

			}

		}else{	// From Armor Tier button

			if (Inven.alpha == 0) {

				GetComponent<Inventory> ().SetArmor ();

				Inven.alpha = 1;
				Inven.interactable = true;
				Inven.blocksRaycasts = true;

				myPlayer.joyCanvas.SetActive (false);

			}else {

				Inven.alpha = 0;
				Inven.interactable = false;
				Inven.blocksRaycasts = false;

				myPlayer.joyCanvas.SetActive (true);
				myPlayer.InitializeGun ();

			}

		}

	}

	void OnApplicationQuit(){

		// Logs out the App42 session held in AppControl.sessionid when the application quits.
		UserService serviceAPI	= App42API.BuildUserService();
		serviceAPI.Logout(AppControl.sessionid, new ResetPasswordCallBack ()); 

	}

}
