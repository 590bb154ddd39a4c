/*
 * Plays bot matches opened from the main menu and checks scene objects by name through Host.Find.
 * Open starts from fresh data, picks mode, map and AIGameManager.mapTimer, opens the match for one
 * frame and stores its AIGameManager in the static gm, which the helpers and later asserts read.
 * In the commands, "wait" and "frames" advance the game, "drag" moves the on-screen sticks and
 * "press"/"release" feed held keys. The tests cover kills and rewards, movement, the shop, damage,
 * respawns, flags, free-for-all wins and the match timer.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BotMatchTests
{
    static AIGameManager gm;

    /// <summary>A first start, the match set up from the menu (mode, map, time), then its first frame.</summary>
    static string Open(int mode, float time = 180, int map = 0)
    {
        TestGame.Fresh();
        // The mode goes first, then the setup tab opens and the map is chosen there.
        TestGame.Run("call MainMenu.SetGameMode " + mode, "call MainMenu.OpenTab MatchSetup", "call MainMenu.SetMap " + map);
        // mapTimer is static and is set before OpenAI, so the match opened next starts with this
        // many seconds.
        AIGameManager.mapTimer = time;
        string output = TestGame.Run("call MainMenu.OpenAI", "frames 1");
        gm = Host.Find("AIGameManager").GetComponent<AIGameManager>();
        return output;
    }

    static string TextOf(string name) { return Host.Find(name).GetComponent<Text>().text; }
    static float Alpha(string name) { return Host.Find(name).GetComponent<CanvasGroup>().alpha; }
    static PlayerAI F(string name) { return Host.Find(name).GetComponent<PlayerAI>(); }
    /// <summary>
    /// Copies world position only, which is enough to place a fighter on a base or capture point.
    /// </summary>
    static void Put(string name, string at) { Host.Find(name).transform.position = Host.Find(at).transform.position; }
    // Turning through Euler angles near x = 90 costs a little precision.
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual); }

    [Fact]
    public void TeamDeathmatchOnFreshDataPlaysToTheEndAndSavesTheRewardsOnce()
    {
        // Team deathmatch with only 3 seconds, so the match ends soon after the countdown.
        string output = Open(0, 3);
        Assert.Equal("AI", Engine.ActiveScene);
        Assert.DoesNotContain("Exception", output);
        Assert.Equal("Pistol 01", Inventory.gun.Name);
        PlayerAI me = F("Player"), bot = F("Bot3");
        Assert.Equal(new[] { 5, 8 }, new[] { me.damage, me.range });
        Assert.Equal(new[] { "TeamA", "TeamA", "TeamA", "TeamB", "TeamB", "TeamB" }, gm.AllPlayers.Select(p => p.tag));

        // Five seconds cover the start countdown, after which the start message reads GO!.
        TestGame.Run("wait 5");
        Assert.Equal("GO!", TextOf("StartMessText"));
        // With exp at 9, the one exp from the kill makes 10, which the end checks see as level 2.
        InGameData.exp = 9;
        // Bot3 is put 1.5 units to the player's +x side with 5 hp and no armour, so one hit of the
        // pistol's damage 5 kills it.
        bot.transform.position = me.transform.position + new Vector3(1.5f, 0, 0);
        bot.hp = 5;
        bot.armor = 0;
        // Holding the aim stick right for 0.3 s fires, and releasing it to 0 0 stops.
        TestGame.Run("drag AimKnob 50 0", "wait 0.3", "drag AimKnob 0 0");
        Assert.True(bot.dead);
        Assert.Equal("1", TextOf("TeamAScore"));
        // The kill pays 5 cash.
        Assert.Equal("5", TextOf("CashText"));

        // The 3 s of match time run out, and the end panel shows.
        TestGame.Run("wait 3");
        Assert.Equal(1, Alpha("EndPan"));
        Assert.Equal(new[] { "Team A Wins!", "Kills: \t1", "Deaths: \t0", "Exp: \t1", "Cash: \t5" },
            new[] { "EndResultText", "EndKills", "EndDeaths", "EndExp", "EndCash" }.Select(TextOf));
        // The joystick canvas is gone once the match has ended.
        Assert.Null(Host.Find("JoyCanvas"));
        TestGame.Run("wait 1");
        // A second later the rewards are saved: coins 2000 + 5, exp 10, level 2.
        Assert.Equal(new[] { 2005, 10, 2 }, new[] { InGameData.coins, InGameData.exp, InGameData.level });

        // Restart reloads saved data; the same numbers show the rewards were stored and not added
        // a second time.
        TestGame.Restart();
        Assert.Equal(new[] { 2005, 10, 2 }, new[] { InGameData.coins, InGameData.exp, InGameData.level });
    }

    [Fact]
    public void SticksAndDesktopKeysAndMouseMoveTurnAndShoot()
    {
        Open(0);
        PlayerAI me = F("Player");
        // On a handheld the move stick does not exist before the countdown ends.
        Assert.Null(Host.Find("MoveKnob"));
        TestGame.Run("wait 5.1", "drag MoveKnob 0 50", "wait 1");
        // From the start at x −5, holding the stick up moves the player along +z, one unit over
        // this second.
        Assert.Equal(new Vector3(-5, 0, 1), me.transform.position);
        TestGame.Run("drag MoveKnob 50 -50", "wait 0.5", "drag MoveKnob 0 0");
        // The diagonal drag for 0.5 s moves 1.5 along +x and 1.5 along −z: from (−5, 0, 1) to
        // (−3.5, 0, −0.5).
        Assert.Equal(new Vector3(-3.5f, 0, -0.5f), me.transform.position);
        TestGame.Run("drag AimKnob 0 -50", "frames 1", "drag AimKnob 0 0", "frames 1");
        // Aiming down puts the muzzle 0.7 units toward −z, and the one live bullet is a third of a
        // unit beyond it.
        Near(me.transform.position + new Vector3(0, 0, -0.7f), me.Shooter.position);
        GameObject shot = me.BulletList.Single(b => b.activeSelf);
        Near(me.Shooter.position + new Vector3(0, 0, -1f / 3), shot.transform.position);

        // Device and mouse are static and shared by every test, so the finally block restores them
        // even when an assert fails.
        Engine.Device = DeviceType.Desktop;
        try
        {
            TestGame.Run("frames 1");
            Assert.Null(Host.Find("MoveKnob"));
            TestGame.Run("press D", "press W", "wait 1", "release W", "release D");
            // Holding D and W for one second moves 3 units along each of +x and +z: from (−3.5, 0,
            // −0.5) to (−0.5, 0, 2.5).
            Assert.Equal(new Vector3(-0.5f, 0, 2.5f), me.transform.position);
            // Putting the mouse 100 pixels left of the screen centre turns the aim toward −x.
            Input.mousePosition = new Vector3(Screen.width / 2f - 100, Screen.height / 2f, 0);
            TestGame.Run("frames 1");
            Near(me.transform.position + new Vector3(-0.7f, 0, 0), me.Shooter.position);
            TestGame.Run("press Mouse0", "frames 1", "release Mouse0");
            shot = me.BulletList.Single(b => b.activeSelf);
            Near(me.Shooter.position + new Vector3(-1f / 3, 0, 0), shot.transform.position);
        }
        finally
        {
            Engine.Device = DeviceType.Handheld;
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    [Fact]
    public void PauseAndTheInMatchShopBuyEquipAndRearmThePlayer()
    {
        Open(0);
        PlayerAI me = F("Player");
        // Pause reuses the end panel, with the result line reading Connected.
        TestGame.Run("wait 5", "click Pause");
        Assert.Equal(1, Alpha("EndPan"));
        Assert.Equal(new[] { "Connected", "Kills: \t0" }, new[] { TextOf("EndResultText"), TextOf("EndKills") });
        TestGame.Run("click Resume");
        Assert.Equal(0, Alpha("EndPan"));

        TestGame.Run("click AttackTier");
        Assert.Equal(1, Alpha("ShopPanel"));
        Assert.Null(Host.Find("JoyCanvas"));
        // Buying and picking item 1 of the attack tier costs 800 (2000 to 1200) and equips
        // Pistol1. A second AttackTier click leaves the shop open, but the ArmorTier click after
        // it closes the shop and brings back the sticks.
        TestGame.Run("click ItemPan(Clone)#1/Buy", "click ItemPan(Clone)#1/Pick", "click AttackTier");
        Assert.Equal(1, Alpha("ShopPanel"));
        Assert.Equal(1200, InGameData.coins);
        Assert.Equal("Pistol1", gm.GunI.sprite.name);
        TestGame.Run("click ArmorTier");
        Assert.Equal(0, Alpha("ShopPanel"));
        Assert.NotNull(Host.Find("JoyCanvas"));
        // Pistol1 raises the player's damage from 5 to 7.
        Assert.Equal(7, me.damage);

        TestGame.Run("click ArmorTier", "click ItemPan(Clone)#0/Buy", "click ItemPan(Clone)#0/Pick", "click CloseShop", "frames 1");
        Assert.Equal("Armor0", gm.ArmI.sprite.name);
        // The armour item fills both armour and its maximum to 10, and the HUD shows it after a
        // frame.
        Assert.Equal(new[] { 10, 10 }, new[] { me.armor, me.maxArmor });
        Assert.Equal("10", TextOf("ARText"));

        // A higher tier's item raises the character tier, is saved and is offered for Pick.
        InGameData.coins = 5000;
        // With 5000 coins, buying from tier 2 raises CTierNo to 2. Restart shows maxCTierNo and
        // the item's status were saved with the spent coins.
        TestGame.Run("click AttackTier", "set TierSelection 2", "click ItemPan(Clone)#0/Buy");
        Assert.NotNull(Host.Find("ItemPan(Clone)#0/Pick"));
        Assert.Equal(2, InGameData.CTierNo);
        int left = InGameData.coins;
        TestGame.Restart();
        Assert.Equal(new[] { 2, 1, left }, new[] { InGameData.maxCTierNo, InGameData.PStatus[3], InGameData.coins });
    }

    [Fact]
    public void GunScriptStatsFollowTheGunId()
    {
        Open(0);
        GunScript gun = Host.Find("Gun").GetComponent<GunScript>();
        // The gun in the scene has the default stats: damage 20, range 5, 10 bullets and a
        // cooldown of 0.5.
        Assert.Equal(new[] { 20, 5, 10 }, new[] { gun.damage, gun.range, gun.bullets });
        Assert.Equal(0.5f, gun.cooldown);
        int[][] stats = { new[] { 10, 10, 20 }, new[] { 40, 5, 5 }, new[] { 40, 20, 5 } };
        float[] cooldowns = { 0.1f, 1f, 0.5f }; // the lightning gun (3) sets none and keeps the copied one
        for (int id = 1; id <= 3; id++)
        {
            gun.gunID = id;
            // Stats come from gunID when a copy is made, so each copy of the original shows the
            // stats of the id just set on it.
            GunScript copy = (GunScript)Object.Instantiate(gun, Vector3.zero, Quaternion.identity);
            Assert.Equal(stats[id - 1], new[] { copy.damage, copy.range, copy.bullets });
            Assert.Equal(cooldowns[id - 1], copy.cooldown);
        }
    }

    [Fact]
    public void DamageTakesArmourFirstClampsItAndSparesTeammates()
    {
        Open(0);
        PlayerAI bot = F("Bot3");
        // A 5-point shot from the player only takes Bot3's armour from 10 to 5.
        TestGame.Run("call PlayerAI.ShootEnemy 5 Bot3");
        Assert.Equal(new[] { 5, 100 }, new[] { bot.armor, bot.hp });
        // The 100-point shot empties the armour but none carries over to hp, so there is no kill.
        TestGame.Run("call PlayerAI.ShootEnemy 100 Bot3");
        Assert.Equal(new[] { 0, 100, 0 }, new[] { bot.armor, bot.hp, F("Player").kills });
        Assert.False(bot.dead);
        // With no armour left, 20 comes off hp (100 to 80). The same shot at Bot1, a teammate,
        // changes nothing.
        TestGame.Run("call PlayerAI.ShootEnemy 20 Bot3", "call PlayerAI.ShootEnemy 20 Bot1");
        Assert.Equal(new[] { 0, 80 }, new[] { bot.armor, bot.hp });
        Assert.Equal(new[] { 10, 100 }, new[] { F("Bot1").armor, F("Bot1").hp });
        // Having been shot, Bot3 now targets the player.
        Assert.Same(F("Player").gameObject, bot.TargetPlayer);
        bot.ShootEnemy(10, F("Bot1").gameObject);
        bot.ShootEnemy(100, F("Bot1").gameObject);
        Assert.True(F("Bot1").dead);
        Assert.False(F("Player").dead);

        // The player starts with no armour, so all 30 comes off hp. After a frame the bar's fill
        // is 70/100.
        bot.ShootEnemy(30, F("Player").gameObject);
        TestGame.Run("frames 1");
        Assert.Equal("70", TextOf("HPText"));
        Assert.Equal(0.7f, Host.Find("GreenHealthBar").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void ADeathCreditsTheOtherTeamAndFightersRespawnAfterTheCountdown()
    {
        Open(0);
        PlayerAI me = F("Player"), bot = F("Bot3");
        // Bot3 loses its 10 armour, then 100 hp. The player, with no armour, dies to Bot4's single
        // 100.
        TestGame.Run("call PlayerAI.ShootEnemy 10 Bot3", "call PlayerAI.ShootEnemy 100 Bot3");
        F("Bot4").ShootEnemy(100, me.gameObject);
        TestGame.Run("frames 1");
        Assert.True(bot.dead && me.dead);
        // Each death counts for the other team, giving one kill per team and one kill and one
        // death for the player.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { gm.teamAKills, gm.teamBKills, gm.myKills, gm.myDeaths });
        Assert.Equal(new[] { "1", "1", "5" }, new[] { TextOf("TeamAScore"), TextOf("TeamBScore"), TextOf("CashText") });
        Assert.Equal(1, Alpha("ResPanel"));
        Assert.False(me.GetComponent<BoxCollider>().enabled);

        // maxHP is raised while Bot3 is dead, so its 120 hp after respawn shows it refills to
        // maxHP.
        bot.maxHP = 120;
        // At 3.8 s both are still dead with one second on the counter. By 4.6 s they are back,
        // with Bot3 at x 5 and the player at x −5.
        TestGame.Run("wait 3.8");
        Assert.True(bot.dead && me.dead);
        Assert.Equal("1", TextOf("ResText"));
        TestGame.Run("wait 0.8");
        Assert.False(bot.dead || me.dead);
        Assert.Equal(new[] { 120, 10, 100 }, new[] { bot.hp, bot.armor, me.hp });
        Assert.Equal(0, Alpha("ResPanel"));
        Assert.Equal(5, bot.transform.position.x);
        Assert.Equal(-5, me.transform.position.x);
    }

    [Fact]
    public void FlagsAreTakenCapturedAndDroppedAndTheThirdCaptureEndsTheMatch()
    {
        // Mode 1 on map 1.
        Open(1, 180, 1);
        Assert.Equal(1, gm.mapNo);
        PlayerAI me = F("Player"), bot = F("Bot4");
        // Bot4 of TeamB standing on TeamA's point takes flag A: the point's sprite turns clear,
        // and TeamAFlagged goes false while the flag is carried.
        Put("Bot4", "CapTeamA");
        TestGame.Run("frames 1");
        Assert.True(bot.flagger && bot.FlagBot);
        Assert.False(gm.TeamAFlagged);
        Assert.Equal(0, Host.Find("CapTeamA").GetComponent<SpriteRenderer>().color.a);
        Assert.EndsWith("has taken Flag A", TextOf("Announcer"));
        // Killing the carrier drops the flag, and TeamAFlagged reads true again.
        TestGame.Run("call PlayerAI.ShootEnemy 10 Bot4", "call PlayerAI.ShootEnemy 100 Bot4", "frames 1");
        Assert.False(bot.flagger);
        Assert.True(gm.TeamAFlagged);
        Assert.EndsWith("has Dropped the flag", TextOf("Announcer"));

        for (int capture = 1; capture <= 3; capture++)
        {
            // Each round trip takes flag B at its point and brings it to CapTeamA, adding one to
            // TeamA's score; the third capture ends the match with Team A winning.
            Put("Player", "CapTeamB");
            TestGame.Run("frames 1");
            Assert.True(me.flagger);
            Assert.True(me.transform.Find("Flag").gameObject.activeSelf);
            Assert.EndsWith("has taken Flag B", TextOf("Announcer"));
            Put("Player", "CapTeamA");
            TestGame.Run("frames 1");
            Assert.False(me.flagger);
            Assert.True(gm.TeamBFlagged);
            Assert.Equal(capture.ToString(), TextOf("TeamAScore"));
        }
        Assert.EndsWith("has captured Flag B", TextOf("Announcer"));
        Assert.Equal("Team A Wins!", TextOf("EndResultText"));
    }

    [Fact]
    public void FreeForAllIsWonOnlyByTheBestKillCountTiesIncluded()
    {
        // Mode 2, a 1 s match on map 2: scene AI2, six fighters each on its own team, and no team
        // B colour.
        Open(2, 1, 2);
        Assert.Equal("AI2", Engine.ActiveScene);
        Assert.Equal(new[] { "Team0", "Team1", "Team2", "Team3", "Team4", "Team5" }, gm.AllPlayers.Select(p => p.tag));
        Assert.Null(Host.Find("TeamBColor"));
        // The player has 2 kills against others' 3, so it is not among the best and loses.
        foreach (PlayerAI p in gm.AllPlayers) p.kills = p.Player ? 2 : p.name == "Bot2" ? 1 : 3;
        TestGame.Run("wait 7");
        Assert.Equal("You Lose!", TextOf("EndResultText"));

        TestGame.Run("click BackToMenu", "frames 1");
        // The first match used up mapTimer, so it is set to 1 again before reopening.
        AIGameManager.mapTimer = 1;
        TestGame.Run("call MainMenu.OpenAI", "frames 1");
        gm = Host.Find("AIGameManager").GetComponent<AIGameManager>();
        // The player's 3 ties with the other top fighters, and a tie at the best count still wins;
        // TeamAScore shows the player's own kills.
        foreach (PlayerAI p in gm.AllPlayers) p.kills = p.name == "Bot2" ? 2 : 3;
        gm.myPlayer.kills = 3;
        TestGame.Run("wait 7");
        Assert.Equal("3", TextOf("TeamAScore"));
        Assert.Equal("You Win!", TextOf("EndResultText"));
    }

    [Fact]
    public void TheTimerRunsAfterTheCountdownAndEndsTheMatchClampedAtZero()
    {
        // With 2.5 s on the clock, the timer holds at 2.5 through the 4.5 s that follow, until the
        // start countdown ends.
        Open(0, 2.5f);
        AudioManager am = Host.Find("Audio").GetComponent<AudioManager>();
        TestGame.Run("wait 4.5");
        Assert.Equal(2.5f, AIGameManager.mapTimer);
        // The timer shows whole seconds: 2.5 reads 2.
        Assert.Equal("2", TextOf("ScoreTimer"));
        TestGame.Run("wait 1.5");
        Assert.Equal("1", TextOf("ScoreTimer"));
        // Near the end of the time an alarm clip plays on the UI sound source.
        Assert.True(am.UIEff.isPlaying);
        Assert.Equal("Alarm", am.UIEff.clip.name);
        TestGame.Run("wait 2");
        // The timer stops at 0 and does not go below it, and with no kills on either side the
        // match is a tie.
        Assert.Equal(0f, AIGameManager.mapTimer);
        Assert.Equal("0", TextOf("ScoreTimer"));
        Assert.True(gm.gameEnded);
        Assert.Equal("Game Tie!", TextOf("EndResultText"));
        Vector3 bot = F("Bot3").transform.position;
        TestGame.Run("wait 1");
        // Once the match has ended the bots no longer move.
        Assert.Equal(bot, F("Bot3").transform.position);
        // A tie with no kills pays no cash, so coins stay at 2000.
        Assert.Equal(2000, InGameData.coins);
    }
}
