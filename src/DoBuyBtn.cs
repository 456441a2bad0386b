/*
 * On press down, not on release, calls msg.buy with flag.
 */
using UnityEngine;

public class DoBuyBtn : MonoBehaviour
{
    public string flag;
	public BuyCoinsMain msg;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnPress(bool ispress)
    {
        if (ispress)
        {
			msg.buy(flag);
        }
    }
}
