using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerAI : MonoBehaviour
{
    #region Public
    public int hp;//player hp

    public int maxHP;//this is to reset the players health back to its original
    
    public int armor;//same as hp above

    public int maxArmor;

    public int damage;//damage for the gun

    public int range;//range of the gun

    public int bullets;

    public int MaxBullets;

    public int teamNo;//makes sure the player is in the right team

    public int charNo;//char being used

    public int kills;

    public float speed;//speed of the char movement

    public float deathtime;//this is the countdown before the char can spawn back up

    public float maxdeathtime;

    public float coolDown;//Weapon cool down

    public float maxCoolDown;//This is to reset the weapons cool down back to its original

    public float lasCD;//this is for the laser guns so it can keep track of how long they were shooting for before resetting

    public float pathCD; //this is for the bots so they can tell if the have been on a path for to long and stop moving

    public bool flagger;//to see if a flag bot has a flag or not if so set the flag to be visible

    public bool BOT;//to see if it's bot

    public bool Player;//to see if it's a player

    public string myname;//is needed to see the name

    public List<GameObject> BulletList = new List<GameObject>();
    public List<Transform> SpawnPoints = new List<Transform>(); 
    public List<Vector3> WayPoints = new List<Vector3>();

    public Sprite[] CharSpr;//these arrays are used to put the sprites on the char model

    public Sprite[] DeathSpr;

    public Sprite[] charCaps;

    public Sprite[] charBack;

    public Sprite[] gunSpr;

    public Color32[] TeamColor;//the team colors cyan and red

    public Animator anim;//animator is needed so players and bots have walk animations

    public RuntimeAnimatorController[] CharAnim;//this is for when the char sprite changes the animation changes with it

    public LineRenderer bulletline;//line renderer is need to make a fake laser appear for the laser gun

    public Transform GreenHPBar;//UI bar for hp

    public Transform GreenArmorBar;//UI bar for armor

    public SpriteRenderer bodySpr;//Chars body sprite

    public SpriteRenderer capSpr;//Chars hat sprite

    public SpriteRenderer backPackSpr;//Chars backpack

    public SpriteRenderer miniMapPlayer;//Minimp dot for player only

    public SpriteRenderer DeathObj;//when the char dies this models eather on the floor or floats up

    public SpriteRenderer GunObj;//Player guns sprite

    public GameObject GameManagPref;//this is the host of the game

    public GameObject GunSpark;//this spawns when the player is shooting

    public GameObject BulletObj;//Bullet objs for players

    public Transform myTransform;//position of the player

    public Transform bodyTransform;//position of the body only

    public Transform Shooter;//position of the gun

    public LayerMask toHitLayer;//this is for the laser gun so it can hit all the enimes

    public GameObject joyCanvas;//this is just the canvas around the joysticks

    public Joystick joystick;//Joystick two is for Move

    public Joystick joystickB;//Joystick one is for Shooting

    public RectTransform JoystickUI;

    public RectTransform JoystickUIB;

    public bool dead;

    public bool lasergun;

    public Transform SpawnParent;//this is to find the spanw points

    public GameObject RespawnPanel;//Respawn countdown UI

    public Text RespawnText;//Respawn text UI

    public AIGameManager gm;//game manager is the host it host all the clients

    public GameObject TargetPlayer;//What the bot is chasing after

    public bool FlagBot; //Is this player a flag bot

    public Vector3 TarPos;//target position for player A

    public Vector3 AFlagPos;//flag Pos of A and B

    public Vector3 BFlagPos;

    public float ResetTime;//this is to reset the flag if it counts to 7

    public Transform WayParent;//Waypoints that bots should follow

    public Rigidbody rb;//need this to make the player move around
    #endregion

    #region Private
    public static string vertname;

    public static string horzname;

    public AudioManager am;//sound manager

    public Transform tmesh;

    public Transform lasertar;

    public Transform lasernext;
    #endregion

    #region Navigation
    private NavMeshAgent agent;
    #endregion
    

    #region Start and update
    void Start()
    {
        // The pool and gun setup below need Shooter, BulletObj and am assigned before Start runs.
        myTransform = transform;
        rb = GetComponent<Rigidbody>();
        agent = GetComponent<NavMeshAgent>();
        bulletline.sortingLayerName = "BG";
        bulletline.sortingOrder = 4;
        BulletPool();//Sets up the pooling list
        InitializeGun();//this intailize what gun the player has if it's a bot it chooses a random gun
        SetLocal();//if this is not the player then give a random name
    }
    /// <summary>
    /// A bot's name label is detached from the bot and has its RotationFix disabled, so it does not
    /// turn with the body. Update moves it back above the bot each frame.
    /// </summary>
    private void SetLocal()
    {
        if (!Player)
        {
            myname = "Bot " + Random.Range(0, 100);
            transform.FindChild("Name (1)").GetComponent<TextMesh>().text = myname;
            tmesh = transform.FindChild("Name (1)");
            tmesh.GetComponent<RotationFix>().enabled = false;
            tmesh.parent = null;
        }
        else
        {
            // When fbpass is empty or null the account username is shown; otherwise
            // InGameData.name is shown.
            if (AppControl.fbpass == string.Empty || AppControl.fbpass == null)
            {
                myname = InGameData.username;
            }
            else
            {
                myname = InGameData.name;
            }

            transform.FindChild("Name (1)").GetComponent<TextMesh>().text = myname;
            CameraControl.myPlayer = myTransform;
            // Only the player binds the scene's HP and armor bars and the respawn UI by object
            // name. For bots these stay unset, and the null checks skip them.
            GreenHPBar = GameObject.Find("GreenHealthBar").transform;
            GreenArmorBar = GameObject.Find("GreenArmorBar").transform;
        
            RespawnText = GameObject.Find("ResText").GetComponent<Text>();
            RespawnPanel = GameObject.Find("ResPanel");
            // maxdeathtime is set to 5 here only for the player.
            maxdeathtime = 5f;
        }
    }
    private void BulletPool()
    {
        // The pool is fixed at 60 bullets. When every one is active, a shot finds none, yet the
        // cooldown still resets.
        for (int i = 0; i < 60; i++)
        {
            GameObject temp = Instantiate(BulletObj, Shooter.transform.position, Quaternion.identity) as GameObject;
            temp.GetComponent<BulletScript>().master = gameObject.GetComponent<PlayerController>();
            temp.SetActive(false);
            BulletList.Add(temp);
        }
        // Only bots read the waypoints, from the direct children of WayParent, and pick a first
        // target.
        if (BOT)
        {
            foreach (Transform waypoint in WayParent)
            {
                WayPoints.Add(waypoint.position);
            }
            SetRandomWayPoint();
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P)) Debug.Break(); //<*****************Debugging
        coolDown -= Time.deltaTime;

        if (GreenArmorBar != null)
        {
            // The bar is zeroed only at exactly 0, which TakeDamage ensures by clamping negative
            // armor.
            if (armor == 0)
            {
                GreenArmorBar.GetComponent<Image>().fillAmount = 0;
            }
        }
        // Death runs before AI, so a bot that respawns this frame already takes part in the AI
        // within the same frame.
        Death();//when player runs out of hp it triggers this
     
        AI();//if they are a bot there ai is ran in here

        KeyBoardMovement();//desktop keyboard and mouse control for the player

        if (AIGameManager.gameMode == 1)//if it's capture the flag then a flag is held above the players head
        {
            if (flagger == true)//this so the client knows who's holding a flag
            {
                // The child "Flag" must exist whenever the mode is 1. It is recoloured only when
                // it is switched on.
                if (!transform.FindChild("Flag").gameObject.activeSelf)
                {
                    transform.FindChild("Flag").gameObject.SetActive(true);
                    if (teamNo == 0)
                    {
                        transform.FindChild("Flag").GetComponent<SpriteRenderer>().color = TeamColor[AIGameManager.teamAColor];
                    }
                    else
                    {
                        transform.FindChild("Flag").GetComponent<SpriteRenderer>().color = TeamColor[AIGameManager.teamBColor];
                    }                
                }
            }
            else if (transform.FindChild("Flag").gameObject.activeSelf)
            {
                transform.FindChild("Flag").gameObject.SetActive(false);
            }
        }

        // The laser line is redrawn every frame while lasertar is set, following the moving target
        // bullet.
        if (lasergun && lasertar != null)//this is to make the laser line between which players are being shot at
        {
            Debug.Log("line");
            bulletline.SetVertexCount(2);
            bulletline.SetPosition(0, new Vector3(GunSpark.transform.position.x, 1, GunSpark.transform.position.z));
            bulletline.SetPosition(1, new Vector3(lasertar.position.x, 1, lasertar.position.z));
        }
        else
        {
            bulletline.SetVertexCount(0);
        }

        if (!Player)//keep the bot name just above the bot
        {
            Vector3 namePos = transform.position;
            namePos.z = transform.position.z + 0.5f;
            tmesh.position = namePos;
        }
    }
    void Movement()
    {
    }
    private void KeyBoardMovement()
    {
        if (!Player)
        {
            return;
        }

        // Keyboard and mouse control applies only on desktop, where the on-screen sticks are
        // hidden.
        if (SystemInfo.deviceType != DeviceType.Desktop)
        {
            return;
        }

        if (SystemInfo.deviceType == DeviceType.Desktop && joyCanvas.activeSelf)
        {
            joyCanvas.SetActive(false);
        }

        if (dead)
        {
            return;
        }

        if (!gm.gameStart)
        {
            return;
        }

        if (Input.GetMouseButton(0))//This is for the aim
        {
            Shoot();
        }
        // The mouse is projected onto the player's height so the aim lies flat. The -90 turns the
        // sprite, which faces up, toward the cursor.
        Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mPos.y = myTransform.position.y;
        Vector3 diff = mPos - myTransform.position;

        diff.Normalize();
        float rot_z = Mathf.Atan2(diff.z, diff.x) * Mathf.Rad2Deg;

        bodyTransform.localEulerAngles = new Vector3(90, 0, rot_z - 90);

        //This is for movemnet
        if (Input.GetKey(KeyCode.D))
        {
            myTransform.Translate(Vector2.right * Time.deltaTime * speed);
            SetNetworkAnim("walk");
            am.PlayFootStep();
        }
        else
        {
            SetNetworkAnim("idle");
        }

        if (Input.GetKey(KeyCode.A))
        {
            myTransform.Translate(-Vector2.right * Time.deltaTime * speed);
            SetNetworkAnim("walk");
            am.PlayFootStep();
        }
        else
        {
            SetNetworkAnim("idle");
        }

        if (Input.GetKey(KeyCode.W))
        {
            myTransform.Translate(Vector3.forward * Time.deltaTime * speed);
            SetNetworkAnim("walk");
            am.PlayFootStep();
        }
        else
        {
            SetNetworkAnim("idle");
        }

        if (Input.GetKey(KeyCode.S))
        {
            myTransform.Translate(-Vector3.forward * Time.deltaTime * speed);
            SetNetworkAnim("walk");
            am.PlayFootStep();
        }
        else
        {
            SetNetworkAnim("idle");
        }
    }
    private void SetRandomWayPoint()
    {
        // WayPoints must not be empty. With no points Random.Range(0, 0) gives 0, and indexing an
        // empty list throws.
        int randomPoint = Random.Range(0, WayPoints.Count);
        TarPos = WayPoints[randomPoint];
        pathCD = 0;
    }
    private void AI()
    {
        // Bots are held in place until the start countdown ends. Players return here without
        // moving anything.
        if (!gm.gameStart)//make sure the countdown is over if not then the bot can not move
        {
            if (BOT)
            {
                agent.SetDestination(myTransform.position);
            }
            pathCD += Time.deltaTime;
            return;
        }
        else
        {
            if (dead)// if the bot is dead then the bot should stand still
            {
                if (BOT)
                {
                    agent.SetDestination(myTransform.position);
                }
                pathCD += Time.deltaTime;
                return;
            }
        }

        ResetTime += Time.deltaTime;
        if (ResetTime > 7)//this runs if it has been on the same path for to long
        {
            // After 7 seconds on one route the arrival tolerance loosens from 0.1 to 0.5 units, so
            // a bot that cannot settle exactly on its point still picks a new one.
            if (BOT && TargetPlayer == null && !FlagBot && Vector3.Distance(myTransform.position, agent.destination) < 0.5f)
            {
                SetRandomWayPoint();
                agent.destination = TarPos;
                ResetTime = 0;
            }
        }
        else if (BOT && TargetPlayer == null && !FlagBot && Vector3.Distance(myTransform.position, agent.destination) < 0.1f)
        {
            SetRandomWayPoint();
            agent.destination = TarPos;
            ResetTime = 0;
        }
        if (BOT)
        {
            // Flag bots head for their own flag while carrying and for the enemy flag otherwise.
            // They return before the chase logic, so they never target players.
            if (FlagBot)//flag bots are different from normal bots so they have their own AI
            {
                if (flagger)
                {
                    if (teamNo == 0)
                    {
                        TarPos = AFlagPos;//go back to flag A
                    }
                    else
                    {
                        TarPos = BFlagPos; //go back to flag B
                    }
                }
                else
                {
                    if (teamNo == 0)
                    {
                        TarPos = BFlagPos; // go to flag B to take it back
                    }
                    else
                    {
                        TarPos = AFlagPos; // go to flag A to take it back
                    }
                }
                agent.destination = TarPos;//This makes the bots walk to there position
                return;
            }
            else
            {
                if (TargetPlayer == null)// if they do not have a player near them then chase after a player
                {
                    for (int i = 0; i < gm.AllPlayers.Length; i++)
                    {
                        // The search compares every player, and each later match overwrites the
                        // earlier one. The last nearby enemy in AllPlayers order is the one
                        // chased.
                        if (Vector3.Distance(myTransform.position, gm.AllPlayers[i].transform.position) < 2f)//If player is nearby then target this enemy
                        {
                            // Teams are told apart by tag, so a fighter never targets its own
                            // side.
                            if (!myTransform.CompareTag(gm.AllPlayers[i].tag))//if the target is not the same team then strat chasing
                            {
                                TargetPlayer = gm.AllPlayers[i].gameObject;
                            }
                        }
                    }
                    SetNetworkAnim("walk");
                }
                else
                {
                    if (TargetPlayer.GetComponent<PlayerAI>().dead)
                    {
                        TargetPlayer = null;
                        if (!FlagBot) SetRandomWayPoint();
                        SetNetworkAnim("walk");
                    }// if the target is already dead then stop chasing
                    else
                    {
                        if (Vector3.Distance(myTransform.position, TargetPlayer.transform.position) > 2.5f)// if the target is far away from the bot then chase after them
                        {
                            if (!FlagBot) TarPos = TargetPlayer.transform.position;
                            // The miss check runs every frame while the target is beyond 2.5
                            // units, giving about a 15% chance per frame (0.3 out of 2) of losing
                            // the target.
                            float randmiss = Random.Range(0f, 2f);// add some chance in it so the bots will think while running so they can miss and let the other player escape
                            if (randmiss < 0.3f)
                            {
                                TargetPlayer = null;
                            }
                            SetNetworkAnim("walk");
                        }
                        else
                        {
                            if (Vector3.Distance(myTransform.position, TargetPlayer.transform.position) < 2.5f && !TargetPlayer.GetComponent<PlayerAI>().dead)// if the target is with in 2.5 range then shoot them
                            {
                                // The bot aims at height 1 and then keeps only the yaw, so it
                                // turns flat on the ground.
                                Vector3 pos = new Vector3(TargetPlayer.transform.position.x, 1, TargetPlayer.transform.position.z);// Make the bot aim at the target or as close as possible
                                myTransform.LookAt(pos);
                                Vector3 rot = myTransform.eulerAngles;
                                myTransform.eulerAngles = new Vector3(0, rot.y, 0);
                                // Setting TarPos to its own position makes the agent stand still
                                // while shooting.
                                TarPos = myTransform.position;
                                AIShoot();
                            }
                        }
                    }

                }
            }
            // This is an exact vector comparison, so it holds only when TarPos was set to the
            // current position, as in the shooting branch above.
            if (TarPos == myTransform.position && TargetPlayer == null)//if bots are at there target pos stop them at where they at
            {
                if (!FlagBot) SetRandomWayPoint();//Get a new position
                SetNetworkAnim("walk");
            }
            else
            {
                // pathCD grows only while the game has not started or the bot is dead, and
                // SetRandomWayPoint resets it.
                if (pathCD > 7)
                {
                    if (!FlagBot) SetRandomWayPoint();
                }
                agent.destination = TarPos;

                if (Vector3.Distance(myTransform.position, TarPos) < 1)//if there close to the target position then get a new one
                {
                    if (!FlagBot) SetRandomWayPoint();
                }
            }
        }
    }
    private void AIShoot()
    {
        SetNetworkAnim("idle");
        if (coolDown > 0)
        {
            return;
        }

        if (bullets <= 0)
        {
            return;
        }

        // Bot shots are heard only within 7 units of the local player. The same distance gates the
        // death sound.
        if (Vector3.Distance(gm.myPlayer.transform.position, myTransform.position) < 7)
        {
            am.PlayEffects("shoot");
        }

        if (!lasergun)//is this a normal gun
        {
            for (int i = 0; i < BulletList.Count; i++)//go though the bullet list and get one active bullets
            {
                if (!BulletList[i].activeSelf)
                {
                    BulletList[i].transform.position = Shooter.transform.position;//if inactive then set the postiong so it's placed at the gun
                    BulletList[i].GetComponent<BulletScript>().range = range;//gets the range for the gun and applys it
                    BulletList[i].transform.eulerAngles = Shooter.transform.eulerAngles;//this is to get the direction of were it should go
                    BulletList[i].GetComponent<BulletScript>().aimaster = gameObject.GetComponent<PlayerAI>();// set the muzzle flash using the script and fire it
                    BulletList[i].SetActive(true);
                    break;
                }
            }
            coolDown = maxCoolDown;
        }
        else//if it's a lasergun
        {
            // The laser ray is cast along the spark's up axis, limited to range and toHitLayer.
            RaycastHit2D hit = Physics2D.Raycast(GunSpark.transform.position, GunSpark.transform.up, range, toHitLayer);
            Debug.Log("rot:" + GunSpark.transform.eulerAngles);
            if (hit.collider != null)
            {
                Vector3 pos = hit.collider.transform.position;
                pos.z = 0;
                if (!GunSpark.activeSelf)
                {
                    StopCoroutine(Spark(pos, false));
                    StartCoroutine(Spark(pos, true));
                }
                if (hit.collider.CompareTag("TeamA") || hit.collider.CompareTag("TeamB"))//if the bot start shooting at the enemy then apply damage
                {
                    Debug.Log("Shoot Distance: " + Vector2.Distance(myTransform.position, hit.transform.position));
                    if (Vector2.Distance(myTransform.position, hit.transform.position) <= range)
                    {
                        ShootEnemy(damage, hit.collider.gameObject);                    
                    }
                }
            }
            else
            {
                if (!GunSpark.activeSelf)
                {
                    StopCoroutine(Spark(GunSpark.transform.position, false));
                    StartCoroutine(Spark(GunSpark.transform.position, false));
                }               
            }

            // A bot's laser fires in a continuous burst until 1.5 s of accumulated firing time,
            // then goes on the full cooldown.
            lasCD += Time.deltaTime;
            if (lasCD >= 1.5f)//after shooting for a certant amound of time then stop and reset
            {
                lasCD = 0;
                coolDown = maxCoolDown;
            }
        }
    }

    public void JoysticKRot()
    {
        if (!gm.gameStart)
        {
            return;
        }

        if (dead)
        {
            return;
        }


        // Atan2(0, 0) is 0, so angleA is the negated angle of the aim stick's offset from its
        // start anchor. For example, a stick pushed straight up gives Atan2 = π/2, angleB = -90
        // and myradAngle = 90 - 90 = 0, which is the body's upright facing.
        float angleA = Mathf.Atan2(0, 0) - Mathf.Atan2(JoystickUIB.anchoredPosition.y - joystickB.AncStartPos.y, JoystickUIB.anchoredPosition.x - joystickB.AncStartPos.x);
        float angleB = angleA * Mathf.Rad2Deg;

        myradAngle = -angleB - 90;
        bodyTransform.localEulerAngles = new Vector3(90, 0, myradAngle);
    }
    private float myradAngle;

    public void JoysticKMove()
    {
        if (!gm.gameStart)
        {
            return;
        }

        if (dead)
        {
            return;
        }

        am.PlayFootStep();
        float angleA = Mathf.Atan2(0, 0) - Mathf.Atan2(JoystickUI.anchoredPosition.y - joystick.AncStartPos.y, JoystickUI.anchoredPosition.x - joystick.AncStartPos.x);
        float angleB = angleA * Mathf.Rad2Deg;

        // This difference is 0 when the aim stick sits at its start position, and also when it
        // points exactly right. Only then does the move stick set the facing, so an active aim
        // stick keeps control of where the body points.
        if (Mathf.Atan2(0, 0) - Mathf.Atan2(JoystickUIB.anchoredPosition.y - joystickB.AncStartPos.y, JoystickUIB.anchoredPosition.x - joystickB.AncStartPos.x) == 0)
        {
            myradAngle = -angleB -90;
            bodyTransform.localEulerAngles = new Vector3(90, 0, myradAngle);
        }

        // After the flip, angleB is the move stick's angle in degrees in the -180..180 range. For
        // example, down-left gives -135, which becomes 225 after the wrap below.
        angleB *= -1;//reverse the angle >>>> mathf.atan2 gives you a negative angle in terms of a y set to the right but in unity it's set to the left

        
        Debug.Log("angle " + angleB);
        // This wraps the angle into 0..360 so that the eight sectors below can use plain ranges.
        if (angleB < 0)
        {
            angleB += 360;
        }
        if (angleB > 360)
        {
            angleB -= 360;
        }
        Debug.Log("angle " + angleB);
        // The eight half-open sectors (340-20, 20-70, 70-110, 110-160, 160-200, 200-250, 250-290,
        // 290-340) tile the circle. Each angle matches exactly one MovePosition per call.
        if (angleB >= 340 || angleB < 20)
        {
            rb.MovePosition(transform.position + Vector3.right * speed * Time.deltaTime);
            Debug.Log("Right");
        }
        if (angleB >= 160 && angleB < 200)
        {
            rb.MovePosition(transform.position - Vector3.right * speed * Time.deltaTime);
        }
        if (angleB >= 70 && angleB < 110)
        {
            rb.MovePosition(transform.position + Vector3.forward * speed * Time.deltaTime);
        }
        if (angleB >= 250 && angleB < 290)
        {
            rb.MovePosition(transform.position - Vector3.forward * speed * Time.deltaTime);
        }
        // The diagonal vectors such as (1,0,1) are not normalised, so diagonal steps cover √2 ×
        // speed per second. For example, 225° moves by -(1,0,1), which is left and back.
        if (angleB >= 200 && angleB < 250)
        {
            rb.MovePosition(transform.position - new Vector3(1, 0, 1) * speed * Time.deltaTime);
        }
        if (angleB >= 110 && angleB < 160)
        {
            rb.MovePosition(transform.position - new Vector3(1, 0, -1) * speed * Time.deltaTime);
        }
        if (angleB >= 20 && angleB < 70)
        {
            rb.MovePosition(transform.position - new Vector3(-1, 0, -1) * speed * Time.deltaTime);
        }
        if (angleB >= 290 && angleB < 340)
        {
            rb.MovePosition(transform.position - new Vector3(-1, 0, 1) * speed * Time.deltaTime);
        }
        
    }
    public void Shoot()
    {
        if (!gm.gameStart)
        {
            return;
        }

        if (dead)
        {
            return;
        }
        if (coolDown > 0)
        {
            return;
        }

        if (bullets <= 0)
        {
            if(!lasergun) am.PlayEffects("reload");
            return;
        }

        am.PlayEffects("shoot");

        if (!lasergun)
        {
            for (int i = 0; i < BulletList.Count; i++)//This is how the pooling system works
            {
                if (!BulletList[i].activeSelf)
                {
                    BulletList[i].transform.position = Shooter.transform.position;
                    BulletList[i].GetComponent<SpriteRenderer>().enabled = true;
                    BulletList[i].GetComponent<BulletScript>().range = range;
                    BulletList[i].transform.eulerAngles = Shooter.transform.eulerAngles;
                    BulletList[i].GetComponent<BulletScript>().aimaster = gameObject.GetComponent<PlayerAI>();
                    BulletList[i].SetActive(true);
                    break;
                }
            }
            coolDown = maxCoolDown;
            Debug.Log("shott");
        }
        else//this is how the lazer gun works
        {

            // Each frame of laser fire launches one invisible pooled bullet. The first one becomes
            // lasertar, which Update draws the line to, and LaserDel clears it 0.2 s later.
            for (int i = 0; i < BulletList.Count; i++)
            {
                if (!BulletList[i].activeSelf)
                {
                    Debug.Log("hitt laserr");
                    BulletList[i].transform.position = Shooter.transform.position;
                    BulletList[i].GetComponent<SpriteRenderer>().enabled = false;
                    BulletList[i].GetComponent<BulletScript>().range = range;
                    BulletList[i].transform.eulerAngles = Shooter.transform.eulerAngles;
                    BulletList[i].GetComponent<BulletScript>().aimaster = gameObject.GetComponent<PlayerAI>();
                    BulletList[i].SetActive(true);// launch a bullet and make it invis
                    if (lasertar == null)//if not already launch then set up the laser
                    {
                        Invoke("LaserDel",0.2f);
                        lasertar = BulletList[i].transform;
                    }
                    break;
                }
            }            

            // The player's laser burst lasts 2 s of accumulated firing before the reload sound and
            // cooldown. That is longer than the 1.5 s bot burst.
            lasCD += Time.deltaTime;
            if (lasCD >= 2f)//if fired over a specfic time then reset and stop it
            {
                am.PlayEffects("reload");
                lasCD = 0;
                lasertar = null;
                bulletline.SetVertexCount(0);
                coolDown = maxCoolDown;
            }
        }
    }
    private void LaserDel()
    {
        lasertar = null;
    }

    #endregion

    #region Players
    public void SetCharSpr()//this is called at the start it just changes the sprites of the char base on what char it is
    {
        // CTierNo is 1-based, while the sprite, death, cap, backpack and animator arrays are
        // indexed from 0. All five arrays must be at least CTierNo long.
        charNo = InGameData.CTierNo - 1;
        Debug.Log("sd" + charNo);
        anim.runtimeAnimatorController = CharAnim[charNo];
        bodySpr.sprite = CharSpr[charNo];
        DeathObj.sprite = DeathSpr[charNo];
        capSpr.sprite = charCaps[charNo];
        backPackSpr.sprite = charBack[charNo];

        if (teamNo == 0)
        {
            gameObject.tag = "TeamA";//this is to filter out damage so some change the tag
            capSpr.color = TeamColor[AIGameManager.teamAColor];
            backPackSpr.color = TeamColor[AIGameManager.teamAColor];
            DeathObj.color = TeamColor[AIGameManager.teamAColor];
        }
        else
        {
            gameObject.tag = "TeamB";
            capSpr.color = TeamColor[AIGameManager.teamBColor];
            backPackSpr.color = TeamColor[AIGameManager.teamBColor];
            DeathObj.color = TeamColor[AIGameManager.teamBColor];
        }
        if (teamNo == AIGameManager.myTeam)//shows weather this char is on the same team or not
        {
            miniMapPlayer.color = Color.white;//on mini map for ui
        }
        else
        {
            miniMapPlayer.color = Color.red;
        }
        int count = 0;
        // Spawn points are split by child order under SpawnParent. Team 0 takes the first three
        // children and team 1 takes every child after the third. Both teams depend on that
        // ordering.
        foreach (Transform spawnPoint in SpawnParent)//this adds the spawn points to the a list
        {
            if (teamNo == 0)//the first three points are for team A, the rest for team B
            {
                count++;
                SpawnPoints.Add(spawnPoint);
                if (count == 3)
                {
                    break;
                }
            }
            else
            {
                count++;
                if (count > 3)
                {
                    SpawnPoints.Add(spawnPoint);
                }
            }
        }

        // In deathmatch every bot gets the team B colour, overriding the team colours set above.
        // The local player keeps its own colour.
        if (AIGameManager.gameMode == 2 && !Player)//it this is a deathmatch then they the char can be any color
        {
            capSpr.color = TeamColor[AIGameManager.teamBColor];
            backPackSpr.color = TeamColor[AIGameManager.teamBColor];
            DeathObj.color = TeamColor[AIGameManager.teamBColor];
        }
        Debug.Log("Sdas");
    }
    #endregion

    #region Shooting and hit
    /// <summary>
    /// The spark shows for regular guns. For the laser the spark is hidden and a line is drawn to
    /// mp instead, and either is cleared after 0.1 s.
    /// </summary>
    IEnumerator Spark(Vector3 mp, bool line)//this makes the laser line for the laser gun
    {                
        GunSpark.SetActive(true);
        if (lasergun == true)
        {
            Debug.Log("line");
            GunSpark.SetActive(false);
            bulletline.SetVertexCount(2);
            bulletline.SetPosition(0, new Vector3(GunSpark.transform.position.x, 1, GunSpark.transform.position.z));
            bulletline.SetPosition(1, new Vector3(mp.x, 1, mp.z));

        }
        yield return new WaitForSeconds(0.1f);
        bulletline.SetVertexCount(0);
        GunSpark.SetActive(false);
    }
    public void ShootEnemy(int damage, GameObject go)//this works out wheather the player has shot an enemy
    {
        if (go == gameObject)
        {
            return;
        }

        // Fighters sharing a tag are teammates, so damage between them is dropped. The tag is set
        // in SetCharSpr.
        if (gameObject.CompareTag(go.tag))
        {
            return;
        }
        Debug.Log("Shoot");
     
        // hp is read before TakeDamage runs, so the kill is credited here while the damage is
        // applied below. Armor takes the whole hit, so a victim with armor left is no kill.
        int tempHp =  go.GetComponent<PlayerAI>().hp;//I did do better but this is the reson i have so many public value
        // A victim on a different team from the local player is made to chase the local player,
        // not this shooter.
        if (go.GetComponent<PlayerAI>().teamNo != gm.myPlayer.teamNo)
        {
            go.GetComponent<PlayerAI>().TargetPlayer = gm.myPlayer.gameObject;
        }
        tempHp -= damage;
        if (tempHp <= 0 && go.GetComponent<PlayerAI>().armor <= 0)
        {
            kills++;            
            
            // On a kill the victim is flagged dead directly, and this shooter's chase is
            // cleared.
            if (TargetPlayer)
            {
                go.GetComponent<PlayerAI>().dead = true;
            }
            TargetPlayer = null;
            if (BOT)
            {
                SetRandomWayPoint();
            }
            if (Player)
            {
                gm.SetKillExp();
            }            
        }
        go.GetComponent<PlayerAI>().TakeDamage(damage);
    }
    /// <summary>
    /// After 5 seconds the enemy flag is put back at its home position if it is marked flagged but
    /// has moved.
    /// </summary>
    IEnumerator ResetFlag()
    {
        yield return new WaitForSeconds(5);    

        if (teamNo == 0)//if you resseted the flag get it ready
        {
            if (gm.TeamBFlagged == true && gm.TeamBFlag.transform.position != gm.FlagBPos)
            {
                gm.TeamBFlag.transform.position = gm.FlagBPos;
            }
        }
        else
        {
            if (gm.TeamAFlagged == true && gm.TeamAFlag.transform.position != gm.FlagAPos)
            {
                gm.TeamAFlag.transform.position = gm.FlagAPos;
            }
        }
    }
    void TakeDamage(int damage)
    {
        // Armor takes the whole hit, and any excess is not carried over to hp. For example, armor
        // 5 hit for 20 goes to -15 and is clamped to 0 below, while hp stays unchanged.
        if (armor > 0)//if you has armor deal damage to the armor
        {
            armor -= damage;
        }
        else
        {
            hp -= damage;// if you don't than deal to your hp
        }

        float hpPer = (float)hp / maxHP;
        // apPer is taken before armor is clamped, so it can be negative. Image.fillAmount clamps
        // to 0..1, so the bar shows empty. maxHP and maxArmor must be above zero for these ratios
        // to be finite.
        float apPer = (float)armor / maxArmor;
      
        if (armor < 0)
        {
            armor = 0;
        }

        if (Player)
        {
            am.PlayEffects("hit");
        }

        // When a carrier dies the enemy flag is marked flagged again, which makes it available to
        // be taken from its home.
        if (hp <= 0)
        {
            hp = 0;
            hpPer = 0;
            apPer = 0;
            dead = true;
            if (AIGameManager.gameMode == 1)
            {
                if (flagger == true)
                {
                    if (teamNo == 0)//if you are on the same team then reset the flag at its spawn point
                    {
                        gm.TeamBFlagged = true;
                    }
                    else
                    {
                        gm.TeamAFlagged = true;
                    }
                    flagger = false;
                    Announce(myname + " has Dropped the flag");
                }
                
            }
            deathtime = maxdeathtime;//<<<countdown
            GetComponent<BoxCollider>().enabled = false;
            bodyTransform.gameObject.SetActive(false);
            DeathObj.gameObject.SetActive(true);
            gm.SetKillNumber(teamNo);

            if (Vector3.Distance(gm.myPlayer.transform.position, myTransform.position) < 7)
            {
                am.PlayEffects("dead");
            }

            if (Player)
            {
                RespawnPanel.GetComponent<CanvasGroup>().alpha = 1;
                gm.myDeaths ++;
            }
        }

        // UI Bars
        if (GreenHPBar)//update hp that the player can see
        {
            Debug.Log("bar" + hpPer);
            GreenHPBar.GetComponent<Image>().fillAmount = hpPer;
        }
        if (GreenArmorBar)
        {
            Debug.Log("bar" + hpPer);
            GreenArmorBar.GetComponent<Image>().fillAmount = apPer;
        }

    }
    void Death()//when the play has no more hp the means deaths
    {
        if (dead)
        {
            if (BOT)
            {
                agent.SetDestination(myTransform.position);
            }
            deathtime -= Time.deltaTime;
            if (Player)
            {
                joyCanvas.SetActive(false);
                RespawnText.text = Mathf.RoundToInt(deathtime).ToString();
            }
            // Respawn fires at 1, not 0. With maxdeathtime 5 the fighter stays down for about 4
            // seconds.
            if (deathtime <= 1)//respawn when the time ees zero
            {
                if (Player)
                {
                    // dead is cleared at once so this branch does not start the coroutine again
                    // next frame. The actual respawn follows 0.4 s later in RespawnEnum.
                    dead = false;
                    StartCoroutine(RespawnEnum());
                }
                else
                {
                    dead = false;
                    TargetPlayer = null;
                    SetRandomWayPoint();
                    // Random.Range with int bounds excludes the top, so only spawn points 0 and 1
                    // of this team's list are ever used.
                    SpawnMe(Random.Range(0, 2));
                    
                    // Health is reset to maxHP, the armour's health.
                    hp = maxHP;
                    armor = maxArmor;
                    GetComponent<BoxCollider>().enabled = true;
                    DeathObj.gameObject.SetActive(false);
                    bodyTransform.gameObject.SetActive(true);
                }
            }
        }
    }
    IEnumerator RespawnEnum()//this is a short count down for the player only
    {
        // The two 0.2 s waits show "Go!" before the fighter is moved and restored.
        yield return new WaitForSeconds(0.2f);
        if (Player)
        {
            RespawnText.text = "Go!";
        }
        yield return new WaitForSeconds(0.2f);
        GetComponent<BoxCollider>().enabled = true; //all back to normal
        SpawnMe(Random.Range(0, 2));
        
        if (Player)
        {
            // The sticks come back only while the inventory panel is hidden.
            if (gm.Inven.alpha == 0)
            {
                joyCanvas.SetActive(true);
            }            
        }

        hp = 100;
        armor = maxArmor;
        DeathObj.gameObject.SetActive(false);
        bodyTransform.gameObject.SetActive(true);
        if (Player)
        {
            RespawnPanel.GetComponent<CanvasGroup>().alpha = 0;
            if (GreenHPBar)
            {
                GreenHPBar.GetComponent<Image>().fillAmount = 1;
            }
            if (GreenArmorBar)
            {
                GreenArmorBar.GetComponent<Image>().fillAmount = 1;
            }
        }
    }
    #endregion

    #region Animation
    /// <summary>
    /// Any name other than "walk" clears the walk flag, so "idle" is just one such name.
    /// </summary>
    public void SetNetworkAnim(string name)//this is called to make the walk animation come on for players and bots
    {
        if (name == "walk")
        {
            anim.SetBool("walk", true);
        }
        else
        {
            anim.SetBool("walk", false);
        }
    }
    #endregion

    #region Guns and Spawn and Annoucements
    public void InitializeGun()//this setup what gun is what and the range and things like that
    {
        
        if (Player)// a player gun
        {
            Debug.Log("gunnname" + Inventory.gun.Name);
            // Laser behaviour is chosen by exact gun name. A gun not in this list fires pooled
            // bullets.
            if (Inventory.gun.Name == "Cyclone WV" || Inventory.gun.Name == "Heirloom T23S" || Inventory.gun.Name == "Photon VR45" || Inventory.gun.Name == "Limbo 98S" || Inventory.gun.Name == "Pendulum 100TR" || Inventory.gun.Name == "Prophecy 900R")
            {
                lasergun = true;// if the gun is one of these then make it a laser gun
            }
            else
            {
                lasergun = false;
            }
            damage = Inventory.gun.Damage;// so all of these values are taken from infortaion set in the database spread sheets
            range = Inventory.gun.Range;
            coolDown = 0;
            maxCoolDown = Inventory.gun.Cooldown;
            MaxBullets = Inventory.gun.Bullets;
            bullets = MaxBullets;
            if (Inventory.armor != null)
            {
                // A zero maxArmor marks the first equip, which fills armor to the new maximum.
                // Later equips change only the maximum and keep the current armor.
                if (maxArmor == 0)
                {
                    maxArmor = Inventory.armor.Armor;
                    armor = maxArmor;
                }
                else
                {
                    maxArmor = Inventory.armor.Armor;
                }                

                float apPer = (float)armor / maxArmor;
                if (GreenArmorBar)
                {
                    GreenArmorBar.GetComponent<Image>().fillAmount = apPer;
                }
            }
            

            // curT is 1-based, and the sound arrays and gunSpr are indexed from 0.
            int T = Inventory.curT - 1;//sounds and sprites set here
            am.Shoot = am.ShootSfx[T];
            am.Reload = am.ReloadSfx[T];

            GunObj.sprite = gunSpr[T];
        }
        else//a bot guns
        {
            GunClass tempGun = null;
            ArmorClass tempArmor = null;
            int tempT = 0;

            // Bot gear comes from the player's level. Below 11 a bot always gets the first pistol.
            // From 11 to 20 it gets one of three random loadouts. Above 20 it gets a fixed machine
            // gun.
            if (InGameData.level < 11)//this uses the level of the player to pick out a  random one based on your tier
            {
                tempGun = Inventory.GunCol.Pistols[0];
                tempArmor = Inventory.ArmCol.Armors[0];
                tempT = 0;
             }
             else if (InGameData.level < 21)
             {
                 // The int overload returns 0, 1 or 2, so all three branches are reachable.
                 int ranGunTier = Random.Range(0, 3);
                 if (ranGunTier == 0)
                 {
                     tempGun = Inventory.GunCol.ShotGuns[5];
                     tempArmor = Inventory.ArmCol.Armors[2];
                     tempT = 1;
                 }
                 else if (ranGunTier == 1)
                 {
                     tempGun = Inventory.GunCol.MachineGuns[5];
                     tempArmor = Inventory.ArmCol.Armors[3];
                     tempT = 2;
                 }
                 else if (ranGunTier == 2)
                 {
                     tempGun = Inventory.GunCol.MachineGuns[12];
                     tempArmor = Inventory.ArmCol.Armors[4];
                     tempT = 2;
                 }

             }
            else if (InGameData.level > 20)
            {
                tempGun = Inventory.GunCol.MachineGuns[20];
                tempArmor = Inventory.ArmCol.Armors[4];
                tempT = 2;
            }
            
            damage = tempGun.Damage;
            range = tempGun.Range;
            coolDown = 0;
            maxCoolDown = tempGun.Cooldown;
            MaxBullets = tempGun.Bullets;
            bullets = MaxBullets;
            maxHP = tempArmor.Health;
            hp = maxHP;
            maxArmor = tempArmor.Armor;
            armor = maxArmor;
           

            am.Shoot = am.ShootSfx[tempT];
            am.Reload = am.ReloadSfx[tempT];

            GunObj.sprite = gunSpr[tempT];
        }        
    }
    public void SpawnMe(int a)// set the players position
    {
        if (Player)
        {
            // The player is placed at ground height 0, while bots take the spawn point's full
            // position.
            myTransform.position = new Vector3(SpawnPoints[a].position.x, 0, SpawnPoints[a].position.z);
        }
        else
        {
            myTransform.position = SpawnPoints[a].position;
        }
    }
    private void Announce(string a)//when an event happens set the message and fade it off
    {
        gm.SetAnn(a);
    }
    #endregion

    void OnTriggerEnter(Collider other)
    {
        // Touching your own flag while carrying the enemy flag scores a capture. Touching the
        // enemy flag takes it only if it is marked flagged and you carry nothing.
        if (other.gameObject.CompareTag("FlagA"))
        {
            if (teamNo == 0)
            {
                if (flagger == true)
                {
                    FlagBot = false;
                    // gm.SetFlagBot is called after each capture, once this fighter has stopped
                    // being a flag bot.
                    FlagUpdate(true, false, gameObject);
                    gm.SetFlagBot();
                    Announce(myname + " has captured Flag B");
                } 
            }
            else
            {
                if (gm.TeamAFlagged == true && flagger == false)
                {
                    FlagBot = true;
                    FlagUpdate(false, true, gameObject);
                    Announce(myname + " has taken Flag A");
                } 
            }
            
        }
        if (other.gameObject.CompareTag("FlagB"))
        {
            if (teamNo == 0)
            {
                if (gm.TeamBFlagged == true && flagger == false)
                {
                    FlagBot = true;
                    FlagUpdate(false, true, gameObject);
                    Announce(myname + " has taken Flag B");
                }
            }
            else
            {
                if (flagger == true)
                {
                    FlagBot = false;
                    FlagUpdate(true, false, gameObject);
                    gm.SetFlagBot();
                    Announce(myname + " has captured Flag A");
                }
            }
            
        }
    }

    /// <summary>
    /// TeamAFlagged and TeamBFlagged mean the flag is at home and can be taken. Taking a flag
    /// clears the enemy's value, and a capture sets it again.
    /// </summary>
    private void FlagUpdate(bool capture, bool take, GameObject player)//update when a team has gotten the other teams flag or if they've reset there own flag
    {
        PlayerAI tempAI = player.GetComponent<PlayerAI>();
        if (tempAI.teamNo == 0)
        {
            if (capture)
            {
                // The state goes through tempAI, the component on player, and this method is only
                // ever passed this object.
                tempAI.flagger = false;
                tempAI.gm.teamACaptures++;
                tempAI.gm.TeamBFlagged = true;
                Debug.Log("cap");
            }
            if (take)
            {
                tempAI.flagger = true;
                tempAI.gm.TeamBFlagged = false;
                Debug.Log("take");
            }
        }
        else
        {
            if (capture)
            {
                tempAI.flagger = false;
                tempAI.gm.teamBCaptures++;
                tempAI.gm.TeamAFlagged = true;
            }
            if (take)
            {
                tempAI.flagger = true;
                tempAI.gm.TeamAFlagged = false;
            }
        }
    }
}
