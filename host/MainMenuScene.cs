/*
 * Builds the main menu scene. It creates InGameData, the shared audio object from Audio(true), and
 * twelve panels of which only the first starts active. A MainMenu component gets the texts, three
 * carousels, the bot-match dropdowns and the login inputs, and the buttons are bound to its
 * handlers, to the coin store IAPManager and to AppControl. Audio is public because the other
 * scenes build the same audio object with main set to false.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>The scene "MainMenu": menu panels, settings, carousels, bot-match setup and sound.</summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            Ui.Add<InGameData>("InGameData");
            AudioManager am = Audio(true);
            GameObject canvas = Ui.Obj("Canvas");

            MainMenu mm = Ui.Add<MainMenu>("MainMenu");
            mm.am = am;
            // By index: panel 1 holds the carousels and the +/- buttons, 2 the sound toggles, 3
            // the shop, 4 the coin store, 5 the login and 7 the tier locks.
            mm.Panels = Ui.Many(12, i => Ui.Obj("Panel" + i, canvas, i == 0));
            mm.LoginPan = new[] { Ui.Obj("ForgotPanel", canvas, false) };
            mm.SettingToggle = am.SettingToggle;
            mm.Toggles = am.Toggles;
            mm.TierText = Ui.Text("TierText", canvas, "Character Tier: 1");
            mm.Log = Ui.Text("Log", canvas);
            mm.LevelText = Ui.Text("LevelText", canvas);
            // Five tier labels, TierLock1 to TierLock5; only the first starts with unlocked text.
            mm.TierLockText = Ui.Many(5, i => Ui.Text("TierLock" + (i + 1), mm.Panels[7], i == 0 ? "Unlocked Tier 1" : "Locked Tier " + (i + 1)));
            mm.Weapon = Carousel("Weapon", mm.Panels[1]);
            mm.Armor = Carousel("Armor", mm.Panels[1]);
            mm.Char = Carousel("Char", mm.Panels[1]);

            // The bot-match setup tab; its dropdowns call the menu's handlers as the scene's listeners do.
            GameObject setup = Ui.Obj("MatchSetup", canvas, false);
            Dropdown myTeam = Ui.Dropdown("MyTeam", setup, mm.SetMyTeam);
            mm.TACol = Ui.Dropdown("TeamAColor", setup, mm.SetTeamAColor);
            Dropdown teamB = Ui.Dropdown("TeamBColor", setup, mm.SetTeamBColor);
            Ui.Dropdown("MapTime", setup, mm.SetMapTime);
            // CRItems holds the my-team and team B dropdowns; team A's is kept apart in TACol.
            mm.CRItems = new[] { myTeam.gameObject, teamB.gameObject };

            // The shop panel holds the Inventory, which starts when the panel is first opened.
            Shop.Add(mm.Panels[3], am, false, false);

            // The coin store: six packs on panel 4.
            IAPManager iap = Ui.Add<IAPManager>("IAP");
            iap.mm = mm;
            iap.am = am;
            iap.main = Ui.Text("Coins", canvas);
            iap.store = Ui.Text("StoreCoins", mm.Panels[4]);
            iap.priceText = Ui.Many(6, i => Ui.Text("PackPrice" + (i + 1), mm.Panels[4]));
            for (int i = 1; i <= 6; i++)
            {
                // Copied inside the loop so each button keeps its own pack id; a for loop's
                // variable is shared by every lambda, which would all see 7 after the loop.
                string pack = "coinpack" + i;
                Ui.Button("Pack" + i, mm.Panels[4], () => iap.OnPurchaseClicked(pack));
            }

            // The login panel and the accounts' AppControl.
            AppControl app = Ui.Add<AppControl>("AppControl");
            mm.UserName = Ui.Add<InputField>("UserName", mm.Panels[5]);
            mm.Password = Ui.Add<InputField>("Password", mm.Panels[5]);
            mm.Email = Ui.Add<InputField>("Email", mm.Panels[5]);
            mm.LoginBut = Ui.Button("Login", mm.Panels[5], mm.Login).gameObject;
            mm.RegBut = Ui.Button("Register", mm.Panels[5], mm.RegisterNew).gameObject;
            Ui.Button("Facebook", mm.Panels[5], app.FBLogin);

            Ui.Button("Forgot", canvas, mm.ForgotPassword);
            Ui.Button("SendForgot", mm.LoginPan[0], mm.SendForgot);
            Ui.Button("Plus", mm.Panels[1], mm.SelectedPlus);
            Ui.Button("Minus", mm.Panels[1], mm.SelectedMinus);
            // The music toggle is setting 0 and the sound-effects toggle is setting 1.
            Ui.Button("MusicToggle", mm.Panels[2], () => am.ToggleSetting(0));
            Ui.Button("SfxToggle", mm.Panels[2], () => am.ToggleSetting(1));
        }

        /// <summary>Three carousel items, each with its "Port" image.</summary>
        static RectTransform[] Carousel(string name, GameObject parent)
        {
            // Three items per carousel, Name0 to Name2, each with a child "Port".
            return Ui.Many(3, i =>
            {
                RectTransform item = Ui.Rect(name + i, parent);
                Ui.Rect("Port", item.gameObject);
                return item;
            });
        }

        /// <summary>The object "Audio" with the AudioManager, its four sources and its placeholder clips.</summary>
        public static AudioManager Audio(bool main)
        {
            AudioManager am = Ui.Add<AudioManager>("Audio");
            GameObject g = am.gameObject;
            am.main = main;
            am.BGM = Ui.Add<AudioSource>("BGM", g);
            am.BGM.loop = true;
            am.Sfx = Ui.Add<AudioSource>("Sfx", g);
            am.UIEff = Ui.Add<AudioSource>("UIEff", g);
            am.FootstepSource = Ui.Add<AudioSource>("Footsteps", g);
            am.Toggles = Ui.Sprites("Toggle", 2);
            // All three setting images start on the first toggle sprite.
            am.SettingToggle = Ui.Many(3, i =>
            {
                Image img = Ui.Add<Image>("SettingToggle" + i, g);
                img.sprite = am.Toggles[0];
                return img;
            });
            // Six scene tracks, with index 0 for the menu and 1 for the lobby, followed by the
            // four map themes.
            am.SceneMusic = new[] { "Menu", "Lobby", "Forest", "Desert", "Snow", "Space" }.Select(n => Ui.Clip(n + "Music", 120)).ToArray();
            am.ShootSfx = Ui.Many(4, i => Ui.Clip("Shoot" + i, 0.2f));
            am.ReloadSfx = Ui.Many(4, i => Ui.Clip("Reload" + i, 0.5f));
            // The default shoot and reload sounds are the first of four variants each.
            am.Shoot = am.ShootSfx[0];
            am.Reload = am.ReloadSfx[0];
            am.Footstep = Ui.Clip("Footstep", 0.3f);
            am.ChooseTier = Ui.Clip("ChooseTier");
            am.ChooseWeapon = Ui.Clip("ChooseWeapon");
            am.ChooseArmor = Ui.Clip("ChooseArmor");
            am.FreeCredit = Ui.Clip("FreeCredit");
            am.GettingHit = Ui.Clip("GettingHit", 0.3f);
            am.DeadSound = Ui.Clip("DeadSound");
            am.Alarm = Ui.Clip("Alarm", 1);
            am.Count = Ui.Clip("Count");
            return am;
        }
    }
}
