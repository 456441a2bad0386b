/*
 * When clicked, flag 1 sends doBuy to main; any other flag sends closeTit instead.
 */
using UnityEngine;

public class BuyItemBtn : MonoBehaviour
{

    public GameObject main;
    public int flag;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnClick()
	{
        if (flag == 1)
        {
            main.SendMessage("doBuy");
        }
        else {
            main.SendMessage("closeTit");        
        }
    }       
}
