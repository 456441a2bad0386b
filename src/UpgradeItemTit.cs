/*
 * Shows a popup that previews upgrading the selected item by one level and applies the upgrade
 * when the player confirms. Start takes over input by disabling every UICamera and raising the
 * popup's own camera above the rest. It then picks the icon sprite, plays the opening scale
 * animation and calls getData, which fills in the current and next-level stats and the cost, or
 * closes the popup. doBuy checks coins, writes the new level either to the pack or, through
 * saveheroItem, to the hero's saved equipment, charges the coins and closes.
 * Global.ItemSelectedBg.slot is read throughout, and ino, itlv and needMoney are set by getData
 * for doBuy to use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UpgradeItemTit : MonoBehaviour
{
    public GameObject pn;
    public UICamera uic;
    /// <summary>
    /// Every UICamera found in Start; Behitdone uses this list to give input back to one of them
    /// when the popup closes.
    /// </summary>
    private UICamera[] Array;
    private Camera uca;
    /// <summary>
    /// Highest camera depth seen in Start. It starts at the float default of 0, so the popup's
    /// depth is at least 1.
    /// </summary>
    private float max;

    public UILocalize itemName;
    public UISprite ICO;
    public UILabel money;
    public UILocalize upgradethis;
    public UILocalize cost;

    /// <summary>
    /// Set by the first successful purchase so further confirm clicks during the close animation
    /// charge nothing again.
    /// </summary>
    private bool isclicked;

    public GameObject ATKContent;
    public GameObject DEFContent;
    public UILabel ATKOrigin;
    public UILabel ATKUpgraded;
    public UILabel DEFOrigin;
    public UILabel DEFUpgraded;

    /// <summary>
    /// Coins for the next level, set by getData; it stays 0 if neither the attack nor the defense
    /// branch runs.
    /// </summary>
    private int needMoney;
    public bool isdo = true;

    /// <summary>
    /// Equipped-slot components looked up by GameObject name in Start; saveheroItem uses the one
    /// whose name matches originGamename.
    /// </summary>
    private ItemSlot WeaponSlot;
    private ItemSlot ClothSlot;
    private ItemSlot JewSlot;
    private ItemSlot ringLeftSlot;
    private ItemSlot ringRightSlot;

    public AudioClip ok;
    public AudioClip err;


    /// <summary>
    /// Sprite names in ICO's atlas, used to test whether a color-suffixed icon exists.
    /// </summary>
    BetterList<string> spritNames = new BetterList<string>();
    UIAtlas alts;
    /// <summary>
    /// Item number and current level captured in getData; doBuy writes level itlv + 1.
    /// </summary>
    int ino;
    int itlv;

    void Start()
    {

        isclicked = false;
                                                        
        // Disables every UICamera so only the popup receives input, and tracks the top depth so
        // the popup draws above everything; e.g. depths 0 and 3 give max 3 and a popup depth of 4.
        Array = (UICamera[])FindObjectsOfType(typeof(UICamera));
        foreach (UICamera u in Array)
        {
            if (u.camera.depth > max)
            {
                max = u.camera.depth;
            }
            u.enabled = false;
        }
        // uic is re-enabled after the loop because the loop may have disabled it along with the
        // others.
        uic.enabled = true;
        uca = uic.camera;
        uca.depth = max + 1;
        // A smaller orthographic size zooms in, so the panel appears larger on non-pad devices.
        if (!Global.isPad)
        {
            uca.orthographicSize = 0.7f;
        }

        WeaponSlot = GameObject.Find("WeaponSlot").GetComponent<ItemSlot>();
        ClothSlot = GameObject.Find("ClothSlot").GetComponent<ItemSlot>();
        JewSlot = GameObject.Find("JewSlot").GetComponent<ItemSlot>();
        ringLeftSlot = GameObject.Find("ringLeftSlot").GetComponent<ItemSlot>();
        ringRightSlot = GameObject.Find("ringRightSlot").GetComponent<ItemSlot>();

        alts = ICO.atlas;
        spritNames = alts.GetListOfSprites();
        // Uses the item name plus its color as the sprite name when the atlas has that sprite,
        // otherwise the plain item name.
        if (!spritNames.Contains(Global.ItemSelectedBg.slot.TItem.thisitem + Global.ItemSelectedBg.slot.TItem.itemColor))
        {
            ICO.spriteName = Global.ItemSelectedBg.slot.TItem.thisitem;
        }
        else
        {
            ICO.spriteName = Global.ItemSelectedBg.slot.TItem.thisitem + Global.ItemSelectedBg.slot.TItem.itemColor;
        }
        upgradethis.key = "upgradenow";
        cost.key = "Cost";


        // ScaleFrom starts the panel at almost zero scale and grows it to its set scale over 0.4
        // seconds.
        iTween.ScaleFrom(pn.gameObject, iTween.Hash("x", .00001, "y", 0.00001, "time", .4f, "EaseType", "easeInOutExpo"));

        // getData can call closeTit right away, so the popup may open and close at once.
        getData();

    }

    void getData()
    {
        // Only items below maxLv can be upgraded; at max level the popup closes.
        if (Global.ItemSelectedBg.slot.TItem.maxLv > Global.ItemSelectedBg.slot.itLv)
        {
            itlv = Global.ItemSelectedBg.slot.itLv;
            ino = Global.ItemSelectedBg.slot.TItem.INo;
            Item_cloth_upgrade dc = new Item_cloth_upgrade();
            // Stats for the current level; when Getdata reports failure nothing is shown, but the
            // Item_cloth check below still runs.
            if (dc.Getdata(ino, itlv)) 
            {
                // Attack is shown as a low-high range only when the low value is at least 1. A
                // second lookup at itlv + 1 gives the upgraded range and the cost, and if that
                // lookup fails the popup closes.
                if (dc.attackValueL >= 1)
                {
                    ATKContent.SetActive(true);
                    ATKOrigin.text = dc.attackValueL.ToString() + "-" + dc.attackValueH.ToString();
                    int nextitlv = itlv + 1;
                    Item_cloth_upgrade dcup = new Item_cloth_upgrade();
                    if (dcup.Getdata(ino, nextitlv))
                    {
                        ATKUpgraded.text = dcup.attackValueL.ToString() + "-" + dcup.attackValueH.ToString();
                        money.text = dcup.cost.ToString();
                        needMoney = dcup.cost;
                    }
                    else
                    {
                        closeTit();
                    }
                }
                else
                {
                    ATKContent.SetActive(false);
                }
                // Same pattern for defense. Both branches write money and needMoney from the
                // next-level row, so when both run the defense branch writes last.
                if (dc.defenseValue >= 1)
                {
                    DEFContent.SetActive(true);
                    DEFOrigin.text = dc.defenseValue.ToString();
                    int nextitlv = itlv + 1;
                    Item_cloth_upgrade dcup = new Item_cloth_upgrade();
                    if (dcup.Getdata(ino, nextitlv))
                    {
                        DEFUpgraded.text = dcup.defenseValue.ToString();
                        money.text = dcup.cost.ToString();
                        needMoney = dcup.cost;
                    }
                    else
                    {
                        closeTit();
                    }
                }
                else
                {
                    DEFContent.SetActive(false);
                }

                // Type filter applied after the stat checks. "weapon" skips the first test, but
                // the else-if is true for it, so defense is hidden. Any other type hides attack,
                // and the else-if is never reached.
                if (Global.ItemSelectedBg.slot.TItem.itemtype != "weapon")
                {
                    ATKContent.SetActive(false);
                }
                else if (Global.ItemSelectedBg.slot.TItem.itemtype != "cloth")
                {
                    DEFContent.SetActive(false);
                }
            }

            // The item number must also exist in the Item_cloth table; with no matching row the
            // popup closes.
            var Itemsin = new List<Item_cloth>(
                    Global.DBM.Table<Item_cloth>()
                    .Where(aaa => aaa.INo == ino));

            if (Itemsin.Count > 0)
            {
            }
            else
            {
                closeTit();
            }

        }
        else
        {
            closeTit();
        }

    }

    /// <summary>
    /// Confirm handler. It spends needMoney only when the player can afford it and no purchase has
    /// gone through yet.
    /// </summary>
    void doBuy()
    {
        if (!isclicked)
        {
            if (Global.Coins >= needMoney)
            {
                isclicked = true;

                // For a pack item the saved entry at the slot index becomes "ino,level"; e.g. ino
                // 12 at level 3 becomes "12,4". It is then saved with ES2 under the key
                // "Global.Items" using JiaMisettings.
                if (Global.ItemSelectedBg.slot.from == ItemSlotEnum.Pack)
                {
                    //upgrade in pack

                    Global.Items[Global.ItemSelectedBg.slot.slot] = ino.ToString() + "," + (itlv + 1).ToString();
                    ES2.Save(Global.Items, "Global.Items", Global.JiaMisettings);

                    // Updates the live pack slot: sets the level, calls setItem with its own
                    // TItem, then a press/release with tepslot cleared in between.
                    PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].itLv = itlv + 1;
                    PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].setItem(PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].TItem);
                    PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].OnPress(true);
                    PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].tepslot = null;
                    PackageStorage.mItems[Global.ItemSelectedBg.slot.slot].OnPress(false);
                }
                else if (Global.ItemSelectedBg.slot.from == ItemSlotEnum.Hero)
                {
                    //upgrade for hero
                    saveheroItem();
                }

                // Coins are deducted only after the new level has been saved.
                Global.COSTMONEY(needMoney);

                NGUITools.PlaySound(ok);
                // isclicked stays true, so clicks during the close animation do nothing.
                closeTit();
            }
            else
            {
                // Not enough coins: spawns the TitNOmoney prefab from Resources and plays the
                // error sound. isclicked stays false, so the player can retry.
                Instantiate(Resources.Load("UI/TitNOmoney"));
                NGUITools.PlaySound(err);
            }

        }

    }

    /// <summary>
    /// Chosen by originGamename. It raises the equipped slot's level, rebuilds the character's
    /// saved item dictionary through PlayerItem with the matching piece reloaded at the new level,
    /// and saves it under the key named after the field. Only Avery, Jessie and Aaron have saving
    /// branches; for any other character only the slot level and display change.
    /// </summary>
    void saveheroItem()
    {
        if (Global.ItemSelectedBg.originGamename == "WeaponSlot")
        {
            // The level is raised before Getdata so the saved dictionary holds the new level.
            WeaponSlot.itLv = WeaponSlot.itLv + 1;
            if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Avery)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Avery);
                hp.weapon.Getdata(WeaponSlot.TItem.INo, WeaponSlot.itLv);
                Global.Items_Avery = hp.toDic();
                ES2.Save(Global.Items_Avery, "Global.Items_Avery", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Jessie);
                hp.weapon.Getdata(WeaponSlot.TItem.INo, WeaponSlot.itLv);
                Global.Items_Jessie = hp.toDic();
                ES2.Save(Global.Items_Jessie, "Global.Items_Jessie", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Aaron);
                hp.weapon.Getdata(WeaponSlot.TItem.INo, WeaponSlot.itLv);
                Global.Items_Aaron = hp.toDic();
                ES2.Save(Global.Items_Aaron, "Global.Items_Aaron", Global.JiaMisettings);
            }
            // Refreshes the hero display, then does the same press/release cycle as the pack
            // branch.
            WeaponSlot._head.heroitemshow();
            WeaponSlot.OnPress(true);
            WeaponSlot.tepslot = null;
            WeaponSlot.OnPress(false);
            
        }
        else if (Global.ItemSelectedBg.originGamename == "ClothSlot")
        {
            // ClothSlot maps to the cloth piece of PlayerItem.
            ClothSlot.itLv = ClothSlot.itLv + 1;
            if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Avery)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Avery);
                hp.cloth.Getdata(ClothSlot.TItem.INo, ClothSlot.itLv);
                Global.Items_Avery = hp.toDic();
                ES2.Save(Global.Items_Avery, "Global.Items_Avery", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Jessie);
                hp.cloth.Getdata(ClothSlot.TItem.INo, ClothSlot.itLv);
                Global.Items_Jessie = hp.toDic();
                ES2.Save(Global.Items_Jessie, "Global.Items_Jessie", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Aaron);
                hp.cloth.Getdata(ClothSlot.TItem.INo, ClothSlot.itLv);
                Global.Items_Aaron = hp.toDic();
                ES2.Save(Global.Items_Aaron, "Global.Items_Aaron", Global.JiaMisettings);
            }
            ClothSlot._head.heroitemshow();
            ClothSlot.OnPress(true);
            ClothSlot.tepslot = null;
            ClothSlot.OnPress(false);

        }
        else if (Global.ItemSelectedBg.originGamename == "JewSlot")
        {
            // JewSlot maps to headItem.
            JewSlot.itLv = JewSlot.itLv + 1;
            if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Avery)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Avery);
                hp.headItem.Getdata(JewSlot.TItem.INo, JewSlot.itLv);
                Global.Items_Avery = hp.toDic();
                ES2.Save(Global.Items_Avery, "Global.Items_Avery", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Jessie);
                hp.headItem.Getdata(JewSlot.TItem.INo, JewSlot.itLv);
                Global.Items_Jessie = hp.toDic();
                ES2.Save(Global.Items_Jessie, "Global.Items_Jessie", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Aaron);
                hp.headItem.Getdata(JewSlot.TItem.INo, JewSlot.itLv);
                Global.Items_Aaron = hp.toDic();
                ES2.Save(Global.Items_Aaron, "Global.Items_Aaron", Global.JiaMisettings);
            }
            JewSlot._head.heroitemshow();
            JewSlot.OnPress(true);
            JewSlot.tepslot = null;
            JewSlot.OnPress(false);

        }
        else if (Global.ItemSelectedBg.originGamename == "ringLeftSlot")
        {

            // ringLeftSlot maps to JewelryL.
            ringLeftSlot.itLv = ringLeftSlot.itLv + 1;
            if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Avery)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Avery);
                hp.JewelryL.Getdata(ringLeftSlot.TItem.INo, ringLeftSlot.itLv);
                Global.Items_Avery = hp.toDic();
                ES2.Save(Global.Items_Avery, "Global.Items_Avery", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Jessie);
                hp.JewelryL.Getdata(ringLeftSlot.TItem.INo, ringLeftSlot.itLv);
                Global.Items_Jessie = hp.toDic();
                ES2.Save(Global.Items_Jessie, "Global.Items_Jessie", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Aaron);
                hp.JewelryL.Getdata(ringLeftSlot.TItem.INo, ringLeftSlot.itLv);
                Global.Items_Aaron = hp.toDic();
                ES2.Save(Global.Items_Aaron, "Global.Items_Aaron", Global.JiaMisettings);
            }
            ringLeftSlot._head.heroitemshow();
            ringLeftSlot.OnPress(true);
            ringLeftSlot.tepslot = null;
            ringLeftSlot.OnPress(false);

        }
        else if (Global.ItemSelectedBg.originGamename == "ringRightSlot")
        {
            // ringRightSlot maps to JewelryR.
            ringRightSlot.itLv = ringRightSlot.itLv + 1;
            if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Avery)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Avery);
                hp.JewelryR.Getdata(ringRightSlot.TItem.INo, ringRightSlot.itLv);
                Global.Items_Avery = hp.toDic();
                ES2.Save(Global.Items_Avery, "Global.Items_Avery", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Jessie);
                hp.JewelryR.Getdata(ringRightSlot.TItem.INo, ringRightSlot.itLv);
                Global.Items_Jessie = hp.toDic();
                ES2.Save(Global.Items_Jessie, "Global.Items_Jessie", Global.JiaMisettings);
            }
            else if (Global.ItemSelectedBg.slot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem hp = new PlayerItem(Global.Items_Aaron);
                hp.JewelryR.Getdata(ringRightSlot.TItem.INo, ringRightSlot.itLv);
                Global.Items_Aaron = hp.toDic();
                ES2.Save(Global.Items_Aaron, "Global.Items_Aaron", Global.JiaMisettings);
            }
            ringRightSlot._head.heroitemshow();
            ringRightSlot.OnPress(true);
            ringRightSlot.tepslot = null;
            ringRightSlot.OnPress(false);

        }
    }

    /// <summary>
    /// Shrinks the panel over 0.4 seconds; iTween then calls Behitdone on this GameObject.
    /// </summary>
    void closeTit()
    {
        //closing tit

        iTween.ScaleTo(pn.gameObject, iTween.Hash("x", 0.00001, "y", 0.00001, "time", .4, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", gameObject));

    }

    /// <summary>
    /// Runs when the close animation finishes. Sets this camera's depth to -1, then enables the
    /// remaining camera with the highest depth so input goes back to the screen underneath. Cameras
    /// destroyed in the meantime are skipped. maxi starts below any depth, so a camera is
    /// re-enabled whatever the depths are.
    /// </summary>
    void Behitdone()
    {
        uic.camera.depth = -1;

        float maxi = float.NegativeInfinity;
        UICamera uaa = null;
        foreach (UICamera u in Array)
        {
            if (u != null)
            {
                // Skips any camera on the popup's own GameObject by comparing instance IDs.
                if (u.gameObject.GetInstanceID() != gameObject.GetInstanceID())
                {
                    if (maxi < u.camera.depth)
                    {
                        maxi = u.camera.depth;
                        uaa = u;
                    }
                }
            }
        }
        if (uaa != null)
        {
            uaa.enabled = true;
        }
        // The short delay lets the rest of this frame finish before the popup is destroyed.
        Destroy(gameObject, 0.1f);
    }

}
