/*
 * Checks that a first start saves default PlayerData, and that values saved with
 * InGameData.SaveData survive TestGame.Restart on the same prefs file.
 */
using UnityEngine;
using Xunit;

public class SavedProgressTests
{
    [Fact]
    public void FirstRunSavesDefaultsAndSavedValuesSurviveARestart()
    {
        TestGame.Fresh();
        PlayerData saved = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData"));
        Assert.Equal(2000, saved.coins);
        Assert.Equal(1, saved.CTierNo);
        // The five status lists hold 15, 12, 29, 6 and 10 entries, and PStatus[0] starts at 2.
        Assert.Equal(new[] { 15, 12, 29, 6, 10 }, new[] { saved.PStatus.Count, saved.SStatus.Count, saved.MStatus.Count, saved.LStatus.Count, saved.AStatus.Count });
        Assert.Equal(2, saved.PStatus[0]);
        Assert.Equal(2000, InGameData.coins);

        InGameData.coins = 1234;
        InGameData.MStatus[3] = 1;
        InGameData.SaveData();
        TestGame.Restart();
        Assert.Equal(1234, InGameData.coins);
        Assert.Equal(1, InGameData.MStatus[3]);
        Assert.Equal(2, InGameData.PStatus[0]);
    }
}
