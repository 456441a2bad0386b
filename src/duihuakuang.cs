/*
 * Shows a character's lines one at a time in a modal box. Awake slides MainContent into place.
 * Start takes over input by disabling every UICamera, remembering which ones were enabled, and
 * raising uic above them. init loads the portrait, name, lines and voice, then scales the box in.
 * Update advances the lines on click; after the last line, closeDHK scales the box out. Closedone
 * then restores the remembered cameras, sends the optional completion message and destroys the
 * object. Global.cancaozuo stays false while the box is open.
 */
using UnityEngine;
using System.Collections;

public class duihuakuang : MonoBehaviour {
    public CharecterEnum m_Charecter;
    public GameObject MainContent;
    public UICamera sf;
    int nowindex;
    public UILabel contentLabel;
    public UILocalize contentLocalize;
    public UILocalize nameLocalize;
    public UISprite headIco;
    public ArrayList content = new ArrayList();
	GameObject messageObj;
	string message;
    GameObject chaPiker;
    GameObject TempleUI;
    public TempleUI _TempleUI;
    Vector3 doneVec3;
    public AudioClip dhkshow;
    public AudioClip clk;
    public AudioClip[] SoundAvery;
    public AudioClip[] SoundJessie;
    public AudioClip[] SoundAaron;
    public AudioClip[] SoundEN;

    void Awake()
    {

        // Keeps MainContent's screen x but targets a y at 15% of the screen height. On an
        // 800-pixel-high screen that is 120 pixels, converted back to world space for the tween.
        doneVec3 = sf.camera.WorldToScreenPoint(MainContent.transform.position);
        doneVec3 = sf.camera.ScreenToWorldPoint(new Vector3(doneVec3.x, Screen.height * 0.15f, 0));

        iTween.MoveTo(MainContent, iTween.Hash("y", doneVec3.y, "time", 0.4f, "EaseType", "easeOutBack"));
    }

	// Use this for initialization
	void Start () {
        TempleUI = null;
        TempleUI = GameObject.Find("TempleUI");
        if (TempleUI != null)
        {
            _TempleUI = TempleUI.GetComponent<TempleUI>();
            // Closes TempleUI only when it is not already closing.
            if (!_TempleUI.toclose)
            {
                _TempleUI.close();
            }
        }

        sf.enabled = false;
        Global.cancaozuo = false;
		// Unless Global.LevelUnlock is 1, an object named CharecterPiker must exist to receive
		// cancelSelect.
		if (Global.LevelUnlock != 1) {
			chaPiker = GameObject.Find ("CharecterPiker");
			chaPiker.SendMessage("cancelSelect");
		}
        Array = (UICamera[])FindObjectsOfType(typeof(UICamera));
        foreach (UICamera _camera in Array)
        {
            if (_camera.camera.depth > max)
            {
                max = _camera.camera.depth;
            }
            // Only cameras that are enabled at this point are recorded, so Closedone turns back on
            // exactly these.
            if (_camera.enabled)
            {
                enabledCameras.Add(_camera);
            }
            _camera.enabled = false;
        }
		uic.enabled = true;
		uca = uic.camera;
		uca.depth = max + 1;
	}

	public UICamera uic;
	UICamera[] Array;
	Camera uca;
	float max;
	ArrayList enabledCameras = new ArrayList();

