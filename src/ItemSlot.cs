/*
 * Drives one inventory cell that can be a package cell, a hero equipment cell or a store cell, and
 * lets the player drag its icon onto another cell to move, swap, equip or unequip gear. Pressing
 * starts the drag, Update moves the icon with the pointer and records the cell under it in
 * tepslot, and releasing reads tepslot to pick one of four moves from the two cells' from values.
 * Every move writes the cells' item and level back into the shared Global.Items array or one
 * character's equipment dictionary and saves it with ES2. The field tepslot is the only link
 * between Update and the release branch of OnPress.
 */
using UnityEngine;
using System;
using SimpleSQL;

public class ItemSlot : MonoBehaviour
{
	
	public Camera uiCamera;
	/// <summary>
	/// Index of this cell in Global.Items; for package cells it is also the index used in
	/// PackageStorage.mItems and in the page sum toset/15+1.
	/// </summary>
	public int slot;
	public UISprite icon;
	public UIWidget background;
	/// <summary>
	/// Item shown in this cell; an item whose thisitem equals Item_Enmum.None counts as an empty
	/// cell everywhere in this class.
	/// </summary>
	public Item_cloth TItem = new Item_cloth();
    public AudioClip grabSound;
    public AudioClip placeSound;
    public AudioClip errorSound;
    static Item_cloth mDraggedItem;
    /// <summary>
    /// Used only by Replace, for the package-to-package swap.
    /// </summary>
    public PackageStorage storage;
    public UIButton uibtn;
    /// <summary>
    /// Which area this cell belongs to (Pack, Hero or Store); the release branch compares it with
    /// the target cell's value to choose the move.
    /// </summary>
    public ItemSlotEnum from;
    /// <summary>
    /// Upgrade level that goes with TItem; it is stored next to the item number as "INo,itLv" and
    /// is reset to 0 when a store item is pressed or a cell is emptied.
    /// </summary>
    public int itLv;
    /// <summary>
    /// True from a press on a non-store cell with an enabled button until release; while true,
    /// Update drags the icon and tracks the target cell.
    /// </summary>
    bool ispressed;
    /// <summary>
    /// Red-marked package items are refused when dropped on a hero cell, and turenColor tints the
    /// icon red from this flag.
    /// </summary>
    public bool isred;
    /// <summary>
    /// Chooses which of Global.Items_Avery, Items_Jessie or Items_Aaron a hero cell reads and
    /// writes.
    /// </summary>
    public CharecterEnum charcter;
    public PackageContent _PackageContent;
    public Head _head;

