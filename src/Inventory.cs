/*
 * Runs the shop and loadout screen for guns and armour. Start reads both catalogues from XML files
 * under Application.dataPath, builds a fixed pool of 30 item panels and, in a match, re-equips the
 * last or saved picks. The SetTiers overloads and SetArmor fill that pool for one category and
 * tier. They wire each panel's Buy and Pick buttons to BuyWeapon and PickWeapon with the item's
 * catalogue index. Those two change the per-category status lists in InGameData (0 not bought, 1
 * bought, 2 equipped) and then redraw the list through SetTiers(int).
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Needs a CustomHUD on the same GameObject when inGame is set and an AIGameManager when AIInven is
/// set. It also needs a scene object named TierSelection that carries a Dropdown. The ownership
/// data it edits is reached through InGameData's static members, so those changes outlast this
/// component.
/// </summary>
public class Inventory : MonoBehaviour {

    /// <summary>
    /// curT and curW hold the category and index last passed to PickWeapon for a gun. They are
    /// static, so they outlive this component, and Start feeds them back into PickWeapon. Both
    /// start at 0, a category no branch handles, so while curT is still 0 Start takes the gun
    /// saved as equipped (status 2) instead.
    /// </summary>
    public static int curT;
    public static int curW;

    /// <summary>
    /// arT and armorID do the same for armour. PickWeapon only ever sets arT to 5, so until an armour
    /// is picked, Start's second restore call matches nothing.
    /// </summary>
    public static int arT;
    public static int armorID;

    /// <summary>
    /// inGame and AIInven select where PickWeapon puts the equipped sprites: CustomHUD or
    /// AIGameManager, both on this same GameObject. Both also stop UnlockTier from touching the
    /// main menu.
    /// </summary>
    public bool inGame;
    public bool AIInven;
    /// <summary>
    /// Prefab cloned 30 times by SetPanels. Its clones must have children named Name, Coin (with a
    /// Price child), Image, Dmg, Bullet, Range, Buy and Pick, because the list builders look each
    /// one up by name with FindChild.
    /// </summary>
    public GameObject ItemPan;
    /// <summary>
    /// Activated by BuyWeapon whenever the coins are below the price of the item being bought.
    /// </summary>
    public GameObject casherror;
    /// <summary>
    /// Turned on for the armour list (Type 5) and off for the gun lists by the SetTiers overloads
    /// and SetArmor.
    /// </summary>
    public GameObject ArmorText;
    /// <summary>
    /// Shown by SetTiers() and hidden by SetArmor(); the other SetTiers overloads leave their
    /// active state as it is.
    /// </summary>
    public GameObject[] WeaponObject;
    /// <summary>
    /// Parent of every pooled panel. Each layout loop sets its height to 50 plus 100 for each
    /// listed panel, with an x of 0 in sizeDelta.
    /// </summary>
    public RectTransform ScrollPan;
    /// <summary>
    /// Catalogue entry of the equipped gun, assigned by PickWeapon only when the chosen gun was
    /// bought. Being static, one value is shared by every Inventory and survives this component.
    /// </summary>
    public static GunClass gun;
    /// <summary>
    /// Catalogue entry of the equipped armour, assigned by PickWeapon only when the chosen armour
    /// was bought; static like gun.
    /// </summary>
    public static ArmorClass armor;

    /// <summary>
    /// Assigned by Start, replacing any collection an earlier instance loaded. Every list builder,
    /// BuyWeapon and PickWeapon index into it, so none of them can run before the first Start.
    /// </summary>
    public static GunCollection GunCol;
    /// <summary>
    /// Loaded right after GunCol in Start and used the same way for Type 5.
    /// </summary>
    public static ArmorCollection ArmCol;
    /// <summary>
    /// Indexed by catalogue position: PistolImgs[i] is both the panel image of GunCol.Pistols[i]
    /// and the sprite PickWeapon puts on the HUD. It needs at least as many sprites as there are
    /// pistols.
    /// </summary>
    public Sprite[] PistolImgs;
    /// <summary>
    /// ShotImgs[i] belongs to GunCol.ShotGuns[i]; same length rule as PistolImgs.
    /// </summary>
    public Sprite[] ShotImgs;
    /// <summary>
    /// MachineImgs[i] belongs to GunCol.MachineGuns[i]; same length rule.
    /// </summary>
    public Sprite[] MachineImgs;
    /// <summary>
    /// LaserImgs[i] belongs to GunCol.LaserGuns[i]; same length rule.
    /// </summary>
    public Sprite[] LaserImgs;
    /// <summary>
    /// ArmorImgs[i] is the panel image of ArmCol.Armors[i] and, in a match, the armour sprite on
    /// CustomHUD or AIGameManager.
    /// </summary>
    public Sprite[] ArmorImgs;
    /// <summary>
    /// Raw tier from the dropdown, where 0 stands for the character's own tier. SetTiers(int)
    /// filters by it, SetTiers() and SetArmor reset it to 0, and UnlockTier raises CTierNo to it
    /// after a purchase.
    /// </summary>
    public int Tier;
    /// <summary>
    /// Rewritten every frame by Update from InGameData.coins.
    /// </summary>
    public Text textCash;
    /// <summary>
    /// Rewritten every frame by Update from InGameData.CTierNo.
    /// </summary>
    public Text TierText;

    /// <summary>
    /// Set to TitleSpr[0] over gun lists and TitleSpr[1] over the armour list.
    /// </summary>
    public Image TitleImg;
    /// <summary>
    /// Needs at least two sprites: index 0 for guns, index 1 for armour.
    /// </summary>
    public Sprite[] TitleSpr;
    /// <summary>
    /// Plays the "weapon" sound on every gun pick and the "armor" sound on every armour pick,
    /// including the restore picks from Start when they name a category.
    /// </summary>
    public AudioManager am;

    /// <summary>
    /// Pool of 30 panels made once by SetPanels. The builders use PanList[i] for catalogue entry i,
    /// so a category can show at most 30 items and a given item always reuses the same panel.
    /// </summary>
    public List<GameObject> PanList = new List<GameObject>();
    /// <summary>
    /// Panels shown by the last build, in catalogue order. Each build hides these before clearing
    /// the list, so panels from the previous category or tier do not stay on screen.
    /// </summary>
    public List<GameObject> CurList = new List<GameObject>();
    /// <summary>
    /// Prices of the listed items, filled and cleared together with CurList so that PriceList[k]
    /// belongs to CurList[k].
    /// </summary>
    public List<int> PriceList = new List<int>();
    /// <summary>
    /// Buy button of each listed panel, in CurList order, added whether or not the button is
    /// active.
    /// </summary>
    public List<Button> BuyBut = new List<Button>();
    /// <summary>
    /// Pick button of each listed panel, in CurList order, added whether or not the button is
    /// active.
    /// </summary>
    public List<Button> PickBut = new List<Button>();

    /// <summary>
    /// The Buy and Pick listeners read this field when a button is clicked, not when they are
    /// added. It must therefore still match the list on screen at click time.
    /// </summary>
    public int Type = 1; // 1-Pistol 2-Shotgun 3-Machine 4-Laser 5-Armor

    // Use this for initialization
    void Start () {
        // Order matters. The catalogues must be loaded before SetPanels and before the restore
        // picks. SetPanels must run before any list is built, since PickWeapon ends by rebuilding
        // the list through SetTiers(int), which writes into PanList.
        Debug.Log("HS:sa");
        // Read from a file path under Application.dataPath rather than through Resources.Load, so
        // guns.xml must exist at that path at run time.
        GunCol = GunCollection.Load(Application.dataPath + @"/Resources/guns.xml");
        Debug.Log("HS:ss");


        for (var i = 0; i < GunCol.Pistols.Length; i++)
        {
            Debug.Log("name " + GunCol.Pistols[i].Name + " damage " + GunCol.Pistols[i].Damage);
        }
        for (var i = 0; i < GunCol.ShotGuns.Length; i++)
        {
        }
        for (var i = 0; i < GunCol.MachineGuns.Length; i++)
        {
        }
        for (var i = 0; i < GunCol.LaserGuns.Length; i++)
        {
        }

        // The armour catalogue loads the same way from armors.xml next to guns.xml.
        ArmCol = ArmorCollection.Load(Application.dataPath + @"/Resources/armors.xml");

        for (var i = 0; i < ArmCol.Armors.Length; i++)
        {
            Debug.Log("name " + ArmCol.Armors[i].Name + " armor " + ArmCol.Armors[i].Armor);
        }
        // SetPanels appends to PanList, so the pool is built once per component, here.
        SetPanels();

        // Nothing picked since the start: restore the gun saved as equipped (status 2).
        List<int>[] saved = { InGameData.PStatus, InGameData.SStatus, InGameData.MStatus, InGameData.LStatus };
        // The curT == 0 test in the loop condition stops at the first category holding a 2.
        // Example: with no pistol equipped and shotgun index 3 equipped, t = 1 sets curT = 2 and
        // curW = 3, and the loop ends there. If an earlier pick already set curT, the loop body
        // never runs.
        for (int t = 0; curT == 0 && t < saved.Length; t++)
        {
            if (saved[t].Contains(2))
            {
                curT = t + 1;
                // IndexOf returns the first 2, so if a list held more than one equipped entry the
                // lowest index would be used.
                curW = saved[t].IndexOf(2);
            }
        }

        // The re-equip picks run only in the match modes, where they put the sprites on the HUD. A
        // status-2 entry is picked again without trouble, because PickWeapon's clear step turns
        // its 2 into 1 before the status check. With curT still 0 the call matches no category but
        // still rebuilds an empty list through SetTiers(0).
        if (inGame)
        {
            PickWeapon(curT,curW);
            // Runs second, so its SetTiers call decides the final Type and list. On a first run,
            // arT and armorID are 0 and this builds an empty list with Type 0.
            PickWeapon(arT,armorID);
        }
        // Same restore for the bot mode, where PickWeapon writes the sprites to AIGameManager
        // instead of CustomHUD.
        if(AIInven)
        {
            PickWeapon(curT, curW);
            PickWeapon(arT, armorID);
        }

        // Found by name after the restore picks, which go through SetTiers(int) and never read
        // TierDrop. SetTiers(Dropdown), SetTiers() and SetArmor do use it, so they depend on Start
        // having run.
        TierDrop = GameObject.Find("TierSelection").GetComponent<Dropdown>();
        
    }

    /// <summary>
    /// Clones ItemPan 30 times into a hidden pool under ScrollPan. Panels are never destroyed or
    /// made again; the list builders only refill and show or hide them.
    /// </summary>
    void SetPanels()
    {
        // 30 is the cap on items per category, because PanList[i] is indexed by catalogue
        // position.
        for(int i =0 ; i < 30 ; i++)
        {
            // The spawn position does not matter: the layout loop sets each listed panel's
            // anchoredPosition.
            GameObject temp = Instantiate(ItemPan, new Vector2(0,0), Quaternion.identity) as GameObject;
            // Stays hidden until a list build selects it.
            temp.SetActive(false);
            // SetParent keeps world position, rotation and scale by default. Each builder
            // therefore resets localScale before showing a panel.
            temp.transform.SetParent(ScrollPan.transform);
            PanList.Add(temp);

        }
    }

	// Update is called once per frame
	void Update () {
        // Refreshed every frame, so coin and tier changes from BuyWeapon or UnlockTier show
        // without an explicit redraw.
        TierText.text = "Character Tier: " + InGameData.CTierNo;
        textCash.text = (InGameData.coins).ToString();
	}
    /// <summary>
    /// Changes Type without rebuilding the list. The Buy and Pick listeners read Type when clicked,
    /// so a rebuild must follow before those buttons are used, or they act on the same index in
    /// another category.
    /// </summary>
    public void GunType(int a)
    {
        Type = a;
    }

    /// <summary>
    /// Assigned in Start from the TierSelection object; any value set on it before that is
    /// replaced.
    /// </summary>
    public Dropdown TierDrop;

    /// <summary>
    /// Rebuilds the list for the current Type at the tier chosen in d. It sets title and ArmorText,
    /// stores d.value in Tier for UnlockTier and mirrors it into TierDrop. It then hides and clears
    /// the previous list, fills panels for the matching items and stacks them in the scroll area.
    /// It never changes Type.
    /// </summary>
    public void SetTiers(Dropdown d)
    {
        TitleImg.sprite = TitleSpr[0];
        Debug.Log("type: " + Type);
        // The title and ArmorText follow the Type already set, not the dropdown.
        if (Type == 5)
        {
            TitleImg.sprite = TitleSpr[1];
            ArmorText.SetActive(true);
        }
        else
        {
            ArmorText.SetActive(false);
        }
        // tierFilter is a working copy. The tier-0 substitution below changes only tierFilter, so Tier keeps
        // the raw dropdown value. While "0" is selected, UnlockTier sees Tier 0 and never raises
        // the character tier.
        int tierFilter = d.value;
        Tier = d.value;
        // Keeps TierDrop showing the same choice when d is a different dropdown.
        TierDrop.value = d.value;
        Debug.Log("Tier" + InGameData.CTierNo);
        // Hide before clearing: the pool is reused, so panels from the previous build would
        // otherwise stay visible at their old positions.
        for(int i =0; i < CurList.Count; i++)
        {
            Debug.Log("sds");
            CurList[i].SetActive(false);
        }
        // The four lists are cleared together so they stay index-aligned with CurList.
        CurList.Clear();
        BuyBut.Clear();
        PickBut.Clear();
        PriceList.Clear();
        // At most one category is built, because Type holds one value: the chain covers 1 to 4 and
        // the separate Type 5 block covers armour. Any other Type lists nothing and leaves a
        // scroll height of 50.
        if (Type == 1)
        {

            // The whole pistol catalogue is scanned. Index i selects both the pooled panel and the
            // sprite, so PanList and PistolImgs must each cover every pistol.
            for (int i = 0; i < GunCol.Pistols.Length; i++)
            {
                // Dropdown value 0 stands for the character's own tier, so tierFilter takes CTierNo. The
                // test sits inside the loop but changes tierFilter at most once. If CTierNo is also 0,
                // tierFilter stays 0 and every pistol is listed. Example: dropdown 0 with CTierNo 2
                // lists only tier-2 pistols, while dropdown 3 lists tier-3 pistols whatever
                // CTierNo is.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }

                // Show-all path, reached only when both the dropdown and CTierNo are 0.
                if(tierFilter == 0)
                {
                    // For guns, the panel's Dmg, Bullet and Range children hold damage, bullet
                    // count and range, and Coin/Price holds the price.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                    // Appended in catalogue order, which becomes the display order from top to
                    // bottom.
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.Pistols[i].Price);
                    // Each iteration declares its own id, so each listener keeps its own index. A
                    // for loop has a single i, and listeners capturing i would all see its final
                    // value.
                    int id = i;
                    Debug.Log("sta " + id + "  " + InGameData.PStatus[id]);
                    // The panel is reused, so this drops the listener added by the previous build;
                    // without it one click would call BuyWeapon once per earlier build. Listeners
                    // set in the Inspector are not removed.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    // id is fixed now, while Type is read when the button is clicked.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // Status 0 means not bought: only Buy is offered.
                    if (InGameData.PStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else if (InGameData.PStatus[id] == 2)
                    {
                        // Status 2 is the equipped pistol: both buttons are hidden, so it can be
                        // neither bought nor picked from the list.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Status 1, and any value other than 0 and 2, offers Pick only.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        Debug.Log("status pick" + id);
                    }

                    // Runs after the status branches so it can override them. An item above the
                    // character's tier loses Pick, while Buy keeps its state, so such items can
                    // still be bought. Example: CTierNo 1 and a bought tier-2 pistol show neither
                    // button.
                    if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    // Undoes any scale the panel took on when SetParent kept its world scale in
                    // SetPanels.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    // Added even when inactive, so BuyBut[k] and PickBut[k] always belong to
                    // CurList[k].
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    // Filtered path: only pistols whose Tier equals tierFilter are listed, and the
                    // panels of the others stay hidden. Example: with tierFilter 2 over pistol
                    // tiers 1, 2, 2, 3, indices 1 and 2 are listed, in panels 1 and 2.
                    if (GunCol.Pistols[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                        // Only matching pistols enter CurList, so the layout loop positions just
                        // these.
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.Pistols[i].Price);
                        Debug.Log("id pis" + i);
                        // Per-iteration copy for the listeners, as in the show-all path.
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // The same three-way status choice as the show-all path, read from PStatus
                        // at the pistol's index.
                        if (InGameData.PStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.PStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        // The tier override also applies in the filtered path. It hides Pick only
                        // when the dropdown picked a tier above CTierNo, because a tier that came
                        // from CTierNo can never exceed it.
                        if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        // Kept aligned with CurList like the show-all path.
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }else if(Type == 2)
        {

            // The shotgun list follows the pistol flow, but statuses come from SStatus and sprites
            // from ShotImgs, both indexed by the shotgun's catalogue position.
            for (int i = 0; i < GunCol.ShotGuns.Length; i++)
            {
                // tierFilter still holds d.value here, since only one category loop runs per call.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Show-all for shotguns only when both the dropdown and CTierNo are 0.
                if (tierFilter == 0)
                {
                    // Shotgun stats go into the same named children as pistol stats.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                    // ShotImgs needs an entry for every shotgun index.
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                    // Display order is catalogue order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.ShotGuns[i].Price);
                    // Per-iteration copy so each shotgun listener gets its own index.
                    int id = i;
                    // Old listeners on this reused panel are removed before the new ones are
                    // added.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // SStatus needs an entry for every shotgun index; 0 offers Buy.
                    if (InGameData.SStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.SStatus[id] == 2)
                    {

                        // Status 2, the equipped shotgun, hides both buttons.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Bought shotguns offer Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    // A shotgun above the character's tier cannot be picked even when bought, but
                    // it can still be bought.
                    if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    // Resets the scale before the panel is shown.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    // Index-aligned with CurList and PriceList.
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    // Tier match for shotguns: with tierFilter 3 only tier-3 shotguns are listed.
                    if (GunCol.ShotGuns[i].Tier == tierFilter)
                    {
                        // Filled only for matching shotguns; panels of the others are left hidden.
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.ShotGuns[i].Price);
                        // Per-iteration copy for this shotgun's listeners.
                        int id = i;
                        // Replacing rather than adding keeps one Buy call per click.
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for a shotgun listed at a specific tier, from SStatus.
                        if (InGameData.SStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.SStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        // Pick stays hidden for a chosen tier above CTierNo.
                        if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }else if(Type == 3)
        {

            // Machine guns follow the same flow, with statuses in MStatus and sprites in
            // MachineImgs.
            for (int i = 0; i < GunCol.MachineGuns.Length; i++)
            {
                // The CTierNo substitution applies once on the first machine gun.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Everything is listed only while both the dropdown and CTierNo are 0.
                if (tierFilter == 0)
                {
                    // Stats and price of machine gun i go into panel i.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                    // Listed in catalogue order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.MachineGuns[i].Price);
                    // Per-iteration copy for the machine-gun listeners.
                    int id = i;
                    // Clears this panel's earlier Buy listener first.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // MStatus must have an entry for every machine gun index; 0 offers Buy.
                    if (InGameData.MStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.MStatus[id] == 2)
                    {
                        // The equipped machine gun shows no buttons.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // A bought machine gun offers Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    // The tier check overrides Pick for machine guns above the character's tier.
                    if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    // Scale reset as for the other categories.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    // Only machine guns of the chosen tier are listed.
                    if (GunCol.MachineGuns[i].Tier == tierFilter)
                    {
                        // Panel i is filled only on a tier match.
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                        // Matching machine guns enter CurList in catalogue order.
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.MachineGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered machine gun, from MStatus.
                        if (InGameData.MStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.MStatus[id] == 2)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        // Same Pick override for the filtered machine gun.
                        if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        } else if(Type == 4)
        {

            // Laser guns follow the same flow, with statuses in LStatus and sprites in LaserImgs.
            for (int i = 0; i < GunCol.LaserGuns.Length; i++)
            {
                // The first laser replaces a 0 filter with CTierNo.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Everything is listed only while both the dropdown and CTierNo are 0.
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                    // LaserImgs needs an entry for every laser index.
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                    // Catalogue order is display order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.LaserGuns[i].Price);
                    // Per-iteration copy for the laser listeners.
                    int id = i;
                    // Drop the listeners from this panel's previous build before adding new ones.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // LStatus must cover every laser index; 0 offers Buy.
                    if (InGameData.LStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.LStatus[id] == 2)
                    {

                        // The equipped laser shows neither button.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // A bought laser offers Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    // Lasers above the character's tier lose Pick but keep Buy.
                    if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    // Scale reset before the panel is shown.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    // Only lasers whose Tier equals tierFilter are listed.
                    if (GunCol.LaserGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                        // Sprite for the filtered laser, by catalogue index.
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                        // Matching lasers enter CurList in catalogue order.
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.LaserGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered laser, from LStatus.
                        if (InGameData.LStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.LStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        // Pick override for a chosen tier above CTierNo.
                        if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }

        // A separate if rather than part of the chain; since Type holds one value, the gun and
        // armour lists are never both built.
        if(Type == 5)
        {
            // The armour catalogue is scanned with the same panel-per-index rule, so ArmorImgs and
            // PanList must cover every armour entry.
            for(int i = 0; i < ArmCol.Armors.Length; i++)
            {
                // Dropdown 0 means the character's tier for armour as well.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Show-all armour path, only while both the dropdown and CTierNo are 0.
                if(tierFilter == 0)
                {
                    Debug.Log("i " + i);
                    // Armour reuses the gun panel's named children for different stats.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                    // Dmg shows the armour value and Bullet shows health.
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                    // Range is blanked because a reused panel may still hold a gun's range text
                    // from an earlier build.
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                    // Armour enters CurList in catalogue order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(ArmCol.Armors[i].Price);
                    // Per-iteration copy for the armour listeners.
                    int id = i;
                    // The listeners pass Type, which is 5 while the armour list is up, so
                    // BuyWeapon and PickWeapon take their armour branches.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // AStatus must have an entry for every armour index; 0 offers Buy.
                    if (InGameData.AStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.AStatus[id] == 2)
                    {

                        // The equipped armour shows neither button.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Bought armour offers Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }
                    // Armour above the character's tier cannot be picked but can still be bought.
                    if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    // Scale reset before showing the panel.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    // Only armour whose Tier equals tierFilter is listed.
                    if(ArmCol.Armors[i].Tier == tierFilter)
                    {
                        // Filled only on a tier match.
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                        // Armour value and health in the Dmg and Bullet slots, as in the show-all
                        // path.
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                        // Blanks any leftover gun range on this reused panel.
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                        // Matching armour enters CurList in catalogue order.
                        CurList.Add(PanList[i]);
                        PriceList.Add(ArmCol.Armors[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered armour, from AStatus.
                        if (InGameData.AStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.AStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        // Pick override for filtered armour above CTierNo.
                        if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }

        // Stacks the listed panels from the top: panel k goes to y = -50 - 100k, and the content
        // height ends at 50 + 100n. Example: 3 panels sit at -50, -150 and -250 with a height of
        // 350.
        float height = 50;
        float y = -50;
        ScrollPan.sizeDelta = new Vector2(0, height);
        // CurList order, which is catalogue order, sets the vertical order.
        for(int i = 0; i < CurList.Count; i++)
        {
            // The x stays 0; only the vertical offset changes per panel.
            CurList[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
            // 100 units of spacing per panel, matched by the height step below.
            y -= 100;
            height += 100;
            // Also set before the loop, so an empty list gets the height of no panels.
            ScrollPan.sizeDelta = new Vector2(0, height);
            // Shown last, after its position and the content height are set.
            CurList[i].SetActive(true);
        }

    }




    /// <summary>
    /// Resets the screen to the gun view. It shows the gun title, hides ArmorText, puts the
    /// dropdown and Tier back to 0, sets Type to 1 and shows the WeaponObject items. It then builds
    /// the pistol list for the character's tier, or every pistol while CTierNo is 0.
    /// </summary>
    public void SetTiers()
    {
        TitleImg.sprite = TitleSpr[0];
        // Gun view, so the armour note is hidden.
        ArmorText.SetActive(false);
        // tierFilter starting at 0 means the list shows the character's tier, or everything while
        // CTierNo is 0.
        int tierFilter = 0;
        // With Tier at 0, a purchase made from this view cannot raise CTierNo, since UnlockTier
        // needs CTierNo < Tier.
        Tier = 0;
        TierDrop.value = 0;
        // Set before the build so the listeners added below read 1 when clicked.
        Type = 1;

        // WeaponObject are shown here and hidden again by SetArmor.
        for( int j = 0; j < WeaponObject.Length; j++)
        {
            WeaponObject[j].SetActive(true);
        }

        // Hide the previous list, which may be armour or another gun category.
        for (int i = 0; i < CurList.Count; i++)
        {
            CurList[i].SetActive(false);
        }
        // Lists cleared together to stay aligned with CurList.
        CurList.Clear();
        BuyBut.Clear();
        PickBut.Clear();
        PriceList.Clear();
        // Type was set to 1 above, so this method builds the pistol list.
        if (Type == 1)
        {

            // Panel i and PistolImgs[i] serve pistol i.
            for (int i = 0; i < GunCol.Pistols.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }

                // Every pistol is listed only while CTierNo is 0.
                if (tierFilter == 0)
                {
                    // Pistol stats into the panel's named children.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                    // Catalogue order is display order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.Pistols[i].Price);
                    // Per-iteration copy so each listener keeps its own pistol index.
                    int id = i;
                    Debug.Log("sta " + id + "  " + InGameData.PStatus[id]);
                    // Replace the listeners this reused panel got in an earlier build.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // 0 offers Buy, 2 hides both buttons, anything else offers Pick.
                    if (InGameData.PStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else if (InGameData.PStatus[id] == 2)
                    {
                        // The equipped pistol shows neither button.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // A bought pistol offers Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        Debug.Log("status pick" + id);
                    }

                    // Pick is removed for pistols above the character's tier; Buy is left as
                    // chosen above.
                    if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    // Scale reset before the panel is shown.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    // Index-aligned with CurList.
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    // With CTierNo above 0, only pistols of exactly that tier are listed. Example:
                    // CTierNo 2 lists tier-2 pistols and hides tiers 1 and 3.
                    if (GunCol.Pistols[i].Tier == tierFilter)
                    {
                        // Filled only for pistols at the character's tier.
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                        // Matching pistols enter CurList in catalogue order.
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.Pistols[i].Price);
                        // Per-iteration copy for this pistol's listeners.
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the pistol at the character's tier.
                        if (InGameData.PStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.PStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        // Listed pistols match CTierNo exactly here, so their Pick is never hidden
                        // by this check.
                        if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }
        else if (Type == 2)
        {

            for (int i = 0; i < GunCol.ShotGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.ShotGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.SStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.SStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    if (GunCol.ShotGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.ShotGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.SStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.SStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }
        else if (Type == 3)
        {

            for (int i = 0; i < GunCol.MachineGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.MachineGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.MStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.MStatus[id] == 2)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    if (GunCol.MachineGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.MachineGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.MStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.MStatus[id] == 2)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }
        else if (Type == 4)
        {

            for (int i = 0; i < GunCol.LaserGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.LaserGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.LStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.LStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    if (GunCol.LaserGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.LaserGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.LStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.LStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }

        if (Type == 5)
        {
            for (int i = 0; i < ArmCol.Armors.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    Debug.Log("i " + i);
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                    CurList.Add(PanList[i]);
                    PriceList.Add(ArmCol.Armors[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.AStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.AStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }
                    if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    if (ArmCol.Armors[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                        CurList.Add(PanList[i]);
                        PriceList.Add(ArmCol.Armors[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.AStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.AStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }

        // Same stacking as in the other builders: 50 + 100 per panel.
        float height = 50;
        float y = -50;
        // Sets the empty-list height before any panel is placed.
        ScrollPan.sizeDelta = new Vector2(0, height);
        // Places and shows each pistol panel in CurList order.
        for (int i = 0; i < CurList.Count; i++)
        {
            CurList[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
            y -= 100;
            height += 100;
            ScrollPan.sizeDelta = new Vector2(0, height);
            // Shown only after it is positioned.
            CurList[i].SetActive(true);
        }

    }


    /// <summary>
    /// Mirror of SetTiers() for the armour view. It shows the armour title and ArmorText, puts the
    /// dropdown and Tier at 0, sets Type to 5 and hides WeaponObject. It then builds the armour
    /// list for the character's tier, or all armour while CTierNo is 0.
    /// </summary>
    public void SetArmor()
    {
        TitleImg.sprite = TitleSpr[1];
        // The armour note is visible only in this view and in armour builds from the other
        // overloads.
        ArmorText.SetActive(true);
        int tierFilter = 0;
        // Resets the dropdown to "character tier" for the armour view.
        TierDrop.value = 0;
        // Tier 0 keeps UnlockTier from raising CTierNo on purchases made from this view.
        Tier = 0;
        // Set before the build so the armour listeners read 5 when clicked.
        Type = 5;

        // Hides the WeaponObject items that SetTiers() shows.
        for (int j = 0; j < WeaponObject.Length; j++)
        {
            WeaponObject[j].SetActive(false);
        }

        Debug.Log("P : "+GunCol.Pistols.Length + "S : " + GunCol.ShotGuns.Length 
            + "M : " + GunCol.MachineGuns.Length+ "L : " + GunCol.LaserGuns.Length);
        // Hide the gun panels that were up before switching to armour.
        for (int i = 0; i < CurList.Count; i++)
        {
            CurList[i].SetActive(false);
        }
        // Cleared together to stay aligned.
        CurList.Clear();
        BuyBut.Clear();
        PickBut.Clear();
        PriceList.Clear();
        if (Type == 1)
        {

            for (int i = 0; i < GunCol.Pistols.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }

                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.Pistols[i].Price);
                    int id = i;
                    Debug.Log("sta " + id + "  " + InGameData.PStatus[id]);
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.PStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else if (InGameData.PStatus[id] == 2)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        Debug.Log("status pick" + id);
                    }

                    if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    if (GunCol.Pistols[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.Pistols[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.PStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.PStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }
        else if (Type == 2)
        {

            for (int i = 0; i < GunCol.ShotGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.ShotGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.SStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.SStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    if (GunCol.ShotGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.ShotGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.SStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.SStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }
        else if (Type == 3)
        {

            for (int i = 0; i < GunCol.MachineGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.MachineGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.MStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.MStatus[id] == 2)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    if (GunCol.MachineGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.MachineGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.MStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.MStatus[id] == 2)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }
        else if (Type == 4)
        {

            for (int i = 0; i < GunCol.LaserGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.LaserGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    if (InGameData.LStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.LStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    if (GunCol.LaserGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.LaserGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        if (InGameData.LStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.LStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }

        // Type is 5 here, so this is the list SetArmor builds.
        if (Type == 5)
        {
            // Armour i uses panel i and ArmorImgs[i].
            for (int i = 0; i < ArmCol.Armors.Length; i++)
            {
                // Dropdown was reset to 0, so the filter becomes CTierNo on the first entry.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // All armour is listed only while CTierNo is 0.
                if (tierFilter == 0)
                {
                    Debug.Log("i " + i);
                    // Armour stats go into the gun panel's slots.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                    // Armour value in Dmg, health in Bullet.
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                    // Clears leftover gun range text from this reused panel.
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                    // Catalogue order is display order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(ArmCol.Armors[i].Price);
                    // Per-iteration copy for this armour's listeners.
                    int id = i;
                    // Old listeners on the reused panel are removed first.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // AStatus must cover every armour index; 0 offers Buy.
                    if (InGameData.AStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.AStatus[id] == 2)
                    {

                        // The equipped armour shows no buttons.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Bought armour offers Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }
                    // Armour above the character's tier loses Pick only.
                    if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    // Scale reset before the panel is shown.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    // With CTierNo above 0, only armour of exactly that tier is listed.
                    if (ArmCol.Armors[i].Tier == tierFilter)
                    {
                        // Filled only for armour at the character's tier.
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                        // Armour value and health, as in the show-all path.
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                        // Matching armour enters CurList in catalogue order.
                        CurList.Add(PanList[i]);
                        PriceList.Add(ArmCol.Armors[i].Price);
                        // Per-iteration copy for the listeners.
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for armour at the character's tier.
                        if (InGameData.AStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.AStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        // Listed armour matches CTierNo here, so this check leaves Pick alone.
                        if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }

        // Stacks the armour panels: panel k at y = -50 - 100k, height 50 + 100n.
        float height = 50;
        float y = -50;
        // Height for an empty armour list before any panel is placed.
        ScrollPan.sizeDelta = new Vector2(0, height);
        // Positions and shows each listed armour panel.
        for (int i = 0; i < CurList.Count; i++)
        {
            CurList[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
            y -= 100;
            height += 100;
            ScrollPan.sizeDelta = new Vector2(0, height);
            CurList[i].SetActive(true);
        }

    }

    /// <summary>
    /// Rebuild used after every Buy and Pick: switches to category type but keeps the current Tier,
    /// so the list stays on the same dropdown choice. It does not touch TierDrop or WeaponObject,
    /// which is why Start can reach it, through PickWeapon, before TierDrop is found.
    /// </summary>
    public void SetTiers(int type)
    {

        // Gun title by default, swapped below for armour.
        TitleImg.sprite = TitleSpr[0];
        ArmorText.SetActive(false);
        // Title follows the type argument, which also becomes Type below.
        if (type == 5)
        {
            TitleImg.sprite = TitleSpr[1];
            ArmorText.SetActive(true);
        }
        // Tier, not the dropdown, is the source here. After a purchase that raised CTierNo, the
        // tier checks below use the new value, so Pick can appear on items it hid before.
        int tierFilter = Tier;
        // The listeners added below read this when clicked, so they act on the category just
        // built.
        Type = type;
        Debug.Log(GunCol.Pistols.Length);
        // Hide whatever list was up, even from another category.
        for (int i = 0; i < CurList.Count; i++)
        {
            CurList[i].SetActive(false);
        }
        // Cleared together to stay aligned with CurList.
        CurList.Clear();
        BuyBut.Clear();
        PickBut.Clear();
        PriceList.Clear();
        // A type outside 1 to 5 builds nothing; Start relies on this when curT or arT is still 0.
        if (Type == 1)
        {

            // Pistol loop. When Tier is non-zero, tierFilter already holds it and the CTierNo
            // substitution is skipped.
            for (int i = 0; i < GunCol.Pistols.Length; i++)
            {
                if(tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }

                // Show-all pistols only when both Tier and CTierNo are 0.
                if (tierFilter == 0)
                {
                    // Pistol stats into panel i.
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                    // Catalogue order is display order.
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.Pistols[i].Price);
                    // Per-iteration copy for the pistol listeners.
                    int id = i;
                    Debug.Log("sta " + id + "  " + InGameData.PStatus[id]);
                    // Replace the listeners from this panel's previous build.
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // The status just written by BuyWeapon or PickWeapon shows up here: a new
                    // purchase turns Buy into Pick, and a new pick hides both buttons.
                    if (InGameData.PStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else if (InGameData.PStatus[id] == 2)
                    {
                        // The pistol just equipped lands here and shows no buttons.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Pistols bought, including one unequipped by the last pick, offer Pick.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        Debug.Log("status pick" + id);
                    }

                    // CTierNo may just have been raised by UnlockTier, which can clear this
                    // override for some pistols.
                    if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    // Scale reset before the panel is shown.
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    // Index-aligned with CurList.
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    // Only pistols of the filter tier, which is Tier or, when Tier is 0, CTierNo.
                    if (GunCol.Pistols[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.Pistols[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.Pistols[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = PistolImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.Pistols[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.Pistols[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.Pistols[i].Range;
                        // Matching pistols enter CurList in catalogue order.
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.Pistols[i].Price);
                        // Per-iteration copy for this pistol's listeners.
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered pistol after the change.
                        if (InGameData.PStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.PStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        // Pick override when Tier is above CTierNo.
                        if (GunCol.Pistols[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }
        else if (Type == 2)
        {

            // Shotgun redraw after a shotgun buy or pick, reading SStatus and ShotImgs.
            for (int i = 0; i < GunCol.ShotGuns.Length; i++)
            {
                // Only applies while the filter is still 0.
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Everything is listed only when both Tier and CTierNo are 0.
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                    // ShotImgs by catalogue index.
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.ShotGuns[i].Price);
                    // Per-iteration copy for the shotgun listeners.
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // Reflects the SStatus change just made.
                    if (InGameData.SStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.SStatus[id] == 2)
                    {

                        // The shotgun just equipped shows no buttons.
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    // Uses the current CTierNo, possibly just raised by UnlockTier.
                    if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    // Only shotguns of the filter tier are listed.
                    if (GunCol.ShotGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.ShotGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.ShotGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ShotImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.ShotGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.ShotGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.ShotGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.ShotGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered shotgun.
                        if (InGameData.SStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.SStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        // Pick override for the filtered shotgun.
                        if (GunCol.ShotGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }
        else if (Type == 3)
        {

            // Machine-gun redraw, reading MStatus and MachineImgs.
            for (int i = 0; i < GunCol.MachineGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Show-all only while both Tier and CTierNo are 0.
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                    // MachineImgs by catalogue index.
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.MachineGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // Reflects the MStatus change just made.
                    if (InGameData.MStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.MStatus[id] == 2)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    // Pick override uses the possibly raised CTierNo.
                    if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }

                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    // Only machine guns of the filter tier are listed.
                    if (GunCol.MachineGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.MachineGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.MachineGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = MachineImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.MachineGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.MachineGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.MachineGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.MachineGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered machine gun.
                        if (InGameData.MStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.MStatus[id] == 2)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        // Pick override for the filtered machine gun.
                        if (GunCol.MachineGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }
        else if (Type == 4)
        {

            // Laser redraw, reading LStatus and LaserImgs.
            for (int i = 0; i < GunCol.LaserGuns.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // Show-all only while both Tier and CTierNo are 0.
                if (tierFilter == 0)
                {
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                    // LaserImgs by catalogue index.
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                    CurList.Add(PanList[i]);
                    PriceList.Add(GunCol.LaserGuns[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // Reflects the LStatus change just made.
                    if (InGameData.LStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.LStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }

                    // Pick override uses the possibly raised CTierNo.
                    if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {

                    // Only lasers of the filter tier are listed.
                    if (GunCol.LaserGuns[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = GunCol.LaserGuns[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (GunCol.LaserGuns[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = LaserImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Damge: " + GunCol.LaserGuns[i].Damage;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Bullets: " + GunCol.LaserGuns[i].Bullets;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "Range: " + GunCol.LaserGuns[i].Range;
                        CurList.Add(PanList[i]);
                        PriceList.Add(GunCol.LaserGuns[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered laser.
                        if (InGameData.LStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.LStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }

                        // Pick override for the filtered laser.
                        if (GunCol.LaserGuns[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }

            }
        }

        // Armour redraw after an armour buy or pick; Start also lands here when arT is 5.
        if (Type == 5)
        {
            // Armour i uses panel i and ArmorImgs[i].
            for (int i = 0; i < ArmCol.Armors.Length; i++)
            {
                if (tierFilter == 0)
                {
                    tierFilter = InGameData.CTierNo;
                }
                // All armour is listed only when both Tier and CTierNo are 0.
                if (tierFilter == 0)
                {
                    Debug.Log("i " + i);
                    PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                    PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                    PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                    // Armour value and health in the gun slots.
                    PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                    PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                    // Blanks any gun range left on the reused panel.
                    PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                    CurList.Add(PanList[i]);
                    PriceList.Add(ArmCol.Armors[i].Price);
                    int id = i;
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                    PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                    // Reflects the AStatus change just made; the new pick hides both buttons.
                    if (InGameData.AStatus[id] == 0)
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                    }
                    else if (InGameData.AStatus[id] == 2)
                    {

                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    else
                    {
                        PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                    }
                    // Pick override uses the possibly raised CTierNo.
                    if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                    {
                        PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                    }
                    PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                    BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                    PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                }
                else
                {
                    // Only armour of the filter tier is listed.
                    if (ArmCol.Armors[i].Tier == tierFilter)
                    {
                        PanList[i].transform.FindChild("Name").GetComponent<Text>().text = ArmCol.Armors[i].Name;
                        PanList[i].transform.FindChild("Coin").FindChild("Price").GetComponent<Text>().text = (ArmCol.Armors[i].Price).ToString();
                        PanList[i].transform.FindChild("Image").GetComponent<Image>().sprite = ArmorImgs[i];
                        PanList[i].transform.FindChild("Dmg").GetComponent<Text>().text = "Armor: " + ArmCol.Armors[i].Armor;
                        PanList[i].transform.FindChild("Bullet").GetComponent<Text>().text = "Health: " + ArmCol.Armors[i].Health;
                        PanList[i].transform.FindChild("Range").GetComponent<Text>().text = "";
                        CurList.Add(PanList[i]);
                        PriceList.Add(ArmCol.Armors[i].Price);
                        int id = i;
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Buy").GetComponent<Button>().onClick.AddListener(() => { BuyWeapon(Type, id); });
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.RemoveAllListeners();
                        PanList[i].transform.FindChild("Pick").GetComponent<Button>().onClick.AddListener(() => { PickWeapon(Type, id); });
                        // Status choice for the filtered armour.
                        if (InGameData.AStatus[id] == 0)
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(true);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);

                        }
                        else if (InGameData.AStatus[id] == 2)
                        {

                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        else
                        {
                            PanList[i].transform.FindChild("Buy").gameObject.SetActive(false);
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(true);
                        }
                        // Pick override for the filtered armour.
                        if (ArmCol.Armors[i].Tier > InGameData.CTierNo)
                        {
                            PanList[i].transform.FindChild("Pick").gameObject.SetActive(false);
                        }
                        PanList[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                        BuyBut.Add(PanList[i].transform.FindChild("Buy").GetComponent<Button>());
                        PickBut.Add(PanList[i].transform.FindChild("Pick").GetComponent<Button>());
                    }
                }
            }
        }

        // Stacks the redrawn panels: panel k at y = -50 - 100k, height 50 + 100n.
        float height = 50;
        float y = -50;
        ScrollPan.sizeDelta = new Vector2(0, height);
        // Positions and shows each listed panel in CurList order.
        for (int i = 0; i < CurList.Count; i++)
        {
            CurList[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
            y -= 100;
            height += 100;
            ScrollPan.sizeDelta = new Vector2(0, height);
            // Shown after its position is set.
            CurList[i].SetActive(true);
        }

    }

    /// <summary>
    /// Called after each successful purchase. When the dropdown tier is above the character's tier,
    /// it raises both maxCTierNo and CTierNo to it. Example: CTierNo 1 and Tier 3 give 3 for both,
    /// while Tier 0 or 1 changes nothing.
    /// </summary>
    void UnlockTier()
    {

        // Strictly greater: buying at the character's own tier leaves it as is.
        if (InGameData.CTierNo < Tier)
        {
            // Set before CTierNo, to the same value.
            InGameData.maxCTierNo = Tier;
            Debug.Log("ctier" + InGameData.CTierNo + " " + Tier);
            // The raised CTierNo is shown by Update's label and used by the next redraw's Pick
            // checks.
            InGameData.CTierNo = Tier;
            // Main-menu labels are only refreshed outside a match, online (inGame) or against bots
            // (AIInven). This needs a scene object named "MainMenu" with a MainMenu component whose
            // TierLockText holds at least CTierNo entries.
            if (!inGame && !AIInven)
            {
                // Rewrites labels 0 to CTierNo - 1. Example: CTierNo 3 gives "Unlocked Tier 1" to
                // "Unlocked Tier 3".
                for (int i = 0; i < InGameData.CTierNo; i++)
                {
                    // Looked up by name on every iteration.
                    GameObject.Find("MainMenu").GetComponent<MainMenu>().TierLockText[i].text = "Unlocked Tier " + (i + 1);
                }
            }
        }
    }

    /// <summary>
    /// Buys entry id of category Type. If the coins cover the price it marks the entry 1, takes the
    /// coins and runs UnlockTier; otherwise it shows casherror. Either way it then calls
    /// AppControl.UpdateInfo and redraws through SetTiers(Type). The Type parameter hides the field
    /// and carries the value the listener read at click time.
    /// </summary>
    void BuyWeapon(int Type,int id)
    {

        Debug.Log("type" + Type  +" Id" + id +" c" + InGameData.coins);
        // Type picks which catalogue, status list and price apply; id indexes all three.
        if (Type == 1)
        {
            // The purchase needs at least as many coins as the price. With 99 coins, a 100-coin
            // item shows casherror instead of being bought.
            if (InGameData.coins >= GunCol.Pistols[id].Price)
            {
                // The Buy button exists only for status 0, so from the list this turns 0 into 1
                // and the redraw shows Pick instead.
                InGameData.PStatus[id] = 1;
                // The >= check lets coins reach exactly 0 but not below. Example: 150 coins and a
                // 150-coin pistol leave 0.
                InGameData.coins -= GunCol.Pistols[id].Price;
                Debug.Log("Bought");
                // Runs only on success, after the coins are taken, and may raise CTierNo to the
                // dropdown tier.
                UnlockTier();
              
            }else
            {
                // Nothing else changes on failure; the redraw below still runs.
                casherror.SetActive(true);
            }
        }else if(Type == 2)
        {
            // The shotgun price comes from the catalogue, not from PriceList.
            if (InGameData.coins >= GunCol.ShotGuns[id].Price)
            {
                // Marks the shotgun bought; the redraw turns its Buy into Pick.
                InGameData.SStatus[id] = 1;
                InGameData.coins -= GunCol.ShotGuns[id].Price;
                Debug.Log("Bought");
                // A shotgun bought at a higher dropdown tier can raise the character tier.
                UnlockTier();
              
            }
            else
            {
                // Coins short for the shotgun: the error panel is shown.
                casherror.SetActive(true);
            }
        }
        else if (Type == 3)
        {
            // Same affordability rule for machine guns.
            if (InGameData.coins >= GunCol.MachineGuns[id].Price)
            {
                // Marks the machine gun bought in MStatus.
                InGameData.MStatus[id] = 1;
                InGameData.coins -= GunCol.MachineGuns[id].Price;
                Debug.Log("Bought");
                UnlockTier();

            }
            else
            {
                // Coins short for the machine gun.
                casherror.SetActive(true);
            }
        }
        else if (Type == 4)
        {
            // Same affordability rule for lasers.
            if (InGameData.coins >= GunCol.LaserGuns[id].Price)
            {
                // Marks the laser bought in LStatus.
                InGameData.LStatus[id] = 1;
                InGameData.coins -= GunCol.LaserGuns[id].Price;
                Debug.Log("Bought");
                UnlockTier();

            }
            else
            {
                // Coins short for the laser.
                casherror.SetActive(true);
            }
        }
        else if(Type == 5)
        {
            // Armour uses the same rule with ArmCol prices.
            if (InGameData.coins >= ArmCol.Armors[id].Price)
            {
                // Marks the armour bought in AStatus.
                InGameData.AStatus[id] = 1;
                InGameData.coins -= ArmCol.Armors[id].Price;
                Debug.Log("Bought");
                // Buying armour can raise the character tier too.
                UnlockTier();

            }
            else
            {
                // Coins short for the armour.
                casherror.SetActive(true);
            }
        }
        // Runs after success and failure alike, and also for a Type that matches no branch.
        AppControl.UpdateInfo();
        // The redraw keeps the tier choice, since SetTiers(int) reads Tier, and picks up any
        // CTierNo change from UnlockTier.
        SetTiers(Type);

    }
    /// <summary>
    /// Unequips every gun: each status 2 in the four gun lists becomes 1, and 0 and 1 stay as they
    /// are. Armour is left alone; PickWeapon clears AStatus with its own loop.
    /// </summary>
    void ClearWeapon()
    {
        // Walks the whole pistol list, so an equipped pistol is cleared even when a gun of another
        // category is being picked.
        for (int i = 0; i < InGameData.PStatus.Count; i++)
        {
            // Only 2 is changed, so bought and unbought entries keep their state.
            if (InGameData.PStatus[i] == 2)
            {
                InGameData.PStatus[i] = 1;

            }
        }
        // Shotguns are cleared the same way.
        for (int i = 0; i < InGameData.SStatus.Count; i++)
        {
            if (InGameData.SStatus[i] == 2)
            {
                InGameData.SStatus[i] = 1;
            }
        }
        // Machine guns are cleared the same way.
        for (int i = 0; i < InGameData.MStatus.Count; i++)
        {
            if (InGameData.MStatus[i] == 2)
            {
                InGameData.MStatus[i] = 1;
            }
        }
        // Lasers are cleared the same way, so after this no gun list holds a 2.
        for (int i = 0; i < InGameData.LStatus.Count; i++)
        {
            if (InGameData.LStatus[i] == 2)
            {
                InGameData.LStatus[i] = 1;
            }
        }
    }
    /// <summary>
    /// Equips entry id of category Type. For guns it first runs ClearWeapon, so at most one gun
    /// across all four lists holds a 2 afterwards. The entry becomes 2 only if it is then 1, which
    /// also covers re-picking the equipped item, because the clear turns its 2 into 1 first. It
    /// records the pick in the static fields, plays a sound and redraws.
    /// </summary>
    public void PickWeapon(int Type,int id)
    {
        Debug.Log("type" + Type + " Id" + id + InGameData.PStatus.Count);

        // A category outside 1 to 5 matches no branch but still reaches the redraw and UpdateInfo
        // at the end.
        if(Type == 1)
        {
            // Clears before the check, so the status test below sees 1 for the pistol that was
            // equipped.
            ClearWeapon();
            // After the clear, 1 means bought or equipped until now.
            if (InGameData.PStatus[id] == 1)
            {
                // Marks this pistol equipped; the redraw hides its buttons.
                InGameData.PStatus[id] = 2;
                // The catalogue entry for the equipped pistol, indexed like PStatus.
                gun = GunCol.Pistols[id];
                // The HUD sprite is set only in a match. inGame requires a CustomHUD on this
                // GameObject, because GetComponent is used directly.
                if (inGame)
                {
                    // PistolImgs[id] is the same sprite the list panel shows.
                    this.GetComponent<CustomHUD>().GunImg.sprite = PistolImgs[id];
                }
                // Bot mode writes to AIGameManager on this GameObject instead.
                if (AIInven)
                {
                    // GunI takes the pistol sprite in bot mode.
                    this.GetComponent<AIGameManager>().GunI.sprite = PistolImgs[id];
                }
                Debug.Log("picked");
            }
            // These three run outside the status check, for every pistol pick.
            am.PlayUIEffect("weapon");
            // Recorded so Start's restore can pick the same pistol again on the next run of this
            // component.
            curT = Type;
            curW = id;

        }else if(Type == 2)
        {
            // Clearing all four gun lists first means a shotgun pick unequips any pistol, machine
            // gun or laser.
            ClearWeapon();
            // After the clear, 1 means bought or previously equipped.
            if (InGameData.SStatus[id] == 1)
            {
                InGameData.SStatus[id] = 2;
                // The equipped shotgun's catalogue entry.
                gun = GunCol.ShotGuns[id];
                if (inGame)
                {
                    // CustomHUD gets the shotgun sprite in a match.
                    this.GetComponent<CustomHUD>().GunImg.sprite = ShotImgs[id];
                }
                if(AIInven)
                {
                    // AIGameManager gets the shotgun sprite in bot mode.
                    this.GetComponent<AIGameManager>().GunI.sprite = ShotImgs[id];
                }
            }
            // Sound and record run for every shotgun pick.
            am.PlayUIEffect("weapon");
            curT = Type;
            curW = id;

        }
        else if (Type == 3)
        {
            // The clear makes this machine gun the only candidate for status 2.
            ClearWeapon();
            if (InGameData.MStatus[id] == 1)
            {
                InGameData.MStatus[id] = 2;
                // The equipped machine gun's catalogue entry.
                gun = GunCol.MachineGuns[id];
                if (inGame)
                {
                    this.GetComponent<CustomHUD>().GunImg.sprite = MachineImgs[id];
                }
                if (AIInven)
                {
                    // Bot-mode sprite for the machine gun.
                    this.GetComponent<AIGameManager>().GunI.sprite = MachineImgs[id];
                }
            }
            // Sound and record run for every machine-gun pick.
            am.PlayUIEffect("weapon");
            curT = Type;
            curW = id;

        }
        else if (Type == 4)
        {
            // The clear makes this laser the only candidate for status 2.
            ClearWeapon();
            if (InGameData.LStatus[id] == 1)
            {
                InGameData.LStatus[id] = 2;
                // The equipped laser's catalogue entry.
                gun = GunCol.LaserGuns[id];
                if (inGame)
                {
                    this.GetComponent<CustomHUD>().GunImg.sprite = LaserImgs[id];
                }
                if (AIInven)
                {
                    // Bot-mode sprite for the laser.
                    this.GetComponent<AIGameManager>().GunI.sprite = LaserImgs[id];
                }
            }
            // Sound and record run for every laser pick.
            am.PlayUIEffect("weapon");
            curT = Type;
            curW = id;

        }
        else if(Type == 5)
        {
            // Reads AStatus[id] for the log, so id must be a valid armour index here.
            Debug.Log("type" + Type + " Id" + id +" "+ InGameData.AStatus[id]);
            // Armour is cleared here instead of in ClearWeapon, which covers only guns; picking
            // armour therefore leaves the equipped gun alone, and picking a gun leaves the armour
            // alone.
            for (int i = 0; i < InGameData.AStatus.Count; i++)
            {
                // Only 2 is reset, so at most one armour is equipped afterwards.
                if (InGameData.AStatus[i] == 2)
                {
                    InGameData.AStatus[i] = 1;

                }
            }
            // 1 after the clear covers bought armour and the armour equipped until now.
            if (InGameData.AStatus[id] == 1)
            {
                InGameData.AStatus[id] = 2;
                // The equipped armour's catalogue entry.
                armor = ArmCol.Armors[id];
                Debug.Log("pickeeed");
                // CustomHUD's ArmImg gets the armour sprite in a match.
                if (inGame)
                {
                    // Needs a CustomHUD on this GameObject when inGame is set.
                    this.GetComponent<CustomHUD>().ArmImg.sprite = ArmorImgs[id];
                }
                if (AIInven)
                {
                    // ArmI takes the armour sprite in bot mode.
                    this.GetComponent<AIGameManager>().ArmI.sprite = ArmorImgs[id];
                }
            }

            // The armour sound plays for every armour pick.
            am.PlayUIEffect("armor");
            arT = Type;
            armorID = id;
        }
        // The redraw hides the new equipped entry's buttons and sets Type to this category. It
        // also brings back Pick on the entry that was unequipped, if that entry is in the same
        // category.
        SetTiers(Type);
        // Runs after the redraw, for every call including one with an unmatched category.
        AppControl.UpdateInfo();

    }
}
