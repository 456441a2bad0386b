/*
 * Shows an info panel for one selected unit or building, plus a second camera that draws a
 * close-up portrait of it into a small viewport rectangle. Start scales the panel, keeps an
 * inactive copy of that camera, and hides everything through close. Each show call first gives the
 * previous target's children their old layers back. It then moves the new target's children to
 * layer 19, parents the portrait camera under the target with a per-type pose and clip range,
 * localizes the name and colors it by team. For characters a coroutine rewrites the stats until
 * close stops it.
 */
using UnityEngine;
using System.Collections;

public class SelectUIScript : MonoBehaviour {
    public Camera maincamera;
    public bool isLeftSide;
    public Transform flagcube;

    Camera huazhonghuaCamera;
    float m_fScaleWidth;
    float m_fScaleHeight;
    float m_fScreenWidth = 960;
    float m_fScreenHeight = 640;
    public CharecterBaseScript pkchater;
    bulidScript piekdBulidScript;
    public UILocalize nameLabelUILocalize;
    public GameObject ChacterContent;
    public GameObject BulidContent;

    public UILocalize bulidTipsLabelUILocalize;

    //角色内容
    public GameObject ExpContent;
    public GameObject AttackContent;
    public GameObject DefenseContent;
    public UILabel Lv;
    public UILabel HP;
    public UILabel attackValue;
    public UILabel defenseValue;
    public UISprite bloodBarColor;
    
    public UISlider HPBar;
    public UISlider ExpBar;


    UILabel nameLabel;
    Color labelColor;
    Camera huazhonghuaCamBak;
    public GameObject tep;
    public UIAnchor uiac;
    float padx;
    float padxn;



    
	// Use this for initialization
	void Start () {
        // Pads and phones get different panel scales and fill different right-side anchors: only
        // padx is set on a pad and only padxn otherwise, and showSide reads the matching one. The
        // formula reduces to Screen.width minus 300 (or 280) times Screen.height / 1024; for a
        // 2048x1536 pad that is 2048 - 300*2*0.75 = 1598 pixels.
        if (Global.isPad)
	    {
	        transform.localScale = new Vector3(0.86f, 0.86f, 0.86f);
			padx = Screen.width - 300f*(Screen.width/1024f)*(((float) Screen.height)/((float) Screen.width));
	    }
        else
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            padxn = Screen.width - 280f * (Screen.width / 1024f) * (((float)Screen.height) / ((float)Screen.width));

        }
        // Both content groups start hidden; show turns on the one that matches the selected
        // object.
        ChacterContent.SetActive(false);
        BulidContent.SetActive(false);
        
        // The name label shares its GameObject with nameLabelUILocalize, so show can color the
        // text it has just localized.
        nameLabel = nameLabelUILocalize.gameObject.GetComponent("UILabel") as UILabel;

