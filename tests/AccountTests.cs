/*
 * Drives account flows through TestGame commands against the App42 cloud, whose stored state the
 * tests read back as raw text from app42.json. Account opens menu panel 5, fills the user name,
 * password and email fields, clicks a button and runs two frames. NewDevice switches PlayerPrefs
 * to another file and restarts, so local data starts over while the cloud file stays shared. Each
 * test starts from TestGame.Fresh and then checks what the cloud, InGameData and the returned
 * command output hold.
 */
using System.IO;
using com.shephertz.app42.paas.sdk.csharp;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// User documents sit inside the cloud file as JSON strings, so their quotes appear escaped;
    /// that is why the assertions search for \"username\" and not plain quotes.
    /// </summary>
    static string Cloud() { return File.ReadAllText(Path.Combine(TestGame.Dir, "app42.json")); }

    static string Account(string button, string name, string password, string email = "")
    {
        return TestGame.Run("call MainMenu.OpenPanel 5", "set UserName " + name, "set Password " + password, "set Email " + email, "click " + button, "frames 2");
    }

    /// <summary>Another device: its own PlayerPrefs, the same cloud.</summary>
    static void NewDevice(string prefs)
    {
        // PlayerPrefs reads and writes the file named by Engine.PrefsPath, so a new name means
        // empty local data on the next start.
        Engine.PrefsPath = Path.Combine(TestGame.Dir, prefs);
        TestGame.Restart();
    }

    [Fact]
    public void RegisterLogInAndCloudSaveAfterEachChange()
    {
        TestGame.Fresh();
        Account("Register", "alice", "pw1", "a@x.org");
        Assert.Equal(1, InGameData.level);
        Assert.Equal(10, InGameData.coins);
        Assert.True(AppControl.successLoggedin);
        Assert.Contains("\\\"username\\\":\\\"alice\\\"", Cloud());

        NewDevice("prefs2.json");
        // Before login the new device holds the starting 2000 coins, so seeing 10 after login
        // proves the cloud document was loaded.
        Assert.Equal(2000, InGameData.coins);
        Account("Login", "alice", "pw1");
        Assert.Equal("alice", InGameData.username);
        Assert.Equal(10, InGameData.coins);
        Assert.Equal(1, InGameData.level);

        InGameData.coins = 4321;
        InGameData.exp = 25;
        // An exp of 25 gives level 3 here. UpdateInfo then pushes coins 4321 to the cloud, and a
        // third device loading it confirms the save.
        AppControl.CalculateLevel();
        AppControl.UpdateInfo();
        Assert.Equal(3, InGameData.level);
        Assert.Contains("\\\"coins\\\":4321", Cloud());
        NewDevice("prefs3.json");
        Account("Login", "alice", "pw1");
        Assert.Equal(4321, InGameData.coins);
        Assert.Equal(3, InGameData.level);
    }

    [Fact]
    public void WrongPasswordDuplicateUserAndMissingDocumentLoadNothing()
    {
        TestGame.Fresh();
        Account("Register", "alice", "pw1");
        NewDevice("prefs2.json");
        // A wrong password logs an App42Exception and loads nothing: coins stay at 2000 and the
        // user name is not taken.
        string wrong = Account("Login", "alice", "nope");
        Assert.Contains("Exception : App42Exception", wrong);
        Assert.Equal(2000, InGameData.coins);
        Assert.NotEqual("alice", InGameData.username);

        string twice = Account("Register", "alice", "pw2");
        Assert.Contains("already exists", twice);
        Assert.Equal(2000, InGameData.coins);

        // Bob is created directly through the user service, with no game document, so his login
        // finds the user but no data to load.
        App42API.BuildUserService().CreateUser("bob", "pw", "", new FBLinkCallBack());
        string noDocument = Account("Login", "bob", "pw");
        Assert.Contains("No document found", noDocument);
        Assert.Equal(2000, InGameData.coins);
        Assert.False(AppControl.successLoggedin);
    }

    [Fact]
    public void FacebookSignInCreatesThenRecognisesTheUserAndLinksASignedInPlayer()
    {
        TestGame.Fresh();
        // FB.Account is not yet set, so FBLogin reports a cancelled login.
        Assert.Contains("Facebook login cancelled", TestGame.Run("call AppControl.FBLogin"));
        FB.Account = new[] { "1001", "Bob Stone", "bob@x.org" };
        TestGame.Run("call AppControl.FBLogin", "frames 2");
        Assert.Equal("1001", InGameData.username);
        Assert.Equal("Bob Stone", InGameData.name);
        Assert.Equal(10, InGameData.coins);
        Assert.Contains("\\\"username\\\":\\\"1001\\\"", Cloud());

        InGameData.coins = 555;
        AppControl.UpdateInfo();
        NewDevice("prefs2.json");
        FB.Account = new[] { "1001", "Bob Stone", "bob@x.org" };
        string again = TestGame.Run("call AppControl.FBLogin", "frames 2");
        // On the second device the Facebook id already exists, so the cloud entry for 1001 is
        // relinked to the current fbatoken and the saved 555 coins load.
        Assert.Contains("User is already present", again);
        Assert.Contains("Facebook new app token is linked", again);
        Assert.Contains("\"1001\": \"" + AppControl.fbatoken + "\"", Cloud());
        Assert.Equal(555, InGameData.coins);
        Assert.True(AppControl.successLoggedin);
        InGameData.coins = 600;
        AppControl.UpdateInfo();
        Assert.Contains("\\\"coins\\\":600", Cloud());

        // Restart keeps prefs2.json. Carol registers, and the Facebook login that follows links id
        // 3003 to her signed-in account.
        TestGame.Restart();
        Account("Register", "carol", "pw3");
        FB.Account = new[] { "3003", "Carol", "c@x.org" };
        Assert.Contains("Facebook has been linked to user", TestGame.Run("call AppControl.FBLogin", "frames 1"));
        Assert.Contains("\"3003\": \"" + AppControl.fbatoken + "\"", Cloud());
    }
}
