/*
 * Shows lantern counts for the player's team (green) and TeamEnum.C (red) with fill bars, plus a
 * countdown of Global.lanternTime. Start launches two once-a-second coroutines: doshow animates
 * bars and labels when a count changes, and showTime formats and decrements the timer. Both skip
 * their updates while Global.iszhanting is true.
 */
using UnityEngine;
using System.Collections;

public class LanternContent : MonoBehaviour {

	public UILabel greenLabel;
	public UISprite greenBar;
	public UILabel redLabel;
	public UISprite redBar;

	public UILabel LanternTimelabel;
	public GameObject content;

	int lastgreen;
	int lastred;
	long mm;
	long ss;
	void Start () {
		greenLabel.text = Global.Lantern[Global.Team].ToString();
		redLabel.text = Global.Lantern[TeamEnum.C].ToString();
		lastgreen = Global.Lantern[Global.Team];
		lastred = Global.Lantern[TeamEnum.C];
		StartCoroutine("doshow");
		StartCoroutine("showTime");
		// Bars start empty while the labels show the current counts; a bar fills only after its
		// count first changes.
		greenBar.fillAmount =0;
		redBar.fillAmount = 0;

	}
	
	IEnumerator doshow()
	{
		while(true)
		{
			yield return new WaitForSeconds (1);
			if(!Global.iszhanting){
				if (Global.LanternIsShow)
				{
					content.SetActive(true);
					if (lastgreen != Global.Lantern[Global.Team])
					{
						// A zero lanternCount would make the ratio a division by zero, so the bar
						// is emptied instead; with a count of 3 out of 12 lanterns, for example,
						// the fill is 0.25.
						if (Global.lanternCount>0)
						{
							iTween.ValueTo(gameObject, iTween.Hash("from", greenBar.fillAmount, "to", (float)Global.Lantern[Global.Team]/(float)Global.lanternCount,
																	"time", 1f,
																	"onUpdate", "HPBarGreenTween"
																	));
						}else{
							iTween.ValueTo(gameObject, iTween.Hash("from", greenBar.fillAmount, "to", 0f,
																	"time", .5f,
																	"onUpdate", "HPBarGreenTween"
																	));
						}
						lastgreen = Global.Lantern[Global.Team];
						greenLabel.text = Global.Lantern[Global.Team].ToString();
						StartCoroutine("greenTextShake");
					}
					if (lastred != Global.Lantern[TeamEnum.C])
					{
						if (Global.lanternCount>0)
						{
							iTween.ValueTo(gameObject, iTween.Hash("from", redBar.fillAmount, "to", (float)Global.Lantern[TeamEnum.C]/(float)Global.lanternCount,
																	"time", 1f,
																	"onUpdate", "HPBarRedTween"
																	));
						}else{
							iTween.ValueTo(gameObject, iTween.Hash("from", redBar.fillAmount, "to", 0f,
																	"time", .5f,
																	"onUpdate", "HPBarRedTween"
																	));
						}
						lastred = Global.Lantern[TeamEnum.C];
						redLabel.text = Global.Lantern[TeamEnum.C].ToString();
						StartCoroutine("redTextShake");
					}
				}else{
					content.SetActive(false);
				}
			}
		}
	}
	IEnumerator showTime()
	{
		while(true)
		{
			if (Global.lanternTimeUse){
				LanternTimelabel.gameObject.SetActive(true);
			}else{
				LanternTimelabel.gameObject.SetActive(false);
			}
			if (!Global.iszhanting && Global.lanternTime >= 0){
				// For lanternTime 125: 125 % 3600 / 60 = 2 and 125 % 60 = 5, shown as "02:05";
				// whole hours are dropped by the % 3600.
				mm = Global.lanternTime % (24*60*60)%(60*60)/60;
				ss = Global.lanternTime % (24*60*60)%(60*60)%60;
				LanternTimelabel.text = mm.ToString("00")+":"+ss.ToString("00");
				// The time is shown before it is decremented, so 00:00 is displayed once; the
				// value then reaches -1 and the countdown stops.
				Global.lanternTime --;
			}
			yield return new WaitForSeconds (1);
		}
	}

	void HPBarGreenTween(float t)
	{
		greenBar.fillAmount = t;
	}
	void HPBarRedTween(float t)
	{
		redBar.fillAmount = t;
	}
	IEnumerator greenTextShake()
	{
		// Pops the label to 35 over 0.3 s, then returns it to 20 after 0.4 s.
		iTween.ScaleTo(greenLabel.gameObject,new Vector3(35,35,1),0.3f);
		yield return new WaitForSeconds (0.4f);
		iTween.ScaleTo(greenLabel.gameObject,new Vector3(20,20,1),0.2f);
	}
	IEnumerator redTextShake()
	{
		iTween.ScaleTo(redLabel.gameObject,new Vector3(35,35,1),0.3f);
		yield return new WaitForSeconds (0.4f);
		iTween.ScaleTo(redLabel.gameObject,new Vector3(20,20,1),0.2f);
	}
}
