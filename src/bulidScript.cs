/*
 * Drives a capturable map building whose kind, held in t_buliding, decides what a capture does.
 * Occupying starts two coroutines: doshowTime counts teptime down in timeText once a second, and
 * doOccupy waits Occupytime seconds. doOccupy then hands ownership from preown to own, recolors
 * the particles, tags the object with the team name and runs per-kind setup: temple AI, a fresh
 * crystal character, lantern tallies, farm production or gate opening. reset cancels both
 * coroutines, and Cry_death returns a crystal to team Z. drawLine and closedrawLine show and hide
 * pooled path markers, and showTemple opens a temple panel that is reused once made.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bulidScript : MonoBehaviour
{
    public BulidingEnum t_buliding;
    public tk2dAnimatedSprite whos;
    public TeamEnum own;
    public TeamEnum preown;
    public TeamEnum Lastown;
    public GameObject cmain; // 建筑
    public Material nomroal;
    public Material seleted;
    public int Occupytime;
    public bool isOccupying;
    /// <summary>
    /// Counts the farm yields left and also picks the marker to animate as maisui[9 - maisuiMax].
    /// Nothing here restores it, so a farm yields at most nine times.
    /// </summary>
    private int maisuiMax = 9;
    private int teptime;
    public GameObject[] maisui;
    public Animation Cry_animation;
    public tk2dSprite Cry_bloodBar;
    public tk2dSprite Cry_bloodValue;
    public GameObject Cry_camerContainer;
    public GameObject shadow;
    public int Lv;
    public AaronWUqi Cry_wuqi;
    public GameObject Temple;
    public GameObject TempleUI;
    public tk2dTextMesh timeText;
    public GameObject jiantou;
    public GameObject jiantoured;
    public ParticleSystem part;
    public Vector3 RallyPoint;
    public AudioClip farmSound;
    public AudioClip farmgetSound;
    public AudioClip templeSound;
    public AudioClip crySound;
    public AudioClip crydeathSound;
    public AudioClip LanternSounnd;


    FogOfWarRevealer fog;
    CharecterAnimationBridge dddbri;
    private Color tcolor;
    private tk2dSprite maisuisprie;

    public void playtempleSd()
    {
        NGUITools.PlaySound(this.templeSound);
    }
    public void playfarmSd()
    {
        NGUITools.PlaySound(this.farmSound);
    }
    public void playCrySd()
    {
        NGUITools.PlaySound(this.crySound);
    }
    public void playLanternSd()
    {
        NGUITools.PlaySound(this.LanternSounnd);
    }


    void Awake()
    {
        // "Bud" marks an unowned building. A finished capture replaces the tag with the team name,
        // and Cry_death sets it back.
        this.gameObject.tag = "Bud";
    }
    // Use this for initialization
    void Start()
    {
        this.RallyPoint = Vector3.zero;
        // Instantiated copies get "(Clone)" appended to their names, so stripping it restores the
        // prefab's name.
        this.name = this.name.Replace("(Clone)", string.Empty);
        this.own = TeamEnum.Z;
        this.Lastown = TeamEnum.Z;
        if (this.whos != null)
        {
            this.whos.gameObject.SetActive(false);
        }
        // Well and Gate keep their particles on. Every other kind must have part assigned, or this
        // line fails.
        if (this.t_buliding != BulidingEnum.Well && this.t_buliding != BulidingEnum.Gate)
        {
            this.part.gameObject.SetActive(false);
        }

        if (this.timeText != null)
        {
            this.timeText.gameObject.SetActive(false);
        }

        if (this.t_buliding == BulidingEnum.Crystal)
        {
            this.Cry_bloodBar.gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// StopCoroutine with a string stops only coroutines started by that name, which is how both
    /// are started here.
    /// </summary>
    public void reset()
    {
        this.timeText.gameObject.SetActive(false);
        this.StopCoroutine("doOccupy");
        this.StopCoroutine("doshowTime");
        this.isOccupying = false;
        this.teptime = this.Occupytime;
    }

    /// <summary>
    /// The running countdown is stopped before a new one starts, so two coroutines never decrement
    /// teptime at once.
    /// </summary>
    public void Occupying()
    {
        this.teptime = this.Occupytime;
        this.isOccupying = true;
        this.StopCoroutine("doshowTime");
        this.StartCoroutine("doOccupy", this.Occupytime);
        this.timeText.gameObject.SetActive(true);
        this.StartCoroutine("doshowTime");
    }

    /// <summary>
    /// Returns a crystal to neutral: tag Bud, team Z, layer 13, no character on the animation
    /// bridge, no fog revealer, and the weapon moved down out of place.
    /// </summary>
    void Cry_death()
    {
        if (this.t_buliding == BulidingEnum.Crystal)
        {
            this.Cry_bloodBar.gameObject.SetActive(false);
            this.part.loop = false;
            this.part.startLifetime = 1f;
            this.gameObject.tag = "Bud";
            this.own = TeamEnum.Z;
            // During a capture preown is kept, so the pending doOccupy still gives the crystal to
            // the capturer.
            if (!this.isOccupying)
            {
                this.preown = TeamEnum.Z;
            }
            this.gameObject.layer = 13;
            this.dddbri.chac = null;
            this.fog = this.GetComponent<FogOfWarRevealer>();
            if (this.fog != null)
            {
                Destroy(this.fog);
            }
            this.Cry_wuqi.transform.localPosition = new Vector3(0, -5f, 2.978649f);
            NGUITools.PlaySound(this.crydeathSound,2f);
        }
    }

    /// <summary>
    /// Restarts itself each second. With Occupytime 5 it shows 5, 4, 3, 2, 1, 0, and the next run
    /// sees -1 and ends.
    /// </summary>
    IEnumerator doshowTime()
    {
        if (this.teptime >= 0)
        {
            this.timeText.text = this.teptime.ToString();
            this.timeText.Init(true);
            this.teptime--;
            yield return new WaitForSeconds(1);
            StartCoroutine("doshowTime");
        }
    }

    IEnumerator doOccupy(int t)
    {
        // Drops the revealer that this script added on an earlier capture before the wait begins.
        Destroy(this.fog);
        yield return new WaitForSeconds(t);
        // Well and Gate skip the ownership change entirely. Their capture only clears isOccupying,
        // and a Gate then sends OpenGate upward.
        if (this.t_buliding != BulidingEnum.Well && this.t_buliding != BulidingEnum.Gate)
        {
            GameObject tep = CFX_SpawnSystem.GetNextObject(Global.CFXM2_PowerAura, true);
            tep.transform.parent = this.transform;
            if (this.t_buliding == BulidingEnum.Farm)
            {
                tep.transform.localPosition = new Vector3(this.part.transform.localPosition.x, this.part.transform.localPosition.y + 1, this.part.transform.localPosition.z - 1);
            }
            else if (this.t_buliding == BulidingEnum.Temple)
            {
                tep.transform.localPosition = new Vector3(0, 5.161301f, 2.329029f);
            }
            // own takes preown's value; inside this class preown is only ever set to Z, in
            // Cry_death.
            this.own = this.preown;
            this.isOccupying = false;
            BuildTempleAI _ai = this.gameObject.GetComponent<BuildTempleAI>();
            if (_ai != null)
            {
                Destroy(_ai);
            }
            this.part.gameObject.SetActive(true);
            this.part.Play(true);
            this.part.loop = true;
            // Team A gets green particles and a radius-6 fog revealer (except on the crystal).
            // Team C gets red, and B and D keep the current color.
            if (this.own == TeamEnum.A)
            {
                this.part.startColor = Global.green;
                if (this.t_buliding != BulidingEnum.Crystal)
                {
                    this.fog = this.gameObject.AddComponent<FogOfWarRevealer>();
                    this.fog.radius = 6f;
                }
            }
            else if (this.own == TeamEnum.B)
            {
            }
            else if (this.own == TeamEnum.C)
            {
                this.part.startColor = (Color)Global.red;
                if (this.t_buliding == BulidingEnum.Temple)
                {
                    Destroy(this.TempleUI);
                    _ai = this.gameObject.GetComponent<BuildTempleAI>();
                    if (_ai != null)
                    {
                        Destroy(_ai);
                        _ai = this.gameObject.AddComponent<BuildTempleAI>();
                        _ai.todo(this.own);
                    }
                    else
                    {
                        _ai = this.gameObject.AddComponent<BuildTempleAI>();
                        _ai.todo(this.own);
                    }
                }
            }
            else if (this.own == TeamEnum.D)
            {

            }
            // The tag becomes the team name, for example "A", replacing "Bud".
            this.gameObject.tag = this.own.ToString();
            if (this.t_buliding == BulidingEnum.Crystal)
            {

                // The crystal's character component is rebuilt on every capture and wired to the
                // crystal's own bar, animation, camera container, weapon, shadow and level, with
                // thisTeam set to the new owner.
                CharecterBaseScript tepcahry = this.GetComponent<CharecterBaseScript>();

                if (tepcahry != null)
                {
                    Destroy(tepcahry);
                }
                this.part.startLifetime = 4f;
               
                tepcahry = this.gameObject.AddComponent<CharecterBaseScript>();
                tepcahry.thisTeam = this.own;
                tepcahry.animation = this.Cry_animation;
                tepcahry.Chartcer = CharecterEnum.Crystal;
                tepcahry.bloodBar = this.Cry_bloodBar;
                tepcahry.bloodValue = this.Cry_bloodValue;
                tepcahry.camerContainer = this.Cry_camerContainer;
                tepcahry.aaronWUqi = this.Cry_wuqi;
                tepcahry.aaronWUqi.transform.position = new Vector3(this.transform.position.x + 0.2327118f, this.transform.position.y + 5f, this.transform.position.z + 4.300995f);
                tepcahry.Lv = this.Lv;
                tepcahry.shadow = this.shadow;
                // The bridge is pointed at the new character. Cry_death clears it again.
                this.dddbri = this.Cry_animation.GetComponent<CharecterAnimationBridge>();
                this.dddbri.chac = tepcahry;

            }
            else if (this.t_buliding == BulidingEnum.Lantern)
            {
                // The previous owner's lantern count drops only if it is above zero, and the new
                // owner's count rises. For example, a lantern held by A and taken by C moves
                // Lantern[A] from 1 to 0 and Lantern[C] from 0 to 1. The first capture reads
                // Lantern[Z], so that key must exist.
                if (Global.Lantern[this.Lastown] > 0)
                {
                    Global.Lantern[this.Lastown]--;
                }
                Global.Lantern[this.own]++;
                this.Lastown = this.own;
            }

        }
        else
        {
            this.isOccupying = false;
        }
        // Production is stopped before it restarts, so a recapture never runs two production loops
        // at once.
        if (this.t_buliding == BulidingEnum.Farm)
        {
            this.StopCoroutine("farmDoing");
            this.StartCoroutine("farmDoing");
        }
        else if (this.t_buliding == BulidingEnum.Gate)
        {
            this.SendMessageUpwards("OpenGate");
        }
        // The countdown is hidden and teptime is restored so the next Occupying starts from the
        // full time.
        this.StopCoroutine("doshowTime");
        this.timeText.gameObject.SetActive(false);
        this.teptime = this.Occupytime;
    }

    /// <summary>
    /// Every 15 seconds an owned farm that is not paused adds 20 Daomi to its owner and pops one
    /// marker. While Global.iszhanting is set, the loop keeps waiting without spending a yield. If
    /// the farm becomes unowned, the loop hides whos and ends.
    /// </summary>
    IEnumerator farmDoing()
    {
        yield return new WaitForSeconds(15);
        if (this.own != TeamEnum.Z)
        {
            if (!Global.iszhanting)
            {
                Global.Daomi[this.own] = Global.Daomi[this.own] + 20;//产出道米 
                if (this.maisuiMax > 0)
                {
                    // StartCoroutine runs maisuiOut up to its first yield at once, so it reads
                    // maisuiMax before the decrement below. The first yield therefore uses
                    // maisui[0], and the last, at maisuiMax 1, uses maisui[8].
                    this.StartCoroutine("maisuiOut");
                }
                this.maisuiMax--;
            }
            if (this.maisuiMax > 0)
            {
                this.StartCoroutine("farmDoing");
            }
        }
        else
        {
            this.whos.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The marker rises 3 units over 0.5 seconds and grows to scale 3. Its alpha then steps through
    /// 0.8, 0.3, 0.15 and 0 a tenth of a second apart, and the marker is destroyed.
    /// </summary>
    IEnumerator maisuiOut()
    {
        NGUITools.PlaySound(this.farmgetSound);
        GameObject tepmaisui = this.maisui[9 - this.maisuiMax];
        this.maisuisprie = tepmaisui.GetComponent<tk2dSprite>();
        this.tcolor = this.maisuisprie.color;
        iTween.MoveTo(tepmaisui, new Vector3(tepmaisui.transform.position.x, tepmaisui.transform.position.y + 3, tepmaisui.transform.position.z), 0.5f);
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(tepmaisui, new Vector3(3, 3, 1), 0.4f);
        this.maisuisprie.color = new Color(this.tcolor.r, this.tcolor.g, this.tcolor.b, 0.8f);
        yield return new WaitForSeconds(0.1f);
        this.maisuisprie.color = new Color(this.tcolor.r, this.tcolor.g, this.tcolor.b, 0.3f);
        yield return new WaitForSeconds(0.1f);
        this.maisuisprie.color = new Color(this.tcolor.r, this.tcolor.g, this.tcolor.b, 0.15f);
        yield return new WaitForSeconds(0.1f);
        this.maisuisprie.color = new Color(this.tcolor.r, this.tcolor.g, this.tcolor.b, 0f);
        Destroy(tepmaisui);
    }


    /// <summary>
    /// Markers taken from the spawn pool for the current path. They are deactivated rather than
    /// destroyed.
    /// </summary>
    private List<GameObject> jiantous= new List<GameObject>();

    private int lineLength;

    private GameObject jt;

    private Vector3 start;
    /// <summary>
    /// 绘制路径
    /// </summary>
    public void drawLine(Vector3[] steeringPath, bool isred)
    {
        foreach (GameObject tep in this.jiantous)
        {
            tep.SetActive(false);
        }

        this.jiantous.Clear();

        this.lineLength = steeringPath.Length;
        for (int i = 0; i < this.lineLength; i += 2)
        {
            this.start = steeringPath[i] + Vector3.up * 0.3f;
            this.jt = CFX_SpawnSystem.GetNextObject(Global.jiantou.gameObject, true);
            this.jt.transform.position = this.start;
            this.jiantous.Add(this.jt);
        }
    }

    /// <summary>
    /// 删除路径
    /// </summary>
    public void destroyLine()
    {
        foreach (GameObject tep in this.jiantous)
        {
            tep.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭路径
    /// </summary>
    public void closedrawLine()
    {
        foreach (GameObject tep in this.jiantous)
        {
            tep.SetActive(false);
        }
        this.jiantous.Clear();
        this.turnNomal();
    }

    /// <summary>
    /// 高亮
    /// </summary>
    private void turnSelected()
    {
        if (this.t_buliding == BulidingEnum.Farm)
        {
            foreach (Transform tep in this.cmain.transform)
            {
                if (tep.gameObject.renderer != null)
                {
                    tep.gameObject.renderer.material = this.seleted;
                }
            }
        }
        else if (this.t_buliding == BulidingEnum.Crystal)
        {
            foreach (Transform tep in this.cmain.transform)
            {
                if (tep.gameObject.renderer != null && tep.gameObject.name != "Magic")
                {
                    tep.gameObject.renderer.material = this.seleted;
                }
            }
        }
        else if (this.t_buliding == BulidingEnum.Gate)
        {

        }
        else
        {
            this.cmain.transform.gameObject.renderer.material = this.seleted;
        }
    }


    /// <summary>
    /// 恢复正常
    /// </summary>
    private void turnNomal()
    {
        if (this.t_buliding == BulidingEnum.Farm)
        {
            foreach (Transform tep in this.cmain.transform)
            {
                if (tep.gameObject.renderer != null)
                {
                    tep.gameObject.renderer.material = this.nomroal;
                }
            }
        }
        else if (this.t_buliding == BulidingEnum.Crystal)
        {
            foreach (Transform tep in this.cmain.transform)
            {
                if (tep.gameObject.renderer != null && tep.gameObject.name != "Magic")
                {
                    tep.gameObject.renderer.material = this.nomroal;
                }
            }
        }

        else if (this.t_buliding == BulidingEnum.Gate)
        {

        }
        else
        {
            this.cmain.transform.gameObject.renderer.material = this.nomroal;
        }
    }

    /// <summary>
    /// Creates the panel on first use and reuses it afterwards. After a team-C temple capture
    /// destroys TempleUI, the reference compares equal to null, so the next call builds a fresh
    /// panel.
    /// </summary>
    public void showTemple()
    {

        if (this.TempleUI == null)
        {
            this.TempleUI = Instantiate(this.Temple) as GameObject;
            TempleUI tuibcy = this.TempleUI.GetComponent<TempleUI>();
            tuibcy.show(this.gameObject);
        }
        else
        {
            this.TempleUI.SetActive(true);
            TempleUI tuibcy = this.TempleUI.GetComponent<TempleUI>();
            tuibcy.show(this.gameObject);
        }


    }
}
