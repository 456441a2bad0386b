/*
 * Drives a shop button: on click it looks up the selected slot's item in the cloth table and,
 * depending on flag, opens a buy or upgrade prompt carrying the cost, or a no-money notice when a
 * purchase is unaffordable.
 */
using System.Linq;

public class BuyorSellorUpgradeButton : UnityEngine.MonoBehaviour {
    /// <summary>
    /// A value of 1 selects the buy path; any other value selects the upgrade path.
    /// </summary>
    public int flag;

    public UnityEngine.AudioClip ok;
    public UnityEngine.AudioClip err;

    public BuyorSellorUpgradeButton() {
    }

    private void Start() {
        // The button starts hidden, so it only receives clicks after being reactivated.
        base.gameObject.SetActive(false);
    }

    private void OnClick() {
        int ino = Global.ItemSelectedBg.slot.TItem.INo;
        int itemLevel = Global.ItemSelectedBg.slot.itLv;
        System.Collections.Generic.List<Item_cloth> cloths = new System.Collections.Generic.List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo == ino));
        // With no matching cloth row the click does nothing; if several rows match, only the first
        // row's cost is used.
        if (cloths.Count > 0) {
            if (flag == 1) {
                if (Global.Coins >= cloths[0].cost) {
                    UnityEngine.GameObject tit = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/BuyItemTit"));
                    BuyItemTit buyTit = tit.GetComponent<BuyItemTit>();
                    buyTit.costMoney = cloths[0].cost;
                    buyTit.isbuy = true;
                    NGUITools.PlaySound(this.ok);
                } else {
                    UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/TitNOmoney"));
                    NGUITools.PlaySound(this.err);
                }
            } else {
                // The upgrade prompt opens without a coin check here, and its cost depends on both
                // the item number and the current level.
                UnityEngine.GameObject tit = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/BuyItemTit"));
                BuyItemTit upgradeTit = tit.GetComponent<BuyItemTit>();
                upgradeTit.isbuy = false;
                upgradeTit.costMoney = Item_cloth_upgrade.CostMoney(ino, itemLevel);
                NGUITools.PlaySound(this.ok);
            }
        }
    }
}
