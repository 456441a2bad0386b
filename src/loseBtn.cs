/*
 * Forwards an NGUI click on this button to the assigned Lose's close method.
 */
using UnityEngine;

public class loseBtn : MonoBehaviour
{

    public Lose l;

    void OnClick()
    {
        l.close();
    }
}
