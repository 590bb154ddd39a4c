/*
 * Plays hosted online matches against players added with the host's remote join command. Host_
 * creates a room with a mode and match time and returns its GameManager. Remote adds a player and
 * returns the newest PlayerController clone. Moves and shots come from MoveKnob and AimKnob drags.
 */
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineMatchTests
{
    static string TextOf(string name) { return Host.Find(name).GetComponent<Text>().text; }

    /// <summary>Hosts a room from the lobby with the given mode and match time, and lets the host's player start.</summary>
    static GameManager Host_(int mode, float seconds)
    {
        TestGame.Run("call MainMenu.OpenLobby", "frames 1");
        CustomHUD hud = Host.Find("NM").GetComponent<CustomHUD>();
        // Set before the room is created, so the match length is taken from it.
        hud.mapTime = seconds;
        TestGame.Run("call CustomHUD.SetGameMode " + mode, "set RoomName r", "click CreateRoom", "frames 3");
        return hud.gm;
    }

    static PlayerController Remote(int team)
    {
        TestGame.Run("remote join " + team);
        // The newest clone's index is one less than the count of PlayerController objects.
        return Host.Find("Player(Clone)#" + (Object.FindObjectsOfType(typeof(PlayerController)).Length - 1)).GetComponent<PlayerController>();
    }

    [Fact]
    public void HostedTeamMatchWithARemotePlayerRunsToTheEndWithRewardsSaved()
    {
        TestGame.Fresh();
        GameManager gm = Host_(0, 8);
        // Hosting costs one coin: 2000 becomes 1999.
        Assert.Equal(1999, InGameData.coins);
        PlayerController me = gm.myPlayer;
        Assert.True(me.isLocalPlayer);
        Assert.Equal(new[] { me.gameObject }, gm.TeamAPC);
        PlayerController other = Remote(1);
        Assert.Equal(new[] { other.gameObject }, gm.TeamBPC);
        Assert.Equal("TeamB", other.tag);

        // Moving before the countdown ends leaves the player at the origin.
        TestGame.Run("drag MoveKnob 50 0", "wait 1", "drag MoveKnob 0 0");
        Assert.Equal(Vector3.zero, me.transform.position);
        TestGame.Run("wait 3.2");
        Assert.True(gm.gameStart);
        Assert.Equal("GO!", TextOf("StartMessText"));
        // With 100 damage a single hit kills a player at full hp.
        me.damage = 100;
        // Off the spawn line, a shot straight up misses; aimed at the other player, it kills.
        TestGame.Run("drag MoveKnob 50 0", "wait 1", "drag MoveKnob 0 0", "drag AimKnob 0 50", "wait 1", "drag AimKnob 0 0");
        Assert.Equal(new Vector3(3, 0, 0), me.transform.position);
        Assert.False(other.dead);
        TestGame.Run("drag AimKnob -30 60", "wait 1", "drag AimKnob 0 0");
        Assert.True(other.dead);
        Assert.Equal(1, me.kills);
        Assert.Equal(1, gm.teamAKills);

        TestGame.Run("wait 8", "show");
        Assert.True(gm.gameEnded);
        Assert.Equal(1f, Host.Find("MatchHUD/EndPan").GetComponent<CanvasGroup>().alpha);
        Assert.Equal("Team A Wins!", TextOf("EndResultText"));
        // One kill in an 8 second match pays 5, so the saved coins go from 1999 to 2004.
        Assert.Equal("Cash: \t5", TextOf("EndCash"));
        PlayerData saved = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData"));
        Assert.Equal(new[] { 2004, 1, 1, 1, 1 }, new[] { saved.coins, saved.exp, saved.kills, saved.AKills, saved.level });
    }

    [Fact]
    public void KillsAndDeathsCountPerTeamAndTheTeamsAreRebuiltAfterADrop()
    {
        TestGame.Fresh();
        GameManager gm = Host_(0, 100);
        PlayerController me = gm.myPlayer;
        PlayerController first = Remote(1), second = Remote(1);
        Assert.Equal(2, gm.teamB);
        TestGame.Run("wait 4.2");

        // A teammate's shot does no damage. With 30 armor, a 60 damage shot leaves hp at 100 and
        // armor at 0.
        first.ShootEnemy(60, second.gameObject);
        Assert.Equal(100, second.hp);
        me.armor = 30;
        first.ShootEnemy(60, me.gameObject);
        Assert.Equal(new[] { 100, 0 }, new[] { me.hp, me.armor });
        first.ShootEnemy(100, me.gameObject);
        Assert.True(me.dead);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { gm.teamAKills, gm.teamBKills, gm.myDeaths });
        Assert.Equal(1, first.kills);
        // The player is still dead 3.5 seconds after the kill and back at 100 hp a second later.
        TestGame.Run("wait 3.5");
        Assert.True(me.dead);
        TestGame.Run("wait 1");
        Assert.False(me.dead);
        Assert.Equal(100, me.hp);

        // After the drop the team lists are rebuilt, leaving only first in team B.
        TestGame.Run("remote drop", "wait 1.2");
        Assert.Equal(1, gm.teamB);
        Assert.Equal(new[] { first.gameObject }, gm.TeamBPC);
    }

    [Fact]
    public void FreeForAllAndCaptureTheFlagEndTexts()
    {
        TestGame.Fresh();
        GameManager gm = Host_(2, 6);
        gm.myPlayer.kills = 1;
        Remote(1).kills = 2;
        Remote(0).kills = 0;
        // In mode 2, with 1 kill against 2, the host's player reads You Lose!.
        TestGame.Run("wait 11");
        Assert.Equal("You Lose!", TextOf("EndResultText"));

        TestGame.Restart();
        gm = Host_(1, 100);
        Remote(1);
        TestGame.Run("wait 4.2");
        // In mode 1, three team B captures end the match within two frames.
        gm.teamBCaptures = 3;
        TestGame.Run("frames 2");
        Assert.True(gm.gameEnded);
        Assert.Equal("Team B Wins!", TextOf("EndResultText"));
    }
}
