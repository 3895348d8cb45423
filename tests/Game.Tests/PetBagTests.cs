// Pet bag, and the rules it rests on: SyncPet, the grade, strengthen and evolve rules.
using System.Collections.Generic;
using System.Linq;
using _BaseConfig;
using _BaseData;
using LitJson;
using UnityEngine;
using Xunit;

public class PetBagTests : GameTest
{
    /// <summary>
    /// Start of every reply text: the result field with the value this suite's replies carry. Each
    /// use appends more fields and the closing brace.
    /// </summary>
    const string OK = "{\"result\":\"f899139df5e1059396431415e770c6dd\"";
    /// <summary>
    /// The ids of the four slot items. The constructor puts all four in each quality list, so the
    /// same item fits a slot at every quality.
    /// </summary>
    static readonly int[] Slots = { 101, 102, 103, 104 };
    readonly MainView main;
    /// <summary>
    /// Tips shown during a test, from TipsOf. The refusal test reads the first string of each.
    /// </summary>
    readonly List<List<string>> tips;

    public PetBagTests()
    {
        main = CreateMainScreen();
        tips = TipsOf(main);
        // The pet types of the pet bag's list, whose four slots take items 101-104 at every quality; tables that differ by level and grade.
        foreach (int type in new[] { 1001, 1002, 2001, 2002 })
        {
            // Each type's stone is item type+2000, so 1001 uses 3001 and 1002 uses 3002. Ten
            // stones call the pet.
            BaseData.dict_PetConfig[type] = new PetCard { type = type, name = "Pet" + type, petIcon = "icon", petStoneId = type + 2000, petStoneNeedCount = 10, grade = 1 };
            QualityDemand demand = new QualityDemand();
            // Only qualities 1, 2, 4 and 10 get slot lists, which covers every quality these tests
            // give a pet.
            foreach (List<int> list in new[] { demand.qualityList1, demand.qualityList2, demand.qualityList4, demand.qualityList10 })
                list.AddRange(Slots);
            BaseData.dict_QualityDemandConfig[type] = demand;
        }
        // Only type 1001 has a skill, Bite, which the skill tip and the evolve panel's new-skill
        // label show.
        BaseData.dict_PetConfig[1001].skillList.Add(27020101);
        GameData.DictSkillTemplate[27020101] = new MwSkillTemplate { SkillId = 27020101, Icon1 = "bite", SkillName = "Bite" };
        // Slot item 101 gets type 1101, item 102 gets type 1102, and so on.
        foreach (int id in Slots) Item(id, 1000 + id);
        for (int i = 0; i < 100; i++)
        {
            // The stones needed grow by ten per grade: grade 0 needs 20 and grade 1 needs 30.
            // Every level needs 100 exp. The strengthen cost rate is a quarter of the level, for
            // example 1 at level 4 and 2.5 at level 10.
            BaseData.dict_UpGradeStoneCount[i] = 20 + 10 * i;
            BaseData.dict_petUpLevelExp[i] = 100;
            BaseData.dict_ietmStrongConfig[i] = new ItemStrongConf { cost_rate = i / 4f };
        }
    }

    static void Item(int id, int type)
    {
        // Every item is quality 1 and level 1, priced 100. The strengthen prices checked below are
        // 100 times the cost rate of the next level.
        BaseData.dict_ItemData[id] = new ItemDataConfig { itemID = id, itemType = type, itemIcon = "i" + id, itemQuality = 1, itemLv = 1, itemPrice = 100 };
    }

    /// <summary>
    /// Accepts a widget or a transform and clicks its game object.
    /// </summary>
    static void Click(Component button)
    {
        Click(button.gameObject);
    }

    static void Click(GameObject button)
    {
        UIEventListener.Get(button).onClick(button);
    }

