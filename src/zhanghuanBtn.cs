using UnityEngine;

public class zhanghuanBtn : MonoBehaviour
{
    public TepUIItem mainUI;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Called by name through SendMessage from TempleUI's tap handling.
    /// </summary>
    void ZH()
    {
        mainUI.tryZhangHuan();
    }
}
