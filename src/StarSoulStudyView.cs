/*
 * A panel that attaches itself under the UI camera and turns button clicks into requests to
 * Globe.gameCore, setting MainPlayer.mainPlayer.starSoulStudyCount first when it is needed and
 * showing the loading panel before each request. OpenSucceed hides the loading panel and redraws
 * the slot icons, experience bar and gold from MainPlayer.mainPlayer.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using UnityEngine;

public class StarSoulStudyView : MonoBehaviour
{
    /// <summary>
    /// OpenSucceed reads currentHaveStudySoul at each index of this list, so that array must be at
    /// least as long as the list.
    /// </summary>
    public List<UISprite> starSoulIcon;
    public UILabel goldLabel;
    public UIButton oneButton;
    public UIButton tenButton;
    public UISlider expSlider;
    public UILabel expLabel;
    public UILabel describeLabel;
    public UIButton closeButton;
    public UIButton refreshButton;
    /// <summary>
    /// Resetting the local transform puts the panel at the camera's origin with unit scale and no
    /// rotation, wherever it was created.
    /// </summary>
    void Awake()
    {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }
    void Start()
    {
        UIEventListener.Get(closeButton.gameObject).onClick += CloseView;
        UIEventListener.Get(oneButton.gameObject).onClick += OneButtonClick;
        UIEventListener.Get(tenButton.gameObject).onClick += TenButtonClick;
        UIEventListener.Get(refreshButton.gameObject).onClick += RefreshButtonClick;
    }

    private void RefreshButtonClick(GameObject go)
    {
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("StarSoulRefreshController");

    }
    private void TenButtonClick(GameObject go)
    {
        // The count is written before the message is sent, so it is already set when the
        // controller is asked to act.
        MainPlayer.mainPlayer.starSoulStudyCount = 10;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("StarSoulStudyController");
    }
    private void OneButtonClick(GameObject go)
    {
        MainPlayer.mainPlayer.starSoulStudyCount = 1;
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("StarSoulStudyController");
    }
    private void CloseView(GameObject go)
    {
        // This only deactivates the panel; it stays under the UI camera.
        gameObject.SetActive(false);
    }

    private void OpenSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        // Slot value 0 shows the locked sprite and 1 the open sprite; any other value is a key
        // into dict_StarSoulStudyConfig for its icon.
        for (int i = 0; i < starSoulIcon.Count; i++)
        {
            if (MainPlayer.mainPlayer.currentHaveStudySoul[i] == 0)
            {
                starSoulIcon[i].spriteName = "xinghun_locked";
            }
            else if (MainPlayer.mainPlayer.currentHaveStudySoul[i] == 1)
            {
                starSoulIcon[i].spriteName = "xinghun_open";
            }
            else
            {
                starSoulIcon[i].spriteName = _BaseData.BaseData.dict_StarSoulStudyConfig[MainPlayer.mainPlayer.currentHaveStudySoul[i]].soul_icon;
            }
        }

        // The first slot still at 0 or 1 sets the cap: slot 0 gives 800, slot 1 gives 1000, and so
        // on. For slots [5,1,0,0] and 500 experience, this shows "500/1000" with the slider at
        // 0.5.
        if (MainPlayer.mainPlayer.currentHaveStudySoul[0] == 0 || MainPlayer.mainPlayer.currentHaveStudySoul[0] ==1)
        {
            expLabel.text = MainPlayer.mainPlayer.currentStudySoulExp + "/800";
            expSlider.value = MainPlayer.mainPlayer.currentStudySoulExp / 800f;
        }
        else if (MainPlayer.mainPlayer.currentHaveStudySoul[1] == 0 || MainPlayer.mainPlayer.currentHaveStudySoul[1] == 1)
        {
            expLabel.text = MainPlayer.mainPlayer.currentStudySoulExp + "/1000";
            expSlider.value = MainPlayer.mainPlayer.currentStudySoulExp / 1000f;
        }
        else if (MainPlayer.mainPlayer.currentHaveStudySoul[2] == 0 || MainPlayer.mainPlayer.currentHaveStudySoul[2] == 1)
        {
            expLabel.text = MainPlayer.mainPlayer.currentStudySoulExp + "/1200";
            expSlider.value = MainPlayer.mainPlayer.currentStudySoulExp / 1200f;
        }
        else if (MainPlayer.mainPlayer.currentHaveStudySoul[3] == 0 || MainPlayer.mainPlayer.currentHaveStudySoul[3] == 1)
        {
            expLabel.text = MainPlayer.mainPlayer.currentStudySoulExp + "/1400";
            expSlider.value = MainPlayer.mainPlayer.currentStudySoulExp / 1400f;
        }
        else
        {
            // When the first four slots all hold config keys, no cap applies, so the label is
            // cleared and the bar is shown full.
            expLabel.text = string.Empty;
            expSlider.value = 1f;
        }
        goldLabel.text = MainPlayer.mainPlayer.charGoldCoinCount.ToString();
    }
}
