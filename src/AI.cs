using UnityEngine;
using System.Collections;

public class AI : MonoBehaviour
{
    /// <summary>
    /// Current high-level order. GoAttack and GoOccupy return early when already in their own
    /// state, so repeated calls do not restart them.
    /// </summary>
    public AIState state = AIState.None;
    private CharecterBaseScript thischarcterScript;
    /// <summary>
    /// Copy of the detection radius taken in Start.
    /// </summary>
    public float basezhengchafanwei;
    /// <summary>
    /// Radius of the overlap sphere that dozhengcha searches. When it is zero or less at Start, the
    /// scan coroutine is never started.
    /// </summary>
    public float zhengchafanwei;
    public float baseyidongfanwei;
    /// <summary>
    /// Half-width of the random wander offset. It must also be positive for DoAi to issue any
    /// order.
    /// </summary>
    public float yidongfanwei;
    /// <summary>
    /// Position recorded in Start, before any wandering.
    /// </summary>
    public Vector3 originVc3;
    private bool isshowcoins = false;
    private Vector3 tepvec3;
    private int cs=0;
    /// <summary>
    /// Last roll made by DoAi, from 0 to 11.
    /// </summary>
    public int ram = 0;

    //Cache
    private Vector3 diffc;
    private Vector3 posde;
    /// <summary>
    /// Smallest squared distance found so far in a nearest-enemy search.
    /// </summary>
    private float odistance;
    private float curDistance;
    private GameObject conest;
    private Vector3 n;

    void Awake()
    {
        this.thischarcterScript = this.GetComponent<CharecterBaseScript>();

    }

    void Start()
    {
        this.originVc3 = this.transform.position;
        // Swordsman, Cavalry and HammerThrower units never wander.
        if (thischarcterScript.Chartcer != CharecterEnum.Swordsman && thischarcterScript.Chartcer != CharecterEnum.Cavalry && thischarcterScript.Chartcer != CharecterEnum.HammerThrower)
        {
            StartCoroutine("doyidong");

        }
        // A spawner that sets zhengchafanwei right after AddComponent still gets here in time,
        // because Start runs after the call that added the component.
        if (zhengchafanwei > 0)
        {
            StartCoroutine("dozhengcha");
        }
        this.basezhengchafanwei = this.zhengchafanwei;
        this.baseyidongfanwei = this.yidongfanwei;
        // Team Z characters get no random orders.
        if (this.thischarcterScript.thisTeam != TeamEnum.Z)
        {
            StartCoroutine("DoAi");

        }

        this.thischarcterScript.NavAge.walkableMask = 28;
    }

