/*
 * Fills and lays out an NGUI item tooltip. Start hides the panel, builds the orange color and
 * caches the content's UIPanel. The public show overload with item data forwards to show2, so
 * show2 must run after Start has cached that panel. show2 sets the name, level and description,
 * and shows each stat row only when its value is non-zero. It then picks a price and an
 * upgrade-button state from where the item came from, and finally repositions the tables and the
 * carrier-icon grid and refreshes the panel.
 */
using UnityEngine;
using System;
public class TextContent : MonoBehaviour {

	public UITable uitable;//总父表格
	public UILocalize itemName;
	public UILabel itemLv;
	public UILocalize txt;

	public UITable attackTB;//物理防御
	public UILabel _attack;

	public UITable damageTB;//伤害
	public UILabel _damage;
	public UILocalize damageTxt;

	public UITable defenseTB;//魔法防御
	public UILabel _defense;

	public UITable speedTB;//SPEED
	public UILabel _speedVal;

	public UITable HPTB;//HP
	public UILabel _HP;

	public UITable HitdistanceTB;//attackdistance
	public UILabel _Hitdistance;
	
	public UITable HitspeedTB;//HitSpeed
	public UILabel _Hitspeed;
	
	public UITable criticalTB;//CriticalChance
	public UILabel _critical;
	
	public UIGrid rightGD;//右边StatsHead Grid
	
	public GameObject attackContent;
	public UILabel ATKVAL;
	
	public GameObject defenseContent;
	public UILabel DEFVAL;
	
	public GameObject moneyContent;
	public UILabel MON;
	
	public UIButton UpgradeBtn;
	public UILocalize Btntxt;
	public GameObject cont;
	public GameObject rightcon;
	
	public UITable itemnameEare;

	public UIGrid whosMain;
	public GameObject averyico;
	public GameObject jesseiico;
	public GameObject aaronico;

	private UIPanel conspanl;

	/// <summary>
	/// Built in Start and used only when itemColor is "orange".
	/// </summary>
	private Color32 orange;
	/// <summary>
	/// Color shared by the name and level labels. It is kept between calls, so an itemColor that
	/// matches no branch reuses the previous item's color.
	/// </summary>
	private Color32 iname;

	void Start () 
	{
		show (false);
		orange = new Color32 (219, 67, 0, 255);
		conspanl = cont.GetComponent<UIPanel> ();
	}

	/// <summary>
	/// Hides the content, name, right column and carrier grid, and clears the level text; the
	/// parameter is not read.
	/// </summary>
	public void show(bool t)
	{
		cont.SetActive (false);
		itemName.gameObject.SetActive (false);
		rightcon.SetActive (false);
		itemLv.text=string.Empty;
		whosMain.gameObject.SetActive (false);
	}

