/*
 * Groups a player's five equipped slots, each an Item_cloth_upgrade, and looks up a prefab URL for
 * each in the Item_cloth table. One constructor rebuilds the slots from a string dictionary; the
 * other takes ready-made slots. Both then run the same five URL lookups. toDic writes the keys the
 * first constructor reads, so the equipment can be saved as strings and rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerItem : MonoBehaviour {
	
	/// <summary>
	/// Each prefab string is set only when a row with the slot's INo exists; otherwise it stays
	/// unassigned.
	/// </summary>
	public string		weaponPrefab;		// 武器 
	public string		headPrefab;			// 頭飾 
	public string		clothPrefab;		// 衣服
	public string		JewelryLPrefab;		// 飾品--左
	public string		JewelryRPrefab;		// 飾品--右

	public PlayerItem( Dictionary<string, string> dic )
	{
		Item_cloth_upgrade tmp1 = new Item_cloth_upgrade();
		// Getdata's result is ignored, so for INo 0 or an unknown number the slot keeps INo 0 and
		// Lv 0. A missing key throws, as does a non-numeric value, before any later slot is built.
		tmp1.Getdata ( int.Parse(dic["weapINo"]) ,int.Parse(dic["weapLv"])  );
		weapon = tmp1;
		Item_cloth_upgrade tmp2 = new Item_cloth_upgrade();
		tmp2.Getdata ( int.Parse(dic["headItemINo"]) ,int.Parse(dic["headItemLv"])  );
		headItem = tmp2;
		Item_cloth_upgrade tmp3 = new Item_cloth_upgrade();
		tmp3.Getdata ( int.Parse(dic["clothINo"]) ,int.Parse(dic["clothLv"])  );
		cloth = tmp3;
		Item_cloth_upgrade tmp4 = new Item_cloth_upgrade();
		tmp4.Getdata ( int.Parse(dic["JewelryLINo"]) ,int.Parse(dic["JewelryLLv"])  );
		JewelryL = tmp4;
		Item_cloth_upgrade tmp5 = new Item_cloth_upgrade();
		tmp5.Getdata ( int.Parse(dic["JewelryRINo"]) ,int.Parse(dic["JewelryRLv"])  );
		JewelryR = tmp5;


		// 取prefab
		int weaponstr = weapon.INo;
		// Re-reads the row Getdata already used, here only for its URL. An empty slot matches only
		// if some row has INo 0.
		List<Item_cloth> _i1 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == weaponstr )); 
		if( _i1.Count > 0 )
		{
			weaponPrefab = _i1[0].URL;
		}

		int headItemstr = headItem.INo;
		List<Item_cloth> _i2 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == headItemstr )); 
		if( _i2.Count > 0 )
		{
			headPrefab = _i2[0].URL;
		}

		int clothstr = cloth.INo;
		List<Item_cloth> _i3 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == clothstr )); 
		if( _i3.Count > 0 )
		{
			clothPrefab = _i3[0].URL;
		}

		int jewLstr = JewelryL.INo;
		List<Item_cloth> _i4 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == jewLstr )); 
		if( _i4.Count > 0 )
		{
			JewelryLPrefab = _i4[0].URL;
		}

		int jewRstr = JewelryR.INo;
		List<Item_cloth> _i5 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == jewRstr )); 
		if( _i5.Count > 0 )
		{
			JewelryRPrefab = _i5[0].URL;
		}
	}
	
	public PlayerItem( Item_cloth_upgrade weap , Item_cloth_upgrade head ,Item_cloth_upgrade clo , Item_cloth_upgrade jewL ,Item_cloth_upgrade jewR )
	{
		// Slots are stored by reference as passed. Each must be non-null, since the lookups below
		// and toDic read INo from each.
		weapon = weap;
		headItem = head;
		cloth = clo;
		JewelryL = jewL;
		JewelryR = jewR;
		
		
		// 取prefab
		int weaponstr = weapon.INo;
		List<Item_cloth> _i1 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == weaponstr )); 
		if( _i1.Count > 0 )
		{
			weaponPrefab = _i1[0].URL;
		}
		
		int headItemstr = headItem.INo;
		List<Item_cloth> _i2 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == headItemstr )); 
		if( _i2.Count > 0 )
		{
			headPrefab = _i2[0].URL;
		}
		
		int clothstr = cloth.INo;
		List<Item_cloth> _i3 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == clothstr )); 
		if( _i3.Count > 0 )
		{
			clothPrefab = _i3[0].URL;
		}
		
		int jewLstr = JewelryL.INo;
		List<Item_cloth> _i4 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == jewLstr )); 
		if( _i4.Count > 0 )
		{
			JewelryLPrefab = _i4[0].URL;
		}
		
		int jewRstr = JewelryR.INo;
		List<Item_cloth> _i5 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == jewRstr )); 
		if( _i5.Count > 0 )
		{
			JewelryRPrefab = _i5[0].URL;
		}
	}
	
	public Item_cloth_upgrade weapon { set; get;}		// 武器 
	public Item_cloth_upgrade headItem { set; get;}		// 頭飾 
	public Item_cloth_upgrade cloth { set; get;}		// 衣服
	public Item_cloth_upgrade JewelryL { set; get;}		// 飾品--左
	public Item_cloth_upgrade JewelryR { set; get;}		// 飾品--右


	/// <summary>
	/// Lv is written as passed to Getdata, so a level above maxLv survives a save and rebuild, with
	/// cost again 0.
	/// </summary>
	public Dictionary<string, string> toDic()
	{
		Dictionary<string, string> tmp = new Dictionary<string, string>();
		
		tmp["weapINo"] 			= weapon.INo.ToString();
		// The dictionary constructor ignores the Name keys. It reads only INo and Lv and takes the
		// item type again from the table.
		tmp["weapName"] 		= weapon.thisitem.ToString();
		tmp["weapLv"] 			= weapon.Lv.ToString();
		
		tmp["headItemINo"] 		= headItem.INo.ToString();
		tmp["headItemName"] 	= headItem.thisitem.ToString();
		tmp["headItemLv"] 		= headItem.Lv.ToString();
		
		tmp["clothINo"] 		= cloth.INo.ToString();
		tmp["clothName"] 		= cloth.thisitem.ToString();
		tmp["clothLv"] 			= cloth.Lv.ToString();
		
		tmp["JewelryLINo"] 		= JewelryL.INo.ToString();
		tmp["JewelryLName"] 	= JewelryL.thisitem.ToString();
		tmp["JewelryLLv"] 		= JewelryL.Lv.ToString();		
		
		tmp["JewelryRINo"] 		= JewelryR.INo.ToString();
		tmp["JewelryRName"] 	= JewelryR.thisitem.ToString();
		tmp["JewelryRLv"] 		= JewelryR.Lv.ToString();		
		return tmp;
	}
}
