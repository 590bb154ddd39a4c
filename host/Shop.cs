/*
 * Adds an Inventory to the given owner and builds the shop's UI under it in a child "ShopPanel".
 * The Inventory gets an item prefab for its list, a scroll parent, a hidden cash-error popup,
 * per-kind gun and armor sprite sets and texts. Buttons for the four gun kinds call GunType and
 * then SetTiers with 1 to 4, and the Weapons, Armors and tier dropdown controls call the
 * Inventory's handlers. The flags set its inGame and AIInven fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>The shop as the scenes hold it: an Inventory on the given object (which holds its UI), its pooled item panel,
    /// placeholder item art, the tier dropdown "TierSelection" and the category buttons.</summary>
    public static class Shop
    {
        public static Inventory Add(GameObject owner, AudioManager am, bool inGame, bool aiInven)
        {
            Inventory inv = owner.AddComponent<Inventory>();
            inv.inGame = inGame;
            inv.AIInven = aiInven;
            inv.am = am;
            GameObject shop = Ui.Obj("ShopPanel", owner);
            inv.ItemPan = ItemPanel();
            inv.ScrollPan = Ui.Rect("ScrollPan", shop);
            inv.casherror = Ui.Obj("CashError", shop, false);
            Ui.Text("CashErrorText", inv.casherror, "Not enough coins");
            // Closing only deactivates the popup, so it can be shown again.
            Ui.Button("CloseCashError", inv.casherror, () => inv.casherror.SetActive(false));
            inv.ArmorText = Ui.Obj("ArmorText", shop, false);
            inv.WeaponObject = new[] { Ui.Obj("WeaponTabs", shop) };
            inv.PistolImgs = Ui.Sprites("Pistol", 15);
            inv.ShotImgs = Ui.Sprites("ShotGun", 12);
            inv.MachineImgs = Ui.Sprites("MachineGun", 29);
            inv.LaserImgs = Ui.Sprites("LaserGun", 6);
            inv.ArmorImgs = Ui.Sprites("Armor", 10);
            inv.TitleImg = Ui.Add<Image>("ShopTitle", shop);
            inv.TitleSpr = Ui.Sprites("Title", 2);
            inv.textCash = Ui.Text("ShopCash", shop);
            inv.TierText = Ui.Text("ShopTier", shop);
            Ui.Dropdown("TierSelection", shop, inv.SetTiers);
            string[] categories = { "Pistols", "ShotGuns", "MachineGuns", "LaserGuns" };
            for (int i = 0; i < categories.Length; i++)
            {
                // Copied per iteration so each button keeps its own kind, Pistols 1 to LaserGuns
                // 4; capturing i would give every button the loop's final value.
                int type = i + 1;
                Ui.Button(categories[i], inv.WeaponObject[0], () =>
                {
                    inv.GunType(type);
                    inv.SetTiers(type);
                });
            }
            Ui.Button("Weapons", shop, inv.SetTiers);
            Ui.Button("Armors", shop, inv.SetArmor);
            return inv;
        }

        /// <summary>The prefab of one shop item: its texts, picture and the Buy and Pick buttons.</summary>
        static GameObject ItemPanel()
        {
            // The item is made as a prefab and not placed in the shop; its Buy and Pick buttons
            // get no listeners here.
            GameObject pan = Engine.Prefab(Ui.Rect("ItemPan").gameObject);
            Ui.Text("Name", pan);
            Ui.Text("Price", Ui.Obj("Coin", pan));
            Ui.Add<Image>("Image", pan);
            Ui.Text("Dmg", pan);
            Ui.Text("Bullet", pan);
            Ui.Text("Range", pan);
            Ui.Text("Label", Ui.Button("Buy", pan, null).gameObject, "Buy");
            Ui.Text("Label", Ui.Button("Pick", pan, null).gameObject, "Pick");
            return pan;
        }
    }
}
