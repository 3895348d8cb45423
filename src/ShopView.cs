/*
 * Drives one shop window that serves three shop kinds, chosen by MainPlayer.mainPlayer.shop_Type.
 * InitShopView fills six fixed item slots from a dictionary of ShopConf entries, and clicking a
 * slot opens a buy panel with the item's details. Each slot's GameObject name carries its shop key
 * and slot position; OpenBuyPanel parses these back into buyItemID and buyItemPos for the
 * purchase. Buying and refreshing only set shared state and send messages to Globe.gameCore, and
 * BuyItemSucceed then marks the bought slot. A new-player guide runs steps 8 to 11 across
 * InitShopView, OpenBuyPanel, BuyItemSucceed and CloseShopView in that order, with each step
 * advancing guideStepCount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using _BaseData;
public class ShopView : MonoBehaviour {

    public UILabel shopNameLabel;
    /// <summary>
    /// Shows the next refresh hour, which InitShopView works out from the local clock.
    /// </summary>
    public UILabel nextRefreshTime;
    //刷新
    public UIButton refreshButton;
    //返回按钮
	public UIButton returnButton;
    /***************************************BuyPanel**************************************/
    public GameObject buyPanel;
    public Transform buyPanelItem;
    public UILabel buyPanelItemName;
    public UILabel buyPanelHaveCount;
    public UILabel buyPanelBuyCount;
    public UILabel buyPanelItemPrice;
    public UILabel buyPanelItemDescribe;
    public UIButton buyPanelButButton;
    public UIButton buyPanelCancelButton;
    public UISprite buyPanelPriceType;
    public UISprite buyPanelItemQuality;
    public UISprite buyPanelItemIcon;
    public UISprite buyPanelItemType;
    /***************************************ShopItemList**********************************/
    public List<UILabel> shopItemPrice = new List<UILabel>();
    public List<UISprite> shopItemQuailty = new List<UISprite>();
    public List<UISprite> shopItemIcon = new List<UISprite>();
    public List<UILabel> shopItemCount = new List<UILabel>();
    /// <summary>
    /// Per-slot overlays, shown when the slot's purchase-flag character is not '9' and after a
    /// successful buy of that slot.
    /// </summary>
    public List<GameObject> shopItemInvaild = new List<GameObject>();
    /// <summary>
    /// Per-slot markers, shown when the first digit of the item's type is 2.
    /// </summary>
    public List<GameObject> shopItemType = new List<GameObject>();
    public List<UILabel> shopItemName = new List<UILabel>();
    public List<UISprite> shopItemPriceType = new List<UISprite>();
    /// <summary>
    /// The six clickable slots. All slot lists are indexed in parallel by slot 0 to 5, and
    /// InitShopView renames each slot to "key,position;".
    /// </summary>
    public List<GameObject> shopItemObject = new List<GameObject>();

    /// <summary>
    /// Shows the union donation or the spar count. Its parent is only activated for those two shop
    /// kinds.
    /// </summary>
    public UILabel ContributeLabel;
    /// <summary>
    /// Currency icon, set to huoyuedu for the union shop or mojing for the spar shop.
    /// </summary>
    public UISprite priceTypeSprite;
	// Use this for initialization
	void Awake () {
        // Reparents the view under the UI camera and resets its local transform, so it sits at the
        // camera's origin at unit scale.
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}
	
    void Start()
    {
        UIEventListener.Get(returnButton.gameObject).onClick += this.CloseShopView;
        UIEventListener.Get(buyPanelCancelButton.gameObject).onClick += CloseBuyPanel;
        UIEventListener.Get(buyPanelButButton.gameObject).onClick += BuyItemButtonClick;
        UIEventListener.Get(refreshButton.gameObject).onClick += RefreshButtonClick;
        // Binds exactly six slots, so shopItemObject must hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            UIEventListener.Get(shopItemObject[i]).onClick += OpenBuyPanel;
        }
    }

    /// <summary>
    /// 点击刷新按钮
    /// </summary>
    /// <param name="sender"></param>
    private void RefreshButtonClick(GameObject sender)
    {
        // Records the pending request type on the player before asking gameCore to run the refresh
        // controller.
        MainPlayer.mainPlayer.httpConnectType = HttpConnectType.refreshShop;
        Globe.gameCore.SendMessage("ShopRefreshController");
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
    /// <param name="sender"></param>
    private void BuyItemButtonClick(GameObject sender)
    {
        // In this class only BuyItemSucceed hides the loading panel again. The purchase uses the
        // buyItemID and buyItemPos that OpenBuyPanel set.
        Globe.LoadingPanel.SetActive(true);
        Globe.gameCore.SendMessage("ShopBuyItemController");
    }

    /// <summary>
    /// 购买商品成功的方法
    /// </summary>
    private void BuyItemSucceed()
    {
        //新手指引引导
        if (MainPlayer.mainPlayer.guideStepCount == 10)
        {
            // Guide step 10 moves the pointer from the buy button to the return button and
            // advances to step 11, which CloseShopView handles.
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(returnButton.transform, returnButton.transform.parent, 10);
            MainPlayer.mainPlayer.guideStepCount++;
            Globe.gameCore.SendMessage("GuideController");
        }
        // The currency label is refreshed only while it is visible, which InitShopView arranges
        // for union and spar shops. Below, buyItemPos is 1-based, so position 3 marks overlay
        // index 2.
        if (ContributeLabel.gameObject.activeSelf)
        {
            if (MainPlayer.mainPlayer.shop_Type == ShopType.UnionShop)
            {
                ContributeLabel.text = MainPlayer.mainPlayer.charUnionDonate.ToString();
            }else if (MainPlayer.mainPlayer.shop_Type == ShopType.SparShop)
            {
                ContributeLabel.text = MainPlayer.mainPlayer.charSparCount.ToString();
            }
        }
        //设置图标无效
        shopItemInvaild[MainPlayer.mainPlayer.buyItemPos - 1].SetActive(true);
        //关闭购买界面
        buyPanel.SetActive(false);
        Globe.LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// 关闭购买界面
    /// </summary>
    /// <param name="sender"></param>
    private void CloseBuyPanel(GameObject sender)
    {
        buyPanel.SetActive(false);
    }

    /// <summary>
    /// 关闭商店界面
    /// </summary>
    /// <param name="sender"></param>
    private void CloseShopView(GameObject sender)
    {
        //新手指引引导
        if (MainPlayer.mainPlayer.guideStepCount == 11)
        {
            // Guide step 11 ends here: the guide panel closes and the main panel is told to go on
            // with its own guide.
            Globe.guide_View.CloseGuidePanel();
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
        // Hides whichever Globe panel matches the shop kind. The buy panel is closed after the
        // switch, since the switch does not hide it.
        switch(MainPlayer.mainPlayer.shop_Type)
        {
            case ShopType.NormalShop:
                Globe.ShopPanel.SetActive(false);
                break;
            case ShopType.UnionShop:
                Globe.UnionShopPanel.SetActive(false);
                break;
            case ShopType.SparShop:
                Globe.SparShopPanel.SetActive(false);
                break;
            default:
                break;
        }
        
        buyPanel.SetActive(false);
    }

    /// <summary>
    /// 打开购买道具界面
    /// </summary>
    /// <param name="sender">存放道具ID和位置</param>
    private void OpenBuyPanel(GameObject sender)
    {
        // For a shop kind outside the three cases, these freshly constructed defaults are what the
        // panel shows.
        ShopConf shopInfoData = new ShopConf();
        ItemDataConfig itemInfoData = new ItemDataConfig();
        //根据购买类型判断商品
        switch (MainPlayer.mainPlayer.shop_Type)
        {
            case ShopType.NormalShop:
                // sender.name is the "key,position;" string written by InitShopView. Entry 0 from
                // Globe.GetXmlList is parsed as the shop key and used for the ShopConf, and
                // through its item_id for the item config.
                shopInfoData = MainPlayer.mainPlayer.shopItemInfo[int.Parse(Globe.GetXmlList(sender.name)[0])];
                itemInfoData = BaseData.dict_ItemData[MainPlayer.mainPlayer.shopItemInfo[int.Parse(Globe.GetXmlList(sender.name)[0])].item_id];
                break;
            case ShopType.UnionShop:
                shopInfoData = MainPlayer.mainPlayer.unionShopItemInfo[int.Parse(Globe.GetXmlList(sender.name)[0])];
                itemInfoData = BaseData.dict_ItemData[MainPlayer.mainPlayer.unionShopItemInfo[int.Parse(Globe.GetXmlList(sender.name)[0])].item_id];
                // Union and spar buy panels get depth 214, one above the 213 that InitShopView
                // gives the shop panel for those kinds, so the buy panel draws on top.
                buyPanel.GetComponent<UIPanel>().depth = 214;
                break;
            case ShopType.SparShop:
                shopInfoData = MainPlayer.mainPlayer.sparShopItemInfo[int.Parse(Globe.GetXmlList(sender.name)[0])];
                itemInfoData = BaseData.dict_ItemData[MainPlayer.mainPlayer.sparShopItemInfo[int.Parse(Globe.GetXmlList(sender.name)[0])].item_id];
                buyPanel.GetComponent<UIPanel>().depth = 214;
                break;
            default:
                break;
        }
        
        // buyItemID is the shop dictionary key, not the item_id. buyItemPos is the 1-based slot
        // position that BuyItemSucceed uses.
        MainPlayer.mainPlayer.buyItemID = int.Parse(Globe.GetXmlList(sender.name)[0]);
        MainPlayer.mainPlayer.buyItemPos = int.Parse(Globe.GetXmlList(sender.name)[1]);
        buyPanel.SetActive(true);
        // Colours the name by quality with NGUI colour tags. Qualities 6 to 10 share one colour,
        // and any other quality leaves the previous text.
        switch (itemInfoData.itemQuality)
        {
            case 1:
                buyPanelItemName.text = "[ffffff]" + itemInfoData.itemName + "[-]";
                break;
            case 2:
                buyPanelItemName.text = "[00f900]" + itemInfoData.itemName + "[-]";
                break;
            case 3:
                buyPanelItemName.text = "[2b84e2]" + itemInfoData.itemName + "[-]";
                break;
            case 4:
                buyPanelItemName.text = "[ed3aed]" + itemInfoData.itemName + "[-]";
                break;
            case 5:
                buyPanelItemName.text = "[fb6c03]" + itemInfoData.itemName + "[-]";
                break;
            case 6:
                buyPanelItemName.text = "[ff250e]" + itemInfoData.itemName + "[-]";
                break;
            case 7:
                buyPanelItemName.text = "[ff250e]" + itemInfoData.itemName + "[-]";
                break;
            case 8:
                buyPanelItemName.text = "[ff250e]" + itemInfoData.itemName + "[-]";
                break;
            case 9:
                buyPanelItemName.text = "[ff250e]" + itemInfoData.itemName + "[-]";
                break;
            case 10:
                buyPanelItemName.text = "[ff250e]" + itemInfoData.itemName + "[-]";
                break;
            default:
                break;
        }
        // The owned count comes from allEquipID keyed by item ID, or is 0 when the ID is absent.
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(itemInfoData.itemID))
        {
            buyPanelHaveCount.text = "[fbff96]拥有数量：[-][5cff46]" + MainPlayer.mainPlayer.allEquipID[itemInfoData.itemID] + "[-][fbff96]件[-]";
        }
        else
        {
            buyPanelHaveCount.text = "[fbff96]拥有数量：[-][5cff46]" + "0" + "[-][fbff96]件[-]";
        }
        buyPanelItemQuality.spriteName = itemInfoData.itemQuality.ToString();
        buyPanelItemIcon.spriteName = itemInfoData.itemIcon.ToString();
        // When the first digit of the item type is 1, each nonzero stat bonus is added on its own
        // line after the description. An item whose only bonus is add_hit 5 gets one extra line,
        // 命中：5.
        if (itemInfoData.itemType.ToString().Substring(0, 1) == "1")
        {
            buyPanelItemDescribe.text = itemInfoData.itemDes;
            if (itemInfoData.add_hpmax != 0)
            {
                buyPanelItemDescribe.text += "\n生命上限：" + itemInfoData.add_hpmax;
            }
            if (itemInfoData.add_physicalAttack != 0)
            {
                buyPanelItemDescribe.text += "\n物理攻击：" + itemInfoData.add_physicalAttack;
            }
            if (itemInfoData.add_magicAttack != 0)
            {
                buyPanelItemDescribe.text += "\n法术攻击：" + itemInfoData.add_magicAttack;
            }
            if (itemInfoData.add_physicalDef != 0)
            {
                buyPanelItemDescribe.text += "\n物理防御：" + itemInfoData.add_physicalDef;
            }
            if (itemInfoData.add_magicDef != 0)
            {
                buyPanelItemDescribe.text += "\n法术防御：" + itemInfoData.add_magicDef;
            }
            if (itemInfoData.add_hit != 0)
            {
                buyPanelItemDescribe.text += "\n命中：" + itemInfoData.add_hit;
            }
            if (itemInfoData.add_dodge != 0)
            {
                buyPanelItemDescribe.text += "\n闪避：" + itemInfoData.add_dodge;
            }
            if (itemInfoData.add_crit != 0)
            {
                buyPanelItemDescribe.text += "\n暴击：" + itemInfoData.add_crit;
            }
            if (itemInfoData.add_toughness != 0)
            {
                buyPanelItemDescribe.text += "\n韧性：" + itemInfoData.add_toughness;
            }
            if (itemInfoData.add_attackspeed != 0)
            {
                buyPanelItemDescribe.text += "\n攻速：" + itemInfoData.add_attackspeed;
            }
        }
        else
        {
            buyPanelItemDescribe.text = itemInfoData.itemDes;
        }

        // A first digit of 2 shows the type marker, the same rule InitShopView uses for slot
        // markers.
        if (itemInfoData.itemType.ToString().Substring(0, 1) == "2")
        {
            buyPanelItemType.gameObject.SetActive(true);
        }
        else
        {
            buyPanelItemType.gameObject.SetActive(false);
        }
        // Maps the four price_type codes to currency sprites. Any other code keeps the previous
        // sprite.
        if (shopInfoData.price_type == 1001)
        {
            buyPanelPriceType.spriteName = "GoldCoin";
        }
        else if (shopInfoData.price_type == 1002)
        {
            buyPanelPriceType.spriteName = "Coupon";
        }else if (shopInfoData.price_type == 1003)
        {
            buyPanelPriceType.spriteName = "huoyuedu";
        }else if (shopInfoData.price_type == 1004)
        {
            buyPanelPriceType.spriteName = "mojing";
        }
        buyPanelBuyCount.text = "[f722d8]" + shopInfoData.number.ToString() + "[-] 件";
        buyPanelItemPrice.text = shopInfoData.price.ToString();

        //新手指引引导
        if (MainPlayer.mainPlayer.guideStepCount == 9)
        {
            // Guide step 9 shows a fixed count of 50 and price 1, matching the slot-0 override in
            // InitShopView. It then moves the pointer to the buy button and advances to step 10.
            buyPanelBuyCount.text = "[f722d8]" + "50" + "[-] 件";
            buyPanelItemPrice.text = "1";
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(buyPanelButButton.transform, buyPanelButButton.transform.parent, 9);
            MainPlayer.mainPlayer.guideStepCount++;
        }
    }


    
    /// <summary>
    /// Fills slots in the dictionary's enumeration order, with slot i taken from the i-th entry, so
    /// at most six entries fit the six-slot lists.
    /// </summary>
    private void InitShopView(Dictionary<int, ShopConf> _itemInfo)
    {
        int i = 0;
        foreach (KeyValuePair<int, ShopConf> pair in _itemInfo)
        {
            //商品编号+","+商品位置(位置1,2,3,4,5,6)
            shopItemObject[i].name = pair.Key + "," + (i + 1) + ";";
            // The slot name set above holds the key and the 1-based position, so key 3005 in the
            // second slot gives "3005,2;", which OpenBuyPanel parses back. Item details come from
            // BaseData by the entry's item_id.
            ItemDataConfig itemInfoData = BaseData.dict_ItemData[pair.Value.item_id];

            // Uses the same quality colouring as OpenBuyPanel.
            switch (itemInfoData.itemQuality)
            {
                case 1:
                    shopItemName[i].text = "[ffffff]" + itemInfoData.itemName + "[-]";
                    break;
                case 2:
                    shopItemName[i].text = "[00f900]" + itemInfoData.itemName + "[-]";
                    break;
                case 3:
                    shopItemName[i].text = "[2b84e2]" + itemInfoData.itemName + "[-]";
                    break;
                case 4:
                    shopItemName[i].text = "[ed3aed]" + itemInfoData.itemName + "[-]";
                    break;
                case 5:
                    shopItemName[i].text = "[fb6c03]" + itemInfoData.itemName + "[-]";
                    break;
                case 6:
                    shopItemName[i].text = "[ff250e]" + itemInfoData.itemName + "[-]";
                    break;
                case 7:
                    shopItemName[i].text = "[ff250e]" + itemInfoData.itemName + "[-]";
                    break;
                case 8:
                    shopItemName[i].text = "[ff250e]" + itemInfoData.itemName + "[-]";
                    break;
                case 9:
                    shopItemName[i].text = "[ff250e]" + itemInfoData.itemName + "[-]";
                    break;
                case 10:
                    shopItemName[i].text = "[ff250e]" + itemInfoData.itemName + "[-]";
                    break;
                default:
                    break;
            }
            shopItemQuailty[i].spriteName = itemInfoData.itemQuality.ToString();
            shopItemIcon[i].spriteName = itemInfoData.itemIcon;
            //购买的数量
            if (pair.Value.number == 1)
            {
                // A stack of one shows no count; larger stacks show their number.
                shopItemCount[i].text = string.Empty;
            }
            else
            {
                shopItemCount[i].text = pair.Value.number.ToString();
            }
            // While any guide step is active (nonzero), slot 0 shows 50 and price 1 instead of its
            // real values, matching the buy panel at step 9.
            if (MainPlayer.mainPlayer.guideStepCount != 0 && i == 0)
            {
                shopItemCount[i].text = "50";
                shopItemPrice[i].text = "1";
            }
            else
            {
                shopItemPrice[i].text = pair.Value.price.ToString();
            }
            // Uses the same price_type-to-sprite mapping as the buy panel.
            if (pair.Value.price_type == 1001)
            {
                shopItemPriceType[i].spriteName = "GoldCoin";
            }
            else if (pair.Value.price_type == 1002)
            {
                shopItemPriceType[i].spriteName = "Coupon";
            }else if (pair.Value.price_type == 1003)
            {
                shopItemPriceType[i].spriteName = "huoyuedu";
            }
            else if (pair.Value.price_type == 1004)
            {
                shopItemPriceType[i].spriteName = "mojing";
            }
            if (itemInfoData.itemType.ToString().Substring(0,1) == "2")
            {
                shopItemType[i].SetActive(true);
            }else
            {
                shopItemType[i].SetActive(false);
            }
            // For each shop kind, the slot's character in the matching purchase string decides the
            // overlay: '9' hides it and anything else shows it, so isBuy "99199" marks slot 2
            // only. Each string needs at least as many characters as there are filled slots. Union
            // and spar kinds also set the panel depth to 213 and show the currency label.
            switch (MainPlayer.mainPlayer.shop_Type)
            {
                case ShopType.NormalShop:
                    if (MainPlayer.mainPlayer.isBuy.Substring(i, 1) != "9")
                    {
                        //商品是否购买过
                        shopItemInvaild[i].SetActive(true);
                    }
                    else
                    {
                        shopItemInvaild[i].SetActive(false);
                    }
                    shopNameLabel.text = "商 店";
                    break;
                case ShopType.UnionShop:
                    this.gameObject.GetComponent<UIPanel>().depth = 213;
                    ContributeLabel.transform.parent.gameObject.SetActive(true);
                    priceTypeSprite.spriteName = "huoyuedu";
                    if (MainPlayer.mainPlayer.unionShopIsBuy.Substring(i, 1) != "9")
                    {
                        shopItemInvaild[i].SetActive(true);
                    }
                    else
                    {
                        shopItemInvaild[i].SetActive(false);
                    }
                    shopNameLabel.text = "公会商店";
                    break;
                case ShopType.SparShop:
                    this.gameObject.GetComponent<UIPanel>().depth = 213;
                    ContributeLabel.transform.parent.gameObject.SetActive(true);
                    priceTypeSprite.spriteName = "mojing";
                    //商品是否购买过
                    if (MainPlayer.mainPlayer.sparShopIsBuy.Substring(i, 1) != "9")
                    {
                        shopItemInvaild[i].SetActive(true);
                    }
                    else
                    {
                        shopItemInvaild[i].SetActive(false);
                    }
                    shopNameLabel.text = "神秘商店";
                    break;
                default:
                    break;
            }
            i++;
        }
        //设置刷新时间
        if (DateTime.Now.Hour < 6)
        {
            // The next refresh is the next of 0, 6, 12 or 18 o'clock by local time, so at 13:00
            // the label reads today 18.
            nextRefreshTime.text = "今日 6 点";
        }
        else if (DateTime.Now.Hour >= 6 && DateTime.Now.Hour < 12)
        {
            nextRefreshTime.text = "今日 12 点";
        }
        else if (DateTime.Now.Hour >= 12 && DateTime.Now.Hour < 18)
        {
            nextRefreshTime.text = "今日 18 点";
        }
        else if (DateTime.Now.Hour >= 18 && DateTime.Now.Hour < 24)
        {
            nextRefreshTime.text = "明日 0 点";
        }

        //新手指引引导
        if (MainPlayer.mainPlayer.guideStepCount == 8)
        {
            // Guide step 8 points the guide at slot 0 and advances to step 9, which runs when that
            // slot is clicked.
            Globe.gameCore.SendMessage("GuideController");
            Globe.guide_View.NewPlayerGuide(shopItemObject[0].transform, shopItemName[0].transform.parent.parent,8);
            MainPlayer.mainPlayer.guideStepCount ++;
        }
    }


    void OnDisable()
    {
        // DontRequireReceiver lets the message go out without an error when no component on
        // MainPanel handles RightFunctionOpen.
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }
    void OnEnable()
    {
        // Refreshes the currency label each time the view is shown, for union and spar shops only.
        if (MainPlayer.mainPlayer.shop_Type == ShopType.UnionShop)
        {
            ContributeLabel.text = MainPlayer.mainPlayer.charUnionDonate.ToString();
        }
        else if (MainPlayer.mainPlayer.shop_Type == ShopType.SparShop)
        {
            ContributeLabel.text = MainPlayer.mainPlayer.charSparCount.ToString();
        }
    }
}
