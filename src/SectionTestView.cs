/*
 * Runs a stage map of node buttons and treasure boxes from MainPlayer.mainPlayer.sectionTestMark
 * and sectionTestBoxMark. SectionTestOpen is subscribed to PublicStaticFunction._functionRefresh
 * in Start and removed in OnDestroy. It repaints the nodes, an effect object on the current node
 * and the box states. A node click fills monsterPanel, whose battle button asks Globe.gameCore to
 * open the formation panel. A box click stores the box position and asks the controller to open
 * it; SectionTestBoxOpenSucceed then lists sectionTestBoxResult in boxResultPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SectionTestView : MonoBehaviour {

    public List<UISprite> sectionTestBoxClose = new List<UISprite>();
    public List<UISprite> sectionTestBoxOpen = new List<UISprite>();
    public List<UIButton> sectionTestNodeButton = new List<UIButton>();
    public List<GameObject> sectionTestMark = new List<GameObject>();
    public GameObject monsterPanel;
    public UIButton goBattleButton;
    public List<GameObject> monsterItem = new List<GameObject>(); 

    public GameObject boxResultPanel;
    public List<UISprite> boxItemQuality = new List<UISprite>();
    public List<UISprite> boxItemIcon = new List<UISprite>();
    public List<UILabel> boxItemCount = new List<UILabel>();
    public List<GameObject> boxItemType = new List<GameObject>();
    public UIButton ruleButton;
    public UILabel describeLabel;

    /// <summary>
    /// magicObj is the effect, created once and then moved between nodes; t01 is its first child,
    /// whose material render queue is adjusted.
    /// </summary>
    private GameObject magicObj;
    private GameObject t01;

    void Awake()
    {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    // Use this for initialization
	void Start () {

        for (int i = 0; i < sectionTestNodeButton.Count; i++)
        {
            // sectionTestBoxClose is indexed by the node loop, so it needs at least as many
            // entries as sectionTestNodeButton.
            UIEventListener.Get(sectionTestNodeButton[i].gameObject).onClick += SectionTestNodeButtonClick;
            UIEventListener.Get(sectionTestBoxClose[i].gameObject).onClick += SectionTestBoxCloseClick;
        }
        UIEventListener.Get(goBattleButton.gameObject).onClick+=GoBattleButtonCilck;
        UIEventListener.Get(ruleButton.gameObject).onClick+=OpenRulePanel;
        PublicStaticFunction._functionRefresh += SectionTestOpen;
	}

    private void OpenRulePanel(GameObject sender)
    {
        if (Globe.RulePanel==null)
        {
            Globe.RulePanel=(GameObject)GameObject.Instantiate(Resources.Load("Prefab/RulePanel"));
            // Both branches call InitRule(1003), so a reused panel is re-initialised with the same
            // rule id.
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1003);
        }else
        {
            Globe.RulePanel.SetActive(true);
            Globe.RulePanel.GetComponent<InitRulePanel>().InitRule(1003);
        }
        
    }

    void LateUpdate()
    {
        // Starting ChangeMagicQueue each frame reapplies the render queue 0.1 s later, so it
        // follows changes to the panel's startingRenderQueue.
        StartCoroutine("ChangeMagicQueue");
    }
    IEnumerator ChangeMagicQueue()
    {
        if (t01!=null)
        {
            yield return new WaitForSeconds(0.1f);
            // Sets the effect's first material to draw at the NGUI panel's startingRenderQueue +
            // 3.
            t01.renderer.materials[0].renderQueue=this.gameObject.GetComponent<UIPanel>().startingRenderQueue+3;
        }     
    }

    private void SectionTestOpen()
    {
        // Only a mark found in the section test config counts as an active stage; otherwise the
        // else branch disables every node and hides the effect.
        if (_BaseData.BaseData.dict_Sceneinfo_SectionTestConfig.ContainsKey(MainPlayer.mainPlayer.sectionTestMark))
        {
            for (int i = 0; i < sectionTestNodeButton.Count; i++)
            {
                // The sixth digit of sectionTestMark is the 1-based current node; for example, a
                // sixth digit of 3 enables only node index 2.
                if (MainPlayer.mainPlayer.sectionTestMark.ToString().Substring(5, 1) == (i + 1).ToString())
                {
                    sectionTestMark[i].SetActive(true);
                    if (magicObj==null)
                    {
                        // On first use the effect is cloned from Globe.allSceneMagicObject under
                        // this panel, scaled by 200, tilted -90 on x and moved onto the node's
                        // world position.
                        magicObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220006"]);
                        magicObj.transform.parent = this.gameObject.transform;
                        magicObj.transform.localScale = new Vector3(200, 200, 200);
                        magicObj.transform.localEulerAngles=new Vector3(-90,0,0);
                        magicObj.transform.position=sectionTestNodeButton[i].transform.position;
                        t01 = magicObj.transform.GetChild(0).gameObject;

                        StartCoroutine("ChangeMagicQueue");
                    }else
                    {
                        magicObj.SetActive(true);
                        magicObj.transform.position=sectionTestNodeButton[i].transform.position;
                    }
                    
                    sectionTestNodeButton[i].isEnabled = true;
                }
                else
                {
                    sectionTestMark[i].SetActive(false);
                    sectionTestNodeButton[i].isEnabled = false;
                }
                // Each node is renamed to the map point value; SectionTestNodeButtonClick later
                // reads the sixth character of that name as its key.
                sectionTestNodeButton[i].gameObject.name = _BaseData.BaseData.dict_SectionTest_MapInfoConfig[MainPlayer.mainPlayer.sectionTestMapId].points[i].ToString();

                // sectionTestBoxMark holds one character per box, and "0" means the box is
                // unopened.
                if (MainPlayer.mainPlayer.sectionTestBoxMark.Substring(i, 1) == "0")
                {
                    sectionTestBoxClose[i].gameObject.SetActive(true);
                    sectionTestBoxOpen[i].gameObject.SetActive(false);
                    // An unopened box is black and unclickable unless the current node is past it.
                    // For example, at node 3, boxes 3 and later are disabled, while boxes 1–2 are
                    // white and clickable.
                    if (int.Parse(MainPlayer.mainPlayer.sectionTestMark.ToString().Substring(5, 1)) <= (i + 1))
                    {
                        sectionTestBoxClose[i].color = Color.black;
                        sectionTestBoxClose[i].GetComponent<BoxCollider>().enabled = false;
                    }else
                    {
                        sectionTestBoxClose[i].color =new Color(1,1,1,1);
                        sectionTestBoxClose[i].GetComponent<BoxCollider>().enabled = true;
                    }
                  
                }else
                {
                    sectionTestBoxClose[i].gameObject.SetActive(false);
                    sectionTestBoxOpen[i].gameObject.SetActive(true);
                }
            }
        }else
        {
            if (magicObj!=null)
            {
                magicObj.SetActive(false);
            }
           
            for (int i = 0; i < sectionTestNodeButton.Count; i++)
            {
                sectionTestMark[i].SetActive(false);
                sectionTestNodeButton[i].isEnabled = false;
                // Without an active stage, every unopened box is shown white and clickable,
                // whatever the node.
                if (MainPlayer.mainPlayer.sectionTestBoxMark.Substring(i, 1) == "0")
                {
                    sectionTestBoxClose[i].gameObject.SetActive(true);
                    sectionTestBoxOpen[i].gameObject.SetActive(false);
                    sectionTestBoxClose[i].color = new Color(1, 1, 1, 1);
                    sectionTestBoxClose[i].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    sectionTestBoxClose[i].gameObject.SetActive(false);
                    sectionTestBoxOpen[i].gameObject.SetActive(true);
                }
            }
        }
    }

    private void SectionTestNodeButtonClick(GameObject sender)
    {
        // The sixth character of the button name, a point value set in SectionTestOpen, indexes
        // sectionTestCharDate.
        _BaseData.CharBaseData charBase = MainPlayer.mainPlayer.sectionTestCharDate[int.Parse(sender.name.Substring(5, 1))];
        monsterPanel.GetComponent<InitHeadImageView>().InitHeadImage(charBase.charJob,charBase.charSex,charBase.charLevel,charBase.charName,1);
        describeLabel.text = _BaseData.BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark].scene_introduce;
        monsterPanel.SetActive(true);
    }

    private void GoBattleButtonCilck(GameObject sender)
    {
        monsterPanel.SetActive(false);
        // Hides the first five monster items, so monsterItem must hold at least five entries.
        for (int i = 0; i < 5; i++)
        {
            monsterItem[i].SetActive(false);
        }
        MainPlayer.mainPlayer.currentBattleType=_BaseData.battleType.SectionTest;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("EmBattlePanelOpenController");
    }

    private void SectionTestBoxCloseClick(GameObject sender)
    {
        // The box name must parse as an int; SectionTestBoxOpenSucceed uses it as the index into
        // sectionTestBoxClose and sectionTestBoxOpen.
        MainPlayer.mainPlayer.sectionTestBoxPos = int.Parse(sender.name);
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("SenctionTestBoxOpenController");
    }

    private void SectionTestBoxOpenSucceed()
    {
        Globe.LoadingPanel.SetActive(false);
        // Every slot is hidden first so entries from a previous result don't linger; then one slot
        // per result entry is filled in dictionary order.
        for (int i = 0; i < boxItemQuality.Count; i++)
        {
            boxItemQuality[i].gameObject.SetActive(false);
            boxItemType[i].gameObject.SetActive(false);
        }
        int slot=0;
        foreach (KeyValuePair<int, int> kvp in MainPlayer.mainPlayer.sectionTestBoxResult)
        {
            boxItemQuality[slot].gameObject.SetActive(true);
            boxItemQuality[slot].spriteName = _BaseData.BaseData.dict_ItemData[kvp.Key].itemQuality.ToString();
            boxItemIcon[slot].spriteName = _BaseData.BaseData.dict_ItemData[kvp.Key].itemIcon;
            // A count of 1 shows no number.
            if (kvp.Value==1)
            {
                boxItemCount[slot].text = string.Empty;
            }else
            {
                boxItemCount[slot].text = kvp.Value.ToString();
            }
            // An item type whose first digit is "2" turns on the type marker in that slot.
            if (_BaseData.BaseData.dict_ItemData[kvp.Key].itemType.ToString().Substring(0, 1) == "2")
            {
                boxItemType[slot].SetActive(true);
            }
            else
            {
                boxItemType[slot].SetActive(false);
            }
            slot++;
       }
        // The opened box switches from its closed sprite to its open sprite at the stored
        // position.
        sectionTestBoxClose[MainPlayer.mainPlayer.sectionTestBoxPos].gameObject.SetActive(false);
        sectionTestBoxOpen[MainPlayer.mainPlayer.sectionTestBoxPos].gameObject.SetActive(true);
        boxResultPanel.SetActive(true);
    }

    void OnDisable()
    {
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);  
    }

    void OnDestroy()
    {
        PublicStaticFunction._functionRefresh -= SectionTestOpen;
    }
}