    UIAtlas alts;
    /// <summary>
    /// Sprite names in the icon's atlas, used by setItem to check whether a colour variant of an
    /// item sprite exists.
    /// </summary>
    BetterList<string> spritNames = new BetterList<string>();
	/// <summary>
	/// Needs icon already assigned and a scene object named "UICamera" with a Camera, because both
	/// are dereferenced here without a null check.
	/// </summary>
	void Awake() 
	{
        TItem = new Item_cloth();
        uibtn = GetComponent<UIButton>();
        uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        _PackageContent = (PackageContent)FindObjectOfType(typeof(PackageContent));
        _head = (Head)FindObjectOfType(typeof(Head));

        alts = icon.atlas;
        spritNames = alts.GetListOfSprites();

	}
    //显示详细信息
	public void OnPress (bool press)
	{
        // All five hero-slot highlight backgrounds are cleared on both press and release, so at
        // most the one matching the pressed item is switched on again below.
        _PackageContent.heroclothbg.SetActive(false);
        _PackageContent.heroweaponbg.SetActive(false);
        _PackageContent.heroheadbg.SetActive(false);
        _PackageContent.herojewlbg.SetActive(false);
        _PackageContent.herojewrbg.SetActive(false);
        if (press)
		{
            // Global.ItemSelectedBg.show receives this cell on every press, whether or not the
            // cell holds an item.
            Global.ItemSelectedBg.show(this);
            if (uibtn.isenb)
            {

                // Store cells never set ispressed, so they cannot be dragged; pressing them only
                // shows details at level 0.
                if (from != ItemSlotEnum.Store)
                {
                    ispressed = true;
                }
                if (from == ItemSlotEnum.Store)
                {
                    itLv = 0;
                    NGUITools.PlaySound(placeSound);
                }
                // Getdata is called with the item number and this cell's level; the detail panel
                // is shown only when it returns true.
                Item_cloth_upgrade _upgrade = new Item_cloth_upgrade();
                if (_upgrade.Getdata(TItem.INo, itLv))
                {
                    
                    // Set to true when the item's maxLv is above the current level, i.e. while the
                    // item can still be raised; e.g. maxLv 5 and itLv 3 give true, itLv 5 gives
                    // false.
                    Boolean ismaxlv = false;
                    if (TItem.maxLv > itLv)
                    {
                        ismaxlv = true;
                    }                  
                    Global.TextContent.show(from.ToString(), TItem.itemtype.ToString(), TItem.thisitem.ToString()
                    , TItem.itemColor, TItem.txt, _upgrade.attackValueL, _upgrade.defenseValue, _upgrade.speedValue
                    , _upgrade.HPValue, _upgrade.attackDistance, _upgrade.attackSpeed, _upgrade.critical
                    , _upgrade.attackValueH, _upgrade.cost, ismaxlv, itLv, TItem.INo, TItem.whocancarry
                    , _upgrade.PhysicalResist, _upgrade.MagicResist);                   
                }
                // Moving the icon under the UI camera's transform lets Update place it anywhere on
                // screen; the release path moves it back under this cell. The active toggle right
                // after re-runs its OnDisable and OnEnable.
                icon.transform.parent = uiCamera.transform;
                icon.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                //英雄装备
                if (Global.EquipmentShopStatus == EquipmentAndShopStaus.Equipment)
                {
                    //衣服
                    if (TItem.itemtype == ItemType_Enmum.cloth.ToString())
                    {
                        // In equipment mode the hero slot that can take this item type is
                        // highlighted: cloth, weapon, head, JewL and JewR each turn on their own
                        // background.
                        _PackageContent.heroclothbg.SetActive(true);
                    }
                    //武器
                    else if (TItem.itemtype == ItemType_Enmum.weapon.ToString())
                    {
                        _PackageContent.heroweaponbg.SetActive(true);
                    }
                    //头
                    else if (TItem.itemtype == ItemType_Enmum.head.ToString())
                    {
                        _PackageContent.heroheadbg.SetActive(true);
                    }
                    //戒子L
                    else if (TItem.itemtype == ItemType_Enmum.JewL.ToString())
                    {
                        _PackageContent.herojewlbg.SetActive(true);
                    }
                    //戒子R
                    else if (TItem.itemtype == ItemType_Enmum.JewR.ToString())
                    {
                        _PackageContent.herojewrbg.SetActive(true);
                    }
                }
                
            }
            else
            {
                // A press on a cell whose button is not enabled hides the detail panel and does
                // not start a drag.
                Global.TextContent.show(false);
                ispressed = false;
            }
            
			
		}
		else
        {
            // Store cells skip every move on release and only get their icon reset in the else
            // branch below.
            if (from != ItemSlotEnum.Store)
            {
                // tepslot is whatever Update last found under the pointer; it is null when the
                // last raycast hit nothing, and then no move happens.
                if (tepslot != null)
                {
                    //装备交换 包裹1-包裹2
                    if (tepslot.from == ItemSlotEnum.Pack && from == ItemSlotEnum.Pack )
                    {
                        // Package-to-package swap: Replace swaps the two cells' red flags and
                        // returns the item from storage.Replace, which is put into the target
                        // cell; the levels are swapped next.
                        tepslot.setItem(Replace(tepslot));
                        // The level swap uses a temporary; e.g. target level 2 and this level 4
                        // end as target 4 and this 2.
                        int t = tepslot.itLv;
                        tepslot.itLv = itLv;
                        itLv = t;
                        if (tepslot.TItem.thisitem != Item_Enmum.None.ToString())
                        {
                            // Each cell is saved as "INo,itLv" text, or as an empty string when
                            // its item is None, so both cells' records match what they now show.
                            Global.Items[tepslot.slot] = tepslot.TItem.INo + "," + tepslot.itLv;
                        }
                        else
                        {
                            Global.Items[tepslot.slot] = string.Empty;
                        }                       
                        if (TItem.thisitem != Item_Enmum.None.ToString())
                        {
                            Global.Items[slot] = TItem.INo + "," + itLv;
                        }
                        else
                        {
                            Global.Items[slot] = string.Empty;
                        }

                        
                            // Global.Items is written to storage under the key "Global.Items" with
                            // Global.JiaMisettings after both entries are updated.
                            ES2.Save(Global.Items,"Global.Items"
                                ,Global.JiaMisettings);
                         
                        
                        // The selection marker follows the item to the target cell, and the
                        // target's ispressed and this cell's tepslot are cleared.
                        Global.ItemSelectedBg.show(tepslot);
                        tepslot.ispressed = false;
                        tepslot = null;
                        Global.ItemBorderBG.transform.position = new Vector3(111100, 0, 0);
                    }
                    //英雄装备给包裹
                    else if (tepslot.from == ItemSlotEnum.Pack && from == ItemSlotEnum.Hero)
                    {
                        // Hero-to-package: the item goes to the first free package cell found
                        // below, which can differ from the cell it was dropped on; toset stays -1
                        // when none is free.
                        int toset = -1;
                        
                        #region
                        int numbeg = 0;
                        int numend = 0;
                        // numend is the first index past the unlocked cells, 15 per unlocked page;
                        // if ItemsUnLock is not 1, 2 or 3 it stays 0 and no free cell is found.
                        if (Global.ItemsUnLock == 1)
                        {
                            numend = 15;
                        }
                        else if (Global.ItemsUnLock == 2)
                        {
                            numend = 30;
                        }
                        else if (Global.ItemsUnLock == 3)
                        {
                            numend = 45;
                        }

                        // numbeg is the first index of the page now on screen, 15 per page; e.g.
                        // page 2 starts at 15.
                        if (_PackageContent.NowPackage == 1)
                        {
                            numbeg = 0;
                        }
                        else if (_PackageContent.NowPackage == 2)
                        {
                            numbeg = 15;
                        }
                        else if (_PackageContent.NowPackage == 3)
                        {
                            numbeg = 30;
                        }

                        // A cell is free when its button is not enabled. The visible page is
                        // searched first; e.g. with ItemsUnLock 2 and page 2 shown, indices 15 to
                        // 29 are checked.
                        for (int i = numbeg; i < numend; i++)
                        {
                            btntep = PackageStorage.mItems[i].GetComponent<UIButton>();
                            if (btntep.isenb == false)
                            {
                                toset = i;
                                break;
                            }
                        }

                        // If the visible page is full, every unlocked cell from index 0 is
                        // searched; e.g. with ItemsUnLock 2 this checks 0 to 29 after 15 to 29
                        // failed.
                        if (toset == -1)
                        {
                            for (int i = 0; i < numend; i++)
                            {
                                btntep = PackageStorage.mItems[i].GetComponent<UIButton>();
                                if (btntep.isenb == false)
                                {
                                    toset = i;
                                    break;
                                }
                            }

                        }
                        #endregion
                        //包裹里有空格
                        if (toset != -1)
                        {
                            // The hero item and its level go into the free package cell; this hero
                            // cell is then emptied and its level reset.
                            PackageStorage.mItems[toset].setItem(TItem);
                            PackageStorage.mItems[toset].itLv = itLv;

                            // setItem with an empty item already disables the button; the hero
                            // cell's placeholder sprite is then picked from its object name below.
                            setItem(new Item_cloth());
                            itLv = 0;
                            uibtn.isenb = false;

                            // The hero cell's object name chooses the PlayerItem field to reset;
                            // the matching character dictionary is rebuilt with a new
                            // Item_cloth_upgrade in that field and saved under its own key.
                            if (gameObject.name == "WeaponSlot")
                            {
                                icon.spriteName = "WeaponNone";
                                //写入装备
                                if (charcter == CharecterEnum.Avery)
                                {
                                    // The dictionary is read into a PlayerItem, one field is
                                    // replaced, and toDic turns it back into the dictionary that
                                    // is stored and saved.
                                    Global.Items_Avery = (new PlayerItem(Global.Items_Avery) { weapon = new Item_cloth_upgrade() }).toDic();

                                    
                                        ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                                            , Global.JiaMisettings);
                                    
                                    
                                }
                                else if (charcter == CharecterEnum.Jessie)
                                {
                                    Global.Items_Jessie = (new PlayerItem(Global.Items_Jessie) { weapon = new Item_cloth_upgrade() }).toDic();

                                    
                                    
                                        ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                                             , Global.JiaMisettings);
                                    
                                }
                                else if (charcter == CharecterEnum.Aaron)
                                {
                                    Global.Items_Aaron = (new PlayerItem(Global.Items_Aaron) { weapon = new Item_cloth_upgrade() }).toDic();

                                   
                                        ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                                             , Global.JiaMisettings);


                                }
                            }
                            else if (gameObject.name == "ClothSlot")
                            {
                                icon.spriteName = "ClothNone";
                                //写入装备
                                if (charcter == CharecterEnum.Avery)
                                {
                                    Global.Items_Avery = (new PlayerItem(Global.Items_Avery) { cloth = new Item_cloth_upgrade() }).toDic();

                                    
                                        ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                                            , Global.JiaMisettings);
                                }
                                else if (charcter == CharecterEnum.Jessie)
                                {
                                    Global.Items_Jessie = (new PlayerItem(Global.Items_Jessie) { cloth = new Item_cloth_upgrade() }).toDic();


                                        ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                                             , Global.JiaMisettings);
                                   
                                }
                                else if (charcter == CharecterEnum.Aaron)
                                {
                                    Global.Items_Aaron = (new PlayerItem(Global.Items_Aaron) { cloth = new Item_cloth_upgrade() }).toDic();

                                   
                                        ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                                          , Global.JiaMisettings);
                                   
                                    
                                }
                            }
                            else if (gameObject.name == "JewSlot")
                            {
                                // The cell named "JewSlot" holds the head item: it gets the
                                // "HeadNone" sprite and its headItem field is reset.
                                icon.spriteName = "HeadNone";
                                //写入装备
                                if (charcter == CharecterEnum.Avery)
                                {
                                    Global.Items_Avery = (new PlayerItem(Global.Items_Avery) { headItem = new Item_cloth_upgrade() }).toDic();

                                    
                                        ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                                            , Global.JiaMisettings);
                                }
                                else if (charcter == CharecterEnum.Jessie)
                                {
                                    Global.Items_Jessie = (new PlayerItem(Global.Items_Jessie) { headItem = new Item_cloth_upgrade() }).toDic();


                                        ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                                            , Global.JiaMisettings);
                                   
                                }
                                else if (charcter == CharecterEnum.Aaron)
                                {
                                    Global.Items_Aaron = (new PlayerItem(Global.Items_Aaron) { headItem = new Item_cloth_upgrade() }).toDic();

                                   
                                        ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                                          , Global.JiaMisettings);
                                    
                                }
                            }
                            else if (gameObject.name == "ringLeftSlot")
                            {
                                icon.spriteName = "RingNone";
                                //写入装备
                                if (charcter == CharecterEnum.Avery)
                                {
                                    Global.Items_Avery = (new PlayerItem(Global.Items_Avery) { JewelryL = new Item_cloth_upgrade() }).toDic();

                                    
                                        ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                                             , Global.JiaMisettings);
                                    
                                }
                                else if (charcter == CharecterEnum.Jessie)
                                {
                                    Global.Items_Jessie = (new PlayerItem(Global.Items_Jessie) { JewelryL = new Item_cloth_upgrade() }).toDic();

                                    
                                    
                                        ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                                            , Global.JiaMisettings);
                                    
                                }
                                else if (charcter == CharecterEnum.Aaron)
                                {
                                    Global.Items_Aaron = (new PlayerItem(Global.Items_Aaron) { JewelryL = new Item_cloth_upgrade() }).toDic();

                                    
                                        ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                                          , Global.JiaMisettings);
                                    
                                }
                            }
                            else if (gameObject.name == "ringRightSlot")
                            {
                                icon.spriteName = "RingNone";
                                //写入装备
                                if (charcter == CharecterEnum.Avery)
                                {
                                    Global.Items_Avery = (new PlayerItem(Global.Items_Avery) { JewelryR = new Item_cloth_upgrade() }).toDic();

                                   
                                        ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                                             , Global.JiaMisettings);
                                   
                                }
                                else if (charcter == CharecterEnum.Jessie)
                                {
                                    Global.Items_Jessie = (new PlayerItem(Global.Items_Jessie) { JewelryR = new Item_cloth_upgrade() }).toDic();

                                    
                                    
                                        ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                                             , Global.JiaMisettings);
                                   
                                }
                                else if (charcter == CharecterEnum.Aaron)
                                {
                                    Global.Items_Aaron = (new PlayerItem(Global.Items_Aaron) { JewelryR = new Item_cloth_upgrade() }).toDic();

                                    
                                        ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                                              , Global.JiaMisettings);
                                    
                                }
                            }



                            // The package cell that took the item is saved as "INo,itLv" at its
                            // own index, which is toset and not tepslot.slot.
                            Global.Items[toset] = PackageStorage.mItems[toset].TItem.INo + "," + PackageStorage.mItems[toset].itLv;
                            ES2.Save(Global.Items, "Global.Items"
                                 , Global.JiaMisettings);



                            
                            // setItem enables the button for any item that is not None, so this
                            // runs when a real item was moved. The selection marker is moved under
                            // that cell at a fixed local scale.
                            if (PackageStorage.mItems[toset].uibtn.isenb)
                            {
                                Global.ItemSelectedBg.show(PackageStorage.mItems[toset]);
                                Global.ItemSelectedBg.transform.parent = PackageStorage.mItems[toset].transform;
                                Global.ItemSelectedBg.transform.localPosition = new Vector3(0, 0, 0);
                                Global.ItemSelectedBg.transform.localScale = new Vector3(76, 70, 1);
                                Global.ItemBorderBG.transform.position=new Vector3(111100,0,0);
                                // Switches to the page holding the cell, 15 cells per page; e.g.
                                // toset 17 gives 17/15+1 = 2.
                                _PackageContent.gotoPackage(toset/15+1);
                            }
                            
                            // Redraws the hero display after its equipment dictionary changed.
                            _head.heroitemshow();
                            NGUITools.PlaySound(placeSound);
                        }
                        //包裹里没有空格
                        else
                        {
                            // No free cell in any unlocked page: the error sound plays, and
                            // nothing is moved or saved.
                            NGUITools.PlaySound(errorSound);
                            // While fewer than three pages are unlocked the unlock prompt is
                            // spawned; with all three unlocked an alert is shown with the
                            // "NomorePackage" key.
                            if (Global.ItemsUnLock < 3)
                            {
                                Instantiate(Resources.Load("UI/TitUnlockPackage"));                               
                            }
                            else
                            {
                                GameObject tit = (GameObject)Instantiate(Resources.Load("UI/TitAlert"));
                                
                                tit.SendMessage("show", "NomorePackage");
                            }
                            
                        }
                    }
                    //装备给英雄
                    else if (tepslot.from == ItemSlotEnum.Hero && from == ItemSlotEnum.Pack)
                    {


                        //包裹内
                        if (isred == false)
                        {
                            #region 判断是否可以装备I

                            // Package-to-hero: the item may go to the target only when its type
                            // fits the target cell's object name, checked below.
                            bool _canset = false;

                            // Type to cell name: cloth fits ClothSlot, weapon fits WeaponSlot, the
                            // type string "Jew" fits either ring cell, and head fits the cell
                            // named JewSlot.
                            if (TItem.itemtype == ItemType_Enmum.cloth.ToString())
                            {
                                if (tepslot.gameObject.name == "ClothSlot")
                                {
                                    _canset = true;
                                }
                            }
                            else if (TItem.itemtype == ItemType_Enmum.weapon.ToString())
                            {
                                if (tepslot.gameObject.name == "WeaponSlot")
                                {
                                    _canset = true;
                                }

                            }
                            else if (TItem.itemtype == "Jew")
                            {
                                if (tepslot.gameObject.name == "ringLeftSlot" || tepslot.gameObject.name == "ringRightSlot")
                                {
                                    _canset = true;
                                }
                            }
                            else if (TItem.itemtype == ItemType_Enmum.head.ToString())
                            {
                                if (tepslot.gameObject.name == "JewSlot")
                                {
                                    _canset = true;
                                }
                            }
                            #endregion
                            Debug.Log(TItem.itemtype);
                            //装备判断
                            if (_canset)
                            {
                                //交换
                                if (tepslot.uibtn.isenb)
                                {
                                    
                                    // The target hero cell already has an item, so the two items
                                    // and their levels are swapped using these temporaries.
                                    Item_cloth it = tepslot.TItem;
                                    int itlv = tepslot.itLv;
                                    // The target must hold the new item before saveheroItem runs,
                                    // because saveheroItem reads tepslot.TItem and tepslot.itLv
                                    // into the character's record.
                                    tepslot.setItem(TItem);
                                    tepslot.itLv = itLv;
                                    saveheroItem();
                                    setItem(it);
                                    itLv = itlv;
                                    // This package cell now holds the hero's former item, so its
                                    // "INo,itLv" entry is rewritten and saved.
                                    Global.Items[slot] = TItem.INo + "," + itLv;
                                    ES2.Save(Global.Items, "Global.Items"
                                          , Global.JiaMisettings);
                                    Global.ItemSelectedBg.show(tepslot);
                                    Global.ItemSelectedBg.transform.parent = tepslot.transform;
                                    Global.ItemSelectedBg.transform.localPosition = new Vector3(0, 0, 0);
                                    Global.ItemSelectedBg.transform.localScale = new Vector3(76, 70, 1);
                                    Global.ItemBorderBG.transform.position = new Vector3(111100, 0, 0);
                                    _head.heroitemshow();
                                   
                                }
                                //不交换
                                else
                                {


                                    // The target hero cell was empty: the item moves there, is
                                    // saved to the character's record, and this package cell is
                                    // emptied.
                                    tepslot.setItem(TItem);
                                    tepslot.itLv = itLv;
                                    saveheroItem();
                                    setItem(new Item_cloth());
                                    itLv = 0;
                                    uibtn.isenb = false;




                                    // This runs after setItem cleared the cell, so it writes an
                                    // empty string, as for any emptied cell.
                                    Global.Items[slot] = string.Empty;
                                    ES2.Save(Global.Items, "Global.Items"
                                         , Global.JiaMisettings);





                                    Global.ItemSelectedBg.show(tepslot);
                                    Global.ItemSelectedBg.transform.parent = tepslot.transform;
                                    Global.ItemSelectedBg.transform.localPosition = new Vector3(0, 0, 0);
                                    Global.ItemSelectedBg.transform.localScale = new Vector3(76, 70, 1);
                                    Global.ItemBorderBG.transform.position = new Vector3(111100, 0, 0);
                                    _head.heroitemshow();
                                }
                                
                            }
                            else
                            {
                                // The error sound plays only for a cell whose item has a type; the
                                // border marker is moved to the same position Update uses when no
                                // cell is under the pointer.
                                if (TItem.itemtype != null)
                                {
                                    NGUITools.PlaySound(errorSound);
                                }
                                Global.ItemBorderBG.transform.position = new Vector3(100000, 0, 0);
                            }
                        }
                        //未解锁
                        else
                        {
                            // Red-marked items are refused before any type check.
                            NGUITools.PlaySound(errorSound);
                            Global.ItemBorderBG.transform.position = new Vector3(100000, 0, 0);
                        }




                    }
                    else if (tepslot.from == ItemSlotEnum.Hero && from == ItemSlotEnum.Hero)
                    {
                        // Hero-to-hero drops do nothing but play the error sound when the two
                        // items' types differ; items of the same type are not moved.
                        if (tepslot.TItem.itemtype != TItem.itemtype)
                        {
                            NGUITools.PlaySound(errorSound);
                            Global.ItemBorderBG.transform.position = new Vector3(100000, 0, 0);
                        }
                    }
                }
                // After any move from a non-store cell the drag ends and the icon goes back under
                // this cell at local zero, toggled to re-run its enable callbacks.
                ispressed = false;
                icon.transform.parent = transform;
                icon.transform.localPosition = Vector3.zero;
                icon.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                
            }
            else
            {
                // Store cells only end the drag and put the icon back under this cell.
                ispressed = false;
                icon.transform.parent = transform;
                icon.transform.localPosition = Vector3.zero;
                icon.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
            }
            
        }
	}
	void OnDrop (GameObject go){
	}
	
	void UpdateCursor (){
	}
	
	
    Vector3 tepxy;
    /// <summary>
    /// Runs each frame but works only while ispressed is true, so the tracking starts with a press
    /// and ends with a release.
    /// </summary>
    private void Update()
    {
        if (ispressed)
        {
            //跟随
            tepxy = uiCamera.ScreenToWorldPoint(Input.mousePosition);
            // The pointer's screen position is turned into UI-camera world space; x and y follow
            // the pointer while the icon keeps its own z.
            icon.transform.position = new Vector3(tepxy.x, tepxy.y, icon.transform.position.z);
            //检测碰撞
            ray1 = uiCamera.ScreenPointToRay(Input.mousePosition);
            // The raycast reaches 20000 units and hits only colliders on layer 18, so only objects
            // on that layer can become the drop target.
            if (Physics.Raycast(ray1, out hit, 20000, 1 << 18))
            {
                // tepslot becomes null when the hit collider has no ItemSlot, and it can be this
                // same cell.
                tepslot = hit.collider.gameObject.GetComponent<ItemSlot>();


                //检测到
                if (tepslot != null && tepslot != this)
                {
                    // The border marker sits on the hit cell only when it is a different ItemSlot.
                    Global.ItemBorderBG.transform.position = hit.collider.transform.position;
                }
                else
                {
                    Global.ItemBorderBG.transform.position =new Vector3(100000,0,0);
                }


            }
            else
            {
                // With nothing hit, tepslot is cleared so a release here makes no move.
                tepslot = null;
                Global.ItemBorderBG.transform.position = new Vector3(100000, 0, 0);
            }

        }
    }
    /// <summary>
    /// btntep, hit and ray1 are scratch values reused between frames and calls.
    /// </summary>
    UIButton btntep;
    RaycastHit hit;
    Ray ray1;
    /// <summary>
    /// Set by Update while dragging and read by the release branch of OnPress, by Replace and by
    /// saveheroItem; it is cleared only after a package-to-package swap or when a raycast hits
    /// nothing.
    /// </summary>
    public ItemSlot tepslot;

    /// <summary>
    /// Tints the icon from isred and calls icon.Update so the new colour is applied at once.
    /// </summary>
    public void turenColor()
    {
        if (isred)
        {
            icon.color = Color.red;
        }
        else
        {
            icon.color = Color.white;
        }

        icon.Update();


    }

    /// <summary>
    /// Shows an item in this cell. A real item gets its sprite and the 55 scale and enables the
    /// button; a None item gets the "blackBg" sprite and a disabled button.
    /// </summary>
    public void setItem(Item_cloth item)
    {
        TItem = item;
        if (item.thisitem != Item_Enmum.None.ToString())
        {

            // The colour variant name is thisitem followed by itemColor; it is used when the atlas
            // has a sprite by that name, otherwise the plain thisitem sprite.
            if (!spritNames.Contains(item.thisitem + item.itemColor))
            {
                icon.spriteName = item.thisitem;
            }
            else
            {
                icon.spriteName = item.thisitem + item.itemColor;
            }
            uibtn.isenb = true;
            icon.transform.localScale = new Vector3(55, 55, 55);
        }
        else
        {
            uibtn.isenb = false;
            icon.spriteName = "blackBg";

            // Package cells shrink an empty icon to 0.01 scale; the five hero cells, matched by
            // object name, keep their scale so their placeholder sprite stays visible.
            if (gameObject.name != "WeaponSlot" && gameObject.name != "ClothSlot" && gameObject.name != "JewSlot" && gameObject.name != "ringLeftSlot" && gameObject.name != "ringRightSlot")
            {
                icon.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            }
        }
        // Turning the icon and then the whole object off and on re-runs their OnDisable and
        // OnEnable callbacks after the change.
        icon.enabled = false;
        icon.enabled = true;


        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Plays the place sound and swaps this cell's red flag with tepslot's, recolouring both, then
    /// returns what storage.Replace gives for this cell's index and the passed cell.
    /// </summary>
    protected Item_cloth Replace(ItemSlot item)
    {

        NGUITools.PlaySound(placeSound);
        // The swap keeps the red mark with the item it belongs to when two package items trade
        // places.
        bool t = isred;
        isred = tepslot.isred;
        turenColor();
        tepslot.isred = t;
        tepslot.turenColor();


        return storage.Replace(slot, item);
    }

    /// <summary>
    /// Writes the item now in tepslot into the equipment record of tepslot's character, in the
    /// field chosen by tepslot's object name, and saves that record under its own key.
    /// </summary>
    void saveheroItem()
    {
        NGUITools.PlaySound(grabSound);
        // Must run after tepslot.setItem and the level assignment, since Getdata below is fed
        // tepslot.TItem.INo and tepslot.itLv.
        if (tepslot.gameObject.name == "WeaponSlot")
        {
            //写入装备
            if (tepslot.charcter == CharecterEnum.Avery)
            {
                // The record is read into a PlayerItem, the chosen field loads upgrade data for
                // the item number and level, and toDic converts it back before saving.
                PlayerItem t = new PlayerItem(Global.Items_Avery);
                t.weapon.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Avery = t.toDic();

               
                    ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                        , Global.JiaMisettings);
                
                
            }
            else if (tepslot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem t = new PlayerItem(Global.Items_Jessie);
                t.weapon.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Jessie = t.toDic();

                
                    ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                         , Global.JiaMisettings);
                
            }
            else if (tepslot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem t = new PlayerItem(Global.Items_Aaron);
                t.weapon.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Aaron = t.toDic();

                
                    ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                         , Global.JiaMisettings);
                
            }
        }
        else if (tepslot.gameObject.name == "ClothSlot")
        {
            //写入装备
            if (tepslot.charcter == CharecterEnum.Avery)
            {
                PlayerItem t = new PlayerItem(Global.Items_Avery);
                t.cloth.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Avery = t.toDic();

                
                    ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                        , Global.JiaMisettings);
                
                
            }
            else if (tepslot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem t = new PlayerItem(Global.Items_Jessie);
                t.cloth.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Jessie = t.toDic();

                
                    ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                         , Global.JiaMisettings);
                
            }
            else if (tepslot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem t = new PlayerItem(Global.Items_Aaron);
                t.cloth.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Aaron = t.toDic();

                
                    ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                        , Global.JiaMisettings);
                
            }
        }
        else if (tepslot.gameObject.name == "JewSlot")
        {
            //写入装备
            if (tepslot.charcter == CharecterEnum.Avery)
            {
                PlayerItem t = new PlayerItem(Global.Items_Avery);
                t.headItem.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Avery = t.toDic();

                
                    ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                        , Global.JiaMisettings);
                
                
            }
            else if (tepslot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem t = new PlayerItem(Global.Items_Jessie);
                t.headItem.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Jessie = t.toDic();

                
                    ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                        , Global.JiaMisettings);
                
            }
            else if (tepslot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem t = new PlayerItem(Global.Items_Aaron);
                t.headItem.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Aaron = t.toDic();

                
                    ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                        , Global.JiaMisettings);
                
            }
        }
        else if (tepslot.gameObject.name == "ringLeftSlot")
        {
            //写入装备
            if (tepslot.charcter == CharecterEnum.Avery)
            {
                PlayerItem t = new PlayerItem(Global.Items_Avery);
                t.JewelryL.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Avery = t.toDic();

                
                    ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                        , Global.JiaMisettings);
                
                
            }
            else if (tepslot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem t = new PlayerItem(Global.Items_Jessie);
                t.JewelryL.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Jessie = t.toDic();

                
                    ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                        , Global.JiaMisettings);
                
            }
            else if (tepslot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem t = new PlayerItem(Global.Items_Aaron);
                t.JewelryL.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Aaron = t.toDic();

                
                    ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                        , Global.JiaMisettings);
                
            }
        }
        else if (tepslot.gameObject.name == "ringRightSlot")
        {
            //写入装备
            if (tepslot.charcter == CharecterEnum.Avery)
            {
                PlayerItem t = new PlayerItem(Global.Items_Avery);
                t.JewelryR.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Avery = t.toDic();

                
                    ES2.Save(Global.Items_Avery, "Global.Items_Avery"
                        , Global.JiaMisettings);
                
                
            }
            else if (tepslot.charcter == CharecterEnum.Jessie)
            {
                PlayerItem t = new PlayerItem(Global.Items_Jessie);
                t.JewelryR.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Jessie = t.toDic();

                
                    ES2.Save(Global.Items_Jessie, "Global.Items_Jessie"
                        , Global.JiaMisettings);
                
            }
            else if (tepslot.charcter == CharecterEnum.Aaron)
            {
                PlayerItem t = new PlayerItem(Global.Items_Aaron);
                t.JewelryR.Getdata(tepslot.TItem.INo, tepslot.itLv);
                Global.Items_Aaron = t.toDic();

                
                    ES2.Save(Global.Items_Aaron, "Global.Items_Aaron"
                        , Global.JiaMisettings);
                
            }
        }	
    }
}
