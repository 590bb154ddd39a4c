using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityStandardAssets.CrossPlatformInput;

/*
 *  The online player: the networked twin of PlayerAI's player (same names, same rules) on the
 *  2D map, where bullets hit through OnTriggerEnter2D. The host's own player creates the
 *  GameManager; every player joins the team its device chose.
 */
public class PlayerController : NetworkBehaviour {

	[SyncVar]
	public int kills;
	[SyncVar]
	public int hp;
	public int maxHP;
	[SyncVar]
	public int armor;
	public int maxArmor;
	public int damage;
	public int range;
	public int bullets;
	public int MaxBullets;
	[SyncVar]
	public int teamNo;
	public float deathtime;
	public float maxdeathtime;
	public float coolDown;
	public float maxCoolDown;
	public float speed;
	[SyncVar]
	public bool flagger;
	public bool dead;
	public bool lasergun;

	public Color32[] TeamColor;
	public Sprite[] gunSpr;
	public SpriteRenderer GunObj;
	public GameObject GameManagPref;//the host creates the GameManager from this
	public GameObject BulletObj;
	public Transform Shooter;
	public GameObject joyCanvas;
	public Joystick joystick;//moves
	public Joystick joystickB;//aims and shoots
	public RectTransform JoystickUI;
	public RectTransform JoystickUIB;
	public AudioManager am;
	public GameManager gm;
	public List<GameObject> BulletList = new List<GameObject>();
	public List<Transform> SpawnPoints = new List<Transform>();

	void Start () {
		am = GameObject.Find ("Audio").GetComponent<AudioManager> ();
		BulletPool ();
		if (!isLocalPlayer) {
			joyCanvas.SetActive (false);
			return;
		}
		CameraControl.myPlayer = transform;
		InitializeGun ();
		if (isServer) {
			GameObject g = Instantiate (GameManagPref, Vector3.zero, Quaternion.identity) as GameObject;
			g.name = "GameManager";
			NetworkServer.Spawn (g);
			gm = g.GetComponent<GameManager> ();
			gm.myPlayer = this;
		}
		StartCoroutine (JoinGame ());
	}

	/*
	 *  Waits for the GameManager's start (it hands itself to CustomHUD), then the host sets up the
	 *  match and this device's player joins the team chosen in the lobby.
	 */
	IEnumerator JoinGame () {
		CustomHUD chud = GameObject.Find ("NM").GetComponent<CustomHUD> ();
		while (chud.gm == null) {
			yield return null;
		}
		gm = chud.gm;
		gm.myPlayer = this;
		if (isServer) {
			gm.SetServerSetting ();
		}
		CmdJoinTeam (chud.myTeam);
	}

	void Update () {
		coolDown -= Time.deltaTime;
		Death ();
	}

	void BulletPool () {
		for (int i = 0; i < 60; i++) {
			GameObject temp = Instantiate (BulletObj, Shooter.position, Quaternion.identity) as GameObject;
			temp.GetComponent<BulletScript> ().master = this;
			temp.SetActive (false);
			BulletList.Add (temp);
		}
	}

	/*
	 *  The player's device tells the server its team: the player is added to that team's list and
	 *  count, and the lists are sent to every client.
	 */
	[Command]
	public void CmdJoinTeam (int team) {
		GameManager manager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		gm = manager;
		if (team == 0) {
			manager.TeamAPC.Add (gameObject);
			manager.teamA++;
		} else {
			manager.TeamBPC.Add (gameObject);
			manager.teamB++;
		}
		SetTeam (gameObject, team);
		manager.SetTeams ();
	}

	void SetTeam (GameObject player, int team) {
		PlayerController pc = player.GetComponent<PlayerController> ();
		pc.teamNo = team;
		player.tag = team == 0 ? "TeamA" : "TeamB";
		int spawn = 0;
		pc.SpawnPoints.Clear ();
		// As in PlayerAI: the first three spawn points are team A's, the rest team B's.
		foreach (Transform point in GameObject.Find ("SpawnParent").transform) {
			spawn++;
			if ((team == 0) == (spawn <= 3)) {
				pc.SpawnPoints.Add (point);
			}
		}
		pc.SpawnMe (0);
	}

	void SetTeamArray (List<GameObject> list, int team, params GameObject[] players) {
		list.Clear ();
		list.AddRange (players);
		foreach (GameObject p in players) {
			if (p.GetComponent<PlayerController> ().teamNo != team || !p.CompareTag (team == 0 ? "TeamA" : "TeamB")) {
				SetTeam (p, team);
			}
		}
	}

	[ClientRpc]
	public void RpcUpdateTeamArrayA (GameObject sender, GameObject a) {
		SetTeamArray (gm.TeamAPC, 0, a);
	}

	[ClientRpc]
	public void RpcUpdateTeamArrayAA (GameObject sender, GameObject a, GameObject aa) {
		SetTeamArray (gm.TeamAPC, 0, a, aa);
	}

	[ClientRpc]
	public void RpcUpdateTeamArrayAAA (GameObject sender, GameObject a, GameObject aa, GameObject aaa) {
		SetTeamArray (gm.TeamAPC, 0, a, aa, aaa);
	}

	[ClientRpc]
	public void RpcUpdateTeamArrayB (GameObject sender, GameObject b) {
		SetTeamArray (gm.TeamBPC, 1, b);
	}

	[ClientRpc]
	public void RpcUpdateTeamArrayBB (GameObject sender, GameObject b, GameObject bb) {
		SetTeamArray (gm.TeamBPC, 1, b, bb);
	}

	[ClientRpc]
	public void RpcUpdateTeamArrayBBB (GameObject sender, GameObject b, GameObject bb, GameObject bbb) {
		SetTeamArray (gm.TeamBPC, 1, b, bb, bbb);
	}

