/*
 * Tests the coin store. One test taps a pack in the store panel and expects the purchase to be
 * answered unpaid. The other feeds each of the six coin packs straight to
 * IAPManager.ProcessPurchase. It checks the balance, the saved PlayerPrefs copy and the credit
 * sound.
 */
using GameHost;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class CoinStoreTests
{
    [Fact]
    public void ATapAnswersUnpaidAndLeavesTheCoins()
    {
        TestGame.Fresh();
        AudioManager am = Host.Find("Audio").GetComponent<AudioManager>();
        // Panel 4 is the store. One frame passes before "show" prints the text that the assertions
        // search.
        string output = TestGame.Run("call MainMenu.OpenPanel 4", "click Pack3", "frames 1", "show");
        Assert.Contains("Purchase of coinpack3 answered unpaid", output);
        Assert.Equal(2000, InGameData.coins);
        Assert.Contains("StoreCoins: 2000", output);
        Assert.NotEqual(am.FreeCredit, am.UIEff.lastPlayed);
    }

    [Fact]
    public void EachCompletedPackAddsItsCoinsSavesAndPlaysCredit()
    {
        TestGame.Fresh();
        IAPManager iap = Host.Find("IAP").GetComponent<IAPManager>();
        AudioManager am = Host.Find("Audio").GetComponent<AudioManager>();
        int[] coins = { 2000, 16000, 30000, 70000, 100000, 300000 };
        for (int i = 0; i < coins.Length; i++)
        {
            int before = InGameData.coins;
            // Cleared each round so the last assertion proves that this purchase played the sound.
            am.UIEff.lastPlayed = null;
            PurchaseEventArgs paid = new PurchaseEventArgs(new Product(new ProductDefinition("coinpack" + (i + 1), ProductType.Consumable)));
            Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(paid));
            Assert.Equal(before + coins[i], InGameData.coins);
            // Reads PlayerData back from PlayerPrefs, so the new total must already be saved when
            // ProcessPurchase returns.
            Assert.Equal(InGameData.coins, JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData")).coins);
            Assert.Equal(am.FreeCredit, am.UIEff.lastPlayed);
        }
    }
}