    // The pet bag opened from the main screen's pet button, the server sending these pets, the first one picked.
    PetBagView Opened(params string[] pets)
    {
        // The pets come only from this reply, so each test sets the player's pets through this
        // call.
        Reply("openpetbag", OK + ",\"pet\":[" + string.Join(",", pets) + "]}");
        Click(main.petInfoTriggerButton);
        RunUntil(() => Globe.PetBagPanel != null && Globe.PetBagPanel.activeSelf);
        Host.Frame();
        PetBagView bag = Globe.PetBagPanel.GetComponent<PetBagView>();
        // Rows of owned pets are named "00" followed by the id, so "005" is pet 5. The first key
        // of allPetCard is the pet picked.
        Click(bag.grid.transform.Find("00" + MainPlayer.mainPlayer.allPetCard.Keys.First()));
        return bag;
    }

    /// <summary>
    /// Pet 5 of type 1001 at level 20, wearing items 101-104 all at one strength. Extra fields
    /// follow these, and tests pass overrides such as grade4=9 this way.
    /// </summary>
    static string Equipped(int strength, params string[] more)
    {
        return Pet(5, 1001, new[] { "pet_lv=20", "item_id1=101", "item_id2=102", "item_id3=103", "item_id4=104",
            "grade1=" + strength, "grade2=" + strength, "grade3=" + strength, "grade4=" + strength }.Concat(more).ToArray());
    }

    [Fact]
    public void OpenPetBagShowsThePetsAndThePetThatCanBeCalled()
    {
        // 12 stones of item 3002 reach type 1002's count of 10, so that type can be called.
        MainPlayer.mainPlayer.allEquipID[3002] = 12;

        PetBagView bag = Opened(Pet(5, 1001, "pet_lv=3"));

        Assert.Equal("42", Sent("openpetbag")["char_id"]);
        Assert.Equal(3, MainPlayer.mainPlayer.allPetCard[5].levle);
        // Pet 5 comes first, then type 1002, whose row name differs as the callable one, then the
        // two types that are short of stones.
        Assert.Equal(new[] { "005", "011002", "002001", "002002" }, bag.petItemList.Select(item => item.name));
        Assert.Equal("[ffffff]3[-]", bag.petItemList[0].GetComponent<InitPetItemView>().level.text);
        Assert.Equal(new[] { false, true, false, false }, bag.ccanCallAnimationObj.Select(o => o.activeSelf));
        Assert.True(bag.leftPanel.activeSelf);
    }

    [Fact]
    public void PetInfoShowsItsStonesAttributesAndSkills()
    {
        MainPlayer.mainPlayer.allEquipID[3001] = 12;
        PetBagView bag = Opened(Pet(5, 1001, "pet_lv=3", "pet_exp=40", "pet_hpmax=900", "pet_tactical=120"));

        Assert.Equal("120", bag.leftPanelTacticalLabel.text);
        // 12 stones of item 3001 against 20, the amount grade 0 needs.
        Assert.Equal("12/20", bag.leftPanelSoilStoneLabel.text);
        Click(bag.leftAttributeButton);
        // Exp 40 is shown against the 100 each level needs.
        Assert.StartsWith("[fbff96]经验：[-]40/100[fbff96]\n血量上限：[-]900", bag.attributeLabel.text);
        Click(bag.leftPanelSkillList[0]);
        Assert.Equal("Bite", bag.skillTipsName.text);
        Assert.True(bag.skillTips.activeSelf);
    }

