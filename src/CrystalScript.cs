/*
 * Holds a character reference and private lookup fields; Start does no work.
 */
using UnityEngine;

public class CrystalScript : MonoBehaviour
{
    public CharecterBaseScript charcter;
    private Collider[] anyenemy1;
    private Vector3 tepfind;
    private float StandHigh = 0;
    // Use this for initialization
    void Start()
    {
    }
}
