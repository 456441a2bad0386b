/*
 * Turns one equipment row from the Item_cloth table into stat and price values at a given upgrade
 * level. CostMoney and Getdata both look the row up by INo through Global.DBM and use only the
 * first match, with 0 meaning an empty slot. CostMoney is static and returns the total money put
 * into an item. Getdata fills this instance's properties, then adds the row's UpgradeRole bonuses
 * to the base stats. On false, the properties keep whatever they held before.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_cloth_upgrade : MonoBehaviour {

	#region 資料

	public int INo { set; get;}		// 物件編號
	public Item_Enmum thisitem { set; get;}		// 人物類型                
	public string	itemtep {	set; get;}			// 取得用,人物類型字串
	public string	itemtype {	set; get;}			// 類型

	public int		Lv { set; get;}			// 目前等級

	// 回傳數
	public float 	attackValueL { set; get;}		// 攻擊力-1
	public float 	attackValueH { set; get;}		// 攻擊力-2
	public float 	defenseValue { set; get;}		// 物理防禦力
	public float 	speedValue { set; get;}			// 移動速度
	public float 	HPValue { set; get;}			// 血量
	public float	attackDistance { set; get;}		// 攻擊距離
	public float	attackSpeed { set; get;}		// 攻擊速度
	public float	critical { set; get;}			// 會心
	public float	PhysicalResist { set; get;}		// 物理抗性
	public float	MagicResist { set; get;}		// 魔法抗性
	public int		cost { set; get;}				// 裝備金額
	/// <summary>
	/// Holds the UpgradeRole string last read by Getdata: for cloth, '#'-separated numbers; for
	/// weapon, '#'-separated 'low,high' pairs.
	/// </summary>
	private string	role;							// 升級用數值
	public string sig { set; get;}
	#endregion


	#region 取得升級價格
	public static int CostMoney( int itemNo , int lv )
	{
		int money = 0;
		if( itemNo != 0 )			// 0 代表空的
		{
			List<Item_cloth> _itemBase = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == itemNo )); 
			if( _itemBase.Count > 0 )
			{
				if( lv > 0 )			// 有升過級
				{
					int UpgradeTotal = 0;
					// Step i costs UpgradeCost + (i-1)*UpgradePerCost. With cost 100, UpgradeCost
					// 20, UpgradePerCost 5 and lv 3, the steps are 20, 25 and 30, so money is 100
					// + 75 = 175.
					for ( int i = 1 ; i <= lv ; i ++  )
					{
						UpgradeTotal = UpgradeTotal + _itemBase[0].UpgradeCost + ( i-1 ) * _itemBase[0].UpgradePerCost;
					}
					money = _itemBase[0].cost + UpgradeTotal;
				}else
				{
					money = _itemBase[0].cost;
				}
			}
		}
		return money;
	}
	#endregion

	#region 取得屬性值
	public bool Getdata( int itemNo , int lv )
	{
		if( itemNo != 0 )			// 0 代表空的
		{
			List<Item_cloth> _itemBase = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == itemNo )); 
			if( _itemBase.Count > 0 )
			{
				INo				=	_itemBase[0].INo;		// 編號
				// Enum.Parse throws if the row's thisitem text names no Item_Enmum member, which
				// stops Getdata before any stat is copied.
				thisitem		=	(Item_Enmum)System.Enum.Parse(typeof(Item_Enmum),_itemBase[0].thisitem);			// 英雄           
				itemtep			=	_itemBase[0].thisitem;
				itemtype		=	_itemBase[0].itemtype;	// 類型

				Lv				=	lv;						// 目前等級

				speedValue		=	_itemBase[0].speedValue;			// 移動速度
				HPValue			=	_itemBase[0].HPValue;				// 血量
				attackDistance	=	_itemBase[0].attackDistance;	// 攻擊距離
				attackSpeed		=	_itemBase[0].attackSpeed;	// 攻擊速度
				critical		=	_itemBase[0].critical;				// 會心

				attackValueL = _itemBase[0].attackValueL;
				attackValueH = _itemBase[0].attackValueH;
				defenseValue = _itemBase[0].defenseValue;
				PhysicalResist = _itemBase[0].PhysicalResist;
				MagicResist = _itemBase[0].MagicResist;

				// For lv 1 to maxLv, cost is the price of the single step into lv, the same term
				// CostMoney adds for i = lv. It is the base price at lv 0, and 0 above maxLv or
				// below 0.
				if ( lv <= _itemBase[0].maxLv &&  lv > 0 )
				{
					cost	=	_itemBase[0].UpgradeCost + ( lv-1 ) * _itemBase[0].UpgradePerCost	;	
				}else if( lv == 0 )
				{
					cost	=	_itemBase[0].cost;	
				}else
				{
					cost	=	0;	
				}

				if ( itemtype == "cloth" )            // 裝備
				{
					if ( lv > 0 )
					{
						role = _itemBase[0].UpgradeRole;	// 取得
						// One number means a flat bonus per level. Otherwise entry i is the bonus
						// of level i and entry 0 is skipped, so '0#5#8#12' at lv 2 gives 5 + 8 =
						// 13. A lv past the list sums every entry after index 0.
						string[] strParts = role.Split("#"[0]);
						if ( strParts.Length == 1 )			// 只有一種類型
						{
							int costAdd = int.Parse(strParts[0]);
							defenseValue = _itemBase[0].defenseValue + lv * costAdd;
						}
						else if ( strParts.Length > lv )	// 升級數值夠長
						{
							int costAdd = 0;
							for ( int i = 1 ; i <= lv ; i ++ )
							{
								costAdd += int.Parse( strParts[i]);
							}
							defenseValue = _itemBase[0].defenseValue + costAdd;										
						}		
						else								// 升級數值不夠
						{
							int costAdd = 0;
							for ( int i = 1 ; i < strParts.Length ; i ++ )
							{
								costAdd += int.Parse( strParts[i]);
							}
							defenseValue = _itemBase[0].defenseValue + costAdd;		
						}
					}
				}else if ( itemtype == "weapon")		// 武器
				{
					role = _itemBase[0].UpgradeRole;	// 取得
					// Weapon roles are applied even at lv 0, where nothing is added. Unlike cloth
					// they count from entry 0, so '2,3#4,5' at lv 1 adds only 2 and 3. Each entry
					// needs a comma, or strParts1[1] throws.
					string[] strParts = role.Split("#"[0]);
					if ( strParts.Length == 1 )			// 只有一種類型
					{
						string[] strParts1 = strParts[0].Split(","[0]);
						attackValueL = _itemBase[0].attackValueL + int.Parse(strParts1[0]) * lv;
						attackValueH = _itemBase[0].attackValueH + int.Parse(strParts1[1]) * lv;
					}
					else if ( strParts.Length >= lv )	// 升級數值夠長
					{	
						int attackValueLAdd = 0;
						int attackValueHAdd = 0;
						for ( int i = 0 ; i < lv  ; i ++ )
						{
							string[] strParts1 = strParts[i].Split(","[0]);
							attackValueLAdd += int.Parse( strParts1[0]);
							attackValueHAdd += int.Parse( strParts1[1]);
						}
						attackValueL = _itemBase[0].attackValueL + attackValueLAdd;	
						attackValueH = _itemBase[0].attackValueH + attackValueHAdd;	
					}		
					else								// 升級數值不夠
					{
						int attackValueLAdd = 0;
						int attackValueHAdd = 0;
						for ( int i = 0 ; i < strParts.Length  ; i ++ )
						{
							string[] strParts1 = strParts[i].Split(","[0]);
							attackValueLAdd += int.Parse( strParts1[0]);
							attackValueHAdd += int.Parse( strParts1[1]);
						}
						attackValueL = _itemBase[0].attackValueL + attackValueLAdd;	
						attackValueH = _itemBase[0].attackValueH + attackValueHAdd;	
					}										
				}		 
			

				return true;
			}else
			{
				return false;
			}
		}else
		{
			return false;
		}
	}
	#endregion


}
