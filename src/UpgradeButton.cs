using UnityEngine;

//升级按钮，显示要升级到哪个物品
public class UpgradeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Every click creates a new upgrade pop-up.
	/// </summary>
	void OnClick()
	{
			Instantiate(Resources.Load("UI/UpgradeItemTit"));
		
	}
}
