/*
 * Drives one unit button in the temple UI. Awake scales the name label for the language and sets
 * the cost, cooldown and lock per character. It also fills attack and HP from the hero's level
 * data. After show, a coroutine checks every 0.8 s whether the button is enabled, and tryZhangHuan
 * adds the character to the shared make queue when allowed.
 */
using UnityEngine;
using System.Collections;

public class TepUIItem : MonoBehaviour
{

    public CharecterEnum charcter;
    public UILocalize labelname;
    public UILabel lv;
    public UILabel needDaomilabel;
    public UILabel attack;
    public UILabel defense;
    public UIButton btn;
    public GameObject zhe;

    private int level;
    /// <summary>
    /// Cost shown on the label: 20, 35 or 50 by character, and 0 for any other character.
    /// </summary>
    private int needDaomi;

    /// <summary>
    /// Set in Awake to 5, 8 or 10 by character.
    /// </summary>
    public float lengqueTime = 0;
    public bool islengque = false;
    /// <summary>
    /// Disables the button whatever the queue size; Awake sets it for Cavalry and HammerThrower on
    /// level 1-1.
    /// </summary>
    public bool isdongjie = false;

    public TempleUI temUI;

    public AudioClip btnclickSound;

    public AudioClip btnerrSound;
    
    void Awake()
    {
        if(Global.language == Language.Chinese)
        {
            labelname.transform.localScale = new Vector3(25f, 25f, 1f);
        }
        else
        {
            labelname.transform.localScale = new Vector3(18f, 18f, 1f);            
        }



        isdongjie = false;
        islengque = true;

        if (charcter == CharecterEnum.Swordsman)
        {
            needDaomi = 20;
            labelname.key = charcter.ToString();
            labelname.Localize();
            needDaomilabel.text = needDaomi.ToString();
            lengqueTime = 5f;
        }
        else if (charcter == CharecterEnum.Cavalry)
        {
            needDaomi = 35;
            labelname.key = charcter.ToString();
            labelname.Localize();
            needDaomilabel.text = needDaomi.ToString();
            lengqueTime = 8f;
			
			if(Global.NowLevel == "1-1")
			{
				isdongjie=true;
			}
        }
        else if (charcter == CharecterEnum.HammerThrower)
        {
            needDaomi = 50;
            labelname.key = charcter.ToString();
            labelname.Localize();
            needDaomilabel.text = needDaomi.ToString();
            lengqueTime = 10f;
			if(Global.NowLevel == "1-1")
			{
				isdongjie=true;
			}
        }

        // Stats come from the hero's stored level. Attack shows as low-high, and the defense label
        // shows base HP.
        PlayerInfo data = GetCharcterData.GetData(charcter, Global.getHeroLevels(charcter));
        attack.text = data.attackValueL.ToString() + "-" + data.attackValueH.ToString();
        defense.text = data.HPValueBase.ToString();
    }

    public void show()
    {
        // Stopping first means repeated show calls do not leave several check loops running.
        StopCoroutine("Check");
        StartCoroutine("Check");
    }

    /// <summary>
    /// Each pass starts a fresh Check instead of looping, so the chain runs until StopCoroutine
    /// stops it.
    /// </summary>
    IEnumerator Check()
    {
        CheckCanget();
            yield return new WaitForSeconds(0.8f);
            StartCoroutine("Check");
    }

    bool CheckCanget()
    {
        // Updates the button as a side effect. With 10 queued entries one more is allowed, and at
        // 11 the button disables.
        if (temUI.makeQueue.Count < 11 && !isdongjie)
        {
            btn.isEnabled = true;
            return true;
        }
        else
        {
            btn.isEnabled = false;
            return false;
        }
    }

    public void tryZhangHuan()
    {
        // Checks again instead of trusting the button state, because the queue may have filled
        // since the last 0.8 s check.
        if (CheckCanget())
        {
            temUI.makeQueue.Add(charcter);
            temUI.list.refreash();
            NGUITools.PlaySound(btnclickSound);
        }
        else
        {
            NGUITools.PlaySound(btnerrSound);
        }
    }
}
