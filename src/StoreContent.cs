using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StoreContent : MonoBehaviour
{
	public static List<ItemSlot> StoreItems = new List<ItemSlot> ();
	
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
	
	
	
	/// <summary>
	/// Fills the grid row by row, unlike the bag, then fills the slots with items.
	/// </summary>
	void  Start ()
	{
		if ( template != null)
		{
			StoreItems.Clear();
			int ItemCount = 0;
			Bounds bound = new Bounds ();

			for ( int r = 0; r < maxRows && ItemCount < maxItemCount; ++r )
			{
				for ( int c = 0; c < maxColumns; ++c )
				{
					GameObject go = NGUITools.AddChild( gameObject, template );
					Transform t = go.transform;
					t.localPosition = new Vector3( padding + (c + .55f) * spacing, -padding -(r + .5f) * (spacing-8), 0f );
					
					ItemSlot slot = go.GetComponent<ItemSlot>();

					if ( slot != null )
					{
						slot.slot=ItemCount;
						// Each slot starts empty until getItems runs.
						slot.TItem.item=Item_Enmum.None;
						StoreItems.Add(slot);
					}
					
					bound.Encapsulate( new Vector3(padding*2+(c + 1f) * spacing, -padding*2-(r + 1) * (spacing-8), 0f ) );
					
					if ( ++ItemCount >= maxItemCount )
					{
						if ( background != null ) background.transform.localScale = bound.size;
						break;
					}
				}
			}
			
			if ( background != null ) background.transform.localScale = bound.size;
		}
		getItems ();
	}
	/// <summary>
	/// Clears every slot, then fills them from a random pick of gear suited to the three heroes.
	/// </summary>
	void getItems(){

		Item_cloth cl=new Item_cloth();
		cl.item = Item_Enmum.None;
		foreach(ItemSlot its in StoreItems){
			its.setItem(cl);
		}

		List<Item_cloth> sll = new List<Item_cloth> ();
		int heroLv = Global.getHeroLevels (CharecterEnum.Jessie);
		int MaxLv=0;
		int MinLv=0;
		// The level window is the hero level plus or minus 2; below level 2 it is levels 0 to 1.
		// Level 5 gives items allowed from levels 3 to 7.
		if(heroLv>=2){
			MinLv=heroLv-2;
			MaxLv=heroLv+2;
		}else{
			MinLv=0;
			MaxLv=1;
		}
		
		// The windows can overlap, so one item can appear more than once in the pool.
		List<Item_cloth> ms = new List<Item_cloth> (Global.DBM.Table<Item_cloth>().Where(Expression => Expression.allowLv>=MinLv && Expression.allowLv<=MaxLv));
		sll.AddRange (ms);

		heroLv = Global.getHeroLevels (CharecterEnum.Avery);
		if(heroLv>=2){
			MinLv=heroLv-2;
			MaxLv=heroLv+2;
		}else{
			MinLv=0;
			MaxLv=1;
		}

		List<Item_cloth> ms2 = new List<Item_cloth> (Global.DBM.Table<Item_cloth>().Where(Expression => Expression.allowLv>=MinLv && Expression.allowLv<=MaxLv));
		sll.AddRange (ms2);

		heroLv = Global.getHeroLevels (CharecterEnum.Aaron);
		if(heroLv>=2){
			MinLv=heroLv-2;
			MaxLv=heroLv+2;
		}else{
			MinLv=0;
			MaxLv=1;
		}
		List<Item_cloth> ms3 = new List<Item_cloth> (Global.DBM.Table<Item_cloth>().Where(Expression => Expression.allowLv>=MinLv && Expression.allowLv<=MaxLv));
		sll.AddRange (ms3);

		// Shuffles with random GUIDs and takes 10 to 14 items, shown in as many cells as there are.
		var gs=sll.Select (p => p).OrderBy (e => System.Guid.NewGuid ()).Take (Random.Range (10, 15));
		int j = 0;
		int d = Mathf.Min (gs.Count (), StoreItems.Count);
		foreach (Item_cloth r in gs) {
			if(j<d){
				StoreItems[j].setItem(r);
			}else{
				break;
			}
			j++;
		}

		// Re-presses the selected store slot so the selection shows the item now in that slot.
		if (Global.ItemSelectedBg != null&&Global.ItemSelectedBg.slot!=null&&Global.ItemSelectedBg.from==ItemSlotEnum.Store) {
			StoreItems[Global.ItemSelectedBg.slot.slot].SendMessage("OnPress",true);
			StoreItems[Global.ItemSelectedBg.slot.slot].SendMessage("OnPress",false);
		}
	}
}
