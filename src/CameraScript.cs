/*
 * Runs a touch-zoomed game camera and a set of capped one-shot sound effects. Awake zeroes shared
 * Global tallies and fetches the TBPan component, and Start then reads Global.isPad to pick zoom
 * limits, a base field of view and a pan speed. Start also plays an intro tween that narrows the
 * field of view from 25 to that base. Update turns two-finger pinches into one-degree
 * field-of-view steps within the limits and rescales pan sensitivity to match. Each play method
 * takes a slot in a static per-sound counter and starts a coroutine that plays a clip and frees
 * the slot about half a second later, which caps how many copies of a sound overlap.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour
{

    /// <summary>
    /// Start overwrites these with Global.mindistance and Global.maxdistance: 9 to 22 on non-pad
    /// devices, 13 to 22 on pad.
    /// </summary>
    private float mindistance = 13.0f;
    private float maxdistance = 20.0f;
    /// <summary>
    /// Target field of view in degrees for pinch zoom; cam.fieldOfView eases toward it, and the
    /// pinch code keeps it between mindistance and maxdistance.
    /// </summary>
    private float nowdistance;
    private float x = 0f;
    private float y = 0f;
    private float xSpeed = 250.0f;
    private float ySpeed = 250.0f;
    private float yMinLimit = -20f;
    private float yMaxLimit = 80f;
    public static bool canAutoBack = true;

    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    public Camera cam;

    private int groundmask = 1 << 8;

    private Vector3 lowpostion;
    private Vector3 highpostin;

    public float damping = 1.0f;

    public AudioClip[] sorwdSound;
    /// <summary>
    /// Static, so one cap is shared by every instance; a play method increments it and its
    /// coroutine decrements it when the slot ends.
    /// </summary>
    private static int sorwdSoundCount;
    /// <summary>
    /// Cached clip count, used as the exclusive upper bound of the int Random.Range, so indices run
    /// from 0 to length minus 1.
    /// </summary>
    private int sorwdSoundLenght;

	public AudioClip[] heavyswordSound;
	private static int heavyswordSoundCount;
	private int heavyswordSoundLenght;

    public AudioClip[] HMsSound;
    private static int HMsSoundCount;
    private int HMsSoundLenght;
	
	public AudioClip En3_light_Sound;
    private static int En3_light_SoundCount;
	
	public AudioClip EN3_DeathSound;
    private static int EN3_DeathSoundCount;

	public AudioClip[] EN1_2_DeathSound;
	private static int EN1_2_DeathSoundCount;
	private int EN1_2_DeathSoundLenght;
	

    public AudioClip AveryDeathSound;
    public AudioClip AaronDeathSound;
    public AudioClip JessieDeathSound;

	public AudioClip[] SwordsManDeathSound;
	private static int SwordsManDeathSoundCount;
	private int SwordsManDeathSoundLenght;
	
	public AudioClip[] CavalryDeathSound;
	private static int CavalryDeathSoundCount;
	private int CavalryDeathSoundLenght;
	
	public AudioClip[] HammerThrowerDeathSound;
	private static int HammerThrowerDeathSoundCount;
	private int HammerThrowerDeathSoundLenght;
	
	public AudioClip[] HammerThrowerHitSound;
	private static int HammerThrowerHitSoundCount;
	private int HammerThrowerHitSoundLenght;

    public AudioClip AssistDoneSound;

    public AudioClip AveryLaughSound;
    public AudioClip AaronLaughSound;
    public AudioClip JessieLaughSound;

    void Awake()
    {
        // Clears per-level Global state in Awake, which Unity runs before any Start.
        Global.JessieDeath = 0;
        Global.AaronDeath = 0;
        Global.AveryDeath = 0;

        Global.Daomi[TeamEnum.A] = 0;
        Global.Daomi[TeamEnum.B] = 0;
        Global.Daomi[TeamEnum.C] = 0;
        Global.Daomi[TeamEnum.D] = 0;
        Global.Daomi[TeamEnum.Z] = 0;
        Global.daomiIsShow = true;

        Global.Lantern[TeamEnum.A] = 0;
        Global.Lantern[TeamEnum.B] = 0;
        Global.Lantern[TeamEnum.C] = 0;
        Global.Lantern[TeamEnum.D] = 0;
        Global.Lantern[TeamEnum.Z] = 0;
        Global.LanternIsShow = false;
        Global.lanternCount = 0;

        // Sorts transparent objects by distance from the camera position rather than by depth
        // along the view direction.
        cam.transparencySortMode = TransparencySortMode.Perspective;

        // Fetched here because Start sets its sensitivity, and Start always runs after Awake.
        Tbpan = this.GetComponent<TBPan>();

        // Update handles pinch zoom only while this flag is true.
        Global.cancaozuo = true;
    }

    public AudioClip EN5Death;
    public AudioClip EN5Attack;
    // Use this for initialization
    void Start()
    {
        Global.islevelOver = false;
        Global.iszhanting = false;

        // Statics outlive a destroyed instance, and coroutines stopped with it never ran their
        // decrement, so without this reset slots could stay taken in the next scene.
        sorwdSoundCount = 0;
		heavyswordSoundCount = 0;
        HMsSoundCount = 0;
		EN1_2_DeathSoundCount = 0;
		SwordsManDeathSoundCount=0;
		CavalryDeathSoundCount=0;
		HammerThrowerDeathSoundCount=0;
		HammerThrowerHitSoundCount=0;
		En3_light_SoundCount = 0;
		EN3_DeathSoundCount=0;


        CavalryDeathSoundLenght = CavalryDeathSound.Length;
		HammerThrowerDeathSoundLenght =HammerThrowerDeathSound.Length;
		HammerThrowerHitSoundLenght=HammerThrowerHitSound.Length;
		sorwdSoundLenght = sorwdSound.Length;
		heavyswordSoundLenght= heavyswordSound.Length;
		EN1_2_DeathSoundLenght = EN1_2_DeathSound.Length;
		SwordsManDeathSoundLenght=SwordsManDeathSound.Length;
        HMsSoundLenght = HMsSound.Length;

		// nowdistance is first read from the inspector field of view and set to baseView below,
		// once the device's base view is known.
		nowdistance = cam.fieldOfView;



        // Non-pad devices get a narrower base view (15) and a faster pan (0.06) than pads (17 and
        // 0.05).
        if (!Global.isPad)
        {
            Global.mindistance = 9f;
            Global.maxdistance = 22f;
			panSpeed = 0.06f;
			baseView = 15f;
        }
        else
        {
            Global.mindistance = 13f;
            Global.maxdistance = 22f;
			baseView = 17f;
			panSpeed = 0.05f;
        }

        // The camera and the pinch target both start at baseView, so the first pinch steps from
        // the base.
        cam.fieldOfView = baseView;
        nowdistance = baseView;

        // Pan sensitivity at baseView; Update scales it by the current field of view.
        basepanSpeed = panSpeed;


        // End value of the intro field-of-view tween.
        tepview = cam.fieldOfView;
        mindistance = Global.mindistance;
        maxdistance = Global.maxdistance;

		Tbpan.sensitivity = panSpeed;

        Global.setLanguage();

        Global.iszhanting = false;
        if (Global.MusicEff)
        {
            audio.Play();
        }

		// Calls HPBar0Tween every frame for 2 seconds, easing the field of view from 25 down to
		// tepview.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 25f, "to", tepview, "time", 2f, "onUpdate", "HPBar0Tween", "EaseType", "easeInOutQuad"));
		// Places the object at z = -87 and moves it back to its scene position over 1 second.
		iTween.MoveFrom( this.gameObject, iTween.Hash("z", -87f, "time",1f, "EaseType", "easeInOutQuad"));
    }

    public void playEN3_DeathSound()
    {
        // At most 6 of this sound overlap; a call made while all slots are taken plays nothing.
        if (EN3_DeathSoundCount >= 0 && EN3_DeathSoundCount < 6)
        {
            EN3_DeathSoundCount++;

            StartCoroutine("playEN3_DeathSoundDo");
        }
    }

    IEnumerator playEN3_DeathSoundDo()
    {

        // The 0.1 s delay plus 0.4 s wait keeps the slot held for 0.5 s in total.
        yield return new WaitForSeconds(0.1f);
            NGUITools.PlaySound(EN3_DeathSound);
		yield return new WaitForSeconds(0.4f);
		
        EN3_DeathSoundCount--;
    }
	public void playEn3_light_Sound()
    {
        if (En3_light_SoundCount >= 0 && En3_light_SoundCount < 6)
        {
            En3_light_SoundCount++;

            StartCoroutine("playEn3_light_SoundDo");
        }
    }

    IEnumerator playEn3_light_SoundDo()
    {
            NGUITools.PlaySound(En3_light_Sound);
		yield return new WaitForSeconds(0.5f);
        En3_light_SoundCount--;
    }
	
	
	void Update()
    {
        if (Global.cancaozuo)
        {
            // Any touch count above one counts as a pinch, and only the first two touches are
            // read.
            if (Input.touchCount > 1)
            {
                ismutlFingers = true;
                ispiker = false;
                isfirstclick = false;
                // Resets the baseline when either finger lands, so the first Moved frame does not
                // compare against positions left from an earlier gesture.
                if (Input.GetTouch(0).phase == TouchPhase.Began
						|| Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    oldPosition1 = Input.GetTouch(0).position;
                    oldPosition2 = Input.GetTouch(1).position;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved
                		|| Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 newPosition1 = Input.GetTouch(0).position;
                    Vector2 newPosition2 = Input.GetTouch(1).position;
                    
                    // Fingers spreading lowers the field of view, which zooms in.
                    if (isEnlarge(oldPosition1, oldPosition2, newPosition1, newPosition2) == 1)
                    {
                        if (nowdistance > mindistance)
                        {
                            // Steps only while the result stays above the minimum: with min 9, a
                            // target of 10 stays at 10 because 9 is not greater than 9.
                            if( nowdistance-1 > mindistance)
                            {
                                nowdistance -= 1;
                            }

                            // Moves 80% of the way in one frame: from 15 toward a target of 14
                            // gives 14.2.
                            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, nowdistance, 1 * .8f);
                        }
                        else
                        {
                            nowdistance = mindistance;
                        }
				// Pan slows as the view narrows: 0.06 × (10 / 15) = 0.04.
				Tbpan.sensitivity = basepanSpeed * (cam.fieldOfView / baseView);
                    }
                    else if (isEnlarge(oldPosition1, oldPosition2, newPosition1, newPosition2) == -1)
                    {
                        if (nowdistance < maxdistance)
                        {
                            if( nowdistance+1 < maxdistance)
                            {
                                nowdistance += 1;
                            }
                            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, nowdistance, 1 * .8f);
                        }
                        else
                        {
                            nowdistance = maxdistance;
                        }
				Tbpan.sensitivity = basepanSpeed * (cam.fieldOfView / baseView);
                    }

                    // The baseline moves every Moved frame, so the 15-pixel threshold applies to
                    // movement within one frame, not to the whole gesture.
                    oldPosition1 = newPosition1;
                    oldPosition2 = newPosition2;
                }
            }
            else
            {
                // Public flag that is true only while two or more touches are down.
                ismutlFingers = false;
            }
		
        }
    }

    /// <summary>
    /// Returns 1 when the distance between the two fingers grew, -1 when it shrank, and 0 when it
    /// changed by 15 pixels or less.
    /// </summary>
    private int isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
       float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        Debug.Log(leng1-leng2);
		// For example, an old gap of 200 and a new gap of 220 differ by -20, which passes the
		// threshold, and the method returns 1.
		if (leng1-leng2 < -15 || leng1-leng2 >15)
		{
		    if (leng1 < leng2) //放大手势   
		    {
		        return 1;
		    }
		    else if (leng1 > leng2) //缩小
		    {
		        return -1;
		    }
		    else //不做处理   
		    {
		        return 0;
		    }
		}
		else
			return 0;
    }

	public void playsorwdSd()
    {
        // This group allows up to 8 overlapping plays.
        if (sorwdSoundLenght >= 0 && sorwdSoundCount < 8)
        {
            sorwdSoundCount++;

            StartCoroutine("playsorwdSdDo");
        }
    }

    IEnumerator playsorwdSdDo()
    {
        // Each call picks a random clip from the array.
        int rd = Random.Range(0, sorwdSoundLenght);
        NGUITools.PlaySound(sorwdSound[rd]);
        yield return new WaitForSeconds(0.5f);
        sorwdSoundCount--;
    }
	
	
	public void playheavysorwdSd()
	{
		if(heavyswordSoundLenght >= 0 && heavyswordSoundCount< 8)
		{
		    heavyswordSoundCount++;

		    StartCoroutine("playheavysorwdSdDo");
		}
	}

    IEnumerator playheavysorwdSdDo()
    {
        int rd = Random.Range(0, heavyswordSoundLenght);
        NGUITools.PlaySound(heavyswordSound[rd]);
        yield return new WaitForSeconds(0.5f);
        heavyswordSoundCount--;
    }
	

    public void playHMsSd()
    {
        if (HMsSoundLenght >= 0 && HMsSoundCount < 8)
        {
            HMsSoundCount++;
            StartCoroutine("playHMsSdDo");

        }
    }

    IEnumerator playHMsSdDo()
    {
        int rd = Random.Range(1, HMsSoundLenght);
        // Plays at volume 1.5.
        NGUITools.PlaySound(HMsSound[rd], 1.5f);
        yield return new WaitForSeconds(0.5f);
        HMsSoundCount--;
    }

	public void playEN1_2_Death()
	{
		if(EN1_2_DeathSoundLenght >= 0 && EN1_2_DeathSoundCount < 6)
		{
			EN1_2_DeathSoundCount++;

		    StartCoroutine("playEN1_2_DeathSoundDo");
		}
	}

    IEnumerator playEN1_2_DeathSoundDo()
    {
        int rd = Random.Range(0, EN1_2_DeathSoundLenght);
        NGUITools.PlaySound(EN1_2_DeathSound[rd]);

        yield return new WaitForSeconds(0.5f);
        EN1_2_DeathSoundCount--;
    }

	public void playSwordsManDeath(bool isE)
	{
		if(SwordsManDeathSoundCount >= 0 && SwordsManDeathSoundCount < 6)
		{
			SwordsManDeathSoundCount++;
			// isE selects the variant played louder and lower in pitch.
			if(!isE)
			{
			    StartCoroutine("playSwordsManDeathDo");
			}
			else
			{
			    StartCoroutine("playSwordsManDeathDoE");
			}
		}
	}

    IEnumerator playSwordsManDeathDo()
    {
        int rd = Random.Range(0, SwordsManDeathSoundLenght);
        NGUITools.PlaySound(SwordsManDeathSound[rd]);
        yield return new WaitForSeconds(0.5f);
        SwordsManDeathSoundCount--;
    }
    IEnumerator playSwordsManDeathDoE()
    {
        int rd = Random.Range(0, SwordsManDeathSoundLenght);
        // Volume 2 and pitch 0.7 make this variant louder and deeper than the plain one.
        NGUITools.PlaySound(SwordsManDeathSound[rd], 2f, 0.7f);
        yield return new WaitForSeconds(0.5f);
        SwordsManDeathSoundCount--;
    }


	public void playCavalryDeath(bool isE)
	{
		if(CavalryDeathSoundCount >= 0 && CavalryDeathSoundCount < 6)
		{
			CavalryDeathSoundCount++ ;
			if(!isE)
			{
			    StartCoroutine("playCavalryDeathDo");
			}
			else
			{
			    StartCoroutine("playCavalryDeathDoE");
			}
		}
	}

    IEnumerator playCavalryDeathDo()
    {
        int rd = Random.Range(0, CavalryDeathSoundLenght);
        NGUITools.PlaySound(CavalryDeathSound[rd]);
        yield return new WaitForSeconds(0.5f);
        CavalryDeathSoundCount--;
    }

    IEnumerator playCavalryDeathDoE()
    {
        int rd = Random.Range(0, CavalryDeathSoundLenght);
        NGUITools.PlaySound(CavalryDeathSound[rd], 2f, 0.7f);
        yield return new WaitForSeconds(0.5f);
        CavalryDeathSoundCount--;
    }




	public void playHammerThrowerDeath(bool isE)
	{
		if(HammerThrowerDeathSoundCount >= 0 && HammerThrowerDeathSoundCount < 6)
		{
			HammerThrowerDeathSoundCount++;
			if(!isE)
			{
			    StartCoroutine("playHammerThrowerDeathDo");
			}
			else
			{
			    StartCoroutine("playHammerThrowerDeathDoE");
			}
		}
	}

    IEnumerator playHammerThrowerDeathDo()
    {
        int rd = Random.Range(0, HammerThrowerDeathSoundLenght);
        // The clip is chosen first and played after 0.1 s, and the slot is freed 0.5 s after the
        // call.
        yield return new WaitForSeconds(0.1f);
        NGUITools.PlaySound(HammerThrowerDeathSound[rd]);
        yield return new WaitForSeconds(0.4f);
        HammerThrowerDeathSoundCount--;
    }
    IEnumerator playHammerThrowerDeathDoE()
    {
        int rd = Random.Range(0, HammerThrowerDeathSoundLenght);
        NGUITools.PlaySound(HammerThrowerDeathSound[rd], 2f, 0.7f);
        yield return new WaitForSeconds(0.5f);
        HammerThrowerDeathSoundCount--;
    }

	public void playHammerThrowerHit()
	{
		if(HammerThrowerHitSoundCount >= 0 && HammerThrowerHitSoundCount < 6)
		{
			HammerThrowerHitSoundCount++;
		    StartCoroutine("playHammerThrowerHitDo");
		}
	}

    IEnumerator playHammerThrowerHitDo()
    {
        int rd = Random.Range(0, HammerThrowerHitSoundLenght);
        NGUITools.PlaySound(HammerThrowerHitSound[rd]);
        yield return new WaitForSeconds(0.5f);
        HammerThrowerHitSoundCount--;
    }

    /// <summary>
    /// onUpdate callback for the intro ValueTo tween; it receives each interpolated field-of-view
    /// value.
    /// </summary>
    private void HPBar0Tween(float val)
    {
        cam.fieldOfView = val;
    }

    /// <summary>
    /// Stores camera position bounds in Global.
    /// </summary>
    public void setMaxPostion(Vector3 low, Vector3 high)
    {
        Global.CameraMin = low;
        Global.CameraMax = high;
    }

	public AudioClip battleMusic;
    /// <summary>
    /// Swaps the looping source clip to battleMusic and restarts it at full volume, but only when
    /// music is enabled.
    /// </summary>
    public void playBossMuisc()
    {
        if (Global.MusicEff)
        {
			audio.clip = battleMusic;
			
            // Zero delay in samples, so playback starts at once.
            audio.Play((ulong)0);
            audio.volume = 1f;
        }

    }
	
	/// <summary>
	/// Awake replaces any value assigned in the inspector with the TBPan component on this object.
	/// </summary>
	public TBPan Tbpan;
	private float panSpeed = 0.0f;
	private float basepanSpeed = 0.0f;
	private float baseView = 0.0f;
	
	private float tepview = 0.0f;
	private Touch touch;
	private RaycastHit[] hitt;
	private bool ispiker = false;

	private bool isfirstclick = false;
	public bool ismutlFingers = false;
	private Vector3 oldvc;

	private Vector3 nowcv;

	private Vector3 velocity = Vector3.zero;
	private Vector3 wantedPosition = Vector3.zero;
	
	public void muteMusic()
	{
		{
		// Fades this object's AudioSource to volume 0 over 1 second while keeping pitch at 1.
		iTween.AudioTo(gameObject, 0, 1f, 1f);
		}
	}
	
	private bool ismouse = false;
}
