using UnityEngine;

public class noads : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Hides this banner object when banners are turned off.
        if (!Global.isShowBan)
        {
            this.gameObject.SetActive(false);
        }
    }
}
