/*
 * Awake raises a static continue flag. Start spawns a Loading copy and a scene prefab, stretches
 * the overlay texture to fill the screen, and moves the object to a fixed point over 16 seconds.
 */
using UnityEngine;

public class ContineCam : MonoBehaviour
{
    public static bool iscontine = false;
    public GameObject changjing;
    public GUITexture ze;
    public Loading loading;
    void Awake()
    {
        iscontine = true;
    }
    // Use this for initialization
    void Start()
    {
        // Swaps the prefab reference for the spawned instance, so Back calls the live copy.
        loading = (Instantiate(loading.gameObject) as GameObject).GetComponent<Loading>();
        Instantiate(changjing);
        ze.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        iTween.MoveTo(this.gameObject, new Vector3(214.9827f, 20.03238f, 5.149220f), 16);
        if (Global.MusicEff)
        {
            audio.Play();
        }
    }

    public void Back()
    {
        // Clears the flag before the scene switch.
        iscontine = false;
        loading.loadSense(Senses.upgrade);
    }

    public void Rate()
    {
        Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=793534745");
    }
}
