/*
 * Coordinates the units in Global.enemy from a one-second loop. Half a second after start, fdcount
 * records how many living team C characters other than the three melee types exist. Each second
 * CheckMain advances two timers and triggers at most one action: a full attack every AttackTime
 * seconds, an attack by part of the force once at least 10 melee units exist and jubiTime has
 * passed, or a full attack once non-melee units fall to 30% of the recorded count. It then removes
 * destroyed entries from Global.enemy and Global.myteam.
 */
using UnityEngine;
using System.Collections;

public class GlobaAI : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between partial attacks.
    /// </summary>
    public int jubiTime = 35;
    public int jubiFlag = 0;
    /// <summary>
    /// Seconds between forced full attacks.
    /// </summary>
    public int AttackTime = 80;
    public int AttackFlag = 0;

    public int enemycount = 0;

    public int allenemies=0;

    AI ais;

    CharecterBaseScript[] findcharcter;

    private void Start()
    {
        StartCoroutine("CheckMain");
        StartCoroutine("fdcount");
    }

    private IEnumerator fdcount()
    {
        yield return new WaitForSeconds(0.5f);
        // The scene-wide search runs only once. If enemycount stays 0, the third trigger can never
        // fire.
        findcharcter = (CharecterBaseScript[])GameObject.FindObjectsOfType(typeof(CharecterBaseScript));
        foreach (CharecterBaseScript aaa in findcharcter)
        {
            if (aaa != null && aaa.thisTeam == TeamEnum.C && aaa.HPValue > 0 && aaa.Chartcer != CharecterEnum.Swordsman && aaa.Chartcer != CharecterEnum.HammerThrower && aaa.Chartcer != CharecterEnum.Cavalry)
            {
                enemycount += 1;
            }
        }
    }
    private IEnumerator CheckMain()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            jubiFlag++;
            AttackFlag++;
            // The timed full attack takes priority over the other two triggers.
            if (AttackFlag >= AttackTime)
            {
                AttackFlag = 0;
                AttackAll();
            }
            else if (CheckSdCount() >= 10 && jubiFlag >= jubiTime)
            {
                jubiFlag = 0;
                AttackJubu();
            }
            else if (enemycount > 0 && CheckemCount() <= enemycount * 0.3)
            {
                AttackAll();
            }

            delete();

        }
    }

    private void delete()
    {
        // Iterating backwards keeps RemoveAt from skipping entries. Unity's equality test treats
        // destroyed objects as null.
        for (int i = Global.enemy.Count - 1; i >= 0; i--)
        {
            if (Global.enemy[i] == null)
            {
                Global.enemy.RemoveAt(i);
            }
        }

        for (int i = Global.myteam.Count - 1; i >= 0; i--)
        {
            if (Global.myteam[i] == null)
            {
                Global.myteam.RemoveAt(i);
            }
        }
    }


    public void AttackJubu(bool isStillAttack=false)
    {
        int c;
        foreach (CharecterBaseScript go in Global.enemy)
        {
            // Draws 0 to 2 and acts below 2, so about two units in three are sent. When
            // isStillAttack is false, only melee types are eligible.
            c = Random.Range(0,3);
            if (isStillAttack)
            {
                if (c < 2 && go != null)
                {
                    ais = go.gameObject.GetComponent<AI>();
                    ais.GoAttack(true);
                }
            }
            else
            {
                if (c < 2)
                {
                    if (go.Chartcer == CharecterEnum.Swordsman || go.Chartcer == CharecterEnum.Cavalry || go.Chartcer == CharecterEnum.HammerThrower)
                    {
                        if (go != null)
                        {
                            ais = go.gameObject.GetComponent<AI>();
                            ais.GoAttack(true);
                        }
                    }
                }
            }
        }
    }

    private void AttackAll()
    {
        foreach (CharecterBaseScript go in Global.enemy)
        {
            // Every living team C unit except EN1Boss2 is ordered to attack. EN1Boss2 follows the
            // first entry of Global.enemy instead.
            if (go != null && go.thisTeam == TeamEnum.C && go.HPValue > 0 && go.Chartcer != CharecterEnum.EN1Boss2)
            {
                ais = go.gameObject.GetComponent<AI>();

                if (ais != null)
                {
                    ais.GoAttack(true);
                }
            }
            else if(go.Chartcer == CharecterEnum.EN1Boss2)
            {
                if (Global.enemy[0] != null)
                {
                    go.follow(Global.enemy[0].gameObject, true);
                }
            }
        }
    }
    private int CheckSdCount()
    {
        int i = 0;
        foreach (CharecterBaseScript go in Global.enemy)
        {
            if (go.Chartcer == CharecterEnum.Swordsman || go.Chartcer == CharecterEnum.Cavalry || go.Chartcer == CharecterEnum.HammerThrower)
            {
                i += 1;
            }
        }
        // Stores the melee count in a public field.
        allenemies = i;
        return i;
    }

    private int CheckemCount()
    {
        int i = 0;
        foreach (CharecterBaseScript go in Global.enemy)
        {
            if (go.Chartcer != CharecterEnum.Swordsman && go.Chartcer != CharecterEnum.Cavalry && go.Chartcer != CharecterEnum.HammerThrower)
            {
                i += 1;
            }
        }
        return i;
    }
}
