using UnityEngine;
using System.Collections;

public class BuildTempleAI : MonoBehaviour
{
    public TeamEnum team;
    /// <summary>
    /// Balance counter. It rises by one per swordsman and falls or resets to zero when a heavier
    /// unit is made. Above 3, the mix switches to the second table.
    /// </summary>
    int sdmanCount;
    /// <summary>
    /// Seconds since the last swordsman. Start sets it to 10, so a swordsman is available at once.
    /// Cavalry needs 8 seconds and hammer throwers need 10.
    /// </summary>
    public int lengqueFlag;
    public int lengqueCavalry;
    public int lengquehammer;
    int ramdom;
    private CharecterBaseScript zhObj;
    private Vector3 diffc;
    private float odistance;
    private float curDistance;
    private GameObject conest;
    private Vector3 posde;
    private void Start()
    {
        StartCoroutine("lengqueTime");
        this.lengqueFlag = 10;
    }

    private IEnumerator lengqueTime()
    {
        // Each run waits one second, increments the counters and then starts a new run of itself
        // instead of looping.
        yield return new WaitForSeconds(1);
        this.lengqueFlag++;
        this.lengqueCavalry++;
        this.lengquehammer++;
        StartCoroutine("lengqueTime");
    }

    public void todo(TeamEnum t)
    {
        this.team = t;
        this.sdmanCount = 0;
        StartCoroutine("doing");
    }

    private IEnumerator doing()
    {
        yield return new WaitForSeconds(Random.Range(1f, 3f));
        if (!Global.iszhanting)
        {
            ramdom = Random.Range(0, 10);
            // The rally index runs from 1 to Global.RallyPoint.Count inclusive. For example, a
            // count of 3 gives 1, 2 or 3.
            int ra = Random.Range(1, Global.RallyPoint.Count + 1);
            // The first table makes swordsmen likely: rolls of 3 or more qualify, while hammer
            // throwers need 7 or more. The hammer thrower is checked first, so it wins whenever
            // its conditions hold.
            if (sdmanCount <= 3 || lengqueFlag < -10 || lengquehammer < -10)
            {
                if (Global.Daomi[team] >= 60 && ramdom >= 7 && lengquehammer >= 10)
                {
                    sdmanCount = 0;
                    getHammer(ra);
                }
                else if (Global.Daomi[team] >= 35 && ramdom >= 6 && lengqueCavalry >= 8)
                {
                    sdmanCount = 0;
                    getCavalry(ra);
                }
                else if (Global.Daomi[team] >= 20 && ramdom >= 3 && lengqueFlag >= 5)
                {
                    getSdMan(ra);
                    sdmanCount = sdmanCount + 1;
                }
            }
            else
            {
                // Once more than three swordsmen have been made, the odds reverse. For example,
                // with sdmanCount 4, Daomi 70, a roll of 4 and a hammer cooldown of 12, a hammer
                // thrower spawns and sdmanCount drops to 3.
                if (Global.Daomi[team] >= 60 && ramdom >= 3 && lengquehammer >= 10)
                {
                    sdmanCount = sdmanCount - 1;
                    getHammer(ra);
                }
                else if (Global.Daomi[team] >= 35 && ramdom >= 5 && lengqueCavalry >= 8)
                {
                    sdmanCount = sdmanCount - 1;
                    getCavalry(ra);
                }
                else if (Global.Daomi[team] >= 20 && ramdom >= 8 && lengqueFlag >= 9)
                {
                    getSdMan(ra);
                    sdmanCount = sdmanCount + 1;
                }

            }
        }
        // Reschedules itself even while paused, so polling continues.
        StartCoroutine("doing");
    }

