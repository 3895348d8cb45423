/*
 * Builds the scrolling list of task entries from the player's current task ids and handles
 * submitting and closing. TaskViewOpen clears earlier entries and clones one item per task that
 * passes the level and list-type filters. It names each item by whether IfTaskCanSubmit passes and
 * enables its submit button to match. Clicking a submit button sends its task id to the game core
 * through TaskSubmit. All views share one guide step counter on MainPlayer: opening, submitting
 * and closing each advance or act on it at fixed step values.
 */
using UnityEngine;
using _Message;
using _BaseData;
using System.Collections.Generic;

public class TaskView : MonoBehaviour {

    /// <summary>
    /// Prefab cloned once per shown task; it must carry an InitTaskItemView component, whose
    /// InitTaskItem returns the entry's submit button.
    /// </summary>
    public GameObject instanceObj;

    /// <summary>
    /// Holds the submit button of the item most recently built in TaskViewOpen; it is overwritten
    /// on every loop pass.
    /// </summary>
    private UIButton taskSubmitButton;

    public UIGrid grid;

    public UIButton closeButton;

    /// <summary>
    /// Task ids in display order, kept index-aligned with allTaskItemObj; both lists are cleared
    /// and refilled together on each refresh.
    /// </summary>
    public List<int> allTaskItemId = new List<int>();

    private List<GameObject> allTaskItemObj = new List<GameObject>();


    /// <summary>
    /// Moves the panel under the UI camera and resets its local position, scale and rotation, so it
    /// renders in that camera's space wherever it was spawned.
    /// </summary>
    private void Awake()
    {
        transform.gameObject.transform.parent = Globe.UICamera.transform;
        transform.gameObject.transform.localPosition = Vector3.zero;
        transform.gameObject.transform.localScale = new Vector3(1,1,1);
        transform.gameObject.transform.localEulerAngles = new Vector3(0,0,0);
    }
	// Use this for initialization
	void Start () {
        UIEventListener.Get(closeButton.gameObject).onClick += CloseButtonClick;
        // Only a clone with this exact object name rebuilds its list when
        // PublicStaticFunction._functionRefresh fires; other instances never subscribe.
        if (gameObject.name == "AcitvePanel(Clone)")
        {
            PublicStaticFunction._functionRefresh += TaskViewOpen;
        }
	}

