/*
 * Drives one boss character's targeting, attack choice and damage on top of a CharecterBaseScript
 * on the same object, reading and writing its target, status, facing and animation. En1BossFind
 * scans for enemies in range, marks the first one found and calls Attack. Attack picks between two
 * attack animations from a random roll weighted by attackflag. DoEn1BossAttack is the hit step:
 * kind 1 damages the single marked target through doAttack and counts hits, and every fourth such
 * hit forces the next roll to the second attack, whose area blast restores the weight. Twenty
 * seconds after Start, a GoAttack component is added to the boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EN1BossScript : MonoBehaviour
{
    CharecterBaseScript charctbase;

    public GameObject hiteff;
    public GameObject hiteff2;

    Camera cam;
    Collider[] anyenemy1;
    /// <summary>
    /// Weight saved just before attackflag is forced to -1; it is 0 until the first save, so kind-2
    /// hits before then leave attackflag alone.
    /// </summary>
    int oriattackflag;
    /// <summary>
    /// Kind-1 hits since the last forced switch; reset to 0 once it passes 3.
    /// </summary>
    int atk1Count;
    float tepattackval;
    /// <summary>
    /// Highest roll from 0 to 9 that still selects Attack1: at 8, rolls 0-8 (nine in ten) pick
    /// Attack1 and only 9 picks Attack2; at -1 every roll picks Attack2.
    /// </summary>
    int attackflag = 8;

    void Start()
    {
        // Needs a scene object named Camera1, and that camera's parent is what the area attack
        // shakes.
        cam = GameObject.Find("Camera1").GetComponent<Camera>();
        this.charctbase = this.GetComponent<CharecterBaseScript>();
        attackflag = 8;

        StartCoroutine("setp1");
    }

    IEnumerator setp1()
    {
        yield return new WaitForSeconds(20);
        GoAttack goatk = this.gameObject.AddComponent<GoAttack>();
        goatk.todo(true);
    }

    void En1BossFind()
    {
        if (charctbase.HPValue > 0)
        {
            charctbase.targetGameobject = null;
            // Radius and layer mask come from the base script, so only objects on FindLayer within
            // attackDistance count.
            anyenemy1 = Physics.OverlapSphere(this.transform.position, charctbase.attackDistance, charctbase.FindLayer);
            charctbase.attackObject = null;
            if (anyenemy1.Length > 0)
            {

                if (charctbase.targetGameobject == null)
                {
                    // The first collider returned becomes both the attack object and the
                    // remembered target.
                    charctbase.attackObject = anyenemy1[0].gameObject;
                    charctbase.targetGameobject = charctbase.attackObject;
                }
                else
                {
                    foreach (Collider tep in anyenemy1)
                    {
                        if (tep.gameObject.GetInstanceID() == charctbase.targetGameobject.GetInstanceID())
                        {
                            charctbase.attackObject = charctbase.targetGameobject;
                            break;
                        }
                    }
                    if (charctbase.attackObject == null)
                    {
                        charctbase.attackObject = anyenemy1[0].gameObject;
                    }
                }

            }
            // With nothing in range the boss drops to Idle instead of attacking.
            if (charctbase.attackObject != null)
            {
                Attack(charctbase.attackObject);
                charctbase.RotateTowards(charctbase.attackObject.transform.position);
            }
            else
            {
                charctbase.currentStatus = CharecterStatusEnum.Idle;
            }
        }
        else
        {
            charctbase.currentStatus = CharecterStatusEnum.Death;
        }
    }
    void Attack(GameObject OBJ)
    {
        charctbase.currentStatus = CharecterStatusEnum.Attack;
        // The int overload of Random.Range excludes its upper bound, so tep is 0 to 9.
        int tep = Random.Range(0, 10);
        Debug.Log(tep.ToString() + "add" + attackflag.ToString());
        if (tep <= attackflag)
        {
            // isRgiht picks the plain clip; otherwise the clip with the L suffix plays.
            if (charctbase.isRgiht == true)
            {
                charctbase.animation.CrossFade("Attack1");
            }
            else
            {
                charctbase.animation.CrossFade("Attack1L");
            }
        }
        else
        {
            if (charctbase.isRgiht == true)
            {
                charctbase.animation.CrossFade("Attack2");
            }
            else
            {
                charctbase.animation.CrossFade("Attack2L");
            }
        }
    }
    void DoEn1BossAttack(int atkFlag)
    {
        if (atkFlag == 1)
        {
            // Example: starting from 0, the fourth kind-1 hit makes the count 4, resets it and
            // saves the current weight, so the next Attack roll can only choose Attack2.
            atk1Count++;
            if (atk1Count > 3)
            {
                atk1Count = 0;
                oriattackflag = attackflag;
                attackflag = -1;

            }
            // Damage goes only to the single marked target; the effect spawned below is visual.
            doAttack(1);
            if (charctbase.isRgiht)
            {
                // The effect sits 8 units to the facing side and 2 below the boss.
                GameObject.Instantiate(hiteff, new Vector3(this.transform.position.x + 8, this.transform.position.y - 2, this.transform.position.z), Quaternion.identity);
            }
            else
            {
                GameObject.Instantiate(hiteff, new Vector3(this.transform.position.x - 8, this.transform.position.y - 2, this.transform.position.z), Quaternion.identity);
            }

        }
        else
        {
            // Restores the weight saved at the forced switch, so rolls return to mostly Attack1.
            if (oriattackflag > 0)
            {
                attackflag = oriattackflag;
            }
            if (charctbase.isRgiht)
            {
                GameObject.Instantiate(hiteff2, new Vector3(this.transform.position.x + 8, this.transform.position.y - 2, this.transform.position.z), Quaternion.Euler(new Vector3(90, 0, 0)));
                // The damage sphere is centred 7 units to the facing side, 1 short of the effect,
                // with a radius 2 larger than attackDistance.
                anyenemy1 = Physics.OverlapSphere(new Vector3(this.transform.position.x + 7, this.transform.position.y - 2, this.transform.position.z), charctbase.attackDistance + 2, charctbase.FindLayer);
            }
            else
            {
                GameObject.Instantiate(hiteff2, new Vector3(this.transform.position.x - 8, this.transform.position.y - 2, this.transform.position.z), Quaternion.Euler(new Vector3(90, 0, 0)));
                anyenemy1 = Physics.OverlapSphere(new Vector3(this.transform.position.x - 7, this.transform.position.y - 2, this.transform.position.z), charctbase.attackDistance + 2, charctbase.FindLayer);
            }
            // Shakes the camera's parent, so cam must have a parent transform.
            iTween.ShakePosition(cam.transform.parent.gameObject, new Vector3(1, 1, 1), 0.8f);
            if (anyenemy1.Length > 0)
            {
                CharecterBaseScript tattoobj;
                foreach (Collider t in anyenemy1)
                {
                    tattoobj = t.GetComponent<CharecterBaseScript>();
                    if (tattoobj != null && tattoobj.HPValue > 0)
                    {
                        // Each living character caught in the blast gets its own damage roll
                        // between attackValueL and attackValueH.
                        tepattackval = Random.Range(charctbase.attackValueL, charctbase.attackValueH);
                        tattoobj.behit(tepattackval, this.gameObject, Global.CFXM_Hit_A_Red, charctbase.resist);
                    }
                }
            }

        }
    }

    void doAttack(int flag)
    {
        if (charctbase.HPValue > 0)
        {
            if (charctbase.attackObject != null)
            {
                // Damage only applies when the target carries a CharecterBaseScript and is still
                // alive; otherwise the boss forgets it and idles.
                CharecterBaseScript tepcha = (CharecterBaseScript)charctbase.attackObject.GetComponent("CharecterBaseScript");
                if (tepcha != null)
                {
                    if (tepcha.HPValue > 0)
                    {
                        tepattackval = Random.Range(charctbase.attackValueL, charctbase.attackValueH);
                        if (flag == 2)
                        {
                            // Kind 2 deals 30% of the roll, e.g. 20 becomes 6.
                            tepattackval = tepattackval * 0.3f;
                        }
                        tepcha.behit(tepattackval, this.gameObject, Global.CFXM_Hit_A_Red, charctbase.resist);
                    }
                    else
                    {

                        charctbase.attackObject = null;
                        // The remembered target is cleared only when it sits on a different layer
                        // from the boss.
                        if (charctbase.targetGameobject != null && charctbase.targetGameobject.layer != this.gameObject.layer)
                        {
                            charctbase.targetGameobject = null;
                        }
                        charctbase.currentStatus = CharecterStatusEnum.Idle;
                    }
                }
                else
                {
                    charctbase.attackObject = null;
                    if (charctbase.targetGameobject != null && charctbase.targetGameobject.layer != this.gameObject.layer)
                    {
                        charctbase.targetGameobject = null;
                    }
                    charctbase.currentStatus = CharecterStatusEnum.Idle;
                }
            }
            else
            {
                if (charctbase.targetGameobject != null && charctbase.targetGameobject.layer != this.gameObject.layer)
                {
                    charctbase.targetGameobject = null;
                }
                charctbase.currentStatus = CharecterStatusEnum.Idle;

            }
        }
        else
        {
            charctbase.currentStatus = CharecterStatusEnum.Death;
        }
    }
}