        m_fScaleWidth = Screen.width/m_fScreenWidth;
        m_fScaleHeight = Screen.height/m_fScreenHeight;
        isLeftSide = false;
        // The portrait camera is looked up by GameObject name, so an object called
        // huazhonghuaCamera with a Camera must exist when Start runs.
        this.huazhonghuaCamera = GameObject.Find("huazhonghuaCamera").GetComponent("Camera") as Camera;
	    // The inactive copy lets show build a new portrait camera when the current one has been
	    // destroyed along with a unit it was parented to.
	    huazhonghuaCamBak = ((GameObject)Instantiate(huazhonghuaCamera.gameObject)).GetComponent<Camera>();
	    huazhonghuaCamBak.gameObject.SetActive(false);
		// Calling close here leaves the panel inactive, the camera disabled and parented under the
		// panel, and no target stored.
		close();
	}

	/// <summary>
	/// Switches the panel to a new object; Start must have run first, because the backup camera and
	/// the name label are set there. A character whose type is not Crystal gets the character view,
	/// and anything else is tried as a building.
	/// </summary>
	public void show(GameObject chacter) 
    {
        // Unity reports a destroyed Camera as null, which happens when the unit it was parented
        // under is destroyed; a fresh active copy is then made from the backup.
        if (huazhonghuaCamera == null)
        {
            this.huazhonghuaCamera = ((GameObject)Instantiate(huazhonghuaCamBak.gameObject)).GetComponent<Camera>();
            this.huazhonghuaCamera.gameObject.SetActive(true);
        }
	
        // The previous character's children go back to that character's own layer, except those on
        // layers 23 and 4, which show never changes either. Null entries are skipped because
        // children may have been destroyed.
        if (pkchater != null)
        {
            foreach (Transform t in pkchater.allChildren)
            {
                if (t != null && t.gameObject.layer != 23 && t.gameObject.layer != 4)
                {
                    t.gameObject.layer = pkchater.gameObject.layer;
                }
            }
            pkchater = null;
        }
        
        if (piekdBulidScript != null)
        {
            // GetComponentsInChildren includes the root, and show never changes the root's layer,
            // so the root's layer is the value written back to every child.
            Transform[] allChildrenb = piekdBulidScript.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform t in allChildrenb)
            {
                if (t.gameObject.layer != 4)
                {
                    t.gameObject.layer = piekdBulidScript.gameObject.layer;
                }
            }
            piekdBulidScript = null;
        }

        tep = chacter;
        gameObject.SetActive(true);
        huazhonghuaCamera.enabled = true;
	    pkchater = chacter.GetComponent("CharecterBaseScript") as CharecterBaseScript;
        // GetComponent by type name gives null when there is no CharecterBaseScript, and a
        // character of type Crystal is also routed to the building branch.
        if (pkchater != null && pkchater.Chartcer != CharecterEnum.Crystal)
        {
            // ishuazhonghua marks the character as the one shown in the portrait; close sets it
            // back to false.
            pkchater.ishuazhonghua = true;
            ChacterContent.SetActive(true);
            BulidContent.SetActive(false);

            // Children move to layer 19 while they are shown; layers 23 and 4 are left alone,
            // matching the restore loops in show and close.
            foreach (Transform t in pkchater.allChildren)
            {
                if (t != null && t.gameObject.layer != 23 && t.gameObject.layer != 4)
                {
                    t.gameObject.layer = 19;
                }
            }
            // Parenting under camerContainer makes the camera follow the character, so every pose
            // below is local to that container.
            huazhonghuaCamera.transform.parent = pkchater.camerContainer.transform;
            huazhonghuaCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
	        if (Global.isPad)
	        {
	            huazhonghuaCamera.orthographicSize = 3.8f;
	        }
	        else
	        {
                huazhonghuaCamera.orthographicSize = 4.2f;
	        }
            // Each character type has its own local offset and a very thin near/far range, e.g.
            // Avery draws only geometry 1.2 to 1.3 units in front of the camera. Types not listed
            // here use the final branch.
            if (pkchater.Chartcer == CharecterEnum.Avery)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004224777f, -0.3416678f, 0.317602f);
                huazhonghuaCamera.near = 1.2f;
                huazhonghuaCamera.far = 1.3f;
            }
            else if (pkchater.Chartcer == CharecterEnum.Aaron)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(-0.2794266f, 0.02148478f, 0.1079358f);
                huazhonghuaCamera.near = 1.3f;
                huazhonghuaCamera.far = 1.4f;
            }
            else if (pkchater.Chartcer == CharecterEnum.Jessie)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004226685f, -0.4291726f, 0.3681229f);
                huazhonghuaCamera.near = 1.2f;
                huazhonghuaCamera.far = 1.28f;
            }
            else if (pkchater.Chartcer == CharecterEnum.Swordsman)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0, -0.9151173f, 0.5283432f);
                huazhonghuaCamera.near = 0.65f;
                huazhonghuaCamera.far = 0.7f;
            }
            else if (pkchater.Chartcer == CharecterEnum.Cavalry)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(-0.2861557f, -0.5042476f, 0.5798026f);
                huazhonghuaCamera.near = 1.02f;
                huazhonghuaCamera.far = 1.1f;
            }
            else if (pkchater.Chartcer == CharecterEnum.HammerThrower)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(-0.00422287f, -0.6395226f, 0.4895686f);
                huazhonghuaCamera.near = 1f;
                huazhonghuaCamera.far = 1.08f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN1)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004227435f, -0.7648052f, 0.4456288f);
                huazhonghuaCamera.near = 1.05f;
                huazhonghuaCamera.far = 1.1f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN2)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004227435f, -0.1795867f, 0.1753279f);
                huazhonghuaCamera.near = 1.35f;
                huazhonghuaCamera.far = 1.4f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN3)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004227435f, -0.3243567f, 0.2421943f);
                huazhonghuaCamera.near = 1.4f;
                huazhonghuaCamera.far = 1.46f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN1Boss)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(-5.113945f, -4.208861f, 2.550327f);
                huazhonghuaCamera.near = 2.55f;
                huazhonghuaCamera.far = 2.8f;
                // Boss types also replace the device-based orthographic size, here with 7.
                huazhonghuaCamera.orthographicSize = 7f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN1Boss2)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(-0.8074901f, 0.2421355f, -0.01945722f);
                huazhonghuaCamera.near = 1.5f;
                huazhonghuaCamera.far = 1.6f;
                huazhonghuaCamera.orthographicSize = 5f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN2Boss)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(-0.8074901f, 0.2421355f, -0.01945722f);
                huazhonghuaCamera.near = 0.9f;
                huazhonghuaCamera.far = 1.0f;
                huazhonghuaCamera.orthographicSize = 5.6f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN4)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004221181f, -1.298473f, -0.01945717f);
                huazhonghuaCamera.near = 1.6f;
                huazhonghuaCamera.far = 1.7f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN5)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004221181f, -0.4926134f, -0.01945722f);
                huazhonghuaCamera.near = 1.6f;
                huazhonghuaCamera.far = 1.7f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN6)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004227435f, -1.209369f, -0.01945389f);
                huazhonghuaCamera.near = 1f;
                huazhonghuaCamera.far = 1.1f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN7)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004224308f, -0.7019138f, -0.01945724f);
                huazhonghuaCamera.near = 1.56f;
                huazhonghuaCamera.far = 1.6f;
            }
            else if (pkchater.Chartcer == CharecterEnum.EN3Boss)
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(2.179451f, 0.779614f, -0.01945862f);
                huazhonghuaCamera.near = 1.6f;
                huazhonghuaCamera.far = 1.68f;
                huazhonghuaCamera.orthographicSize = 5.6f;
            }
            else
            {
                huazhonghuaCamera.transform.localPosition = new Vector3(0.004223824f, 0.2421355f, -0.01945721f);
                huazhonghuaCamera.near = 2.1f;
                huazhonghuaCamera.far = 2.3f;
            }

            showSide(true);
            //使用文字表
            nameLabelUILocalize.key = pkchater.Chartcer.ToString();
            nameLabelUILocalize.Localize();




            // Started by name so that close can stop it with StopCoroutine using the same name.
            StartCoroutine("getCharcerInfo");
	        // Colors by relation to the local team: same team green, the paired team (A with B, C
	        // with D) yellow, a team from the other pair red, and team Z yellow. For example,
	        // local team C and unit team A give red. A team matching none of these leaves
	        // labelColor at its previous value.
	        if (pkchater.thisTeam == Global.Team)
	        {
	            labelColor = (Color) Global.green;
	        }
	        else if (Global.Team == TeamEnum.A && pkchater.thisTeam == TeamEnum.B
	                 || (Global.Team == TeamEnum.B && pkchater.thisTeam == TeamEnum.A)
	                 || (Global.Team == TeamEnum.C && pkchater.thisTeam == TeamEnum.D)
	                 || (Global.Team == TeamEnum.D && pkchater.thisTeam == TeamEnum.C))
	        {
                
	            labelColor = (Color) Global.yellow;
	        }
			else if (Global.Team == TeamEnum.A && pkchater.thisTeam == TeamEnum.C
					 || (Global.Team == TeamEnum.A && pkchater.thisTeam == TeamEnum.D)
					 || (Global.Team == TeamEnum.B && pkchater.thisTeam == TeamEnum.C)
					 || (Global.Team == TeamEnum.B && pkchater.thisTeam == TeamEnum.D)
	                 || (Global.Team == TeamEnum.C && pkchater.thisTeam == TeamEnum.A)
					 || (Global.Team == TeamEnum.C && pkchater.thisTeam == TeamEnum.B)
					 || (Global.Team == TeamEnum.D && pkchater.thisTeam == TeamEnum.A)
					 || (Global.Team == TeamEnum.D && pkchater.thisTeam == TeamEnum.B))
	        {
				
	            labelColor = (Color) Global.red;
	        }
	        else if (pkchater.thisTeam == TeamEnum.Z)
	        {
                labelColor = (Color)Global.yellow;
	        }
            // Characters show no experience row; the attack and defense rows are moved to fixed
            // local positions.
            ExpContent.SetActive(false);
            AttackContent.transform.localPosition = new Vector3(3.959808f, -35.84683f, 0);
            DefenseContent.transform.localPosition = new Vector3(3.959808f, -68.87096f, 0);
	        nameLabel.color = labelColor;
	        bloodBarColor.color = labelColor;
	    }
	    else
	    {
	        // Building view, also taken by Crystal characters and by objects with no
	        // CharecterBaseScript.
	        ChacterContent.SetActive(false);
	        BulidContent.SetActive(true);
	        piekdBulidScript = chacter.GetComponent("bulidScript") as bulidScript;
	        // Without a bulidScript the building content stays visible, but neither it nor the
	        // camera is updated.
	        if (piekdBulidScript != null)
	        {
                
	            BulidContent.SetActive(true);
	            Transform[] allChildren = piekdBulidScript.gameObject.GetComponentsInChildren<Transform>();
	            foreach (Transform t in allChildren)
	            {
	                // The child named Selct(Clone) and the root keep their layers; the untouched
	                // root layer is what close and the next show copy back to the children.
	                if (t.name != "Selct(Clone)" && t.name != piekdBulidScript.gameObject.name && t.gameObject.layer != 4)
	                {
	                    t.gameObject.layer = 19;
	                }
	            }
	            // The camera is parented to the building root, so the poses below are in the
	            // building's local space.
	            huazhonghuaCamera.transform.parent = piekdBulidScript.gameObject.transform;

	            // Per-building pose and clip range; Arsenal and Crystal use wide ranges, while the
	            // Temple uses a 0.1-unit slice from 6.5 to 6.6.
	            if (piekdBulidScript.t_buliding == BulidingEnum.Temple)
	            {
	                huazhonghuaCamera.transform.localPosition = new Vector3(0.4557152f, 6.347869f, -3.841133f);
	                huazhonghuaCamera.orthographicSize = 4.8f;
	                huazhonghuaCamera.near = 6.5f;
	                huazhonghuaCamera.far = 6.6f;
	            }
	            else if (piekdBulidScript.t_buliding == BulidingEnum.Arsenal)
	            {
	                huazhonghuaCamera.transform.localPosition = new Vector3(0.6663437f, 1.785235f, -1.49976f);
	                huazhonghuaCamera.orthographicSize = 5.5f;
	                huazhonghuaCamera.near = 0.0f;
	                huazhonghuaCamera.far = 8.0f;
	            }
	            else if (piekdBulidScript.t_buliding == BulidingEnum.Crystal)
	            {
	                huazhonghuaCamera.transform.localPosition = new Vector3(0.9971008f, 3.103962f, -0.7383919f);
	                huazhonghuaCamera.orthographicSize = 5f;
	                huazhonghuaCamera.near = 2f;
	                huazhonghuaCamera.far = 8;
	            }
	            else
	            {
	                huazhonghuaCamera.transform.localPosition = new Vector3(0.1628113f, 2.764774f, -1.30757f);
	                huazhonghuaCamera.orthographicSize = 3.6f;
	                huazhonghuaCamera.near = 0.6f;
	                huazhonghuaCamera.far = 3.8f;
	            }

	            showSide(true);
                //使用文字表
                nameLabelUILocalize.key = piekdBulidScript.t_buliding.ToString();
                nameLabelUILocalize.Localize();

                //使用文字表
                bulidTipsLabelUILocalize.key = piekdBulidScript.t_buliding.ToString() + "Tips";
                bulidTipsLabelUILocalize.Localize();


                

                // Uses the same team relations as characters, but team Z falls into the yellow
                // branch here, and only the name label is colored.
                if (piekdBulidScript.own == Global.Team)
	            {
	                labelColor = (Color) Global.green;
	            }
				else if (Global.Team == TeamEnum.A && piekdBulidScript.own == TeamEnum.B
						 || (Global.Team == TeamEnum.B && piekdBulidScript.own == TeamEnum.A)
						 || (Global.Team == TeamEnum.C && piekdBulidScript.own == TeamEnum.D)
						 || (Global.Team == TeamEnum.D && piekdBulidScript.own == TeamEnum.C)
						 || piekdBulidScript.own == TeamEnum.Z)
	            {
	               
	                labelColor = (Color) Global.yellow;
	            }
				else if (Global.Team == TeamEnum.A && piekdBulidScript.own == TeamEnum.C
						 || (Global.Team == TeamEnum.A && piekdBulidScript.own == TeamEnum.D)
						 || (Global.Team == TeamEnum.B && piekdBulidScript.own == TeamEnum.C)
						 || (Global.Team == TeamEnum.B && piekdBulidScript.own == TeamEnum.D)
						 || (Global.Team == TeamEnum.C && piekdBulidScript.own == TeamEnum.A)
						 || (Global.Team == TeamEnum.C && piekdBulidScript.own == TeamEnum.B)
						 || (Global.Team == TeamEnum.D  && piekdBulidScript.own == TeamEnum.A)
						 || (Global.Team == TeamEnum.D  && piekdBulidScript.own == TeamEnum.B))
				{
	                labelColor = (Color) Global.red;
	            }
	            nameLabel.color = labelColor;
	        }

	    }





	}
    /// <summary>
    /// Writes the stats into the labels. While HP is above zero it waits 0.5 s and starts a new run
    /// of itself by name, so StopCoroutine by name in close ends the chain; at zero or below it
    /// writes once more and ends. Values are cast to int, so 45.7 HP shows as 45, and the bar is HP
    /// over base HP, e.g. 30 / 120 = 0.25.
    /// </summary>
    IEnumerator getCharcerInfo()
    {
        if (pkchater != null)
        {
            if (pkchater.HPValue > 0)
            {
                Lv.text = pkchater.Lv.ToString();
                HP.text = ((int)pkchater.HPValue).ToString() + "/" + ((int)pkchater.HPValueBase).ToString();
                attackValue.text = ((int)pkchater.attackValueL).ToString() + "-" + ((int)pkchater.attackValueH).ToString();
                defenseValue.text = pkchater.defenseValue.ToString();
                HPBar.sliderValue = (pkchater.HPValue / pkchater.HPValueBase);
                yield return new WaitForSeconds(0.5f);
                StartCoroutine("getCharcerInfo");
            }
            else
            {

                Lv.text = pkchater.Lv.ToString();
                HP.text = ((int)pkchater.HPValue).ToString() + "/" + ((int)pkchater.HPValueBase).ToString();
                attackValue.text = ((int)pkchater.attackValueL).ToString() + "-" + ((int)pkchater.attackValueH).ToString();
                defenseValue.text = pkchater.defenseValue.ToString();
                HPBar.sliderValue = (pkchater.HPValue / pkchater.HPValueBase);
            }
            
        }
		
            
        
    }

	/// <summary>
	/// Undoes show: the character flag is cleared and its refresh stopped, both targets' children
	/// get their root's layer back, and the references are cleared before the panel is deactivated.
	/// </summary>
	public void close()
	{
        if (huazhonghuaCamera != null)
	    {
            // Pulling the camera back under the panel means it is no longer destroyed along with a
            // unit that is destroyed later.
            huazhonghuaCamera.transform.parent = transform;
	        huazhonghuaCamera.enabled = false;
	    }
        if (pkchater != null)
	    {
	        pkchater.ishuazhonghua = false;
            StopCoroutine("getCharcerInfo");
	        foreach (Transform t in pkchater.allChildren)
	        {
	            if (t!=null && t.gameObject.layer != 23 && t.gameObject.layer != 4)
	            {
	                t.gameObject.layer = pkchater.gameObject.layer;
	            }
	        }

	    }
        if (piekdBulidScript != null)
        {
            

            Transform[] allChildrenb = piekdBulidScript.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform t in allChildrenb)
            {
                if (t.gameObject.layer != 4)
                {
                    t.gameObject.layer = piekdBulidScript.gameObject.layer;
                }
            }
        }
	    pkchater = null;
        piekdBulidScript = null;
        // Deactivating the panel also stops any coroutine still running on it.
        gameObject.SetActive(false);
	}
    /// <summary>
    /// Places the panel at a top corner of the screen and sets the portrait viewport from
    /// flagcube's screen position; isL picks the left corner. On the left, for flagcube at (200,
    /// 500) on a 1000x800 screen, the rect starts at (0.2 - 0.078, 0.625 - 0.07) = (0.122, 0.555)
    /// with size 0.17 x 0.18.
    /// </summary>
    public void showSide(bool isL)
    {
        if (isL)
        {
            Vector3 topLeftPoint = maincamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));

            transform.position = new Vector3(topLeftPoint.x, topLeftPoint.y, transform.position.z);

            Vector3 CameraCube = maincamera.WorldToScreenPoint(flagcube.position);
            huazhonghuaCamera.rect = new Rect(CameraCube.x / Screen.width - 0.078f,
                CameraCube.y / Screen.height - 0.07f, 0.17f, 0.18f);



        }
        else
        {
			// On the right, the panel's x comes from padx or padxn set in Start, and the rect
			// origin is the viewport point of flagcube moved 0.21 left and 0.135 down in world
			// units.
			Vector3 topLeftPoint;
			if (Global.isPad)
			{
			    topLeftPoint = maincamera.ScreenToWorldPoint(new Vector3(padx, Screen.height, 0));
			}
			else
			{
                topLeftPoint = maincamera.ScreenToWorldPoint(new Vector3(padxn, Screen.height, 0));
			}

            transform.position = new Vector3(topLeftPoint.x, topLeftPoint.y, transform.position.z);

            Vector3 CameraCube = maincamera.WorldToViewportPoint(new Vector3(flagcube.position.x - 0.21f
                , flagcube.position.y - 0.135f, flagcube.position.z));
            huazhonghuaCamera.rect = new Rect(CameraCube.x, CameraCube.y, 0.17f, 0.18f);
                
        }
    }
}
