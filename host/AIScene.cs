using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>The bot-match scenes "AI", "AI1" and "AI2" (the map is their difference): a walled square
    /// arena on the x/z plane at y = 0, larger on each later map, with the player, five bots, the HUD,
    /// the joysticks, the in-match shop and, in capture the flag, the two flags.</summary>
    public static class AIScene
    {
        public static void Build(int map)
        {
            float s = 6 + 2 * map; // half the arena's side
            AudioManager am = MainMenuScene.Audio(false);
            GameObject canvas = Ui.Obj("Canvas");

            // The match manager first, so that its Start and the shop's (which equips the saved gun) run
            // before the fighters' Start reads the gun.
            AIGameManager gm = Ui.Add<AIGameManager>("AIGameManager");
            gm.mapNo = map;
            gm.ScorePanel = new Text[6];
            gm.EndText = new Text[5];
            gm.teamColors = new Image[2];
            Shop.Add(gm.gameObject, am, false, true);
            GameObject shop = gm.transform.Find("ShopPanel").gameObject;
            gm.Inven = shop.AddComponent<CanvasGroup>();
            gm.Inven.alpha = 0;
            gm.Inven.interactable = gm.Inven.blocksRaycasts = false;
            Ui.Button("CloseShop", shop, () => gm.ShowInventory(0));

            // The HUD (the 4th multi-panel, shown by PlayGame) with the objects looked up by name.
            gm.MultiPanel = Ui.Many(4, i => Ui.Obj(i == 3 ? "HUD" : "MultiPanel" + i, canvas, i == 3));
            GameObject hud = gm.MultiPanel[3];
            hud.AddComponent<CanvasGroup>().alpha = 0;
            foreach (string n in new[] { "ScoreTimer", "TeamAScore", "TeamBScore", "CashText", "HPText", "ARText", "Announcer" })
                Ui.Text(n, hud);
            foreach (string n in new[] { "TeamAColor", "TeamBColor", "GreenHealthBar", "GreenArmorBar" })
                Ui.Add<Image>(n, hud);
            Ui.Text("ResText", Ui.Group("ResPanel", hud, 0).gameObject);
            Ui.Text("StartMessText", Ui.Group("StartBox", hud, 0).gameObject);
            Ui.Button("Pause", hud, gm.ShowPause);
            gm.GunI = Ui.Button("AttackTier", hud, () => gm.ShowInventory(1)).gameObject.AddComponent<Image>();
            gm.ArmI = Ui.Button("ArmorTier", hud, () => gm.ShowInventory(0)).gameObject.AddComponent<Image>();

            // The end screen, which the pause screen shares.
            GameObject end = Ui.Group("EndPan", canvas, 0).gameObject;
            foreach (string n in new[] { "EndResultText", "EndKills", "EndDeaths", "EndExp", "EndCash" })
                Ui.Text(n, end);
            Ui.Button("Resume", end, gm.ShowPause);
            Ui.Button("BackToMenu", end, gm.GoMain);

            Camera cam = Ui.Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 20, 0);
            cam.gameObject.AddComponent<CameraControl>().AI = true;

            // Set before the engine awakes the scene, so Awake reads it.
            Ui.Add<GunScript>("Gun").gunID = 0;

            // The map: walls, the flags (active in capture the flag only), spawn points (team A's three
            // first, then team B's) and the bots' waypoints.
            for (int i = 0; i < 4; i++)
            {
                BoxCollider wall = Ui.Add<BoxCollider>("Wall" + i);
                wall.tag = "Wall";
                float side = i % 2 == 0 ? s + 1 : -s - 1;
                wall.transform.position = i < 2 ? new Vector3(side, 0, 0) : new Vector3(0, 0, side);
                wall.size = i < 2 ? new Vector3(1, 1, 2 * s + 3) : new Vector3(2 * s + 3, 1, 1);
            }
            Vector3[] flagPos = { new Vector3(1 - s, 0, 1 - s), new Vector3(s - 1, 0, 1 - s) };
            for (int i = 0; i < 2; i++)
            {
                SpriteRenderer flag = Ui.Add<SpriteRenderer>(i == 0 ? "CapTeamA" : "CapTeamB", null, AIGameManager.gameMode == 1);
                flag.tag = i == 0 ? "FlagA" : "FlagB";
                flag.transform.position = flagPos[i];
                flag.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            }
            GameObject spawns = Ui.Obj("SpawnParent");
            for (int i = 0; i < 6; i++)
                Ui.Obj("Spawn" + i, spawns).transform.position = new Vector3(i < 3 ? 1 - s : s - 1, 0, 2 * (i % 3) - 2);
            GameObject ways = Ui.Obj("WayParent");
            for (int i = 0; i < 9; i++)
                Ui.Obj("Way" + i, ways).transform.position = new Vector3((i % 3 - 1) * s / 2, 0, (i / 3 - 1) * s / 2);

            // The bullet prefab that every fighter pools.
            GameObject bullet = Engine.Prefab(Ui.Obj("Bullet"));
            BulletScript bs = bullet.AddComponent<BulletScript>();
            bs.AI = true;
            bs.speed = 10;
            bullet.AddComponent<SpriteRenderer>();
            BoxCollider hitBox = bullet.AddComponent<BoxCollider>();
            hitBox.isTrigger = true;
            hitBox.size = new Vector3(0.2f, 0.2f, 0.2f);
            bullet.AddComponent<GODisabler>().deadtime = 2;

            Color32[] colors = { new Color32(0, 255, 255, 255), new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(255, 255, 0, 255) };
            PlayerAI Fighter(string name, bool player)
            {
                PlayerAI p = Ui.Add<PlayerAI>(name);
                GameObject g = p.gameObject;
                p.Player = player;
                p.BOT = !player;
                p.gm = gm;
                p.am = am;
                p.myTransform = g.transform;
                p.hp = p.maxHP = 100;
                p.speed = 3;
                p.maxdeathtime = 5;
                p.TeamColor = colors;
                p.CharSpr = Ui.Sprites("Char", 5);
                p.DeathSpr = Ui.Sprites("Dead", 5);
                p.charCaps = Ui.Sprites("Cap", 5);
                p.charBack = Ui.Sprites("Back", 5);
                p.gunSpr = Ui.Sprites("Gun", 4);
                p.CharAnim = Ui.Many(5, i => new RuntimeAnimatorController("Char" + i));
                p.BulletObj = bullet;
                p.SpawnParent = spawns.transform;
                p.WayParent = ways.transform;
                p.AFlagPos = flagPos[0];
                p.BFlagPos = flagPos[1];
                g.AddComponent<BoxCollider>();
                p.rb = g.AddComponent<Rigidbody>();
                g.AddComponent<NavMeshAgent>().speed = 2.5f;
                p.anim = g.AddComponent<Animator>();
                p.bulletline = g.AddComponent<LineRenderer>();
                // The body lies flat (its up is the facing on the map) and carries the gun and its muzzle.
                p.bodySpr = Ui.Add<SpriteRenderer>("Body", g);
                GameObject body = p.bodySpr.gameObject;
                p.bodyTransform = body.transform;
                p.bodyTransform.localEulerAngles = new Vector3(90, 0, 0);
                p.capSpr = Ui.Add<SpriteRenderer>("Cap", body);
                p.backPackSpr = Ui.Add<SpriteRenderer>("Backpack", body);
                p.GunObj = Ui.Add<SpriteRenderer>("GunSprite", body);
                p.GunSpark = Ui.Obj("GunSpark", body, false);
                p.Shooter = Ui.Obj("Shooter", body).transform;
                p.Shooter.localPosition = new Vector3(0, 0.7f, 0);
                p.DeathObj = Ui.Add<SpriteRenderer>("Death", g, false);
                p.miniMapPlayer = Ui.Add<SpriteRenderer>("MiniMap", g);
                Ui.Add<TextMesh>("Name (1)", g).gameObject.AddComponent<RotationFix>();
                Ui.Add<SpriteRenderer>("Flag", g, false);
                return p;
            }
            PlayerAI[] all = Ui.Many(6, i => Fighter(i == 0 ? "Player" : "Bot" + i, i == 0));
            gm.myPlayer = all[0];
            gm.AllPlayers = all;
            gm.TeamAPlayers = new[] { all[0], all[1], all[2] };
            gm.TeamBPlayers = new[] { all[3], all[4], all[5] };

            // The player's sticks: the move knob walks, the aim knob turns and shoots.
            PlayerAI me = all[0];
            me.joyCanvas = Ui.Obj("JoyCanvas", canvas);
            me.joystick = Ui.Knob("MoveKnob", me.joyCanvas, -500, me, p => ((PlayerAI)p).JoysticKMove());
            me.JoystickUI = (RectTransform)me.joystick.transform;
            me.joystickB = Ui.Knob("AimKnob", me.joyCanvas, 500, me, p =>
            {
                ((PlayerAI)p).JoysticKRot();
                ((PlayerAI)p).Shoot();
            });
            me.JoystickUIB = (RectTransform)me.joystickB.transform;
        }
    }
}
