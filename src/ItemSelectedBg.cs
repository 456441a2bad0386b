/*
 * Highlight that follows the selected item slot, remembers the slot and where its item came from,
 * and shows a buy or sell button to match. show(bool) clears the selection. show(ItemSlot)
 * attaches the highlight to a slot and plays a fade-in and shrink.
 */
using UnityEngine;

public class ItemSelectedBg : MonoBehaviour
{
    public ItemSlotEnum from;
    public ItemSlot slot;
    private UISprite dd;
    public BuyorSellorUpgradeButton btn;
    public UILocalize btnTxt;
    public string originGamename;
    // Use this for initialization
    void Start()
    {
        dd = this.gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// The argument is not read: every call hides the button and the highlight and forgets the
    /// slot.
    /// </summary>
    public void show(bool f)
    {
        btn.gameObject.SetActive(false);
        gameObject.SetActive(false);

        slot = null;
		originGamename = null;
    }

    public void show(ItemSlot item)
    {
        originGamename = item.gameObject.name;
        from = item.from;
        slot = item;
        slot.itLv = item.itLv;
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        // Parented to the slot so it moves with it, reset to the slot's center at 85x80, then
        // tweened down to 76x70.
        transform.parent = item.transform;
        transform.localPosition = new Vector3(0f, 0f, 0f);
        transform.localScale = new Vector3(85, 80, 1);
        TweenAlpha.Begin(this.gameObject, 0f, 0f);
        TweenAlpha.Begin(this.gameObject, 0.2f, 1);
        TweenScale.Begin(this.gameObject, 0.2f, new Vector3(76, 70, 1));
        //显示按钮
        if (slot.uibtn.isenb && slot.from != ItemSlotEnum.Hero)
        {
            btn.gameObject.SetActive(true);
            if (slot.from == ItemSlotEnum.Store)
            {
                btn.flag = 1;
                btnTxt.key = "buy";
                btnTxt.Localize();
            }
            else if (slot.from == ItemSlotEnum.Pack)
            {
                btn.flag = 0;
                btnTxt.key = "sell";
                btnTxt.Localize();
            }
        }
        else
        {
            btn.gameObject.SetActive(false);
        }
    }

}