	public void init(CharecterEnum m, ArrayList con,string biaoqing = "n",GameObject msgObj = null,string msg = "",int Sd = -1)
    {
		messageObj = msgObj;
		message = msg;
        m_Charecter = m;
        content = con;

        // An empty expression falls back to n, so Avery with an empty string shows the sprite
        // Avery_n.
        if (biaoqing == string.Empty)
        {
            biaoqing = "n";
        
        }
        
        headIco.spriteName = m_Charecter.ToString() + "_" + biaoqing;

    

        if (content.Count > 0)
        {
            nowindex = 0;
            showContent(nowindex);

        }

        nameLocalize.key = m_Charecter.ToString();
        nameLocalize.Localize();

        // An Sd of -1 plays the generic show sound. Otherwise Avery, Jessie, Aaron and EN2 index
        // their own arrays with Sd. EN3, EN1Boss, EN7, EN2Boss and EN3Boss ignore Sd and use
        // SoundEN slots 4 to 8, and any other character plays nothing.
        if (Sd == -1)
        {
            NGUITools.PlaySound(dhkshow);
        }
        else
        {
            if (m == CharecterEnum.Avery)
            {
                NGUITools.PlaySound(SoundAvery[Sd]);
            }
            else if (m == CharecterEnum.Jessie)
            {
                NGUITools.PlaySound(SoundJessie[Sd]);
            }
            else if (m == CharecterEnum.Aaron)
            {
                NGUITools.PlaySound(SoundAaron[Sd]);
            }
            else if (m == CharecterEnum.EN2)
            {
                NGUITools.PlaySound(SoundEN[Sd]);
            }
            else if (m == CharecterEnum.EN3)
            {
                NGUITools.PlaySound(SoundEN[4]);
            }
            else if (m == CharecterEnum.EN1Boss)
            {
                NGUITools.PlaySound(SoundEN[5]);
            }
            else if (m == CharecterEnum.EN7)
            {
                NGUITools.PlaySound(SoundEN[6]);
            }
            else if (m == CharecterEnum.EN2Boss)
            {
                NGUITools.PlaySound(SoundEN[7]);
            }
            else if (m == CharecterEnum.EN3Boss)
            {
                NGUITools.PlaySound(SoundEN[8]);
            }
        }
        

        
        // sf stays disabled until this scale-in finishes and Behitdone enables it, so clicks on
        // the box are not handled by sf during the animation.
        iTween.ScaleFrom(MainContent.gameObject, iTween.Hash("x", .01, "y", .01, "time", .6, "EaseType", "easeInOutExpo", "onComplete", "Behitdone", "onCompleteTarget", gameObject));
    }

    void Behitdone()
    {
        sf.enabled = true;
    }

    //显示文字
    void showContent(int now)
    {
        // Clearing the text first leaves the label empty when now is past the last line.
        contentLabel.text = string.Empty;

        if (content.Count > now)
        {
            contentLocalize.key = content[now].ToString();
            contentLocalize.Localize();
            // A fresh TypewriterEffect is added for each line; Update treats its presence as
            // typing that is still in progress.
            contentLabel.gameObject.AddComponent("TypewriterEffect");
            contentLabel.supportEncoding = true;
        }

    }


    //关闭对话框
    void closeDHK()
    {
        iTween.ScaleTo(MainContent.gameObject, iTween.Hash("x", .01, "y", .01, "time", .3, "EaseType", "easeInOutExpo", "onComplete", "Closedone", "onCompleteTarget", gameObject));
    }

     void Closedone()
    {
        sf.enabled = false;
		Global.cancaozuo = true;


         // The completion message is sent only when init was given both a target and a non-empty
         // name.
         if (messageObj != null && message != string.Empty)
        {
            messageObj.SendMessage(message,SendMessageOptions.DontRequireReceiver);
        }
       

        

        //开启以前打开的摄像机

        uic.camera.depth = -1;
         // Skips cameras destroyed in the meantime and any on this object; the others return to
         // the state recorded in Start.
         foreach (UICamera _camera in Array)
        {
            if (_camera != null && _camera.gameObject.GetInstanceID() != gameObject.GetInstanceID())
            {
                if(enabledCameras.Contains(_camera)){
                    _camera.enabled = true;
                }
            }

        }

         Destroy(gameObject);
    }

    
    
    // Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // A click while a TypewriterEffect remains reveals the whole line. Otherwise the click
            // plays clk and advances, so with three lines, the click after the third line closes
            // the box.
            TypewriterEffect temp = (TypewriterEffect)contentLabel.gameObject.GetComponent("TypewriterEffect");
            if (temp == null)
            {
                NGUITools.PlaySound(clk);
                if (nowindex + 1 < content.Count)
                {
                    nowindex += 1;
                    showContent(nowindex);
                }
                else
                {
                    closeDHK();
                }
            }
            else
            {
              temp.showall();
            }
        }
        
	}
}