	public void show2(string from,string itemtype,string _itemName,string itemColor,string _txt,
	                 float attackVal,float defenseVal,float speedVal,
	                 float HP,float Hitdistance,float Hitspeed,float critical,float ATKH,int mon,bool canUp,
	                 int itLv,int iNo,
	                 string whocancarry,float PhysicalResist,float MagicResist)//标题属性，物攻最小，物攻最大，魔法防御，速度，生命穿透，攻击距离，攻击速度，重击机率，价格，是否可升级
	{
		whosMain.gameObject.SetActive (true);
		cont.SetActive (true);
		itemName.gameObject.SetActive (true);
		rightcon.SetActive (true);
		//---------------------------------------------------name处理
		if (itemColor=="White") 
			iname=Color.white;
		else if (itemColor=="Gray") 
			iname=Color.gray;
		else if (itemColor=="Green") 
			iname=Color.green;
		else if (itemColor=="Blue") 
			iname=Color.blue;
		else if (itemColor=="magenta") 
			iname =Color.magenta;
		else if (itemColor=="orange") 
			iname =orange;
		// The color match above is case-sensitive: the first four names are capitalized and the
		// last two are lowercase.
		itemName.key=_itemName;
		itemName.GetComponent<UILabel>().color=iname;
		itemName.Localize ();//处理衣服名字
		itemLv.GetComponent<UILabel> ().color = iname;
		// A level of 3 shows "+3"; zero or a negative level clears the label.
		if (itLv>0) 
		{
			itemLv.text="+"+itLv.ToString();
		}
		else
			itemLv.text=string.Empty;
		// Repositions the name area after both name and level text have changed, so the pair is
		// laid out against the new text.
		itemnameEare.Reposition ();

		//---------------------------------------------------Txt说明处理
		txt.key = _itemName + itemColor;
		// The key set above joins name and color, e.g. "Sword" with "Blue" gives "SwordBlue", so
		// each color tier has its own description.
		txt.Localize ();

		//---------------------------------------------------伤害/治疗处理
		if (itemtype !=ItemType_Enmum.weapon.ToString())//去掉武器伤害类型
		{
			// For non-weapons, attackVal is shown as a damage bonus: 0.25 becomes "+25%" and 12
			// becomes "+12".
			damageTB.gameObject.SetActive(true);

			// Every stat row follows this pattern: a zero value repositions the table before
			// deactivating it, and a fraction between 0 and 1 is printed as a percentage.
			if(attackVal==0)
			{
				damageTB.Reposition();
				damageTB.gameObject.SetActive(false);
			}
			else if(attackVal>0 && attackVal <1)//百分比
			{
				_damage.text="+"+attackVal*100+"%";
				damageTB.Reposition();
			}
			else if(attackVal>=1)
			{
				_damage.text="+"+attackVal;
				damageTB.Reposition();
			}
			
			// Substring match on the carrier list: the label reads Healing only for weapon or
			// cloth items whose list contains the matched name, otherwise Damage.
			if(whocancarry.IndexOf("Jessie")>=0 )//是否包含治疗者
			{
				if(itemtype=="weapon"||itemtype=="cloth")//衣服和武器装备显示治疗
					damageTxt.key="Healing";
				else
					damageTxt.key="Damage";
			}
			else
			{
				damageTxt.key="Damage";//所有装备都加伤害
			}
			damageTxt.Localize();//靠最后定义
		}
		else 
		{
			damageTB.Reposition();
			damageTB.gameObject.SetActive(false);
		}
		
		//---------------------------------------------------物理防御
		if(PhysicalResist==0)
		{
			// Both resist rows print the raw value and have no percentage form.
			attackTB.Reposition();
			attackTB.gameObject.SetActive(false);
		}
		else
		{
			attackTB.gameObject.SetActive(true);
			_attack.text="+"+PhysicalResist;
			attackTB.Reposition();
		}
		
		//---------------------------------------------------魔法防御
		if(MagicResist==0)
		{
			defenseTB.Reposition();
			defenseTB.gameObject.SetActive(false);
		}
		else
		{
			defenseTB.gameObject.SetActive(true);
			_defense.text="+"+MagicResist;
			defenseTB.Reposition();
		}
		
		//---------------------------------------------------速度处理
		speedTB.gameObject.SetActive(true);
		// Speed is the only row with a negative form: -0.5 becomes "-50%", with no plus sign.
		if(speedVal==0)
		{
			speedTB.Reposition();
			speedTB.gameObject.SetActive(false);
		}
		else if(speedVal >0 && speedVal <1)
		{
			_speedVal.text="+"+speedVal*100+"%";//整体显示速度
			speedTB.Reposition();
		}
		else if(speedVal >=1)
		{
			_speedVal.text="+"+speedVal;
			speedTB.Reposition();
		}
		else if(speedVal>= -1 && speedVal <0)
		{
			_speedVal.text=speedVal*100+"%";//整体显示速度
			speedTB.Reposition();
		}
		// This trailing Reposition runs on every path, including after the zero case has hidden
		// the table.
		speedTB.Reposition();
		//---------------------------------------------------生命穿透
		HPTB.gameObject.SetActive(true);
		if(HP==0)
		{
			HPTB.Reposition();
			HPTB.gameObject.SetActive(false);
		}
		else if(HP >0 && HP <1)
		{
			_HP.text="+"+HP*100+"%";//物理攻击强度
			HPTB.Reposition();
		}
		else if(HP >=1)
		{
			_HP.text="+"+HP;
			HPTB.Reposition();
		}
		HPTB.Reposition ();
		//---------------------------------------------------攻击距离
		HitdistanceTB.gameObject.SetActive (true);
		if (Hitdistance == 0)
		{
			HitdistanceTB.Reposition();
			HitdistanceTB.gameObject.SetActive(false);
		}
		else if (Hitdistance > 0 && Hitdistance < 1)
		{
			_Hitdistance.text="+"+Hitdistance*100+"%";//攻击距离
			HitdistanceTB.Reposition();
		}
		else if(Hitdistance>=1)
		{
			_Hitdistance.text="+"+Hitdistance;
			HitdistanceTB.Reposition();
		}
		HitdistanceTB.Reposition ();
		//---------------------------------------------------攻击速度
		HitspeedTB.gameObject.SetActive (true);
		if (Hitspeed == 0) 
		{
			HitspeedTB.Reposition();
			HitspeedTB.gameObject.SetActive(false);
		}
		else if (Hitspeed > 0)
		{
			// Any positive attack speed prints as a percentage, so 1.5 becomes "+150%".
			_Hitspeed.text="+"+Hitspeed*100+"%";//攻击速度
			HitspeedTB.Reposition();
		}
		HitspeedTB.Reposition ();
		//---------------------------------------------------攻击暴击
		criticalTB.gameObject.SetActive (true);
		if (critical == 0)
		{
			criticalTB.Reposition();
			criticalTB.gameObject.SetActive(false);
		}
		else if (critical > 0 && critical < 1)
		{
			// Only fractions get text here, e.g. 0.5 shows "+50%".
			_critical.text="+"+critical*100+"%";//攻击暴击
			criticalTB.Reposition();
		}
		criticalTB.Reposition ();
		
		//---------------------------------------------------攻击物理区间
		if(attackVal!=0)
		{
			attackContent.SetActive(true);
			// Weapons show a range from attackVal to ATKH, e.g. 12 and 18 give "12-18".
			ATKVAL.text=attackVal.ToString()+"-"+ATKH.ToString();
		}
		else
			attackContent.SetActive(false);
		
		// This runs after the block above, so for non-weapons the range is hidden even when
		// attackVal is non-zero; that value went to the damage row instead.
		if(itemtype!=ItemType_Enmum.weapon.ToString())//非武器关闭物理区间
		{
			attackContent.SetActive(false);
		}
		
		//---------------------------------------------------物理防御、魔法防御区块
		if(defenseVal!=0)//显示魔攻区块
		{
			DEFVAL.text=defenseVal.ToString();
			defenseContent.SetActive(true);
		}
		else//关闭魔攻区块
			defenseContent.SetActive(false);
		
		//---------------------------------------------------金钱区块
		moneyContent.SetActive (true);
		// from is compared with enum names as strings. A value that matches none of them leaves
		// the money block shown and the upgrade button unchanged.
		if (from==ItemSlotEnum.Store.ToString()) 
		{
			MON.text=mon.ToString();
			UpgradeBtn.gameObject.SetActive(false);//商店升级按钮关闭
		}
		else if(from==ItemSlotEnum.Pack.ToString())
		{
			if(Global.EquipmentShopStatus==EquipmentAndShopStaus.Shop)//shop页面包装
			{
				// Integer division: a price of 255 shows 25. Items above level zero use the
				// upgrade cost for that item number and level instead.
				if(itLv==0)
					MON.text=(mon/10).ToString();
				else
					MON.text =(Item_cloth_upgrade.CostMoney(iNo,itLv)/10).ToString();
					// This line sits outside the else, so it runs for every pack item while the
					// shop status is active.
					UpgradeBtn.gameObject.SetActive (false);
			}
			else if(Global.EquipmentShopStatus==EquipmentAndShopStaus.Equipment)//背包页面
			{
				moneyContent.SetActive(false);//关闭背包金钱显示
				if(canUp)//只有物品可升级才显示升级按钮
					UpgradeBtn.gameObject.SetActive (true);
				else
					UpgradeBtn.gameObject.SetActive(false);
			}
		}
		else if(from==ItemSlotEnum.Hero.ToString())
		{
			moneyContent.SetActive(false);
			if(canUp)//只有物品可升级才显示升级按钮
				UpgradeBtn.gameObject.SetActive (true);
			else
				UpgradeBtn.gameObject.SetActive(false);
		}
		//---------------------------------------------------重排
		rightGD.Reposition ();//最右表格的整列
		uitable.Reposition ();
		uitable.transform.localPosition =new Vector3(30.56052f,-118.316f,0f);//定义描述框位置
		//---------------------------------------------------who can carry
		string[] a = whocancarry.Split (',');
		if (a.Length==1) 
		{
			whosMain.transform.localPosition =new Vector3(-46.70313f,whosMain.transform.localPosition.y,whosMain.transform.localPosition.z);
		}
		else if(a.Length==2)
		{
			whosMain.transform.localPosition =new Vector3(-76.70313f,whosMain.transform.localPosition.y,whosMain.transform.localPosition.z);
		}
		else
		{
			whosMain.transform.localPosition =new Vector3(-106.70313f,whosMain.transform.localPosition.y,whosMain.transform.localPosition.z);
		}

		
		
		// Icons are chosen by substring search on the whole string, not by the split entries, so
		// spacing around the commas does not matter.
		if (whocancarry.IndexOf ("Avery")>=0)
		{
			averyico.gameObject.SetActive(true);
		}
		else
		{
			averyico.gameObject.SetActive(false);
		}
		
		if (whocancarry.IndexOf ("Jessie")>=0)
		{
			jesseiico.gameObject.SetActive(true);
		}
		else
		{
			jesseiico.gameObject.SetActive(false);
		}
		
		if (whocancarry.IndexOf ("Aaron")>=0)
		{
			aaronico.gameObject.SetActive(true);
		}
		else
		{
			aaronico.gameObject.SetActive(false);
		}
		
		// Repositions the carrier grid after its icons change, then refreshes the panel cached in
		// Start.
		whosMain.Reposition ();
		conspanl.Refresh ();
	}

	/// <summary>
	/// Takes the same parameters and passes them through unchanged to show2.
	/// </summary>
	public void show(string from,string itemtype,string _itemName,string itemColor,string _txt,
	                 float attackVal,float defenseVal,float speedVal,
	                 float HP,float Hitdistance,float Hitspeed,float critical,float ATKH,int mon,bool canUp,
	                 int itLv,int iNo,
	                 string whocancarry,float PhysicalResist,float MagicResist)
	{
		show2 (from, itemtype, _itemName, itemColor, _txt, attackVal, defenseVal, speedVal, HP, Hitdistance, Hitspeed, critical, ATKH, mon, canUp, itLv, iNo, whocancarry, PhysicalResist, MagicResist);
	}
		
}
