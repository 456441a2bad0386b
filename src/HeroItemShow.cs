/*
 * Builds a hero's displayed stats and model each time the object is enabled. For Jessie, Aaron and
 * Avery, Refreash takes that character's saved item set and calls getItemValue. getItemValue first
 * has getHeroInfo reload level, experience and base stats from Global.HeroInfo and the level
 * template. It then folds each stat of the five equipped pieces (weapon, head item, cloth and two
 * jewelry slots) into those fields, and swaps the cloth and weapon models under their containers.
 * The level, experience, HP, attack range, defense and critical are then pushed to heroinfo. Base
 * values are reloaded before every fold, so repeated refreshes do not stack bonuses.
 */
using UnityEngine;

public class HeroItemShow : MonoBehaviour {
	/// <summary>
	/// Chooses whose save entry, item set and model offsets are used; only Jessie, Aaron and Avery
	/// load items and models here.
	/// </summary>
	public CharecterEnum Chartcer;
	
	public HeroTextContent heroinfo;
	/// <summary>
	/// Level, overwritten from the save entry during a refresh; otherwise the serialized value is
	/// what gets displayed.
	/// </summary>
	public int Lv;
	//内容
	public int Exp;
	/// <summary>
	/// Experience needed for the current level, taken from the level template; it is the
	/// denominator of the experience bar.
	/// </summary>
	public int ExpBase;
	/// <summary>
	/// Final HP after items; it is set equal to HPValueBase once all five pieces are folded in.
	/// </summary>
	public float HPValue;
	/// <summary>
	/// Running HP total: it starts at the template value and accumulates item bonuses, and it is
	/// what gets displayed, truncated to int.
	/// </summary>
	public float HPValueBase;
	/// <summary>
	/// Low end of the attack range; only the weapon's flat bonus (1 or more) raises it, and the
	/// other pieces' flat values go to damage instead.
	/// </summary>
	public float attackValueL;
	/// <summary>
	/// High end of the attack range; flat and fractional bonuses from all five pieces apply.
	/// </summary>
	public float attackValueH;
	public float defenseValue;
	public float speedValue;
	public float attackDistance;
	public float attackSpeed;
	public float critical;
	public float PhysicalResist;
	public float MagicResist;
	/// <summary>
	/// Sum of flat (1 or more) attackValueL bonuses from the head item, cloth and jewelry; reset to
	/// 0 on each refresh.
	/// </summary>
	public float damage;
	/// <summary>
	/// Sum of fractional (between 0 and 1) attackValueL bonuses from all five pieces; this class
	/// adds to it but never multiplies it into another stat.
	/// </summary>
	public float damageLv;
    //衣服
	public GameObject clothContainer;
    //武器容器
	public GameObject wuqiContainerLeft;
	/// <summary>
	/// Optional second weapon container; it is null-checked before each use.
	/// </summary>
	public GameObject wuqiContainerRight;
	
	/// <summary>
	/// Equipped item set for the current character, rebuilt on each refresh from the matching
	/// Global item list.
	/// </summary>
	private PlayerItem _PlayerItem{get;set;}
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Recomputes on every enable, so the panel reflects equipment changed while it was hidden.
	/// </summary>
	void OnEnable(){
        Refreash();
	}
	//读取信息
	public void Refreash(){
        // Other characters skip loading entirely and display whatever the fields already hold.
        if (Chartcer == CharecterEnum.Jessie)
        {
            _PlayerItem = new PlayerItem(Global.Items_Jessie);
            getItemValue();
        }
        else if (Chartcer == CharecterEnum.Aaron)
        {
            _PlayerItem = new PlayerItem(Global.Items_Aaron);
            getItemValue();
        }
        else if (Chartcer == CharecterEnum.Avery)
        {
            _PlayerItem = new PlayerItem(Global.Items_Avery);
            getItemValue();
        }
        // HPValueBase is truncated to int, and attack is shown as "low-high", e.g. 12 and 18 give
        // "12-18".
        heroinfo.show(Chartcer.ToString(), Lv, Exp, ExpBase, (int)HPValueBase, attackValueL.ToString() + "-" + attackValueH.ToString(),defenseValue.ToString(),critical);
	}

