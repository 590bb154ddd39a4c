/*
 * Tests the shop on panel 3: listing by type and tier, buying, equipping and saving. Shown reads
 * the names of up to 30 ItemPan clones. In the status lists the tests treat 0 as not owned, 1 as
 * owned and 2 as equipped.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static void OpenShop() { TestGame.Run("call MainMenu.OpenPanel 3", "frames 1", "click Weapons"); }
    static string[] Shown() { return Enumerable.Range(0, 30).Select(i => Host.Find("ItemPan(Clone)#" + i + "/Name")).Where(g => g != null).Select(g => g.GetComponent<Text>().text).ToArray(); }
    static bool Active(string path) { return Host.Find(path) != null; }

    [Fact]
    public void BuyThenEquipThroughTheButtonsAndKeepItAfterARestart()
    {
        TestGame.Fresh();
        OpenShop();
        Assert.Equal(new[] { "Pistol 01", "Pistol 02", "Pistol 03" }, Shown());
        // Pistol 02 costs 800: 2000 becomes 1200, and Buy gives way to Pick.
        TestGame.Run("click ItemPan(Clone)#1/Buy");
        Assert.Equal(1, InGameData.PStatus[1]);
        Assert.Equal(1200, InGameData.coins);
        Assert.True(Active("ItemPan(Clone)#1/Pick"));
        Assert.False(Active("ItemPan(Clone)#1/Buy"));

        // Picking sets Pistol 02 to 2 and drops Pistol 01 back to 1.
        TestGame.Run("click ItemPan(Clone)#1/Pick");
        Assert.Equal(2, InGameData.PStatus[1]);
        Assert.Equal(1, InGameData.PStatus[0]);
        Assert.Equal("Pistol 02", Inventory.gun.Name);
        Assert.False(Active("ItemPan(Clone)#1/Pick"));

        TestGame.Restart();
        Assert.Equal(new[] { 1, 2 }, new[] { InGameData.PStatus[0], InGameData.PStatus[1] });
        Assert.Equal(1200, InGameData.coins);
    }

    [Fact]
    public void CoinsMustCoverThePrice()
    {
        TestGame.Fresh();
        OpenShop();
        // 799 is one short, so nothing is bought and CashError appears. Exactly 800 buys it and
        // leaves 0.
        InGameData.coins = 799;
        TestGame.Run("click ItemPan(Clone)#1/Buy");
        Assert.Equal(0, InGameData.PStatus[1]);
        Assert.Equal(799, InGameData.coins);
        Assert.True(Active("CashError"));
        InGameData.coins = 800;
        TestGame.Run("click ItemPan(Clone)#1/Buy");
        Assert.Equal(1, InGameData.PStatus[1]);
        Assert.Equal(0, InGameData.coins);
    }

    [Fact]
    public void TierFilterListsOneTierAndBuyingAboveRaisesTheCharacterTier()
    {
        TestGame.Fresh();
        OpenShop();
        InGameData.coins = 10000;
        // Pistol 05 is marked owned, yet its Pick button stays hidden while tier 2 is locked.
        InGameData.PStatus[4] = 1;
        TestGame.Run("set TierSelection 2");
        Assert.Equal(new[] { "Pistol 04", "Pistol 05", "Pistol 06" }, Shown());
        Assert.False(Active("ItemPan(Clone)#1/Pick"));
        Assert.True(Active("ItemPan(Clone)#0/Buy"));

        // Buying a tier 2 item raises CTierNo and maxCTierNo to 2 and updates the menu's tier
        // label.
        TestGame.Run("click ItemPan(Clone)#0/Buy");
        Assert.Equal(2, InGameData.CTierNo);
        Assert.Equal(2, InGameData.maxCTierNo);
        Assert.Equal("Unlocked Tier 2", Host.Find("MainMenu").GetComponent<MainMenu>().TierLockText[1].text);
        Assert.True(Active("ItemPan(Clone)#1/Pick"));

        TestGame.Run("set TierSelection 0");
        Assert.Equal(new[] { "Pistol 04", "Pistol 05", "Pistol 06" }, Shown());
        TestGame.Run("click ShotGuns");
        Assert.Equal(new[] { "Shotgun 04", "Shotgun 05" }, Shown());
    }

    [Fact]
    public void OneGunIsEquippedAcrossTheGunListsWhileArmourKeepsItsOwn()
    {
        TestGame.Fresh();
        OpenShop();
        TestGame.Run("click Armors", "click ItemPan(Clone)#0/Buy", "click ItemPan(Clone)#0/Pick");
        Assert.Equal(2, InGameData.AStatus[0]);
        Assert.Equal("Armor 01", Inventory.armor.Name);

        // The ShotGuns tab is absent on the Armors page.
        Assert.Null(Host.Find("ShotGuns"));
        TestGame.Run("click Weapons", "click ShotGuns", "click ItemPan(Clone)#0/Buy", "click ItemPan(Clone)#0/Pick");
        Assert.Equal(2, InGameData.SStatus[0]);
        Assert.Equal(1, InGameData.PStatus[0]);
        Assert.Equal(2, InGameData.AStatus[0]);
        // Equipping a shotgun unequips the pistol but keeps the armour, so exactly one gun entry
        // is 2.
        Assert.Equal(1, InGameData.PStatus.Concat(InGameData.SStatus).Concat(InGameData.MStatus).Concat(InGameData.LStatus).Count(s => s == 2));
    }
}
