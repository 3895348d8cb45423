using UnityEngine;
using Xunit;

public class BagTest : GameTest
{
    [Fact]
    public void OpenBagFillsThePlayersBagAndTheBagView()
    {
        Reply("openbag", "{\"result\":\"f899139df5e1059396431415e770c6dd\",\"bag\":[201001,3]}");
        _BaseData.BaseData.dict_ItemData[201001] = new _BaseData.ItemDataConfig { itemID = 201001, itemType = 2001, itemIcon = "stone", itemQuality = 2 };
        MainPlayer.mainPlayer.charID = 42;
        MainPlayer.mainPlayer.loginMark = "mark";
        Globe.UICamera = new GameObject("UICamera");
        Globe.LoadingPanel = new GameObject("LoadingPanel");
        GameObject core = CreateGameCore();
        new GameObject("MainPanel").AddComponent<MainView>();

        // The bag panel as its prefab gives it: the item template and the four grids.
        GameObject bagPanel = new GameObject("BagPanel");
        bagPanel.SetActive(false);
        BagView bag = bagPanel.AddComponent<BagView>();
        foreach (string name in new[] { "IconSprite", "QualitySprite", "typeSprite" })
            Child(bag.itemInstance, name).AddComponent<UISprite>();
        Child(bag.itemInstance, "ItemCountLabel").AddComponent<UILabel>();
        foreach (Transform content in new[] { bag.content1, bag.content2, bag.content3, bag.content4 })
            content.gameObject.AddComponent<UIGrid>();
        Globe.BagPanel = bagPanel;

        core.SendMessage("BagOpenController");
        RunUntil(() => bagPanel.activeSelf);

        Assert.Equal("42", Sent("openbag")["char_id"]);
        Assert.Equal("mark", Sent("openbag")["sku_number"]);
        Assert.Equal(3, MainPlayer.mainPlayer.allEquipID[201001]);
        Assert.False(Globe.LoadingPanel.activeSelf);
        Transform item = bag.content3.Find("201001");
        Assert.Equal("3", item.Find("ItemCountLabel").GetComponent<UILabel>().text);
        Assert.Equal("stone", item.Find("IconSprite").GetComponent<UISprite>().spriteName);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
