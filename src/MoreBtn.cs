/*
 * Caches the Chartboost more-apps page at start and shows it on each press down.
 */
using UnityEngine;

public class MoreBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
        ChartBoostAndroid.cacheMoreApps();

	}
	void OnPress (bool ispress) {
        if (ispress)
        {
            ChartBoostAndroid.showMoreApps(); 

        }
    }
}
