/*
 * Drives a spinning marker for a character command. Until close is called, Update projects the
 * marker from Camera1 into CHarcterCamera space each frame and places the detached icon container
 * there; recive shows the icon matching the chosen PikedType. close pins the marker to its target,
 * turns the container into a world-space icon and starts doClose, which winds down the particles,
 * fades the icon and destroys both objects. onclicked toggles a lock on the picked or hit
 * characters and updates lockObj and piker.psDe to match.
 */
using UnityEngine;
using System.Collections;

 //指向用的光
public class goScript : MonoBehaviour {
	public GameObject horse;
	public GameObject stop;
	public GameObject follow;
	public GameObject attack;
	public GameObject occupy;
    public GameObject Assist;
    public GameObject RallyPoint;
	public GameObject container;
    public GameObject heal;
	public GameObject lockObj;
    public PikedType type;
	Camera cam;
	Camera camorigin;
    
	public ParticleSystem flam1;
    public ParticleSystem flam2;
    public ParticleSystem flam3;
	public ParticleSystem flam4;
	public ParticleSystem flam0;
	public AudioClip sd;
	public AudioClip sd1;
	public GameObject pikesingeChart;
	/// <summary>
	/// Set by close to stop the per-frame screen-space placement of the container.
	/// </summary>
	public bool isclose;
	/// <summary>
	/// Cached in Start with inactive children included, plus container's own transform, so close
	/// can find whichever icon is active.
	/// </summary>
	public Transform[] allChildren;
    CharecterPiker piker;
	bool islocked;
	Vector3 n;
    /// <summary>
    /// Set in close for Attack, Follow and Heal, so Update keeps the container 2 units above this
    /// marker.
    /// </summary>
    bool containergensui;

    /// <summary>
    /// Raycast results passed to close; they are used for locking when no single character was
    /// picked.
    /// </summary>
    public RaycastHit[] hits;
	void Start () {
		cam = GameObject.Find("CHarcterCamera").GetComponent<Camera>();
		camorigin = GameObject.Find("Camera1").GetComponent<Camera>();

        piker = GameObject.Find("CharecterPiker").GetComponent<CharecterPiker>();

        allChildren = container.GetComponentsInChildren<Transform>(true);
        // All icons and lockObj start hidden until recive picks one.
        horse.SetActive(false);
        stop.SetActive(false);
        follow.SetActive(false);
        attack.SetActive(false);
        occupy.SetActive(false);
        Assist.SetActive(false);
        RallyPoint.SetActive(false);
		lockObj.SetActive(false);
        heal.SetActive(false);
		isclose = false;
		islocked = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isclose){
			// Maps the marker from Camera1's screen into CHarcterCamera's world, raises it by 0.23
			// and pushes it to z 200000, so the icon tracks the marker in the other camera's view.
			n = camorigin.WorldToScreenPoint(transform.position);
			// Detached from any parent so it can be placed in world space, which is also why
			// OnDisable destroys it separately.
			container.transform.parent = null;
		
			n = cam.ScreenToWorldPoint(n);
			n = new Vector3(n.x,n.y + 0.23f,200000f);
			container.transform.position = n;
		}

        // Spins 320 degrees per second around the forward axis, which is about 5.3 degrees a frame
        // at 60 frames per second.
        transform.Rotate(Vector3.forward * Time.deltaTime * 320);

