// Main screen HUD (JOBS.md B, 8-10): mute, the activity notice, the right-hand menu.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    // The main screen as its prefab gives it, under the UI camera with the tips panel; Start runs on the first frame.
    static MainView Hud()
    {
        Globe.UICamera = new GameObject("UICamera");
        Globe.LoadingPanel = new GameObject("LoadingPanel");
        Globe.BackGroundAudio = new GameObject("BackGroundAudio").AddComponent<AudioSource>();
        Globe.tipsPanel = new GameObject("TipsPanel");
        Globe.tipsPanel.transform.parent = Globe.UICamera.transform;
        foreach (string name in new[] { "Label", "CancelButton", "OkButton", "CloseButton" })
            new GameObject(name).transform.parent = Globe.tipsPanel.transform;
        Globe.tipsPanel.transform.Find("Label").gameObject.AddComponent<UILabel>();
        CreateGameCore();
        GameObject panel = new GameObject("MainPanel");
        panel.SetActive(false);
        MainView main = panel.AddComponent<MainView>();
        main.payItemList = new List<InitEquipItemView>();
        main.uiPlay.gameObject.AddComponent<UIToggle>();
        main.activityNoticePanel.SetActive(false);
        panel.SetActive(true);
        return main;
    }

    [Fact]
    public void MuteSilencesTheMusicAndIsKept()
    {
        MainView main = Hud();
        Host.Frame();
        Assert.Equal(1f, Globe.BackGroundAudio.volume);

        main.muteUIToggle.value = false;
        UIEventListener.Get(main.muteUIToggle.gameObject).onClick(main.muteUIToggle.gameObject);

        Assert.Equal(0f, Globe.BackGroundAudio.volume);
        Assert.Equal("true", PlayerPrefs.GetString("IsMute"));
    }

    [Fact]
    public void ActivityNoticeIsReadAndShown()
    {
        Serve(7000, "ActivityNotice/110000.xml", "<RECORDS><RECORD notice_id='3' title='Sale' describe='Half price' image_name='sale'/></RECORDS>");
        MainView main = Hud();
        GameObject notice = main.activityNoticeObj;
        notice.AddComponent<UITexture>();
        foreach (string name in new[] { "TitleLabel", "DescribeLabel" })
            new GameObject(name).AddComponent<UILabel>().transform.parent = notice.transform;

        RunUntil(() => main.activityNoticePanel.activeSelf);

        Assert.Equal("Half price", _BaseData.BaseData.dict_ActicityNoticeConfig[3].describe);
        Transform shown = main.activityNoticeContentPanel.GetChild(0);
        Assert.Equal("Sale", shown.Find("TitleLabel").GetComponent<UILabel>().text);
        Assert.Equal("Half price", shown.Find("DescribeLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ClosingAPanelFoldsTheRightHandMenu()
    {
        MainView main = Hud();
        Host.Frame();
        UIToggle open = main.uiPlay.GetComponent<UIToggle>();
        open.value = true;

        main.SendMessage("RightFunctionOpen");

        Assert.False(open.value);
    }
}
