/*
 * Runs a two-step purchase dialog for reward counts. AddPanelOpen fills the first panel from how
 * many counts can still be bought. The buy-one button requests a single count, and the buy-all
 * button opens a second panel showing the remaining quantity and its cost. Both purchases store
 * MainPlayer.requestAddCount and message AddPlunderCountController on the game core behind the
 * loading panel. AddRewardCountSucceed then removes the loading panel and closes both panels.
 */
using UnityEngine;
using AssemblyCSharp;
using _BaseData;

public class AddCountView : MonoBehaviour {

    public GameObject addPanelOne;
    public GameObject addPanelTwo;

    public UIButton addOneButton;
    public UIButton addAllButton;
    public UIButton addAllOkButton;

    public UILabel addPanelOneContentLabel;

    public UILabel addPanelTwoTitleLabel;
    public UILabel addPanelTwoNeedLabel;
    public UILabel addPanelTwoGetLabel;

    public UIButton closeAddPanelButton;

    void Awake()
    {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

	// Use this for initialization
	void Start () {
        UIEventListener.Get(addOneButton.gameObject).onClick += AddOneButtonClick;
        UIEventListener.Get(addAllButton.gameObject).onClick += AddAllButtonClick;
        UIEventListener.Get(addAllOkButton.gameObject).onClick += AddAllOkButtonClick;
        UIEventListener.Get(closeAddPanelButton.gameObject).onClick += CloseAddPanel;
	}

    private void CloseAddPanel(GameObject sender)
    {
        this.addPanelTwo.SetActive(false);
        this.addPanelOne.SetActive(false);
    }

    /// <summary>
    /// Only the reward purchase type rewrites the text and buttons; other types open the first
    /// panel unchanged. For example, canAddCount 20 with addRewardCount 20 leaves nothing to buy,
    /// so both buttons are disabled.
    /// </summary>
    private void AddPanelOpen(int canAddCount)
    {
        if (MainPlayer.mainPlayer.addType == AddGoldOrPowerType.reward)
        {
            if ((canAddCount - MainPlayer.mainPlayer.addRewardCount) > 0)
            {
                addPanelOneContentLabel.text = "消费[00ffff]20[-]钻石购买悬赏次数[00ffff]1[-]次，是否继续？(今日已购买[00ffff]" + MainPlayer.mainPlayer.addRewardCount + "/20[-]次)";
                addOneButton.isEnabled = true;
                addAllButton.isEnabled = true;
            }
            else
            {
                addPanelOneContentLabel.text = "本日可购买次数已用完。";
                addOneButton.isEnabled = false;
                addAllButton.isEnabled = false;
            }
        }
        addPanelTwo.SetActive(false);
        this.addPanelOne.SetActive(true);
    }

    private void AddOneButtonClick(GameObject sender)
    {
        MainPlayer.mainPlayer.requestAddCount = 1;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("AddPlunderCountController");
    }

    private void AddAllButtonClick(GameObject sender)
    {
        if (MainPlayer.mainPlayer.addType == AddGoldOrPowerType.reward)
        {
            // The remaining count is 20 minus addRewardCount, at 20 each. With addRewardCount 5,
            // the title and get label show 15 and the cost label shows 300.
            addPanelTwoTitleLabel.text = "[000000]连续购买悬赏次数[e60012]" + (20 - MainPlayer.mainPlayer.addRewardCount) + "[-]次[-]";
            addPanelTwoGetLabel.text = (20 - MainPlayer.mainPlayer.addRewardCount).ToString();
            addPanelTwoNeedLabel.text = ((20 - MainPlayer.mainPlayer.addRewardCount) * 20).ToString();

            MainPlayer.mainPlayer.requestAddCount = 20 - MainPlayer.mainPlayer.addRewardCount;
        }
        addPanelTwo.SetActive(true);
    }

    /// <summary>
    /// Sends the requestAddCount that AddAllButtonClick stored; nothing is recomputed here.
    /// </summary>
    private void AddAllOkButtonClick(GameObject sender)
    {
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("AddPlunderCountController");
    }

    private void AddRewardCountSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        this.addPanelTwo.SetActive(false);
        this.addPanelOne.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
