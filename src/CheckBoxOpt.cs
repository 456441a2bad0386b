/*
 * Handles a checkbox toggle. With type 0 it fades the background music AudioSource on
 * Bgsound(Clone) in or out and records Global.MusicEff. With type 1 it records Global.SoundEff.
 * Either flag is then saved through ES2 under Global.JiaMisettings.
 */
using UnityEngine;

public class CheckBoxOpt : MonoBehaviour
{
    public int type = 0;
    AudioSource bgsource;
 

    void Start()
    {
        // Bgsound(Clone) must already exist when this starts; indexSense instantiates it when it
        // is missing.
        bgsource = GameObject.Find("Bgsound(Clone)").GetComponent<AudioSource>();
    }

    void OnActivate(bool t)
    {
        if (type == 0)
        {
            if (t)
            {
                Debug.Log(t);
                if (!Global.MusicEff)
                {
                    bgsource.Play();
                    iTween.AudioTo(bgsource.gameObject, 1, 1, 1);
                    Global.MusicEff = true;

					bgsource.Play ();
					iTween.AudioTo(bgsource.gameObject, 1, 1, 1);
					
                }

            }
            else
            {
                if (Global.MusicEff)
                {
                    Global.MusicEff = false;
                    // Fades the volume to 0 over one second without stopping the source, so
                    // turning music back on fades the same source up again.
                    iTween.AudioTo(bgsource.gameObject, 0, 1, 1);
                }
               
            }
            ES2.Save(Global.MusicEff, "Global.MusicEff", Global.JiaMisettings);
        }
        else if (type == 1)
        {
           
            if (t)
            { 
                Global.SoundEff = true;
            }
            else
            {
                Global.SoundEff = false;
            }
            ES2.Save(Global.SoundEff, "Global.SoundEff", Global.JiaMisettings);
        }
    }
}
