/*
 * TempleItems shows one queued character: setIco stores its type and its queue index and picks an
 * icon for the three buildable types. TempleListItem.refreash fills ten such slots from
 * TempleUI.makeQueue.
 */
using System.Collections.Generic;
using UnityEngine;

public class TempleItems : MonoBehaviour
{
	public CharecterEnum myct;
	public int index;
	public UISprite headIco;
	public TempleUI tem;
	public void setIco(CharecterEnum myc, int ind)
	{
		index = ind;
		myct = myc;
		if (myct == CharecterEnum.Swordsman)
		{
			headIco.spriteName = "SwdIco";
		}
		else if (myct == CharecterEnum.Cavalry)
		{
			headIco.spriteName = "cavalryIco";
		}
		else if (myct == CharecterEnum.HammerThrower)
		{
			headIco.spriteName = "ThowerIco";
		}
	}



}
public class TempleListItem : MonoBehaviour
{


	public List<TempleItems> items;
	public TempleUI temui;
	// Use this for initialization
	void Start ()
	{

	}

	public void refreash()
	{
		// Slot i-1 shows queue entry i, which skips entry 0, the unit in production. The stored
		// index i lets a click remove that same entry.
		for (int i = 1; i < 11; i++)
		{
            if ((temui.makeQueue != null) && (temui.makeQueue.Count > i))
			{
                items[i-1].gameObject.SetActive(true);
                items[i-1].setIco(temui.makeQueue[i], i);
			}
			else
			{
                items[i-1].gameObject.SetActive(false);
			}

		}
	}

}