        if (containergensui)
        {
            container.transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        }

        

	}

	//当选中该粒子后会销毁自己
	void OnDisable(){
		// Once detached, the container no longer goes with this object, so it is destroyed here
		// rather than left behind.
		Destroy(container);
	}
	
	//接收角色选中消息～
	void recive (PikedType nowtype) {
        // Every branch leaves at most one icon active: the one matching nowtype, or none for any
        // other value.
        type = nowtype;
        if (nowtype == PikedType.Horse)
        {
            horse.SetActive(true);
            stop.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            occupy.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.Stop)
        {
            stop.SetActive(true);
            horse.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            occupy.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.Follow)
        {
            follow.SetActive(true);
            horse.SetActive(false);
            stop.SetActive(false);
            attack.SetActive(false);
            occupy.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.Attack)
        {
            attack.SetActive(true);
            horse.SetActive(false);
            stop.SetActive(false);
            follow.SetActive(false);
            occupy.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.Occupy)
        {
            occupy.SetActive(true);
            horse.SetActive(false);
            stop.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.Assist)
        {
            occupy.SetActive(false);
            horse.SetActive(false);
            stop.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            Assist.SetActive(true);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.RallyPoint)
        {
            occupy.SetActive(false);
            horse.SetActive(false);
            stop.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(true);
            heal.SetActive(false);
        }
        else if (nowtype == PikedType.Heal)
        {
            occupy.SetActive(false);
            horse.SetActive(false);
            stop.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(true);
        }
        else
        {
            horse.SetActive(false);
            stop.SetActive(false);
            follow.SetActive(false);
            attack.SetActive(false);
            occupy.SetActive(false);
            Assist.SetActive(false);
            RallyPoint.SetActive(false);
            heal.SetActive(false);
        }
	}

    public void show()
    {
        // Only activates flam0; doClose later stops its looping.
        flam0.gameObject.SetActive(true);
    }

    GameObject activeIco;
    tk2dSprite tk2d;
    
    //选中收尾
    public void close(GameObject pikeredCharcter,RaycastHit[] hit,GameObject currentTarget = null){
        isclose = true;

		pikesingeChart = pikeredCharcter;
        hits = hit;


        if (currentTarget != null)
        {
            // Layer 13 targets get a per-name local offset, with 0,2,0 for unlisted names. Layers
            // 10 to 12 get 0,-1.5,0. Other layers and a null target leave the parent unchanged.
            if (currentTarget.layer == 13)
            {
                transform.parent = currentTarget.transform;
                if (currentTarget.name == "Crystal01")
                {
                    transform.localPosition = new Vector3(-0.1968384f, 0.1796684f, 1.025928f);
                }
                else if (currentTarget.name == "teleport1")
                {
                    transform.localPosition = new Vector3(0.2196636f, 2.145428f, 2.045278f);
                }
                else
                {
                    transform.localPosition = new Vector3(0, 2, 0);
                }
            }
            else if (currentTarget.layer == 10 || currentTarget.layer == 11 || currentTarget.layer == 12)
            {
                transform.parent = currentTarget.transform;
                transform.localPosition = new Vector3(0, -1.5f, 0);
            }
        }

        container.transform.position = new Vector3(transform.position.x, transform.position.y + 5, transform.position.z);
        container.transform.localScale = new Vector3(8, 8, 8);
		// Moves every active transform in the cache, container included, to layer 0. The last one
		// visited becomes activeIco for the fade in doClose.
		foreach(Transform child in allChildren){
            if((child != null) && child.gameObject.activeSelf){
                activeIco = child.gameObject;
                child.gameObject.layer = 0;
            }
        }

        container.transform.eulerAngles = new Vector3(120, 0.0f, 0.0f);
            // For these types the container follows the marker each frame. For the others it is
            // fixed 2 units above, replacing the 5-unit offset set earlier.
            if ((type == PikedType.Attack) || (type == PikedType.Follow) || (type == PikedType.Heal))
            {
                containergensui = true;
            }
            else
            {
                container.transform.position = new Vector3(transform.position.x, transform.position.y+2, transform.position.z);
            }


		StartCoroutine("doClose");
	}
    

	IEnumerator doClose(){
		// Timeline after close: loops stop at 2 seconds, the icon fades from 3 to 3.5 seconds, and
		// both objects are destroyed at 3.5 seconds.
		yield return new WaitForSeconds(2);
		// Clearing loop lets each emitter run out at the end of its current duration instead of
		// stopping at once.
		flam1.loop = false;
        flam2.loop = false;
        flam3.loop = false;
		flam4.loop = false;
		flam0.loop = false;
        yield return new WaitForSeconds(1);
        if (activeIco != null)
        {
            tk2d = activeIco.GetComponent<tk2dSprite>();
            // The fade runs only when the active icon has a tk2dSprite; HPBar0Tween writes to the
            // tk2d field set here.
            if (tk2d != null)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", 255, "to", 0, "time", 0.5, "onUpdate", "HPBar0Tween"));
            }
        }
        yield return new WaitForSeconds(0.5f);

		Destroy(container);
		Destroy(gameObject);
	}

    void HPBar0Tween(int val)
    {
        // val runs from 255 down to 0 and becomes the alpha byte, while the colour stays white.
        tk2d.color = new Color32(255, 255, 255, (byte)val);
    }

    CharecterBaseScript tep;
	/// <summary>
	/// Each call flips islocked and applies the new state through dolock. A single picked character
	/// takes priority; otherwise every hit collider carrying a CharecterBaseScript is locked or
	/// unlocked.
	/// </summary>
	public void onclicked(){
		if(!islocked){
            NGUITools.PlaySound(sd);
            islocked = true;
            if (pikesingeChart != null)
            {
                tep = pikesingeChart.GetComponent<CharecterBaseScript>();
                if (tep != null)
                {
                    dolock(tep, islocked);
                }
            }
            else if (hits != null)
            {
                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider != null)
                    {
                        tep = hit.collider.gameObject.GetComponent<CharecterBaseScript>();
                        if (tep != null)
                        {
                            dolock(tep, islocked);
                        }
                    }
                }
            }
            // lockObj and psDe are touched only when the piked character is not Jessie; locking
            // sends close with false to psDe.
            if (piker.pikedCScript != null)
            {
                if (piker.pikedCScript.Chartcer != CharecterEnum.Jessie)
                {
                    lockObj.SetActive(true);
                    if (piker.psDe != null)
                    {
                        piker.psDe.SendMessage("close", false);
                    }
                    
                }
            }
		}else{//解锁
            NGUITools.PlaySound(sd1);
            islocked = false;
            if (pikesingeChart != null)
            {
                tep = pikesingeChart.GetComponent<CharecterBaseScript>();
                if (tep != null)
                {
                    dolock(tep, islocked);
                }
            }
            else
            {
                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider != null)
                    {
                        tep = hit.collider.gameObject.GetComponent<CharecterBaseScript>();
                        if (tep != null)
                        {
                            dolock(tep, islocked);
                        }
                    }
                }
            }
            if (piker.pikedCScript != null)
            {
                if (piker.pikedCScript.Chartcer != CharecterEnum.Jessie)
                {
                    lockObj.SetActive(false);
                    // tep is the last script handled above, so with several hits, psDe is
                    // reinitialised with the last one's detectionDistance.
                    if (piker.psDe != null && tep != null)
                    {
                        piker.psDe.SendMessage("init", tep.detectionDistance);
                    }
                }
            }   
		}
	}

	void dolock(CharecterBaseScript targt,bool flag){
		targt.lockorunlock(flag);
	}
}
