/*
 * Builds the pack's grid of item slots from the saved Global.Items entries and keeps them in the
 * static mItems list, whose index is the slot number. Each entry is a "number,level" string that
 * is looked up in the Item_cloth table. Empty, zero or unknown entries get a hidden blackBg icon
 * and a disabled button. addItems and buyTiems store a new entry, save Global.Items through ES2
 * and redraw that slot, so Start must have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;
using System;
using System.Linq;

public class PackageStorage : MonoBehaviour
{
	public static List<ItemSlot> mItems = new List<ItemSlot> ();
	
	// Item Prefab to be instantiated for each item in the inventory.
	public GameObject template;
	// A widget that resides behind the items. This widget will be automatically resized to accomodate all items.
	public UIWidget background;
	
	// Maximum number of items in the inventory. It's not recommended to change this value after the game starts.
	public int maxItemCount = 8;
	
	// Maximum number of rows the inventory will have.
	public int maxRows = 4;
	
	public int maxColumns = 4;
	// Spacing of the items. Spacing also applies to padding.
	public int spacing = 128;
	
	// Item grid and background's padding.
	public int padding = 1;
	
	private UIAtlas alts;
	
	/// <summary>
	/// Sprite names from the template icon's atlas, filled in Start and used to check whether a
	/// colour variant sprite exists.
	/// </summary>
	private static BetterList<string> spritNames = new BetterList<string>();
	
	void  Start ()
	{
		if ( template != null)
		{
			mItems.Clear();
			int ItemCount = 0;
			Bounds bound = new Bounds ();

			ItemSlot mt=template.GetComponent<ItemSlot>();
			alts=mt.icon.atlas;
			spritNames=alts.GetListOfSprites();

			
			// Fills column by column: with 4 rows, slot 4 is column 1, row 0, and the default of 8
			// items builds only two columns.
			for ( int c = 0; c < maxColumns; ++c )
			{
				for ( int r = 0; r < maxRows; ++r )
				{
					GameObject go = NGUITools.AddChild( gameObject, template );
					Transform t = go.transform;
					// At c=1, r=2 with spacing 128 and padding 1: x = 1 + 1.55*128 = 199.4 and y =
					// -1 - 2.5*122 = -306, since rows use spacing minus 6.
					t.localPosition = new Vector3( padding + (c + .55f) * spacing, -padding -(r + .5f) * (spacing-6), .2f );
					
					ItemSlot slot = go.GetComponent<ItemSlot>();
					UIButton uibtn=go.GetComponent<UIButton>();

					if ( slot != null )
					{
						if(Global.Items[ItemCount]!=string.Empty){
							// int.Parse throws if the number or level part is missing or not
							// numeric.
							string[] tstr=Global.Items[ItemCount].Split(new char[]{','});
							int INO=int.Parse(tstr[0]);
							int lv=int.Parse(tstr[1]);
							if(INO!=0){
								List<Item_cloth> hj=new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(aaa => aaa.INo==INO));
								if(hj.Count>0){
									// Uses the item-plus-colour sprite when the atlas has it,
									// otherwise the plain item sprite.
									if(!spritNames.Contains(hj[0].thisitem+hj[0].itemColor)){
										slot.icon.spriteName=hj[0].thisitem;
									}else{
										slot.icon.spriteName=hj[0].thisitem+hj[0].itemColor;
									}
									slot.icon.transform.localScale=new Vector3(55f,55f,55f);
									slot.TItem=hj[0];
									slot.itLv=lv;
									slot.storage=this;
									slot.slot=ItemCount;
									slot.from=ItemSlotEnum.Pack;
									uibtn.isenb=true;
									mItems.Add(slot);
								}else{
									// Blank slots are still added, so list indices keep matching
									// slot numbers.
									slot.icon.spriteName="blackBg";
									slot.icon.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
									slot.storage=this;
									slot.slot=ItemCount;
									uibtn.isenb=false;
									slot.from=ItemSlotEnum.Pack;
									mItems.Add(slot);
								}
							}else{
								slot.icon.spriteName="blackBg";
								slot.icon.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
								slot.storage=this;
								slot.slot=ItemCount;
								uibtn.isenb=false;
								slot.from=ItemSlotEnum.Pack;
								mItems.Add(slot);
							}
						}else{
							slot.icon.spriteName="blackBg";
							slot.icon.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
							slot.storage=this;
							slot.slot=ItemCount;
							uibtn.isenb=false;
							slot.from=ItemSlotEnum.Pack;
							mItems.Add(slot);
						}
					}
					
					// Bounds starts as a zero box at the origin, so its size reaches each cell's
					// far corner; at c=1, r=2 that corner is (258, -368).
					bound.Encapsulate( new Vector3(padding*2+(c + 1f) * spacing, -padding*2-(r + 1) * (spacing-6), 0f ) );
					
					// The early return skips the resize after the loops, so the background is
					// sized here.
					if ( ++ItemCount >= maxItemCount )
					{
						if ( background != null ) background.transform.localScale = bound.size;
						return;
					}
				}
			}
			
			if ( background != null ) background.transform.localScale = bound.size;
		}
	}
	public static void addItems(int slotNo,int Ino,string spriteName){
		Global.Items [slotNo] = Ino.ToString () + ",0";
		ES2.Save<int,string> (Global.Items,"Global.Items", Global.JiaMisettings);
		mItems[slotNo].icon.spriteName=spriteName;
		Item_cloth tmep = new Item_cloth(Ino);
		mItems [slotNo].TItem = tmep;
		mItems [slotNo].itLv = 0;
		mItems[slotNo].icon.transform.localScale=new Vector3(55f,55f,55f);
		UIButton btn=mItems[slotNo].GetComponent<UIButton>();
		btn.isenb=true;
		// Turning the object off and on again re-runs its OnDisable and OnEnable with the new icon
		// and button state.
		mItems[slotNo].gameObject.SetActive(false);
		mItems[slotNo].gameObject.SetActive(true);
	}
	public static void buyTiems(int slotNo,ItemSlot it){
		Global.Items [slotNo] =it.TItem.INo.ToString () + ",0";
		ES2.Save<int,string> (Global.Items,"Global.Items", Global.JiaMisettings);
		if(!spritNames.Contains(it.TItem.thisitem+it.TItem.itemColor)){
			mItems[slotNo].icon.spriteName=it.TItem.thisitem;
		}else{
			mItems[slotNo].icon.spriteName=it.TItem.thisitem+it.TItem.itemColor;
		}
		mItems [slotNo].TItem = it.TItem;
		mItems [slotNo].itLv = 0;
		mItems[slotNo].icon.transform.localScale=new Vector3(55f,55f,55f);
		UIButton btn=mItems[slotNo].GetComponent<UIButton>();
		btn.isenb=true;
		mItems[slotNo].gameObject.SetActive(false);
		mItems[slotNo].gameObject.SetActive(true);
	}
	
	// Swaps the item in the inventory at the specified index with an item.
	public Item_cloth Replace ( int slot, ItemSlot item )
	{

		if ( slot < maxItemCount )
		{
			Item_cloth old = mItems[slot].TItem;
			mItems[slot].setItem(item.TItem);
			// Keeps the incoming slot's level, unlike addItems and buyTiems, and does not call
			// ES2.Save itself.
			Global.Items[slot] = item.TItem.INo+","+item.itLv;
			return old;
		}

		// For a slot at or past maxItemCount, the incoming item is handed back unchanged.
		return item.TItem;
	}

	void  Update ()
	{
	}
}