    [Fact]
    public void RaisingTheGradeSpendsTheStonesAndShowsBeforeAndAfter()
    {
        // 25 stones. The reply's bag entry sets item 3001 to 5, and grade 1 then needs 30, so the
        // label reads 5/30 and the button is disabled.
        MainPlayer.mainPlayer.allEquipID[3001] = 25;
        PetBagView bag = Opened(Pet(5, 1001, "pet_hpmax=900"));
        Reply("addgrade", OK + ",\"pet\":[" + Pet(5, 1001, "pet_grade=1", "pet_hpmax=950") + "],\"bag\":[3001,5]}");

        // For an owned pet this button raises the grade. For a type not yet called it calls the
        // pet, as the summoning test shows.
        Click(bag.leftCallPetOrAddGrade);
        RunUntil(() => bag.gradeUpSucceedObj.activeSelf);

        Assert.Equal("5", Sent("addgrade")["pet_id"]);
        // Before shows grade 0 and hp 900. After shows grade 1 and hp 950, from the reply's pet.
        Assert.Equal(new[] { "0", "900" }, bag.gradeUpBeforeLabel.Take(2).Select(l => l.text));
        Assert.Equal(new[] { "1", "950" }, bag.gradeUpLabel.Take(2).Select(l => l.text));
        Assert.Equal("5/30", bag.leftPanelSoilStoneLabel.text);
        Assert.False(bag.leftCallPetOrAddGrade.isEnabled);
    }

    [Fact]
    public void SummoningSpendsTheStonesAndCardsTheNewPet()
    {
        MainPlayer.mainPlayer.allEquipID[3001] = 12;
        PetBagView bag = Opened(Pet(6, 1002));
        // Row "011001" is type 1001, which can be called with 12 of its 10 stones.
        Click(bag.grid.transform.Find("011001"));
        // The reply leaves two stones, so the label reads 2/20 once pet 5 exists at grade 0.
        Reply("callpet", OK + ",\"pet\":[" + Pet(5, 1001, "pet_tactical=80") + "],\"bag\":[3001,2]}");

        Click(bag.leftCallPetOrAddGrade);
        RunUntil(() => Globe.GetNewPetPanel != null && Globe.GetNewPetPanel.activeSelf);

        Assert.Equal("1001", Sent("callpet")["pet_type"]);
        // The new pet becomes the selected one, and the same button now carries the grade label.
        Assert.Equal(5, MainPlayer.mainPlayer.petBagCurrentSelectPet);
        Assert.Equal(new[] { "005", "006", "002001", "002002" }, bag.petItemList.Select(item => item.name));
        Assert.Equal(new[] { "[3d2502]升 阶[-]", "80", "2/20" },
            new[] { bag.leftCallPetOrAddGrade.transform.Find("Label").GetComponent<UILabel>(), bag.leftPanelTacticalLabel, bag.leftPanelSoilStoneLabel }.Select(l => l.text));
        Assert.False(bag.leftCallPetOrAddGrade.isEnabled);
        Assert.Equal("[ffffff]Pet1001[-]", Globe.GetNewPetPanel.GetComponent<GetNewPetView>().petCardView.petCardName.text);
    }

    [Fact]
    public void AnItemHeldIsPutOnTheSlot()
    {
        // Holding one item 101 gives slot 0 the label checked below.
        MainPlayer.mainPlayer.allEquipID[101] = 1;
        PetBagView bag = Opened(Pet(5, 1001));
        Assert.Equal("可装备", bag.leftPanelEquipIsInValidLabel[0].text);
        // The reply's empty bag clears the held items, and its pet wears item 101 with tactical
        // 150.
        Reply("addpetitem", OK + ",\"bag\":[],\"pet\":[" + Pet(5, 1001, "item_id1=101", "pet_tactical=150") + "]}");

        Click(bag.leftPanelEquipList[0]);
        Click(bag.equipMakeItemButton);
        RunUntil(() => !bag.makePanel.activeSelf);

        // The slot is sent as equippos 0, counting from zero.
        Assert.Equal(new[] { "5", "101", "0" }, new[] { "pet_id", "equip_id", "equippos" }.Select(f => Sent("addpetitem")[f]));
        Assert.Equal(101, MainPlayer.mainPlayer.allPetCard[5].equipArray[0]);
        Assert.Empty(MainPlayer.mainPlayer.allEquipID);
        // The slot turns white once an item is worn.
        Assert.Equal(Color.white, bag.leftPanelEquipList[0].color);
        Assert.Equal("150", bag.leftPanelTacticalLabel.text);
    }

