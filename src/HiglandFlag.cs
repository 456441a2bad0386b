/*
 * A trigger volume sets a character's StandHigh to standHigh on entry and back to 0 on exit.
 */
using UnityEngine;

public class HiglandFlag : MonoBehaviour
{
    public float standHigh = 11;
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider obj)
    {
        CharecterBaseScript tepbase = obj.gameObject.GetComponent<CharecterBaseScript>();
        if (tepbase != null)
        {
            // On level 3-5 every character that enters gets the height; on other levels only the
            // five listed kinds do.
            if(Global.NowLevel=="3-5")
            {
                tepbase.StandHigh = standHigh;
            }
            else if (tepbase.Chartcer == CharecterEnum.EN3 || tepbase.Chartcer == CharecterEnum.HammerThrower
                   || tepbase.Chartcer == CharecterEnum.Jessie || tepbase.Chartcer == CharecterEnum.Aaron
                   || tepbase.Chartcer == CharecterEnum.EN1Boss2)
            {
                tepbase.StandHigh = standHigh;
            }
        }
    }

    /// <summary>
    /// Exit resets every character to 0, including those whose height was left unchanged on entry.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        CharecterBaseScript tepbase = other.gameObject.GetComponent<CharecterBaseScript>();
        if (tepbase != null)
        {
            tepbase.StandHigh = 0;
        }
    }

}
