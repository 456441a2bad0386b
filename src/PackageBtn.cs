/*
 * Switches the package view to page flag when that many pages are unlocked, otherwise spawns the
 * unlock prompt.
 */
using UnityEngine;

public class PackageBtn : MonoBehaviour {
    public int flag;
    public PackageContent pk;
	// Use this for initialization
	void Start () {
	
	}
    void OnClick()
    {
        if (Global.ItemsUnLock >= flag)
        {
            pk.gotoPackage(flag);
        }
        else
        {
            Instantiate(Resources.Load("UI/TitUnlockPackage"));
        }
    }
}
