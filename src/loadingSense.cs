/*
 * Collects garbage, then loads the scene named after Global.TurnSense for those three values, or
 * the current level by name otherwise.
 */
using UnityEngine;

public class loadingSense : MonoBehaviour
{
    public UILocalize loadingtext;
    // Use this for initialization
    void Start()
    {
        System.GC.Collect();
        if (Global.TurnSense == Senses.devloper || Global.TurnSense == Senses.upgrade || Global.TurnSense == Senses.continu)
        {
            Application.LoadLevel(Global.TurnSense.ToString());
        }
        else
        {
            Application.LoadLevel(Global.NowLevel);
        }
        if (loadingtext != null)
        {
            // Integer Random.Range excludes its upper bound, so the key ends in 1 through 12.
            loadingtext.key = "loading" + UnityEngine.Random.Range(1, 13);
            loadingtext.Localize();
        }
    }
}
