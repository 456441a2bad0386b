/*
 * Switches the equipment screen between three heroes and fills the equipped-item slots for the
 * chosen one. showHero highlights one HeadBtn, moves that hero's model on screen and the others
 * aside, loads the hero's gear through getCharcterItems, then refreshes the detail text for the
 * selected item. getCharcterItems also tints package items red when the hero is not listed as able
 * to carry them. Update hides any model whose world x is below -0.5 while the equipment view is
 * active and _main reports done.
 */
using UnityEngine;

public class Head : MonoBehaviour {

	/// <summary>
	/// 1, 2 and 3 select Avery, Jessie and Aaron; other values show none.
	/// </summary>
	public			int				NowHero;
	public 			HeadBtn 		C1;
	public 			HeadBtn 		C2;
	public 			HeadBtn 		C3;
	
	//3个人物
	public  		main 			_main;
	public 			GameObject 		Avery;
	public 			GameObject		Jessie;
	public 			GameObject		Aaron;
	
	public			ItemSlot		Cloth_slot;
	public			ItemSlot		Weapon_slot;
	public			ItemSlot		Head_slot;
	public			ItemSlot		RingLeft;
	public			ItemSlot		RingRight;

	
	private PlayerItem 				PlayerItem;

	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Refreshes only the HeroItemShow of the hero in NowHero; values outside 1 to 3 do nothing.
	/// </summary>
	public  void heroitemshow(){
		if(NowHero==1){
			HeroItemShow HIS=Avery.GetComponent<HeroItemShow>();
			HIS.Refreash();
		}else if(NowHero==2){
			HeroItemShow HIS=Jessie.GetComponent<HeroItemShow>();
			HIS.Refreash();
		}else if(NowHero==3){
			HeroItemShow HIS=Aaron.GetComponent<HeroItemShow>();
			HIS.Refreash();
		}
	}
	
	public void showHero(int flag){
		NowHero=flag;
		if(flag==1){
			C2.close();
			C3.close();
			C1.show();
			// The chosen hero moves to local x 286.3 and the others to -286.3; Update then sets
			// each one active or not by its world x.
			Avery.transform.localPosition=new Vector3(286.2983f,-110.6907f,-19.375f);
			Jessie.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			Aaron.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			getCharcterItems(CharecterEnum.Avery);
		}else if(flag==2){
			C3.close();
			C1.close();
			C2.show();
			Avery.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			Jessie.transform.localPosition=new Vector3(271.8368f,-110.6907f,-19.375f);
			Aaron.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			getCharcterItems(CharecterEnum.Jessie);
		}else if(flag==3){
			C1.close();
			C2.close();
			C3.show();
			Jessie.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			Aaron.transform.localPosition=new Vector3(271.8368f,-110.6907f,-19.375f);
			Avery.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			getCharcterItems(CharecterEnum.Aaron);
		}else{
			Jessie.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			Aaron.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			Avery.transform.localPosition=new Vector3(-286.2983f,-110.6907f,-19.375f);
			C1.close();
			C2.close();
			C3.close();
		}



		// Refreshes the detail panel for the selected slot after the switch.
		if(Global.ItemSelectedBg.slot!=null){
			
			if(Global.ItemSelectedBg.slot.uibtn.isenb){
				int 	itemLevel=Global.ItemSelectedBg.slot.itLv;
				int 	itemNO= Global.ItemSelectedBg.slot.TItem.INo;
				bool	isup=false;
				Item_cloth_upgrade ICU=new Item_cloth_upgrade();		
				
				// Upgrade details appear only when upgrade data exists for this item number and
				// level and the level is below maxLv; otherwise the panel is left as it is.
				if(ICU.Getdata(itemNO,itemLevel)){
                    if (Global.ItemSelectedBg.slot.TItem.maxLv > Global.ItemSelectedBg.slot.itLv)
                    {
					    isup=true;
					    Global.TextContent.show(
						    Global.ItemSelectedBg.slot.from.ToString(),
						    Global.ItemSelectedBg.slot.TItem.itemtype.ToString(),
						    Global.ItemSelectedBg.slot.TItem.thisitem.ToString(),
						    Global.ItemSelectedBg.slot.TItem.itemColor,
						    Global.ItemSelectedBg.slot.TItem.txt,
						    ICU.attackValueL,
						    ICU.defenseValue,
						    ICU.speedValue,
						    ICU.HPValue,
						    ICU.attackDistance,
						    ICU.attackSpeed,
						    ICU.critical,
						    ICU.attackValueH,
						    ICU.cost,isup, itemLevel,itemNO,Global.ItemSelectedBg.slot.TItem.whocancarry,ICU.PhysicalResist,ICU.MagicResist);										
				    }
				}
			}else{
				// A selected slot with a disabled button hides the detail panel.
				Global.TextContent.show(false);
			}
			
		}else{
			Global.TextContent.show(false);
		}
	}
	
