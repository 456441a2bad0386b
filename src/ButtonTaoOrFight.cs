/*
 * When clicked, flag 0 calls en.close and any other flag calls en.fight.
 */
using UnityEngine;

public class ButtonTaoOrFight : MonoBehaviour {
		
	public int flag;
    public ENEMIESENCOUNTEREDScript en;
		
	void Start () {
	
	}
	
	void OnClick()
	{
		if(flag==0)
		{
            en.close();
		}
		else
		{
            en.fight();
        }
	}
}
