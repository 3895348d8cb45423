/*
 * Shows one adventure map with its scene node buttons and lets the player step between maps with
 * the next and previous buttons. InitAdventurePanel reads MainPlayer.mainPlayer.currentSelectMapId
 * and the player's progress to set arrow visibility, the checkmark and effect on the reached node,
 * which nodes are enabled, the level requirement, and a cached background texture. It also writes
 * each node's scene id into the button's object name, which SceneNodeClick parses back into
 * currentSelectSceneId before asking gameCore to open the details. OnEnable repeats the enable and
 * level rules when the panel reappears. A coroutine keeps the effect's render queue just above the
 * panel's.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdventureView : MonoBehaviour
{
    public UIButton nextButton;
    public UIButton previoustButton;
    public UIButton closeButton;
    public UILabel mapName;
    public UILabel levelNeedLabel;
    /// <summary>
    /// Node buttons in map order. The code indexes the first five directly, so at least five are
    /// expected.
    /// </summary>
    public List<UIButton> allNodeButtonList = new List<UIButton>();
    public List<string> allNodeList = new List<string>();
    public List<UISprite> allCheckmark = new List<UISprite>();
    public UITexture bgTexture;

    /// <summary>
    /// Effect instance created once on the first InitAdventurePanel call and reused afterwards. t01
    /// is its first child, whose material render queue is adjusted.
    /// </summary>
    private GameObject magicObj;
    private GameObject t01;
    #region 初始化

    void Awake()
    {
        // Parents the panel to the UI camera and resets its local transform, the same way the
        // details panel does.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

    }

    void Start()
    {
        UIEventListener.Get(nextButton.gameObject).onClick += NextButtonClick;
        UIEventListener.Get(previoustButton.gameObject).onClick += PrevioustClick;
        UIEventListener.Get(closeButton.gameObject).onClick += CloseButtonClick;

        for (int i = 0; i < allNodeButtonList.Count; i++)
        {
            // All node buttons share one handler. It tells them apart by the object name
            // InitAdventurePanel gives each button.
            UIEventListener.Get(allNodeButtonList[i].gameObject).onClick += SceneNodeClick;
        }
        
    }

    #endregion


    #region 关闭关卡界面
    private void CloseButtonClick(GameObject sender)
    {
        gameObject.SetActive(false);
        // Guide step 36 is the value InitAdventurePanel leaves after step 35 points the guide at
        // this close button. Closing then hands the guide back to the main panel.
        if (MainPlayer.mainPlayer.guideStepCount == 36)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
    }
    #endregion


    #region 切换前进后退按钮	
    private void NextButtonClick(GameObject sender)
    {
        // The code treats map ids as consecutive from 1101. With 5 maps the id stops rising at
        // 1105, and the panel is redrawn either way.
        if (MainPlayer.mainPlayer.currentSelectMapId < (1101 + _BaseData.BaseData.dict_MapInfoConfig.Count - 1))
        {
            MainPlayer.mainPlayer.currentSelectMapId += 1;
        }
        InitAdventurePanel();
    }

    private void PrevioustClick(GameObject sender)
    {
        if (MainPlayer.mainPlayer.currentSelectMapId > 1101)
        {
            MainPlayer.mainPlayer.currentSelectMapId -= 1;
        }
        InitAdventurePanel();
    }
    #endregion

    #region 刷新该地图信息
    public void InitAdventurePanel()
    {

        #region 左右切换按钮							
        // The previous arrow is hidden on map 1101. The next arrow shows only while the selected
        // map is below the player's current map, so the player cannot browse past their progress.
        if (MainPlayer.mainPlayer.currentSelectMapId == 1101)
        {
            previoustButton.gameObject.SetActive(false);
        }
        else
        {
            previoustButton.gameObject.SetActive(true);
        }
        if (MainPlayer.mainPlayer.currentMapId > MainPlayer.mainPlayer.currentSelectMapId)
        {
            nextButton.gameObject.SetActive(true);
        }
        else
        {
            nextButton.gameObject.SetActive(false);
        }
        #endregion
        #region 特效位置设置							
        if (magicObj == null)
        {
            // Built from the "T220006" entry in Globe.allSceneMagicObject, scaled by 200 and
            // turned −90° on X under this panel. The render-queue coroutine starts right after.
            magicObj = Instantiate(Globe.allSceneMagicObject["T220006"]) as GameObject;
            magicObj.transform.parent = gameObject.transform;
            magicObj.transform.localScale = new Vector3(200, 200, 200);
            magicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
            t01 = magicObj.transform.GetChild(0).gameObject;
            StartCoroutine("ChangeMagicQueue");
        }
        else
        {
            magicObj.SetActive(true);
        }
        #endregion


        mapName.text = _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_name;
        for (int i = 0; i < allNodeButtonList.Count; i++)
        {
            // With no scene progress, every node is enabled, no checkmark is shown and the effect
            // is hidden.
            if (MainPlayer.mainPlayer.currentSceneNodeId==0) //账户关卡进度为0时
            {
                allCheckmark[i].gameObject.SetActive(false);
                allNodeButtonList[i].isEnabled = true;
                magicObj.SetActive(false);
            }
            else
            {
                if (MainPlayer.mainPlayer.currentSelectMapId == MainPlayer.mainPlayer.currentMapId)
                {
                    // The reached node is the sixth character of currentSceneNodeId's decimal
                    // string. For example, if that character is "3", node 3 gets the checkmark and
                    // the effect, and nodes 4 and 5 are disabled.
                    if ((i + 1).ToString() == MainPlayer.mainPlayer.currentSceneNodeId.ToString().Substring(5, 1))
                    {
                        allCheckmark[i].gameObject.SetActive(true);
                        magicObj.transform.position = allNodeButtonList[i].transform.position;
                    }
                    else
                    {
                        allCheckmark[i].gameObject.SetActive(false);
                    }
                    if (i + 1 > int.Parse(MainPlayer.mainPlayer.currentSceneNodeId.ToString().Substring(5, 1)))
                    {
                        allNodeButtonList[i].isEnabled = false;
                    }
                    else
                    {
                        allNodeButtonList[i].isEnabled = true;
                    }
                }
                else
                {
                    // On any map other than the player's current one, nodes have no checkmark, the
                    // effect is hidden and every node is enabled.
                    allCheckmark[i].gameObject.SetActive(false);
                    magicObj.SetActive(false);
                    allNodeButtonList[i].isEnabled = true;
                }

            }
            // Stores the scene id from this map's points list as the button name. SceneNodeClick
            // relies on it with int.Parse, so points needs an entry for every node button.
            allNodeButtonList[i].gameObject.name = _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].points[i].ToString();
        }

        levelNeedLabel.gameObject.SetActive(false);
        // When the character level is below the map's map_lv, the requirement label is shown and
        // the first five nodes are disabled, overriding the states set above.
        if (MainPlayer.mainPlayer.charLevle < _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_lv)//等级不足时，同时刷新等级需求		
        {
            levelNeedLabel.gameObject.SetActive(true);
            levelNeedLabel.text = "Lv." + _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_lv;
            for (int i = 0; i < 5; i++)
            {
                allNodeButtonList[i].isEnabled = false;
            }
        }

        if (MainPlayer.mainPlayer.guideStepCount == 26)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(allNodeButtonList[0].transform, allNodeButtonList[0].transform.parent, 26);
           MainPlayer.mainPlayer.guideStepCount++;
        }
        // Step 35 points the guide at the close button, advances the step and tells gameCore's
        // GuideController to continue.
        if (MainPlayer.mainPlayer.guideStepCount==35)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(closeButton.transform, closeButton.transform.parent, 35);
            MainPlayer.mainPlayer.guideStepCount++;
            Globe.gameCore.SendMessage("GuideController");
        }

        // Background textures are cached in Globe.allBackGroundTexture by map_bg. On a miss, the
        // texture is loaded once from Resources under "adventureBg/" and added to the cache.
        if (Globe.allBackGroundTexture.ContainsKey(_BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_bg))
        {
            bgTexture.mainTexture = Globe.allBackGroundTexture[_BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_bg];
        }
        else
        {
            Texture2D newTexture = Resources.Load("adventureBg/" + _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_bg) as Texture2D;
            Globe.allBackGroundTexture.Add(_BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_bg, newTexture);
            bgTexture.mainTexture = newTexture;
        }
        
    }
    #endregion

    //因为预设里面是rquestQueue赋值不对，而窗口打开函数里面赋值后会被覆盖，所以此处重新赋值。
    private void LateUpdate()
    {
        StartCoroutine("ChangeMagicQueue");


    }
    private  IEnumerator ChangeMagicQueue()
    {
        // Waits 0.1 seconds before setting t01's first material render queue to the panel's
        // startingRenderQueue plus 3. This draws the effect just above that starting queue value.
        yield return new WaitForSeconds(0.1f);
       if (t01 != null)
       {
           t01.renderer.materials[0].renderQueue = gameObject.GetComponent<UIPanel>().startingRenderQueue + 3;
       }
    }

    private void SceneNodeClick(GameObject sender)
    {
        // The button name holds the scene id written by InitAdventurePanel. int.Parse throws if a
        // name is not numeric.
        MainPlayer.mainPlayer.currentSelectSceneId = int.Parse(sender.name);
        Globe.gameCore.SendMessage("AdventureNodeOpenController");
    }

    private void OnEnable()
    {
        // Guide step 54 points at the second node button when the panel reappears, then advances
        // the step.
        if (MainPlayer.mainPlayer.guideStepCount == 54)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(allNodeButtonList[1].transform, allNodeButtonList[1].transform.parent, 54);
            MainPlayer.mainPlayer.guideStepCount++;
        }

        // Repeats the level and progress locking of InitAdventurePanel for the first five nodes.
        // It leaves button names, the effect and the background untouched.
        if (MainPlayer.mainPlayer.charLevle < _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_lv)//等级不足时，同时刷新等级需求		
        {
            levelNeedLabel.gameObject.SetActive(true);
            levelNeedLabel.text = "Lv." + _BaseData.BaseData.dict_MapInfoConfig[MainPlayer.mainPlayer.currentSelectMapId].map_lv;
            for (int i = 0; i < 5; i++)
            {
                allNodeButtonList[i].isEnabled = false;
            }
        }
        else
        {
            levelNeedLabel.gameObject.SetActive(false);
            if (MainPlayer.mainPlayer.currentSelectMapId == MainPlayer.mainPlayer.currentMapId)
            {
                if (MainPlayer.mainPlayer.currentSceneNodeId == 0)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        allCheckmark[i].gameObject.SetActive(false);
                        allNodeButtonList[i].isEnabled = true;
                    }
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (i + 1 > int.Parse(MainPlayer.mainPlayer.currentSceneNodeId.ToString().Substring(5, 1)))
                        {
                            allNodeButtonList[i].isEnabled = false;
                        }
                        else
                        {
                            allNodeButtonList[i].isEnabled = true;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    allNodeButtonList[i].isEnabled = true;
                }
            }
        }
      
    }

    private void OnDisable()
    {
        // DontRequireReceiver keeps SendMessage from raising an error when no component on the
        // main panel handles RightFunctionOpen.
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }
}