	/// <summary>
	/// Builds PlayerItem from the hero's saved item list, then sets each of the five equipment
	/// slots. A filled slot gets its item, its level and an enabled button; an empty one gets a
	/// placeholder sprite, level 0 and a disabled button.
	/// </summary>
	private void getCharcterItems(CharecterEnum charcter){
		if(charcter==CharecterEnum.Avery){
			PlayerItem = new PlayerItem(Global.Items_Avery);
		}else if(charcter==CharecterEnum.Jessie){
			PlayerItem = new PlayerItem(Global.Items_Jessie);
		}else if(charcter==CharecterEnum.Aaron){
			PlayerItem = new PlayerItem(Global.Items_Aaron);
		}
		
		Weapon_slot.charcter=charcter;
		// A slot holding Item_Enmum.None counts as empty.
		if(PlayerItem.weapon.thisitem!=Item_Enmum.None){
			
			Weapon_slot.uibtn.isenb=true;
			Weapon_slot.setItem(new Item_cloth(PlayerItem.weapon.INo));
			Weapon_slot.itLv=PlayerItem.weapon.Lv;
			
		}else{			
			Weapon_slot.icon.spriteName="WeaponNone";
			Weapon_slot.uibtn.isenb=false;
			Weapon_slot.itLv=0;	
		}
		
		Cloth_slot.charcter=charcter;
		if(PlayerItem.cloth.thisitem!=Item_Enmum.None){
			
			Cloth_slot.uibtn.isenb=true;
			Cloth_slot.itLv = PlayerItem.cloth.Lv;
			Cloth_slot.setItem(new Item_cloth(PlayerItem.cloth.INo));
			
		}else{					 
			Cloth_slot.icon.spriteName="ClothNone";
			Cloth_slot.itLv=0;
			Cloth_slot.uibtn.isenb=false;
		}
		
		Head_slot.charcter=charcter;
		if(PlayerItem.headItem.thisitem!=Item_Enmum.None){			
			Head_slot.uibtn.isenb=true;
			Head_slot.itLv =PlayerItem.headItem.Lv;
			Head_slot.setItem(new Item_cloth(PlayerItem.headItem.INo));
			
		}else{			
			Head_slot.itLv=0;
			Head_slot.icon.spriteName="HeadNone";
			Head_slot.uibtn.isenb=false;
		}
		
		RingLeft.charcter=charcter;
		if(PlayerItem.JewelryL.thisitem!=Item_Enmum.None){
			RingLeft.uibtn.isenb=true;
			RingLeft.itLv =PlayerItem.JewelryL.Lv;
			RingLeft.setItem(new Item_cloth(PlayerItem.JewelryL.INo));
		}else{			
			RingLeft.icon.spriteName="RingNone";
			RingLeft.uibtn.isenb=false;
			RingLeft.itLv=0;
		}
		
		RingRight.charcter=charcter;
		if(PlayerItem.JewelryR.thisitem!=Item_Enmum.None){
			
			RingRight.uibtn.isenb=true;
			RingRight.itLv=PlayerItem.JewelryR.Lv;
			RingRight.setItem(new Item_cloth(PlayerItem.JewelryR.INo));
			
		}else{
			RingRight.itLv=0;
			RingRight.icon.spriteName="RingNone";
			RingRight.uibtn.isenb=false;
		}
		
		// Marks package items the hero cannot wear. whocancarry is searched as plain text for the
		// hero name, so the name found anywhere in the string counts. Slots with a null
		// whocancarry or a disabled button keep their tint.
		foreach(ItemSlot itemslot in PackageStorage.mItems){
			if(itemslot.uibtn.isenb && itemslot.TItem.whocancarry!=null){
				
				if(itemslot.TItem.whocancarry.IndexOf(charcter.ToString())==-1){
					
					itemslot.isred=true;	
				}else{
					
					itemslot.isred=false;	
				}
				itemslot.turenColor();
		}
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only while the equipment view is active and _main.isdone; otherwise the models keep
		// their active state.
		if(Global.EquipmentShopStatus==EquipmentAndShopStaus.Equipment && _main.isdone){
			if(Avery.transform.position.x>=-0.5){
				Avery.gameObject.SetActive(true);
			}else{
				Avery.gameObject.SetActive(false);
			}
			
			if(Jessie.transform.position.x>=-0.5){
				Jessie.gameObject.SetActive(true);
			}else{
				Jessie.gameObject.SetActive(false);
			}
			
			if(Aaron.transform.position.x>=-0.5){
				Aaron.gameObject.SetActive(true);
			}else{
				Aaron.gameObject.SetActive(false);
			}	
		}
	}

}