    // Item 102 made of two of item 201, of which the player holds three, with 80 gold: the pet bag opened on pet 5.
    PetBagView OpenedWithTheRecipe()
    {
        // The indexer initializer adds the recipe entry to the dictionary that equipItemNeed
        // already holds.
        BaseData.dict_EquipItemConfig[102] = new EquipItemConfig { equipItemId = 102, equipItemNeed = { [201] = 2 }, price = 50 };
        Item(201, 2001);
        MainPlayer.mainPlayer.allEquipID[201] = 3;
        MainPlayer.mainPlayer.charGoldCoinCount = 80;
        return Opened(Pet(5, 1001));
    }

    [Fact]
    public void AnItemIsCraftedFromTheRecipeAndPutOn()
    {
        PetBagView bag = OpenedWithTheRecipe();
        Reply("additem", OK + ",\"bag\":[201,1],\"pet\":[" + Pet(5, 1001, "item_id2=102") + "]}");

        Click(bag.leftPanelEquipList[1]);
        // The first press opens the recipe, showing held over needed (3/2) and the price. The
        // second press crafts the item.
        Click(bag.equipMakeItemButton);
        Assert.Equal("3/2", bag.makeDataItemCountList[0].text);
        Assert.Equal("50", bag.makePrice.text);
        Click(bag.equipMakeItemButton);
        RunUntil(() => !bag.makeDataPanel.activeSelf);

        // The crafted item goes in itemarray as JSON, and its slot index 1 goes in equippos.
        Assert.Equal("{\"ite_id\":102}", Sent("additem")["itemarray"]);
        Assert.Equal("1", Sent("additem")["equippos"]);
        // 80 gold minus the price of 50 leaves 30.
        Assert.Equal(30, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal(102, MainPlayer.mainPlayer.allPetCard[5].equipArray[1]);
        // The reply's bag entry sets item 201 to 1.
        Assert.Equal(1, MainPlayer.mainPlayer.allEquipID[201]);
    }

    [Fact]
    public void APetBelowTheItemsLevelCannotCraftIt()
    {
        PetBagView bag = OpenedWithTheRecipe();
        // Changed after the bag opens. The level check reads it when the slot is clicked, and the
        // button is disabled while showing the level needed.
        BaseData.dict_ItemData[102].itemLv = 10;

        Click(bag.leftPanelEquipList[1]);
        Click(bag.equipMakeItemButton);
        Assert.Equal("需要宠物等级：10", bag.equipMakeItemLabel.text);
        Assert.False(bag.equipMakeItemButton.isEnabled);
    }

    [Fact]
    public void EnhancingOnceRaisesTheSlotAndItsPrice()
    {
        PetBagView bag = Opened(Equipped(3));
        Click(bag.leftPanelEquipList[0]);
        // At strength 3, the next level costs 100 times the cost rate of level 4, which is 1.
        Assert.Equal("100", bag.equipStrongPrice.text);
        Reply("itemstrong", OK + ",\"pet\":[" + Equipped(4) + "],\"char\":{\"cha_gold\":\"900\"}}");

        Click(bag.equipStrongOneButton);
        // The wait ends once the reply's cha_gold of 900 has been applied.
        RunUntil(() => MainPlayer.mainPlayer.charGoldCoinCount == 900);

        Assert.Equal(new[] { "101", "5", "0" }, new[] { "item_id", "pet_id", "position" }.Select(f => Sent("itemstrong")[f]));
        Assert.Equal("[fbff96]强化： [-][ff4200] 4/10", bag.equipStrongLv.text);
        // At strength 4 the next level costs 100 times 1.25, which is 125.
        Assert.Equal("125", bag.equipStrongPrice.text);
        Assert.True(bag.strongGradeStar1[0].gameObject.activeSelf);
    }

    [Fact]
    public void EnhancingManyTimesGoesToTheLevelSent()
    {
        PetBagView bag = Opened(Equipped(3));
        Click(bag.leftPanelEquipList[2]);
        // The many-times reply brings the third slot, index 2, to strength 8.
        Reply("onceTimeItemStrong", OK + ",\"pet\":[" + Equipped(3, "grade3=8") + "],\"char\":{\"cha_gold\":\"700\"}}");

        Click(bag.equipStrongMoreButton);
        RunUntil(() => MainPlayer.mainPlayer.charGoldCoinCount == 700);

        Assert.Equal("2", Sent("onceTimeItemStrong")["position"]);
        Assert.Equal("[fbff96]强化： [-][ff4200] 8/10", bag.equipStrongLv.text);
    }

    [Fact]
    public void EvolvingRaisesTheQualityAndShowsTheGain()
    {
        // All four slots are at 10, the cap for quality 1, so evolving is allowed.
        PetBagView bag = Opened(Equipped(10, "pet_tactical=120"));
        Reply("addpetquality", OK + ",\"pet\":[" + Pet(5, 1001, "pet_quality=2", "pet_tactical=300") + "],\"bag\":[]}");

        Click(bag.leftPanelEvolutionButton);
        RunUntil(() => bag.petpinzhiUp_obj.activeSelf);

        Assert.Equal("5", Sent("addpetquality")["pet_id"]);
        Assert.Equal(2, MainPlayer.mainPlayer.allPetCard[5].quality);
        PetpinzhiUpView gain = bag.petpinzhiUp_obj.GetComponent<PetpinzhiUpView>();
        // The gain panel shows tactical before and after evolving.
        Assert.Equal(new[] { "120", "300" }, new[] { gain.pet_fightforce_ori_label.text, gain.pet_fightforce_now_label.text });
        Assert.Equal("新技能 : Bite", gain.pet_newskillname_label.text);
        Assert.False(bag.leftPanelEvolutionButton.gameObject.activeSelf);
    }

    [Fact]
    public void InheritingPassesTheFirstPetsLevelToTheSecond()
    {
        // Gold is set high enough for the inheritance. The reply sets it to 0.
        MainPlayer.mainPlayer.charGoldCoinCount = 100000;
        PetBagView bag = Opened(Pet(5, 1001, "pet_lv=50", "pet_quality=4"), Pet(6, 1002));
        Reply("petExtendPet", OK + ",\"char\":{\"cha_gold\":\"0\"},\"pet\":[" + Pet(5, 1001) + "," + Pet(6, 1002, "pet_lv=40", "pet_quality=4") + "]}");

        Click(bag.smritiButton);
        // Pet 5, selected when the bag opened, fills the first place. Pet 6 is then selected and
        // fills the second.
        Click(bag.firstPet.transform.parent);
        Click(bag.grid.transform.Find("006"));
        Click(bag.secondPet.transform.parent);
        // 49 levels of 100 exp, four fifths kept: 39 levels passed from level 1.
        Assert.Equal("[ffffff]40[-]", bag.secondPet.level.text);
        Click(bag.smritiOkButton);
        RunUntil(() => bag.smritiSucceedPanel.activeSelf);

        // The request sends the receiving pet 6 as pet1 and the giving pet 5 as pet2.
        Assert.Equal(new[] { "5", "6" }, new[] { Sent("petExtendPet")["pet2"], Sent("petExtendPet")["pet1"] });
        Assert.Equal(0, MainPlayer.mainPlayer.charGoldCoinCount);
        Assert.Equal(new[] { "1", "40", "1", "4" }, new[] { bag.beforeLv.text, bag.afterLv.text, bag.beforeQuality.text, bag.afterQuality.text });
    }

    [Fact]
    public void WhereAnItemDropsLeadsToThatStage()
    {
        // Item 103, worn in the third slot, drops in stage 1102.
        BaseData.dict_ItemData[103].get_adv.Add(1102);
        // The tables that follow supply stage 1102's third monster group, that group's monster,
        // drop row 0, and map 1 at level 1.
        BaseData.dict_SceneInfo_AdventureConfig[1102] = new SceneInfoConfig { scene_id = 1102, scnen_name = "1-2 Woods", map_id = 1, monster_groups = { 0, 0, 5 } };
        BaseData.dict_MonsterGroupConfig[5] = new MonsterGroupConfig { monsterids = { 301 } };
        BaseData.dict_MonsterInfoConfig[301] = new PetCard();
        BaseData.dict_DropConfig[0] = new DropConfig();
        BaseData.dict_MapInfoConfig[1] = new MapInfoConfig { map_lv = 1 };
        MainPlayer.mainPlayer.charLevle = 10;
        PetBagView bag = Opened(Pet(5, 1001));

        Click(bag.leftPanelEquipList[2]);
        Click(bag.equipMakeItemButton);
        // Each drop line puts a coloured chapter tag before the stage name.
        Assert.Equal("[ffce4b]第1章[-] 1-2 Woods", bag.getAdvNameList[0].text);
        Click(bag.getAdvNameList[0].transform.parent);
        // One frame lets the stage panel open.
        Host.Frame();

        Assert.Equal(1102, MainPlayer.mainPlayer.currentSelectSceneId);
        // Leaving for the stage hides the bag and sets the adventure battle type, the chosen scene
        // and petBagNeedAutoOpen.
        Assert.True(MainPlayer.mainPlayer.petBagNeedAutoOpen);
        Assert.Equal(battleType.Adventure, MainPlayer.mainPlayer.currentBattleType);
        Assert.False(bag.gameObject.activeSelf);
        Assert.Equal("[c3f2ff]1-2 Woods[-]", Globe.AdventureDesPanel.GetComponent<AdventureDesView>().sceneName.text);
    }

    [Fact]
    public void SyncPetReplacesPetsKeepsTheirBeforeLevelAndSumsTheFighters()
    {
        MainPlayer player = MainPlayer.mainPlayer;
        // Pet 5 is already held with beforeLevel 2. SyncPet replaces the card but keeps that
        // value.
        player.allPetCard[5] = new PetCard { id = 5, beforeLevel = 2 };
        // Both pets are in the formation, so allTactical is the sum of their tactical values, 100
        // + 50.
        player.petInEmBattle[5] = 1;
        player.petInEmBattle[6] = 2;

        PublicStaticFunction.SyncPet(JsonMapper.ToObject("[" + Pet(5, 1001, "pet_lv=10", "pet_tactical=100", "item_id2=102", "grade2=7") + ","
            + Pet(6, 1002, "pet_grade=3", "pet_quality=2", "pet_tactical=50", "add_attribute1=1001") + "]"));

        PetCard first = player.allPetCard[5];
        // equipArray and equipStongArray are indexed from zero, so item_id2 and grade2 land at
        // index 1.
        Assert.Equal(new object[] { 2, 10, "Pet1001", 102, 7 }, new object[] { first.beforeLevel, first.levle, first.name, first.equipArray[1], first.equipStongArray[1] });
        Assert.Equal(new[] { 27010101, 27020101 }, first.skillList);
        // add_attribute1 fills the first of four attribute places.
        Assert.Equal(new[] { 1001, 0, 0, 0 }, player.allPetCard[6].addAttributeArray);
        Assert.Equal(150, player.allTactical);
        // Maxima across both pets: level 10 from pet 5, grade 3 and quality 2 from pet 6.
        Assert.Equal(new[] { 10, 3, 2 }, new[] { player.petMaxLv, player.petMaxGrade, player.petMaxQuality });
    }

    [Theory]
    [InlineData(true, 0, 25, "25/20", true)]   // stones enough for the next grade
    [InlineData(true, 1, 25, "25/30", false)]  // the next grade needs more
    [InlineData(true, 15, 99, "- -", false)]   // top grade
    [InlineData(false, 0, 12, "12/10", true)]  // not called yet: the stones to call it
    public void GradeButtonNeedsTheStonesOfTheNextGrade(bool called, int grade, int stones, string label, bool enabled)
    {
        MainPlayer.mainPlayer.allEquipID[3001] = stones;
        PetBagView bag = Opened(called ? Pet(5, 1001, "pet_grade=" + grade) : Pet(6, 1002));
        // In the uncalled case, pet 6 of type 1002 is owned, and row 011001 selects type 1001 to
        // call.
        if (!called) Click(bag.grid.transform.Find("011001"));

        // The stones needed are 20 + 10 × grade, so 20 at grade 0 and 30 at grade 1. Grade 15
        // shows no need, and calling needs 10.
        Assert.Equal(label, bag.leftPanelSoilStoneLabel.text);
        Assert.Equal(enabled, bag.leftCallPetOrAddGrade.isEnabled);
    }

    [Theory]
    [InlineData(1, 9, "9/10", "250", true)]       // below the cap, quality x 10
    [InlineData(1, 10, "10/10", "- -", false)]    // at the cap
    [InlineData(10, 98, "98/99", "2475", true)]   // top quality: cap 99
    public void StrengthenStopsAtTenTimesTheQuality(int quality, int strength, string level, string price, bool enabled)
    {
        PetBagView bag = Opened(Equipped(strength, "pet_quality=" + quality));
        Click(bag.leftPanelEquipList[0]);

        Assert.Equal("[fbff96]强化： [-][ff4200] " + level, bag.equipStrongLv.text);
        // The price is 100 times the cost rate of the next level, (strength+1)/4: strength 9 gives
        // 250 and strength 98 gives 2475. At the cap the price shows "- -".
        Assert.Equal(price, bag.equipStrongPrice.text);
        // Both strengthen buttons must share the expected state.
        Assert.Equal(enabled, bag.equipStrongOneButton.isEnabled && bag.equipStrongMoreButton.isEnabled);
    }

    [Theory]
    [InlineData("pet_quality=1", true, false)]  // all four slots at quality x 10
    [InlineData("grade4=9", true, true)]        // one below: shown grey
    [InlineData("item_id4=0", false, false)]    // a slot empty
    [InlineData("pet_quality=10", false, false)] // top quality
    public void EvolveButtonWaitsForFourSlotsStrengthenedToTheCap(string pet, bool shown, bool grey)
    {
        // All four slots start at 10, and each case changes one field after them.
        PetBagView bag = Opened(Equipped(10, pet));

        Assert.Equal(shown, bag.leftPanelEvolutionButton.gameObject.activeSelf);
        // A red channel below 1 in the button's default colour is taken as grey.
        Assert.Equal(grey, bag.leftPanelEvolutionButton.defaultColor.r < 1);
    }

    [Fact]
    public void StrengtheningPastThePetsLevelOrEvolvingBelowTheCapIsRefused()
    {
        // A level-9 pet with every slot at 9. Strengthening would reach 10, above the pet's level,
        // and 9 is below quality 1's cap of 10, so evolving is refused too.
        PetBagView bag = Opened(Equipped(9, "pet_lv=9"));

        Click(bag.leftPanelEquipList[0]);
        Click(bag.equipStrongOneButton);
        Click(bag.equipStrongMoreButton);
        Click(bag.leftPanelEvolutionButton);
        // A few frames let any request go out before the test checks that none did.
        Host.RunFrames(5);

        // Each refused click shows its tip: the strengthen message twice and the evolve message
        // once.
        Assert.Equal(new[] { "强化等级不能超出宠物等级", "强化等级不能超出宠物等级", "装备未强化到顶，不能进化" }, tips.Select(t => t[0]));
        foreach (string api in new[] { "itemstrong", "onceTimeItemStrong", "addpetquality" })
            Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => Sent(api));
    }
}
