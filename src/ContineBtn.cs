/*
 * On click, tells maincontent to run Rate when flag is 1, and Back for any other value.
 */
using UnityEngine;

public class ContineBtn : MonoBehaviour
{
    public int flag;
    public GameObject maincontent;

    // Use this for initialization
    void Start()
    {

    }
    void OnClick()
    {
        if (flag == 1)
        {
            maincontent.SendMessage("Rate");
        }
        else
        {
            maincontent.SendMessage("Back");
        }
    }
}
