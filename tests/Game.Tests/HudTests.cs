// Main screen HUD: mute, the activity notice, the right-hand menu.
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Calls the NGUI listener's onClick delegate directly, with the object as its own sender, so
    /// the handler runs without a simulated touch.
    /// </summary>
    static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

    [Fact]
    public void MuteSilencesTheMusicAndIsKept()
    {
        MainView main = CreateMainScreen();
        Assert.Equal(1f, Globe.BackGroundAudio.volume);

        // The first click sets the music to zero and stores "true" under IsMute. The second click
        // below restores both, so each click flips the stored setting.
        Player.Click(main.muteUIToggle.gameObject);
        Assert.Equal(0f, Globe.BackGroundAudio.volume);
        Assert.Equal("true", PlayerPrefs.GetString("IsMute"));

        Player.Click(main.muteUIToggle.gameObject);
        Assert.Equal(1f, Globe.BackGroundAudio.volume);
        Assert.Equal("false", PlayerPrefs.GetString("IsMute"));
    }

    [Fact]
    public void ActivityNoticeIsReadShownAndClosedByItsOk()
    {
        // The notice table is served before the main screen is built, so the screen reads record 3
        // while it starts.
        Serve(7000, "ActivityNotice/110000.xml", "<RECORDS><RECORD notice_id='3' title='Sale' describe='Half price' image_name='sale'/></RECORDS>");
        MainView main = CreateMainScreen();

        Assert.Equal("Half price", _BaseData.BaseData.dict_ActicityNoticeConfig[3].describe);
        Transform shown = main.activityNoticeContentPanel.GetChild(0);
        Assert.Equal("Sale", shown.Find("TitleLabel").GetComponent<UILabel>().text);
        Assert.Equal("Half price", shown.Find("DescribeLabel").GetComponent<UILabel>().text);

        Host.Frame();
        Player.Click(main.activityNoticeOKButton.gameObject);
        Assert.False(main.activityNoticePanel.activeSelf);
    }

    [Fact]
    public void OpeningAPanelUnfoldsTheRightHandMenuAndClosingItFoldsIt()
    {
        MainView main = CreateMainScreen();
        // The task panel's data comes from this queued reply, which has all mark counters at zero.
        Reply("opentask", "{\"result\":\"f899139df5e1059396431415e770c6dd\",\"tasknode\":[0],\"mark\":{\"venturecount\":\"0\",\"arenacount\":\"0\",\"rewardcount\":\"0\","
            + "\"openboxcount\":\"0\",\"sectiontest_count\":\"0\",\"arenamax\":\"0\",\"diggingscount\":\"0\",\"attack_num\":\"0\",\"petlv\":\"0\",\"petquality\":\"0\",\"petgrade\":\"0\",\"petcount\":\"0\"}}");
        UIToggle open = main.uiPlay.GetComponent<UIToggle>();
        Assert.False(open.value);
        Click(main.taskTriggerButton.gameObject);
        Assert.True(open.value);
        // The task panel is loaded over several frames, so the test waits until it exists and the
        // loading panel is hidden before closing it.
        RunUntil(() => Globe.TaskPanel != null && !Globe.LoadingPanel.activeSelf);
        Host.Frame();

        // Closing the task panel is what must set the right-hand menu toggle back to false.
        Click(Globe.TaskPanel.GetComponent<TaskView>().closeButton.gameObject);

        Assert.False(open.value);
    }
}
