/*
 * Runs the main menu: it switches panels, picks a character tier, drives three carousels (weapon,
 * armor and character) and sets up AI matches, then loads the match scene. Settings are written
 * into static fields of AIGameManager, PlayerAI and InGameData, where the loaded scenes can read
 * them. The three carousels share selectedNo, and each change to it is followed by calls to all
 * three so they stay in step. Login and registration go through the App42 user service, and its
 * callback objects handle the result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

public class MainMenu : MonoBehaviour {

	public GameObject[] Panels, LoginPan,CRItems;

	public GameObject RegBut,LoginBut;

	// What the player types on the login panel.
	public InputField UserName, Password, Email;

	public Image[] SettingToggle;
	public Text TierText, Log, LevelText;
	public Text[] TierLockText;

	public Sprite[] Toggles;

	/// <summary>
	/// Carousel index shared by WeaponSelect, ArmorSelect and CharSelect; SelectedPlus and
	/// SelectedMinus clamp it to 0..2.
	/// </summary>
	public int selectedNo=0;
	public RectTransform[] Weapon,Armor,Char;
	public static int charNo = 0;
	public static int tierNo;

	public Dropdown TACol;

	public static bool Connected;

	public AudioManager am;

	public int setmap;

	// Use this for initialization
	void Start () {
		Application.runInBackground = true;
		selectedNo = 0;
		WeaponSelect ();
		ArmorSelect ();
		CharSelect ();
		InGameData.CTierNo=1;
		tierNo = 1;
		am.SetBGM (0);
	


		AIGameManager.mapTimer= 180;
	}

	void Update()
	{
		LevelText.text = "Level: " + InGameData.level;
	}
	/// <summary>
	/// Hides every panel and then shows only panel a; before that it also moves the carousels back
	/// to index 0.
	/// </summary>
	public void OpenPanel(int a)
	{
		selectedNo = 0;
		WeaponSelect ();
		ArmorSelect ();
		CharSelect ();

		for(int i=0;i<Panels.Length;i++)
		{
			Panels [i].SetActive (false);
		}
		Panels [a].SetActive (true);

		// Panel 9 also needs panel 10 to be shown, panel 11 to be hidden and the second BGM track
		// to play.
		if (a == 9)
		{
			Panels [10].SetActive (true);
			am.SetBGM (1);
			Panels [11].SetActive (false);

		}
	
		// For the tier panel, labels are relabeled only for tiers below maxCTierNo; for example
		// maxCTierNo 3 relabels labels 1 and 2 as tiers 2 and 3.
		if(a==7)
		{
			Debug.Log ("INNN"+InGameData.maxCTierNo);
			if(InGameData.maxCTierNo>1)
			{
				TierLockText [1].text = "Unlocked Tier " + 2;
			}
			if (InGameData.maxCTierNo > 2) {
				TierLockText [2].text = "Unlocked Tier " + 3;
			}
			if (InGameData.maxCTierNo > 3) {
				TierLockText [3].text = "Unlocked Tier " + 4;
			}
			if (InGameData.maxCTierNo > 4) {
				TierLockText [4].text = "Unlocked Tier " + 5;
			}
		
		}
	}
	public void OpenLobby()
	{
		SceneManager.LoadScene ("1");
	}


	public void SetMap(int a)
	{
		setmap = a;
		// Picks the input axis names that PlayerAI reads for this map; any value outside 0..3
		// leaves the previous names as they were.
		if(a==0)
		{
			PlayerAI.vertname = "VerticalAI";
			PlayerAI.horzname = "HorizontalAI";
		}
		if(a==1)
		{
			PlayerAI.vertname = "VerticalAI1";
			PlayerAI.horzname = "HorizontalAI1";
		}
		if(a==2)
		{
			PlayerAI.vertname = "VerticalAI2";
			PlayerAI.horzname = "HorizontalAI2";
		}

		if(a==3)
		{
			PlayerAI.vertname = "VerticalAI3";
			PlayerAI.horzname = "HorizontalAI3";
		}


	}

	public void OpenAI()
	{
		// Equal team colors block the start. Otherwise setmap 0 loads "AI", 1 loads "AI1", and
		// every other value loads "AI2".
		if (AIGameManager.teamAColor == AIGameManager.teamBColor) {
			Log.text = "select different team colors";

		} else {
			if(setmap==0)
			SceneManager.LoadScene ("AI");
			else if (setmap == 1)
				SceneManager.LoadScene ("AI1");
			else 
				SceneManager.LoadScene ("AI2");
			
		}
	}


	public void Login()
	{
		App42API.BuildUserService ().Authenticate (UserName.text, Password.text, new UserLogInCallBack ());
	}

	public void ForgotPassword()
	{
		LoginPan [0].SetActive (true);
	}
	public void RegisterNew()
	{
		// The password is stored before the request is sent, so InGameData holds it whatever the
		// callback later reports.
		InGameData.password = Password.text;
		App42API.BuildUserService ().CreateUser (UserName.text, Password.text, Email.text, new UserRegCallBack ());
	}

	public void SendForgot()
	{
		LoginPan [0].SetActive (false);
	}

	/// <summary>
	/// Rejects a tier above maxCTierNo. Otherwise it sets the tier, relabels labels 0..a-1 and
	/// returns to panel 1; for example SetTier(2) labels tiers 1 and 2.
	/// </summary>
	public void SetTier(int a)
	{
		Debug.Log ("seting "+a);
		if (InGameData.maxCTierNo < a) {
			Debug.Log ("cannot use this tier");
		} else {
			InGameData.CTierNo = a;
			for (int i = 0; i < InGameData.CTierNo; i++) {
				TierLockText [i].text = "Unlocked Tier " + (i+1);
			}
			TierText.text = "Character Tier: " + InGameData.CTierNo;
			am.PlayUIEffect ("tier");
			OpenPanel (1);
		}
	}

	public void SelectedPlus()
	{
		selectedNo++;
		if (selectedNo > 2) {
			selectedNo = 2;
		}

		WeaponSelect ();
		ArmorSelect ();
		CharSelect ();
	}

	public void SelectedMinus()
	{
		selectedNo--;
		if (selectedNo < 0) {
			selectedNo = 0;
		}
		WeaponSelect ();
		ArmorSelect ();
		CharSelect ();
	}

	/// <summary>
	/// Places the selected item at x 0 with its "Port" child scaled 2. Items after it sit at +220,
	/// +440 and so on, and items before it at -220, -440 and so on, all at scale 1. For example
	/// selectedNo 1 in three items puts index 2 at 220 and index 0 at -220.
	/// </summary>
	public void WeaponSelect()
	{
		Debug.Log ("SEL:" + selectedNo);
		Weapon [selectedNo].anchoredPosition = new Vector2 (0, 60);
		Weapon [selectedNo].FindChild ("Port").localScale = new Vector2 (2, 2);
		int firstIndex = selectedNo + 1;
		float firstX =220;

		for(int i= firstIndex ;i< Weapon.Length;i++)
		{
			Weapon [i].anchoredPosition = new Vector2 (firstX, 60);
			Weapon [i].FindChild ("Port").localScale = new Vector2 (1, 1);
			firstX += 220;
		}

		firstIndex = selectedNo - 1;
		firstX =- 220;
		// When selectedNo is 0 there is nothing on the left side to place.
		if(selectedNo>0)
		{
			Debug.Log ("asd");
			for (int i = firstIndex; i >= 0; i--) {
				Debug.Log ("i:" + i);
				Weapon [i].anchoredPosition = new Vector2 (firstX, 60);
				Weapon [i].FindChild ("Port").localScale = new Vector2 (1, 1);
				firstX -= 220;
			}
		}
	}

	public void ArmorSelect()
	{
		Debug.Log ("SEL:" + selectedNo);
		Armor [selectedNo].anchoredPosition = new Vector2 (0, 60);
		Armor [selectedNo].FindChild ("Port").localScale = new Vector2 (2, 2);
		int firstIndex = selectedNo + 1;
		float firstX =220;

		for(int i= firstIndex ;i< Weapon.Length;i++)
		{
			Debug.Log ("i:" + i);
			Armor [i].anchoredPosition = new Vector2 (firstX, 60);
			Armor [i].FindChild ("Port").localScale = new Vector2 (1, 1);
			firstX += 220;
		}

		firstIndex = selectedNo - 1;
		firstX =- 220;
		if(selectedNo>0)
		{
			Debug.Log ("asd");
			for (int i = firstIndex; i >= 0; i--) {
				Debug.Log ("i:" + i);
				Armor [i].anchoredPosition = new Vector2 (firstX, 60);
				Armor [i].FindChild ("Port").localScale = new Vector2 (1, 1);
				firstX -= 220;
			}
		}
	}

	public void CharSelect()
	{
		Debug.Log ("SEL:" + selectedNo);
		Char [selectedNo].anchoredPosition = new Vector2 (0, 60);
		Char [selectedNo].FindChild ("Port").localScale = new Vector2 (2, 2);
		int firstIndex = selectedNo + 1;
		float firstX =220;

		for(int i= firstIndex ;i< Weapon.Length;i++)
		{
			Debug.Log ("i:" + i);
			Char [i].anchoredPosition = new Vector2 (firstX, 60);
			Char [i].FindChild ("Port").localScale = new Vector2 (1, 1);
			firstX += 220;
		}

		firstIndex = selectedNo - 1;
		firstX =- 220;
		if(selectedNo>0)
		{
			Debug.Log ("asd");
			for (int i = firstIndex; i >= 0; i--) {
				Debug.Log ("i:" + i);
				Char [i].anchoredPosition = new Vector2 (firstX, 60);
				Char [i].FindChild ("Port").localScale = new Vector2 (1, 1);
				firstX -= 220;
			}
		}
	}

	/// <summary>
	/// Each index flips its own toggle image between the two sprites in Toggles; an index outside
	/// 0..2 does nothing.
	/// </summary>
	public void ToggleSetting(int a)
	{
		if(a==0)
		{
			
	if(SettingToggle[0].sprite==Toggles[0])
	{
				SettingToggle [0].sprite = Toggles [1];
			}
			else
			{
				SettingToggle[0].sprite=Toggles[0];

			}
		}
		else if(a==1)
		{
			
			if(SettingToggle[1].sprite==Toggles[0])
			{
				SettingToggle [1].sprite = Toggles [1];
			}
			else
			{
				SettingToggle[1].sprite=Toggles[0];
			}
		}
		else if(a==2)
		{
			
			if(SettingToggle[2].sprite==Toggles[0])
			{
				SettingToggle [2].sprite = Toggles [1];
			}
			else
			{
				SettingToggle[2].sprite=Toggles[0];
			}
		}
	}

	public void SetMyTeam(Dropdown d)
	{
		AIGameManager.myTeam = d.value;
	}

	public void SetGameMode(int d)
	{
		AIGameManager.gameMode= d;
	}

	public void SetTeamAColor(Dropdown d)
	{
		AIGameManager.teamAColor= d.value;
	}

	public void SetTeamBColor(Dropdown d)
	{
		AIGameManager.teamBColor = d.value;
	}

	public void CloseTab(GameObject tab)
	{
		tab.SetActive (false);
	}

	public void OpenTab(GameObject tab)
	{
		// Game mode 2 hides the CRItems. Any other mode shows them, so the shown items always
		// match the current mode.
		if (AIGameManager.gameMode == 2) {
			foreach (GameObject g in CRItems) {
				g.SetActive (false);
			}
		} else {
			foreach (GameObject g in CRItems) {
				g.SetActive (true);
			}
		}

		// Sets the TACol dropdown to index 1 each time the tab opens.
		TACol.value = 1;
		tab.SetActive (true);
	}

	public void SetMapTime(Dropdown d)
	{
		// Dropdown index 0, 1 or 2 sets the timer to 180, 300 or 600; any other index keeps the
		// current value.
		if(d.value==0)
		{
			AIGameManager.mapTimer=180;
		}
		else if(d.value==1)
		{
			AIGameManager.mapTimer=300;
		}
		else if(d.value==2)
		{
			AIGameManager.mapTimer=600;
		}

	}
	public void CheckInternet()
	{
		StartCoroutine (CheckNetworkConnection ());
	}
	IEnumerator CheckNetworkConnection()
	{
		WWW mylink = new WWW("http://google.com");
		// Yielding on the WWW object makes the coroutine wait until the request finishes before it
		// checks the result.
		yield return mylink;
		// Connected becomes true only when bytes arrive; this method never sets it back to false.
		if(mylink.isDone && mylink.bytesDownloaded>0)
		{
			Debug.Log("Network Connected: "+mylink.bytesDownloaded);
			Connected = true;
		}
		else
		{
			Debug.Log("Not Connected");
		}
	}
}
