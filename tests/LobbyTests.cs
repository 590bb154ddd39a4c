/*
 * Tests the multiplayer lobby: creating, listing, joining and quick-matching rooms, and leaving.
 * Other players' rooms come from NetworkMatch.CreateRemoteRoom. The list is rebuilt with
 * CustomHUD.ShowHidePanels 1 before each read.
 */
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    static string[] Listed()
    {
        // Looks up clone indices 0 to 19 and drops missing ones, giving room names in panel order.
        return Enumerable.Range(0, 20).Select(i => Host.Find("ShowRoomPanel(Clone)#" + i + "/Name")).Where(g => g != null)
            .Select(g => g.GetComponent<Text>().text).ToArray();
    }

    static void OpenLobby() { TestGame.Run("call MainMenu.OpenLobby", "frames 1"); }

    [Fact]
    public void CreateListAndJoinRooms()
    {
        TestGame.Fresh();
        OpenLobby();
        Assert.Equal("1", Engine.ActiveScene);
        Assert.Equal("Level: 0 Cash: 2000", Host.Find("Info").GetComponent<Text>().text);

        // With team B colour 1 no server starts. With colour 2 on the next line one does, and map
        // 0 is labelled Forest.
        TestGame.Run("set TeamBColorDrop 1", "set RoomName myroom", "click CreateRoom");
        Assert.False(NetworkServer.active);
        TestGame.Run("set TeamBColorDrop 2", "click CreateRoom", "frames 1", "call CustomHUD.ShowHidePanels 1");
        Assert.True(NetworkServer.active);
        Assert.Equal(new[] { "myroom (Forest)" }, Listed());
        Assert.NotNull(Host.Find("Player(Clone)"));

        TestGame.Restart();
        OpenLobby();
        NetworkMatch.CreateRemoteRoom("bobsroom", 0);
        TestGame.Run("call CustomHUD.ShowHidePanels 1");
        // The remote room holds 1 of 8 before the join and 2 of 8 after the recount.
        Assert.Equal("1/8", Host.Find("ShowRoomPanel(Clone)#0/Number").GetComponent<Text>().text);
        string joined = TestGame.Run("click ShowRoomPanel(Clone)#0/Button");
        Assert.Contains("Joined:", joined);
        Assert.True(NetworkClient.active);
        Assert.False(NetworkServer.active);
        Assert.Equal("bobsroom", Host.Find("NM").GetComponent<CustomManager>().matchName);
        TestGame.Run("call CustomHUD.ShowHidePanels 1");
        Assert.Equal("2/8", Host.Find("ShowRoomPanel(Clone)#0/Number").GetComponent<Text>().text);
    }

    [Fact]
    public void FullAndHiddenRoomsAreNotListedAndTheMapLabelFollowsTheScore()
    {
        TestGame.Fresh();
        // A room at 8 members is left out, as is secret$$$. Maps 1 to 3 are labelled Desert, Snow
        // and Space.
        NetworkMatch.CreateRemoteRoom("full", 0).currentSize = 8;
        NetworkMatch.CreateRemoteRoom("secret$$$", 0);
        NetworkMatch.CreateRemoteRoom("sand", 1);
        NetworkMatch.CreateRemoteRoom("ice", 2);
        NetworkMatch.CreateRemoteRoom("stars", 3);
        OpenLobby();
        TestGame.Run("call CustomHUD.ShowHidePanels 1");
        Assert.Equal(new[] { "sand (Desert)", "ice (Snow)", "stars (Space)" }, Listed());
        // Only the third listed room, stars, has a Mode label. Clicking index 1 joins ice.
        Assert.Null(Host.Find("ShowRoomPanel(Clone)#1/Mode"));
        Assert.NotNull(Host.Find("ShowRoomPanel(Clone)#2/Mode"));
        TestGame.Run("click ShowRoomPanel(Clone)#1/Button");
        Assert.Equal("ice", Host.Find("NM").GetComponent<CustomManager>().matchName);
    }

    [Fact]
    public void QuickMatchJoinsOnlyAQuickmatchRoomWithRoom()
    {
        TestGame.Fresh();
        OpenLobby();
        NetworkMatch.CreateRemoteRoom("other", 0);
        TestGame.Run("click QuickMatch");
        Assert.False(NetworkClient.active);
        // The full quickmatch room is skipped. The open one is joined and its size rises to 2.
        NetworkMatch.CreateRemoteRoom("quickmatch", 0).currentSize = 8;
        MatchInfoSnapshot open = NetworkMatch.CreateRemoteRoom("quickmatch", 0);
        TestGame.Run("click QuickMatch");
        Assert.True(NetworkClient.active);
        Assert.Equal(open.networkId, Host.Find("NM").GetComponent<CustomManager>().matchInfo.networkId);
        Assert.Equal(2, open.currentSize);
    }

    [Fact]
    public void LeavingReturnsToTheMenuAndQuitLogsTheSessionOut()
    {
        TestGame.Fresh();
        // Registers on panel 5 so that a session id exists, with two frames passing before the
        // lobby opens.
        TestGame.Run("call MainMenu.OpenPanel 5", "set UserName alice", "set Password pw1", "click Register", "frames 2");
        OpenLobby();
        TestGame.Run("set RoomName r", "click CreateRoom", "frames 1", "click Leave", "frames 1");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.False(NetworkServer.active);

        OpenLobby();
        // Restart pointed the cloud store at app42.json in the test directory. Quit must remove
        // the session id from it.
        Assert.Contains(AppControl.sessionid, File.ReadAllText(Path.Combine(TestGame.Dir, "app42.json")));
        TestGame.Run("quit");
        Assert.DoesNotContain(AppControl.sessionid, File.ReadAllText(Path.Combine(TestGame.Dir, "app42.json")));
    }
}
