/*
 * Shows a chest only while its TreasureNo is still in Global.boxes, and even then hides it 60% of
 * the time. When the collider named "Avery" enters, it stops that hero and finds the first free
 * package slot within the unlocked range. It then picks the item number, looks it up in the
 * Item_cloth table, adds it to the package and shows a popup. Finally it removes the chest from
 * Global.boxes and saves that list; with no free slot it shows an alert and plays the error sound
 * instead.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using System.Collections.Generic;

public class Treasure_Chest : MonoBehaviour 
{
	public int TreasureNo = 0;
	public int INO = 0;
	public int colorFlag = 0;
	
	public AudioClip err;
	public AudioClip pickup;
	
	UIButton btntep;
	
	List<int> rrr = new List<int>();
	void Start () {
		if(Global.boxes.Contains(TreasureNo)){
			// The integer Range returns 0 to 99, so values 0 to 59 hide the chest and only 40 of
			// 100 rolls leave it visible.
			if(UnityEngine.Random.Range(0,100)<60){
				gameObject.SetActive(false);
			}
		}else{
			gameObject.SetActive(false);
		}
	}
    void OnTriggerEnter(Collider other)
    {
		Debug.Log(other.name);
        if (other.name == "Avery")
        {
            //判定是否开启宝箱#############
            if (Global.boxes.Contains(TreasureNo))
            {
				CharecterBaseScript Hero = other.gameObject.GetComponent<CharecterBaseScript>();
				//停止avery的移动
				Hero.NavAge.Stop(false);
				Hero.runDone();
				Hero.isrun = false;
				Hero.currentStatus = CharecterStatusEnum.Idle;
				
				// Stays -1 when no free slot is found, which sends control to the package-full
				// branch.
				int tttflag = -1;
				int head=0;
				int tail=0;
				// ItemsUnLock 1, 2 or 3 searches the first 15, 30 or 45 slots; any other value
				// leaves tail at 0, so the loop is skipped and the package counts as full.
				if(Global.ItemsUnLock == 1){
					tail = 15;
				}else if(Global.ItemsUnLock==2){
					tail = 30;
				}else if(Global.ItemsUnLock==3){
					tail = 45;
				}
				for (int i = head ; i < tail; i++)
                {
                    btntep = PackageStorage.mItems[i].GetComponent<UIButton>();
                    // The first slot whose button has isenb false is taken as the empty slot.
                    if (btntep.isenb == false)
                    {
						tttflag = i;
                        break;
                    }
                }
				if (tttflag != -1)
                {
					var p = Expression.Parameter(typeof(Item_cloth), "aaa");
					Debug.Log (tttflag);
					// An INO of -1 means draw an item: the first entry of getoverItems(1,
					// colorFlag) replaces it, and the query below then matches that number.
					if(INO == -1){
					rrr = Global .getoverItems(1, colorFlag);

						INO = rrr[0];
					}
					Debug.Log (INO);
					// Builds aaa => aaa.INo == this.INO, reading the INO field through a constant
					// of this chest, so the filter compares against INO as set just above.
					List<Item_cloth> newss=new List<Item_cloth>(Global.DBM.Table<Item_cloth>()
					.Where(
						Expression.Lambda<Func<Item_cloth, bool>>
						(
							Expression.Equal( 

								Expression.Property(p, typeof(Item_cloth).GetMethod("get_INo", new Type[] {})),
								
								Expression.Field(
							Expression.Constant(this), typeof(Treasure_Chest).GetField("INO"))
							)
							,
							new ParameterExpression[] { p }
							)
							));
					if(newss.Count>0){
						Debug.Log(newss[0].thisitem+newss[0].itemColor);
					//增加找到的装备
					PackageStorage.addItems(tttflag,INO,newss[0].thisitem+newss[0].itemColor);
					}
					
					//弹出成功获得装备的界面
					GetItemTit ssss = ((GameObject)Instantiate(Resources.Load("UI/GetItemTit"))).GetComponent<GetItemTit>();
					
					ssss.init(newss[0].thisitem,newss[0].itemColor);
					//从世界中删除已开启箱子
					Global.boxes.Remove(TreasureNo);
					
					ES2.Save<int>(Global.boxes,"Global.boxes",Global.JiaMisettings);
					gameObject.SetActive(false);
					
					//播放成功捡起装备的音乐
					NGUITools.PlaySound(pickup);
                }else{
					//播放装备包已满音乐
					GameObject alr=  ((GameObject)Instantiate(Resources.Load("UI/TitAlert")));
					alr.SendMessage("show","NomorePackage");
					NGUITools.PlaySound(err);
				}
            }
            else
            {
                // A chest no longer listed in Global.boxes is hidden on contact.
                gameObject.SetActive(false);
            }
        }
    }
}
