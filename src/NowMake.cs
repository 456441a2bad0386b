/*
 * An empty component with no members; TempleUI only holds a field of this type.
 */
using UnityEngine;

public class NowMake : MonoBehaviour
{
   

}
