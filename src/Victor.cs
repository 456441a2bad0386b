/*
 * Drives the victory panel shown when a level is won. It first records the three heroes'
 * experience and the coin reward in Global state and saves them with ES2 at once. It then replays
 * the same gains as timed animations. init computes and persists everything and starts showGot,
 * which staggers one experience coroutine per hero, then the coin counter, the reward-item reveal
 * and finally the close button. The experience coroutines work on copies of level and experience
 * held in fields, not on Global.HeroInfo, so the display and the saved data advance separately.
 * close picks the next scene and shrinks the panel away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using P31RestKit;

public class Victor : MonoBehaviour
{
    public GameObject MainContent;
    public UISlider AveryExpBar;
    public UISlider JessieExpBar;
    public UISlider AaronExpBar;

    public UILabel AveryLvlabel;
    public UILabel JessieLvlabel;
    public UILabel AaronLvlabel;

    public UILabel AveryExpPret;
    public UILabel JessieExpPret;
    public UILabel AaronExpPret;

    public UILabel AveryAddExpLabel;
    public UILabel JessieAddExpLabel;
    public UILabel AaronAddExpLabel;

    public GameObject MoneyContent;
    public UILabel Moneylabel;

    public AudioClip increasExpSound;
    /// <summary>
    /// Maps each awarded item number to the sprite name built from its Item_cloth row; init fills
    /// it and showGot reads it.
    /// </summary>
    private Dictionary<int, string> items = new Dictionary<int, string>();
    public GameObject levelUpEff;
    public AudioClip conisSound;
    public AudioSource coninsSource;
    public GameObject boom;
    public AudioClip appearSound;


    /// <summary>
    /// Hidden in Start and shown only after showGot has finished revealing everything.
    /// </summary>
    public GameObject closeBtn;

    public Loading loading;
    // Use this for initialization
    void Awake()
    {
        // Marks the level as over and looks up the scene object named "Loading", which close needs
        // to switch scenes.
        Global.islevelOver = true;
        loading = GameObject.Find("Loading").GetComponent<Loading>();
    }
    private void Start()
    {
        // Hide the +exp labels instantly with a zero-duration alpha tween to 0; AddExplabelShow
        // fades each one in later.
        TweenAlpha.Begin(AveryAddExpLabel.gameObject, 0f, 0f);
        TweenAlpha.Begin(JessieAddExpLabel.gameObject, 0f, 0f);
        TweenAlpha.Begin(AaronAddExpLabel.gameObject, 0f, 0f);

        // Phones get a 1.3x larger panel; the scale-in below then grows from 1% to this size over
        // 0.6 s.
        if (!Global.isPad)
        {
            MainContent.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        }

        iTween.ScaleFrom(MainContent.gameObject, iTween.Hash("x", 0.01, "y", 0.01, "time", 0.6, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", gameObject));
        closeBtn.SetActive(false);
        // Plays this object's own AudioSource only when sound effects are enabled.
        if (Global.SoundEff)
        {
            audio.Play();
        }
        // Reports a "win" analytics event tagged with the loaded scene name.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Level", Application.loadedLevelName);
        MobclickAgent.onEvent("win", dict);
    }

    void Behitdone()
    {
    }

    /// <summary>
    /// Display-side copies of each hero's level and experience. init loads them and the showAdd
    /// coroutines advance them as the bars animate; they never feed back into Global.HeroInfo.
    /// </summary>
    int AveryLv = 0;
    int AveryExp = 0;

    int JessieLv = 0;
    int JessieExp = 0;

    int AaronLv = 0;
    int AaronExp = 0;

    int AveryAdd = 0;
    int JessieAdd = 0;
    int AaronAdd = 0;
    /// <summary>
    /// Pitch for the experience sound. init resets it to 1 and each hero raises it by 0.013, so the
    /// three sounds play at 1, 1.013 and 1.026.
    /// </summary>
    float SdPitch = 0f;
    int money = 0;
    /// <summary>
    /// Holds the caller's list itself, not a copy, so every trim and removal in init also changes
    /// the list the caller passed.
    /// </summary>
    private List<int> itemsNo;
    /// <summary>
    /// Takes the experience each hero gains, the coins won and optional reward item numbers. It
    /// saves everything, fills the labels with the state from before the reward and starts the
    /// animated reveal.
    /// </summary>
    public void init(int AveryAddExp, int JessieAddExp, int AaronAddExp,int Addmoney, List<int> itemsNo1=null)
    {

        itemsNo = itemsNo1;

        // Keep at most five items by dropping from the front, so a list of 7 keeps its last 5; the
        // reveal has only five slots.
        if (itemsNo != null && itemsNo.Count > 5)
        {
            int tt2 = itemsNo.Count - 5;
            for (int i = 0; i < tt2; i++)
            {
                itemsNo.RemoveAt(0);
            }
        }

        money = Addmoney;
        SdPitch = 1f;
        AveryAdd = AveryAddExp;
        JessieAdd = JessieAddExp;
        AaronAdd = AaronAddExp;
        // Global.HeroInfo entries are comma-separated, with the level at index 0 and experience at
        // index 2. The bar shows experience as a fraction of the level's ExpBase: 40 of 200 gives
        // 0.2 and "20.00%".
        string[] heroInfo = Global.HeroInfo[CharecterEnum.Avery.ToString()].Split(',');
        AveryLv = int.Parse(heroInfo[0]);
        AveryExp = int.Parse(heroInfo[2]);
        PlayerInfo tep = GetCharcterData.GetData(CharecterEnum.Avery, AveryLv);

        int Aveprebase = tep.ExpBase;

        AveryLvlabel.text = AveryLv.ToString();


        AveryExpBar.sliderValue = (float)AveryExp / (float)Aveprebase;
        AveryExpPret.text = (((float)AveryExp / (float)Aveprebase) * 100).ToString("0.00") + "%";



        heroInfo = Global.HeroInfo[CharecterEnum.Jessie.ToString()].Split(',');
        JessieLv = int.Parse(heroInfo[0]);
        JessieExp = int.Parse(heroInfo[2]);
        tep = GetCharcterData.GetData(CharecterEnum.Jessie, JessieLv);
        int Jesprebase = tep.ExpBase;
        JessieLvlabel.text = JessieLv.ToString();
        JessieExpBar.sliderValue = (float)JessieExp / (float)Jesprebase;
        JessieExpPret.text = (((float)JessieExp / (float)Jesprebase) * 100).ToString("0.00") + "%";

        heroInfo = Global.HeroInfo[CharecterEnum.Aaron.ToString()].Split(',');
        AaronLv = int.Parse(heroInfo[0]);
        AaronExp = int.Parse(heroInfo[2]);
        tep = GetCharcterData.GetData(CharecterEnum.Aaron, AaronLv);
        int aaronprebase = tep.ExpBase;
        AaronLvlabel.text = AaronLv.ToString();
        AaronExpBar.sliderValue = (float)AaronExp / (float)aaronprebase;
        AaronExpPret.text = (((float)AaronExp / (float)aaronprebase) * 100).ToString("0.00") + "%";

        Moneylabel.text = "0";


        // addExp writes the post-reward level and experience to Global.HeroInfo now, before any
        // animation; the coroutines replay the same gain from the values read above.
        addExp(AveryAddExp, AveryLv, CharecterEnum.Avery);
        addExp(JessieAddExp, JessieLv, CharecterEnum.Jessie);
        addExp(AaronAddExp, AaronLv, CharecterEnum.Aaron);
        // The coins are credited and saved immediately; the counter animation in showMoneyAdd is
        // display only.
        Global.Coins += Addmoney;
        ES2.Save((object)Global.Coins, "Global.Coins", Global.JiaMisettings);


        Debug.Log(Global.HeroInfo[CharecterEnum.Avery.ToString()]);
        Debug.Log(Global.HeroInfo[CharecterEnum.Jessie.ToString()]);
        Debug.Log(Global.HeroInfo[CharecterEnum.Aaron.ToString()]);
        if (itemsNo!=null)
        {
            int count=0;
            int start = 0;


            // ItemsUnLock 1, 2 or 3 opens the first 15, 30 or 45 inventory slots. Any other value
            // leaves count at 0, so no slot is free and every item is trimmed away below.
            if (Global.ItemsUnLock == 1)
            {
                count = 15;
            }
            else if (Global.ItemsUnLock == 2)
            {
                count = 30;
            }
            else if (Global.ItemsUnLock == 3)
            {
                count = 45;
            }

            // k counts the free slots, those holding an empty string, among the unlocked ones.
            int k = 0;
            for (int i = start; i < count; i++)
            {
                if (Global.Items[i] == string.Empty)
                {
                    k++;
                }
            }

            // If fewer slots are free than items won, drop items from the front until they fit: 4
            // items and 2 free slots keep the last 2.
            if (k < itemsNo.Count)
            {
                int tt = itemsNo.Count - k;
                for (int i = 0; i < tt; i++)
                {
                    itemsNo.RemoveAt(0);
                }
            }

            items = new Dictionary<int, string>();





            List < int> wrongnum =new List<int>();


            foreach (var i in itemsNo)
            {



                int INO = i;
                // Look up the item's row by INo; its sprite name is thisitem followed by
                // itemColor. Numbers with no row are collected and removed after the loop, because
                // the list cannot change while it is being enumerated.
                List<Item_cloth> result1 = new List<Item_cloth>(Global.DBM.Table<Item_cloth>().Where(ii => (ii.INo == INO)));

                if (result1.Count > 0)
                {
                    items[i] = result1[0].thisitem.ToString()+result1[0].itemColor;
                }
                else
                {
                    wrongnum.Add(i);
                }

                
            }




            foreach(var i in wrongnum)
            {
                itemsNo.Remove(i);
            }

            // Fill the free slots in order with "number,0" entries, one item each, until the items
            // run out.
            int j = 0;
            for (int i = start; i < count; i++)
            {
                if (Global.Items[i] == string.Empty && j < itemsNo.Count)
                {
                    Global.Items[i] = itemsNo[j].ToString() + ",0";
                    j++;
                }
            }
            ES2.Save<int, string>(Global.Items, "Global.Items", Global.JiaMisettings);
            
        }

        StartCoroutine("showGot");
    }
    /// <summary>
    /// Runs the reveal in order. Each hero's bar starts 0.8 s after the previous one, with its +exp
    /// label and sound. The coin counter starts 1 s after the last hero, the items 1 s later, and
    /// the close button appears 1 s after the last item.
    /// </summary>
    IEnumerator showGot()
    {
        yield return new WaitForSeconds(0.8f);
        StartCoroutine("showAddAveryExp");
        StartCoroutine(AddExplabelShow(AveryAddExpLabel.gameObject));
        AveryAddExpLabel.text = "+" + AveryAdd.ToString();
        NGUITools.PlaySound(increasExpSound, 1f, SdPitch);
        SdPitch += 0.013f;
        yield return new WaitForSeconds(0.8f);
        StartCoroutine("showAddJessieExp");
        StartCoroutine(AddExplabelShow(JessieAddExpLabel.gameObject));
        JessieAddExpLabel.text = "+" + JessieAdd.ToString();
        NGUITools.PlaySound(increasExpSound, 1f, SdPitch);
        SdPitch += 0.013f;
        yield return new WaitForSeconds(0.8f);
        StartCoroutine("showAddAaronExp");
        StartCoroutine(AddExplabelShow(AaronAddExpLabel.gameObject));
        AaronAddExpLabel.text = "+" + AaronAdd.ToString();
        NGUITools.PlaySound(increasExpSound, 1f, SdPitch);
        SdPitch += 0.013f;
        yield return new WaitForSeconds(1f);


        showMoneyAdd();
        yield return new WaitForSeconds(1f);

        // Items appear in fixed horizontal layouts for one to five items. The middle one shows
        // first and the others alternate outward 0.2 s apart; for five the order is item3, item2,
        // item4, item1, item5. Each sprite comes from items, keyed by the item number.
        if(itemsNo!=null && itemsNo.Count == 1)
        {
            item1.transform.localPosition = new Vector3(102.7072f, 0f, 0f);
            item1.SetActive(true);
            item1Icol.spriteName = items[itemsNo[0]];
            NGUITools.PlaySound(appearSound);
        }
        else if (itemsNo!=null && itemsNo.Count == 2)
        {

            item1.transform.localPosition = new Vector3(56.81664f, 0f, 0f);
            item1.SetActive(true);
            item1Icol.spriteName = items[itemsNo[0]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item2.transform.localPosition = new Vector3(148.5977f, 0f, 0f);
            item2.SetActive(true);
            item2Icol.spriteName = items[itemsNo[1]];
            NGUITools.PlaySound(appearSound);
        }
        else if (itemsNo!=null && itemsNo.Count == 3)
        {

            item2.transform.localPosition = new Vector3(108.5983f, 0f, 0f);
            item2.SetActive(true);
            item2Icol.spriteName = items[itemsNo[1]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item1.transform.localPosition = new Vector3(16.81716f, 0f, 0f);
            item1.SetActive(true);
            item1Icol.spriteName = items[itemsNo[0]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item3.transform.localPosition = new Vector3(200.3791f, 0f, 0f);
            item3.SetActive(true);
            item3Icol.spriteName = items[itemsNo[2]];
            NGUITools.PlaySound(appearSound);
        }
        else if (itemsNo!=null && itemsNo.Count == 4)
        {

            item2.transform.localPosition = new Vector3(59.50787f, 0f, 0f);
            item2.SetActive(true);
            item2Icol.spriteName = items[itemsNo[1]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item3.transform.localPosition = new Vector3(151.2887f, 0f, 0f);
            item3.SetActive(true);
            item3Icol.spriteName = items[itemsNo[2]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item1.transform.localPosition = new Vector3(-32.27338f, 0f, 0f);
            item1.SetActive(true);
            item1Icol.spriteName = items[itemsNo[0]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item4.transform.localPosition = new Vector3( 244.015f, 0f, 0f);
            item4.SetActive(true);
            item4Icol.spriteName = items[itemsNo[3]];
            NGUITools.PlaySound(appearSound);
        }else if (itemsNo!=null && itemsNo.Count == 5)
        {
            item3.transform.localPosition = new Vector3(106.7436f, 0f, 0f);
            item3.SetActive(true);
            item3Icol.spriteName = items[itemsNo[2]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item2.transform.localPosition = new Vector3(14.96274f, 0f, 0f);
            item2.SetActive(true);
            item2Icol.spriteName = items[itemsNo[1]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item4.transform.localPosition = new Vector3(199.4699f, 0f, 0f);
            item4.SetActive(true);
            item4Icol.spriteName = items[itemsNo[3]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item1.transform.localPosition = new Vector3(-76.81859f, 0f, 0f);
            item1.SetActive(true);
            item1Icol.spriteName = items[itemsNo[0]];
            NGUITools.PlaySound(appearSound);
            yield return new WaitForSeconds(0.2f);
            item5.transform.localPosition = new Vector3(294.9236f, 0f, 0f);
            item5.SetActive(true);
            item5Icol.spriteName = items[itemsNo[4]];
            NGUITools.PlaySound(appearSound);
        }

        yield return new WaitForSeconds(1f);
        closeBtn.SetActive(true);
    }


    void showMoneyAdd()
    {
        // Counts the label from 0 to money over one second. iTween calls HPBarmoneyTween with each
        // value in between, and calls step2 at the end, which stops the coin sound started here.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", money, "time", 1f, "onUpdate", "HPBarmoneyTween", "EaseType", "easeInOutQuad", "onComplete", "step2"));
        coninsSource.Play();
    }
    void HPBarmoneyTween(int val)
    {
        Moneylabel.text = val.ToString();
    }
    void step2()
    {
        coninsSource.Stop();
    }
    /// <summary>
    /// Animates one level's worth of Aaron's gain. If the gain doesn't finish the level, the bar
    /// tweens to the new fraction and stops. Otherwise the bar fills to 1 and resets to 0, ExpBase
    /// is subtracted from AaronExp (which can go negative) and the level rises. The coroutine then
    /// restarts itself to show the rest. Example: exp 80, gain 50, ExpBase 100. The bar fills,
    /// AaronExp becomes -20 and the level goes up by one. The rerun shows -20+50 = 30 of the next
    /// level's base.
    /// </summary>
    IEnumerator showAddAaronExp()
    {
        int AaronnowExp = AaronExp;
        PlayerInfo tepplayerInfo = GetCharcterData.GetData(CharecterEnum.Aaron, AaronLv);
        int ExpBase = tepplayerInfo.ExpBase;
        if ((AaronnowExp + AaronAdd) < ExpBase)
        {
            float nowpret = AaronExpBar.sliderValue;
            float topret = (float)(AaronnowExp + AaronAdd) / (float)ExpBase;
            iTween.ValueTo(gameObject, iTween.Hash("from", nowpret, "to", topret, "time", 1f, "onUpdate", "HPBarAaronTween", "EaseType", "easeInOutQuad"));
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", AaronExpBar.sliderValue, "to", 1, "time", 1f, "onUpdate", "HPBarAaronTween", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(1f);
            AaronExpBar.sliderValue = 0f;
            AaronExp -= ExpBase;
            AaronLv += 1;
            AaronLvlabel.text = AaronLv.ToString();

            // Restarted before the effect and label punch below, so the next level's bar tween
            // runs alongside them.
            StartCoroutine("showAddAaronExp");
            // The level-up effect is skipped on low-CPU devices; otherwise it is parented to this
            // panel at a local position chosen for the phone or pad layout.
            if (!Global.isLowCpuDevice)
            {
                GameObject tep = (GameObject)Instantiate(levelUpEff, new Vector3(0.4992835f, 0.05592789f, 887.5439f), Quaternion.identity);
                tep.transform.parent = transform;
                if (!Global.isPad)
                {
                    tep.transform.localPosition = new Vector3(231.5816f, 20.13404f, -164.1797f);
                }
                else
                {
                    tep.transform.localPosition = new Vector3(185.0097f, 20.13404f, -164.1797f);
                }
                
                tep.transform.localScale = new Vector3(1f, 1f, 1f);
            }


            // Punch the level label up to scale 50 and back to 20 over 0.8 s.
            iTween.ScaleTo(AaronLvlabel.gameObject, new Vector3(50f, 50f, 50f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(AaronLvlabel.gameObject, new Vector3(20f, 20f, 20f), 0.3f);
        }


    }
    /// <summary>
    /// iTween onUpdate target that keeps the percent text and the bar in step with the tweened
    /// fraction.
    /// </summary>
    void HPBarAaronTween(float val)
    {
        AaronExpPret.text = (val * 100).ToString("0.00") + "%";
        AaronExpBar.sliderValue = val;
    }

    /// <summary>
    /// Same level-by-level loop as showAddAaronExp, driven by JessieExp and JessieLv.
    /// </summary>
    IEnumerator showAddJessieExp()
    {
        int JessienowExp = JessieExp;

        PlayerInfo tepplayerInfo = GetCharcterData.GetData(CharecterEnum.Jessie, JessieLv);
        int ExpBase = tepplayerInfo.ExpBase;
        if ((JessienowExp + JessieAdd) < ExpBase)
        {
            float nowpret = JessieExpBar.sliderValue;
            float topret = (float)(JessienowExp + JessieAdd) / (float)ExpBase;
            iTween.ValueTo(gameObject, iTween.Hash("from", nowpret, "to", topret, "time", 1f, "onUpdate", "HPBarJessieTween", "EaseType", "easeInOutQuad"));
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", JessieExpBar.sliderValue, "to", 1, "time", 1f, "onUpdate", "HPBarJessieTween", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(1f);
            JessieExpBar.sliderValue = 0f;
            JessieExp -= ExpBase;
            JessieLv += 1;
            JessieLvlabel.text = JessieLv.ToString();

            StartCoroutine("showAddJessieExp");
            if (!Global.isLowCpuDevice)
            {
                GameObject tep = (GameObject)Instantiate(levelUpEff, new Vector3(1.688536f, 20.13404f, -164.1797f), Quaternion.identity);
                tep.transform.parent = transform;
                if (!Global.isPad)
                {
                    tep.transform.localPosition = new Vector3(1.688536f, 20.13404f, -164.1797f);
                }
                else
                {
                    tep.transform.localPosition = new Vector3(1.688536f, 20.13404f, -164.1797f);
                }

                tep.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            iTween.ScaleTo(JessieLvlabel.gameObject, new Vector3(50f, 50f, 50f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(JessieLvlabel.gameObject, new Vector3(20f, 20f, 20f), 0.3f);
        }


    }
    void HPBarJessieTween(float val)
    {
        JessieExpPret.text = (val * 100).ToString("0.00") + "%";
        JessieExpBar.sliderValue = val;
    }

    /// <summary>
    /// Fades the +exp label in over 1 s while it drifts 0.4 world units up over 2 s, then starts a
    /// 1 s fade-out after the first second.
    /// </summary>
    IEnumerator AddExplabelShow(GameObject lb)
    {
        TweenAlpha.Begin(lb, 1f, 1f);
        iTween.MoveTo(lb, iTween.Hash("y", lb.transform.position.y + 0.4f, "time", 2f, "EaseType", "easeInOutQuad"));

        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(lb, 1f, 0f);
    }

    /// <summary>
    /// Same level-by-level loop as showAddAaronExp, driven by AveryExp and AveryLv.
    /// </summary>
    IEnumerator showAddAveryExp()
    {
        int averynowExp = AveryExp;
        PlayerInfo tepplayerInfo = GetCharcterData.GetData(CharecterEnum.Avery, AveryLv);
        int ExpBase = tepplayerInfo.ExpBase;
        if ((averynowExp + AveryAdd) < ExpBase)
        {
            float nowpret = AveryExpBar.sliderValue;
            float topret = (float)(averynowExp + AveryAdd) / (float)ExpBase;
            iTween.ValueTo(gameObject, iTween.Hash("from", nowpret, "to", topret, "time", 1f, "onUpdate", "HPBarAveryTween", "EaseType", "easeInOutQuad"));
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", AveryExpBar.sliderValue, "to", 1, "time", 1f, "onUpdate", "HPBarAveryTween", "EaseType", "easeInOutQuad"));
            yield return new WaitForSeconds(1f);
            AveryExpBar.sliderValue = 0f;
            AveryExp -= ExpBase;
            AveryLv += 1;
            AveryLvlabel.text = AveryLv.ToString();

            StartCoroutine("showAddAveryExp");
            if (!Global.isLowCpuDevice)
            {
                GameObject tep = (GameObject)Instantiate(levelUpEff, new Vector3(-173.0594f, 20.13404f, -164.1797f), Quaternion.identity);
                tep.transform.parent = transform;
                if (!Global.isPad)
                {
                    tep.transform.localPosition = new Vector3(-226.1474f, 20.13404f, -164.1797f);
                }
                else
                {
                    tep.transform.localPosition = new Vector3(-182.0266f, 20.13404f, -164.1797f);
                }

                tep.transform.localScale = new Vector3(1f, 1f, 1f);
            }


            iTween.ScaleTo(AveryLvlabel.gameObject, new Vector3(50f, 50f, 50f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(AveryLvlabel.gameObject, new Vector3(20f, 20f, 20f), 0.3f);
        }


    }
    void HPBarAveryTween(float val)
    {
        AveryExpPret.text = (val * 100).ToString("0.00") + "%";
        AveryExpBar.sliderValue = val;
    }

    /// <summary>
    /// Saves a hero's gain one level per call. If the total stays below the level's ExpBase, it
    /// stores "level,0,exp". Otherwise it stores the next level with 0 exp and recurses with the
    /// overflow against the new level's base. Example: level 3 has base 100, stored 80, gain 50. It
    /// saves "4,0,0" and calls addExp(30, 4); if level 4's base is 150, it saves "4,0,30". A gain
    /// that spans several levels recurses and saves once per level.
    /// </summary>
    public void addExp(int expN, int tLv, CharecterEnum cht)
    {
        int now = 0;
        PlayerInfo tep = GetCharcterData.GetData(cht, tLv);
        int leve = tep.ExpBase;
        string[] heroInfo = Global.HeroInfo[cht.ToString()].Split(',');
        now = int.Parse(heroInfo[2]);
        if ((now + expN) < leve)
        {
            now += expN;
			Global.HeroInfo[cht.ToString()] = tLv.ToString() + ",0," + now.ToString();
            ES2.Save<string, string>(Global.HeroInfo, "Global.HeroInfo", Global.JiaMisettings);
        }
        else
        {
            tLv++;
            now += expN;

            Global.HeroInfo[cht.ToString()] = tLv.ToString() + ",0,0";
            ES2.Save<string, string>(Global.HeroInfo, "Global.HeroInfo", Global.JiaMisettings);
            addExp(now - leve, tLv, cht);
        }
    }


    /// <summary>
    /// Chooses the next scene: after "3-8" with LevelUnlock at 5 it loads the continue scene,
    /// otherwise the upgrade scene. It then shrinks the panel over 0.3 s, after which Closedone
    /// runs.
    /// </summary>
    public void close()
    {
        if(Global.NowLevel=="3-8" && Global.LevelUnlock == 5)
        {
            loading.loadSense(Senses.continu);
        }else
        {
            loading.loadSense(Senses.upgrade);
        }

        iTween.ScaleTo(MainContent.gameObject, iTween.Hash("x", 0.01, "y", 0.01, "time", 0.3, "EaseType", "easeInOutExpo", "onComplete", "Closedone", "onCompleteTarget", gameObject));
    }
    /// <summary>
    /// Once the panel has shrunk, moves it to a fixed far-off position instead of destroying it.
    /// </summary>
    void Closedone()
    {
        transform.position = new Vector3(11111f, 22222f, 33333f);
    }

    /// <summary>
    /// Up to five reward slots, each a GameObject with its icon sprite; showGot positions and
    /// activates them.
    /// </summary>
    public GameObject item1;
    public UISprite item1Icol;
    public GameObject item2;
    public UISprite item2Icol;
    public GameObject item3;
    public UISprite item3Icol;
    public GameObject item4;
    public UISprite item4Icol;
    public GameObject item5;
    public UISprite item5Icol;
}
/// <summary>
/// NGUI sends OnClick to this component, which forwards the click to the assigned Victor's close.
/// </summary>
public class btn : MonoBehaviour
{
    public Victor v;
    void Start()
    {
    }

    void OnClick()
    {
         v.close();
    }
}
