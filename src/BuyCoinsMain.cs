/*
 * Runs a modal coin-shop panel. Start disables every UICamera, puts this panel's camera one depth
 * above the highest, and scales the panel in. A buy or restore request locks further requests and
 * shows a loading overlay until quxiao unlocks it or thankyou closes the panel. Closing shrinks
 * the panel, then Behitdone hands input back to another camera and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.CompilerServices;

public class BuyCoinsMain : MonoBehaviour
{
    public GameObject pn;

    public UICamera uic;

    /// <summary>
    /// Every UICamera found at start, kept so that Behitdone can choose which one to re-enable.
    /// </summary>
    private UICamera[] Array;
    private Camera uca;
    private float max = 0;
	
	/// <summary>
	/// Blocks a second buy or restore while one is pending; only quxiao sets it back to true.
	/// </summary>
	private bool isable=true;
	
    public UISprite loadingbg;
    public UILabel loadingText;
    
	// Use this for initialization
	void Start ()
	{
		
        Global.shopObj = this.gameObject;

        // The search also finds uic, so uic is disabled too and re-enabled below. max starts at 0:
        // depths 0 and 2 give this camera depth 3, and with only negative depths it gets depth 1.
        Array = (UICamera[])FindObjectsOfType(typeof(UICamera));
        foreach (UICamera myuic in Array)
        {
            if (myuic.camera.depth > max)
            {
                max = myuic.camera.depth;
            }
            myuic.enabled = false;
        }
        uic.enabled = true;
		uca=uic.camera;
        uca.depth = max + 1;

        Global.cancaozuo = false;

        iTween.ScaleFrom(pn.gameObject, iTween.Hash("x", 0.00001, "y", 0.00001, "time", 0.4f, "EaseType", "easeInOutExpo"));
		
		if(!Global.isPad)
		{
			uca.orthographicSize = 0.93f;
			pn.gameObject.transform.localPosition = new Vector3(pn.gameObject.transform.localPosition.x, 9f, pn.gameObject.transform.localPosition.z);
		}
    }
	
	void close()
	{
		closeTit();
		AdMobUnityPlugin.ShowAds();
	}
	
	void closeTit()
	{
        // Behitdone runs only after this 0.2 s shrink finishes, through onComplete on this object.
        iTween.ScaleTo(pn.gameObject, iTween.Hash("x", 0.00001, "y", 0.00001, "time", 0.2, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", this.gameObject));
    }

    void Behitdone()
    {
        // Drops this camera below the others, then picks the deepest remaining camera, skipping
        // destroyed entries, this object and cameras whose parent is named EquipmentAndShop.
        uic.camera.depth = -1;
        float maxr = float.MinValue;
        UICamera maxuic=null;
        foreach (UICamera myuic in Array)
        {
			if(myuic!=null)
			{
				if(myuic.gameObject.GetInstanceID()!= this.gameObject.GetInstanceID())
				{
                    if (myuic.transform.parent.gameObject.name != "EquipmentAndShop")
                    {
                        if (maxr < myuic.camera.depth)
                        {
                            maxr = myuic.camera.depth;
                            maxuic = myuic;
                        }
                    }
                }
			}
        }
		if(maxuic!=null)
            maxuic.enabled = true;

        // If an ENEMYCamera exists, its UICamera is enabled; otherwise the Global.cancaozuo flag
        // that Start cleared is set back.
        GameObject cocenmy = GameObject.Find("ENEMYCamera");
        if (cocenmy != null)
        {
            UICamera uicenmy = cocenmy.GetComponent<UICamera>();
            uicenmy.enabled = true;
        }
        else
        {
            Global.cancaozuo = true;
        }
        Destroy(this.gameObject, 0.1f);
    }
	
	
			
	/// <summary>
	/// The money string is passed unchanged to AndroidPurchases.PurchaseItem; Global.isrestore
	/// tells a purchase apart from a restore.
	/// </summary>
	public void buy(string money)
	{
        if (isable)
        {
            isable = false;
            Global.isrestore = false;
			loadingbg.gameObject.SetActive(true);
			loadingText.gameObject.SetActive(true);
        AndroidPurchases.PurchaseItem(money);        }
    }

    public void restore()        {
        if (isable) {
            isable = false;
            Global.isrestore = true;
            loadingbg.gameObject.SetActive(true);
            loadingText.gameObject.SetActive(true);
            StoreKitBinding.restoreCompletedTransactions();
        }
    }
			      
    void thankyou() {
        StartCoroutine("dealdone");
    }

    /// <summary>
    /// Shows the thank-you text for two seconds and then closes the panel; isable stays false, so
    /// no further request can start.
    /// </summary>
    IEnumerator dealdone()
    {
        loadingText.text = "Thank you!";
        yield return new WaitForSeconds(2f);
        closeTit();
    }
			
	/// <summary>
	/// Undoes the pending state left by buy or restore: requests are accepted again and the overlay
	/// is hidden.
	/// </summary>
	void quxiao()	
	{
        isable = true;
        loadingText.gameObject.SetActive(false);
        loadingbg.gameObject.SetActive(false);
	}
}
