/*
 * Holds a hero's base stats as settable properties, with init as the only logic, resetting them to
 * starting values.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
	
	// 英雄基礎
	public CharecterEnum thisCharcter { set; get;}		// 英雄類型                
	public string	Charcter {	set; get;}			//  - 英雄名
	public int		Lv { set; get;}						//  - 等級,以及目前經驗值
	public int		ExpBase { set; get;}				//  - 升級所需經驗值(升級後,目前經驗需扣除這一個)
	public float 	HPValueBase {set; get;}				//  - 血量
	public float 	attackValueL { set; get;}			//  - 英雄攻擊力1
	public float 	attackValueH { set; get;}			//  - 英雄攻擊力2
	public float 	defenseValue { set; get;}			//  - 英雄物理防禦力
	public float 	speedValue { set; get;}				//  - 英雄速度
	public float	attackDistance { set; get;}			//  - 攻擊距離
	public float	attackSpeed { set; get;}			//  - 攻擊速度
	public float	critical { set; get;}				//  - 會心

	/// <summary>
	/// Gives a blank hero: Lv, ExpBase and HPValueBase become 1 rather than 0, every other stat
	/// becomes 0, and the type becomes None.
	/// </summary>
	public void init()						// 初始化
	{
		this.thisCharcter 	= 	CharecterEnum.None;
		this.Charcter 		= 	string.Empty;
		this.Lv 			= 	1;
		this.ExpBase 		= 	1;
		this.HPValueBase	=	1;
		this.attackValueL   =   0;
		this.attackValueH   =   0;
		this.defenseValue   =   0;
		this.speedValue     =   0;
		this.attackDistance	=	0;
		this.attackSpeed	=	0;
		this.critical		=	0;
	}

}