	void getItemValue(){
		// Must run first: it reloads base stats so the additions below start from template values,
		// not from the previous refresh.
		getHeroInfo();
		//武器HPValue
		if(_PlayerItem.weapon.HPValue>=1f)
		{
			HPValueBase=HPValueBase+_PlayerItem.weapon.HPValue;
		}
		else if(_PlayerItem.weapon.HPValue>0&&_PlayerItem.weapon.HPValue<1f)
		{
			HPValueBase=HPValueBase+HPValueBase*_PlayerItem.weapon.HPValue;
		}
		//帽子HPValue
		if(_PlayerItem.headItem.HPValue>=1f)
		{
			HPValueBase=HPValueBase+_PlayerItem.headItem.HPValue;
		}
		else if(_PlayerItem.headItem.HPValue>0&&_PlayerItem.headItem.HPValue<1f)
		{
			HPValueBase=HPValueBase+HPValueBase*_PlayerItem.headItem.HPValue;
		}
		//衣服HPValue
		if(_PlayerItem.cloth.HPValue>=1f)
		{
			HPValueBase=HPValueBase+_PlayerItem.cloth.HPValue;
		}
			else if(_PlayerItem.cloth.HPValue>0&&_PlayerItem.cloth.HPValue<1f)
		{
			HPValueBase=HPValueBase+HPValueBase*_PlayerItem.cloth.HPValue;
		}
		//左戒指HPValue
		if(_PlayerItem.JewelryL.HPValue>=1f)
		{
			HPValueBase=HPValueBase+_PlayerItem.JewelryL.HPValue;
		}
		else if(_PlayerItem.JewelryL.HPValue>0&&_PlayerItem.JewelryL.HPValue<1f)
		{
			HPValueBase=HPValueBase+HPValueBase*_PlayerItem.JewelryL.HPValue;
		}
		//右戒指HPValue
		if(_PlayerItem.JewelryR.HPValue>=1f)
		{
			HPValueBase=HPValueBase+_PlayerItem.JewelryR.HPValue;
		}
		else if(_PlayerItem.JewelryR.HPValue>0&&_PlayerItem.JewelryR.HPValue<1f)
		{
			HPValueBase=HPValueBase+HPValueBase*_PlayerItem.JewelryR.HPValue;
		}
		// Publishes the finished HP total.
		HPValue=HPValueBase;
		//武器attackValueL
		if(_PlayerItem.weapon.attackValueL>=1f)
		{
			attackValueL=attackValueL+_PlayerItem.weapon.attackValueL;
		}
		else if(_PlayerItem.weapon.attackValueL>0&&_PlayerItem.weapon.attackValueL<1f)
		{
			damageLv=damageLv+_PlayerItem.weapon.attackValueL;
		}
		//帽子attackValueL
		if(_PlayerItem.headItem.attackValueL>=1f)
		{
			damage=damage+_PlayerItem.headItem.attackValueL;
		}
		else if(_PlayerItem.headItem.attackValueL>0&&_PlayerItem.headItem.attackValueL<1f)
		{
			damageLv=damageLv+_PlayerItem.headItem.attackValueL;
		}
		//衣服attackValueL
		if(_PlayerItem.cloth.attackValueL>=1f)
		{
			damage=damage+_PlayerItem.cloth.attackValueL;
		}
		else if(_PlayerItem.cloth.attackValueL>0&&_PlayerItem.cloth.attackValueL<1f)
		{
			damageLv=damageLv+_PlayerItem.cloth.attackValueL;
		}
		//左戒指attackValueL
		if(_PlayerItem.JewelryL.attackValueL>=1f)
		{
			damage=damage+_PlayerItem.JewelryL.attackValueL;
		}
		else if(_PlayerItem.JewelryL.attackValueL>0&&_PlayerItem.JewelryL.attackValueL<1f)
		{
			damageLv=damageLv+_PlayerItem.JewelryL.attackValueL;
		}
		//右戒指attackValueL
		if(_PlayerItem.JewelryR.attackValueL>=1f)
		{
			damage=damage+_PlayerItem.JewelryR.attackValueL;
		}
		else if(_PlayerItem.JewelryR.attackValueL>0&&_PlayerItem.JewelryR.attackValueL<1f)
		{
			damageLv=damageLv+_PlayerItem.JewelryR.attackValueL;
		}
		//武器attackValueH
		if(_PlayerItem.weapon.attackValueH>=1f)
		{
			attackValueH=attackValueH+_PlayerItem.weapon.attackValueH;
		}
		else if(_PlayerItem.weapon.attackValueH>0&&_PlayerItem.weapon.attackValueH<1f)
		{
			attackValueH=attackValueH+attackValueH*_PlayerItem.weapon.attackValueH;
		}
		//帽子attackValueH
		if(_PlayerItem.headItem.attackValueH>=1f)
		{
			attackValueH=attackValueH+_PlayerItem.headItem.attackValueH;
		}
		else if(_PlayerItem.headItem.attackValueH>0&&_PlayerItem.headItem.attackValueH<1f)
		{
			attackValueH=attackValueH+attackValueH*_PlayerItem.headItem.attackValueH;
		}
		//衣服attackValueH
		if(_PlayerItem.cloth.attackValueH>=1f)
		{
			attackValueH=attackValueH+_PlayerItem.cloth.attackValueH;
		}
		else if(_PlayerItem.cloth.attackValueH>0&&_PlayerItem.cloth.attackValueH<1f)
		{
			attackValueH=attackValueH+attackValueH*_PlayerItem.cloth.attackValueH;
		}
		//左戒指
		if(_PlayerItem.JewelryL.attackValueH>=1f)
		{
			attackValueH=attackValueH+_PlayerItem.JewelryL.attackValueH;
		}
		else if(_PlayerItem.JewelryL.attackValueH>0&&_PlayerItem.JewelryL.attackValueH<1f)
		{
			attackValueH=attackValueH+attackValueH*_PlayerItem.JewelryL.attackValueH;
		}
		//右戒指
		if(_PlayerItem.JewelryR.attackValueH>=1f)
		{
			attackValueH=attackValueH+_PlayerItem.JewelryR.attackValueH;
		}
		else if(_PlayerItem.JewelryR.attackValueH>0&&_PlayerItem.JewelryR.attackValueH<1f)
		{
			attackValueH=attackValueH+attackValueH*_PlayerItem.JewelryR.attackValueH;
		}
		
		//武器
		if(_PlayerItem.weapon.defenseValue!=0)
		{
			defenseValue=defenseValue+_PlayerItem.weapon.defenseValue;
		}
		//帽子
		if(_PlayerItem.headItem.defenseValue!=0)
		{
			defenseValue=defenseValue+_PlayerItem.headItem.defenseValue;
		}
		//衣服
		if(_PlayerItem.cloth.defenseValue!=0)
		{
			defenseValue=defenseValue+_PlayerItem.cloth.defenseValue;
		}
		//左戒指
		if(_PlayerItem.JewelryL.defenseValue!=0)
		{
			defenseValue=defenseValue+_PlayerItem.JewelryL.defenseValue;
		}
		//右戒指
		if(_PlayerItem.JewelryR.defenseValue!=0)
		{
			defenseValue=defenseValue+_PlayerItem.JewelryR.defenseValue;
		}
		if(defenseValue<0f)
		{
			defenseValue=0f;
		}
		//武器速度
		if(_PlayerItem.weapon.speedValue!=0)
		{
			speedValue=speedValue+speedValue*_PlayerItem.weapon.speedValue;
		}
		//帽子速度
		if(_PlayerItem.headItem.speedValue!=0)
		{
			speedValue=speedValue+speedValue*_PlayerItem.headItem.speedValue;
		}
		//衣服速度
		if(_PlayerItem.cloth.speedValue!=0)
		{
			speedValue=speedValue+speedValue*_PlayerItem.cloth.speedValue;
		}
		//左戒指速度
		if(_PlayerItem.JewelryL.speedValue!=0)
		{
			speedValue=speedValue+speedValue*_PlayerItem.JewelryL.speedValue;
		}
		//右戒指速度
		if(_PlayerItem.JewelryR.speedValue!=0)
		{
			speedValue=speedValue+speedValue*_PlayerItem.JewelryR.speedValue;
		}
		//武器攻击范围
		if(_PlayerItem.weapon.attackDistance!=0)
		{
			attackDistance=attackDistance+attackDistance*_PlayerItem.weapon.attackDistance;
		}
		//帽子攻击范围
		if(_PlayerItem.headItem.attackDistance!=0)
		{
			attackDistance=attackDistance+attackDistance*_PlayerItem.headItem.attackDistance;
		}
		//衣服攻击范围
		if(_PlayerItem.cloth.attackDistance!=0)
		{
			attackDistance=attackDistance+attackDistance*_PlayerItem.cloth.attackDistance;
		}
		//左戒指攻击范围
		if(_PlayerItem.JewelryL.attackDistance!=0)
		{
			attackDistance=attackDistance+attackDistance*_PlayerItem.JewelryL.attackDistance;
		}
		//右戒指攻击范围
		if(_PlayerItem.JewelryR.attackDistance!=0)
		{
			attackDistance=attackDistance+attackDistance*_PlayerItem.JewelryR.attackDistance;
		}
		//武器攻击速度
		if(_PlayerItem.weapon.attackSpeed!=0)
		{
			attackSpeed=attackSpeed+attackSpeed*_PlayerItem.weapon.attackSpeed;
		}
		//帽子攻击速度
		if(_PlayerItem.headItem.attackSpeed!=0)
		{
			attackSpeed=attackSpeed+attackSpeed*_PlayerItem.headItem.attackSpeed;
		}
		//衣服攻击速度
		if(_PlayerItem.cloth.attackSpeed!=0)
		{
			attackSpeed=attackSpeed+attackSpeed*_PlayerItem.cloth.attackSpeed;
		}
		//左戒指攻击速度
		if(_PlayerItem.JewelryL.attackSpeed!=0)
		{
			attackSpeed=attackSpeed+attackSpeed*_PlayerItem.JewelryL.attackSpeed;
		}
		//右戒指攻击速度
		if(_PlayerItem.JewelryR.attackSpeed!=0)
		{
			attackSpeed=attackSpeed+attackSpeed*_PlayerItem.JewelryR.attackSpeed;
		}
		//武器暴击
		if(_PlayerItem.weapon.critical!=0)
		{
			critical=critical+_PlayerItem.weapon.critical;
		}
		//帽子暴击
		if(_PlayerItem.headItem.critical!=0)
		{
			critical=critical+_PlayerItem.headItem.critical;
		}
		//衣服暴击
		if(_PlayerItem.cloth.critical!=0)
		{
			critical=critical+_PlayerItem.cloth.critical;
		}
		//左戒指暴击
		if(_PlayerItem.JewelryL.critical!=0)
		{
			critical=critical+_PlayerItem.JewelryL.critical;
		}
		//右戒指暴击
		if(_PlayerItem.JewelryR.critical!=0)
		{
			critical=critical+_PlayerItem.JewelryR.critical;
		}
		//武器物抗
		if(_PlayerItem.weapon.PhysicalResist>0)
		{
			PhysicalResist=PhysicalResist+_PlayerItem.weapon.PhysicalResist;
		}
		//帽子物抗
		if(_PlayerItem.headItem.PhysicalResist>0)
		{
			PhysicalResist=PhysicalResist+_PlayerItem.headItem.PhysicalResist;
		}
		//衣服物抗
		if(_PlayerItem.cloth.PhysicalResist>0)
		{
			PhysicalResist=PhysicalResist+_PlayerItem.cloth.PhysicalResist;
		}
		//左戒指物抗
		if(_PlayerItem.JewelryL.PhysicalResist>0)
		{
			PhysicalResist=PhysicalResist+_PlayerItem.JewelryL.PhysicalResist;
		}
		//右戒指物抗
		if(_PlayerItem.JewelryR.PhysicalResist>0)
		{
			PhysicalResist=PhysicalResist+_PlayerItem.JewelryR.PhysicalResist;
		}
		//武器魔抗
		if(_PlayerItem.weapon.MagicResist>0)
		{
			MagicResist=MagicResist+_PlayerItem.weapon.MagicResist;
		}
		//帽子魔抗
		if(_PlayerItem.headItem.MagicResist>0)
		{
			MagicResist=MagicResist+_PlayerItem.headItem.MagicResist;
		}
		//衣服魔抗
		if(_PlayerItem.cloth.MagicResist>0)
		{
			MagicResist=MagicResist+_PlayerItem.cloth.MagicResist;
		}
		//左戒指魔抗
		if(_PlayerItem.JewelryL.MagicResist>0)
		{
			MagicResist=MagicResist+_PlayerItem.JewelryL.MagicResist;
		}
		//右戒指魔抗
		if(_PlayerItem.JewelryR.MagicResist>0)
		{
			MagicResist=MagicResist+_PlayerItem.JewelryR.MagicResist;
		}

        //衣服装备加载
		if(_PlayerItem.cloth.thisitem!=Item_Enmum.None)
		{
            //隐藏当前衣服
			foreach(Transform defChild in clothContainer.transform) {
				defChild.gameObject.SetActive(false);
			}
			string resName=_PlayerItem.clothPrefab;
			// Level picks the prefab variant by suffix: 9 or more appends "9", above 3 but below 9
			// appends "4", and 3 or less uses the bare name. For example, level 5 loads
			// clothPrefab + "4".
			if(_PlayerItem.cloth.Lv>=9)
			{
				resName=resName+"9";
			}
			else if(_PlayerItem.cloth.Lv>3)
			{
				resName=resName+"4";
			}
			GameObject MyPrefab1=(GameObject)Instantiate(Resources.Load(resName));
			// Assigning transform.parent keeps the world transform, so the local position,
			// rotation and scale set below are needed to seat the model in the container.
			MyPrefab1.transform.parent=clothContainer.transform;
            // Offsets, rotations and scales are set per character and, for Avery and Aaron, per
            // item, to fit each cloth model to the body; unlisted items use the character's
            // default placement.
            if (Chartcer == CharecterEnum.Jessie)
            {
                MyPrefab1.transform.localPosition = new Vector3(0, 0, -6.566942E-08f);
                MyPrefab1.transform.localRotation = Quaternion.identity;
                MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
                
            }
            else if (Chartcer == CharecterEnum.Avery)
            {
                if (_PlayerItem.cloth.thisitem == Item_Enmum.co_ParkourJacket)
                {
                    MyPrefab1.transform.localPosition = new Vector3(-0.06196982f, 0.1065629f, 0f);
                    MyPrefab1.transform.localRotation = Quaternion.identity;
                    MyPrefab1.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                }
                else if (_PlayerItem.cloth.thisitem == Item_Enmum.co_ElvenRobe)
                {
                    MyPrefab1.transform.localPosition = new Vector3(0.05329829f, 0.1004958f, 0f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 352.1387f));
                    MyPrefab1.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                else if (_PlayerItem.cloth.thisitem == Item_Enmum.co_ArmoroftheMaster)
                {
                    MyPrefab1.transform.localPosition = new Vector3(-0.0807649f, 0.07852277f, 0f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 353.606f));
                    MyPrefab1.transform.localScale = new Vector3(0.95f, 0.9f, 0.95f);
                }
                else if (_PlayerItem.cloth.thisitem == Item_Enmum.co_HolyRobe)
                {
                    MyPrefab1.transform.localPosition = new Vector3(-0.05376603f, 0.07580987f, 0f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    MyPrefab1.transform.localScale = new Vector3(0.95f, 0.92f, 0.95f);
                }
                else if (_PlayerItem.cloth.thisitem == Item_Enmum.co_CloakoftheImmortal)
                {
                    MyPrefab1.transform.localPosition = new Vector3(-0.003636822f, 0.1463081f, 0f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 355.962f));
                    MyPrefab1.transform.localScale = new Vector3(1f, 0.9f, 0.9f);
                }
                else
                {
                    MyPrefab1.transform.localPosition = new Vector3(0, 0, -5.048514E-07f);
                    MyPrefab1.transform.localRotation = Quaternion.identity;
                    MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else if (Chartcer == CharecterEnum.Aaron)
            {
                if (_PlayerItem.cloth.thisitem == Item_Enmum.co_CottonCoat)
                {
                    MyPrefab1.transform.localPosition = new Vector3(0.1980491f, -0.3559805f, -0.0001634862f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 7.964759f));
                    MyPrefab1.transform.localScale = new Vector3(1, 1.182296f, 1f);

                }
                else if (_PlayerItem.cloth.thisitem == Item_Enmum.co_LeatherArmor)
                {
                    MyPrefab1.transform.localPosition = new Vector3(-0.01798087f, -0.3139195f, 0f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 5.097406f));
                    MyPrefab1.transform.localScale = new Vector3(1, 1, 1f);

                }
                else if (_PlayerItem.cloth.thisitem == Item_Enmum.co_EnhancedLeatherArmor)
                {
                    MyPrefab1.transform.localPosition = new Vector3(-0.02933741f, -0.3592427f, -0.0001634862f);
                    MyPrefab1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 8.587198f));
                    MyPrefab1.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    MyPrefab1.transform.localPosition = new Vector3(0.1551427f, -0.2476167f, -1.915097E-07f);
                    MyPrefab1.transform.localRotation = Quaternion.identity;
                    MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
                }
            }
		}
		//还原没穿时
		else
		{
            //隐藏当前衣服
			foreach(Transform defChild in clothContainer.transform) {
				defChild.gameObject.SetActive(false);
			}
            // No cloth equipped: fall back to the character's A1 model from its cloth resource
            // folder, placed the same way as the default case above.
            if (Chartcer == CharecterEnum.Jessie)
            {
                GameObject MyPrefab1 = (GameObject)Instantiate(Resources.Load("cloth/Jessie/A1"));
                MyPrefab1.transform.parent = clothContainer.transform;
                MyPrefab1.transform.localPosition = new Vector3(0, 0, -6.566942E-08f);
                MyPrefab1.transform.localRotation = Quaternion.identity;
                MyPrefab1.transform.localScale = new Vector3(1, 1, 1);

            }
            else if (Chartcer == CharecterEnum.Avery)
            {
                GameObject MyPrefab1 = (GameObject)Instantiate(Resources.Load("cloth/Avery/A1"));
                MyPrefab1.transform.parent = clothContainer.transform;
                MyPrefab1.transform.localPosition = new Vector3(0, 0, -5.048514E-07f);
                MyPrefab1.transform.localRotation = Quaternion.identity;
                MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
            }
            else if (Chartcer == CharecterEnum.Aaron)
            {
                GameObject MyPrefab1 = (GameObject)Instantiate(Resources.Load("cloth/Aaron/A1"));
                MyPrefab1.transform.parent = clothContainer.transform;
                MyPrefab1.transform.localPosition = new Vector3(0.1551427f, -0.2476167f, -1.915097E-07f);
                MyPrefab1.transform.localRotation = Quaternion.identity;
                MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
            }
		}
		//武器装备加载
		if(_PlayerItem.weapon.thisitem!=Item_Enmum.None)
		{
			// A weapon is equipped: both containers are shown, but only the left one receives the
			// model.
			wuqiContainerLeft.SetActive(true);
			if(wuqiContainerRight!=null)
			{
				wuqiContainerRight.SetActive(true);
			}
            //法杖
            if (Chartcer == CharecterEnum.Avery)
			{
				
                foreach(Transform defChild in wuqiContainerLeft.transform) 
				{
					defChild.gameObject.SetActive(false);
				}
                // The weapon prefab variant uses the same level-suffix rule as the cloth, e.g.
                // level 9 loads weaponPrefab + "9".
                string resName = _PlayerItem.weaponPrefab;
                if (_PlayerItem.weapon.Lv >= 9)
                {
                    resName = resName + "9";
                }
                else if (_PlayerItem.weapon.Lv > 3)
                {
                    resName = resName + "4";
                }
                GameObject MyPrefab1 = (GameObject)Instantiate(Resources.Load(resName));
				MyPrefab1.transform.parent=wuqiContainerLeft.transform;
                MyPrefab1.transform.localPosition = new Vector3(0, 0, -4.136562E-07f);
                MyPrefab1.transform.localRotation = Quaternion.identity;
                MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
            }
            //短剑
            else if (Chartcer == CharecterEnum.Aaron)
			{
				foreach(Transform defChild in wuqiContainerLeft.transform) {
					defChild.gameObject.SetActive(false);
				}
                string resName = _PlayerItem.weaponPrefab;
                if (_PlayerItem.weapon.Lv >= 9)
                {
                    resName = resName + "9";
                }
                else if (_PlayerItem.weapon.Lv > 3)
                {
                    resName = resName + "4";
                }
				GameObject MyPrefab1=(GameObject)Instantiate(Resources.Load(resName));
				MyPrefab1.transform.parent=wuqiContainerLeft.transform;
				MyPrefab1.transform.localPosition = new Vector3(-0.3607883f, -0.1553078f, 0.0006299393f);
				// A zero rotation leaves the orientation that the model carried through the parent
				// change.
				MyPrefab1.transform.Rotate( new Vector3(0f,0f,0));
				MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
			}
            //大剑
            else if (Chartcer == CharecterEnum.Jessie)
			{
				foreach(Transform defChild in wuqiContainerLeft.transform) {
					defChild.gameObject.SetActive(false);
				}
                string resName = _PlayerItem.weaponPrefab;
                if (_PlayerItem.weapon.Lv >= 9)
                {
                    resName = resName + "9";
                }
                else if (_PlayerItem.weapon.Lv > 3)
                {
                    resName = resName + "4";
                }
                GameObject MyPrefab1 = (GameObject)Instantiate(Resources.Load(resName));
                // Rotated 325 degrees about z before parenting. Parenting keeps world orientation
                // and localRotation is not set afterwards, so this tilt stays on the model.
                MyPrefab1.transform.Rotate(new Vector3(0f, 0f, 325f));
				MyPrefab1.transform.parent=wuqiContainerLeft.transform;
				MyPrefab1.transform.localPosition = new Vector3(0, 0, (float)8.21352E-08);
				MyPrefab1.transform.localScale = new Vector3(1, 1, 1);
				
			}
		}
		else
		{
			// No weapon: hide both containers; the models already under them stay in place.
			if(wuqiContainerLeft!=null)
			{
				wuqiContainerLeft.SetActive(false);
			}
			if(wuqiContainerRight!=null)
			{
				wuqiContainerRight.SetActive(false);
			}
		}
		
	}
	//添加模板读档
    void getHeroInfo()
    {
        // Save entries are comma-separated; index 0 is read as the level and index 2 as the
        // experience.
        if (Global.HeroInfo.ContainsKey(Chartcer.ToString()))
        {
            string[] Data = Global.HeroInfo[Chartcer.ToString()].Split(',');
            // Only these characters take their level from the save; for any other character, the
            // serialized Lv is used for the template lookup.
            if (Chartcer == CharecterEnum.Avery || Chartcer == CharecterEnum.Aaron || Chartcer == CharecterEnum.Cavalry ||
            Chartcer == CharecterEnum.HammerThrower || Chartcer == CharecterEnum.Jessie || Chartcer == CharecterEnum.Swordsman)
            {
                Lv = int.Parse(Data[0]);
            }
            // The template for this character and level supplies the base stats and the experience
            // needed, which is why the level must be set first.
            PlayerInfo TemplateData = GetCharcterData.GetData(Chartcer, Lv);
            ExpBase = TemplateData.ExpBase;
			
            Exp = int.Parse(Data[2]);
			
            HPValueBase = TemplateData.HPValueBase;
            HPValue = HPValueBase;
            attackValueL = TemplateData.attackValueL;
            attackValueH = TemplateData.attackValueH;
            defenseValue = TemplateData.defenseValue;
            speedValue = TemplateData.speedValue;
            attackDistance = TemplateData.attackDistance;
            attackSpeed = TemplateData.attackSpeed;
            critical = TemplateData.critical;
            // Item-only stats are zeroed so that getItemValue rebuilds them from nothing.
            PhysicalResist = 0;
            MagicResist = 0;
            damage = 0;
            damageLv = 0;
        }
        else
        {
            // Missing entry: store a default of level 1 and experience 0, save it, then retry. The
            // retry finds the key and takes the branch above, so the recursion goes only one call
            // deep.
            Global.HeroInfo[Chartcer.ToString()] = "1,100,0";
            ES2.Save(Global.HeroInfo, "Global.HeroInfo", Global.JiaMisettings);
            getHeroInfo();
        }
    }
}
