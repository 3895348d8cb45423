// The config bundle of a login and start mining.
using System.Globalization;
using System.IO;
using System.Linq;
using _BaseConfig;
using _BaseData;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds the game core from nothing twice: one test loads a config bundle from the per-test
/// streaming folder and checks the tables it fills, and the other opens the diggings and starts a
/// medium gold mine.
/// </summary>
public class ConfigAndMiningTests : GameTest
{
    /// <summary>
    /// Attached to the login panel so the test can see when the LoginSucceed message reaches that
    /// panel.
    /// </summary>
    class LoginPanelProbe : MonoBehaviour
    {
        public bool loginSucceed;
        void LoginSucceed() { loginSucceed = true; }
    }

    /// <summary>
    /// Rewrites text the same way as ScreenTest.Answer: single quotes become double quotes, and
    /// every OK, wherever it occurs, becomes the code the replies carry.
    /// </summary>
    static string Json(string text) { return text.Replace('\'', '"').Replace("OK", "f899139df5e1059396431415e770c6dd"); }

    // A bundle file read with XmlSerializer: ArrayOfX holding XArray with one record.
    static void WriteArray(string bundle, string name, string record)
    {
        // The inner element drops the ArrayOf prefix and adds Array, so ArrayOfMagicData wraps its
        // record in MagicDataArray.
        string array = name.Substring("ArrayOf".Length) + "Array";
        // The root declares the xsi namespace so that a record can pick a derived class with
        // xsi:type, and quotes are swapped last so callers can write single quotes.
        File.WriteAllText(Path.Combine(bundle, name + ".xml"), ("<" + name + " xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><"
            + array + ">" + record + "</" + array + "></" + name + ">").Replace('\'', '"'));
    }

    [Fact]
    public void ConfigBundleFillsTheTablesAndLoginCompleteFollows()
    {
        // The Player's config bundle (its minimal records), with this test's skill, magic and effect records.
        string name = Globe.StringEncryption("Config") + ".unity3d", bundle = Path.Combine(Host.streamingAssetsPath, name);
        Directory.CreateDirectory(bundle);
        // The Player's own config files are copied first, so the writes below replace only the
        // skill, magic and effect arrays and edit the pet file.
        foreach (string file in Directory.GetFiles(Path.Combine(Player.StreamingAssets, name)))
            File.Copy(file, Path.Combine(bundle, Path.GetFileName(file)));
        WriteArray(bundle, "ArrayOfMwSkillTemplate", "<MwSkillTemplate><SkillId>27010101</SkillId><Icon1>T1</Icon1><MagicID>5</MagicID>"
            + "<UsageType>SingleBeneficial</UsageType><TargetParam xsi:type='MwEffectTargetCircle'/></MwSkillTemplate>");
        WriteArray(bundle, "ArrayOfMagicData", "<MagicData><MagicID>5</MagicID><DoomAnimator><Effects><MagicEffect xsi:type='MagicEffect_Target'>"
            + "<DelayTime>0.5</DelayTime><FileName>T2</FileName><LifeTime>2</LifeTime></MagicEffect></Effects></DoomAnimator></MagicData>");
        WriteArray(bundle, "ArrayOfMwEffectTemplate", "<MwEffectTemplate><EffectId>3</EffectId><EffectIcon>buff</EffectIcon></MwEffectTemplate>");
        string pets = Path.Combine(bundle, "gxs_pet_conf.xml");
        // Pet 1's physical attack becomes 1.5 so that the comma-locale load below shows whether
        // the decimal is read as 1.5.
        File.WriteAllText(pets, File.ReadAllText(pets).Replace("pet_physicalattack=\"1\"", "pet_physicalattack=\"1.5\""));
        // Points the game's file root at this test's streaming folder, where the bundle was just
        // built.
        Globe.filePath = "file://" + Host.streamingAssetsPath + "/";
        GameObject core = CreateGameCore();
        // The probe goes on the controller's login panel before loading starts, so it is in place
        // when LoginSucceed arrives.
        LoginPanelProbe login = core.GetComponent<HttpRequrstController>().loginPanel.AddComponent<LoginPanelProbe>();
        Globe.BackGroundAudio = new GameObject("BackGroundAudio").AddComponent<AudioSource>();

        // On a device whose locale writes decimals with a comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // In de-DE the dot is a group separator, so a locale-sensitive float.Parse would not read
        // "1.5" as 1.5; the float asserts below depend on parsing that ignores the locale.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        core.SendMessage("LoadConfigAndUI");
        RunUntil(() => login.loginSucceed);
        CultureInfo.CurrentCulture = culture;

        // Assert.Equal compares sequences in order, so the item table must hold exactly these
        // three keys in this order.
        Assert.Equal(new[] { 1, 231002, 231003 }, BaseData.dict_ItemData.Keys);
        Assert.Equal(99, BaseData.dict_charUpLevelExp.Count);
        Assert.Equal(1.5f, BaseData.dict_PetConfig[1].physicalAttack);
        MwSkillTemplate skill = GameData.DictSkillTemplate[27010101];
        // Checks that the UsageType text maps to the enum value and that xsi:type picks the
        // MwEffectTargetCircle subclass.
        Assert.Equal(new object[] { "T1", eUsageType.SingleBeneficial, typeof(MwEffectTargetCircle) }, new object[] { skill.Icon1, skill.UsageType, skill.TargetParam.GetType() });
        MagicEffect effect = GameData.Dict_MagicID[skill.MagicID].DoomAnimator.Effects[0];
        // Skill 27010101's MagicID 5 leads to the written MagicData, whose first effect must come
        // out as MagicEffect_Target with 0.5 and 2 read correctly under de-DE.
        Assert.Equal(new object[] { typeof(MagicEffect_Target), 0.5f, "T2", 2f }, new object[] { effect.GetType(), effect.DelayTime, effect.FileName, effect.LifeTime });
        Assert.Equal("buff", GameData.DictEffectTemplate[3].EffectIcon);
    }

