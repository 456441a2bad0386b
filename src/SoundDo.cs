/*
 * Plays the attached AudioSource, if there is one, whenever the object is enabled while
 * Global.SoundEff is on.
 */
using UnityEngine;

public class SoundDo : MonoBehaviour
{
    void OnEnable()
    {
        if (Global.SoundEff)
        {
            if (audio != null)
            {
                audio.Play();
            }
            
        }
       
    }
}
