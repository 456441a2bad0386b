/*
 * Controls the three-page package view: page buttons I, II and III, the list object that slides to
 * show a page, and the lock signs on pages II and III. Start shows page 1 after refreashUnlockBtn
 * sets the lock signs from Global.ItemsUnLock. NowPackage is read by ItemSlot to choose which page
 * to search first for a free cell.
 */
using UnityEngine;

public class PackageContent : MonoBehaviour {
    public UIButton I;
    public UIButton II;
    public UIButton III;
    public GameObject list;
    public GameObject IIlock;
    public UISprite IIz;
    public GameObject IIIlock;
    public UISprite IIIz;
    public GameObject heroclothbg;
    public GameObject heroheadbg;
    public GameObject heroweaponbg;
    public GameObject herojewlbg;
    public GameObject herojewrbg;




    public int NowPackage=1;
    // Use this for initialization
	void Start () {
       
        NowPackage = 1;
        refreashUnlockBtn();
        gotoPackage(NowPackage);


	}
	
    /// <summary>
    /// Page II is shown as locked with a grey label while fewer than two pages are unlocked, and
    /// page III while fewer than three are.
    /// </summary>
    public void refreashUnlockBtn()
    {
        if (Global.ItemsUnLock < 2)
        {
            IIlock.gameObject.SetActive(true);
            IIz.color = Color.gray;
        }
        else
        {
            IIlock.gameObject.SetActive(false);
            IIz.color = Color.white;
        }
        if (Global.ItemsUnLock < 3)
        {
            IIIlock.gameObject.SetActive(true);
            IIIz.color = Color.gray;
        }
        else
        {
            IIIlock.gameObject.SetActive(false);
            IIIz.color = Color.white;
        }
        
        

    }

   /// <summary>
   /// The button of the page shown is disabled and the others enabled, and the list is moved to
   /// that page's fixed position over 0.3 seconds. NowPackage is set before the unlock check, and
   /// any number other than 1 or 2 takes the page 3 branch.
   /// </summary>
   public void gotoPackage(int no)
    {
        NowPackage = no;
        if (no == 1)
        {           
            I.isEnabled = false;
            II.isEnabled = true;
            III.isEnabled = true;
            TweenPosition.Begin(list, 0.3f, new Vector3(-204.1793f, 118.7608f, 0.07324219f));
            
        }
        else if (no == 2)
        {
            if (Global.ItemsUnLock > 1)
            {
                II.isEnabled = false;
                III.isEnabled = true;
                I.isEnabled = true;
                TweenPosition.Begin(list, 0.3f, new Vector3(-612.1113f, 118.7608f, 0.07324219f));
            }
            
        }
        else
        {
            if (Global.ItemsUnLock > 2)
            {
                III.isEnabled = false;
                II.isEnabled = true;
                I.isEnabled = true;
                TweenPosition.Begin(list, 0.3f, new Vector3(-1015.952f, 118.7608f, 0.07324219f));
            }
            
        }
        
        
        
    }

    void Update()
    {
    }
}
