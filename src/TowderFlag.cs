/*
 * A trigger volume makes the five listed character kinds stay put on a raised post. On entry it
 * lengthens their attack range, zeroes their detection distance, raises them, and zeroes their AI
 * ranges. On exit it restores each value from its matching base field.
 */
using UnityEngine;

public class TowderFlag : MonoBehaviour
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
            if (tepbase.Chartcer == CharecterEnum.EN3 || tepbase.Chartcer == CharecterEnum.HammerThrower
                || tepbase.Chartcer == CharecterEnum.Jessie || tepbase.Chartcer == CharecterEnum.Aaron
                || tepbase.Chartcer == CharecterEnum.EN1Boss2)
            {
                // The range is derived from the base value, not the current one, so repeated
                // entries don't compound; a base of 10 gives 16.
                tepbase.attackDistance = tepbase.baseAttackDistance * 1.6f;
                tepbase.detectionDistance = 0;
                tepbase.StandHigh = standHigh;
                // AI is optional; a character without it gets only the stat changes.
                AI tepai = obj.gameObject.GetComponent<AI>();
                if (tepai != null)
                {
                    tepai.yidongfanwei = 0;
                    tepai.zhengchafanwei = 0;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        CharecterBaseScript tepbase = other.gameObject.GetComponent<CharecterBaseScript>();
        if (tepbase != null)
        {
            // Exit uses the same kind check as entry, so only characters that were changed are
            // restored.
            if (tepbase.Chartcer == CharecterEnum.EN3 || tepbase.Chartcer == CharecterEnum.HammerThrower
                || tepbase.Chartcer == CharecterEnum.Jessie || tepbase.Chartcer == CharecterEnum.Aaron
                || tepbase.Chartcer == CharecterEnum.EN1Boss2)
            {
                tepbase.attackDistance = tepbase.baseAttackDistance;
                tepbase.detectionDistance = tepbase.basedetectionDistance;
                tepbase.StandHigh = 0;
                AI tepai = other.gameObject.GetComponent<AI>();
                if (tepai != null)
                {
                    tepai.yidongfanwei = tepai.baseyidongfanwei;
                    tepai.zhengchafanwei = tepai.basezhengchafanwei;
                }
            }
        }
    }

}
