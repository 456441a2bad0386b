/*
 * Runs one battle unit: Start puts it on a team layer, builds its target-search mask, loads its
 * stats from saved hero info or equipped items, and starts its repeating coroutines. LateUpdate
 * reads the NavMeshAgent velocity to switch between Run and Idle, detects arrival, and plays the
 * left or right clip that matches currentStatus. Orders enter through attack, occupy, follow and
 * runto; each sets runTarget, tepdistance and an agent path, then restarts a coroutine by its
 * string name that re-paths every 0.3 to 1 second until stopped. findtarget and the do*Attack
 * methods pick attackObject inside attackDistance and deal damage through the target's behit,
 * which applies defense and resist, heals on negative values and runs the death handling. State is
 * shared with other units through public fields such as currentStatus, targetGameobject and
 * HPValue, which those units read and write directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Other units reach into this component's public fields (HPValue, currentStatus, targetGameobject,
/// isAssisting, AssistTime), so changing what one of them means changes every caller that reads or
/// writes it. Awake caches the NavMeshAgent and CharacterController from the same object, and most
/// methods use NavAge without checking it.
/// </summary>
public class CharecterBaseScript : MonoBehaviour {
	/// <summary>
	/// Selects per-character branches throughout: where stats come from in Start, which attack
	/// routine and hit effect apply, which sounds play and what happens on death.
	/// </summary>
	public CharecterEnum Chartcer;
	/// <summary>
	/// LateUpdate plays the clip named by this enum value's ToString, with the attack number
	/// appended for Attack and "L" appended when facing left, so every enum name used here needs
	/// matching clips in the Animation component.
	/// </summary>
	public CharecterStatusEnum currentStatus;
	/// <summary>
	/// Start sets this to Behit so the first LateUpdate sees a change from Idle and plays the Idle
	/// clip.
	/// </summary>
	private CharecterStatusEnum lastState;
	/// <summary>
	/// Number of attack clips; the clip number is drawn with Random.Range(1, AttackCount + 1), so 3
	/// gives Attack1, Attack2 or Attack3.
	/// </summary>
	public int AttackCount;
	public Animation animation;
	public TeamEnum thisTeam;
	/// <summary>
	/// Bit mask of this unit's own layer; layer 11 gives 1&lt;&lt;11, which is 2048.
	/// </summary>
	public int mylayer;
	/// <summary>
	/// Destination of the latest move or chase; OnNavigationRequestSucceeded and runDone measure
	/// the XZ distance to it to decide whether the move really finished.
	/// </summary>
	public Vector3 runTarget;
	public Material nomroal;
	public Material seleted;
	public Material wpnomroal;
	public Material wpseleted;
	LineRenderer line;
	public GameObject jiantou;
	public GameObject jiantoured;
	private List<GameObject> jiantous=new List<GameObject>();
	private bool haveMouth;
	public GameObject mouth;
	private bool haveeye;
	public GameObject eye;
	public GameObject targetGameobject;
	public int Lv;
	public int Exp;
	public int ExpBase;
	public float HPValue;
	public float HPValueBase;
	public float attackValueL;
	public float attackValueH;
	public float defenseValue;
	public float speedValue;
	public float baseAttackDistance;
	public float attackDistance;
	public float attackSpeed;
	public float critical;
	public float damage;//物理カ强化
	public float damageLv;//物理カ%强化
	/// <summary>
	/// critical as a whole percent, computed once in Start as (int)(critical * 100). A hit is
	/// critical when Random.Range(0, 100) is at most this value, so 0.2 gives 20 and 21 of the 100
	/// possible rolls are critical.
	/// </summary>
	public int criticalTep;
	public tk2dSprite bloodBar;
	public tk2dSprite bloodValue;
	float Distance;
	public Transform[] allChildren;
	/// <summary>
	/// Mask passed to OverlapSphere and CheckSphere when searching for targets. For Jessie and
	/// EN1Boss2 Start sets it to mylayer, so they search their own team, since their attack heals.
	/// </summary>
	public int FindLayer;
	public GameObject attackObject;
	CharecterBaseScript thischarter;
	public bool isRgiht;
	private bool lastRight;
	/// <summary>
	/// Seconds left before the health bar hides; showblodbar resets it to 5 and Shbloobar counts it
	/// down once per second.
	/// </summary>
	private int bloodBarFlag=5;
	public GameObject clothContainer;
	public GameObject wuqiContainerLeft;
	public GameObject wuqiContainerRight;
	public GameObject camerContainer;
	public bool AttackBack;
	public float basedetectionDistance;
	public float detectionDistance;
	public GameObject Hammer;
	/// <summary>
	/// Set to 5 when the patrol loop engages and to 4 when this unit retaliates after a hit;
	/// dozhengcha's fourth case skips while it is 5 or 2, and OnNavigationRequestFailed only counts
	/// patherr when it is 4 or 5.
	/// </summary>
	public int nowstatus;
	public GameObject shadow;
	public bool ishuazhonghua;
	private GameObject mainCamera;
	CharecterPiker charecterPiker;
	private AI _ai;
	public float mdistancenor=1f;// 正常颜色范围
	public float mdistancebud=2.5f;// 攻击颜色范围
	/// <summary>
	/// Tilt in degrees used in Start to build leftqua and rightque.
	/// </summary>
	public float xiedu=30f;
	private FogOfWarRevealer fog;
	private EN3Script en3Script;
	public AudioClip[] selecedSound;
	public AudioClip[] attackSound;
	public AudioClip AaronAttackStartSound, AaronAttackEndSound;
	CameraScript CamScript;
	public NavMeshAgent NavAge;
	public float nowSpeed;
	public CharacterController characterController;
	/// <summary>
	/// Current stop radius: LateUpdate treats the move as finished once NavAge.remainingDistance
	/// drops below it, and runDone and OnNavigationRequestSucceeded compare the XZ distance to
	/// runTarget against it.
	/// </summary>
	public  float tepdistance;
	/// <summary>
	/// When true, each Aaron bullet instance is destroyed one second after it is spawned.
	/// </summary>
	private bool isAaronBulltDes=true;
	/// <summary>
	/// True while the agent heads for a side-step point instead of runTarget; on arrival
	/// OnNavigationRequestSucceeded takes its second path and re-routes toward runTarget.
	/// </summary>
	public bool isZhongZhuan;
	/// <summary>
	/// LateUpdate handles arrival only while this is true and clears it right after calling
	/// OnNavigationRequestSucceeded, so arrival is processed once per issued path.
	/// </summary>
	public bool hasjob;
	private List<Vector3> aapath=new List<Vector3>();
	public float StandHigh;
	public Resist resist;
	public float PhysicalResist;
	public float MagicResist;
	private EN4Attack en4Attack;
	public bool islocked;
	int mlayer;
	Quaternion leftqua;
	Quaternion rightque;
	public bool isCrystal;
	public bool isdeathed;
	Vector3 lastVe3;
	public int AssistTime=5;
	GameObject tepObj;
	Vector3 tepvec3;
	Vector3 originVc3;
	Collider[] anyenemy;
	NavMeshPath navht;
	Vector3 currentCorner;
	Vector3 previousCorner;
	/// <summary>
	/// Set for 0.8 seconds by order() after a command; dozhengcha, findtarget and doAaronFind do
	/// nothing while it is set, so automatic targeting cannot override the command at once.
	/// </summary>
	public bool justorder;
	/// <summary>
	/// True while the occluded highlight is applied; it keeps ZheEreaturnSelected and
	/// ZheEreaturnSturnNomal from repeating their loops and makes turnNomal skip.
	/// </summary>
	private bool iszheflag;
	/// <summary>
	/// Heal-number colours: gre is used for both colours of the text on teams A and B, bla and
	/// baabor for the other teams.
	/// </summary>
	private Color32 gre=new Color32(0,255,52,238);
	private Color32 grebor=new Color32(0,190,79,205);
	private Color32 bla=new Color32(53,182,231,238);
	private Color32 baabor=new Color32(17,70,101,205);
	/// <summary>
	/// Holds the unit's layer after Start, but ZheEreaturnSelected overwrites it with each child's
	/// layer before moving that child to layer 23, and ZheEreaturnSturnNomal restores every child
	/// to this single value.
	/// </summary>
	public int lastlayer;
	Vector2 runDonetarget;
	Vector2 runDonechacter;
	bulidScript tepbulid;
	CharecterBaseScript tepcharct;
	float distanceRuntagt;
	public AIState aiState=AIState.None;
	/// <summary>
	/// Layer mask for the linecast in detetZhe between the unit and the camera.
	/// </summary>
	private int zhelayerMarsk=16777216;
	public bool isAssisting;
	/// <summary>
	/// Cycles 0, 1, 2, 3, 4 and back to 0 in OnNavigationRequestFailed.
	/// </summary>
	int patherr;
	int lineLength;
	public bool isSelected;
	tk2dSprite jt;
	CharecterBaseScript CharecterBaseScripttep;
	NavMeshHit hightHit;
	CharacterController tepcontroller;
	/// <summary>
	/// Set by occupy; when the unit arrives, OnNavigationRequestSucceeded treats targetGameobject
	/// as a building to take or a fallen ally to revive instead of ending the move.
	/// </summary>
	public bool isgooccupy;
	public Vector3 targetGameObjPosition;
	public bool isrun;
	public int waitSec;
	NavMeshPath ph;
	GameObject conest;
	float odistance;
	Vector3 posde;
	Vector3 diffc;
	float curDistance;
	public Collider[] anyenemy1;
	public Vector3 tepfind;
	GameObject hammerTep;
	Hammerwuqi hamwuqi;
	Quaternion originHammerWuqi;
	/// <summary>
	/// While true, findtarget leaves HammerThrower and EN6 idle; doHammerThrowerAttackKK holds it
	/// through the throw and its cooldown.
	/// </summary>
	public bool HammerIsWaitting;
	public AaronWUqi aaronWUqi;
	int tepradon;
	float tepattackval;
	fireBallBase fireballjess;
	private float tepxh;
	private float tepzh;
	float atvalue;
	GameObject bom;
	tk2dTextMesh _tk2dTextMesh;
	BeHitTextMesh _BeHitTextMesh;
	CharecterBaseScript taobjsc;
	GameObject tt;
	Vector3 sjboom;
	public bool isFreeZe;
	private bool isrunFlag;
	private bool isbePush;
	private Vector3 bePushfromv3;
	private float addblood;
	public GameObject zzdsdsdsds;
	private GameObject te;
	private ParticleSystem tepar;
	private int ra;
	/// <summary>
	/// Attack clip number last chosen, together with the shared ra that doHammerThrowerAttackKK
	/// passes to the thrown hammer.
	/// </summary>
	private int nowAttcknum;
	public bool canzhuanquan;
	private float zhuanquan;
	public PlayerItem _PlayerItem{get;set;}
	/// <summary>
	/// The base* fields are captured the first time getItemValue runs, so each later call rebuilds
	/// damage, resists and agent speed from the same starting values instead of stacking on earlier
	/// bonuses.
	/// </summary>
	private bool hasBaseStats;
	private float baseNavSpeed;
	private float baseDamage;
	private float baseDamageLv;
	private float basePhysicalResist;
	private float baseMagicResist;
	private void Awake(){
		// Instantiated copies get "(Clone)" appended; removing it keeps names comparable, as behit
		// does with "Crystal01".
		name = name.Replace ("(Clone)", string.Empty);
		thischarter = GetComponent<CharecterBaseScript>();
		characterController = GetComponent<CharacterController> ();
		NavAge = GetComponent<NavMeshAgent>();
		// Only EN4 caches EN4Attack; attack and behit use it only under the same EN4 check.
		if (Chartcer == CharecterEnum.EN4) {
			en4Attack = gameObject.GetComponent<EN4Attack> ();
		}
		if (Chartcer == CharecterEnum.Crystal) {
			isCrystal = true;
		}
	}
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the index is always in 0..Length-1; an
	/// empty array plays nothing.
	/// </summary>
	public void selecedSd(){
		if (selecedSound != null) {
			int ra =selecedSound.Length;
			if(ra>0){
				NGUITools.PlaySound (selecedSound [Random.Range (0, ra)]);
			}
		}
	}
	/// <summary>
	/// Same random pick as selecedSd, over the attack clips.
	/// </summary>
	public void attackSd(){
		int ra =attackSound.Length;
			if(ra>0){
				NGUITools.PlaySound (attackSound [Random.Range (0, ra)]);
			}
	}
	void Start () {
		if (Chartcer == CharecterEnum.Crystal) {
			isCrystal = true;
		}
		// Facing left is a 180-degree yaw with the tilt negated, facing right only the tilt; with
		// xiedu 30, left is (-30, 180, 0) and right is (30, 0, 0).
		leftqua = Quaternion.identity;
		leftqua.eulerAngles =new Vector3 (xiedu *-1f, 180f, 0);
		rightque = Quaternion.identity;
		rightque.eulerAngles =new Vector3 (xiedu, 0, 0);
		// isRgiht is still false here, so turnRight sees a change and applies rightque before the
		// flags are set below.
		turnRight (true);
		isRgiht = true;
		lastRight = true;
		currentStatus = CharecterStatusEnum.Idle;
		// The tag is the team enum's name, for example "A".
		gameObject.tag = thisTeam.ToString ();
		// Enemy teams C and D sit on layer 11 and search layers 12 and 10, (1<<12) + (1<<10) =
		// 5120. Teams A and B sit on layer 10 and search 11 and 12; team Z sits on 12 and searches
		// 10 and 11. Dead units move to layer 25, which none of these masks include.
		if (thisTeam == TeamEnum.C || thisTeam == TeamEnum.D) {
			mlayer=11;
			gameObject.layer = 11;
			mylayer=1<<11;
			FindLayer=(1 << 12) + (1 << 10);
			// Only enemy units get the fog visibility checker; only teams A and B get a revealer
			// further down.
			gameObject.AddComponent<FogOfWarVisbilityChecker> ();
			if (Chartcer == CharecterEnum.Jessie||Chartcer==CharecterEnum.EN1Boss2) {
				FindLayer = mylayer;
			}
			// Registration in Global.enemy or Global.myteam; OnDisable and the death path in behit
			// remove entries again. Team Z is never registered.
			Global.enemy.Add (this);
		} else if (thisTeam == TeamEnum.A || thisTeam == TeamEnum.B) {
			mlayer=10;
			gameObject.layer = 10;
			mylayer=1<<10;
			FindLayer=(1 << 11)+(1 << 12);//就近人物队伍
			if (Chartcer == CharecterEnum.Jessie||Chartcer==CharecterEnum.EN1Boss2) {
				FindLayer = mylayer;
			}
			Global.myteam.Add (this);
		} else if (thisTeam == TeamEnum.Z) {
			mlayer=12;
			gameObject.layer = 12;
			mylayer=1<<12;
			FindLayer=(1 << 10)+(1 << 11);//就近人物队伍
		}
		// Jessie, Aaron and Avery build a PlayerItem from their saved item list and run
		// getItemValue, which calls getHeroInfo itself before adding item bonuses; every other
		// character uses getHeroInfo alone. EN3 also caches the EN3Script that doEN3Attack relies
		// on.
		if (Chartcer == CharecterEnum.Jessie) {
			_PlayerItem = new PlayerItem (Global.Items_Jessie);
			getItemValue ();
		}else  if (Chartcer == CharecterEnum.Aaron) {
			_PlayerItem = new PlayerItem (Global.Items_Aaron);
			getItemValue ();
		} else if (Chartcer == CharecterEnum.Avery) {
			_PlayerItem = new PlayerItem (Global.Items_Avery);
			getItemValue ();
		}else if (Chartcer == CharecterEnum.Swordsman) {
			getHeroInfo ();
		}
		else if (Chartcer == CharecterEnum.HammerThrower) {
			getHeroInfo ();
			originHammerWuqi = Hammer.transform.localRotation;
		} else if (Chartcer == CharecterEnum.EN3) {
			en3Script = GetComponent<EN3Script> ();
			getHeroInfo ();
		} else if (Chartcer == CharecterEnum.EN4) {
			getHeroInfo ();
		} else {
			getHeroInfo();
		}
		// Cached once; the highlight methods iterate this array and skip entries destroyed since,
		// through their null checks.
		allChildren=animation.gameObject.GetComponentsInChildren<Transform> ();
		if (mouth != null) {
			haveMouth = true;
			mouth.SetActive (false);
		} else {
			haveMouth = false;
		}
		if(eye!=null){
			haveeye=true;
		}
		// Health bars are red for units not on Global.Team and green for the player's team, and
		// stay hidden until showblodbar shows them after a hit.
		if (bloodBar != null) {
			if (Global.Team != thisTeam) {
				bloodValue.color = new Color (0.851f, 0, 0, 1);
			} else {
				bloodValue.color = new Color (0.075f, 1, 0, 1);
			}
			bloodBar.gameObject.SetActive (false);
		}
		// With an AI component its zhengchafanwei becomes the detection range and the patrol
		// coroutine is not started. Without one, only team A units with a positive range, other
		// than Jessie and Crystal, start dozhengcha.
		_ai = GetComponent <AI> ();//返回脚本AI数据
		if (_ai == null) {
			if (detectionDistance > 0 && Chartcer != CharecterEnum.Jessie && thisTeam == TeamEnum.A &&  Chartcer != CharecterEnum.Crystal) {
				StartCoroutine ("dozhengcha");
			}
		} else {
			detectionDistance = _ai.zhengchafanwei;
		}
		// Saved after the AI override and after Jessie's getItemValue set her range, so
		// lockorunlock and beSelected restore this value.
		basedetectionDistance = detectionDistance;
		lastlayer = gameObject.layer;
		// Falls back to an object named "cam"; only the MainCamera path sets CamScript and
		// charecterPiker, which the sound calls in behit, doAssist and the attack methods use
		// later.
		mainCamera = GameObject.Find ("MainCamera");//缓存 我们不要一直去查找
		if (mainCamera != null) {
			CamScript = mainCamera.GetComponent<CameraScript> ();//缓存 我们不要一直去查找
			charecterPiker = GameObject.Find ("CharecterPiker").GetComponent<CharecterPiker> ();//缓存 我们不要一直去查找
			InvokeRepeating("detetZhe", 0.1f, 0.5f);
		} else {
			mainCamera=GameObject.Find ("cam");
			if(mainCamera!=null){
				InvokeRepeating ("detetZhe", 0.1f, 0.5f);
			}
		}
		// Computed only here, after the item bonuses from getItemValue, so critical changes made
		// later do not reach criticalTep.
		criticalTep = (int)(critical * 100);
		// Reveal radius follows attack range: 13 or more gives 6, 10 up to 13 gives 5.5, below 10
		// gives 4.5; attackDistance 12 gives 5.5.
		if (thisTeam == TeamEnum.A || thisTeam == TeamEnum.B) {
			fog = gameObject.AddComponent<FogOfWarRevealer> ();
			if (attackDistance >= 13) {
				fog.radius = 6;
			} else if(attackDistance >= 10) {
				fog.radius = 5.5f;
			}else  {
				fog.radius = 4.5f;
			}
		}
		lastState = CharecterStatusEnum.Behit;
		// These Resources loads replace whatever weapon materials were assigned in the inspector.
		wpnomroal = (Material)Resources.Load ("WeaponsCollectionmaterial");
		wpseleted = (Material)Resources.Load ("WeaponsSelectedCollectionmaterial");
		if (Chartcer == CharecterEnum.Aaron) {
			// FindObjectOfType returns the first AaronWUqi found in the scene, which doAaronAttack
			// and LateUpdate then use.
			aaronWUqi = (AaronWUqi)FindObjectOfType (typeof(AaronWUqi));
		}
		isFreeZe = false;
		isdeathed = false;
		isbePush = false;
	}
	/// <summary>
	/// Sums straight segments between corners: corners (0,0,0), (3,0,4), (3,0,10) give 5 + 6 = 11.
	/// Fewer than two corners returns 0, which callers read as in range. It also overwrites the
	/// previousCorner and currentCorner fields and draws red editor lines for 5 seconds.
	/// </summary>
	float PathLength(NavMeshPath path) {
		if (path.corners.Length < 2) {
			return 0;
		}

		previousCorner = path.corners[0];
		float lengthSoFar = 0.0F;
		for (int i = 1; i < path.corners.Length; i++) {
			currentCorner = path.corners[i];
			Debug.DrawLine(previousCorner, currentCorner, Color.red,5f);
			lengthSoFar += Vector3.Distance(previousCorner, currentCorner);
			previousCorner = currentCorner;
		}
		return lengthSoFar;
		
	}
	/// <summary>
	/// A zero range stops dozhengcha from acting, since it requires detectionDistance above 0.
	/// </summary>
	public void lockorunlock(bool lockflag){
		if(lockflag){
			detectionDistance =0f;
		}else{
			detectionDistance =basedetectionDistance;
		}
	}
	/// <summary>
	/// Started by name after player commands (occupy, follow, runto); each instance clears the flag
	/// 0.8 seconds after it started.
	/// </summary>
	public IEnumerator order(){
		justorder= true;
		yield return new WaitForSeconds (0.8f);
		justorder= false;
		
	}
	/// <summary>
	/// Runs once a second for the unit's lifetime and does nothing while the game is paused, the
	/// range is zero, an order was just given, or the unit is frozen, dead or selected. Otherwise
	/// exactly one of five cases runs, chosen by status and current target.
	/// </summary>
	private IEnumerator dozhengcha()//巡航改寫
	{	while (true) {
			yield return new WaitForSeconds (1F);
			if (!Global.iszhanting&&detectionDistance>0&&!justorder&&!isFreeZe&&!isdeathed&&!isSelected) {
				
				// Case one, idle with no target: take the nearest collider in range and attack it
				// only if the nav path is no longer than the range plus 0.2. With range 8, an
				// enemy 6 away in a straight line but 9 away around a wall is only logged.
				if (targetGameobject == null && currentStatus==CharecterStatusEnum.Idle&&currentStatus!=CharecterStatusEnum.Selected&&currentStatus!=CharecterStatusEnum.Occupy){ 
					anyenemy = Physics.OverlapSphere (transform.position,  detectionDistance, FindLayer);
					
					if (anyenemy.Length > 0) {
						nowstatus = 5;
						odistance = Mathf.Infinity;
						posde=transform.position;
						foreach (var go in anyenemy) {
							
							// Squared distances give the same ordering as real distances without a
							// square root.
							diffc = go.gameObject.transform.position - posde;
							curDistance = diffc.sqrMagnitude;
							if (curDistance < odistance) {
								conest = go.gameObject;
								odistance = curDistance;
							}
						}
						if (conest != null) {
							navht = new NavMeshPath(); // Create a non-initialized path..
							// NavAge.CalculatePath starts from the agent's own position; cases
							// three and four use NavMesh.CalculatePath from the transform over all
							// areas (-1) and drop the 0.2 margin.
							if(NavAge.CalculatePath(conest.transform.position,navht)){
								if (PathLength(navht) <= detectionDistance + 0.2f) {
										attack (conest);												
								} else {
									if(Chartcer!=CharecterEnum.HammerThrower){
										Debug.Log (PathLength(navht).ToString ()+"-"+gameObject.name);
									}
								}
							}else{
								if(Chartcer!=CharecterEnum.HammerThrower){
									Debug.Log (navht.status.ToString ()+"-"+gameObject.name);
								}
							}
						}
					}
				}else if(currentStatus==CharecterStatusEnum.Run&&Chartcer!=CharecterEnum.Jessie&&!isgooccupy){//如果自己正在行走
					// Case two, running on a move that is not an occupy: any target inside
					// attackDistance halts the agent and hands over to findtarget.
					if(Physics.CheckSphere(transform.position, attackDistance, FindLayer)){
						nowstatus=5;
						NavAge.Stop();
						findtarget();
					}
				}else if(nowSpeed<0.05&&targetGameobject!=null&&targetGameobject.layer==gameObject.layer&&currentStatus!=CharecterStatusEnum.Attack&&currentStatus!=CharecterStatusEnum.Occupy&&currentStatus!=CharecterStatusEnum.Selected&&Chartcer!=CharecterEnum.Jessie){
					
					// Case three, standing still (speed under 0.05) while targetGameobject is on
					// this unit's own layer, as when following an ally: engage the nearest enemy
					// reachable within the detection range.
					anyenemy = Physics.OverlapSphere (transform.position,  detectionDistance, FindLayer);
					if (anyenemy.Length > 0) {
						nowstatus = 5;
						odistance = Mathf.Infinity;
						posde=transform.position;
						foreach (var go in anyenemy) {
							
							diffc = go.gameObject.transform.position - posde;
							curDistance = diffc.sqrMagnitude;
							if (curDistance < odistance) {
								conest = go.gameObject;
								odistance = curDistance;
							}
						}
						if (conest != null) {
							navht = new NavMeshPath(); // Create a non-initialized path..
							if(NavMesh.CalculatePath(transform.position,conest.transform.position,-1,navht)){
								if (PathLength(navht) <= detectionDistance) {
										attack (conest);												
								} 
							}
						}
					}
				}else if(currentStatus != CharecterStatusEnum.Run &&targetGameobject!=null&&nowstatus!=5&&nowstatus!=2&&currentStatus!=CharecterStatusEnum.Attack&&currentStatus!=CharecterStatusEnum.Occupy&&currentStatus!=CharecterStatusEnum.Selected&&Chartcer!=CharecterEnum.Jessie){
					
					// Case four, not running, with a target and nowstatus neither 5 nor 2: switch
					// to the nearest enemy if it is a different object than the current target.
					anyenemy = Physics.OverlapSphere (transform.position,  detectionDistance, FindLayer);
					if (anyenemy.Length > 0) {
						nowstatus = 5;
						odistance = Mathf.Infinity;
						posde=transform.position;
						foreach (var go in anyenemy) {
							
							diffc = go.gameObject.transform.position - posde;
							curDistance = diffc.sqrMagnitude;
							if (curDistance < odistance) {
								conest = go.gameObject;
								odistance = curDistance;
							}
						}
						if (conest != null&&targetGameobject!=conest) {
							navht = new NavMeshPath(); // Create a non-initialized path..
							if(NavMesh.CalculatePath(transform.position,conest.transform.position,-1,navht)){
								if (PathLength(navht) <= detectionDistance) {
										attack (conest);		
								} 
							}
						}
					}
				}else if(thisTeam==TeamEnum.C||thisTeam==TeamEnum.D){
					
					// Case five, for enemy teams only and when no case above matched: like case
					// two, stop and call findtarget once anything is within attackDistance, unless
					// occupying.
					if(currentStatus!=CharecterStatusEnum.Occupy&&(Physics.CheckSphere(transform.position, attackDistance, FindLayer))){
						nowstatus=5;
						NavAge.Stop();
						findtarget();
					}
				}
			}
		}
	}
		
	
	/// <summary>
	/// Global.HeroInfo maps the character name to a comma-separated entry. For the player's own
	/// heroes of the listed types the first field becomes Lv; other units keep their inspector Lv.
	/// Base HP, attack range, defense, speed, attack speed and critical are then overwritten from
	/// GetCharcterData for that level, and HPValue is refilled to full.
	/// </summary>
	void getHeroInfo(){
		if (Global.HeroInfo.ContainsKey (Chartcer.ToString())) {
		
		string[] hjinfo = Global.HeroInfo [Chartcer.ToString()].Split (',');
			if (thisTeam == Global.Team) {
				if (Chartcer == CharecterEnum.Avery || Chartcer == CharecterEnum.Aaron || Chartcer == CharecterEnum.Cavalry || Chartcer == CharecterEnum.HammerThrower || Chartcer == CharecterEnum.Jessie || Chartcer == CharecterEnum.Swordsman) {
					Lv = int.Parse (hjinfo [0]);
				}
			}
		PlayerInfo _PlayerInfo= GetCharcterData.GetData(Chartcer,Lv);
		ExpBase=_PlayerInfo.ExpBase;
		
		HPValueBase=_PlayerInfo.HPValueBase;
		HPValue=HPValueBase;
		
		attackValueL = _PlayerInfo.attackValueL;
		attackValueH = _PlayerInfo.attackValueH;
		
		defenseValue = _PlayerInfo.defenseValue;
		
		speedValue = _PlayerInfo.speedValue;
		
		attackDistance = _PlayerInfo.attackDistance;
		baseAttackDistance =_PlayerInfo.attackDistance;
		
		attackSpeed = _PlayerInfo.attackSpeed;
		critical = _PlayerInfo.critical;
		
	} else {
	 		// A missing entry gets a default starting at level 1, is saved with ES2 and the method
	 		// recurses once; the key exists then, so the recursion ends.
	 		Global.HeroInfo [Chartcer.ToString()] = "1,100,0";
			ES2.Save<string,string>(Global.HeroInfo,"Global.HeroInfo", Global.JiaMisettings);
			getHeroInfo();
		}
		
	}
	//当前物品
	public void getItemValue(){
		// getHeroInfo below resets the table stats first, so item bonuses apply to fresh values on
		// every call. For HP, a slot value of 1 or more is flat and a value between 0 and 1 is a
		// fraction of the running total, so slot order matters: base 100 with weapon 0.1 then head
		// 20 gives 110 then 130, while the reverse order would give 120 then 132.
		if (!hasBaseStats) {
			hasBaseStats = true;
			baseNavSpeed = NavAge.speed;
			baseDamage = damage;
			baseDamageLv = damageLv;
			basePhysicalResist = PhysicalResist;
			baseMagicResist = MagicResist;
		}
		getHeroInfo();
		damage = baseDamage;
		damageLv = baseDamageLv;
		PhysicalResist = basePhysicalResist;
		MagicResist = baseMagicResist;
		
		 #region HPValue价值-----------------------------------
		if (_PlayerItem.weapon.HPValue >= 1){
			HPValueBase += _PlayerItem.weapon.HPValue;
		}else if(_PlayerItem.weapon.HPValue>0 && _PlayerItem.weapon.HPValue<1){
			HPValueBase += HPValueBase * _PlayerItem.weapon.HPValue;
		}
		if (_PlayerItem.headItem.HPValue >= 1){
			HPValueBase += _PlayerItem.headItem.HPValue;
		}else if(_PlayerItem.headItem.HPValue>0 && _PlayerItem.headItem.HPValue<1){
			HPValueBase += HPValueBase * _PlayerItem.headItem.HPValue;
		}
		if (_PlayerItem.cloth.HPValue >= 1){
			HPValueBase += _PlayerItem.cloth.HPValue;
		}else if(_PlayerItem.cloth.HPValue>0 && _PlayerItem.cloth.HPValue<1){
			HPValueBase += HPValueBase * _PlayerItem.cloth.HPValue;
		}
		if (_PlayerItem.JewelryL.HPValue >= 1){
			HPValueBase += _PlayerItem.JewelryL.HPValue;
		}else if(_PlayerItem.JewelryL.HPValue>0 && _PlayerItem.JewelryL.HPValue<1){
			HPValueBase += HPValueBase * _PlayerItem.JewelryL.HPValue;
		}
		if (_PlayerItem.JewelryR.HPValue >= 1){
			HPValueBase += _PlayerItem.JewelryR.HPValue;
		}else if(_PlayerItem.JewelryR.HPValue>0 && _PlayerItem.JewelryR.HPValue<1){
			HPValueBase += HPValueBase * _PlayerItem.JewelryR.HPValue;
		}
		HPValue=HPValueBase;
		#endregion
		
		#region attackValueL-----------------------------------
		
		if (_PlayerItem.weapon.attackValueL >= 1){
			attackValueL += _PlayerItem.weapon.attackValueL;
		}else if(_PlayerItem.weapon.attackValueL>0 && _PlayerItem.weapon.attackValueL<1){
			// A fractional low-attack bonus on the weapon goes to damageLv. On the other slots, a
			// flat bonus goes to damage, not to attackValueL. damage and damageLv restart from
			// their first-call values on every call.
			damageLv += _PlayerItem.weapon.attackValueL;
		}
		if (_PlayerItem.headItem.attackValueL >= 1){
			damage += _PlayerItem.headItem.attackValueL;
		}else if(_PlayerItem.headItem.attackValueL>0 && _PlayerItem.headItem.attackValueL<1){
			damageLv += _PlayerItem.headItem.attackValueL;
		}
		if (_PlayerItem.cloth.attackValueL >= 1){
			damage += _PlayerItem.cloth.attackValueL;
		}else if(_PlayerItem.cloth.attackValueL>0 && _PlayerItem.cloth.attackValueL<1){
			damageLv += _PlayerItem.cloth.attackValueL;
		}
		if (_PlayerItem.JewelryL.attackValueL >= 1){
			damage += _PlayerItem.JewelryL.attackValueL;
		}else if(_PlayerItem.JewelryL.attackValueL>0 && _PlayerItem.JewelryL.attackValueL<1){
			damageLv += _PlayerItem.JewelryL.attackValueL;
		}
		if (_PlayerItem.JewelryR.attackValueL >= 1){
			damage += _PlayerItem.JewelryR.attackValueL;
		}else if(_PlayerItem.JewelryR.attackValueL>0 && _PlayerItem.JewelryR.attackValueL<1){
			damageLv += _PlayerItem.JewelryR.attackValueL;
		}
		#endregion
		
		#region attackValueH-----------------------------------
		
		// Same flat-or-fraction rule as HP, compounding slot by slot: attackValueH 20 with weapon
		// 0.5 gives 30, then cloth 0.5 gives 45.
		if (_PlayerItem.weapon.attackValueH >= 1){
			attackValueH += _PlayerItem.weapon.attackValueH;
		}else if(_PlayerItem.weapon.attackValueH>0 && _PlayerItem.weapon.attackValueH<1){
			attackValueH += attackValueH * _PlayerItem.weapon.attackValueH;
		}
		if (_PlayerItem.headItem.attackValueH >= 1){
			attackValueH += _PlayerItem.headItem.attackValueH;
		}else if(_PlayerItem.headItem.attackValueH>0 && _PlayerItem.headItem.attackValueH<1){
			attackValueH += attackValueH * _PlayerItem.headItem.attackValueH;
		}
		if (_PlayerItem.cloth.attackValueH >= 1){
			attackValueH += _PlayerItem.cloth.attackValueH;
		}else if(_PlayerItem.cloth.attackValueH>0 && _PlayerItem.cloth.attackValueH<1){
			attackValueH += attackValueH * _PlayerItem.cloth.attackValueH;
		}
		if (_PlayerItem.JewelryL.attackValueH >= 1){
			attackValueH += _PlayerItem.JewelryL.attackValueH;
		}else if(_PlayerItem.JewelryL.attackValueH>0 && _PlayerItem.JewelryL.attackValueH<1){
			attackValueH += attackValueH * _PlayerItem.JewelryL.attackValueH;
		}
		if (_PlayerItem.JewelryR.attackValueH >= 1){
			attackValueH += _PlayerItem.JewelryR.attackValueH;
		}else if(_PlayerItem.JewelryR.attackValueH>0 && _PlayerItem.JewelryR.attackValueH<1){
			attackValueH += attackValueH * _PlayerItem.JewelryR.attackValueH;
		}
		#endregion
		
		#region defenseValue-----------------------------------
		
		// Any non-zero defense bonus, including a negative one, is added flat; the sum is floored
		// at 0 only after all five slots.
		if (_PlayerItem.weapon.defenseValue!=0){
			defenseValue += _PlayerItem.weapon.defenseValue;
		}
		if (_PlayerItem.headItem.defenseValue!=0){
			defenseValue += _PlayerItem.headItem.defenseValue;
		}
		if (_PlayerItem.cloth.defenseValue!=0){
			defenseValue += _PlayerItem.cloth.defenseValue;
		}
		if (_PlayerItem.JewelryL.defenseValue!=0){
			defenseValue += _PlayerItem.JewelryL.defenseValue;
		}
		if (_PlayerItem.JewelryR.defenseValue!=0){
			defenseValue += _PlayerItem.JewelryR.defenseValue;
		}
		if(defenseValue<0){
			defenseValue=0;
		}
		#endregion
		
		#region speedValue-----------------------------------
		// Every non-zero speed bonus is a fraction and compounds: 1.0 with 0.1 and then 0.2 gives
		// 1.1 and then 1.32. The result scales NavAge.speed at the end and the run clip speed in
		// LateUpdate.
		if (_PlayerItem.weapon.speedValue!=0){
			speedValue += speedValue *_PlayerItem.weapon.speedValue;
		}
		if (_PlayerItem.headItem.speedValue!=0){
			speedValue += speedValue *_PlayerItem.headItem.speedValue;
		}
		if (_PlayerItem.cloth.speedValue!=0){
			speedValue += speedValue *_PlayerItem.cloth.speedValue;
		}
		if (_PlayerItem.JewelryL.speedValue!=0){
			speedValue += speedValue *_PlayerItem.JewelryL.speedValue;
		}
		if (_PlayerItem.JewelryR.speedValue!=0){
			speedValue += speedValue *_PlayerItem.JewelryR.speedValue;
		}
		#endregion
		
		#region attackDistance-----------------------------------
		// Compounds the same way as speed; baseAttackDistance keeps the table value without items.
		if (_PlayerItem.weapon.attackDistance!=0){
			attackDistance += attackDistance *_PlayerItem.weapon.attackDistance;
		}
		if (_PlayerItem.headItem.attackDistance!=0){
			attackDistance += attackDistance *_PlayerItem.headItem.attackDistance;
		}
		if (_PlayerItem.cloth.attackDistance!=0){
			attackDistance += attackDistance *_PlayerItem.cloth.attackDistance;
		}
		if (_PlayerItem.JewelryL.attackDistance!=0){
			attackDistance += attackDistance *_PlayerItem.JewelryL.attackDistance;
		}
		if (_PlayerItem.JewelryR.attackDistance!=0){
			attackDistance += attackDistance *_PlayerItem.JewelryR.attackDistance;
		}
		#endregion
		
		#region attackSpeed-----------------------------------
		if (_PlayerItem.weapon.attackSpeed!=0){
				attackSpeed +=  attackSpeed *_PlayerItem.weapon.attackSpeed;
		}
		if (_PlayerItem.headItem.attackSpeed!=0){
				attackSpeed +=  attackSpeed *_PlayerItem.headItem.attackSpeed;
		}
		if (_PlayerItem.cloth.attackSpeed!=0){
				attackSpeed += attackSpeed *_PlayerItem.cloth.attackSpeed;
		}
		if (_PlayerItem.JewelryL.attackSpeed!=0){
				attackSpeed += attackSpeed *_PlayerItem.JewelryL.attackSpeed;
		}
		if (_PlayerItem.JewelryR.attackSpeed!=0){
				attackSpeed += attackSpeed *_PlayerItem.JewelryR.attackSpeed;
		}
		#endregion
		
		#region critical-----------------------------------
		// Critical bonuses are added flat, so 0.05 on two slots adds 0.1.
		if (_PlayerItem.weapon.critical!=0){
				critical += _PlayerItem.weapon.critical;
		}
		if (_PlayerItem.headItem.critical!=0){
				critical += _PlayerItem.headItem.critical;
		}
		if (_PlayerItem.cloth.critical!=0){
				critical += _PlayerItem.cloth.critical;
		}
		if (_PlayerItem.JewelryL.critical!=0){
				critical += _PlayerItem.JewelryL.critical;
		}
		if (_PlayerItem.JewelryR.critical!=0){
				critical += _PlayerItem.JewelryR.critical;
		}
		#endregion
		
		#region PhysicalResist-----------------------------------
		// Only positive resist bonuses are added. Resists restart from their first-call values
		// on every call.
		if (_PlayerItem.weapon.PhysicalResist> 0){
			PhysicalResist += _PlayerItem.weapon.PhysicalResist;
		}
		if (_PlayerItem.headItem.PhysicalResist> 0){
			PhysicalResist += _PlayerItem.headItem.PhysicalResist;
		}
		if (_PlayerItem.cloth.PhysicalResist> 0){
			PhysicalResist += _PlayerItem.cloth.PhysicalResist;
		}
		if (_PlayerItem.JewelryL.PhysicalResist> 0){
			PhysicalResist += _PlayerItem.JewelryL.PhysicalResist;
		}
		if (_PlayerItem.JewelryR.PhysicalResist> 0){
			PhysicalResist += _PlayerItem.JewelryR.PhysicalResist;
		}
		#endregion
		
		#region MagicResist-----------------------------------
		if (_PlayerItem.weapon.MagicResist> 0){
			MagicResist += _PlayerItem.weapon.MagicResist;
		}
		if (_PlayerItem.headItem.MagicResist> 0){
			MagicResist += _PlayerItem.headItem.MagicResist;
		}
		if (_PlayerItem.cloth.MagicResist> 0){
			MagicResist += _PlayerItem.cloth.MagicResist;
		}
		if (_PlayerItem.JewelryL.MagicResist> 0){
			MagicResist += _PlayerItem.JewelryL.MagicResist;
		}
		if (_PlayerItem.JewelryR.MagicResist> 0){
			MagicResist += _PlayerItem.JewelryR.MagicResist;
		}
		#endregion
		
		
		// With a cloth equipped, old children are destroyed and a new prefab is loaded by name
		// with a tier suffix; Destroy takes effect at the end of the frame, so old and new pieces
		// coexist until then.
		if (_PlayerItem.cloth.thisitem!=Item_Enmum.None) {
			foreach (Transform child in clothContainer.transform)Destroy (child.gameObject);
			string tep1=_PlayerItem.clothPrefab;
			// Item level 9 or more appends "9", levels 4 to 8 append "4", levels up to 3 append
			// nothing; level 5 loads clothPrefab + "4".
			if(_PlayerItem.cloth.Lv>=9){
				tep1+="9";
			}else if(_PlayerItem.cloth.Lv>3){
				tep1+="4";
			}
			GameObject cloth= (GameObject)UnityEngine.Object.Instantiate (Resources.Load (tep1));
			cloth.transform.parent = clothContainer.transform;
			// Per-character and per-item local placements; characters not listed keep the
			// transform they get from parenting.
			if (Chartcer == CharecterEnum.Jessie) {
				cloth.transform.localPosition = new Vector3 (0, 0, -0.00000006566942f);
				cloth.transform.localRotation = Quaternion.identity;
			}else if(Chartcer == CharecterEnum.Avery) {
				if(_PlayerItem.cloth.thisitem==Item_Enmum.co_ParkourJacket){
					cloth.transform.localPosition = new Vector3 (-0.06196982f, 0.1065629f, 0f);
					cloth.transform.localScale = new Vector3 (0.95f,0.95f, 0.95f);
					cloth.transform.localRotation = Quaternion.identity;
				}else if(_PlayerItem.cloth.thisitem==Item_Enmum.co_ElvenRobe){
					cloth.transform.localPosition = new Vector3 (0.05329829f, 0.1004958f, 0f);
					cloth.transform.localRotation = Quaternion.Euler (new Vector3(0,0,352.1387f));
					cloth.transform.localScale = new Vector3 (0.9f,0.9f, 0.9f);
				}else if(_PlayerItem.cloth.thisitem==Item_Enmum.co_ArmoroftheMaster){
					cloth.transform.localPosition = new Vector3 (-0.0807649f, 0.07852277f, 0);
					cloth.transform.localRotation = Quaternion.Euler (new Vector3(0,0,353.606f));
					cloth.transform.localScale = new Vector3 (0.95f,0.9f, 0.95f);
				}else if(_PlayerItem.cloth.thisitem==Item_Enmum.co_HolyRobe){
					cloth.transform.localPosition = new Vector3 (-0.05376603f, 0.07580987f, 0);
					cloth.transform.localRotation = Quaternion.Euler (new Vector3(0,0,0f));
					cloth.transform.localScale = new Vector3 (0.95f,0.92f, 0.95f);
				}else if(_PlayerItem.cloth.thisitem==Item_Enmum.co_CloakoftheImmortal){
					cloth.transform.localPosition = new Vector3 (-0.003636822f, 0.1463081f, 0f);
					cloth.transform.localRotation = Quaternion.Euler (new Vector3(0,0,355.962f));
					cloth.transform.localScale = new Vector3 (1f,0.9f, 0.9f);
				}else{
					cloth.transform.localPosition = new Vector3 (0, 0, -0.0000005048514f);
					cloth.transform.localRotation = Quaternion.identity;
				}
			}else if(Chartcer == CharecterEnum.Aaron) {
				if(_PlayerItem.cloth.thisitem==Item_Enmum.co_CottonCoat){
					cloth.transform.localPosition = new Vector3 (0.1980491f, -0.3559805f, -0.0001634862f);
					cloth.transform.localRotation = Quaternion.Euler (new Vector3(0,0,7.964759f));
					cloth.transform.localScale = new Vector3 (1,1.182296f, 1);
				}else if(_PlayerItem.cloth.thisitem==Item_Enmum.co_LeatherArmor){
					cloth.transform.localPosition = new Vector3 (-0.01798087f, -0.3139195f, 0f);
					cloth.transform.localRotation = Quaternion.Euler(new Vector3(0,0,5.097406f));
				}else if(_PlayerItem.cloth.thisitem==Item_Enmum.co_EnhancedLeatherArmor){
					cloth.transform.localPosition = new Vector3 (-0.02933741f, -0.3592427f, -0.0001634862f);
					cloth.transform.localRotation = Quaternion.Euler(new Vector3(0,0,8.587198f));
				}else{
					cloth.transform.localPosition = new Vector3 (0.1551427f, -0.2476167f, -0.0000001915097f);
					cloth.transform.localRotation = Quaternion.identity;
				}
			}
		}else{
			// No cloth equipped: each of the three heroes gets its default A1 prefab at the same
			// placement as its fallback above.
			foreach (Transform child in clothContainer.transform)Destroy (child.gameObject);
			if(Chartcer == CharecterEnum.Jessie) {
				GameObject cloth= (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("cloth/Jessie/A1"));
				cloth.transform.parent = clothContainer.transform;
				cloth.transform.localPosition = new Vector3 (0, 0, -0.00000006566942f);
				cloth.transform.localRotation = Quaternion.identity;
				cloth.transform.localScale = new Vector3 (1f,1, 1);
			}else if(Chartcer == CharecterEnum.Avery) {
				GameObject cloth= (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("cloth/Avery/A1"));
				cloth.transform.parent = clothContainer.transform;
				cloth.transform.localPosition = new Vector3 (0,0,-0.0000005048514f);
				cloth.transform.localRotation = Quaternion.identity;
				cloth.transform.localScale = new Vector3 (1f,1f, 1f);
			}else if(Chartcer == CharecterEnum.Aaron){
				GameObject cloth= (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("cloth/Aaron/A1"));
				cloth.transform.parent = clothContainer.transform;
				cloth.transform.localPosition = new Vector3 (0.1551427f, -0.2476167f, -0.0000001915097f);
				cloth.transform.localRotation = Quaternion.identity;
				cloth.transform.localScale = new Vector3 (1f,1, 1);
			}
		}
		
		// Weapon slot uses the same tier suffix as cloth; Avery destroys the old weapon children,
		// while Aaron and Jessie only deactivate theirs, so earlier instances stay under the
		// container.
		if (_PlayerItem.weapon.thisitem!=Item_Enmum.None) {
			wuqiContainerLeft.SetActive (true);
			if(wuqiContainerRight!=null){
				wuqiContainerRight.SetActive (true);
			}
			if (Chartcer == CharecterEnum.Avery) {
				foreach (Transform child in wuqiContainerLeft.transform)Destroy (child.gameObject);
				string tep1=_PlayerItem.weaponPrefab;
				if(_PlayerItem.weapon.Lv>=9){
					tep1+="9";
				}else if(_PlayerItem.weapon.Lv>3){
					tep1+="4";
				}
				GameObject wuqi= (GameObject)UnityEngine.Object.Instantiate (Resources.Load (tep1));
				wuqi.transform.parent = wuqiContainerLeft.transform;
				wuqi.transform.localPosition = new Vector3 (0, 0, -0.0000004136562f);
				wuqi.transform.localRotation = Quaternion.identity;
			}else if(Chartcer == CharecterEnum.Aaron){
				foreach (Transform child in wuqiContainerLeft.transform)child.gameObject.SetActive (false);
				string tep1=_PlayerItem.weaponPrefab;
				if(_PlayerItem.weapon.Lv>=9){
					tep1+="9";
				}else if(_PlayerItem.weapon.Lv>3){
					tep1+="4";
				}
				GameObject wuqi= (GameObject)UnityEngine.Object.Instantiate (Resources.Load (tep1));
				// Rotate runs before parenting, and assigning parent keeps the world rotation, so
				// this tilt carries into the local rotation.
				wuqi.transform.Rotate (new Vector3(30,0,0));
				wuqi.transform.parent = wuqiContainerLeft.transform;
				wuqi.transform.localPosition = new Vector3 (-0.3607883f, -0.1553078f, 0.0006299393f);
				wuqi.transform.localScale = new Vector3 (1,1, 1);
				
				// Only this weapon stops isAaronBulltDes, so its bullets are not destroyed after
				// one second.
				if(_PlayerItem.weapon.thisitem==Item_Enmum.Wp_Stone_of_Conviction){
					isAaronBulltDes=false;
				}
				
			}else if(Chartcer == CharecterEnum.Jessie) {
				foreach (Transform child in wuqiContainerLeft.transform)child.gameObject.SetActive (false);
				string tep1=_PlayerItem.weaponPrefab;
				if(_PlayerItem.weapon.Lv>=9){
					tep1+="9";
				}else if(_PlayerItem.weapon.Lv>3){
					tep1+="4";
				}
				GameObject wuqi= (GameObject)UnityEngine.Object.Instantiate (Resources.Load (tep1));
				wuqi.transform.Rotate (new Vector3(30,0,325));
				wuqi.transform.parent = wuqiContainerLeft.transform;
				wuqi.transform.localPosition = new Vector3 (0, 0, 0.0000000821352f);
				wuqi.transform.localScale = new Vector3 (1f,1f, 1f);
			}
		} else {
			if(wuqiContainerLeft!=null){
				wuqiContainerLeft.SetActive (false);
			}
			if(wuqiContainerRight!=null){
				wuqiContainerRight.SetActive (false);
			}
		}
		
		// Jessie's detection range always follows her item-adjusted attack range.
		if (Chartcer == CharecterEnum.Jessie) {
			detectionDistance = attackDistance;
		}
		// This scales the agent speed stored on the first call, so repeated calls do not compound.
		NavAge.speed = baseNavSpeed * speedValue;
	}
	/// <summary>
	/// Acts only when the facing actually changes and never for crystals. It swaps the body
	/// rotation and restarts the current clip in the new direction; during Attack a new random clip
	/// number is drawn, so turning mid-attack can switch to another attack clip. Run clips get
	/// speed 1.8 here.
	/// </summary>
	public void turnRight(bool rt){
		if (rt!= isRgiht && !isCrystal) {
			if (!rt) {
				animation.transform.localRotation = leftqua;
				if (currentStatus == CharecterStatusEnum.Attack) {
					ra = Random.Range (1, AttackCount + 1);
					nowAttcknum = ra;
					animation.Play (currentStatus.ToString () + ra + "L");
				} else {
					animation.Play (currentStatus.ToString () + "L");
					if (currentStatus==CharecterStatusEnum.Run) {
						animation [currentStatus.ToString() + "L"].speed = 1.8f;
					}
				}
				isRgiht = false;
			} else {
				animation.transform.localRotation = rightque;
				if (currentStatus == CharecterStatusEnum.Attack) {
					ra = Random.Range (1, AttackCount + 1);
					nowAttcknum = ra;
					animation.Play (currentStatus.ToString () + ra );
				} else {
					animation.Play (currentStatus.ToString ());
					if (currentStatus==CharecterStatusEnum.Run) {
						animation [currentStatus.ToString()].speed = 1.8f;
					}
				}
				isRgiht = true;
			}
		}
	}
	private void testgoto(){
	}
	/// <summary>
	/// Unity names a renderer's per-object material copy with " (Instance)", so the name test tells
	/// character-atlas parts from weapon parts and swaps each to its selected material. Unlike the
	/// two occlusion methods, this one does not skip "shadow".
	/// </summary>
	private void turnSelected(){
		if (!isCrystal) {
			foreach (Transform child in allChildren) {	
				if (child != null) {
					if (child.gameObject.renderer != null && child.gameObject.name != "MagicGreen") {
						if (child.gameObject.renderer.material.name == "characterAtlasSelected (Instance)" || child.gameObject.renderer.material.name == "characterAtlas (Instance)") {
							child.gameObject.renderer.material = seleted;
						} else {
							child.gameObject.renderer.material = wpseleted;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs when the camera linecast hits something: highlights every child except "shadow" and
	/// "MagicGreen" and moves it to layer 23; iszheflag makes repeated calls do nothing until
	/// ZheEreaturnSturnNomal runs.
	/// </summary>
	private void ZheEreaturnSelected(){
		if(!iszheflag){
			iszheflag=true;
			foreach(Transform child in allChildren){	
				if(child!=null){
					if(child.gameObject.renderer!=null ){
						if(child.gameObject.name!="shadow" && child.gameObject.name!="MagicGreen"){
							if(child.gameObject.renderer.material.name=="characterAtlasSelected (Instance)"||child.gameObject.renderer.material.name=="characterAtlas (Instance)"){
								child.gameObject.renderer.material=seleted;
							}else{
								child.gameObject.renderer.material=wpseleted;
							}
							lastlayer=child.gameObject.layer;
							child.gameObject.layer=23;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Reverses ZheEreaturnSelected: restores the layer saved in lastlayer and the normal
	/// materials.
	/// </summary>
	private void ZheEreaturnSturnNomal(){
		if(iszheflag){
			iszheflag=false;
			foreach(Transform child in allChildren){	
				if(child!=null){
					if(child.gameObject.renderer!=null ){
						if(child.gameObject.name!="shadow" && child.gameObject.name!="MagicGreen"){
							child.gameObject.layer=lastlayer;
							if(child.gameObject.renderer.material.name=="characterAtlasSelected (Instance)"||child.gameObject.renderer.material.name=="characterAtlas (Instance)"){
								child.gameObject.renderer.material=nomroal;
							}else{
								child.gameObject.renderer.material=wpnomroal;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Skipped while selected or occluded, so those highlights win over the normal look.
	/// </summary>
	public void turnNomal(){
		if(!isCrystal&&! isSelected&& !iszheflag){
			foreach (Transform child in allChildren) {	
				if (child != null) {
					if (child.gameObject.renderer != null ) {
						if(child.gameObject.name!="shadow" && child.gameObject.name!="MagicGreen"){
							if (child.gameObject.renderer.material.name == "characterAtlasSelected (Instance)" || child.gameObject.renderer.material.name == "characterAtlas (Instance)") {
								child.gameObject.renderer.material = nomroal;
							} else {
								child.gameObject.renderer.material = wpnomroal;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// For a plain move (isrun), stops the dorunto retry loop once within tepdistance + 0.1 in XZ:
	/// with tepdistance 1, stopping 1.05 away counts as done. Status then returns to Idle unless
	/// Selected; Attack and Occupy are kept except for HammerThrower.
	/// </summary>
	public void runDone(){
		if (isrun) {
			runDonetarget = new Vector2 (runTarget.x ,  runTarget.z);
			runDonechacter = new Vector2 (transform.position.x , transform.position.z);
			if (Vector2.Distance (runDonetarget, runDonechacter) <= tepdistance + 0.1f) {
				isrun = false;
				StopCoroutine ("dorunto");
			}
		}
		if (currentStatus != CharecterStatusEnum.Selected) {
			if (currentStatus != CharecterStatusEnum.Attack && currentStatus != CharecterStatusEnum.Occupy) {
				currentStatus = CharecterStatusEnum.Idle;
			} else if (Chartcer == CharecterEnum.HammerThrower) {
				currentStatus = CharecterStatusEnum.Idle;
			}
		}
	}
	/// <summary>
	/// Called from LateUpdate once the agent is within tepdistance. A normal move checks whether it
	/// really reached runTarget, then either finishes, starts taking a building, or starts reviving
	/// a fallen ally. During a side step it re-routes toward runTarget instead.
	/// </summary>
	void OnNavigationRequestSucceeded() {
		if(!isZhongZhuan){
			StopCoroutine("StartCheckIsStop");
			if(HPValue > 0){
				runDonetarget = new Vector2 (runTarget.x ,  runTarget.z);
				runDonechacter = new Vector2 (transform.position.x , transform.position.z);
				// Stopping 2 or more beyond tepdistance from runTarget shrinks the stop radius by
				// 0.5 instead of finishing: tepdistance 3 while 5.5 away becomes 2.5.
				if (Vector2.Distance (runDonetarget, runDonechacter) >= tepdistance + 2f) {
					if(Chartcer==CharecterEnum.Avery||Chartcer==CharecterEnum.Aaron){
						Debug.Log (Vector2.Distance (runDonetarget, runDonechacter)+Chartcer.ToString ());
					}
					tepdistance=tepdistance-0.5f;
				} else {
					if (targetGameobject == null) {
						runDone ();	
					} else {
						// occupy set isgooccupy, so the target is a building to capture, a fallen
						// ally to revive, or neither, which simply ends the move.
						if (isgooccupy) {
							StopCoroutine ("gooccupy");
							tepbulid = (bulidScript)targetGameobject.GetComponent ("bulidScript");
							tepcharct = targetGameobject.GetComponent<CharecterBaseScript> ();
							if (tepbulid != null) {
								if (tepbulid.own != thisTeam&&!tepbulid.isOccupying) {
									tepbulid.preown=thisTeam;
									currentStatus = CharecterStatusEnum.Occupy;
									tepbulid.Occupying ();
									// Avoidance priorities of 8 or more are reset throughout: 9
									// while occupying, attacking or dead, 10 while moving; values
									// below 8 are left alone.
									if(NavAge.avoidancePriority >=8){
										NavAge.avoidancePriority=9;
									}
									NavAge.Stop (false);
									currentStatus = CharecterStatusEnum.Occupy;
									StartCoroutine ("doOccupy", tepbulid.Occupytime);
								} else {
									isgooccupy = false;
									runDone ();
								}
							} else if (tepcharct != null) {
								// Revival requires a same-team ally in Death status that nobody
								// else is reviving; the ally's AssistTime sets how long this unit
								// stays in Occupy.
								if (tepcharct.thisTeam == thisTeam && tepcharct.currentStatus == CharecterStatusEnum.Death&&!tepcharct.isAssisting) {
									currentStatus = CharecterStatusEnum.Occupy;
									tepcharct.beAssist ();
									if(NavAge.avoidancePriority >=8){
										NavAge.avoidancePriority=9;
									}
									NavAge.Stop (false);
									StartCoroutine ("doAssist", tepcharct.AssistTime);
								} else {
									runDone ();
								}
							} else {
								runDone ();
							}

						} else {
							runDone ();
						}
					}
				}
			}
		}else{
			// Side-step branch: still at least tepdistance from runTarget (3D distance) means the
			// detour is over but the goal is not. A 1.2-radius spherecast toward runTarget with
			// layer mask 7184 decides whether another detour is needed.
			distanceRuntagt=Vector3.Distance(runTarget,transform.position);
			if(distanceRuntagt>= tepdistance){
				rotationtep=Quaternion.identity;
				hitOcpo1=new Vector3(runTarget.x - transform.position.x, 0.0f, runTarget.z - transform.position.z);
				if (Physics.SphereCast(transform.position, 1.2f, hitOcpo1, out hitOcNew,5f,7184)){
					bool isok=false;
					// Tries 30, 60 up to 180 degrees on the side chosen by suiji (1 or -1, set in
					// runtoBrige); with suiji -1 the first try is -30 degrees. The first direction
					// whose 3-unit cast is clear becomes a step point 2.5 units away.
					for(int i=0;i<6;i++){
						if(i==0){
							rotationtep.eulerAngles=new Vector3(0,30,0)*suiji;
						}else if(i==1){
							rotationtep.eulerAngles=new Vector3(0,60,0)*suiji;
						}else if(i==2){
							rotationtep.eulerAngles=new Vector3(0,90,0)*suiji;
						}else if(i==3){
							rotationtep.eulerAngles=new Vector3(0,120,0)*suiji;
						}else if(i==4){
							rotationtep.eulerAngles=new Vector3(0,150,0)*suiji;
						}else if(i==5){
							rotationtep.eulerAngles=new Vector3(0,180,0)*suiji;
						}
						CheckSnew_dir=rotationtep*hitOcpo1;
						// CheckSnew_dir is the target direction rotated by the trial angle; it is
						// normalised so the step point is always 2.5 units out.
						CheckStopnew_pos=transform.position+CheckSnew_dir.normalized*2.5f;
						CheckStopnew_posdir=new Vector3(CheckStopnew_pos.x - transform.position.x , 0.0f, CheckStopnew_pos.z - transform.position.z);
						Debug.DrawLine(transform.position, CheckStopnew_pos,Color.yellow, 10f);
						Debug.DrawRay(transform.position, hitOcpo1,Color.red, 10f);
						if(!Physics.SphereCast(transform.position, 1.5f,CheckStopnew_posdir, out hitOcNew,3f,7184)){
							isZhongZhuan =true;
							NavAge.Stop();
							NavAge.ResetPath();
							NavAge.SetDestination(CheckStopnew_pos);
							NavAge.stoppingDistance = 0.5f;
							isok=true;
							break;
						}
						Debug.DrawLine(transform.position, hitOcNew.transform.position,Color.white, 10f);
					}
					if(!isok){
						runto (runTarget, tepdistance);	
					}
				}else{
					isZhongZhuan=false;
					obstacleAvoid=false;
					runto (runTarget, tepdistance);	
				}
			}else{
				StopCoroutine("StartCheckIsStop");
				isZhongZhuan =false;
				obstacleAvoid=false;
				// Close enough: the side step ends and the agent makes its final approach with the
				// normal stop radius.
				NavAge.stoppingDistance = tepdistance;
				NavAge.SetDestination(runTarget);
			}
		}
	}
	/// <summary>
	/// Called by the reviving unit when it is pushed away or dies, which cancels the pending
	/// revival.
	/// </summary>
	public void resetAssist(){
		isAssisting=false;
		StopCoroutine ("dobeAssist");
	}
	public void beAssist(){
		isAssisting=true;
		StartCoroutine ("dobeAssist",AssistTime);
	}
	/// <summary>
	/// After AssistTime seconds the unit comes back with half health (HPValueBase 300 gives 150),
	/// its team layer instead of 25, its shadow and no target. Avery, Aaron and Jessie, which get
	/// the offsets below, are never removed from Global.myteam on death, so no re-registration is
	/// needed for them.
	/// </summary>
	public IEnumerator dobeAssist(){
		yield return new WaitForSeconds (AssistTime);
		Instantiate (Resources.Load ("effect/CFXM2_PickupHeart3"), transform.position, Quaternion.identity);
		isAssisting=false;
		HPValue=HPValueBase/2;
		gameObject.layer=mlayer;
		currentStatus=CharecterStatusEnum.Idle;
		shadow.SetActive (true);
		NGUITools.PlaySound(CamScript.AssistDoneSound);
		isdeathed= false;
		justorder = false;
		targetGameobject=null;
		if(Chartcer==CharecterEnum.Jessie){
			animation.transform.localPosition=new Vector3(0f, -3.15f, 0f);
			NGUITools.PlaySound(CamScript.JessieLaughSound);
		}else if(Chartcer==CharecterEnum.Avery){
			animation.transform.localPosition=new Vector3(0f, -3.2f, 0f);
			NGUITools.PlaySound(CamScript.AveryLaughSound);
		}else if(Chartcer==CharecterEnum.Aaron){
			animation.transform.localPosition=new Vector3(0f, -3.0f, 0f);
			NGUITools.PlaySound(CamScript.AaronLaughSound);
		}
	}
	/// <summary>
	/// Reviving unit's side; it only waits the same duration and clears its own target. The revived
	/// ally restores itself in dobeAssist.
	/// </summary>
	IEnumerator doAssist(int t){
		NGUITools.PlaySound(charecterPiker.OccupySound);
		yield return new WaitForSeconds (t);
		tepcharct = null;
		targetGameobject = null;
		if (HPValue > 0) {
			currentStatus = CharecterStatusEnum.Idle;
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
		isgooccupy=false;
	}
	/// <summary>
	/// Runs while in Occupy. After t seconds a living unit finishes; the capture result itself is
	/// left to the building script.
	/// </summary>
	private IEnumerator doOccupy(int t){//占领建筑
		if(thisTeam==Global.Team){
			NGUITools.PlaySound(charecterPiker.OccupySound);
		}
		yield return new WaitForSeconds (t);
		if (HPValue > 0) {
			// A Well heals fully: behit with -HPValueBase takes the heal branch, which caps HP at
			// HPValueBase.
			if (tepbulid != null &&tepbulid.t_buliding==BulidingEnum.Well) {
				behit(HPValueBase*-1,null);
				Instantiate (Resources.Load ("effect/CFXM2_PickupHeart3"), transform.position, Quaternion.identity);
			}
			tepbulid = null;
			if (HPValue > 0) {
				currentStatus = CharecterStatusEnum.Idle;
			} else {
				currentStatus = CharecterStatusEnum.Death;
			}
			targetGameobject = null;
			if (thisTeam == Global.Team) {
				NGUITools.PlaySound(charecterPiker.Occupy_doneSound);
			}
			isgooccupy = false;
		}
	}
	/// <summary>
	/// Counts failures for patrol and retaliation orders only, wrapping from 4 back to 0, then ends
	/// the move like an arrival.
	/// </summary>
	void OnNavigationRequestFailed() {
			if (nowstatus == 4||nowstatus==5) {
				if (patherr>3) {
					patherr=0;
				}else{
					patherr++;
				}
			}
		canzhuanquan=true;
		Debug.Log ("canzhuanquan");
		runDone();
	}
	void showpath(Vector3 spth){
	}
	/// <summary>
	/// Hides and forgets the previous markers, then places a pooled arrow sprite at every second
	/// path point, 0.3 above it: 7 points use indices 0, 2, 4 and 6, giving 4 markers.
	/// </summary>
	public void drawLine(Vector3[] steeringPath,bool isred){//画直线
		foreach(GameObject jiantou in jiantous){
			jiantou.SetActive(false);
		}
		jiantous.Clear();
		Vector3 tep;
		lineLength=steeringPath.Length;
		for (int s=0; s<lineLength;s+=2){
			tep=(Vector3)steeringPath [s] + Vector3.up * 0.3f;
			jt = (tk2dSprite)CFX_SpawnSystem.GetNextObject(Global.jiantou.gameObject, true).GetComponent<tk2dSprite>();
			jt.transform.position = tep;
			if(isred){
				jt.color =Global.red;
			}else{
				jt.color=Global.green;
			}
			jiantous.Add (jt.gameObject);
		}
	}
	/// <summary>
	/// Hides the markers but keeps the list; drawLine and closedrawLine clear it later.
	/// </summary>
	public void destroyLine(){//削除直线
		foreach(GameObject jiantou in jiantous){
			jiantou.SetActive(false);
		}
	}
	public void closedrawLine(){//削除直线带删除list
		foreach(GameObject jiantou in jiantous){
			jiantou.SetActive(false);
		}
		jiantous.Clear();
	}
	/// <summary>
	/// Crystals and already-selected units are ignored. A dead unit is only marked Death; an
	/// occupying or frozen one gets its range back but is not selected. Otherwise every movement
	/// and attack coroutine is stopped by name, the target cleared and the agent halted, and
	/// LateUpdate keeps status Selected and the target null while isSelected stays true.
	/// </summary>
	public void beSelected(){//选中
		if(!isCrystal&&!isSelected){
			if (HPValue > 0) {
				detectionDistance=basedetectionDistance;
				if(currentStatus!=CharecterStatusEnum.Occupy&&!isFreeZe){
					isSelected=true;
					isgooccupy=false;
					isrun=false;
					hasjob=false;
					StopCoroutine("dorunto");
					StopCoroutine("doOccupy");
					StopCoroutine("doAssist");
					StopCoroutine("doattack");
					StopCoroutine("gooccupy");
					StopCoroutine("dofollow");
					StopCoroutine("StartCheckIsStop");
					StopCoroutine("doHammerThrowerAttack");
					targetGameobject=null;
					currentStatus = CharecterStatusEnum.Selected;
					NavAge.Stop(true);
					turnSelected ();
				}
			} else {
				currentStatus = CharecterStatusEnum.Death;
			}
			
		}
	}
	
	/// <summary>
	/// Changes only currentStatus; while isSelected is still true, LateUpdate sets Selected again
	/// on its next pass.
	/// </summary>
	public void idle(){//从选中变成等待命令
		currentStatus = CharecterStatusEnum.Idle;
	}
	/// <summary>
	/// Chase order toward tat. Three cases: with no current target tat becomes the target and
	/// doattack starts; when the current target is on this unit's own layer, as when following, or
	/// is another enemy with no attackObject, the unit paths to tat while targetGameobject keeps
	/// its old value. Targets without a CharecterBaseScript or with no HP leave the unit Idle.
	/// </summary>
	public  bool attack(GameObject tat){
		waitSec = 1;
		bool isok=false;
		if (HPValue > 0) {
			if (isFreeZe) {
				return false;
			}
			// Stopping these first keeps a single order active; branches two and three leave no
			// doattack running afterwards.
			StopCoroutine ("doattack");
			StopCoroutine ("gooccupy");
			StopCoroutine("dorunto");
			tepdistance = attackDistance;
			NavAge.stoppingDistance=tepdistance;
			
			if(NavAge.avoidancePriority >=8){
				NavAge.avoidancePriority=10;
			}
			currentStatus = CharecterStatusEnum.Idle;
			if(Chartcer==CharecterEnum.EN4){
				en4Attack.playgoSound ();
			}
			if (targetGameobject == null && tat != null&&currentStatus!=CharecterStatusEnum.Occupy) {
				CharecterBaseScripttep=tat.GetComponent<CharecterBaseScript>();
				
				if(CharecterBaseScripttep!=null&&CharecterBaseScripttep.HPValue>0){
					targetGameobject = tat;
					bool ishight=false;
					float chazhi=0;
					Vector3 maxormin;
					// Height handling: a target more than 3 above is approached via the nav point
					// sampled under it at this unit's height (area mask 8), measured to the bottom
					// of the target's collider bounds. If that gap chazhi is under tepdistance -
					// 0.2, the unit goes to the sampled point and stops chazhi closer:
					// attackDistance 10 with chazhi 6 gives a stop radius of 4.
					if ((targetGameobject.transform.position.y - transform.position.y) > 3) {
						tepcontroller = targetGameobject.GetComponent<CharacterController> ();
						if (tepcontroller != null) {
							if ((targetGameobject.transform.position.y ) > transform.position.y) {
								maxormin=tepcontroller.bounds.min;
							} else {
								maxormin=tepcontroller.bounds.max;
							}
							NavMesh.SamplePosition(new Vector3(targetGameobject.transform.position.x,transform.position.y,targetGameobject.transform.position.z),out hightHit,attackDistance,8);
							Vector3 tepnowpositon=new Vector3(hightHit.position.x,transform.position.y,hightHit.position.z);
							chazhi=Vector3.Distance(tepnowpositon,maxormin);
							if (chazhi < tepdistance-0.2f) {
								runTarget = hightHit.position;
								ishight=true;
							} else {
								runTarget = targetGameobject.transform.position;
							}
						} else {
							runTarget = targetGameobject.transform.position;
						}
					} else if ((transform.position.y - targetGameobject.transform.position.y) > 1.4f) {
						// Target more than 1.4 below: sample the nav mesh near the target in any
						// area and use that point when it lies within the range minus 0.2 of the
						// target.
						maxormin=targetGameobject.transform.position;
						NavMesh.SamplePosition(new Vector3(targetGameobject.transform.position.x,targetGameobject.transform.position.y,targetGameobject.transform.position.z),out hightHit,attackDistance,-1);
						Vector3 tepnowpositon=new Vector3(hightHit.position.x,targetGameobject.transform.position.y,hightHit.position.z);
						chazhi=Vector3.Distance(tepnowpositon,maxormin);
						if (chazhi < tepdistance-0.2f) {
							runTarget = hightHit.position;
							ishight=true;
						} else {
							runTarget = targetGameobject.transform.position;
						}
					} else {
						runTarget = targetGameobject.transform.position;
					}

					// A complete path stops at attack range (minus chazhi when elevated); a
					// partial path, or no path at all, uses a stop radius of 1 so the agent gets
					// as close as it can.
					NavMeshPath tephh = new NavMeshPath ();
					if (NavAge.CalculatePath (runTarget, tephh)) {
						if(tephh.status==NavMeshPathStatus.PathComplete){
							tepdistance = attackDistance;
							if(ishight){
								tepdistance=attackDistance-chazhi;
							}
						}else{
							tepdistance=1;
						}
						NavAge.stoppingDistance=tepdistance;
						NavAge.SetPath(tephh);
						NavAge.Resume();
						hasjob=true;
					} else {
						tepdistance=1;
						NavAge.stoppingDistance=tepdistance;
						NavAge.SetDestination(runTarget);
						hasjob=true;
					}
					
					// Only this first case starts doattack, which keeps re-pathing after the
					// moving target.
					StartCoroutine ("doattack");
				}else{
					currentStatus = CharecterStatusEnum.Idle;
				}
			}else if (targetGameobject != null && targetGameobject.layer == gameObject.layer&&currentStatus!=CharecterStatusEnum.Occupy) {
				// Second case: the current target is on this unit's own layer (following an ally),
				// so the unit moves toward tat but targetGameobject is not replaced.
				CharecterBaseScripttep=tat.GetComponent<CharecterBaseScript>();
				if(CharecterBaseScripttep!=null&&CharecterBaseScripttep.HPValue>0){
					bool ishight=false;
					float chazhi=0;
					Vector3 maxormin;
					if ((tat.transform.position.y - transform.position.y) > 3) {
						tepcontroller = tat.GetComponent<CharacterController> ();
						if (tepcontroller != null) {
							if ((tat.transform.position.y ) > transform.position.y) {
								maxormin=tepcontroller.bounds.min;
							} else {
								maxormin=tepcontroller.bounds.max;
							}
							NavMesh.SamplePosition(new Vector3(tat.transform.position.x,transform.position.y,tat.transform.position.z),out hightHit,attackDistance,8);
							Vector3 tepnowpositon=new Vector3(hightHit.position.x,transform.position.y,hightHit.position.z);
							chazhi=Vector3.Distance(tepnowpositon,maxormin);
							if (chazhi < tepdistance-0.2f) {
								runTarget = hightHit.position;
								ishight=true;
							} else {
								runTarget = tat.transform.position;
							}

						} else {
							runTarget = tat.transform.position;
						}
					} else if ((transform.position.y - tat.transform.position.y) > 1.4f) {
						maxormin=tat.transform.position;
						NavMesh.SamplePosition(new Vector3(tat.transform.position.x,tat.transform.position.y,tat.transform.position.z),out hightHit,attackDistance,-1);
						Vector3 tepnowpositon=new Vector3(hightHit.position.x,tat.transform.position.y,hightHit.position.z);
						chazhi=Vector3.Distance(tepnowpositon,maxormin);
						if (chazhi < tepdistance-0.2f) {
							runTarget = hightHit.position;
							ishight=true;
						} else {
							runTarget = tat.transform.position;
						}
					} else {
						runTarget = tat.transform.position;
					}

					NavMeshPath tephh = new NavMeshPath ();
					if (NavAge.CalculatePath (runTarget, tephh)) {
						if(tephh.status==NavMeshPathStatus.PathComplete){
							tepdistance = attackDistance;
							if(ishight){
								tepdistance=attackDistance-chazhi;
							}
						}else{
							tepdistance=1;
						}
						NavAge.stoppingDistance=tepdistance;
						NavAge.SetPath(tephh);
						NavAge.Resume();
					} else {
						tepdistance=1;
						NavAge.stoppingDistance=tepdistance;
						NavAge.SetDestination(runTarget);
					}
					hasjob=true;
				}else{
					currentStatus = CharecterStatusEnum.Idle;
				}
			}else if (targetGameobject != null && targetGameobject.layer != gameObject.layer&&attackObject==null&&currentStatus!=CharecterStatusEnum.Occupy&&targetGameobject!=tat) {
				// Third case: already chasing a different enemy and not attacking yet; the unit
				// re-paths toward tat while targetGameobject keeps the earlier enemy.
				CharecterBaseScripttep=tat.GetComponent<CharecterBaseScript>();
				if(CharecterBaseScripttep!=null&&CharecterBaseScripttep.HPValue>0){
					bool ishight=false;
					float chazhi=0;
					Vector3 maxormin;
					if ((tat.transform.position.y - transform.position.y) > 3) {
						tepcontroller = tat.GetComponent<CharacterController> ();
						if (tepcontroller != null) {
							if ((tat.transform.position.y) > transform.position.y ) {
								maxormin=tepcontroller.bounds.min;
							} else {
								maxormin=tepcontroller.bounds.max;
							}
							NavMesh.SamplePosition(new Vector3(tat.transform.position.x,transform.position.y,tat.transform.position.z),out hightHit,attackDistance,8);
							Vector3 tepnowpositon=new Vector3(hightHit.position.x,transform.position.y,hightHit.position.z);
							chazhi=Vector3.Distance(tepnowpositon,maxormin);
							if (chazhi < tepdistance-0.2f) {
								runTarget = hightHit.position;
								ishight=true;
							} else {
								runTarget = tat.transform.position;
							}
						} else {
							runTarget = tat.transform.position;
						}

					} else if ((transform.position.y - tat.transform.position.y) > 1.4f) {
						maxormin=tat.transform.position;
						NavMesh.SamplePosition(new Vector3(tat.transform.position.x,tat.transform.position.y,tat.transform.position.z),out hightHit,attackDistance,-1);
						Vector3 tepnowpositon=new Vector3(hightHit.position.x,tat.transform.position.y,hightHit.position.z);
						chazhi=Vector3.Distance(tepnowpositon,maxormin);
						if (chazhi < tepdistance-0.2f) {
							runTarget = hightHit.position;
							ishight=true;
						} else {
							runTarget = tat.transform.position;
						}
					} else {
						runTarget = tat.transform.position;
					}

					NavMeshPath tephh = new NavMeshPath ();
					if (NavAge.CalculatePath (runTarget, tephh)) {
						if(tephh.status==NavMeshPathStatus.PathComplete){
								tepdistance = attackDistance;
							
								if(ishight){
									tepdistance=attackDistance-chazhi;
								}
						}else{
							tepdistance=1;
						}
						NavAge.stoppingDistance=tepdistance;
						NavAge.SetPath(tephh);
						NavAge.Resume();
					} else {
						tepdistance=1;
						NavAge.stoppingDistance=tepdistance;
						NavAge.SetDestination(runTarget);
					}
					hasjob=true;
					if(Chartcer==CharecterEnum.Aaron){
						Debug.Log ("ddosthis");
					}
				}else{
					currentStatus = CharecterStatusEnum.Idle;
				}
			}else{
				// Anything else, including the same enemy ordered again, just goes Idle unless
				// occupying.
				if(currentStatus != CharecterStatusEnum.Occupy)
				currentStatus = CharecterStatusEnum.Idle;
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
		return isok;
	}
	/// <summary>
	/// Re-runs itself every 0.3 seconds while CharecterBaseScripttep is set. It re-paths after the
	/// target while running, or restarts the chase when the unit is standing, and drops the target
	/// once it is dead. With no cached script but a targetGameobject, the chase is re-issued
	/// through attack without waiting.
	/// </summary>
	private IEnumerator doattack()
	{
		if(HPValue>0){
			if (CharecterBaseScripttep != null) {
				// The unit's own HP is checked only before this wait, not after it.
				yield return new WaitForSeconds (0.3f);
				if (!isFreeZe) {
					if (currentStatus == CharecterStatusEnum.Run) {
						// Exact float comparison, so any movement of the target off the current
						// path end triggers a new path.
						if (CharecterBaseScripttep!=null&&(CharecterBaseScripttep.transform.position.x != NavAge.pathEndPosition.x
						    || CharecterBaseScripttep.transform.position.z != NavAge.pathEndPosition.z)) {

							bool ishight=false;
							float chazhi=0;
							Vector3 maxormin;
							if (((CharecterBaseScripttep.transform.position.y) - transform.position.y) > 3) {
								tepcontroller = CharecterBaseScripttep.GetComponent<CharacterController> ();
								if (tepcontroller != null) {
									if ((CharecterBaseScripttep.transform.position.y ) > transform.position.y) {
										maxormin=tepcontroller.bounds.min;
									} else {
										maxormin=tepcontroller.bounds.max;
									}
									NavMesh.SamplePosition(new Vector3(CharecterBaseScripttep.transform.position.x,transform.position.y,CharecterBaseScripttep.transform.position.z),out hightHit,attackDistance,8);
									Vector3 tepnowpositon=new Vector3(hightHit.position.x,transform.position.y,hightHit.position.z);
									chazhi=Vector3.Distance(tepnowpositon,maxormin);
									if (chazhi < attackDistance-0.2f) {
										runTarget = hightHit.position;
										ishight=true;
									} else {
										runTarget = CharecterBaseScripttep.transform.position;
									}
								} else {
									runTarget = CharecterBaseScripttep.transform.position;
								}
							} else if ((transform.position.y - CharecterBaseScripttep.transform.position.y) > 1.4f) {
								maxormin=CharecterBaseScripttep.transform.position;
								NavMesh.SamplePosition(new Vector3(CharecterBaseScripttep.transform.position.x,CharecterBaseScripttep.transform.position.y,CharecterBaseScripttep.transform.position.z),out hightHit,attackDistance,-1);
								Vector3 tepnowpositon=new Vector3(hightHit.position.x,CharecterBaseScripttep.transform.position.y,hightHit.position.z);
								chazhi=Vector3.Distance(tepnowpositon,maxormin);
								if (chazhi < tepdistance-0.2f) {
									runTarget = hightHit.position;
									ishight=true;
								} else {
									runTarget = CharecterBaseScripttep.transform.position;
								}
							} else {
								runTarget = CharecterBaseScripttep.transform.position;
							}
							
							NavMeshPath tephh = new NavMeshPath ();
							if (NavAge.CalculatePath (runTarget, tephh)) {
								if(tephh.status==NavMeshPathStatus.PathComplete){
									tepdistance = attackDistance;
									if(ishight){
										tepdistance=attackDistance-chazhi;
									}
								}else{
									tepdistance=1;
								}
								NavAge.stoppingDistance=tepdistance;
								NavAge.SetPath(tephh);
								NavAge.Resume();
							} else {
								tepdistance=1;
								NavAge.stoppingDistance=tepdistance;
								NavAge.SetDestination(runTarget);
							}
							hasjob=true;
						}
					} else if(currentStatus != CharecterStatusEnum.Run&&currentStatus!=CharecterStatusEnum.Selected&&currentStatus!=CharecterStatusEnum.Attack&&currentStatus!=CharecterStatusEnum.Occupy) {
						// Standing, neither selected, attacking nor occupying: build a fresh path
						// to the living target with the same height rules as attack.
						if(CharecterBaseScripttep!=null&&CharecterBaseScripttep.HPValue>0){
							
							if(CharecterBaseScripttep.GetInstanceID()!=this.gameObject.GetInstanceID()){
								bool ishight=false;
								float chazhi=0;
								Vector3 maxormin;
								if (((CharecterBaseScripttep.transform.position.y) - transform.position.y) > 3) {
									tepcontroller = CharecterBaseScripttep.GetComponent<CharacterController> ();
									if (tepcontroller != null) {
										if ((CharecterBaseScripttep.transform.position.y ) > transform.position.y ) {
											maxormin=tepcontroller.bounds.min;
										} else {
											maxormin=tepcontroller.bounds.max;
										}
										NavMesh.SamplePosition(new Vector3(CharecterBaseScripttep.transform.position.x,transform.position.y,CharecterBaseScripttep.transform.position.z),out hightHit,attackDistance,8);
										Vector3 tepnowpositon=new Vector3(hightHit.position.x,transform.position.y,hightHit.position.z);
										chazhi=Vector3.Distance(tepnowpositon,maxormin);
										if (chazhi < attackDistance-0.2f) {
											runTarget = hightHit.position;
											ishight=true;
										} else {
											runTarget = CharecterBaseScripttep.transform.position;
										}

									} else {
										runTarget = CharecterBaseScripttep.transform.position;
									}
								} else if ((transform.position.y - CharecterBaseScripttep.transform.position.y) > 1.4f) {
									maxormin=CharecterBaseScripttep.transform.position;
									NavMesh.SamplePosition(new Vector3(CharecterBaseScripttep.transform.position.x,CharecterBaseScripttep.transform.position.y,CharecterBaseScripttep.transform.position.z),out hightHit,attackDistance,-1);
									Vector3 tepnowpositon=new Vector3(hightHit.position.x,CharecterBaseScripttep.transform.position.y,hightHit.position.z);
									chazhi=Vector3.Distance(tepnowpositon,maxormin);
									if (chazhi < tepdistance-0.2f) {
										runTarget = hightHit.position;
										ishight=true;
									} else {
										runTarget = CharecterBaseScripttep.transform.position;
									}
								} else {
									runTarget = CharecterBaseScripttep.transform.position;
								}
								

								NavMeshPath tephh = new NavMeshPath ();
								if (NavAge.CalculatePath (runTarget, tephh)) {
									if(tephh.status==NavMeshPathStatus.PathComplete){
										// A Swordsman on level ground keeps its previous stop
										// radius here rather than resetting it to attackDistance.
										if(Chartcer==CharecterEnum.Swordsman&&!ishight){
											
										}else{
											tepdistance = attackDistance;
											if(ishight){
												tepdistance=attackDistance-chazhi;
											}
										}
									}else{
										tepdistance=1;
									}
									NavAge.stoppingDistance=tepdistance;
									NavAge.SetPath(tephh);
									NavAge.Resume();
								} else {
									tepdistance=1;
									NavAge.stoppingDistance=tepdistance;
									NavAge.SetDestination(runTarget);
								}
								hasjob=true;
							}
						}else{
							// Dead target: clearing the cached script makes the next run fall
							// through to attack(targetGameobject) or end the chain.
							CharecterBaseScripttep=null;
						}
					}
				}

				// Each run starts the next; StopCoroutine("doattack") elsewhere ends the whole
				// chain.
				StartCoroutine ("doattack");
			} else if (targetGameobject != null) {
				attack (targetGameobject);
			}
		}else{
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// tat is a building to capture or a fallen ally to revive. EN1Boss2 and EN6 never occupy.
	/// tepdistance is set to 2.5, but runtoBrige with isbud true replaces it with 3 and uses a
	/// stopping distance of 1.
	/// </summary>
	public  void occupy(GameObject tat){
		if (HPValue > 0) {
			StopCoroutine ("doattack");
			StopCoroutine ("gooccupy");
			StopCoroutine ("dofollow");
			StopCoroutine("dorunto");
			if (currentStatus != CharecterStatusEnum.Occupy) {
				if (Chartcer != CharecterEnum.EN1Boss2&&Chartcer!=CharecterEnum.EN6) {
					isgooccupy = true;
					targetGameobject = tat;
					tepdistance = 2.5f;
					runtoBrige (targetGameobject.transform.position, tepdistance, true);
					StartCoroutine ("gooccupy");
					StartCoroutine ("order");
				}
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// Retries once a second: re-issues the move whenever the unit is neither running, selected nor
	/// occupying, and stops once Occupy is reached. A null target or a freeze ends the chain.
	/// </summary>
	private IEnumerator gooccupy()
	{	
		if (HPValue > 0) {
			yield return new WaitForSeconds (1f);
			if (targetGameobject != null&&!isFreeZe) {
				if (currentStatus != CharecterStatusEnum.Run&&currentStatus != CharecterStatusEnum.Selected&&currentStatus != CharecterStatusEnum.Occupy)
					runtoBrige (targetGameobject.transform.position, tepdistance,true);

				if (currentStatus != CharecterStatusEnum.Occupy)
					StartCoroutine ("gooccupy");
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// Following keeps 4 units away, or attackDistance - 2 for healing: attackDistance 7 gives 5.
	/// tat being this unit is ignored.
	/// </summary>
	public  void follow(GameObject tat,bool isheal=false){//跟随奶公主
		if (HPValue > 0) {
			StopCoroutine ("doattack");
			StopCoroutine ("gooccupy");
			StopCoroutine ("dofollow");
			StopCoroutine("dorunto");
			if (tat.GetInstanceID()!= gameObject.GetInstanceID()) {
				targetGameobject = tat;
				if (!isheal) {
					tepdistance = 4;
				} else {
					tepdistance = attackDistance - 2;
				}
				// Remembered position that dofollow compares against to decide when to re-path.
				targetGameObjPosition = targetGameobject.transform.position;
				runtoBrige (targetGameObjPosition, tepdistance);
				StartCoroutine ("dofollow",isheal);
				StartCoroutine ("order");
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// Checks every 0.5 seconds while a target exists, including while frozen. Positions are
	/// compared after truncation to int, so 3.2 to 3.9 triggers nothing while 3.9 to 4.1 re-paths.
	/// </summary>
	private IEnumerator dofollow(bool isheal=false)//跟随奶公主
	{	
		if (HPValue > 0) {
			if (targetGameobject != null) {
				if (!isFreeZe) {
					if (currentStatus == CharecterStatusEnum.Run) {
						if ((int)targetGameObjPosition.x !=(int)targetGameobject.transform.position.x || (int)targetGameObjPosition.z !=(int)targetGameobject.transform.position.z) {
							targetGameObjPosition = targetGameobject.transform.position;
							runtoBrige (targetGameObjPosition, tepdistance);
						}
					} else if(currentStatus != CharecterStatusEnum.Attack&&currentStatus!=CharecterStatusEnum.Run&&currentStatus!=CharecterStatusEnum.Selected&&currentStatus!=CharecterStatusEnum.Occupy) {
						
						if ((int)targetGameObjPosition.x !=(int)targetGameobject.transform.position.x || (int)targetGameObjPosition.z !=(int)targetGameobject.transform.position.z) {
							if (!isheal) {
								tepdistance = 4;
							} else {
								// When standing, the heal distance becomes attackDistance - 1, one
								// more than at the start, and the unit only moves if it is farther
								// than that.
								tepdistance = attackDistance - 1;
							}
							targetGameObjPosition = targetGameobject.transform.position;
							if (Vector3.Distance (targetGameObjPosition, transform.position) > tepdistance) {
								runtoBrige (targetGameObjPosition, tepdistance);
							}
						}
					}
				}
				yield return new WaitForSeconds (0.5f);
				StartCoroutine ("dofollow",isheal);
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// Shows the mouth for 0.1 seconds.
	/// </summary>
	public IEnumerator openmouth(){
		if(haveMouth){
		mouth.SetActive(true);
		yield return new WaitForSeconds (0.1f);
		mouth.SetActive (false);
		}
	}
	//大桥走  小范围跟随
	public bool runtoBrige(Vector3 tat,float dists=0f,bool isbud=false){
		// Low-level move used by every order. hasjob is set even when the move is refused, which
		// happens while occupying or frozen. isbud (occupy) sets tepdistance to 3 but stops the
		// agent at 1, so arrival fires at 3 units. The result is true only when the SetDestination
		// fallback succeeds.
		isZhongZhuan =false;
		obstacleAvoid=false;
		bool isok=false;
		hasjob=true;
		if (HPValue > 0) {
			if (currentStatus != CharecterStatusEnum.Occupy&&!isFreeZe) {
				StopCoroutine("StartCheckIsStop");
				// Restarted for each move, so obstacle checking always follows the newest path.
				StartCoroutine("StartCheckIsStop");
				if (dists == 0) {
					tepdistance = 1;
				} else {
					tepdistance=dists;
				}
				if(isbud){
					tepdistance=3;
				}
				runTarget=tat;
				NavAge.Stop (false);
				if(NavAge.avoidancePriority >=8){
					NavAge.avoidancePriority=10;
				}
				if(isbud){
					NavAge.stoppingDistance=1;
				}else{
					NavAge.stoppingDistance=tepdistance;
				}
				
				ph=new NavMeshPath();
				// A computed path is set directly; SetDestination is the fallback when
				// CalculatePath fails.
				if(NavAge.CalculatePath(tat,ph)){
					NavAge.SetPath(ph);
					NavAge.Resume ();
				}else{
					isok=	NavAge.SetDestination(tat);
				}
				// The length is discarded; this call only draws the debug lines.
				PathLength(NavAge.path);
				// Integer Random.Range(0, 2) returns 0 or 1, mapped to -1 or 1: the side on which
				// the obstacle code tries detours.
				suiji=Random.Range(0,2);
				if(suiji==0){
					suiji=-1;
				}
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
		return isok;
	}
	/// <summary>
	/// Plain move order: isrun lets dorunto keep retrying and lets runDone end it, and any chase,
	/// follow or occupy is cancelled first.
	/// </summary>
	public  bool runto(Vector3 tat,float dists=0f,bool isbud=false){
		bool isok=false;
		runTarget = tat;
		isrun=true;
		StopCoroutine("doattack");
		StopCoroutine ("gooccupy");
		StopCoroutine ("dofollow");
		StopCoroutine("dorunto");
		StartCoroutine("dorunto",isbud);
		StartCoroutine ("order");
		if(runtoBrige(tat,dists,isbud)){
			isok=true;
		}
		return isok;
	}
	/// <summary>
	/// Every second while isrun holds: if the agent stands still with no other job, the path to
	/// runTarget is re-issued with stop radius 2 (isbud) or 1. Ends once isrun is cleared by
	/// runDone or beSelected.
	/// </summary>
	IEnumerator dorunto(bool isbud=false)
	{	
		if (HPValue > 0) {
			if (isrun) {
				yield return new WaitForSeconds (1F);
				if (isrun && currentStatus != CharecterStatusEnum.Run&&currentStatus != CharecterStatusEnum.Selected&&currentStatus != CharecterStatusEnum.Attack&&currentStatus != CharecterStatusEnum.Occupy&&targetGameobject == null&&!isFreeZe) {
					if(isbud){
						tepdistance=2f;
					}else{
						tepdistance = 1;
					}
					NavAge.Stop(false);
					
					if(NavAge.avoidancePriority >=8){
						NavAge.avoidancePriority=10;
					}
					NavAge.stoppingDistance=tepdistance;
					ph=new NavMeshPath();
					if(NavAge.CalculatePath(runTarget,ph)){
						NavAge.SetPath(ph);
						NavAge.Resume ();
					}else{
						NavAge.SetDestination(runTarget);
					}
					hasjob=true;
				}
				StartCoroutine ("dorunto",isbud);
			}
		}else{
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// Picks attackObject among colliders within attackDistance of a point StandHigh below the unit
	/// and sets Attack status. Returns early for a recent order, a paused game (going Idle),
	/// Selected status, or a hammer still cooling down.
	/// </summary>
	public void findtarget() {
		if(justorder){
			return;
		}
		if (Global.iszhanting) {
			if (HPValue > 0) {
				currentStatus = CharecterStatusEnum.Idle;
			}
			return;
		}
		if (currentStatus == CharecterStatusEnum.Selected) {
			return;
		}
		if (Chartcer == CharecterEnum.HammerThrower|| Chartcer == CharecterEnum.EN6) {
			if (HammerIsWaitting) {
				currentStatus = CharecterStatusEnum.Idle;
				return;
			}
		}
		if (haveMouth) {
			mouth.gameObject.SetActive (false);
		}
		if (HPValue > 0) {
			// Lowering the centre by StandHigh measures range from the unit's feet rather than its
			// pivot.
			tepfind=new Vector3(transform.position.x,transform.position.y-StandHigh,transform.position.z);
			anyenemy1 = Physics.OverlapSphere (tepfind, attackDistance,FindLayer);
			attackObject = null;
			
			// A dead enemy target is dropped, except while heading to occupy, where the fallen
			// ally at 0 HP is the intended target.
			if (targetGameobject != null && targetGameobject.layer != gameObject.layer) {
				CharecterBaseScript tepcc=targetGameobject.GetComponent<CharecterBaseScript> ();
				if(tepcc!=null && !isgooccupy){
					if (tepcc.HPValue <= 0) {
						targetGameobject=null;
					}
				}
			}
			if (anyenemy1.Length > 0) {
				CharecterBaseScript tep;
				// Healers take the first injured unit (HP below max, not a Crystal) in range. A
				// still-injured current target in range is kept; otherwise any injured unit
				// becomes attackObject without replacing targetGameobject. With nobody injured
				// attackObject stays null and the unit goes Idle.
				if(Chartcer==CharecterEnum.Jessie||Chartcer==CharecterEnum.EN1Boss2){
					if (targetGameobject == null) {
						foreach (var go in anyenemy1) {
							tep=go.GetComponent<CharecterBaseScript>();
							if (tep!= null &&tep.HPValue < tep.HPValueBase&&tep.Chartcer!=CharecterEnum.Crystal){
								attackObject = go.gameObject;
								targetGameobject=attackObject;
								break;
							}
						}
					}else{
						tep=targetGameobject.GetComponent<CharecterBaseScript>();
						if(tep!=null&&tep.HPValue < tep.HPValueBase&&tep.Chartcer!=CharecterEnum.Crystal){
							foreach (var go in anyenemy1){
								if(go.gameObject==targetGameobject){
									attackObject=targetGameobject;
									break;
								}
							}
							if(attackObject==null){
								foreach (var go in anyenemy1) {
									tep=go.GetComponent<CharecterBaseScript>();
									if (tep!= null &&tep.HPValue < tep.HPValueBase&&tep.Chartcer!=CharecterEnum.Crystal){
										attackObject = go.gameObject;
										break;
									}
								}
							}
						}else if(tep!=null){
							// Current target at full health: heal someone else injured in range,
							// but keep targetGameobject.
							foreach (var go in anyenemy1) {
								tep=go.GetComponent<CharecterBaseScript>();
								if (tep!= null &&tep.HPValue < tep.HPValueBase&&tep.Chartcer!=CharecterEnum.Crystal){
									attackObject = go.gameObject;
									break;
								}
							}
						}
					}
				}else if (targetGameobject == null) {
					// Non-healers take the first overlap result, not the nearest one.
					attackObject = anyenemy1 [0].gameObject;
					targetGameobject=attackObject;
				} else if (targetGameobject.layer == gameObject.layer) {
					// Following an ally: attack whatever came first in range while the follow
					// target stays set.
					attackObject = anyenemy1 [0].gameObject;
				} else {
					// Prefer the current enemy if it is inside the sphere, else fall back to the
					// first result.
					foreach (var go in anyenemy1) {
						if (go.gameObject.GetInstanceID() == targetGameobject.GetInstanceID()) {
							attackObject = targetGameobject;
							break;
						}
					}
					if (attackObject == null) {
						attackObject = anyenemy1 [0].gameObject;
					}
				}
				
				// Attack only changes status; LateUpdate then plays the attack clip, and damage is
				// applied separately by doAttack, doAaronAttack, doEN3Attack or
				// doHammerThrowerAttack, which read attackObject.
				if (attackObject != null) {
					Attack (attackObject);
					RotateTowards (attackObject.transform.position);
				} else {
					currentStatus = CharecterStatusEnum.Idle;
				}
			} else {
				currentStatus = CharecterStatusEnum.Idle;
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
		
	}
	void OnDrawGizmos(){
	}
	//攻击动作
	public void Attack(GameObject tat) {
		// A selected unit stays Selected; the start sound plays only when Attack status is
		// actually set.
		if (HPValue > 0) {
			if (currentStatus != CharecterStatusEnum.Selected) {
				currentStatus = CharecterStatusEnum.Attack;
				if (Chartcer == CharecterEnum.Aaron) {
					NGUITools.PlaySound (AaronAttackStartSound);
				}
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	/// <summary>
	/// Hides the eye and plays the second attack clip for the current facing at attackSpeed.
	/// </summary>
	public void doAaronAttack2(){
		if (HPValue > 0) {
			eye.SetActive (false);
			if (isRgiht) {
				animation.CrossFade ("Attack2");
				animation ["Attack2"].speed = attackSpeed;
			} else {
				animation.CrossFade ("Attack2L");
				animation ["Attack2L"].speed = attackSpeed;
			}
		}
	}
	/// <summary>
	/// Stopping first keeps at most one throw sequence running.
	/// </summary>
	public void doHammerThrowerAttack(){
		StopCoroutine ("doHammerThrowerAttackKK");
		StartCoroutine ("doHammerThrowerAttackKK");
	}
	/// <summary>
	/// Throws a pooled hammer, hides the held one (hammerget shows it again after 1.1 seconds) and
	/// applies damage 0.5 seconds later without any critical roll. HammerIsWaitting then blocks
	/// findtarget for a cooldown of 1.1 seconds for either clip number, ended at once if the unit
	/// is Selected. A dead or missing target gives a 1-second cooldown instead.
	/// </summary>
	IEnumerator doHammerThrowerAttackKK() {
		if (HPValue > 0) {
			if (attackObject != null)
			{
				CharecterBaseScript tep=(CharecterBaseScript)attackObject.GetComponent("CharecterBaseScript");
				if(tep!=null){
					if(tep.HPValue>0){
						HammerIsWaitting = true;
						// The shared ra, the clip number last drawn, is passed on to the hammer's
						// show.
						hammerTep = CFX_SpawnSystem.GetNextObject(Global.Hammerwuqi, true);
			
						hammerTep.transform.position = Hammer.transform.position;
						Hammer.SetActive (false);
						
						hamwuqi= hammerTep.GetComponent<Hammerwuqi>();
						if (attackObject != null){
							hamwuqi.show (attackObject, ra);
						}
						StartCoroutine (hammerget ());
						yield return new WaitForSeconds(0.5f);
						
						if (tep != null) {
							CamScript.playHammerThrowerHit();
							// Example: a roll of 14 between attackValueL 10 and attackValueH 20,
							// plus damage 2, gives 16; damageLv 0.25 makes it 20. Float
							// Random.Range includes both ends.
							tepattackval=Random.Range(attackValueL, attackValueH)+damage;
							if(damageLv!=0){
								tepattackval+=tepattackval*damageLv;
							}
							tep.behit(tepattackval, gameObject,null,resist);
						}
						if (haveMouth) {
							mouth.gameObject.SetActive (true);
						}
						if (ra == 1){
							yield return new WaitForSeconds(0.1f);
						}
	
						if (currentStatus != CharecterStatusEnum.Selected) {
							currentStatus = CharecterStatusEnum.Idle;
							
							if (ra == 1){
								yield return new WaitForSeconds(1f);
							} else {
								yield return new WaitForSeconds(1.1f);
							}
							HammerIsWaitting = false;
						} else {
							HammerIsWaitting = false;
						}
					}else{
						attackObject=null;
						HammerIsWaitting = true;
						currentStatus = CharecterStatusEnum.Idle;
						yield return new WaitForSeconds(1f);
						HammerIsWaitting = false;
					}
				}else{
					HammerIsWaitting = true;
					currentStatus = CharecterStatusEnum.Idle;
					yield return new WaitForSeconds(1f);
					HammerIsWaitting = false;
				}
			}
			else
			{
				HammerIsWaitting = true;
				currentStatus = CharecterStatusEnum.Idle;
				yield return new WaitForSeconds(1f);
				HammerIsWaitting = false;
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
	}
	public void doHammerGet(){
		Hammer.SetActive (true);
	}
	IEnumerator hammerget(){
		yield return new WaitForSeconds(1.1f);
		doHammerGet ();
	}
	/// <summary>
	/// EN3 damage uses the bare roll without damage or damageLv; a critical multiplies it by 2 to
	/// 2.5, and EN3Script.showAttack gets the critical flag and facing.
	/// </summary>
	public void doEN3Attack(){
		if (HPValue > 0) {
			if (attackObject != null){
				CharecterBaseScript tep=(CharecterBaseScript)attackObject.GetComponent("CharecterBaseScript");
				if (tep != null) {
					if(tep.HPValue>0){
						tepattackval=Random.Range(attackValueL, attackValueH);
						tepradon = Random.Range (0, 100);
						if (tepradon <= criticalTep) {
							en3Script.showAttack(tep,tepattackval*Random.Range (2f, 2.5f),gameObject,true,isRgiht);
						}else{
							en3Script.showAttack(tep,tepattackval,gameObject,false,isRgiht);
						}
						CamScript.playEn3_light_Sound();
					}else{
						attackObject=null;
						targetGameobject=null;
						currentStatus = CharecterStatusEnum.Idle;
					}
				}else{
					attackObject=null;
					targetGameobject=null;
					currentStatus = CharecterStatusEnum.Idle;
				}
			}else{
				attackObject=null;
				targetGameobject=null;
				currentStatus = CharecterStatusEnum.Idle;
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
			targetGameobject=null;
		}
	}
	/// <summary>
	/// Only logs whether an animation is still playing one second later.
	/// </summary>
	IEnumerator checkAaronstop(){
		yield return new WaitForSeconds (1f);
		Debug.Log (animation.isPlaying);
	}
	/// <summary>
	/// Spawns a bullet at the weapon and tweens it over 0.25 seconds through a random point (within
	/// 3 units, or 5 for crystals) to one unit above the target, then applies damage when the tween
	/// ends. A critical multiplies it by 2 to 2.5 and uses Global.baijiText.
	/// </summary>
	public  IEnumerator doAaronAttack(){
		if (HPValue > 0) {
			if (attackObject != null&&aaronWUqi!=null){
				if(!isCrystal){
					StartCoroutine ("openmouth");
				}
				GameObject bullet= (GameObject)UnityEngine.Object.Instantiate (aaronWUqi.bullet,aaronWUqi.transform.position, Quaternion.identity);
				if(!isCrystal){
					aapath.Clear ();
					aapath.Add (new Vector3 (aaronWUqi.transform.position.x + Random.Range (-3f, 3f), aaronWUqi.transform.position.y + Random.Range (0f, 3f), aaronWUqi.transform.position.z + Random.Range (-3f, 3f)));
					aapath.Add (new Vector3 (attackObject.transform.position.x, attackObject.transform.position.y + 1, attackObject.transform.position.z));
					iTween.MoveTo (bullet, iTween.Hash ("path", aapath.ToArray (), "time", 0.25f, "orienttopath", true, "looktime", 0.1f, "easetype", iTween.EaseType.easeInOutCubic));
				}else{
					aapath.Clear ();
					aapath.Add (new Vector3 (aaronWUqi.transform.position.x + Random.Range (-5f, 5f), aaronWUqi.transform.position.y + Random.Range (0f, 3f), aaronWUqi.transform.position.z + Random.Range (-5f, 5f)));
					aapath.Add (new Vector3 (attackObject.transform.position.x, attackObject.transform.position.y + 1, attackObject.transform.position.z));
					iTween.MoveTo (bullet, iTween.Hash ("path", aapath.ToArray (), "time", 0.25f, "orienttopath", true, "looktime", 0.1f, "easetype", iTween.EaseType.easeInOutCubic));
				}
				// Unless the current weapon cleared isAaronBulltDes, the bullet is destroyed after
				// one second.
				if (isAaronBulltDes) {
					Destroy (bullet, 1f);
				}
				yield return new WaitForSeconds(0.25f);
				// Unity's overloaded comparison makes this false when the component was destroyed
				// during the wait, for example by a crystal's death.
				if(this!=null){
				if (attackObject != null){
					CharecterBaseScript tep=(CharecterBaseScript)attackObject.GetComponent("CharecterBaseScript");
					if (tep != null) {
						if(tep.HPValue>0){
							tepattackval=Random.Range(attackValueL, attackValueH)+damage;
							if(damageLv!=0){
								tepattackval+=tepattackval*damageLv;
							}
							tepradon = Random.Range (0, 100);
							if (tepradon <= criticalTep) {
						tep.behit(tepattackval*Random.Range (2f, 2.5f), gameObject,Global.baijiText,resist);
							}else{
								tep.behit(tepattackval, gameObject,null,resist);
							}
						UnityEngine.Object.Instantiate (aaronWUqi.exp2, attackObject.transform.position, Quaternion.identity);
						}else{
							attackObject=null;
							currentStatus = CharecterStatusEnum.Idle;
						}
					}else{
						attackObject=null;
						currentStatus = CharecterStatusEnum.Idle;
					}
				}else{
					attackObject=null;
					currentStatus = CharecterStatusEnum.Idle;
				}
				}
			}else{
				attackObject=null;
				currentStatus = CharecterStatusEnum.Idle;
			}
		}
	}
	/// <summary>
	/// Aaron's targeting: same choice rules as the non-healer path of findtarget, but it only turns
	/// toward the target and never calls Attack. The end sound plays when nothing is in range.
	/// Unlike findtarget it keeps no exception for a dead target while heading to occupy.
	/// </summary>
	public void doAaronFind(){
		if(justorder){
			return;
		}
		if (Global.iszhanting) {
			if (HPValue > 0) {
				currentStatus = CharecterStatusEnum.Idle;
			}
			return;
		}
		if (currentStatus == CharecterStatusEnum.Selected) {
			return;
		}
		if (HPValue > 0) {
			tepfind=new Vector3(transform.position.x,transform.position.y-StandHigh,transform.position.z);
			anyenemy1 = Physics.OverlapSphere (tepfind, attackDistance, FindLayer);
			attackObject = null;
			
			if (targetGameobject != null && targetGameobject.layer != gameObject.layer) {
				CharecterBaseScript tepcc=targetGameobject.GetComponent<CharecterBaseScript> ();
				if(tepcc!=null ){
					if (tepcc.HPValue <= 0) {
						targetGameobject=null;
					}
				}
			}
			if (anyenemy1.Length > 0) {
				if (targetGameobject == null) {
					attackObject = anyenemy1 [0].gameObject;
					targetGameobject=attackObject;
				} else if (targetGameobject.layer == gameObject.layer) {
					attackObject = anyenemy1 [0].gameObject;
				} else {
					foreach (var go in anyenemy1) {
						if (go.gameObject.GetInstanceID() == targetGameobject.GetInstanceID()) {
							attackObject = targetGameobject;
							break;
						}
					}
					if (attackObject == null) {
						attackObject = anyenemy1 [0].gameObject;
					}
				}
				
				if (attackObject != null) {
					RotateTowards (attackObject.transform.position);
				} else {
					NGUITools.PlaySound (AaronAttackEndSound);
					currentStatus = CharecterStatusEnum.Idle;
				}
			} else {
				NGUITools.PlaySound (AaronAttackEndSound);
				currentStatus = CharecterStatusEnum.Idle;
			}
		} else {
			currentStatus = CharecterStatusEnum.Death;
		}
		
	}
	/// <summary>
	/// Damage is roll + damage, then multiplied by 1 + damageLv. A critical hit
	/// (Random.Range(0,100) at most criticalTep) scales by 2 to 2.5 for the listed heroes and most
	/// enemies; EN7 only changes the effect. An invalid or dead target clears attackObject and any
	/// enemy targetGameobject and returns to Idle.
	/// </summary>
	public void doAttack() {
		if (HPValue > 0) {
			if (attackObject != null){
				CharecterBaseScript tep=(CharecterBaseScript)attackObject.GetComponent("CharecterBaseScript");
				if (tep != null) {
					if(tep.HPValue>0){
							// Example: roll 30, damage 0, damageLv 0 gives 30; a critical factor
							// of 2.2 gives 66.
							tepattackval=Random.Range(attackValueL, attackValueH)+damage;
							if(damageLv!=0){
								tepattackval+=tepattackval*damageLv;
							}
			
						
							tepradon = Random.Range (0, 100);
							// Healers skip the damage effects and use the negative-value heal path
							// below.
							if (Chartcer != CharecterEnum.Jessie&&Chartcer!=CharecterEnum.EN1Boss2) {
								if (tepradon <= criticalTep) {
									if (Chartcer == CharecterEnum.Avery || Chartcer == CharecterEnum.Swordsman||Chartcer==CharecterEnum.HammerThrower||Chartcer==CharecterEnum.Cavalry||Chartcer==CharecterEnum.Aaron) {
										tep.behit(tepattackval*Random.Range (2f, 2.5f), gameObject, Global.CFXM_Hit_A_RedRandomText,resist);
									}else if(Chartcer==CharecterEnum.EN7){
										tep.behit(tepattackval, gameObject, Global.CFXM_Slash_Text,resist);
									}else {
										tep.behit(tepattackval*Random.Range (2f, 2.5f), gameObject, Global.CFXM2_BloodBaoji,resist);
									}
								} else {
									if (Chartcer == CharecterEnum.Avery || Chartcer == CharecterEnum.Swordsman||Chartcer==CharecterEnum.HammerThrower||Chartcer==CharecterEnum.Cavalry||Chartcer==CharecterEnum.Aaron) {
										tep.behit(tepattackval, gameObject, Global.CFXM_Hit_A_Red,resist);
									}else if(Chartcer==CharecterEnum.EN7){
										tep.behit(tepattackval, gameObject, Global.CFXM_Slash,resist);
									}else {
										tep.behit(tepattackval, gameObject,Global.CFXM2_Blood,resist);
									}
								}
							} else  if (Chartcer == CharecterEnum.Jessie||Chartcer==CharecterEnum.EN1Boss2) {
								// Healing: the amount is negated so the target's behit takes its
								// heal branch; 30 with a critical factor of 2.2 is sent as -66.
								atvalue = 0;
								if (tepradon <= criticalTep) {
									atvalue = tepattackval * Random.Range (2f, 2.5f);
								} else {
									atvalue = tepattackval;
								}
								atvalue *= -1;
								if(Chartcer==CharecterEnum.Jessie){
									bom = (GameObject)CFX_SpawnSystem.GetNextObject (Global.AddBlood,true);
								}else{
									EN1Boss2Script tepss=gameObject.GetComponent<EN1Boss2Script>();
									bom = (GameObject)GameObject.Instantiate (tepss.texiao2);
								}
								bom.transform.position=tep.transform.position;
								tep.behit (atvalue, gameObject,bom ,resist);
							}
							if (haveMouth) {
								mouth.gameObject.SetActive (true);
							}
							
							if (Chartcer == CharecterEnum.Avery || Chartcer == CharecterEnum.EN1 ||Chartcer == CharecterEnum.EN2||Chartcer==CharecterEnum.Swordsman) {
								CamScript.playsorwdSd();
							}else if(Chartcer==CharecterEnum.Cavalry){
								CamScript.playheavysorwdSd();
							}else if(Chartcer==CharecterEnum.EN5){
								NGUITools.PlaySound(CamScript.EN5Attack);
							}
						}else{
							attackObject=null;
							if (targetGameobject != null && targetGameobject.layer != gameObject.layer) {
								targetGameobject = null;
							}
							currentStatus = CharecterStatusEnum.Idle;
						}
					}else{
						attackObject=null;
						if (targetGameobject != null && targetGameobject.layer != gameObject.layer) {
							targetGameobject = null;
						}
						currentStatus = CharecterStatusEnum.Idle;
					}
				}else{
					if (targetGameobject != null && targetGameobject.layer != gameObject.layer) {
						targetGameobject = null;
					}
					currentStatus = CharecterStatusEnum.Idle;
				}
			} else {
				currentStatus = CharecterStatusEnum.Death;
			}
	}
	/// <summary>
	/// Does nothing while the game is paused. Avery, Aaron and Jessie stay in Global.myteam,
	/// matching the death path in behit; a second removal of an absent entry has no effect.
	/// </summary>
	private void OnDisable() 
	{	if(!Global.iszhanting){
			if (thisTeam == TeamEnum.A || thisTeam == TeamEnum.B) {
				if (Chartcer != CharecterEnum.Avery && Chartcer != CharecterEnum.Aaron && Chartcer != CharecterEnum.Jessie) {
					Global.myteam.Remove (this);
				}
			} else if (thisTeam == TeamEnum.C || thisTeam == TeamEnum.D) {
				Global.enemy.Remove (this);
			}
		}
	}
	/// <summary>
	/// Crystals and dead units are never frozen. Whether the unit was running is remembered so
	/// doFreeZe can resume the agent, and restarting doFreeZe makes a new freeze replace the
	/// remaining time.
	/// </summary>
	public void freeZe(int freezeTime){
		if (HPValue > 0) {
			if (Chartcer != CharecterEnum.Crystal) {
				isFreeZe=true;
				isrunFlag=false;
				if(currentStatus == CharecterStatusEnum.Run) {
					isrunFlag=true;
					NavAge.Stop();
				}
				attackObject = null;
				StopCoroutine("doFreeZe");
				StartCoroutine("doFreeZe",freezeTime);
			}
		}
	}
	/// <summary>
	/// The direction points away from the source: source (0,0,0) and unit (3,0,4) give (0.6,0,0.8).
	/// LateUpdate moves the controller 0.2 along it every frame until bePushDone, about 9.6 units
	/// over 0.8 seconds at 60 frames per second.
	/// </summary>
	public void bePush(float dis,Vector3 fromv3){
		if (!isdeathed) {
			bePushfromv3=(fromv3-transform.position).normalized*-1;
			isbePush=true;
			// A push interrupts capturing or reviving and releases the building or fallen ally so
			// others can take over.
			if(currentStatus==CharecterStatusEnum.Occupy){
				StopCoroutine("doOccupy");
				StopCoroutine("doAssist");
				if(tepbulid!=null){
					tepbulid.reset();
					tepbulid=null;
				}
				if(tepcharct!=null){
					tepcharct.resetAssist();
					tepcharct=null;
				}
			}
			currentStatus = CharecterStatusEnum.Behit;
			StartCoroutine ("bePushDone");
		}
	}
	IEnumerator bePushDone(){
		yield return new WaitForSeconds (0.8f);
		isbePush = false;
		if (!isdeathed) {
			currentStatus = CharecterStatusEnum.Idle;
		}
	}
	/// <summary>
	/// Stops the animation for the freeze; afterwards a living, still-frozen unit returns to Idle,
	/// resumes its clip and restarts its agent if it was running. isFreeZe is cleared in every
	/// case.
	/// </summary>
	IEnumerator doFreeZe(int freezeTime){
		animation.Stop();
		yield return new WaitForSeconds(freezeTime);
		if (HPValue > 0) {
			if(isFreeZe){
				currentStatus = CharecterStatusEnum.Idle;
				isFreeZe=false;
				animation.Play();//继续播放
				if(isRgiht){
					turnRight (true);
				}else{
					turnRight (false);
				}
				if(isrunFlag){
					NavAge.Resume();
				}
			}
		}
		isFreeZe=false;
	}
	/// <summary>
	/// Positive hitValue is damage, negative is healing, and zero does nothing. Damage loses
	/// defense (floored at 0) and then the resist matching restype; a result of 0 or less becomes
	/// Random.Range(2, 6), so 2 to 5. Example: 50 against defense 20 and physical resist 5 leaves
	/// 25, while 10 against defense 20 leaves between 2 and 5.
	/// </summary>
	public void behit(float hitValue,GameObject taobj,GameObject boom=null,Resist restype=Resist.Physical) {
		// The hit effect lands at a random spot within 1.5 units in X and Y.
		sjboom = transform.position;
		sjboom=new Vector3(Random.Range (sjboom.x - 1.5f, sjboom.x + 1.5f), Random.Range (sjboom.y - 1.5f, sjboom.y + 1.5f), sjboom.z);
		if (hitValue > 0) {
			if (HPValue > 0) {
				if (boom != null) {
					tt = CFX_SpawnSystem.GetNextObject (boom,true);
					tt.transform.position =sjboom;
				} else {
					tt = CFX_SpawnSystem.GetNextObject (Global.CFXM_Hit_A_Red,true);
					tt.transform.position = sjboom;
				}
			}
			if (hitValue - defenseValue > 0) {
				hitValue -= defenseValue;
			} else {
				hitValue = 0;
			}
			if(restype==Resist.Physical){
				hitValue -=PhysicalResist;
			}else{
				hitValue -=MagicResist;
			}
			if (hitValue <= 0) {
				hitValue = Random.Range (2, 6);
			}
			// Numbers above 999 are applied but not displayed.
			if (hitValue <= 999) {
			_tk2dTextMesh = CFX_SpawnSystem.GetNextObject (Global.BeHitTextMesh,true).GetComponent<tk2dTextMesh>();
				_tk2dTextMesh.text = ((int)hitValue).ToString ();
				_tk2dTextMesh.Init (true);
				_BeHitTextMesh=_tk2dTextMesh.GetComponent<BeHitTextMesh>();
				_BeHitTextMesh.go(new Vector3(transform.position.x,transform.position.y+3,transform.position.z));
			}
			if (HPValue - hitValue > 0) {
				
				HPValue = HPValue - hitValue;
				
				// Bar width is 181 at full health: 150 of 300 gives 90.5.
				bloodValue.scale = new Vector3 (HPValue / HPValueBase * 181, 15, 15);
				showblodbar();
				// Enemy teams retaliate whenever they are neither attacking nor occupying. An
				// attacker named "Crystal01" is occupied instead of attacked, except by the heavy
				// unit types listed. Other teams retaliate only when they have no target at all.
				if (AttackBack) {
					if (thisTeam == TeamEnum.C || thisTeam == TeamEnum.D || thisTeam == TeamEnum.Z) {
						if (currentStatus != CharecterStatusEnum.Attack && currentStatus != CharecterStatusEnum.Occupy && !isgooccupy) {
							nowstatus = 4;
							if (taobj.name != "Crystal01") {
								attack (taobj);
							} else if (Chartcer != CharecterEnum.Swordsman && Chartcer != CharecterEnum.HammerThrower && Chartcer != CharecterEnum.Cavalry && Chartcer != CharecterEnum.EN1Boss && Chartcer != CharecterEnum.EN2Boss && Chartcer != CharecterEnum.EN6) {
								occupy (taobj);
							} else {
								attack (taobj);
							}
							return;
						}
					}
					if (targetGameobject == null && attackObject == null && currentStatus != CharecterStatusEnum.Occupy && !isgooccupy) {
						nowstatus = 4;
						attack (taobj);
					}
				}
			} else {
				// Death path. isdeathed stops LateUpdate from moving the unit. In level "1-1"
				// Avery and Jessie return here, before their HP, layer or status change.
				isdeathed = true;
				isSelected=false;
				if(Global.NowLevel == "1-1"){
					if(Chartcer==CharecterEnum.Avery||Chartcer==CharecterEnum.Jessie){
						return;
					}
				}
				// While paused, dead units stay in the Global team lists.
				if (!Global.iszhanting) {
					if (thisTeam == TeamEnum.A || thisTeam == TeamEnum.B) {
						if (Chartcer != CharecterEnum.Avery && Chartcer != CharecterEnum.Aaron && Chartcer != CharecterEnum.Jessie) {
							Global.myteam.Remove (this);
						}
					} else if (thisTeam == TeamEnum.C || thisTeam == TeamEnum.D) {
						Global.enemy.Remove (this);
					}
				}
				// Layer 25 marks a unit whose death was already handled, so sounds and crystal
				// handling run only once.
				if (gameObject.layer != 25) {
					if (!isCrystal) {
						if (NavAge.enabled) {
							
							if(NavAge.avoidancePriority >=8){
								NavAge.avoidancePriority=9;
							}
							NavAge.Stop (false);
						}
					} else{
						// A crystal's death is handled by its own Cry_death; only this component
						// is destroyed and the object stays. An attacker whose target is this
						// crystal has that target cleared.
						SendMessage ("Cry_death");
						StopCoroutine ("doAaronAttack");
						currentStatus = CharecterStatusEnum.Idle;
						if (taobj != null) {
							CharecterBaseScript tepattacker = taobj.GetComponent<CharecterBaseScript> ();
							if(tepattacker!=null&&tepattacker.targetGameobject!=null&&tepattacker.targetGameobject.GetInstanceID()==gameObject.GetInstanceID()){
								tepattacker.targetGameobject=null;
							}
						}
						Destroy (this);
						return;
					}
					if(Chartcer==CharecterEnum.EN1 ||Chartcer == CharecterEnum.EN2){
						CamScript.playEN1_2_Death();
					}else if(Chartcer==CharecterEnum.EN3){
						CamScript.playEN3_DeathSound();
					}else if(Chartcer==CharecterEnum.EN4){
						en4Attack.playen4deateh();
					}else if(Chartcer==CharecterEnum.EN5){
						NGUITools.PlaySound(CamScript.EN5Death);
					}else if(Chartcer==CharecterEnum.EN1Boss2){
						SendMessage ("playdeathsound");
					}else if(Chartcer==CharecterEnum.EN2Boss){
						SendMessage ("en2bossdeathsound");
					}else if(Chartcer == CharecterEnum.Avery) {
						NGUITools.PlaySound (CamScript.AveryDeathSound);
					}else if(Chartcer == CharecterEnum.Aaron) {
						NGUITools.PlaySound (CamScript.AaronDeathSound);
					}else if(Chartcer == CharecterEnum.Jessie){
						NGUITools.PlaySound (CamScript.JessieDeathSound);
					}else if (Chartcer == CharecterEnum.Swordsman) {
						if (thisTeam == Global.Team) {
							CamScript.playSwordsManDeath (false);
						} else {
							CamScript.playSwordsManDeath (true);
						}
					}else if (Chartcer == CharecterEnum.Cavalry) {
						if (thisTeam == Global.Team) {
							CamScript.playCavalryDeath (false);
						} else {
							CamScript.playCavalryDeath (true);
						}
					}else if (Chartcer == CharecterEnum.HammerThrower) {
						if (thisTeam == Global.Team) {
							CamScript.playHammerThrowerDeath (false);
						} else {
							CamScript.playHammerThrowerDeath (true);
						}
					}
				}
				if(tepbulid!=null){
					tepbulid.reset();
					tepbulid=null;
				}
				if(tepcharct!=null){
					tepcharct.resetAssist();
					tepcharct=null;
				}
				if (taobj != null) {
					taobjsc =taobj.GetComponent<CharecterBaseScript> ();
				} else {
					taobjsc =null;
				}
				// Clears the killer's enemy target whether or not it was this unit, so the killer
				// picks a new target.
				if (taobjsc != null) {
					if (taobjsc.targetGameobject != null) {
						if (taobjsc.targetGameobject.layer != taobj.layer) {
							taobjsc.targetGameobject = null;
						}
					}
				}
				// Layer 25 is outside every FindLayer mask, so searches no longer see this unit.
				gameObject.layer = 25;
				// Swordsman, Cavalry and HammerThrower are destroyed through doDeath; other units
				// stay in Death status and can be revived with beAssist.
				if (Chartcer == CharecterEnum.Swordsman || Chartcer == CharecterEnum.Cavalry || Chartcer == CharecterEnum.HammerThrower) {
					doDeath ();
				} else {
					currentStatus = CharecterStatusEnum.Death;
				}
				HPValue = 0;
				bloodValue.scale = new Vector3 (0, 15, 15);
				StopCoroutine ("doOccupy");
				StopCoroutine ("doAssist");
				if(!isCrystal){
				if (NavAge.enabled) {

					if(NavAge.avoidancePriority >=8){
						NavAge.avoidancePriority=9;
					}
					NavAge.Stop ();
				}
				}
			}
		} else if (hitValue < 0 && HPValue > 0) {
			// Heals are capped at full health: HP 80 of 100 healed by 30 sets addblood to -20 and
			// HP to 100, and shows 20. Healed by 10 it sets addblood to -10 and shows 10.
			if (HPValue - hitValue >= HPValueBase) {
				addblood = HPValue - HPValueBase;
				HPValue = HPValueBase;
			} else {
				addblood = hitValue;
				HPValue = HPValue - hitValue;
				
			}
			bloodValue.scale = new Vector3 (HPValue / HPValueBase * 181, 15, 15);
			showblodbar();
			_tk2dTextMesh = CFX_SpawnSystem.GetNextObject (Global.AddBloodTextMesh,true).GetComponent<tk2dTextMesh>();
			// The cast applies before the negation, so -20.7 shows as 20.
			_tk2dTextMesh.text = ((int)addblood*-1).ToString ();
			
			if (thisTeam == TeamEnum.A||thisTeam == TeamEnum.B) {
				_tk2dTextMesh.color = gre;
				_tk2dTextMesh.color2 = gre;
			} else {
				_tk2dTextMesh.color = bla;
				_tk2dTextMesh.color2 = baabor;
			}
			_tk2dTextMesh.Init (true);
			_BeHitTextMesh=_tk2dTextMesh.GetComponent<BeHitTextMesh>();
			_BeHitTextMesh.go(new Vector3(transform.position.x,transform.position.y+3,transform.position.z));
			
		}
	}
	/// <summary>
	/// Experience is scaled by the level gap between tLv and Lv. Equal levels give expN. tLv higher
	/// by d below 10 gives expN * (1 + 0.1d), so 50 with d 3 gives 65; a gap of 10 or more doubles
	/// it. tLv lower by d below 10 gives expN * (1 - 0.1d), so 50 with d 4 gives 30; a gap of 10 or
	/// more gives 1.
	/// </summary>
	public void addExp(float expN,int tLv){//增加经验值
		tepaddedExp = 0;
		if (Lv == tLv) {
			tepaddedExp = (int)expN;
		} else if (tLv > Lv) {
			tepchalv= tLv - Lv;
			if (tepchalv <10) {
				tepaddedExp = (int)(expN + expN * tepchalv * 0.1f);
			} else {
				tepaddedExp = (int)(2 * expN);
			}
			

		} else if (tLv < Lv) {
			tepchalv=Lv - tLv;
			if (tepchalv<10) {
				tepaddedExp = (int)(expN - expN *  tepchalv * 0.1f);
			} else {
				tepaddedExp =1;
			}

		}
		// Reaching ExpBase raises Lv by one, and the surplus experience is discarded. The Exp
		// field is reset to 0, matching the saved record.
		if (Exp + tepaddedExp < ExpBase) {
			Exp += tepaddedExp;
	
		} else {
			Lv++;
			Exp = 0;
			// Only the level is stored; the other two fields are written as 0.
			Global.HeroInfo[Chartcer.ToString()] = Lv.ToString () + ",0,0";

			
			// getItemValue re-reads HeroInfo, so stats are rebuilt at the new level and HP is
			// refilled, before the entry is saved.
			getItemValue ();
			ES2.Save<string,string>(Global.HeroInfo,"Global.HeroInfo", Global.JiaMisettings);
		}
	}
	private int tepaddedExp=0;
	private int tepchalv=0;
	private bool isshowbar;
	/// <summary>
	/// Each hit resets the countdown to 5; isshowbar keeps a single Shbloobar chain running, so the
	/// bar hides about five seconds after the last hit.
	/// </summary>
	void showblodbar(){
		bloodBarFlag=5;
		if(!isshowbar){
			isshowbar=true;
			bloodBar.gameObject.SetActive (true);
			StartCoroutine (Shbloobar ());
		}
		
		
	}
	/// <summary>
	/// Decrements once a second by restarting itself: 5, 4, 3, 2, 1, then the bar hides when it
	/// reaches 0.
	/// </summary>
	IEnumerator Shbloobar(){
		if (bloodBarFlag > 0) {
			bloodBarFlag--;
			yield return new WaitForSeconds (1);
			StartCoroutine (Shbloobar ());
		} else {
			isshowbar=false;
			bloodBar.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Stops every order coroutine, releases any building or ally being worked on, moves to layer
	/// 25 and hides the shadow. Enemy types and the three soldier types play a pooled effect and
	/// destroy the object 0.2 seconds later; the heroes stay, count their deaths in Global and
	/// shift their body by facing.
	/// </summary>
	public void doDeath(){
		StopCoroutine ("doOccupy");
		StopCoroutine ("doAssist");
		StopCoroutine("doattack");
		StopCoroutine ("gooccupy");
		StopCoroutine ("dofollow");
		StopCoroutine("dorunto");
		isgooccupy=false;
		if(tepbulid!=null){
			tepbulid.reset();
			tepbulid=null;
		}
		if(tepcharct!=null){
			tepcharct.resetAssist();
			tepcharct=null;
		}
		gameObject.layer=25;
		shadow.SetActive(false);
		if(ishuazhonghua){
			charecterPiker.cancelSelect();
		}
		if(eye!=null){
			eye.SetActive (false);
		}
		if (Chartcer == CharecterEnum.EN1 || Chartcer == CharecterEnum.EN2 || Chartcer == CharecterEnum.EN3||Chartcer==CharecterEnum.EN1Boss2||Chartcer==CharecterEnum.EN4||Chartcer==CharecterEnum.EN5||Chartcer==CharecterEnum.EN6) {
			StartCoroutine (EN1Death ());
		} else if (Chartcer == CharecterEnum.Swordsman ||Chartcer==CharecterEnum.HammerThrower ||Chartcer==CharecterEnum.Cavalry) {
			StartCoroutine (SwordsmanDeath ());
		} else if (Chartcer == CharecterEnum.Avery) {
			mouth.SetActive (true);
		}
		if(Chartcer == CharecterEnum.Avery) {
			Global.AveryDeath++;
			if(isRgiht){
				animation.transform.position=new Vector3 (transform.position.x + 1.287369f, transform.position.y-3.09f, transform.position.z+0.8f);
			}else{
				animation.transform.position=new Vector3 (transform.position.x - 1.287369f, transform.position.y-3.09f, transform.position.z+0.8f);
			}
			NGUITools.PlaySound (CamScript.AveryDeathSound);
		}else if(Chartcer == CharecterEnum.Aaron) {
			Global.AaronDeath++;
			if(isRgiht){
				animation.transform.position=new Vector3 (transform.position.x - 2, transform.position.y-3.09f, transform.position.z+0.8f);
			}else{
				animation.transform.position=new Vector3 (transform.position.x + 2, transform.position.y-3.09f, transform.position.z+0.8f);
			}
			NGUITools.PlaySound (CamScript.AaronDeathSound);
		}else if(Chartcer == CharecterEnum.Jessie) {
			Global.JessieDeath++;
			NGUITools.PlaySound (CamScript.JessieDeathSound);
		}
	}
	IEnumerator SwordsmanDeath(){
		// Both the pooled prefab and the returned instance are placed at the unit, so either one
		// can appear in place.
		Global.CFXM2_Born.transform.position = transform.position;
		te = CFX_SpawnSystem.GetNextObject (Global.CFXM2_Born, true);
		te.transform.position = transform.position;
		tepar = te.GetComponent<ParticleSystem> ();
		tepar.Play (true);
		yield return new WaitForSeconds (0.2f);
		Destroy (gameObject);
	}
	IEnumerator EN1Death(){
		Global.CFXM2_EnemyDeathLittle.transform.position = transform.position;
		te = CFX_SpawnSystem.GetNextObject (Global.CFXM2_EnemyDeathLittle, true);
		te.transform.position = transform.position;
		tepar = te.GetComponent<ParticleSystem> ();
		tepar.Play (true);
		yield return new WaitForSeconds (0.2f);
		Destroy (gameObject);
	}
	RaycastHit hitzhe;
	/// <summary>
	/// Called every 0.5 seconds from Start's InvokeRepeating: anything on the zhelayerMarsk layers
	/// between unit and camera triggers the occluded highlight, and a clear line restores it.
	/// </summary>
	private void detetZhe(){
		if(Physics.Linecast(transform.position, mainCamera.transform.position, out hitzhe, zhelayerMarsk)){
			ZheEreaturnSelected();
		}else{
			ZheEreaturnSturnNomal();
		}
	}
	/// <summary>
	/// Runs every 0.6 seconds for the current move. When a living unit is nearly stopped (speed
	/// under 0.3) short of its goal and not attacking, occupying or already detouring, a sphere
	/// cast toward runTarget looks for a blocker and, if found, sends the agent to a side point.
	/// </summary>
	IEnumerator StartCheckIsStop(){
		while(true){
			yield return new WaitForSeconds(0.6f);
			if(HPValue>0&&nowSpeed<0.3f&&NavAge.remainingDistance>tepdistance&&currentStatus != CharecterStatusEnum.Attack&&currentStatus!=CharecterStatusEnum.Occupy&&!obstacleAvoid){
				runTargetdir=new Vector3(runTarget.x - transform.position.x, 0.0f, runTarget.z - transform.position.z);
				Debug.DrawRay(transform.position-runTargetdir.normalized*1f, runTargetdir, Color.blue, 10f);
				// The cast starts one unit behind the unit so a blocker already touching it is
				// still hit; its radius is 1.5, its length 2.5, and it uses layer mask 7184.
				if (Physics.SphereCast(transform.position-runTargetdir.normalized*1f, 1.5f, runTargetdir, out hitOc ,2.5f,7184)) {
					obstacleAvoid = true;
					isZhongZhuan =true;
					if(hitOc.transform!=transform){
						rotationtep=Quaternion.identity;
						hitOcpo1=new Vector3(hitOc.transform.position.x - transform.position.x,0,hitOc.transform.position.z-transform.position.z);
						bool hasonePath = false;
						int i;
						for(i=0;i<6;i++){
							// Angles are 30 + i*30*suiji: suiji 1 tries 30, 60 up to 180, while
							// suiji -1 tries 30, 0, -30, -60, -90 and -120.
							rotationtep.eulerAngles=new Vector3(0,30+i*30*suiji,0);
							CheckSnew_dir=rotationtep*hitOcpo1;
							CheckStopnew_pos=transform.position+CheckSnew_dir.normalized*2.5f;
							CheckStopnew_posdir=new Vector3(CheckStopnew_pos.x - transform.position.x , 0, CheckStopnew_pos.z - transform.position.z);
							Debug.DrawLine(transform.position, CheckStopnew_pos,Color.yellow, 10f);
							Debug.DrawRay(transform.position, hitOcpo1,Color.red, 10f);
							if(!Physics.SphereCast(transform.position-CheckStopnew_posdir.normalized*1f, 1.5f,CheckStopnew_posdir, out hitOcNew,3f,7184)){
								isZhongZhuan =true;
								NavAge.Stop();
								NavAge.ResetPath();
								NavAge.SetDestination(CheckStopnew_pos);
								// A zero stopping distance makes the agent reach the side point
								// itself before OnNavigationRequestSucceeded re-routes.
								NavAge.stoppingDistance = 0f;
								hasonePath=true;
								break;
							}
							Debug.DrawLine(transform.position, hitOcNew.transform.position,Color.white, 100f);
						}
						
						// No clear direction: re-issue the whole move to runTarget, which also
						// resets obstacleAvoid through runtoBrige.
						if(!hasonePath){
							runto(runTarget,tepdistance);	
						}
					}
				}
			}
		}
	}
	private RaycastHit hitOc;
	private RaycastHit hitOcNew;
	/// <summary>
	/// Allows one detour per move leg; runtoBrige and OnNavigationRequestSucceeded clear it.
	/// </summary>
	private bool obstacleAvoid=false;
	Quaternion rotationtep=Quaternion.identity;
	Vector3 hitOcpo1;
	Vector3 CheckSnew_dir;
	Vector3 CheckStopnew_pos;
	Vector3 CheckStopnew_posdir;
	Vector3 pathdir;
	int suiji=0;
	Vector3 runTargetdir;//设定一个y轴上方角度在于人体
	public float remainingDistance;
	private bool tepright;
	private Transform tr;
	private bool isright;
	private bool previousCastMissed=true;
	/// <summary>
	/// Every frame it reads the flat agent speed. Every second frame, for a living unit, it
	/// switches to Run above 0.4 (facing by the sign of the X velocity, zero counting as left),
	/// back to Idle at 0.1 or below, and detects arrival. Whenever currentStatus changes, the
	/// matching clip is played. Pushed units are moved by the controller instead.
	/// </summary>
	void LateUpdate() {
		if (!isdeathed) {
			if (!isCrystal && !isFreeZe&&!isbePush) {
				velocityXZ = new Vector3(NavAge.velocity.x, 0, NavAge.velocity.z);
				nowSpeed = velocityXZ.magnitude;

				if (isSelected) {
					targetGameobject = null;
					currentStatus = CharecterStatusEnum.Selected;
				}
				if (Time.frameCount % 2 == 0 && HPValue > 0) {
					remainingDistance = NavAge.remainingDistance;
					if (nowSpeed > 0.4f && currentStatus != CharecterStatusEnum.Occupy) {
						hasjob = true;
						currentStatus = CharecterStatusEnum.Run;
						// Facing follows the X velocity; 0 or negative turns the unit left.
						if (NavAge.velocity.x > 0) {
							turnRight (true);

							isright = true;

						} else {
							turnRight (false);
							isright = false;
						}
					} else {
						if (currentStatus == CharecterStatusEnum.Run && nowSpeed <= 0.1f) {
							currentStatus = CharecterStatusEnum.Idle;
						}

						// Arrival requires an active job and a finished path calculation, so a
						// path still pending cannot count as arrival.
						if (NavAge.remainingDistance < tepdistance && !NavAge.pathPending && hasjob) {
							
							if(NavAge.avoidancePriority >=8){
								NavAge.avoidancePriority=10;
							}
							
							NavAge.Stop ();
							OnNavigationRequestSucceeded ();
							hasjob = false;
						}
					}
				}
			}else if(isbePush){
				characterController.Move(bePushfromv3*0.2f);//直接改变人物原来的位置
			}
		}
		if (lastState != currentStatus) {
			// Run clip speed follows speedValue: 1.2 gives 2.52. It is set only when the status
			// changes, while turnRight sets 1.8 when the facing flips.
			if (currentStatus == CharecterStatusEnum.Run) {
				if (isRgiht) {
					animation [currentStatus.ToString ()].speed = 2.1f*speedValue;
				} else {
					animation [currentStatus.ToString () + "L"].speed = 2.1f*speedValue;
				}
			}
			if (currentStatus == CharecterStatusEnum.Attack) {
				// EN1Boss, EN2Boss and EN3Boss skip this block, so no attack clip starts here and
				// their agent is not stopped.
				if (Chartcer != CharecterEnum.EN1Boss && Chartcer != CharecterEnum.EN2Boss && Chartcer != CharecterEnum.EN3Boss) {
					if (!isCrystal) {
						if(NavAge.avoidancePriority >=8){
							NavAge.avoidancePriority=9;
						}
						NavAge.Stop (false);
					}
					// Example: ra 2 while facing left crossfades "Attack2L" at attackSpeed.
					ra = Random.Range (1, AttackCount + 1);
					nowAttcknum = ra;
					if (isRgiht) {
						animation.CrossFade (currentStatus.ToString () + ra);
						animation [currentStatus.ToString () + ra].speed = attackSpeed;
					} else {
						animation.CrossFade (currentStatus.ToString () + ra + "L");
						animation [currentStatus.ToString () + ra + "L"].speed = attackSpeed;
					}
				}
			} else {
				// Selected, Death and Occupy snap to their clip with Play; the other states blend
				// in with CrossFade.
				if(currentStatus==CharecterStatusEnum.Selected||currentStatus==CharecterStatusEnum.Death||currentStatus==CharecterStatusEnum.Occupy){
					if (isRgiht) {
						animation.Play (currentStatus.ToString ());
					} else {
						animation.Play (currentStatus.ToString () + "L");
					}
				}else{
					if (isRgiht) {
						animation.CrossFade (currentStatus.ToString ());
					} else {
						animation.CrossFade (currentStatus.ToString () + "L");
					}
				}
				// The mouth shows while running, hit, dead or selected and hides while idle,
				// attacking or occupying; the eye hides only in Death and Occupy.
				if(haveMouth){
					if(currentStatus==CharecterStatusEnum.Run){
						mouth.gameObject.SetActive(true);
					}else if(currentStatus==CharecterStatusEnum.Idle){
						mouth.gameObject.SetActive(false);
					}else if(currentStatus==CharecterStatusEnum.Attack){
						mouth.gameObject.SetActive(false);
					}else if(currentStatus==CharecterStatusEnum.Behit){
						mouth.gameObject.SetActive(true);
					}else if(currentStatus==CharecterStatusEnum.Death){
						mouth.gameObject.SetActive(true);
					}else if(currentStatus==CharecterStatusEnum.Selected){
						mouth.gameObject.SetActive(true);
					}else if(currentStatus==CharecterStatusEnum.Occupy){
						mouth.gameObject.SetActive(false);
					}
				}
				if(haveeye){
					if(currentStatus==CharecterStatusEnum.Death||currentStatus==CharecterStatusEnum.Occupy){
						eye.SetActive(false);
					}else{
						eye.SetActive(true);
					}
				}
			}
			lastState = currentStatus;
			lastRight = isRgiht;
		}
		
		// Aaron's weapon ball keeps a 315-degree pitch and flips its yaw between 180 and 0
		// whenever the facing changes.
		if(isRgiht!=tepright){
			tepright=isRgiht;
			if(Chartcer == CharecterEnum.Aaron){
				if (isRgiht) {
					Quaternion tepd = Quaternion.identity;
					tepd.eulerAngles = new Vector3 (315f, 180, 0);
					if(aaronWUqi!=null){
						aaronWUqi.macball.transform.localRotation=tepd;
					}
				}else{
					Quaternion tepd = Quaternion.identity;
					tepd.eulerAngles = new Vector3 (315f, 0, 0);
					if(aaronWUqi!=null){
						aaronWUqi.macball.transform.localRotation=tepd;
					}
				}
			}
		}
	}
	Vector3 velocityXZ;
	Vector3 euler;
	Quaternion rot1;
	Vector3 euler1;
	Vector3 euler2;
	Quaternion rotation;
	/// <summary>
	/// Only the X coordinate decides: a point with greater X faces right, and an equal X faces
	/// left.
	/// </summary>
	public  void RotateTowards(Vector3 dir) {
	if (dir.x > transform.position.x) {
			turnRight (true);
			isright=true;
	} else
		{turnRight (false);
			isright=false;
		}
	}
}