    private void getSdMan(int ra = 0)
    {
        Global.Daomi[team] = Global.Daomi[team] - 20;
        this.lengqueFlag = 0;
        Vector3 sp = getstartPositon();
        GameObject go = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        go.transform.position = sp;
        go.SetActive(true);

        // Moving the prefab first makes Instantiate create the copy at the spawn point.
        Global.Swordsman.transform.position = sp;

        this.zhObj = ((GameObject)Instantiate(Global.Swordsman)).GetComponent<CharecterBaseScript>();

        this.zhObj.Lv = Global.getRandomShenBinLv();
        this.zhObj.thisTeam = this.team;
        zhObj.transform.position = sp;
        // AddComponent runs the new AI's Awake at once but its Start only later. The values set
        // below are therefore in place when Start decides whether to launch the scan loop.
        AI finalAI = zhObj.gameObject.AddComponent<AI>();
        finalAI.state = AIState.None;
        finalAI.zhengchafanwei = zhObj.detectionDistance;

        // A nearby enemy takes priority over the rally point.
        if (!getzhouwei())
        {
            finalAI.GoRallyPoint(ra);
        }
    }

    private void getCavalry(int ra = 0)
    {
        Global.Daomi[team] = Global.Daomi[team] - 35;
        this.lengqueCavalry = 0;
        Vector3 sp = getstartPositon();
        GameObject go = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        go.transform.position = sp;
        go.SetActive(true);
        
        Global.Cavalry.transform.position = sp;
        
        this.zhObj = ((GameObject)Instantiate(Global.Cavalry)).GetComponent<CharecterBaseScript>();

        this.zhObj.Lv = Global.getRandomShenBinLv();
        this.zhObj.thisTeam = this.team;
        zhObj.transform.position = sp;
        AI finalAI = zhObj.gameObject.AddComponent<AI>();
        finalAI.state = AIState.None;
        finalAI.zhengchafanwei = zhObj.detectionDistance;

        if (!getzhouwei())
        {
            finalAI.GoRallyPoint(ra);
        }
    }

    private void getHammer(int ra = 0)
    {
        // A hammer thrower costs 50.
        Global.Daomi[team] = Global.Daomi[team] - 50;
        this.lengquehammer = 0;
        Vector3 sp = getstartPositon();
        GameObject go = CFX_SpawnSystem.GetNextObject(Global.CFXM2_Born, true);
        go.transform.position = sp;
        go.SetActive(true);

        Global.HammerThrower.transform.position = sp;

        this.zhObj = ((GameObject)Instantiate(Global.HammerThrower)).GetComponent<CharecterBaseScript>();

        this.zhObj.Lv = Global.getRandomShenBinLv();
        this.zhObj.thisTeam = this.team;
        zhObj.transform.position = sp;
        AI finalAI = zhObj.gameObject.AddComponent<AI>();
        finalAI.state = AIState.None;
        finalAI.zhengchafanwei = zhObj.detectionDistance;

        if (!getzhouwei())
        {
            finalAI.GoRallyPoint(ra);
        }
    }

    private bool getzhouwei()
    {
        // Searches within 20 units around this building, not the unit, using the new unit's
        // FindLayer, and measures nearest distances from the building too.
        Collider[] anyenemy = Physics.OverlapSphere(this.transform.position, 20, zhObj.FindLayer);
        if (anyenemy.Length > 0)
        {
            zhObj.nowstatus = 5;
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

            zhObj.attack(conest);
            return true;
        }
        return false;
    }

    private Vector3 getstartPositon()
    {
        // Scans rows of 8 points spaced one unit apart along x, moving one unit further in -z per
        // row, for up to 100 rows. The first point whose 1.3-radius sphere touches no collider is
        // returned.
        Vector3 newVec3 = new Vector3();
        float startx = this.transform.position.x - 3.851971f;
        float startz = this.transform.position.z - 3;
        float y = this.transform.position.y + 3.5f;

        for (int i = 0; i < 100; i++)
        {

            for (int j = 0; j < 8; j++)
            {
                newVec3 = new Vector3(startx + j, y, startz - i);
                Collider[] anyenemy = Physics.OverlapSphere(newVec3, 1.3f);

                if (anyenemy.Length == 0)
                {

                    return newVec3;
                }

            }


        }

        // If all 800 points are occupied, the last candidate checked is returned anyway.
        return newVec3;

    }
}
