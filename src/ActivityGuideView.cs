/*
 * Builds a list of guide entries for whichever category tab is clicked, and sends a click on an
 * entry to the matching screen of the main panel. A tab click rebuilds the list from the activity
 * guide config and names each row by its activity id. A click on an entry uses that id to pick the
 * screen, then hides this panel once the player's level reaches the entry's openLv. Hiding the
 * panel sends RightFunctionOpen to the main panel.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ActivityGuideView : MonoBehaviour
{
    public List<UIButton> allActivityGuideButton;
    /// <summary>
    /// Rows now shown, keyed by activity id; emptied and refilled on every tab click.
    /// </summary>
    private Dictionary<int, GameObject> allActivityItemDict = new Dictionary<int, GameObject>();
    public GameObject instanceObj;
    public Transform contentPanel;
    public UIGrid grid;
    void Awake()
    {
        // Parents the panel to the UI camera and resets its local transform, so it sits at the
        // camera's origin at unit scale wherever it was created.
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    void Start()
    {
        for(int i=0;i<allActivityGuideButton.Count;i++)
        {
            // All tabs share one handler; the tab's GameObject name is the category text matched
            // against config entries.
            UIEventListener.Get(allActivityGuideButton[i].gameObject).onClick += ActivityGuideButtonClick;
        }
    }
    void ActivityGuideButtonClick(GameObject sender)
    {
        // Every row built for the previous tab is destroyed before the dictionary is cleared, so
        // no rows are left over after a tab switch.
        List<int> tempKey=new List<int>(allActivityItemDict.Keys);
        for (int j = 0; j < tempKey.Count; j++)
        {
            Destroy(allActivityItemDict[tempKey[j]]);
        }
        allActivityItemDict.Clear();
        foreach (var v in _BaseData.BaseData.dict_ActivityGuideConfig)
        {
            // Substring match: an entry appears under every tab whose name occurs anywhere in its
            // activity_type.
            if(v.Value.activity_type.IndexOf(sender.name)!=-1)
            {
                GameObject activityGuideItemObj = (GameObject)UnityEngine.Object.Instantiate(instanceObj);
                activityGuideItemObj.transform.parent = contentPanel;
                activityGuideItemObj.transform.localScale = new Vector3(1, 1, 1);
                activityGuideItemObj.transform.localPosition = new Vector3(0, 2048, 0);
                activityGuideItemObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                activityGuideItemObj.name = v.Value.activity_id + "";
                UIButton activityGuideButton = activityGuideItemObj.GetComponent<InitActivityGuideItemView>().InitActivityItem(v.Value);
                // GoActivity reads this name both to pick the screen and to look up openLv.
                activityGuideButton.name = v.Value.activity_id + "";
                UIEventListener.Get(activityGuideButton.gameObject).onClick += GoActivity;
                allActivityItemDict.Add(v.Value.activity_id, activityGuideItemObj);
                grid.repositionNow = true;
            }
        }
    }
    void GoActivity(GameObject sender)
    {
        // Several ids open the same screen, such as 2001 and 2002. An id with no case opens
        // nothing but still goes through the level check below.
        switch (sender.name) 
        {
            case "1001":
                Globe.MainPanel.GetComponent<MainView>().AdventureTriggerButtonClick(null);
                break;
            case "1002":
                Globe.MainPanel.GetComponent<MainView>().RewardTriggerButtonClick(null);
                break;
            case "1003":
                Globe.MainPanel.GetComponent<MainView>().BlastQuestRelatedOpen(null);
                break;
            case "2001":
                Globe.MainPanel.GetComponent<MainView>().DiggingsOpen(null);
                break;
            case "2002":
                Globe.MainPanel.GetComponent<MainView>().DiggingsOpen(null);
                break;
            case "2003":
                Globe.MainPanel.GetComponent<MainView>().ArenaTriggerButtonClick(null);
                break;
            case "2004":
                Globe.MainPanel.GetComponent<MainView>().BoxingMatchTriggerButtonClick(null);
                break;
            case "3001":
                Globe.MainPanel.GetComponent<MainView>().BoxTriggerButtonClick(null);
                break;
            case "3002":
                Globe.MainPanel.GetComponent<MainView>().ShopTriggerButtonClick(null);
                break;
            case "3003":
                Globe.MainPanel.GetComponent<MainView>().MallOpen(null);
                break;
            case "4001":
                Globe.MainPanel.GetComponent<MainView>().UnionOpen(null);
                break;
            case "4002":
                Globe.MainPanel.GetComponent<MainView>().UnionOpen(null);
                break;
            case "4003":
                Globe.MainPanel.GetComponent<MainView>().UnionOpen(null);
                break;
        }
        // The button name must parse to an id present in the config, or this throws. The panel
        // stays open while the player's level is below openLv, for example level 9 against openLv
        // 10.
        if (MainPlayer.mainPlayer.charLevle >= _BaseData.BaseData.dict_ActivityGuideConfig[int.Parse(sender.name)].openLv)
        {
            this.gameObject.SetActive(false);
        }
    }

    void ActivityGuideOpen()
    {
        // Sets the toggle to mark the first tab as selected, then calls the handler directly to
        // build that tab's list.
        allActivityGuideButton[0].GetComponent<UIToggle>().value = true;
        ActivityGuideButtonClick(allActivityGuideButton[0].gameObject);//表示活动指引
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        // DontRequireReceiver avoids an error if nothing on the main panel handles the message.
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }
}
