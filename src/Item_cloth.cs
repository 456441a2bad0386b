/*
 * A MonoBehaviour used as the row shape of an item table read through Global.DBM. The int
 * constructor queries that table for rows whose INo equals the argument and copies the descriptive
 * columns of the first match. If nothing matches, it falls back to INo 0 and Item_Enmum.None. The
 * combat and upgrade properties are not copied by that constructor and keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Data;

public class Item_cloth:MonoBehaviour
{
    public Item_cloth()
    {
        this.INo = 0;
        this.item = Item_Enmum.None;
        this.thisitem = this.item.ToString();
    }

    public Item_cloth(int ino)
    {
        // The query result is materialised into a list so Count can be checked. When several rows
        // share an INo, only element 0 is used.
        List<Item_cloth> tepitem = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa=>aaa.INo==ino));
        if (tepitem.Count > 0)
        {
            this.INo = tepitem[0].INo;
            // item is rebuilt from the stored name in thisitem, and Enum.Parse throws if that text
            // is not an Item_Enmum member name.
            this.item = (Item_Enmum)Enum.Parse(typeof(Item_Enmum), tepitem[0].thisitem);
            this.thisitem = tepitem[0].thisitem;
            this.itemtype = tepitem[0].itemtype;
            this.itemColor = tepitem[0].itemColor;
            this.whocancarry = tepitem[0].whocancarry;
            this.allowLv = tepitem[0].allowLv;
            this.maxLv = tepitem[0].maxLv;
            this.cost = tepitem[0].cost;
            this.txt = tepitem[0].txt;
            this.URL = tepitem[0].URL;
        }
        else
        {
            this.INo = 0;
            this.item = Item_Enmum.None;
            this.thisitem = this.item.ToString();
        }
    }


    public int INo
    {
        get;
        set;
    }

    public Item_Enmum item
    {
        get;
        set;
    }


    /// <summary>
    /// Holds the enum name as text. Both constructors keep it in step with item.
    /// </summary>
    public string thisitem
    {
        get;
        set;
    }

    public string itemtype
    {
        get;
        set;
    }

    public string itemColor
    {
        get;
        set;
    }

    public string whocancarry
    {
        get;
        set;
    }
    
    public int allowLv
    {
        get;
        set;
    }

    public int maxLv
    {
        get;
        set;
    }

    public int cost
    {
        get;
        set;
    }

    public string txt
    {
        get;
        set;
    }

    public string URL
    {
        get;
        set;
    }

    public float critical
    {
        get;
        set;
    }

    public float attackValueL
    {
        get;
        set;
    }

    public float attackValueH
    {
        get;
        set;
    }

    public float defenseValue
    {
        get;
        set;
    }

    public float speedValue
    {
        get;
        set;
    }

    public float HPValue
    {
        get;
        set;
    }

    public float attackDistance
    {
        get;
        set;
    }

    public float attackSpeed
    {
        get;
        set;
    }

    public float PhysicalResist
    {
        get;
        set;
    }

    public float MagicResist
    {
        get;
        set;
    }

    public int UpgradeCost
    {
        get;
        set;
    }

    public int UpgradePerCost
    {
        get;
        set;
    }

    public string UpgradeRole
    {
        get;
        set;
    }
}