    [Fact]
    public void StartMiningSendsTheMineAndShowsIt()
    {
        MainView main = CreateMainScreen();
        // Config for mine 12002, the mine id that the scoopDiggings reply returns.
        BaseData.dict_DiggingsConfig[12002] = new DiggingsConf { max_resource = 7200, resource_output = 10 };
        BaseData.dict_vipPrivilegeConfig[0] = new VipPrivilegeConf { add_diggingsCount = 2 };
        BaseData.dict_diggingsScerchGoldConfig[0] = new DiggingsScerchGoldConf { scerch_cost = 100 };
        MainPlayer.mainPlayer.charLevle = 25;
        // The open reply describes no mine at work: diggings_id 0 and every count 0.
        Reply("opendiggings", Json("{'result':'OK','diggings':{'diggings_id':'0','my_resource':'0','lost_resource':'0','attack_num':'0','time':'0',"
            + "'search_char':{'defend_char1':'0','defend_char2':'0','defend_char3':'0','get_resource':'0','foe':'0','foeunion':'0','spar':'0','union_donate':'0'},"
            + "'diggings_num':'0','defend_char1':'0','defend_char2':'0','defend_char3':'0'}}"));
        // The scoop reply gives mine 12002 with 30 gained and 5 lost, which the labels below show
        // as +30 and -5.
        Reply("scoopDiggings", Json("{'result':'OK','diggings':{'diggings_id':'12002','my_resource':'30','lost_resource':'5'}}"));
        main.SendMessage("DiggingsOpen", main.gameObject);
        RunUntil(() => Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf);
        DiggingsView view = Globe.DiggingsPanel.GetComponent<DiggingsView>();
        Host.Frame();

        // Mine, then gold mine, then the medium size: choosing the size sends scoopDiggings, and
        // the wait ends when the size panel closes.
        Player.Click(view.mineButton.gameObject);
        Player.Click(view.goldMineButton.gameObject);
        Player.Click(view.mediumMineButton.gameObject);
        RunUntil(() => !view.selectDiggingsSizePanel.activeSelf);

        Assert.Equal("12002", Sent("scoopDiggings")["diggings_id"]);
        // 42 is the charID that CreateMainScreen signs in with.
        Assert.Equal("42", Sent("scoopDiggings")["char_id"]);
        Assert.Equal(12002, MainPlayer.mainPlayer.myMineDiggingsId);
        // The loading panel must be hidden again once the scoop reply has been handled.
        Assert.False(Globe.LoadingPanel.activeSelf);
        Assert.True(view.myMinePanel.activeSelf);
        Assert.Equal(new[] { "+30", "-5", "(12:00)", "0/22", "中型金矿" },
            new[] { view.myAllGoldLabel, view.myLoseLabel, view.surplusTimeLabel, view.plunderCountLabel, view.diggingsSizeLabel }.Select(l => l.text));
    }
}
