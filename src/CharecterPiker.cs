/*
 * Turns pointer and touch input into unit selection and orders on a Unity battlefield. A press
 * raycasts under the pointer, and anxiaqu hands the first unit or building it finds to selected(),
 * which adds range projectors, a draggable target marker (go) and a line to it. While the pointer
 * is held, gotsomething or gotHolds move the marker each frame, and checkTarget turns what lies
 * under it into nowPikedType, which it passes to the marker through "recive". On release,
 * selected() runs again with ispikered false: it gives that order to the picked unit, or to the
 * group gathered by a long hold, then clears the selection and restores camera state. The fields
 * ispikered, pikeredCharcter, go, nowPikedType and isholdHit carry state between frames, so press,
 * drag and release must come in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharecterPiker : MonoBehaviour {
	
	/// <summary>
	/// Prefabs cloned in selected(): pikerStart becomes the attack-range projector ps,
	/// pikerStartDeArea the detection-range projector psDe, and pikerGo the draggable marker go.
	/// </summary>
	public GameObject pikerStart;
	public GameObject pikerStartDeArea;
	public GameObject pikerGo;
	
	
	public Camera cam;
	public CameraScript camTbpan;
	
	/// <summary>
	/// True while the selection can still be dragged into an order. selected() clears it for
	/// enemies, for buildings other than Temple, for crystal units and for units that are occupying
	/// or dead, so those selections can only be inspected.
	/// </summary>
	public bool ispikered;
	private RaycastHit[] hitt;
	private int count;
	
	private Touch touch;
	
	/// <summary>
	/// Set by anxiaqu on press and kept until the release pass of selected() sets it to null.
	/// </summary>
	public GameObject pikeredCharcter;
	public GameObject targetCharcter;
	public GameObject lastpikeredCharcter;
	
	private Transform charcter;
	
	private tk2dSprite pscolor;
	private tk2dSprite gocolor;
	
	/// <summary>
	/// Read on release: when it is false, or when the unit targeted itself, the ordered unit's
	/// status is forced back to Idle after the command call.
	/// </summary>
	public bool ishasPath;
	
	private float screenwidth;
	private float screenheight;

	
	public BoxCollider moveArea;
	
	
	public SelectUIScript selectUI;
	public GoLine goline;
	public GoWay goway;
	public PathGridComponent m_pathManager;
	
	public AudioClip runSound;
	public  AudioClip fightSound;
	public AudioClip attackSound;
	public AudioClip OccupySound;
	public AudioClip Occupy_doneSound;
	public AudioClip sp;
	public AudioClip yiqunAttackSound;
	public AudioClip AssistSound;
	
	/// <summary>
	/// Attack-range projector of the current selection. For own units it hangs under this object
	/// while dragging, and on release it is moved under the unit so it follows it.
	/// </summary>
	private GameObject ps;
	
	/// <summary>
	/// Detection-range projector. Before a new selection replaces them, both projectors are sent
	/// "close".
	/// </summary>
	public  GameObject psDe;
	
	/// <summary>
	/// Marker placed under the pointer. selected() sets it to null first and creates it only for
	/// draggable selections, and the release branch gives an order only when it is not null.
	/// </summary>
	public GameObject go;
	private PathAgentComponent pathAC;
	
	/// <summary>
	/// Non-null when the picked object carries CharecterBaseScript. checkTarget classifies targets
	/// for a unit only when this is set and falls back to RallyPoint when piekdBulidScript is set
	/// instead.
	/// </summary>
	public CharecterBaseScript pikedCScript;
	public bulidScript piekdBulidScript;
	
	private GUIText ddds;
	
	/// <summary>
	/// Set false at the start of every selected() call and true only for selections that are not
	/// dragged into an order.
	/// </summary>
	public bool canmoveCam = false;
	
	private Projector attear;
	private Projector detear;
	
	private goScript goscriptObj;
	
	private Transform tr;
	
	private bool isright;
	
	/// <summary>
	/// lastTarget holds the previous object checkTarget classified, so highlights change and the
	/// order is re-sent only when the pointer moves onto a different object. Both targets get
	/// "turnNomal" on release.
	/// </summary>
	public GameObject lastTarget;
	public GameObject currentTarget;
	
	private CharecterBaseScript currentTargetScript;
	private bulidScript currentBuildScript;
	
	/// <summary>
	/// The order checkTarget chose during the drag; the release branch of selected() carries it
	/// out.
	/// </summary>
	private PikedType nowPikedType;
	
	private bool isenemy;

	private FogOfWar fow; 
	
	/// <summary>
	/// Makes goScript.show() run once per drag; the release branch clears it.
	/// </summary>
	private bool isgostart = false;
	
	private Vector3 nvec3;
	
	private Vector3 lastmy;
	private Vector3 nowmy;
	
	private bool ismouse = false;
	
	private bool iscoins = false;
	
	private int hittlength;
	
	private RaycastHit hit;
	
	private Ray ray1;
	
	/// <summary>
	/// Flips on every press, so anxiaqu scans the hit array alternately from last to first and from
	/// first to last.
	/// </summary>
	private bool isstr = false;
	/// <summary>
	/// Stays true through a press only if the sphere cast finds nothing on layers 10, 11, 12, 13 or
	/// 25. When it stays true, an unmasked raycast replaces the hits.
	/// </summary>
	private bool isonlydiban = false;
	
	private bool issort = false;
	
	/// <summary>
	/// Set by checkisHold after a 0.58 s hold on a picked own unit. It switches dragging to
	/// gotHolds and the release to the group order, and it is cleared at the end of that group
	/// release.
	/// </summary>
	private bool isholdHit = false;
	
	/// <summary>
	/// hitHd is the gathered group, replaced by the filtered contents of tephitHd once gotHolds has
	/// gathered it. tephitHd is reused and cleared before each gather.
	/// </summary>
	private RaycastHit[] hitHd;
	private List<RaycastHit> tephitHd = new List<RaycastHit>();
	
	/// <summary>
	/// True while a checkisHold timer is pending, so the timer is not started twice. isholdstart is
	/// set once a touch moves and blocks any hold for the rest of the selection.
	/// </summary>
	private bool ischeckHold = false;
	
	private bool isholdstart  = false;
	
	/// <summary>
	/// True once gotHolds has gathered the group and drawn its lines. Later frames then only
	/// re-highlight that group. selected() resets it.
	/// </summary>
	private bool islined = false;
	
	/// <summary>
	/// Bitmask for the own-unit layer: 1024 is 1&lt;&lt;10, and Awake switches it to 2048
	/// (1&lt;&lt;11) for teams C and D. It decides whether a picked unit may start a hold and which
	/// hits join a group.
	/// </summary>
	private int layerMask = 1024;
	
	private CharecterBaseScript tepchat;
	
	/// <summary>
	/// Caps the lines drawn per gather. It is reset to 0 and a line is drawn while it is at most
	/// 15, so at most 16 lines appear. Units past that still join the group.
	/// </summary>
	private int linecount = 0;
	
	/// <summary>
	/// Viewport position of the marker, or of the unit when there is no marker. Its x decides which
	/// side the selection UI shows on.
	/// </summary>
	private Vector2 tecam;
	
	private bool isrepath = false;
	
	private float nowdistance = 0;
	/// <summary>
	/// orgindistance is the camera field of view saved at selection. After the pointer has entered
	/// the edge band, the release tweens the view back to this value.
	/// </summary>
	private float orgindistance;
	
	private Vector3 orginCampostion;
	/// <summary>
	/// Set when zoomCam sees the pointer in the screen-edge band during a drag; the release then
	/// starts the field-of-view tween and clears it.
	/// </summary>
	private bool iszoomed = false;
	
	private bool ismoved = false;
	
	private Vector3 npo;
	
	private float tepx;
	
	/// <summary>
	/// Parent of "Camera1". Edge panning moves this transform, and the CameraScript comes from it.
	/// </summary>
	private Transform camparent;
	
	void Awake(){
		
		// zoomCam measures its 10% edge bands against these sizes, which are read once here.
		screenwidth =Screen.width;
		screenheight =Screen.height;
		
		// Teams C and D use layer 11 as their own-unit layer instead of layer 10.
		if(Global.Team == TeamEnum.C || Global.Team == TeamEnum.D){
			layerMask = 2048;
		}
		
		// Finds the camera by object name and takes its parent. A scene without a "Camera1"
		// object, or without a parent for it, throws here.
		cam = (Camera)GameObject.Find("Camera1").GetComponent("Camera");
		camparent = cam.transform.parent.transform;
		
		
	}
	
	// Use this for initialization
	void Start () {
		
		// Hides the range helper objects on every level except "1-1". Only attk is tested for
		// null, so detk must exist whenever attk does.
		GameObject attk = GameObject.Find("Attackrange");
		GameObject detk = GameObject.Find("Detectrange");
		
		if(attk!= null){
			if(Global.NowLevel != "1-1") {
				attk.SetActive(false);
				detk.SetActive(false);
			}
		}
		
		fow = FindObjectOfType(typeof(FogOfWar)) as FogOfWar;
		
		// Taken from the camera parent. Whenever this class moves the camera it also sets
		// Tbpan.idealPos, so the two stay in step.
		camTbpan = this.camparent.GetComponent<CameraScript>();
		
		// On level "2-8" both range prefabs switch to a material loaded from Resources under the
		// current material name plus "On", so the clones made in selected() carry it.
		if(Global.NowLevel == "2-8") {
			
			Projector pj1 = pikerStart.GetComponent<Projector>();
			pj1.material = Resources.Load<Material>(pj1.material.name + "On");
			pj1 = pikerStartDeArea.GetComponent<Projector>();
			pj1.material = Resources.Load<Material>(pj1.material.name + "On");
			
		}
		
		
	}
	
	/// <summary>
	/// Works in two modes. With ispikered true and a picked object, it builds the selection
	/// visuals. Otherwise it runs the release path: it gives the pending order, clears targets and
	/// picked object, and restores the camera. anxiaqu calls it on press, LateUpdate on release and
	/// cancelSelect to drop a selection.
	/// </summary>
	void selected(){
		
		canmoveCam = false;
		
		if(ispikered && pikeredCharcter != null){
			
			go = null;
			
			lastpikeredCharcter = pikeredCharcter;
			
			isrepath = false;
			
			// Saves the view and camera position so the release can tween back after edge panning.
			orgindistance = cam.fieldOfView;
			orginCampostion = camparent.position;
			
			piekdBulidScript = null;
			
			islined = false;
			
			// Closes the previous selection's projectors before new ones are created.
			if(ps!= null) {
				ps.SendMessage("close",true);
			}
			
			if(psDe != null){
				psDe.SendMessage("close",true);
			}
			
			// A picked object counts as own when its tag equals the name of the player's team.
			if(pikeredCharcter.tag == Global.Team.ToString()) {
				
				pikedCScript = ( CharecterBaseScript )pikeredCharcter.GetComponent( "CharecterBaseScript" );
				
				if(pikedCScript != null) {
					
					// For movable units the projectors sit at world height 20. For units that are
					// occupying or dead they sit 20 below the unit's own y.
					float distnce = 20;
										
					if(pikedCScript.currentStatus != CharecterStatusEnum.Occupy && pikedCScript.currentStatus != CharecterStatusEnum.Death) {
						
						ps = (GameObject)GameObject.Instantiate(pikerStart);
						ps.transform.position = new Vector3(pikeredCharcter.transform.position.x,distnce,pikeredCharcter.transform.position.z);
						// Hangs under this object rather than the unit while dragging. The release
						// branch moves it under the unit.
						ps.transform.parent = this.transform;
						attear = ps.GetComponent<Projector>();
						
						psDe  = (GameObject)GameObject.Instantiate(pikerStartDeArea);
						detear = psDe.GetComponent<Projector>();
						psDe.transform.position = new Vector3(pikeredCharcter.transform.position.x,distnce,pikeredCharcter.transform.position.z);
						psDe.transform.parent = this.transform;
						if(pikedCScript.Chartcer != CharecterEnum.Jessie){
							ps.SendMessage("init",pikedCScript.attackDistance);
							psDe.SendMessage("init",pikedCScript.basedetectionDistance);
						}else{
							psDe.SendMessage("init",pikedCScript.attackDistance);
						}
						
						if(!pikedCScript.isCrystal){
							go = (GameObject)GameObject.Instantiate(pikerGo);
							go.transform.position = pikeredCharcter.transform.position;
							goscriptObj = go.GetComponent<goScript>();
						}
						
						pikedCScript.beSelected();
						
						attear.material.color = Global.green;
						detear.material.color = Global.yellow;
						
						if(pikedCScript.Chartcer == CharecterEnum.Jessie) {
							
							attear.orthoGraphicSize = 0.01f;
							detear.material.color = Global.green;
						}
						
						
						// No order is pending until checkTarget classifies something under the
						// pointer.
						nowPikedType = PikedType.None;
						
						
						if(!pikedCScript.isCrystal){
							// Draws a line from the unit to the marker, which starts on top of the
							// unit.
							GoLine linee = ((GameObject)GameObject.Instantiate(goline.gameObject)).GetComponent<GoLine>();
							
							linee.todo(pikeredCharcter.transform.position,go);
							
							islined = false;
							
						}else{
							ispikered = false;
						}
						
						
					}else{
						
						// Units that are occupying or dead get projectors and UI but no marker.
						// ispikered is cleared, so the release gives no order.
						ps = (GameObject)GameObject.Instantiate(pikerStart);
						ps.transform.position = new Vector3(pikeredCharcter.transform.position.x,pikeredCharcter.transform.position.y - distnce,pikeredCharcter.transform.position.z);
						ps.transform.parent = this.transform;
						attear = ps.GetComponent<Projector>();
						
						psDe  = (GameObject)GameObject.Instantiate(pikerStartDeArea);
						psDe.transform.position = new Vector3(pikeredCharcter.transform.position.x,pikeredCharcter.transform.position.y - distnce,pikeredCharcter.transform.position.z);
						psDe.transform.parent = this.transform;
						detear = psDe.GetComponent<Projector>();
						
						canmoveCam = true;
						
						ispikered = false;
					}
					
					selectUI.show(pikeredCharcter);
					
					pikedCScript.selecedSd();
					
				}else{
					
					// Reached when the own object has no CharecterBaseScript; pikedCScript stays
					// null, which later makes checkTarget pick RallyPoint.
					piekdBulidScript = ( bulidScript )pikeredCharcter.GetComponent( "bulidScript" );
					
					if(piekdBulidScript!= null) {
						
						// Only a Temple stays draggable, to set its rally point.
						if(piekdBulidScript.t_buliding != BulidingEnum.Temple){
							ispikered = false;
						}
						
						ps = (GameObject)GameObject.Instantiate(pikerStart);
						attear = ps.GetComponent<Projector>();
						
						ps.transform.parent = this.transform;
						
						// The projector offset and init radius depend on the building kind: 6 for
						// Farm and 4 for every other kind, with the offsets as given.
						if(piekdBulidScript.t_buliding == BulidingEnum.Farm){
							ps.transform.position = new Vector3(pikeredCharcter.transform.position.x+0.2571449f,20f,pikeredCharcter.transform.position.z+1.584481f);
							ps.SendMessage("init", 6);
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Temple){
							ps.transform.position = new Vector3(pikeredCharcter.transform.position.x-0.04672241f,20f,pikeredCharcter.transform.position.z+1.526524f);
							ps.SendMessage("init", 4);
						}else{
							ps.transform.position = new Vector3(pikeredCharcter.transform.position.x-0.3142681f,20f,pikeredCharcter.transform.position.z+0.2423937f);
							ps.SendMessage("init", 4);
						}
						
						attear.material.color = Global.green;
						
						if(piekdBulidScript.t_buliding == BulidingEnum.Farm){
							selectUI.show(pikeredCharcter);
							piekdBulidScript.playfarmSd();
							canmoveCam = true;
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Temple){
							piekdBulidScript.playtempleSd();
							
							// The Temple gets a marker, a green marker sprite and a line from
							// itself. While dragging, checkTarget sets RallyPoint because
							// piekdBulidScript is set.
							ispikered = true;
							go = (GameObject)GameObject.Instantiate(pikerGo);
							goscriptObj = go.GetComponent<goScript>();
							
							pikeredCharcter.SendMessage("turnSelected");
							
							attear = ps.GetComponent<Projector>();
							attear.material.color = Global.green;
							gocolor = (tk2dSprite)go.GetComponent("tk2dSprite");
							gocolor.color = Global.green;
							
							nowPikedType = PikedType.None;
							
							go.transform.position = pikeredCharcter.transform.position;
							
							GoLine linee = ((GameObject)GameObject.Instantiate(goline.gameObject)).GetComponent<GoLine>();
							
							linee.todo(pikeredCharcter.transform.position,go);
							
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Crystal) {
							selectUI.show(pikeredCharcter);
							piekdBulidScript.playCrySd();
							
							canmoveCam = true;
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Lantern) {
							
							selectUI.show(pikeredCharcter);
							piekdBulidScript.playLanternSd();
						}
					}
				}
			}else{
				
				//敌方单位
				
				pikedCScript = ( CharecterBaseScript )pikeredCharcter.GetComponent( "CharecterBaseScript" );
				
				// An enemy unit hidden by fog is not selected. Clearing pikedCScript sends it to
				// the building branch below, where it is selected only if it carries a bulidScript
				// that passes that branch's visibility test.
				if(fow.IsVisible(pikeredCharcter.transform.position) == false){
					
					pikedCScript = null;
					ispikered = false;
					
				}
				
				if(pikedCScript != null) {
					
					float distnce = 20;
					
					ps = (GameObject)GameObject.Instantiate(pikerStart);
					ps.transform.position = new Vector3(pikeredCharcter.transform.position.x,distnce,pikeredCharcter.transform.position.z);
					ps.transform.parent = pikeredCharcter.transform;
					attear = ps.GetComponent<Projector>();
					
					psDe  = (GameObject)GameObject.Instantiate(pikerStartDeArea);
					psDe.transform.position = new Vector3(pikeredCharcter.transform.position.x,distnce,pikeredCharcter.transform.position.z);
					psDe.transform.parent = pikeredCharcter.transform;
					
					detear = psDe.GetComponent<Projector>();
					
					ps.SendMessage("init",pikedCScript.attackDistance);
					psDe.SendMessage("init",pikedCScript.basedetectionDistance);
					
					
					
					
					detear.material.color = Global.yellow;
					
					// The attack ring turns red only when the player's layer is 10 and the unit is
					// on 11 or 12, or the player's layer is 11 and the unit is on 10 or 12.
					// Otherwise it keeps the prefab colour.
					if(Global.myLayer == 10) {
						
						if(pikeredCharcter.layer == 11 || pikeredCharcter.layer == 12) {
							attear.material.color = Global.red;
						}
					}else if(Global.myLayer == 11) {
						
						if(pikeredCharcter.layer == 10 || pikeredCharcter.layer == 12) {
							attear.material.color = Global.red;
						}
					}
					
					ispikered = false;
					
					canmoveCam = true;
					
					selectUI.show(pikeredCharcter);
					
					pikedCScript.selecedSd();
					
				}else{
					
				
					piekdBulidScript = ( bulidScript )pikeredCharcter.GetComponent( "bulidScript" );
					
					// Other buildings use IsVisibeed for the fog test, and level "1-1" skips it.
					if(fow.IsVisibeed(pikeredCharcter.transform.position) == false&&Global.NowLevel!="1-1"){
						
						piekdBulidScript = null;
						ispikered = false;
						
					}
					
					if(piekdBulidScript!= null) {
						
						ps = (GameObject)GameObject.Instantiate(pikerStart);
						attear = ps.GetComponent<Projector>();
						
						// White is the default for other buildings; the checks below turn it red.
						attear.material.color = Color.white;
						
						if(piekdBulidScript.t_buliding == BulidingEnum.Farm){
							ps.transform.position = new Vector3(pikeredCharcter.transform.position.x+0.2571449f,20f,pikeredCharcter.transform.position.z+1.584481f);
							ps.SendMessage("init", 6);
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Temple){
							ps.transform.position = new Vector3(pikeredCharcter.transform.position.x-0.04672241f,20f,pikeredCharcter.transform.position.z+1.526524f);
							ps.SendMessage("init", 4);
						}else{
							ps.transform.position = new Vector3(pikeredCharcter.transform.position.x-0.3142681f,20f,pikeredCharcter.transform.position.z+0.2423937f);
							ps.SendMessage("init", 4);
						}
						
						// Parenting after positioning keeps the world offset. A Well then
						// overrides it with a local position.
						ps.transform.parent = pikeredCharcter.transform;
						
						if(piekdBulidScript.t_buliding == BulidingEnum.Well){
							ps.transform.localPosition = new Vector3(-0.0162468f,-0.5147994f,0.4560613f);
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Farm) {
							piekdBulidScript.playfarmSd();
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Temple){
							piekdBulidScript.playtempleSd();
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Crystal) {
							piekdBulidScript.playCrySd();
						}else if(piekdBulidScript.t_buliding == BulidingEnum.Lantern) {
							piekdBulidScript.playLanternSd();
						}
						
						// The ring is red when the player is on team A or B and the building
						// belongs to C or D, or the player is on C or D and it belongs to A or B.
						// Failing that, the same layer test as for units applies.
						if(Global.Team == TeamEnum.A && piekdBulidScript.own == TeamEnum.C || (Global.Team == TeamEnum.A && piekdBulidScript.own == TeamEnum.D) || 
							(Global.Team == TeamEnum.B && piekdBulidScript.own == TeamEnum.C) || (Global.Team == TeamEnum.B && piekdBulidScript.own == TeamEnum.D) || 
							(Global.Team == TeamEnum.C && piekdBulidScript.own == TeamEnum.A) || (Global.Team == TeamEnum.C && piekdBulidScript.own == TeamEnum.B) || 
							(Global.Team == TeamEnum.D && piekdBulidScript.own == TeamEnum.A) || (Global.Team == TeamEnum.D && piekdBulidScript.own == TeamEnum.B)) {
							
							attear.material.color = Global.red;
							
						}else if(Global.myLayer == 10) {
							
							if(pikeredCharcter.layer == 11 || pikeredCharcter.layer == 12) {
								attear.material.color = Global.red;
							}
						}else if(Global.myLayer == 11) {
							
							if(pikeredCharcter.layer == 10 || pikeredCharcter.layer == 12) {
								attear.material.color = Global.red;
							}
						}
						
						ispikered = false;
						
						canmoveCam = true;
						
						// A Gate gets its ring but no selection UI.
						if(piekdBulidScript.t_buliding != BulidingEnum.Gate) {
							selectUI.show(pikeredCharcter);
						}
						
						
					}
					
				}
				
			}
			
			
		}else{
			
			// Single-unit release. It runs only when a marker exists and no hold switched to group
			// mode.
			if(pikeredCharcter != null && go != null && !isholdHit) {
				
				if(pikedCScript != null) {
					
					pikedCScript.isSelected = false;
					
					pikeredCharcter.SendMessage("closedrawLine");
					
					CharecterBaseScript s = (CharecterBaseScript)pikeredCharcter.GetComponent("CharecterBaseScript");
					s.canzhuanquan = false;
					
					// The unit's order coroutine starts before the command calls below.
					StartCoroutine(s.order());
					
					if(nowPikedType == PikedType.Horse){
						s.nowstatus = 1;
						
						// For a target on layer 13 the unit runs to the target's position;
						// otherwise it runs to the marker.
						if (currentTarget != null && currentTarget.layer == 13)
							pikedCScript.runto(currentTarget.transform.position, 0);
						else
							pikedCScript.runto(go.transform.position, 0);
						NGUITools.PlaySound(runSound,0.6f);
					}else if(nowPikedType == PikedType.Follow){
						s.nowstatus = 2;
						
						if(s.Chartcer == CharecterEnum.Jessie){
							
							pikedCScript.follow(currentTarget,true);
						}else{
							pikedCScript.follow(currentTarget);
						}
						
						
						
						NGUITools.PlaySound(runSound,0.6f);
					}else if(nowPikedType == PikedType.Attack){
						s.nowstatus = 3;
						pikedCScript.attack(currentTarget);
						NGUITools.PlaySound(attackSound,0.6f);
					}else if(nowPikedType == PikedType.Occupy){
						s.nowstatus = 2;
						pikedCScript.occupy(currentTarget);
						NGUITools.PlaySound(runSound,0.6f);

					}else if(nowPikedType == PikedType.Assist){
						s.nowstatus = 2;
						pikedCScript.occupy(currentTarget);
					}else if(nowPikedType == PikedType.Heal){
						s.nowstatus = 6;
						pikedCScript.follow(currentTarget,true);
					}else if(nowPikedType == PikedType.None){
						pikedCScript.idle();
					}else if(nowPikedType == PikedType.Stop){
						pikedCScript.idle();
					}
					
					// Skipped when ishasPath is true and the target differs from the unit, so the
					// unit keeps the status its command set.
					if (!ishasPath || pikeredCharcter == currentTarget)
					{
						s.currentStatus = CharecterStatusEnum.Idle;
					}
					
					
					// The range projectors now follow the ordered unit.
					if(ps!= null) {
						ps.transform.parent = pikeredCharcter.transform;
					}
					
					if(psDe != null){
						psDe.transform.parent = pikeredCharcter.transform;
					}
					
					s.attackSd();
					
					pikeredCharcter.SendMessage("turnNomal");
					
				}else if(piekdBulidScript!= null) {
					
					if(go!= null) {
						
						pikeredCharcter.SendMessage("closedrawLine",SendMessageOptions.DontRequireReceiver);
						
						// The rally point moves only when the marker is 4 or more away on x or z.
						// Example: a marker at dx 3, dz -2 keeps the old point, and dx 4.5 sets a
						// new one.
						if(nowPikedType == PikedType.RallyPoint) {
							
							if((go.transform.position.x - pikeredCharcter.transform.position.x)<4 && (go.transform.position.x - pikeredCharcter.transform.position.x)>-4 && (go.transform.position.z - pikeredCharcter.transform.position.z)>-4 && (go.transform.position.z - pikeredCharcter.transform.position.z)<4){
								
							}else{
								piekdBulidScript.RallyPoint = go.transform.position;
								
							}
						}
					}
				}
				
				// Passes the single unit, and no group, to the marker's close.
				if(pikeredCharcter != null && goscriptObj!= null && !isholdHit) {
					goscriptObj.close(pikeredCharcter,null,currentTarget);
				}
				
				
			}else if(pikeredCharcter != null && go!= null && isholdHit) {
				
				// This first value is replaced for every group member in the loop below.
				CharecterBaseScript charsc = (CharecterBaseScript)pikeredCharcter.collider.gameObject.GetComponent("CharecterBaseScript");
				
				foreach(RaycastHit hit in hitHd){
					
					// Only hits on the own-unit layer get the order.
					if(hit.collider != null && ((1 << hit.collider.gameObject.layer) & layerMask) != 0) {
						
						charsc =( CharecterBaseScript )hit.collider.gameObject.GetComponent( "CharecterBaseScript" );
						
						charsc.canzhuanquan = false;
						
						charsc.isSelected = false;
						
						charsc.turnNomal();
						
						StartCoroutine(charsc.order());
						
						// Group members that are occupying keep doing so and get no order.
						if(charsc.currentStatus != CharecterStatusEnum.Occupy) {
							if(nowPikedType == PikedType.Horse){
								charsc.nowstatus = 1;
								
								// Each member keeps its offset from the leader. Example: leader at
								// (0,0,0), marker at (10,0,5), member at (2,0,-1): the member runs
								// to (12,0,4).
								if (currentTarget != null && currentTarget.layer == 13)
									charsc.runto(charsc.transform.position + (currentTarget.transform.position - pikeredCharcter.transform.position), 0);
								else
									charsc.runto(charsc.transform.position + (go.transform.position - pikeredCharcter.transform.position ), 0);
								
							}else if(nowPikedType == PikedType.Follow){
								charsc.nowstatus = 2;
								
								charsc.idle();
								
								if(charsc.Chartcer != CharecterEnum.Jessie){
									charsc.follow(currentTarget);
								}else{
									charsc.follow(currentTarget,true);
								}
								
								
							}else if(nowPikedType == PikedType.Attack){
								charsc.nowstatus = 3;
								
								charsc.attack(currentTarget);
								
								
							}else if(nowPikedType == PikedType.None){
								charsc.idle();
							}else if(nowPikedType == PikedType.Stop){
								charsc.idle();
							}else if(nowPikedType == PikedType.Heal){
								charsc.nowstatus = 2;
								charsc.idle();
								
								if(charsc.Chartcer != CharecterEnum.Jessie){
									charsc.follow(currentTarget);
								}else{
									charsc.follow(currentTarget,true);
								}
								
								
								
							}
						}
						
					}
					
				}
				
				// Group sounds play once for the whole group, not once for each unit.
				if(nowPikedType == PikedType.Horse){
					NGUITools.PlaySound(yiqunAttackSound);
				}else if(nowPikedType == PikedType.Follow){
					NGUITools.PlaySound(yiqunAttackSound);
				}else if(nowPikedType == PikedType.Attack){
					NGUITools.PlaySound(yiqunAttackSound);
					NGUITools.PlaySound(attackSound,0.6f);
				}else if(nowPikedType == PikedType.Heal){
					NGUITools.PlaySound(yiqunAttackSound);
				}
				
				if(ps!= null) {
					ps.transform.parent = pikeredCharcter.transform;
					
					attear.material.color = Global.green;
				}
				
				if(psDe != null){
					psDe.transform.parent = pikeredCharcter.transform;
				}
				
				// Passes the group, and no single unit, to the marker's close.
				if(goscriptObj != null && isholdHit){
					goscriptObj.close(null,hitHd,currentTarget);
				}
				
				
				
				hitHd.Initialize();
				// Cleared so the next selection starts in single-unit mode.
				isholdHit = false;
				
			}
			
			
			
			// Reset for every release, whether or not an order was given.
			isgostart = false;
			
			if(lastTarget != null){
				lastTarget.SendMessage("turnNomal",SendMessageOptions.DontRequireReceiver);
			}
			
			if(currentTarget != null) {
				currentTarget.SendMessage("turnNomal",SendMessageOptions.DontRequireReceiver);
				
			}
			
			
			pikeredCharcter = null;
			
			// Tweens the field of view from its current value back to the one saved at selection
			// over 0.5 s, through HPBar0Tween.
			if(iszoomed){
				iszoomed = false;
				
				iTween.ValueTo (this.gameObject, iTween.Hash ("from", cam.fieldOfView, "to",orgindistance, "time", 0.5f, "onUpdate", "HPBar0Tween"));
				
			}
			
			// If edge panning turned auto-back off, camback turns it on again after one second.
			if(!CameraScript.canAutoBack){
				
				StartCoroutine("camback");
			}
			
			isholdstart = false;
			
			islined = false;
			
			piekdBulidScript = null;
			
			
		}
		
	}
	
	
	/// <summary>
	/// Waits one second, then turns camera auto-back on again if it is still off.
	/// </summary>
	private IEnumerator camback()
	{
		yield return new WaitForSeconds(1f);
		if(!CameraScript.canAutoBack){
			CameraScript.canAutoBack = true;
		}
		
	}

	/// <summary>
	/// Maps an attack distance to a scale by steps of one unit. Examples: 1.5 gives 0.5, 4.5 gives
	/// 1.15, 12 gives 2.6, and anything above 24 gives 5.4.
	/// </summary>
	private float returnArea(float attackDistance) {
		
		float tea = 1f;
		
		if(attackDistance <= 2) {
			tea = 0.5f;
		}else if(attackDistance>2 && attackDistance<=3) {
			tea = 0.75f;
		}else if(attackDistance>3 && attackDistance<=4) {
			tea = 0.95f;
		}else if(attackDistance>4 && attackDistance<=5) {
			tea = 1.15f;
		}else if(attackDistance>5 && attackDistance<=6) {
			tea = 1.4f;
		}else if(attackDistance>6 && attackDistance<=7) {
			tea = 1.5f;
		}else if(attackDistance>7 && attackDistance<=8) {
			tea = 1.82f;
		}else if(attackDistance>8 && attackDistance<=9) {
			tea = 2f;
		}else if(attackDistance>9 && attackDistance<=10) {
			tea = 2.25f;
		}else if(attackDistance>10 && attackDistance<=11) {
			tea = 2.4f;
		}else if(attackDistance>11 && attackDistance<=12) {
			tea = 2.6f;
		}else if(attackDistance>12 && attackDistance<=13) {
			tea = 2.8f;
		}else if(attackDistance>13 && attackDistance<=14) {
			tea = 3f;
		}else if(attackDistance>14 && attackDistance<=15) {
			tea = 3.3f;
		}else if(attackDistance>15 && attackDistance<=16) {
			tea = 3.5f;
		}else if(attackDistance>16 && attackDistance<=17) {
			tea = 3.7f;
		}else if(attackDistance>17 && attackDistance<=18) {
			tea = 3.9f;
		}else if(attackDistance>18 && attackDistance<=19) {
			tea = 4.2f;
		}else if(attackDistance>19 && attackDistance<=20) {
			tea = 4.4f;
		}else if(attackDistance>20 && attackDistance<=21) {
			tea = 4.6f;
		}else if(attackDistance>21 && attackDistance<=22) {
			tea = 4.8f;
		}else if(attackDistance>22 && attackDistance<=23) {
			tea = 5f;
		}else if(attackDistance>23 && attackDistance<=24) {
			tea = 5.3f;
		}else{
			tea = 5.4f;
		}
		
		return tea;
	}
	
	
	/// <summary>
	/// iTween calls this by name on each update of the tween started on release, with the tweened
	/// value.
	/// </summary>
	private void HPBar0Tween(float val){
		
		cam.fieldOfView = val;
		
	}
	
	/// <summary>
	/// Chooses the pending order from the object under the marker and passes it to the marker.
	/// Pointing at the picked object itself gives None. Layer 9 gives Stop. For units, the target's
	/// building and character scripts, team, layer and fog visibility decide. A picked building
	/// always gets RallyPoint.
	/// </summary>
	private void checkTarget( GameObject tgt ) {
		currentTarget = tgt;

		if(currentTarget != pikeredCharcter) {
			
			// The marker is shown the first time the pointer leaves the picked object during a
			// drag.
			if(!isgostart && goscriptObj!= null) {
			
					isgostart = true;
					
					goscriptObj.show();
				
			}
			
			if(lastTarget != currentTarget) {
				
				
				
				if(tgt.layer != 9){
					
					isenemy = false;
					
					if(lastTarget != null && lastTarget != pikeredCharcter){
						lastTarget.SendMessage("turnNomal",SendMessageOptions.DontRequireReceiver);
					}
					
					
					if(pikeredCharcter != currentTarget && pikedCScript != null) {
						
						
						currentTargetScript =(CharecterBaseScript)currentTarget.GetComponent("CharecterBaseScript");
						currentBuildScript =(bulidScript)currentTarget.GetComponent("bulidScript");
						
						// A character hidden by fog loses its script here, so only the building
						// and layer 8 cases can match it.
						if(!fow.IsVisible(currentTarget.transform.position))
						{
							currentTargetScript = null;
						}
						
						if(currentBuildScript != null && currentTargetScript != null){
							
							currentTarget.SendMessage("turnSelected");
							
							// An own building, or one being occupied, means a plain move.
							if(currentBuildScript.own == Global.Team || currentBuildScript.isOccupying) {
								
								nowPikedType = PikedType.Horse;
								
								go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								
							}else if(currentBuildScript.own != Global.Team){
								
								// Swordsman, HammerThrower and Cavalry never occupy, and neither
								// does a group. Instead they attack a building tagged "C" and
								// otherwise move to it.
								if(pikedCScript.Chartcer != CharecterEnum.Swordsman && pikedCScript.Chartcer != CharecterEnum.HammerThrower && pikedCScript.Chartcer != CharecterEnum.Cavalry && !isholdHit){
									
									nowPikedType = PikedType.Occupy;
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
									
								}else{
									
									if(currentBuildScript.gameObject.tag =="C") {
										
										nowPikedType = PikedType.Attack;
										
									}else{
										
										nowPikedType = PikedType.Horse;
									}
									
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								}
								
							}
							
							if(currentBuildScript.t_buliding == BulidingEnum.Farm) {
								currentBuildScript.playfarmSd();
							}else if(currentBuildScript.t_buliding == BulidingEnum.Temple){
								currentBuildScript.playtempleSd();
							}else if(currentBuildScript.t_buliding == BulidingEnum.Crystal) {
								currentBuildScript.playCrySd();
							}else if(currentBuildScript.t_buliding == BulidingEnum.Lantern) {
								currentBuildScript.playLanternSd();
							}
							
							
						}else if(currentBuildScript != null){
							
							currentTarget.SendMessage("turnSelected");
							
							if(currentBuildScript.own == Global.Team || currentBuildScript.isOccupying) {
								
								nowPikedType = PikedType.Horse;
								
								go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								
							}else if(currentBuildScript.own != Global.Team){
								
								if(pikedCScript.Chartcer != CharecterEnum.Swordsman && pikedCScript.Chartcer != CharecterEnum.HammerThrower && pikedCScript.Chartcer != CharecterEnum.Cavalry && !isholdHit){
									
									nowPikedType = PikedType.Occupy;
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
									
								}else{
									
									nowPikedType = PikedType.Horse;
									
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								}
								
							}
							
							if(currentBuildScript.t_buliding == BulidingEnum.Farm) {
								currentBuildScript.playfarmSd();
							}else if(currentBuildScript.t_buliding == BulidingEnum.Temple){
								currentBuildScript.playtempleSd();
							}else if(currentBuildScript.t_buliding == BulidingEnum.Crystal) {
								currentBuildScript.playCrySd();
							}else if(currentBuildScript.t_buliding == BulidingEnum.Lantern) {
								currentBuildScript.playLanternSd();
							}
							
						}else if(currentTargetScript != null){
							
							currentTarget.SendMessage("turnSelected");
							
							// A same-team target on layer 25 means Assist, except for those three
							// kinds or a group, which move.
							if(Global.Team == currentTargetScript.thisTeam && currentTarget.layer == 25){
								if(pikedCScript.Chartcer != CharecterEnum.Swordsman && pikedCScript.Chartcer != CharecterEnum.HammerThrower && pikedCScript.Chartcer != CharecterEnum.Cavalry && !isholdHit){
									
									NGUITools.PlaySound(AssistSound);
									nowPikedType = PikedType.Assist;
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								}else{
									
									nowPikedType = PikedType.Horse;
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								}
								
							}else if(Global.Team == currentTargetScript.thisTeam &&currentTarget.layer != 15 ){
								
								// Same-team targets not on layer 15: a single Jessie heals, and
								// all others follow.
								if(pikedCScript.Chartcer == CharecterEnum.Jessie && !isholdHit){
									
									nowPikedType = PikedType.Heal;
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
									
								}else{
									nowPikedType = PikedType.Follow;
									
									go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								}
								
							}else if(Global.myLayer != currentTarget.layer && currentTarget.layer != 15){

								
								if(pikedCScript.Chartcer == CharecterEnum.Jessie){
									nowPikedType = PikedType.Follow;
								}else{
									nowPikedType = PikedType.Attack;
								}
								
								go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
								
								isenemy = true;
							}
							
							currentTargetScript.selecedSd();
							
						}else if(currentTarget.layer == 8){
							
							nowPikedType = PikedType.Horse;
							go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
							
						}
						
						lastTarget = currentTarget;
						
					}else if( piekdBulidScript != null ) {
						
						nowPikedType = PikedType.RallyPoint;
						
						go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
						
						lastTarget = currentTarget;
					}else{
						
						nowPikedType = PikedType.Horse;
						
						go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
					}
				}else{
					
					// Layer 9 under the pointer sets Stop, which the release turns into idle.
					nowPikedType = PikedType.Stop;
					
					go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
				}
				
				
				
				
				
				lastTarget = currentTarget;
				
				if(pikedCScript == null) {
					return;
				}
				
				
				
			}else if(currentTarget.layer == 8){
				
				if(piekdBulidScript != null) {
					nowPikedType = PikedType.RallyPoint;
					
					go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
					
				}else{
					nowPikedType = PikedType.Horse;
					
					go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
				}
				
				
			}
			
		}else{
			
			// Pointing back at the picked object means None, and the release turns that into idle.
			if(lastTarget != null && lastTarget != pikeredCharcter){
				lastTarget.SendMessage("turnNomal",SendMessageOptions.DontRequireReceiver);
			}
			
			nowPikedType = PikedType.None;
			
			if(go != null) {
				go.SendMessage("recive",nowPikedType,SendMessageOptions.DontRequireReceiver);
			}
			
			lastTarget = currentTarget;
			
		}
		
	}
	
	/// <summary>
	/// Picks the first hit on layers 10, 11, 12, 13 or 25, scanning in the direction isstr sets. A
	/// layer 8 hit seen first cancels the current selection, but the scan goes on and can still
	/// pick a unit further along.
	/// </summary>
	private void anxiaqu(RaycastHit[] hitt){
		
		
		
		hittlength = hitt.Length - 1;
		
		if(isstr) {
			
			for (int i = hittlength; i >= 0; i--) {
				
				if(!ispikered){
					
					if(hitt[i].collider.gameObject.layer == 10 || hitt[i].collider.gameObject.layer == 11 || hitt[i].collider.gameObject.layer == 12 || hitt[i].collider.gameObject.layer == 13 || hitt[i].collider.gameObject.layer == 25){
						pikeredCharcter = hitt[i].collider.gameObject;
						
						ispikered = true;
						
						selected();
						
						break;
					}else if(hitt[i].collider.gameObject.layer == 8){
						cancelSelect();
					}
				}
				
			}
			
			isstr = false;
		}else{
			
			for (int i = 0; i <= hittlength; i++) {
				
				
				if(!ispikered){
					
					if(hitt[i].collider.gameObject.layer == 10 || hitt[i].collider.gameObject.layer == 11 || hitt[i].collider.gameObject.layer == 12 || hitt[i].collider.gameObject.layer == 13 || hitt[i].collider.gameObject.layer == 25){
						pikeredCharcter = hitt[i].collider.gameObject;
						
						ispikered = true;
						
						selected();
						
						break;
					}else if(hitt[i].collider.gameObject.layer == 8){
						cancelSelect();
					}
				}
			}
			
			isstr = true;
			
		}
		
	}
	/// <summary>
	/// Runs only while Global.cancaozuo allows input. It handles press, release, hold detection,
	/// the per-frame pointer probe and edge panning, in that order.
	/// </summary>
	void LateUpdate() {
	
		if(Global.cancaozuo) {
			
			
			
			isonlydiban = true;
			
			if(Input.GetMouseButtonDown(0)) {
				
				
				ismouse = true;
				
				ray1 = cam.ScreenPointToRay(Input.mousePosition); 
				
				// A sphere of radius 1, up to 1000 units long, over layers 8, 9, 10, 11, 12, 13,
				// 15 and 25, makes small units easier to hit than a thin ray would.
				hitt = Physics.SphereCastAll(ray1,1f,1000,(1<<8)+(1<<9)+(1<<10)+(1<<11)+(1<<12)+(1<<13)+(1<<15)+(1<<25));
				
				hittlength = hitt.Length - 1;
				
				for (int i = hittlength; i >= 0; i--) {
					
					if(issort) {
						if(hitt[i].collider.gameObject.layer == 10 || hitt[i].collider.gameObject.layer == 11  || hitt[i].collider.gameObject.layer == 12 || hitt[i].collider.gameObject.layer == 13 || hitt[i].collider.gameObject.layer == 25) {
							isonlydiban = false;
							break;
						}
					}else{
						if(hitt[i].collider.gameObject.layer == 10 || hitt[i].collider.gameObject.layer == 11  || hitt[i].collider.gameObject.layer == 12 || hitt[i].collider.gameObject.layer == 13 || hitt[i].collider.gameObject.layer == 25) {
							isonlydiban = false;
							break;
						}
						
					}
					
				}
				
				if(issort) {
					issort = false;
				}else{
					issort = true;
				}
				
				if(isonlydiban) {
					// No unit was hit, so an unmasked raycast replaces the hits for anxiaqu.
					hitt = Physics.RaycastAll(ray1,1000.0f);
				}
					
				ischeckHold = false;
				
				// Stopping by name works here because both places start checkisHold by its name.
				StopCoroutine("checkisHold");
				
				anxiaqu(hitt);

				
			}else if(Input.GetMouseButtonUp(0)) {
				
				
				
				// Releasing with no drag pending lets a click on a layer-16 marker of type Horse
				// or Attack trigger its onclicked.
				if(!ispikered){
					
					ray1 = cam.ScreenPointToRay(Input.mousePosition); 
					
					RaycastHit hittt;
					
					if(Physics.Raycast(ray1, out hittt,1000.0f,(1<<16))) {
						
						goScript tepgs = hittt.collider.gameObject.GetComponent<goScript>();
						
						if(tepgs !=null){
							
							if(tepgs.type == PikedType.Horse || tepgs.type == PikedType.Attack){
								
								tepgs.onclicked();
								
							}
							
						}
					}
				}
				
				
				
				
				ismouse = true;
				
				if(ispikered) {
					
					ray1 = cam.ScreenPointToRay(Input.mousePosition); 
					
					RaycastHit hittt;
					
					// Releasing over the picked Temple, if it belongs to the player, opens its
					// Temple view.
					if(Physics.Raycast(ray1, out hittt,1000.0f,(1<<13))) {
						
						if(pikeredCharcter == hittt.collider.gameObject){
							
							bulidScript bs = hittt.collider.gameObject.GetComponent<bulidScript>();
						
							if(bs != null){
								if(bs.t_buliding == BulidingEnum.Temple && bs.own == Global.Team) {
									bs.showTemple();
								}
							
							}
						}
						
					}
						
					// Clearing this first makes selected() take its release branch.
					ispikered = false;
					
					selected();
					
				}
				
				ischeckHold = false;
				
				StopCoroutine("checkisHold");
				
				
			}
			
			// Only an own-layer unit can start a hold.
			if(ispikered && pikeredCharcter != null) {
				
				if(((1 << pikeredCharcter.layer) & layerMask) != 0) {
					
					if(Input.touchCount == 1) {
						touch = Input.GetTouch(0);
						
						
						// Began or Stationary starts the 0.58 s timer. Any other phase, such as
						// Moved, sets isholdstart and stops the timer, so a finger that moves
						// never becomes a group order for this selection.
						if(touch.phase == TouchPhase.Stationary ||  touch.phase == TouchPhase.Began) {
							
							if(!isholdstart && !ischeckHold) {
							
								ischeckHold = true;
			
								StartCoroutine("checkisHold");
							}
							
						}else{
							
							isholdstart = true;
							StopCoroutine("checkisHold");
						}
						
						
					}
					
					// On mouse, holding the right button starts the same timer.
					if(Input.GetMouseButton(1) && !isholdstart && !ischeckHold) {
							
							ischeckHold = true;
							
							StartCoroutine("checkisHold");
						}
						
						
				}
			
			}
			
			
			if(pikeredCharcter != null && !isholdHit) {
	
				// A radius-2 sphere gives forgiving targeting for units. A hit on layer 8 or 9 is
				// redone with a thin ray so the marker lands exactly under the pointer. Layer 15
				// is probed only by the fallback ray.
				if(Physics.SphereCast(cam.ScreenPointToRay(Input.mousePosition),2.0f,out hit,Mathf.Infinity,(1<<8)+(1<<9)+(1<<10)+(1<<11)+(1<<12)+(1<<13) + (1<<25))) {
					if(hit.collider.gameObject.layer != 8 && hit.collider.gameObject.layer != 9) {
						gotsomething(hit);
						
					}else{
						if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,Mathf.Infinity,(1<<8)+(1<<9)+(1<<10)+(1<<11)+(1<<12)+(1<<13) + (1<<25))) {
							gotsomething(hit);
					}
					}
				}else if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,Mathf.Infinity,(1<<8)+(1<<9)+(1<<10)+(1<<11)+(1<<12)+(1<<13)+(1<<15) + (1<<25))) {
					gotsomething(hit);
				}
								
			}else if(pikeredCharcter != null && isholdHit) {
				
				// In group mode only layers 8, 10, 11 and 12 are probed.
				if(Physics.SphereCast(cam.ScreenPointToRay(Input.mousePosition),2.0f,out hit,Mathf.Infinity,(1<<8)+(1<<10)+(1<<11)+(1<<12))) {
					gotHolds(hit);
				}else if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,Mathf.Infinity,(1<<8)+(1<<10)+(1<<11)+(1<<12))) {
					gotHolds(hit);
				}
				
			}
			
			if(ispikered) {
				
				// hit is a field, so when no probe succeeded this frame it still holds an earlier
				// result.
				if(hit.collider!=null){
					zoomCam(hit.collider.gameObject);
				}else{
					zoomCam(go);
				}
			}
			
		}else{
			if(!CameraScript.canAutoBack){
				
				camTbpan.Tbpan.idealPos = camparent.transform.position;
				CameraScript.canAutoBack = true;
			}
		}
		
	}
	
	/// <summary>
	/// Started by name so StopCoroutine("checkisHold") can cancel it. It sets isholdHit after 0.58
	/// s unless it is stopped first.
	/// </summary>
	private IEnumerator checkisHold()
	{
		yield return new WaitForSeconds(0.58f);
		
		isholdHit = true;
		
	}
	
	/// <summary>
	/// Group-mode twin of gotsomething. It moves the marker, gathers the group once, re-highlights
	/// it on later frames, sets the UI side and classifies the target.
	/// </summary>
	private void gotHolds(RaycastHit hitH) {
		
		linecount = 0;
		
		if(go!= null) {
		
			// Hits on layer 16, where the release code looks for goScript markers, leave the
			// marker where it is.
			if(hitH.collider.gameObject.layer != 16) {
				go.transform.position = hitH.point + Vector3.up*0.1f;
			}
			
			tecam = cam.WorldToViewportPoint(go.transform.position);
			
			
			
		}else{
			tecam = cam.WorldToViewportPoint(pikeredCharcter.transform.position);
		}
		
		if(islined) {
			foreach(RaycastHit hit in tephitHd) {
				if(hit.collider != null) {
					tepchat = (CharecterBaseScript)hit.collider.gameObject.GetComponent("CharecterBaseScript");
					if(tepchat != null && tepchat.currentStatus != CharecterStatusEnum.Occupy) {
						tepchat.beSelected();
					}
				}
				
			}
			
		}
		
		if(!islined) {
			
			// Gathering starts 20 below the picked unit and sweeps a radius-6 sphere 50 units
			// upward through the own-unit layer, so it collects units around the unit regardless of height.
			Vector3 tpe = new Vector3(pikeredCharcter.transform.position.x,pikeredCharcter.transform.position.y-20,pikeredCharcter.transform.position.z);
			
			hitHd = Physics.SphereCastAll(tpe,6.0f,Vector3.up,50,layerMask);
			
			tephitHd.Clear();
			
			
			
			
			NGUITools.PlaySound(sp);
			
				
			islined = true;
			
			foreach(RaycastHit hit in hitHd) {
				if(hit.collider != null) {
					tepchat = (CharecterBaseScript)hit.collider.gameObject.GetComponent("CharecterBaseScript");
					if(tepchat != null && tepchat.currentStatus != CharecterStatusEnum.Occupy) {
						// Avery, Aaron and Jessie gather every non-occupying unit in range. Every
						// other kind gathers only units of its own kind.
						if(pikedCScript.Chartcer == CharecterEnum.Avery || pikedCScript.Chartcer == CharecterEnum.Aaron || pikedCScript.Chartcer == CharecterEnum.Jessie) {
							tepchat.beSelected();
							
							if(linecount <= 15) {
								linecount++;
								GoLine line = ((GameObject)GameObject.Instantiate(goline.gameObject)).GetComponent<GoLine>();
								line.todo(hit.transform.position,go);
							}
							
							tephitHd.Add(hit);
						}else if(pikedCScript.Chartcer == tepchat.Chartcer) {
							tepchat.beSelected();
							
							if(linecount <= 15) {
								linecount++;
								GoLine line = ((GameObject)GameObject.Instantiate(goline.gameObject)).GetComponent<GoLine>();
								line.todo(hit.transform.position,go);
							}
							
							tephitHd.Add(hit);
						}
						
					}
				}
			}
			// From here on the group is only the filtered units.
			hitHd = tephitHd.ToArray();
		}
		
		// Example: x 0.2 shows the UI on one side, 0.8 on the other, and 0.5 leaves it as it was.
		if(tecam.x <= 0.28f) {
			selectUI.showSide(false);
		}else if(tecam.x >= 0.72f){
			selectUI.showSide(true);
		}
		
		
		// LateUpdate passes its hit field as hitH, so this field test checks the same hit.
		if(ispikered && hit.collider.gameObject.layer != 16) {
			
			checkTarget(hitH.collider.gameObject);
			
		}
		
	}
	
	/// <summary>
	/// Moves the marker to the probe point, 0.1 above it, then sets the UI side and lets
	/// checkTarget classify the hit.
	/// </summary>
	private void gotsomething( RaycastHit hit ) {
		
		if(go!= null) {
		
			if(hit.collider.gameObject.layer != 16) {
				go.transform.position = hit.point + Vector3.up*0.1f;
			}
			
			tecam = cam.WorldToViewportPoint(go.transform.position);
			
			
			
		}else{
			tecam = cam.WorldToViewportPoint(pikeredCharcter.transform.position);
		}
		
		if(tecam.x <= 0.28f) {
			selectUI.showSide(false);
			
		}else if(tecam.x >= 0.72f){
			selectUI.showSide(true);
		}
		
		
		if(ispikered && hit.collider != null && hit.collider.gameObject.layer != 16) {
			
			checkTarget(hit.collider.gameObject);
			
		}
		
	}
	
	
	/// <summary>
	/// Clears ispikered before calling selected(), so any pending order of the old selection is
	/// given and the selection is dropped. The projectors are then closed.
	/// </summary>
	public void cancelSelect(){
		isrepath = false;
		selectUI.close();
		ispikered = false;
		selected();
		
		if(ps != null) {
			ps.SendMessage("close",true);
		}
		
		if(psDe != null){
			psDe.SendMessage("close",true);
		}
	}
	
	/// <summary>
	/// Pans the camera parent while dragging and the pointer is within 10% of a screen edge, but
	/// not while pointing at the picked object itself. Each move also updates the CameraScript
	/// target and turns auto-back off.
	/// </summary>
	private void zoomCam(GameObject ht){
		
		if(go != null && ht != pikeredCharcter){
			
			Vector2 vv = Input.mousePosition;
			
			// Example: on a 1000-wide screen a pointer x below 100 or above 900 is in the band.
			if(vv.x<screenwidth*0.1f || vv.x>screenwidth*0.9f || vv.y<screenheight*0.1f || vv.y>screenheight*0.9f){
				
				iszoomed = true;
				
				if(vv.x<screenwidth*0.1f) {
					ismoved = true;
					
					CameraScript.canAutoBack = false;
					
					if(camparent.position.x+0.5f>Global.CameraMin.x) {
					   // Mathf.Lerp limits t to 1, so a t of 1.2 moves the camera parent exactly 1
					   // unit per frame.
					   tepx = Mathf.Lerp(camparent.position.x,camparent.position.x - 1,1.2f);
					   npo = new Vector3(tepx,camparent.position.y,camparent.position.z);
					   camparent.position = npo;
					   camTbpan.Tbpan.idealPos = npo;
					}
					
				}else if(vv.x-0.5f>screenwidth*0.9f){
					ismoved = true;
					
					CameraScript.canAutoBack = false;
					
					
					if(camparent.position.x<Global.CameraMax.x) {
						
						
						tepx = Mathf.Lerp(camparent.position.x,camparent.position.x + 1,1.2f);
					   npo = new Vector3(tepx,camparent.position.y,camparent.position.z);
					   camparent.position = npo;
					   camTbpan.Tbpan.idealPos = npo;
					}
					
				}
				
				if(vv.y<screenheight*0.1f) {
					
					ismoved = true;
					
					CameraScript.canAutoBack = false;
					
					// Vertical pointer movement pans along world z, using the same bounds checks
					// against Global.CameraMin and Global.CameraMax.
					if(camparent.position.z+0.5f>Global.CameraMin.z) {
					   tepx = Mathf.Lerp(camparent.position.z,camparent.position.z - 1,1.2f);
					   npo = new Vector3(camparent.position.x,camparent.position.y,tepx);
					   camparent.position = npo;
					   camTbpan.Tbpan.idealPos = npo;
					}
					
				}else if(vv.y > screenheight*0.9f){
					ismoved = true;
					
					CameraScript.canAutoBack = false;
					
					
					if(camparent.position.z-0.5f<Global.CameraMax.z ) {
					   tepx = Mathf.Lerp(camparent.position.z,camparent.position.z + 1,1.2f);
					   npo = new Vector3(camparent.position.x,camparent.position.y,tepx);
					   camparent.position = npo;
					   camTbpan.Tbpan.idealPos = npo;
					}
					
				}
				
			}
			
		}
		
	}
	
}