	// A client's kill counts are set on the server.
	[Command]
	public void CmdSendDeath (int a, int b, GameObject sender) {
		gm.teamAKills = a;
		gm.teamBKills = b;
	}

	// The arena flag passes to the next player of each team.
	[ClientRpc]
	public void RpcArenaFlag (GameObject sender) {
		foreach (GameObject p in gm.TeamAPC) {
			p.GetComponent<PlayerController> ().flagger = false;
		}
		foreach (GameObject p in gm.TeamBPC) {
			p.GetComponent<PlayerController> ().flagger = false;
		}
		gm.slotA = gm.slotA + 1 < gm.TeamAPC.Count ? gm.slotA + 1 : 0;
		gm.slotB = gm.slotB + 1 < gm.TeamBPC.Count ? gm.slotB + 1 : 0;
		gm.ArenaFlagger ();
	}

	[Command]
	public void CmdArenaFlag (GameObject sender) {
		RpcArenaFlag (sender);
	}

	[ClientRpc]
	public void RpcKillUpdate (GameObject player, int kill) {
		player.GetComponent<PlayerController> ().kills = kill;
	}

	[Command]
	public void CmdKillUpdate (GameObject player, int kill) {
		RpcKillUpdate (player, kill);
	}

	// Fired by the move knob's drag events: the player walks the knob's way on the map.
	public void JoysticKMove () {
		if (!isLocalPlayer || !gm.gameStart || dead) {
			return;
		}
		am.PlayFootStep ();
		Vector3 way = JoystickUI.anchoredPosition - joystick.AncStartPos;
		transform.position += way.normalized * speed * Time.deltaTime;
	}

	// Fired by the aim knob's drag events: the player, and with it the Shooter, faces the knob's way.
	public void JoysticKRot () {
		if (!isLocalPlayer || !gm.gameStart || dead) {
			return;
		}
		Vector2 aim = JoystickUIB.anchoredPosition - joystickB.AncStartPos;
		transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (aim.y, aim.x) * Mathf.Rad2Deg - 90);
	}

	// Fired by the scene's shoot control; the bullets hit through BulletScript.OnTriggerEnter2D.
	public void Shoot () {
		if (!gm.gameStart || dead || coolDown > 0) {
			return;
		}
		if (bullets <= 0) {
			am.PlayEffects ("reload");
			return;
		}
		am.PlayEffects ("shoot");
		for (int i = 0; i < BulletList.Count; i++) {
			if (!BulletList [i].activeSelf) {
				BulletList [i].transform.position = Shooter.position;
				BulletList [i].transform.eulerAngles = Shooter.eulerAngles;
				BulletList [i].GetComponent<BulletScript> ().range = range;
				BulletList [i].SetActive (true);
				break;
			}
		}
		coolDown = maxCoolDown;
	}

	// As PlayerAI's player branch: the gun and armour equipped in the shop.
	public void InitializeGun () {
		lasergun = Inventory.gun.Name == "Cyclone WV" || Inventory.gun.Name == "Heirloom T23S" || Inventory.gun.Name == "Photon VR45" || Inventory.gun.Name == "Limbo 98S" || Inventory.gun.Name == "Pendulum 100TR" || Inventory.gun.Name == "Prophecy 900R";
		damage = Inventory.gun.Damage;
		range = Inventory.gun.Range;
		coolDown = 0;
		maxCoolDown = Inventory.gun.Cooldown;
		MaxBullets = Inventory.gun.Bullets;
		bullets = MaxBullets;
		if (Inventory.armor != null) {
			if (maxArmor == 0) {
				maxArmor = Inventory.armor.Armor;
				armor = maxArmor;
			} else {
				maxArmor = Inventory.armor.Armor;
			}
		}
		int T = Inventory.curT - 1;
		am.Shoot = am.ShootSfx [T];
		am.Reload = am.ReloadSfx [T];
		GunObj.sprite = gunSpr [T];
	}

	/*
	 *  Teammates (same tag) are skipped. A shot that takes the enemy's hp to 0 credits the kill,
	 *  and the damage goes to armour first.
	 */
	public void ShootEnemy (int damage, GameObject go) {
		if (go == gameObject || gameObject.CompareTag (go.tag)) {
			return;
		}
		PlayerController enemy = go.GetComponent<PlayerController> ();
		if (enemy.armor <= 0 && enemy.hp - damage <= 0) {
			kills++;
			if (isLocalPlayer) {
				gm.SetKillExp ();
			}
		}
		enemy.TakeDamage (damage);
	}

	void TakeDamage (int damage) {
		if (armor > 0) {
			armor -= damage;
		} else {
			hp -= damage;
		}
		if (armor < 0) {
			armor = 0;
		}
		if (isLocalPlayer) {
			am.PlayEffects ("hit");
		}
		if (hp <= 0) {
			hp = 0;
			dead = true;
			flagger = false;
			deathtime = maxdeathtime;
			GetComponent<Collider2D> ().enabled = false;
			gm.SetKillNumber (teamNo);
			if (isLocalPlayer) {
				gm.myDeaths++;
			}
		}
	}

	// As PlayerAI: the player respawns when the countdown reaches 1.
	void Death () {
		if (!dead) {
			return;
		}
		deathtime -= Time.deltaTime;
		if (deathtime <= 1) {
			dead = false;
			SpawnMe (Random.Range (0, 2));
			hp = 100;
			armor = maxArmor;
			GetComponent<Collider2D> ().enabled = true;
		}
	}

	public void SpawnMe (int a) {
		transform.position = new Vector3 (SpawnPoints [a].position.x, SpawnPoints [a].position.y, 0);
	}
}
