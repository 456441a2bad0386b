using UnityEngine;

public class PackageButton : MonoBehaviour {
    public main _main;
    public UILocalize lb;
    public UISprite ico;
	// Use this for initialization
	void Start () {
        rereash();
	}

    /// <summary>
    /// The label and icon name the view the next click will open.
    /// </summary>
    public void rereash()
    {
        if (Global.EquipmentShopStatus == EquipmentAndShopStaus.Shop)
        {
            lb.key = "Package";
            lb.Localize();
            ico.spriteName = "bagIco";
            ico.transform.localScale = new Vector3(50, 55, 1);
        }
        else if (Global.EquipmentShopStatus == EquipmentAndShopStaus.Equipment)
        {
            lb.key = "Store";
            lb.Localize();
            ico.spriteName = "shopIco";
            ico.transform.localScale = new Vector3(50, 40, 1);
        }
    }

    void OnClick()
    {
        // The click goes from Shop to Equipment, or from Equipment to Shop.
        if (Global.EquipmentShopStatus == EquipmentAndShopStaus.Shop)
        {
            Global.EquipmentShopStatus = EquipmentAndShopStaus.Equipment;
        }
        else if (Global.EquipmentShopStatus == EquipmentAndShopStaus.Equipment)
        {
            Global.EquipmentShopStatus = EquipmentAndShopStaus.Shop;
        }

        _main.goNowStatus();
        Global.ItemSelectedBg.show(false);
        Global.TextContent.show(false);
        
    }
}
