/*
 * Builds the online lobby scene "1" and the one-text scene "NetError". Build puts CustomManager,
 * CustomHUD and the shop on one object "NM" and fills the HUD's fields with texts, input fields,
 * panels and dropdowns bound to its handlers. Map then creates the prefabs the match uses: a
 * GameManager prefab that the player prefab references, a bullet and a player that becomes the
 * manager's playerPrefab. It also places spawn points, flags and walls on the x/y plane, and
 * MatchHud adds the HUD objects that the game managers look up by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace GameHost
{
    /// <summary>The scene "1" (online lobby and the 2D map its match is played on) and "NetError".</summary>
    public static class LobbyScene
    {
        public static void Build()
        {
            // The audio object is made with its main flag off; only the main menu passes true.
            AudioManager am = MainMenuScene.Audio(false);
            Ui.Add<CameraControl>("Camera").gameObject.AddComponent<Camera>();
            GameObject nm = Ui.Obj("NM");
            CustomManager manager = nm.AddComponent<CustomManager>();
            CustomHUD hud = nm.AddComponent<CustomHUD>();
            // Shop flags here are inGame true and aiInven false; the bot scene passes false and
            // true.
            Shop.Add(nm, am, true, false);
            hud.mapTime = 180;
            hud.Infotext = new[] { Ui.Text("Greeting", nm), Ui.Text("Info", nm) };
            hud.crtext = Ui.Text("CreateText", nm);
            hud.jrtext = Ui.Text("JoinText", nm);
            hud.cpstext = Ui.Text("CreatePassText", nm);
            hud.jpstext = Ui.Text("JoinPassText", nm);
            hud.LogText = Ui.Text("LogText", nm);
            hud.LTa = Ui.Text("LTa", nm);
            hud.LTb = Ui.Text("LTb", nm);
            hud.jpass = Ui.Add<InputField>("JoinPass", nm);
            hud.cpass = Ui.Add<InputField>("CreatePass", nm);
            InputField roomName = Ui.Add<InputField>("RoomName", nm);
            // The fields in clearfield are listed in this order: room name, join password, create
            // password.
            hud.clearfield = new[] { roomName, hud.jpass, hud.cpass };
            // Only the first of the three lobby panels starts active.
            hud.MultiPanel = Ui.Many(3, i => Ui.Obj("LobbyPanel" + i, nm, i == 0));
            hud.Panels = new[] { Ui.Obj("RoomPanel", nm) };
            hud.DeathList = new[] { Ui.Obj("DeathList", nm) };
            hud.loading = Ui.Obj("Loading", nm, false);
            hud.PublicRoomParent = Ui.Rect("PublicRooms", hud.MultiPanel[1]);
            // One public-room entry as a prefab: Name, Number and Mode texts plus a button with no
            // listener attached here; entries go under PublicRooms on the second panel.
            hud.ShowRoomPanel = Engine.Prefab(Ui.Rect("ShowRoomPanel").gameObject);
            foreach (string n in new[] { "Name", "Number", "Mode" }) Ui.Text(n, hud.ShowRoomPanel);
            Ui.Button("Button", hud.ShowRoomPanel, null);
            hud.Inven = Ui.Group("Inven", nm, 0);
            hud.ShareBox = Ui.Group("ShareBox", nm, 0);
            hud.GunImg = Ui.Add<Image>("GunImg", nm);
            hud.ArmImg = Ui.Add<Image>("ArmImg", nm);
            Ui.Dropdown("MyTeam", nm, hud.SetMyTeam);
            hud.TeamADropCol = Ui.Dropdown("TeamAColorDrop", nm, hud.SetTeamAColor);
            Ui.Dropdown("TeamBColorDrop", nm, hud.SetTeamBColor);
            Ui.Dropdown("MapTime", nm, hud.SetMapTime);
            // The room name is read when the button is clicked, so it takes whatever was typed,
            // for example by "set RoomName ...", before the click.
            Ui.Button("CreateRoom", nm, () => hud.CreateMatchRoom(roomName.text));
            Ui.Button("QuickMatch", nm, hud.QuickMatch);
            Ui.Button("Leave", nm, hud.LeaveRoom);
            Ui.Button("Back", nm, hud.GoMain);
            Map(manager);
        }

        /// <summary>The 2D map of the online match: prefabs, spawn points, flags, walls and the match HUD.</summary>
        static void Map(CustomManager manager)
        {
            Color32[] colors = { new Color32(0, 255, 255, 255), new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(255, 255, 0, 255) };
            GameObject gmPrefab = Engine.Prefab(Ui.Obj("GameManagPref"));
            GameManager gm = gmPrefab.AddComponent<GameManager>();
            gm.ScorePanel = new Text[6];
            gm.EndText = new Text[5];
            gm.teamColors = new Image[2];

            GameObject bullet = Engine.Prefab(Ui.Obj("Bullet"));
            bullet.AddComponent<BulletScript>().speed = 12;
            bullet.AddComponent<SpriteRenderer>();
            // A 2D box collider, because this map lies on the x/y plane, unlike the bot arena.
            bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);

            GameObject player = Engine.Prefab(Ui.Obj("Player"));
            player.AddComponent<BoxCollider2D>();
            PlayerController pc = player.AddComponent<PlayerController>();
            // The player starts at full health.
            pc.hp = pc.maxHP = 100;
            pc.maxdeathtime = 5;
            pc.TeamColor = colors;
            pc.gunSpr = Ui.Sprites("Gun", 4);
            pc.GunObj = Ui.Add<SpriteRenderer>("Gun", player);
            pc.Shooter = Ui.Obj("Shooter", player).transform;
            pc.BulletObj = bullet;
            pc.GameManagPref = gmPrefab;
            pc.joyCanvas = Ui.Obj("JoyCanvas", player);
            // The shoot control and the sticks call this player (a copy's call its own), as the prefab's persistent calls do.
            Ui.Add<Button>("Shoot", pc.joyCanvas).onClick.AddPersistentListener(pc, p => ((PlayerController)p).Shoot());
            pc.speed = 3;
            // The move knob sits left at -500 and the aim knob right at 500. The aim knob's
            // handler both turns and fires, so a held aim drag shoots on every frame Host runs.
            pc.joystick = Ui.Knob("MoveKnob", pc.joyCanvas, -500, pc, p => ((PlayerController)p).JoysticKMove());
            pc.JoystickUI = (RectTransform)pc.joystick.transform;
            pc.joystickB = Ui.Knob("AimKnob", pc.joyCanvas, 500, pc, p =>
            {
                ((PlayerController)p).JoysticKRot();
                ((PlayerController)p).Shoot();
            });
            pc.JoystickUIB = (RectTransform)pc.joystickB.transform;
            manager.playerPrefab = player;

            GameObject spawns = Ui.Obj("SpawnParent");
            // Team A spawns at y 0, -1 and -2 (i below 3); team B spawns at 3 + i, which is 6, 7
            // and 8; x stays 0.
            for (int i = 0; i < 6; i++) Ui.Obj("Spawn" + i, spawns).transform.position = new Vector3(0, i < 3 ? -i : 3 + i, 0);
            foreach (string flag in new[] { "CapTeamA", "CapTeamB" })
            {
                SpriteRenderer f = Ui.Add<SpriteRenderer>(flag);
                // Flag A stands at (-4, 3) and flag B at (4, 3).
                f.transform.position = new Vector3(flag == "CapTeamA" ? -4 : 4, 3, 0);
            }
            for (int i = 0; i < 2; i++)
            {
                BoxCollider2D wall = Ui.Add<BoxCollider2D>("Wall" + i);
                wall.tag = "Wall";
                // Two walls, each 30 wide, at y = -12 and y = 18; this map has no side walls.
                wall.transform.position = new Vector3(0, i == 0 ? -12 : 18, 0);
                wall.size = new Vector2(30, 1);
            }
            MatchHud();
        }

        /// <summary>The HUD objects that GameManager and AIGameManager look up by name.</summary>
        public static void MatchHud()
        {
            GameObject hud = Ui.Obj("MatchHUD");
            foreach (string n in new[] { "ScoreTimer", "TeamAScore", "TeamBScore", "CashText", "HPText", "ARText", "Announcer", "StartMessText" })
                Ui.Text(n, hud);
            Ui.Add<Image>("TeamAColor", hud);
            Ui.Add<Image>("TeamBColor", hud);
            GameObject end = Ui.Group("EndPan", hud, 0).gameObject;
            foreach (string n in new[] { "EndResultText", "EndKills", "EndDeaths", "EndExp", "EndCash" })
                Ui.Text(n, end);
            Ui.Group("StartBox", hud, 1);
        }

        public static void BuildNetError()
        {
            // The error scene holds only this text, with no buttons.
            Ui.Text("NetErrorText", null, "Connection lost");
        }
    }
}