    private IEnumerator DoAi()
    {
        while (true)
        {
            // The first random order can come only twenty seconds after Start.
            yield return new WaitForSeconds(20);
            if (!Global.iszhanting)
            {
                if (yidongfanwei > 0 && state == AIState.None)
                {
                    // The integer Random.Range excludes its upper bound, so each of the values 2,
                    // 3 and 4 has a 1/12 chance per tick. Any other value does nothing.
                    ram = Random.Range(0, 12);
                    if (ram == 4 && thischarcterScript.Chartcer != CharecterEnum.EN6)
                    {
                        // Attacks only after Global.PlayTime exceeds 60. For example, a roll of 4
                        // at PlayTime 45 gives no order.
                        if (Global.PlayTime > 60)
                        {
                            GoAttack(true);
                        }
                    }
                    else if (ram == 3)
                    {
                        // Occupation is only for types other than the three melee types, EN1Boss2
                        // and EN6, and never on level "1-1".
                        if (thischarcterScript.Chartcer != CharecterEnum.Swordsman && thischarcterScript.Chartcer != CharecterEnum.Cavalry && thischarcterScript.Chartcer != CharecterEnum.HammerThrower && thischarcterScript.Chartcer != CharecterEnum.EN1Boss2 && thischarcterScript.Chartcer != CharecterEnum.EN6 && Global.NowLevel != "1-1")
                        {
                            GoOccupy(false);
                        }
                    }
                    else if (ram == 2)
                    {
                        // Only the three melee types go to a rally point.
                        if (thischarcterScript.Chartcer == CharecterEnum.Swordsman || thischarcterScript.Chartcer == CharecterEnum.Cavalry || thischarcterScript.Chartcer == CharecterEnum.HammerThrower)
                        {
                            GoRallyPoint();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the order in both places. DoAi and doyidong act only while state is None.
    /// </summary>
    private void AIdone()
    {
        this.state = AIState.None;
        this.thischarcterScript.aiState = state;
    }
    public void GoRallyPoint(int ra = 0)
    {
        if ((int)this.state == 0)
        {
            return;
        }
        this.state = AIState.GoRallyPoint;
        this.thischarcterScript.aiState = state;
        GoRallyPoint go = this.GetComponent<GoRallyPoint>();
        if (go != null)
        {
            Destroy(go);
            go = this.gameObject.AddComponent<GoRallyPoint>();
        }
        else
        {
            go = this.gameObject.AddComponent<GoRallyPoint>();
        }
        // ra defaults to 0 and is passed unchanged to the new component.
        go.todo(ra);
    }

    public void GoAttack(bool isloop)
    {
        // While GlobaAI repeats attack orders every second, units that are already attacking are
        // left alone.
        if (this.state == AIState.GoAttack)
        {
            return;
        }
        this.state = AIState.GoAttack;
        this.thischarcterScript.aiState = state;
        GoAttack go = this.GetComponent<GoAttack>();
        if (go != null)
        {
            Destroy(go);
            go = this.gameObject.AddComponent<GoAttack>();
        }
        else
        {
            go = this.gameObject.AddComponent<GoAttack>();
        }
        go.todo(isloop);
    }

    public void GoOccupy(bool isCtn, BulidingEnum specal = BulidingEnum.None, bool isveryfar = false)
    {
        if (this.state == AIState.GoOccupy)
        {
            return;
        }
        this.state = AIState.GoOccupy;
        this.thischarcterScript.aiState = state;
        GoOccupy go = this.GetComponent<GoOccupy>();
        if (go != null)
        {
            Destroy(go);
            go = this.gameObject.AddComponent<GoOccupy>();
        }
        else
        {
            go = this.gameObject.AddComponent<GoOccupy>();
        }
        // The optional arguments pass straight through: no special building, and not very far.
        go.todo(isCtn, specal, isveryfar);
    }

    private IEnumerator dozhengcha()
    {
        while (true)
        {
            // Scans once per second.
            yield return new WaitForSeconds(1);
            if (!Global.iszhanting)
            {
                if (zhengchafanwei > 0 && !thischarcterScript.isgooccupy) {
                    // First case: the character has no target, is idle and has no occupy order, so
                    // it attacks the nearest enemy inside the detection radius.
                    if (thischarcterScript.targetGameobject == null && thischarcterScript.currentStatus != CharecterStatusEnum.Attack && state!=AIState.GoOccupy && thischarcterScript.currentStatus != CharecterStatusEnum.Occupy)
                    {
                        Collider[] anyenemy = Physics.OverlapSphere(this.transform.position, zhengchafanwei, thischarcterScript.FindLayer);
                        if (anyenemy.Length > 0)
                        {
                            thischarcterScript.nowstatus = 5;
                            // Squared distances avoid a square root, and starting at infinity lets
                            // the first collider win. For enemies at 3 and 5 units, the values are
                            // 9 and 25, so the enemy at 3 is chosen.
                            odistance = float.PositiveInfinity;
                            posde = transform.position;
                            foreach (Collider go in anyenemy)
                            {
                                diffc = go.gameObject.transform.position - posde;
                                curDistance = diffc.sqrMagnitude;
                                if (curDistance < odistance)
                                {
                                    conest = go.gameObject;
                                    odistance = curDistance;
                                }
                            }

                            thischarcterScript.attack(conest);
                        }
                    }
                    else if (thischarcterScript.targetGameobject != null && thischarcterScript.attackObject == null && thischarcterScript.targetGameobject.layer != gameObject.layer && thischarcterScript.currentStatus != CharecterStatusEnum.Occupy && thischarcterScript.currentStatus != CharecterStatusEnum.Attack && thischarcterScript.AttackBack)
                    {
                        Collider[] anyenemy = Physics.OverlapSphere(this.transform.position, zhengchafanwei, thischarcterScript.FindLayer);
                        if (anyenemy.Length > 0)
                        {
                            thischarcterScript.nowstatus = 5;
                            odistance = float.PositiveInfinity;
                            posde = transform.position;
                            foreach (Collider go in anyenemy)
                            {
                                diffc = go.gameObject.transform.position - posde;
                                curDistance = diffc.sqrMagnitude;
                                if (curDistance < odistance)
                                {
                                    conest = go.gameObject;
                                    odistance = curDistance;
                                }
                            }
                            // Comparing instance IDs keeps the character from re-issuing an attack
                            // on the object it already targets.
                            if (thischarcterScript.targetGameobject.GetInstanceID() != conest.GetInstanceID())
                            {
                                thischarcterScript.attack(conest);
                            }
                        }
                    }
                    else if (thischarcterScript.currentStatus != CharecterStatusEnum.Attack && state != AIState.GoOccupy && thischarcterScript.currentStatus != CharecterStatusEnum.Occupy && Global.NowLevel != "1-1" && Physics.CheckSphere(transform.position, thischarcterScript.attackDistance, thischarcterScript.FindLayer))
                    {
                        thischarcterScript.nowstatus = 5;
                        thischarcterScript.NavAge.Stop();
                        thischarcterScript.findtarget();
                    }
                }
            }
        }
    }

    private IEnumerator doyidong()
    {
        while (true)
        {
            // Waits a random 0.8 to 2 seconds, so wandering units do not move in step.
            yield return new WaitForSeconds(Random.Range(0.8f, 2));
            if (!Global.iszhanting)
            {
                // Wanders only with no target, no order and no occupation in progress.
                if (yidongfanwei > 0 && (int)thischarcterScript.currentStatus == 0 && thischarcterScript.targetGameobject == null && state == AIState.None && thischarcterScript.currentStatus != CharecterStatusEnum.Occupy && !thischarcterScript.isgooccupy)
                {
                    // A move happens on roughly half of the ticks.
                    if (Random.Range(0, 2) == 1)
                    {
                        // The offset applies to x and y, and z is unchanged. With yidongfanwei 2
                        // at (10,5,0), the point lands in x 8–12 and y 3–7.
                        n = new Vector3(transform.position.x + Random.Range(-1f * yidongfanwei, yidongfanwei), transform.position.y + Random.Range(-1f * yidongfanwei, yidongfanwei), transform.position.z);
                        thischarcterScript.runto(n, 0f, false);
                    }
                }
            }
        }
    }
}
