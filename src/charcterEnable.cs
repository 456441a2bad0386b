/*
 * On each enable, spawns ss just offset from this object whenever EquipmentShopStatus is not None.
 */
using UnityEngine;

public class charcterEnable : MonoBehaviour {
	public GameObject ss;

	void Start () {
		}
	void OnEnable () {
		if(Global.EquipmentShopStatus!= EquipmentAndShopStaus.None){
			Vector3 temp = new Vector3(transform.position.x-0.1f,transform.position.y+0.3f,transform.position.z-0.15f);
			Instantiate(this.ss,temp,Quaternion.identity);	
		}
		}
	void OnDisable () {
		}
}
