/*
 * Covers the main menu: panels and tier locks, the three item carousels, sound toggles, AI match
 * setup and the internet check. Each test starts from TestGame.Fresh, drives the menu with host
 * commands and reads labels, positions and scales through the helpers.
 */
using System;
using System.Net;
using System.Net.Sockets;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static string TextOf(string name) { return Host.Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// PortScale reads the x scale of the Port child, which marks the centred carousel item.
    /// </summary>
    static float X(string name) { return Host.Find(name).GetComponent<RectTransform>().anchoredPosition.x; }
    static float PortScale(string name) { return Host.Find(name + "/Port").transform.localScale.x; }

    [Fact]
    public void PanelsTierLabelsAndTierChoice()
    {
        TestGame.Fresh();
        // Sets the highest unlocked tier before the panel opens, so tiers 1 to 3 read Unlocked and
        // tier 4 Locked.
        InGameData.maxCTierNo = 3;
        TestGame.Run("call MainMenu.OpenPanel 7");
        Assert.True(Host.Find("Panel7").activeSelf);
        Assert.Null(Host.Find("Panel0"));
        Assert.Equal(new[] { "Unlocked Tier 1", "Unlocked Tier 2", "Unlocked Tier 3", "Locked Tier 4" },
            new[] { TextOf("TierLock1"), TextOf("TierLock2"), TextOf("TierLock3"), TextOf("TierLock4") });

        // Tier 4 is above maxCTierNo, so the call prints a refusal and CTierNo stays at its
        // default of 1. Tier 3 is accepted and brings up Panel1.
        string refused = TestGame.Run("call MainMenu.SetTier 4");
        Assert.Contains("cannot use this tier", refused);
        Assert.Equal(1, InGameData.CTierNo);
        TestGame.Run("call MainMenu.SetTier 3");
        Assert.Equal(3, InGameData.CTierNo);
        Assert.Equal("Character Tier: 3", TextOf("TierText"));
        Assert.NotNull(Host.Find("Panel1"));

        // Panel 9 opens with Panel10, leaves Panel11 closed and switches the music to LobbyMusic.
        TestGame.Run("call MainMenu.OpenPanel 9");
        Assert.NotNull(Host.Find("Panel9"));
        Assert.NotNull(Host.Find("Panel10"));
        Assert.Null(Host.Find("Panel11"));
        Assert.Equal("LobbyMusic", Host.Find("Audio/BGM").GetComponent<AudioSource>().clip.name);

        TestGame.Run("click Forgot");
        Assert.NotNull(Host.Find("ForgotPanel"));
        TestGame.Run("click ForgotPanel/SendForgot");
        Assert.Null(Host.Find("ForgotPanel"));
    }

    [Fact]
    public void CarouselStepsAndClampsAtBothEnds()
    {
        TestGame.Fresh();
        // After one Plus, items 0 to 2 sit at -220, 0 and 220, with item 1 at double scale.
        TestGame.Run("call MainMenu.OpenPanel 1", "click Plus");
        foreach (string item in new[] { "Weapon", "Armor", "Char" })
        {
            Assert.Equal(new[] { -220f, 0f, 220f }, new[] { X(item + "0"), X(item + "1"), X(item + "2") });
            Assert.Equal(new[] { 1f, 2f, 1f }, new[] { PortScale(item + "0"), PortScale(item + "1"), PortScale(item + "2") });
        }
        // Two more Plus clicks move only one step, to -440 with item 2 centred, so stepping clamps
        // at the last item. Three Minus clicks then stop with item 0 centred.
        TestGame.Run("click Plus", "click Plus");
        Assert.Equal(new[] { -440f, -220f, 0f }, new[] { X("Weapon0"), X("Weapon1"), X("Weapon2") });
        TestGame.Run("click Minus", "click Minus", "click Minus");
        Assert.Equal(new[] { 0f, 220f, 440f }, new[] { X("Char0"), X("Char1"), X("Char2") });
    }

    [Fact]
    public void SoundTogglesMuteMusicAndEffects()
    {
        TestGame.Fresh();
        AudioManager am = Host.Find("Audio").GetComponent<AudioManager>();
        Assert.True(am.BGM.isPlaying);
        Assert.Equal("MenuMusic", am.BGM.clip.name);
        TestGame.Run("call MainMenu.OpenPanel 2", "click MusicToggle");
        Assert.True(am.BGM.mute);
        Assert.False(am.Sfx.mute);
        Assert.Equal(am.Toggles[1], am.SettingToggle[0].sprite);
        TestGame.Run("click SfxToggle");
        // The effects toggle mutes Sfx, UIEff and FootstepSource together.
        Assert.True(am.Sfx.mute && am.UIEff.mute && am.FootstepSource.mute);
        TestGame.Run("click MusicToggle");
        Assert.False(am.BGM.mute);

        am.PlayFootStep();
        Assert.True(am.FootstepSource.isPlaying);
        am.StopFootStep();
        Assert.False(am.FootstepSource.isPlaying);
        am.PlayUIEffect("alarm");
        // The test expects Alarm to remain lastPlayed after the "tier" call.
        am.PlayUIEffect("tier");
        Assert.Equal(am.Alarm, am.UIEff.lastPlayed);

        TestGame.Run("call MainMenu.OpenTab MatchSetup", "call MainMenu.OpenAI", "frames 1");
        // The AudioManager is looked up again after OpenAI and a frame. Toggling setting 1 twice
        // must leave main false and Sfx unmuted.
        am = Host.Find("Audio").GetComponent<AudioManager>();
        TestGame.Run("call AudioManager.ToggleSetting 1", "call AudioManager.ToggleSetting 1");
        Assert.False(am.main || am.Sfx.mute);
    }

    [Fact]
    public void MatchSetupAndItsRefusalOfEqualColours()
    {
        TestGame.Fresh();
        // With the default colours OpenAI is refused: Log asks for different colours and the scene
        // stays MainMenu.
        TestGame.Run("call MainMenu.OpenAI");
        Assert.Equal("select different team colors", TextOf("Log"));
        Assert.Equal("MainMenu", Engine.ActiveScene);

        // Mode 2 hides MyTeam and sets team A colour to 1. The timer starts at 180 seconds.
        TestGame.Run("call MainMenu.SetGameMode 2", "call MainMenu.OpenTab MatchSetup");
        Assert.Equal(1, AIGameManager.teamAColor);
        Assert.Null(Host.Find("MyTeam"));
        Assert.Equal(180, AIGameManager.mapTimer);
        // MapTime option 2 gives 600 seconds and option 5 gives 300.
        TestGame.Run("set MapTime 2");
        Assert.Equal(600, AIGameManager.mapTimer);
        TestGame.Run("set MapTime 1", "set MapTime 5");
        Assert.Equal(300, AIGameManager.mapTimer);

        TestGame.Run("call MainMenu.SetGameMode 0", "call MainMenu.OpenTab MatchSetup", "set MyTeam 1", "set TeamBColor 3");
        Assert.Equal(1, AIGameManager.myTeam);
        Assert.Equal(3, AIGameManager.teamBColor);
        // Mode 0 shows MyTeam again. With different colours, OpenAI on map 1 loads scene AI1.
        TestGame.Run("call MainMenu.SetMap 1", "call MainMenu.OpenAI");
        Assert.Equal("AI1", Engine.ActiveScene);
    }

    [Fact]
    public void InternetCheckAgainstThisMachine()
    {
        TestGame.Fresh();
        // Binds port 0 to get a free loopback port, then releases it so the first check finds
        // nothing listening.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        try
        {
            // Points the check at that port. The finally block clears the variable again for later
            // tests.
            Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:" + port + "/");
            string closed = Check();
            Assert.Contains("Not Connected", closed);
            Assert.False(MainMenu.Connected);

            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                // Answers exactly one request with the body "ok", which is enough for the second
                // check to report connected.
                server.BeginGetContext(r =>
                {
                    HttpListenerContext c = server.EndGetContext(r);
                    byte[] body = System.Text.Encoding.UTF8.GetBytes("ok");
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }, null);
                Assert.Contains("Network Connected: 2", Check());
                Assert.True(MainMenu.Connected);
            }
        }
        finally { Environment.SetEnvironmentVariable("WWW_BASE_URL", null); }
    }

    /// <summary>
    /// One frame passes so the result is printed and MainMenu.Connected is set.
    /// </summary>
    static string Check() { return TestGame.Run("call MainMenu.CheckInternet", "frames 1"); }
}