    /// <summary>
    /// Scrolls the list back to the top each time the panel is shown by restoring the grid offset
    /// (0,37,0) and a zero clip offset.
    /// </summary>
    void OnEnable()
    {
        grid.transform.localPosition = new Vector3(0,37,0);
        grid.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    /// <summary>
    /// Rebuilds the whole list from MainPlayer.allTaskNode, then handles guide step 51 and resets
    /// the scroll position exactly as OnEnable does.
    /// </summary>
    void TaskViewOpen() {
        // Destroys the previous items first so that repeated refreshes do not stack duplicate
        // entries or duplicate click handlers.
        for(int i = 0;i < allTaskItemObj.Count;i++)
        {
            Destroy(allTaskItemObj[i]);
        }
        allTaskItemId.Clear();
        allTaskItemObj.Clear();
        
        for(int i = 0;i < MainPlayer.mainPlayer.allTaskNode.Count;i++)
        {
            if (MainPlayer.mainPlayer.taskOrAcitve == TaskOrAcitve.task)
            {
                // The task list shows every configured task whose taskType is not 3000 and whose
                // taskNeedLv the character level has reached; tasks of type 3000 belong only to
                // the other list.
                if (BaseData.dict_TaskConfig[MainPlayer.mainPlayer.allTaskNode[i]].taskType != 3000 && MainPlayer.mainPlayer.charLevle >= BaseData.dict_TaskConfig[MainPlayer.mainPlayer.allTaskNode[i]].taskNeedLv)
                {
                    GameObject item = (GameObject)Instantiate(instanceObj);
                    item.transform.parent = grid.transform;
                    item.transform.localScale = new Vector3(1, 1, 1);
                    item.transform.localPosition = new Vector3(0, 0, 0);
                    item.transform.localEulerAngles = new Vector3(0, 0, 0);
                    item.name = MainPlayer.mainPlayer.allTaskNode[i].ToString();
                    taskSubmitButton = item.GetComponent<InitTaskItemView>().InitTaskItem(MainPlayer.mainPlayer.allTaskNode[i]);
                    // The button gets the bare task id because TaskSubmit parses the id back from
                    // the button's name; the item itself gets a prefixed name below.
                    taskSubmitButton.name = MainPlayer.mainPlayer.allTaskNode[i].ToString();
                    // A prefix of "0" for submittable and "1" for unfinished tasks makes name
                    // order put ready tasks first whenever the grid sorts by name. For example,
                    // task 2501 becomes "02501" when ready and "12501" otherwise.
                    if (IfTaskCanSubmit(MainPlayer.mainPlayer.allTaskNode[i]))
                    {
                        item.name = "0" + MainPlayer.mainPlayer.allTaskNode[i].ToString();
                        taskSubmitButton.isEnabled = true;
                    }
                    else
                    {
                        item.name = "1" + MainPlayer.mainPlayer.allTaskNode[i].ToString();
                        taskSubmitButton.isEnabled = false;
                    }

                    allTaskItemId.Add(MainPlayer.mainPlayer.allTaskNode[i]);
                    allTaskItemObj.Add(item);
                    // The handler is added to a freshly cloned button, so each button carries
                    // exactly one TaskSubmit subscription.
                    UIEventListener.Get(taskSubmitButton.gameObject).onClick += TaskSubmit;
                    // At step 17 the guide only points at this button, and TaskSubmit advances the
                    // counter. At steps 61, 77 and 96 the counter advances as soon as the guide is
                    // shown.
                    if (MainPlayer.mainPlayer.guideStepCount == 17 && taskSubmitButton.name == "2501")
                    {
                        Globe.guide_View.NewPlayerGuide(taskSubmitButton.transform, taskSubmitButton.transform.parent, 17);
                    }
                    if (MainPlayer.mainPlayer.guideStepCount == 61 && taskSubmitButton.name == "1001")
                    {
                        Globe.guide_View.NewPlayerGuide(taskSubmitButton.transform, taskSubmitButton.transform.parent, 61);
                        MainPlayer.mainPlayer.guideStepCount += 1;
                    }
					if (MainPlayer.mainPlayer.guideStepCount == 77 && taskSubmitButton.name == "1002")
                    {
                        Globe.guide_View.NewPlayerGuide(taskSubmitButton.transform, taskSubmitButton.transform.parent, 77);
                        MainPlayer.mainPlayer.guideStepCount += 1;
                    }
                    if (MainPlayer.mainPlayer.guideStepCount == 96 && taskSubmitButton.name == "1003")
                    {
                        Globe.guide_View.NewPlayerGuide(taskSubmitButton.transform, taskSubmitButton.transform.parent, 96);
                        MainPlayer.mainPlayer.guideStepCount += 1;
                    }

                }
            }
            else
            {
                // The other mode shows only taskType 3000 entries that also meet the level
                // requirement. The steps that follow mirror the task branch, with a single guide
                // check at step 50.
                if (MainPlayer.mainPlayer.taskOrAcitve == TaskOrAcitve.acitve && BaseData.dict_TaskConfig[MainPlayer.mainPlayer.allTaskNode[i]].taskType == 3000 && MainPlayer.mainPlayer.charLevle >= BaseData.dict_TaskConfig[MainPlayer.mainPlayer.allTaskNode[i]].taskNeedLv)
                {
                    GameObject item = (GameObject)Instantiate(instanceObj);
                    item.transform.parent = grid.transform;
                    item.transform.localPosition = new Vector3(0, 0, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    item.transform.localEulerAngles = new Vector3(0, 0, 0);
                    item.name = MainPlayer.mainPlayer.allTaskNode[i].ToString();
                    taskSubmitButton = item.GetComponent<InitTaskItemView>().InitTaskItem(MainPlayer.mainPlayer.allTaskNode[i]);
                    taskSubmitButton.name = MainPlayer.mainPlayer.allTaskNode[i].ToString();
                    if (IfTaskCanSubmit(MainPlayer.mainPlayer.allTaskNode[i]))
                    {
                        item.name = "0" + MainPlayer.mainPlayer.allTaskNode[i].ToString();
                        taskSubmitButton.isEnabled = true;
                    }
                    else
                    {
                        item.name = "1" + MainPlayer.mainPlayer.allTaskNode[i].ToString();
                        taskSubmitButton.isEnabled = false;
                    }
                    allTaskItemId.Add(MainPlayer.mainPlayer.allTaskNode[i]);
                    allTaskItemObj.Add(item);
                    UIEventListener.Get(taskSubmitButton.gameObject).onClick += TaskSubmit;
                    if (MainPlayer.mainPlayer.guideStepCount == 50 && taskSubmitButton.name == "3102")
                    {
                        Globe.guide_View.NewPlayerGuide(taskSubmitButton.transform, taskSubmitButton.transform.parent, 50);
                    }
                }
            }
            // Flags the grid to lay out its children again; it is set on every pass, even when the
            // current task was filtered out.
            grid.repositionNow = true;
        }

        // Step 51 is reached by submitting at step 50. The guide moves from the list to the close
        // button and advances the counter to 52 for CloseButtonClick.
        if(MainPlayer.mainPlayer.guideStepCount == 51)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(closeButton.transform, closeButton.transform.parent, 51);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        grid.transform.localPosition = new Vector3(0, 37, 0);
        grid.GetComponent<UIPanel>().clipOffset = Vector2.zero;

    }


    //任务提交
    private void TaskSubmit(GameObject sender)
    {
        // Only guide steps 17 and 50 advance here; at 17 it becomes 18 and then fails the second
        // check, so a single click never advances twice.
        if (MainPlayer.mainPlayer.guideStepCount == 17)
        {
            MainPlayer.mainPlayer.guideStepCount +=1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 50)
        {
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        // Shows the loading panel, stores the clicked task id from the button name, and lets the
        // game core's TaskSubmitController handle the submission by message.
        Globe.LoadingPanel.SetActive(true);
        MainPlayer.mainPlayer.completeTaskId = int.Parse(sender.name);
        Globe.gameCore.SendMessage("TaskSubmitController");
        // Tasks with condition type 2007 also open a browser page built from the server address
        // and the player's id, name and sex as query parameters.
        if (BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].condition_type == 2007)
        {
            Application.OpenURL(Globe.serverListIp + ":7001/pop/index.php/home/index/index?user_id=" + MainPlayer.mainPlayer.user_ID + "&cha_name=" + MainPlayer.mainPlayer.charName + "&sex=" + MainPlayer.mainPlayer.charSex);
        }
    }


    //判断任务是否可以提交
    private bool IfTaskCanSubmit(int _taskId)
    {
        // Compares one player counter against the task's condition_count, chosen by
        // condition_type. Most types pass at or above the count. A missing task id throws from the
        // dictionary lookup.
        switch (BaseData.dict_TaskConfig[_taskId].condition_type)
        {
            case 1000:
                if (MainPlayer.mainPlayer.charLevle >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1001:
                // Scene condition passes outright when the scene node id is 0. Otherwise it needs
                // a strictly greater id: with count 5, node 6 passes and node 5 fails.
                if (MainPlayer.mainPlayer.currentSceneNodeId == 0)
                {
                    return true;
                }
                if (MainPlayer.mainPlayer.currentSceneNodeId > BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1002:
                if (MainPlayer.mainPlayer.petMaxLv >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1003:
                if (MainPlayer.mainPlayer.petMaxQuality >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1004:
                if (MainPlayer.mainPlayer.petMaxGrade >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1005:
                if (MainPlayer.mainPlayer.petCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1006:
                // Arena rank passes when it is at or below the count. For example, best rank 3
                // against count 10 passes, while rank 12 fails.
                if (MainPlayer.mainPlayer.arenaMaxRank <= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 1007:
                if (MainPlayer.mainPlayer.battleWinCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2000:
                if (MainPlayer.mainPlayer.ventureTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2001:
                if (MainPlayer.mainPlayer.arenaTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2002:
                if (MainPlayer.mainPlayer.rewardTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2003:
                if (MainPlayer.mainPlayer.openBoxTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            // Types 2004 and 2007 need no counter and are always submittable.
            case 2004:
                return true;
            case 2005:
                if (MainPlayer.mainPlayer.addPowerCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2006:
                if (MainPlayer.mainPlayer.sectionTestTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2007:
				return true;
            case 2008:
                if (MainPlayer.mainPlayer.diggingsTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            case 2009:
                if (MainPlayer.mainPlayer.plunderTaskCount >= BaseData.dict_TaskConfig[_taskId].condition_count)
                {
                    return true;
                }
                break;
            // Unlisted condition types fall through to false, so their submit button stays
            // disabled.
            default:
                break;
        }
        return false;
    }


    //关闭任务面板
    private void CloseButtonClick(GameObject sender)
    {
        
        // The panel is not hidden here; the main panel is only asked to reopen its right-side
        // functions, and nothing fails if no receiver exists.
        Globe.MainPanel.SendMessage("RightFunctionOpen",SendMessageOptions.DontRequireReceiver);
        // Step 52 is set when the list opens at step 51; it advances to 53 and hands the next
        // guide step to the main panel.
        if (MainPlayer.mainPlayer.guideStepCount == 52)
        {
            MainPlayer.mainPlayer.guideStepCount ++;
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
    }

    void OnDisable()
    {
        
    }

    void OnDestroy()
    {
        // Runs on every instance; removing a handler that was never added leaves the event
        // unchanged.
        PublicStaticFunction._functionRefresh -= TaskViewOpen;
    }
}
