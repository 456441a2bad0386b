using UnityEngine;

public class Loading : MonoBehaviour {

	public GUITexture loadpic;
	AudioSource bgsource;

	public AudioClip indexmusic;
	public AudioClip upgrademusic;



	void Awake () {
		loadpic.gameObject.SetActive(true);
		if (Application.loadedLevelName != "index")
		{
				iTween.FadeTo(loadpic.gameObject,iTween.Hash("alpha",0f,
															"time",2f,
															"onComplete", "vdones",
															"onCompleteTarget",this.gameObject));
		}else
		{
			iTween.FadeTo(loadpic.gameObject,iTween.Hash("alpha",0f,
														"time",6f,
														"onComplete", "vdones",
														"onCompleteTarget",this.gameObject));
		}
	}

	void Start () {

		bgsource = GameObject.Find("Bgsound(Clone)").GetComponent<AudioSource>();
		if (Global.MusicEff){
			if (Application.loadedLevelName == "index"
				||Application.loadedLevelName == "continu")
			{
				bgsource.clip = indexmusic;
				bgsource.Play();
				iTween.AudioTo(bgsource.gameObject,1,1,1);
			}
			else if (Application.loadedLevelName == "upgrade")
			{
				bgsource.clip = upgrademusic;
				bgsource.Play();
				iTween.AudioTo(bgsource.gameObject,1,1,1);
			}
		}

		#if UNITY_ANDROID
			if (Application.loadedLevelName == Senses.upgrade.ToString()){
				AdMobUnityPlugin.SetBanner("BANNER");
			}
		#endif

	}
	void vdones (){
		loadpic.gameObject.SetActive(false);
		#if UNITY_ANDROID
			if (Application.loadedLevelName == Senses.upgrade.ToString()){
				AdMobUnityPlugin.ShowAds();
			}
		#endif
	}
	
	public void loadSense(Senses name)
	{
		if (Global.MusicEff){
			iTween.AudioTo(bgsource.gameObject,0,1,1);
		}
		Global.TurnSense = name;
		loadpic.gameObject.SetActive(true);
		Debug.Log(Global.TurnSense +","+name);
		iTween.FadeTo(loadpic.gameObject,iTween.Hash("alpha",1f,
													"time",1.5f,
													"onComplete", "vdoneo",
													"onCompleteTarget",this.gameObject));
		#if UNITY_ANDROID
		AdMobUnityPlugin.HideAds();
		#endif
	}
	void vdoneo()
	{
		Application.LoadLevel(Senses.loadingSense.ToString());
	}

	public void Update() {
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)){
			Application.Quit();
		}
	}
	

	void OnApplicationQuit(){
		Debug.Log ("exit");
		Global.DBM.Close();
	}
}
