/*
 * Writes one hero's localized name, level, experience, HP, attack, defense and critical into NGUI
 * labels and the experience slider.
 */
using UnityEngine;

public class HeroTextContent : MonoBehaviour {
    public UILocalize name;
    public UILabel lv;
    public UISlider expsider;
    public UILabel exp;
    public UILabel hp;
    public UILabel atk;
    public UILabel def;
    public UILabel cri;
    

    // Use this for initialization
    void Start() {

    }

    public void show(string n, int l, int ex1, int exfull, int h, string at, string de, float cr)
    {
        name.key = n;
        name.Localize();
        lv.text =l.ToString();
        // Bar fill is experience over the level's requirement, e.g. 30 of 120 gives 0.25; a
        // requirement of 0 gives infinity or NaN from float division.
        expsider.sliderValue = ((float)ex1 / (float)exfull);
        exp.text = ex1.ToString() + "/" + exfull.ToString();
        hp.text = h.ToString();
        atk.text = at;
        def.text = de;
        // Critical arrives as a fraction and is multiplied by 100, e.g. 0.25 shows as "25%".
        cri.text =(cr*100) .ToString()+"%";
    }
}
