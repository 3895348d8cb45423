/*
 * Routes game actions between the UI panels and the request methods that share this GameObject.
 * Most xxxController methods check local player state from MainPlayer.mainPlayer and BaseData,
 * then either show a tip or forward the action by SendMessage to an xxxModel method on this same
 * object. The matching xxxCompleteController handlers take a result string
 * (ShopOpenCompleteController takes an object array), compare it with fixed code strings and
 * notify the panels held in Globe; most pass any code they do not handle to
 * LoginOtherLocalOrNoOpereteController, which marks the connection as disConnection and shows a
 * session or network message. Tip lists sent as OpereteTips hold the message text first and a flag
 * second, "1" beside success texts and "0" beside failure texts. Nearly all methods are private
 * and have no caller in this class, so they can only be reached by name through SendMessage or
 * other reflection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using _BaseData;
using anysdk;

/// <summary>
/// Unity calls only Awake and Update here; every other method reacts to a message. The class keeps
/// no request state of its own. Its inputs are fields of MainPlayer.mainPlayer that must already be
/// filled when a controller is triggered, and its outputs are messages to panels stored in Globe.
/// Several handlers read the same MainPlayer fields their controller read (shop_Type,
/// callOrGradeState, currentBattleType and others), so those fields must not change between sending
/// a request and handling its result.
/// </summary>
public class HttpRequrstController : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector. LoginCompleteController skips all work when it is null, but
    /// LoginController and StartLoadUiController send to it without a check, so those throw if it
    /// was never assigned.
    /// </summary>
    public GameObject loginPanel;
    /// <summary>
    /// Cache filled by GetInstance. It stays null until the first call finds a component in the
    /// loaded scene.
    /// </summary>
    static HttpRequrstController instance;

    /// <summary>
    /// Lazy lookup. The first call searches the scene with FindObjectOfType and caches what it
    /// finds, and later calls return the cache. If no active instance exists, it returns null and
    /// searches again on the next call. Unity's overloaded == makes a destroyed object compare
    /// equal to null, so a destroyed cached instance also triggers a new search.
    /// </summary>
    public static HttpRequrstController GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<HttpRequrstController>();
        }
        return instance;
    }
    /// <summary>
    /// Publishes this GameObject as Globe.gameCore. HornUseContrller and both sweep controllers
    /// send their requests through Globe.gameCore rather than through gameObject, so they reach
    /// this object only when it is the one that woke last.
    /// </summary>
    void Awake()
    {
        Globe.gameCore = gameObject;
    }
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Asks the components on this object for the last server used. SendMessage runs the named
    /// method at once on every component of the GameObject that defines it, and it logs an error
    /// when none does because the default option requires a receiver.
    /// </summary>
    void GetLastServerController()
    {
        gameObject.SendMessage("GetLastServerModel");
    }
    /// <summary>
    /// Opens the server list on Globe.LoginPanel, which is a different reference from the
    /// loginPanel field.
    /// </summary>
    void GetLastServerCompleteController()
    {
        Globe.LoginPanel.SendMessage("ServerPanelOpen");
    }
    /// <summary>
    /// Refuses to log in until a server has been chosen. PlayerPrefs returns the default
    /// "servername" both when the key is missing and when that literal value is stored. Either case
    /// shows the choose-a-server error on loginPanel and sends no request.
    /// </summary>
    void LoginController()
    {
        if (PlayerPrefs.GetString("servername", "servername") == "servername")
        {
            loginPanel.SendMessage("ErrorOperete", "请先选择一个服务器！");
            return;
        }
        gameObject.SendMessage("LoginModel");
    }
    /// <summary>
    /// Maps a login result to a reaction on the login panel. Nothing at all happens when loginPanel
    /// is null. Unlike most handlers here, a code that matches no branch is dropped silently
    /// instead of going to LoginOtherLocalOrNoOpereteController.
    /// </summary>
    void LoginCompleteController(string result)
    {
        if (loginPanel != null)
        {
            // This code is handled as success. Besides telling the panel, it starts audio loading
            // on Globe.BackGroundAudio, which must be set by this point.
            if (result == "f899139df5e1059396431415e770c6dd")
            {
                loginPanel.SendMessage("LoginSucceed");
                Globe.BackGroundAudio.gameObject.SendMessage("StartLoadAudio");
            }
            else if (result == "ec8956637a99787bd197eacd77acce5e")
            {
                loginPanel.SendMessage("CharIsNull");
            }
            else if (result == "38b3eff8baf56627478ec76a704e9b52")
            {
                loginPanel.SendMessage("UserNameOrPasswordError");
            }
            else if (result == "da4fb5c6e93e74d3df8527599fa62642")
            {
                // The maintenance text goes to Globe.LoginPanel while the guard above checked
                // loginPanel, so this branch needs both references to be set.
                Globe.LoginPanel.SendMessage("ErrorOperete", "当前服务器正在维护，请更换服务器或稍后再试！");
            }
        }
    }
    /// <summary>
    /// Shows the server-full message on the login panel. It makes no request and checks no state.
    /// </summary>
    void MuchPlayerController()
    {
        Globe.LoginPanel.SendMessage("ErrorOperete", "服务器爆满，请更换服务器或稍后重试！");
    }
    /// <summary>
    /// Checks the pending name in charNameTemp before CreatCharModel is sent. First it runs a
    /// case-sensitive substring search for every entry of the bad-word list, then it applies the
    /// format rule. The first failing check shows its error on Globe.CreatCharPanel and returns, so
    /// the request goes out only when both checks pass.
    /// </summary>
    void CreatCharController()
    {
        for (int i = 0; i < _BaseData.BaseData.dict_badword.Count; i++)
        {
            // IndexOf finds an entry anywhere in the name, so a bad word hidden inside a longer
            // name is still rejected.
            if (MainPlayer.mainPlayer.charNameTemp.IndexOf(_BaseData.BaseData.dict_badword[i]) != -1)
            {
                Globe.CreatCharPanel.SendMessage("ErrorOperete", "昵称非法，请重新输入。");
                return;
            }
        }
        // The name must be 3 to 6 characters long, and each character must be an ASCII letter, a
        // digit or a CJK ideograph in U+4E00–U+9FA5. For example, "ab" and "abcdefg" fail, "abc"
        // and a four-ideograph name pass, and any space, underscore, punctuation mark or emoji
        // makes the name fail.
        Regex reg = new Regex("^[a-zA-Z0-9\u4e00-\u9fa5]{3,6}$");
        if (!reg.IsMatch(MainPlayer.mainPlayer.charNameTemp))
        {
            Globe.CreatCharPanel.SendMessage("ErrorOperete", "格式错误，昵称需由3-6个汉字、英文字母或者数字组成。");
            return;
        }
        gameObject.SendMessage("CreatCharModel");
    }
    /// <summary>
    /// Routes character-creation failures to the creation panel. The first two codes show their
    /// text only while that panel exists and is active. The maintenance code sends with no such
    /// check, and any other code is ignored.
    /// </summary>
    void CreatCharFailController(string result)
    {
        if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (Globe.CreatCharPanel != null && Globe.CreatCharPanel.activeSelf)
            {
                Globe.CreatCharPanel.SendMessage("ErrorOperete", "创建角色失败！");
            }
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            if (Globe.CreatCharPanel != null && Globe.CreatCharPanel.activeSelf)
            {
                Globe.CreatCharPanel.SendMessage("ErrorOperete", "该昵称已存在，请重新输入。");
            }
        }
        else if (result == "da4fb5c6e93e74d3df8527599fa62642")
        {
            Globe.CreatCharPanel.SendMessage("ErrorOperete", "当前服务器正在维护，请更换服务器或稍后再试！");
        }
    }
    /// <summary>
    /// Forwards to BagOpenModel with no local checks.
    /// </summary>
    void BagOpenController()
    {
        gameObject.SendMessage("BagOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the bag, and the bag panel refreshes its items only if it
    /// has been assigned. One code shows a failure tip, and every other code goes to the shared
    /// fallback.
    /// </summary>
    void BagOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("BagOpenSucceed");
            if (Globe.BagPanel != null)
            {
                Globe.BagPanel.SendMessage("BagItemChange");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            // The flag "0" marks this as a failure tip, the same convention every OpereteTips list
            // in this class follows.
            List<string> list = new List<string>();
            list.Add("背包打开失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void SaleItemController()
    {
        gameObject.SendMessage("SaleItemModel");
    }
    /// <summary>
    /// Success goes to the active panel among bag and smelting, checked in that order, so only the
    /// bag panel receives it when both are open. If neither is active, success changes nothing on
    /// screen. The failure text depends on _saleType: GoldType shows the sale failure, and any
    /// other sale type shows the smelting failure.
    /// </summary>
    void SaleItemCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.BagPanel != null && Globe.BagPanel.activeSelf)
            {
                Globe.BagPanel.SendMessage("SaleItemSucceed");
            }
            else if (Globe.SmeltingPanel != null && Globe.SmeltingPanel.activeSelf)
            {
                Globe.SmeltingPanel.SendMessage("SaleItemSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            if (MainPlayer.mainPlayer._saleType == SaleType.GoldType)
            {
                List<string> list = new List<string>();
                list.Add("出售商品失败");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("熔炼失败");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetPetDataController()
    {
        gameObject.SendMessage("GetPetDataModel");
    }
    /// <summary>
    /// The success branch sends to Globe.BagPanel without a null check, so the bag panel must exist
    /// when this result arrives.
    /// </summary>
    void GetPetDataCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.BagPanel.SendMessage("GetPetDataSucceed");
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Checks the pending horn announcement before sending HornUseModel through Globe.gameCore. It
    /// rejects empty text, then any text containing a bad word, then any use within 60 seconds of
    /// hornLastTime. Each rejection shows a tip and returns.
    /// </summary>
    void HornUseContrller()
    {
        // Only string.Empty is caught here. A null hornContext passes this check, and the IndexOf
        // call below then throws on it.
        if (MainPlayer.mainPlayer.hornContext==string.Empty)
        {
            List<string> list = new List<string>();
            list.Add("公告不能为空，请重新输入");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        for (int i = 0; i < BaseData.dict_badword.Count; i++)
        {
            if (MainPlayer.mainPlayer.hornContext.IndexOf(BaseData.dict_badword[i]) != -1)
            {
                List<string> list = new List<string>();
                list.Add("公告含有非法字符，请重新输入");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        // Both times are turned into tick spans so that Duration gives the absolute gap, and a
        // hornLastTime later than now is measured the same way. With a last use at time t and now
        // at t+45 s, the gap is 45 s and the wait tip is shown; at t+61 s the request goes out. A
        // gap of exactly 60 s is still refused because the test is strictly greater.
        TimeSpan lastTime = new TimeSpan(MainPlayer.mainPlayer.hornLastTime.Ticks);
        TimeSpan nowTime = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan jiange = lastTime.Subtract(nowTime).Duration();
        if (jiange.TotalSeconds > 60)
        {
            Globe.gameCore.SendMessage("HornUseModel");
        }
        else
        {
            List<string> list = new List<string>();
            list.Add("喇叭使用时间间隔为60秒，请等待");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        
    }
    /// <summary>
    /// On success it shows the sent tip and tells the bag panel only if it is open. The second code
    /// is handled with no action at all, so it neither shows a tip nor reaches the fallback.
    /// </summary>
    void HornUseCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            List<string> list = new List<string>();
            list.Add("公告发送成功");
            list.Add("1");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            if (Globe.BagPanel != null && Globe.BagPanel.activeSelf)
            {
                Globe.BagPanel.SendMessage("BagItemUseSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {

        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Forwards to BagItemUseModel with no local checks. BagItemUseCompleteController later relies
    /// on currentSelectItemId and the item-use fields still describing this use.
    /// </summary>
    void BagItemUseController()
    {
        gameObject.SendMessage("BagItemUseModel");
    }
    /// <summary>
    /// Builds the success tip from the type of the item in currentSelectItemId, which must exist in
    /// dict_ItemData. After any success branch, including item types with no tip, the bag panel
    /// receives BagItemUseSucceed without a null check. Each known failure code has its own tip,
    /// and other codes go to the fallback.
    /// </summary>
    void BagItemUseCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            ItemDataConfig _item = BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId];
            // Type 3103 reports experience for the pet allPetCard[itemUsePetId], reading its name,
            // addExp and levle as they are when this handler runs. The level part of the text is
            // added only when itemUsePetIsLvUp is the string "1".
            if (_item.itemType==3103)
            {
                if (MainPlayer.mainPlayer.itemUsePetIsLvUp=="1")
                {
                    List<string> list = new List<string>();
                    list.Add("使用成功，" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId].name + "获得" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId].addExp + "经验，升至" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId].levle + "级");
                    list.Add("1");
                    Globe.MainPanel.SendMessage("OpereteTips", list);
                }
                else
                {
                    List<string> list = new List<string>();
                    list.Add("使用成功，" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId].name + "获得" + MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.itemUsePetId].addExp + "经验");
                    list.Add("1");
                    Globe.MainPanel.SendMessage("OpereteTips", list);
                }
            }
            else if (_item.itemType == 3101)
            {
                List<string> list = new List<string>();
                // Power gained is the consumable's attribute1 multiplied by itemUseCount. For
                // example, an attribute1 of 30 and 4 uses shows 120 in the tip.
                list.Add("使用成功，体力增加" + BaseData.dict_ConsumablesConf[_item.itemID].attribute1 * MainPlayer.mainPlayer.itemUseCount + "点");
                list.Add("1");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else if (_item.itemType == 3102 || _item.itemType == 3106)
            {
                // Each gained item gets its own tip, delayed 0.7 s times its position, so three
                // items appear at 0, 0.7 and 1.4 s instead of replacing each other at once. n
                // counts tips scheduled so far.
                int n = 0;
                foreach (KeyValuePair<int, int> pairOne in MainPlayer.mainPlayer.itemUseGet)
                {
                    List<string> list = new List<string>();
                    list.Add("获得 " + BaseData.dict_ItemData[pairOne.Key].itemName + " x" + pairOne.Value);
                    list.Add("1");
                    StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                    n++;
                }
                // Cleared after scheduling, so the next use starts empty. The scheduled lists
                // already hold their finished text, so clearing does not affect the delayed tips.
                MainPlayer.mainPlayer.itemUseGet.Clear();
            }
            else if (BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType == 3105)
            {
                List<string> list = new List<string>();
                // Type 3105 reports the VIP level reached, which is taken from the consumable's
                // attribute1.
                list.Add("使用成功，VIP等级达到" + BaseData.dict_ConsumablesConf[_item.itemID].attribute1 + "级");
                list.Add("1");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            Globe.BagPanel.SendMessage("BagItemUseSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("使用等级不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("体力已达上限，无法使用");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("此宠物已无法再吸收经验，请努力提升角色等级");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "c9e1074f5b3f9fc8ea15d152add07294")
        {
            List<string> list = new List<string>();
            list.Add("使用数量不对");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "65b9eea6e1cc6bb9f0cd2a47751a186f")
        {
            List<string> list = new List<string>();
            list.Add("不能使用，VIP等级已达使用上限");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Sends one tip after waiting _time seconds. It reads Globe.MainPanel only when the wait ends.
    /// The coroutine runs on this MonoBehaviour, so it stops if this object is disabled or
    /// destroyed before the wait is over.
    /// </summary>
    IEnumerator SendUseGetItemTip(float _time, List<string> _list)
    {
        yield return new WaitForSeconds(_time);
        Globe.MainPanel.SendMessage("OpereteTips", _list);
    }
    void ShopOpenController()
    {
        gameObject.SendMessage("ShopOpenModel");
    }
    /// <summary>
    /// Takes an object array: element 0 is the result code, compared through ToString, and element
    /// 1 marks a refresh. The array must have at least two elements whenever a branch that reads
    /// element 1 is reached. On success a refresh also updates the coupon display, and then each
    /// shop type notifies its own panels.
    /// </summary>
    void ShopOpenCompleteController(object[] result)
    {
        if (result[0].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // The == here compares object references. It is true when element 1 is the same
            // interned "refresh" literal, as identical string literals within one program are.
            if (result[1] == (object)"refresh")
            {
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
            }
            switch (MainPlayer.mainPlayer.shop_Type)
            {
                // The normal shop is opened through the main panel, and its item view is filled
                // only if ShopPanel has been assigned.
                case ShopType.NormalShop:
                    Globe.MainPanel.SendMessage("ShopOpenSucceed");
                    if (Globe.ShopPanel != null)
                    {
                        Globe.ShopPanel.SendMessage("InitShopView", MainPlayer.mainPlayer.shopItemInfo);
                    }
                    break;
                // For the union shop only active panels are told, so an inactive union panel
                // misses this update.
                case ShopType.UnionShop:
                    if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
                    {
                        Globe.MyUnionPanel.SendMessage("UnionShopOpenSucceed");
                    }
                    if (Globe.UnionShopPanel != null && Globe.UnionShopPanel.activeSelf)
                    {
                        Globe.UnionShopPanel.SendMessage("InitShopView", MainPlayer.mainPlayer.unionShopItemInfo);
                    }
                    break;
                case ShopType.SparShop:
                    Globe.MainPanel.SendMessage("SparShopOpenSucceed");
                    if (Globe.SparShopPanel != null && Globe.SparShopPanel.activeSelf)
                    {
                        Globe.SparShopPanel.SendMessage("InitShopView", MainPlayer.mainPlayer.sparShopItemInfo);
                    }
                    break;
            }
        }
        else if (result[0].ToString() == "38b3eff8baf56627478ec76a704e9b52")
        {
            // Besides the tip, the main panel is told to close the mystery shop.
            List<string> list = new List<string>();
            list.Add("当前神秘商店不存在");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            Globe.MainPanel.SendMessage("SparShopClose");
        }
        else if (result[1] == (object)"refresh")
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result[0].ToString());
        }
    }
    /// <summary>
    /// Checks the player can pay for the chosen slot before sending ShopBuyItemModel. The slot is
    /// buyItemID in the item list of the current shop_Type. price_type selects which balance is
    /// compared with price: 1001 gold coins, 1002 coupons, 1003 union donation, 1004 spar. A
    /// shortfall shows a tip, and a price_type outside these four sends nothing and shows nothing.
    /// </summary>
    void ShopBuyItemController()
    {
        // This starting value is used only when shop_Type matches none of the three cases below.
        ShopConf _shop = new ShopConf();
        switch (MainPlayer.mainPlayer.shop_Type)
        {
            case ShopType.NormalShop:
                _shop = MainPlayer.mainPlayer.shopItemInfo[MainPlayer.mainPlayer.buyItemID];
                break;
            case ShopType.UnionShop:
                _shop = MainPlayer.mainPlayer.unionShopItemInfo[MainPlayer.mainPlayer.buyItemID];
                break;
            case ShopType.SparShop:
                _shop = MainPlayer.mainPlayer.sparShopItemInfo[MainPlayer.mainPlayer.buyItemID];
                break;
        }
        if (_shop.price_type == 1001)
        {
            // Only a balance strictly below the price blocks the purchase, so a price of 500 with
            // exactly 500 gold goes ahead.
            if (MainPlayer.mainPlayer.charGoldCoinCount < _shop.price)
            {
                List<string> list = new List<string>();
                list.Add("金币不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                gameObject.SendMessage("ShopBuyItemModel");
            }
        }
        else if (_shop.price_type == 1002)
        {
            if (MainPlayer.mainPlayer.charCouponCount < _shop.price)
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                gameObject.SendMessage("ShopBuyItemModel");
            }
        }
        else if (_shop.price_type == 1003)
        {
            if (MainPlayer.mainPlayer.charUnionDonate < _shop.price)
            {
                List<string> list = new List<string>();
                list.Add("贡献度不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                gameObject.SendMessage("ShopBuyItemModel");
            }
        }
        else if (_shop.price_type == 1004)
        {
            if (MainPlayer.mainPlayer.charSparCount < _shop.price)
            {
                List<string> list = new List<string>();
                list.Add("魔晶不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                gameObject.SendMessage("ShopBuyItemModel");
            }
        }
    }
    /// <summary>
    /// Success notifies the panel for the current shop_Type if it has been assigned; unlike
    /// ShopOpenCompleteController, there is no activeSelf check. For one code the shortfall tip
    /// names a currency chosen by shop_Type: gold for NormalShop, contribution for UnionShop and
    /// spar for SparShop.
    /// </summary>
    void ShopBuyItemCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            switch (MainPlayer.mainPlayer.shop_Type)
            {
                case ShopType.NormalShop:
                    if (Globe.ShopPanel != null)
                    {
                        Globe.ShopPanel.SendMessage("BuyItemSucceed");
                    }
                    break;
                case ShopType.UnionShop:
                    if (Globe.UnionShopPanel != null)
                    {
                        Globe.UnionShopPanel.SendMessage("BuyItemSucceed");
                    }
                    break;
                case ShopType.SparShop:
                    if (Globe.SparShopPanel != null)
                    {
                        Globe.SparShopPanel.SendMessage("BuyItemSucceed");
                    }
                    break;
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("该位置已购买");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            switch (MainPlayer.mainPlayer.shop_Type)
            {
                case ShopType.NormalShop:
                    List<string> list1 = new List<string>();
                    list1.Add("金币不足");
                    list1.Add("0");
                    Globe.MainPanel.SendMessage("OpereteTips", list1);
                    break;
                case ShopType.UnionShop:
                    List<string> list = new List<string>();
                    list.Add("贡献度不足");
                    list.Add("0");
                    Globe.MainPanel.SendMessage("OpereteTips", list);
                    break;
                case ShopType.SparShop:
                    List<string> list2 = new List<string>();
                    list2.Add("魔晶不足");
                    list2.Add("0");
                    Globe.MainPanel.SendMessage("OpereteTips", list2);
                    break;
            }
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("商店不存在");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Two-step refresh driven by httpConnectType. In the refreshShop state it only shows a
    /// confirmation when there are at least 20 coupons, or shows the shortfall and resets the state
    /// to Normal. The request itself is sent only in the Normal state, and any other state does
    /// nothing. For example, 19 coupons gives the tip and a reset, and 20 gives the prompt.
    /// </summary>
    void ShopRefreshController()
    {
        if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.refreshShop)//刷新神秘商店
        {
            if (MainPlayer.mainPlayer.charCouponCount >= 20)
            {
                Globe.MainPanel.SendMessage("ErrorOperete", "是否花费20钻石进行刷新操作！");
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                // The reset stops the pending refresh state from lasting past this refused
                // attempt.
                MainPlayer.mainPlayer.httpConnectType = HttpConnectType.Normal;
            }
        }
        else if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.Normal)
        {
            gameObject.SendMessage("ShopRefreshModel");
        }
    }
    void PetBagOpenController()
    {
        gameObject.SendMessage("PetBagOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the pet bag, and the pet bag view refreshes only if it has
    /// been assigned.
    /// </summary>
    void PteBagOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("PetBagOpenSucceed");
            if (Globe.PetBagPanel != null)
            {
                Globe.PetBagPanel.SendMessage("PetBagIsChange");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// callOrGradeState chooses the request: Call sends CallPetModel and AddGrade sends
    /// AddPetGradeModel. Any other state sends nothing. CallOrAddGradeCompleteController reads the
    /// same field to interpret the result.
    /// </summary>
    void CallOrAddGradeController()
    {
        if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.Call)
        {
            gameObject.SendMessage("CallPetModel");
        }
        else if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.AddGrade)
        {
            gameObject.SendMessage("AddPetGradeModel");
        }
    }
    /// <summary>
    /// The same codes mean different things in each state. One code shows the soul-stone shortfall
    /// for Call and the upgrade-failed text otherwise. Another shows the pet-exists text for Call
    /// and the rank-15 text otherwise. A fourth code shows the soul-stone tip only for AddGrade and
    /// is silent for Call.
    /// </summary>
    void CallOrAddGradeCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.Call)
            {
                // PetBagPanel is used without a null check in both success cases.
                Globe.PetBagPanel.SendMessage("CallPetSucceed");
            }
            else if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.AddGrade)
            {
                Globe.PetBagPanel.SendMessage("AddGradeSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.Call)
            {
                List<string> list = new List<string>();
                list.Add("魂石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("升阶失败");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.Call)
            {
                List<string> list = new List<string>();
                list.Add("宠物已存在");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("当前宠物已到达15阶");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            if (MainPlayer.mainPlayer.callOrGradeState == CallOrAddGradeState.AddGrade)
            {
                List<string> list = new List<string>();
                list.Add("魂石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// In the refreshArenaColdTime state it asks to spend 5 coupons when at least 5 are held, or
    /// shows the shortfall and resets to Normal. Every other state, not only Normal, sends
    /// ArenaOpenModel; ShopRefreshController, by contrast, sends only in the Normal state.
    /// </summary>
    void ArenaOpenController()
    {
        if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.refreshArenaColdTime)
        {
            if (MainPlayer.mainPlayer.charCouponCount >= 5)
            {
                Globe.MainPanel.SendMessage("ErrorOperete", "是否花费5钻石进行刷新操作！");
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                MainPlayer.mainPlayer.httpConnectType = HttpConnectType.Normal;
            }
        }
        else
        {
            gameObject.SendMessage("ArenaOpenModel");
        }
    }
    /// <summary>
    /// Success opens the arena view, and when arenaOpenState is RefreshColdTime it also refreshes
    /// the coupon display. The failure code shows its tip only in that refresh state and is silent
    /// otherwise.
    /// </summary>
    void ArenaOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("ArenaOpenSucceed");
            if (Globe.ArenaPanel != null)
            {
                Globe.ArenaPanel.SendMessage("ArenaIsOpen");
            }
            if (MainPlayer.mainPlayer.arenaOpenState == ArenaIsOpenOrRefresh.RefreshColdTime)
            {
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            if (MainPlayer.mainPlayer.arenaOpenState == ArenaIsOpenOrRefresh.RefreshColdTime)
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// The model name is spelled EmBattlePanelOPenModel. SendMessage matches method names exactly,
    /// so the receiving method must use that spelling.
    /// </summary>
    void EmBattlePanelOpenController()
    {
        gameObject.SendMessage("EmBattlePanelOPenModel");
    }
    /// <summary>
    /// On success the main panel opens the lineup view, and the lineup panel is told only if it has
    /// been assigned.
    /// </summary>
    void EmBattleOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("EmBattleOpen");
            if (Globe.EmBattlePanel != null)
            {
                Globe.EmBattlePanel.SendMessage("EmBattleOpenSucceed");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }

    }
    void SaveEmBattleToServerController()
    {
        gameObject.SendMessage("SaveEmBattleToServerModel");
    }
    /// <summary>
    /// On success it clears emBattleNeedSave and goes straight on to request battle data. Saving
    /// the lineup and starting the fight therefore form one chain: this handler,
    /// RequestBattleDataController, RequestBattleDataCompleteController,
    /// WaitForBattleResultCompleteController, then RequestAccountResultCompleteController. The
    /// power shortfall tip is shown only for Adventure battles; other battle types get no message
    /// for that code.
    /// </summary>
    void SaveEmBattleToServerCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            MainPlayer.mainPlayer.emBattleNeedSave = false;
            RequestBattleDataController();
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
            {
                List<string> list = new List<string>();
                list.Add("体力不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }

    }
    /// <summary>
    /// BoxingMatch battles use SatrtBoxingMatchModel, spelled exactly so, and every other battle
    /// type uses RequestBattleDataModel. Results for the boxing path are handled in
    /// SatrtBoxingMatchCompleteController.
    /// </summary>
    void RequestBattleDataController()
    {
        if (MainPlayer.mainPlayer.currentBattleType==battleType.BoxingMatch)
        {
            gameObject.SendMessage("SatrtBoxingMatchModel");
        }
        else
        {
            gameObject.SendMessage("RequestBattleDataModel");
        }
    }
    /// <summary>
    /// On success it starts the arena fight or refreshes power, depending on currentBattleType,
    /// then sends WaitForBattleResult to this object to continue the chain. Failure tips depend on
    /// currentBattleType, and combinations not listed show nothing.
    /// </summary>
    void RequestBattleDataCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if(MainPlayer.mainPlayer.currentBattleType==battleType.Arena)
            {
                // ArenaPanel is used without a null check, so it must exist for Arena battles.
                Globe.ArenaPanel.SendMessage("ArenaBattleStart");
            }
            else if(MainPlayer.mainPlayer.currentBattleType==battleType.Adventure)
            {
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Power);
            }
            gameObject.SendMessage("WaitForBattleResult");
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack)
            {
                Globe.MainPanel.SendMessage("ErrorOperete", "对方矿已被领取，掠夺失败！");
            }
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
            {
                List<string> list = new List<string>();
                list.Add("体力不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
            {
                List<string> list = new List<string>();
                list.Add("当前节点未开启");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else if(MainPlayer.mainPlayer.currentBattleType == battleType.Reward)
            {
                List<string> list = new List<string>();
                list.Add("悬赏次数不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
            {
                List<string> list = new List<string>();
                list.Add("等级不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Next link of the battle chain: once the wait is over, it asks for the settlement result.
    /// </summary>
    void WaitForBattleResultCompleteController()
    {
        gameObject.SendMessage("RequestAccountResultModel");
    }
    /// <summary>
    /// On success it opens the battle panel, refreshes power for Adventure, switches the background
    /// music to battle music and starts the battle animation if FightPanel exists. For BoxingMatch
    /// it also tells BoxingMatchPanel, which has no null check. Two codes give tips only for
    /// BlunderAttack battles.
    /// </summary>
    void RequestAccountResultCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("BattlePanelOpen");
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
            {
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Power);
            }
            Globe.BackGroundAudio.gameObject.SendMessage("ChangeToBattleAudio");
            if (Globe.FightPanel != null)
            {
                Globe.FightPanel.SendMessage("BattleMagicStart");
            }
            if (MainPlayer.mainPlayer.currentBattleType == battleType.BoxingMatch)
            {
                Globe.BoxingMatchPanel.SendMessage("GoMatchSucceed");
            }
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack)
            {
                Globe.MainPanel.SendMessage("ErrorOperete", "对方矿已被领取，掠夺失败！");
            }
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            if (MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack)
            {
                List<string> list = new List<string>();
                list.Add("掠夺次数不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Restores normal background music and opens the settlement view. PetBattle uses its own
    /// account panel, which must be set; every other battle type opens the common account panel if
    /// it exists.
    /// </summary>
    void AccountOpenController()
    {
        Globe.BackGroundAudio.gameObject.SendMessage("ChangeAudioToNormal");
        if (MainPlayer.mainPlayer.currentBattleType == battleType.PetBattle)
        {
            Globe.MainPanel.SendMessage("PetBattleAccountOpen");
            Globe.PetBattleAccountPanel.SendMessage("PetBattleAccountOpen");
        }
        else
        {
            Globe.MainPanel.SendMessage("AccountPanelOpen");
            if (Globe.AccountPanel != null)
            {
                Globe.AccountPanel.SendMessage("AccountPanelOpen");
            }
        }
    }
    void AdventureOpenController()
    {
        gameObject.SendMessage("AdventureOpenModel");
    }
    /// <summary>
    /// Hides the loading panel first, whatever the result. If petBagNeedAutoOpen is set, it
    /// activates the pet bag and returns before looking at the result, so neither success nor
    /// failure is handled and the flag is left unchanged. Otherwise success refreshes only the
    /// adventure views that are active.
    /// </summary>
    void AdventureOpenCompleteController(string result)
    {
        Globe.SetLoadingPanelInAtive();
        if (MainPlayer.mainPlayer.petBagNeedAutoOpen)
        {
            Globe.PetBagPanel.SetActive(true);
            return;
        }
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("AdventureOpenSucceed");
            if (Globe.AdventurePanel != null && Globe.AdventurePanel.activeSelf)
            {
                Globe.AdventurePanel.SendMessage("InitAdventurePanel");
            }
            if (Globe.AdventureDesPanel != null && Globe.AdventureDesPanel.activeSelf)
            {
                Globe.AdventureDesPanel.SendMessage("UpdateCanSweeping");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Opens the node description locally. It makes no request, and the description panel is told
    /// only if it exists.
    /// </summary>
    void AdventureNodeOpenController()
    {
        Globe.MainPanel.SendMessage("AdventureNodeOpen");
        if (Globe.AdventureDesPanel != null)
        {
            Globe.AdventureDesPanel.SendMessage("AdventureDesPanelOpen");
        }
    }
    /// <summary>
    /// Single sweep of currentSelectSceneId. The scene counts as locked when currentSceneNodeId is
    /// non-zero and the selected id is not below it: with a node of 1005, scene 1005 is refused and
    /// 1004 is allowed, and a node of 0 skips the check. The sweep ticket is item 231001 in
    /// allEquipID, and here only its presence is checked. Power must then reach the scene's
    /// scene_power, and the request goes through Globe.gameCore with a count of 1.
    /// </summary>
    void SweepingBattleController()
    {
        if (MainPlayer.mainPlayer.currentSceneNodeId!=0 && MainPlayer.mainPlayer.currentSelectSceneId >=MainPlayer.mainPlayer.currentSceneNodeId)
        {
            List<string> list = new List<string>();
            list.Add("节点未开启，不能扫荡");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(231001))
        {
            // The selected scene must have an entry in dict_SceneInfo_AdventureConfig, otherwise
            // this lookup throws.
            if (MainPlayer.mainPlayer.charPowerCount < BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_power)
            {
                List<string> list = new List<string>();
                list.Add("体力不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
            else
            {
                Globe.gameCore.SendMessage("SweepingBattleModel", 1);
            }
        }
        else
        {
            List<string> list = new List<string>();
            list.Add("扫荡劵不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
    }
    /// <summary>
    /// On success the power display and the adventure description are refreshed. AdventureDesPanel
    /// is used without a null check.
    /// </summary>
    void SweepingBattleCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Power);
            Globe.AdventureDesPanel.SendMessage("SweepingBattleOpenSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("扫荡失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Ten sweeps at once. It needs at least 10 of item 231001 and power of at least ten times
    /// scene_power. For example, a scene_power of 6 needs 60 power, and 59 is refused. Tickets are
    /// checked before power, so a player short of both sees the ticket tip, and the request carries
    /// a count of 10.
    /// </summary>
    void SweepingBattleTenCountController()
    {
        if (MainPlayer.mainPlayer.currentSceneNodeId != 0 && MainPlayer.mainPlayer.currentSelectSceneId >= MainPlayer.mainPlayer.currentSceneNodeId)
        {
            List<string> list = new List<string>();
            list.Add("节点未开启，不能扫荡");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(231001))
        {
            if (MainPlayer.mainPlayer.allEquipID[231001] < 10)
            {
                List<string> list = new List<string>();
                list.Add("扫荡劵不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
            else if (MainPlayer.mainPlayer.charPowerCount < BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_power*10)
            {
                List<string> list = new List<string>();
                list.Add("体力不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
            else
            {
                Globe.gameCore.SendMessage("SweepingBattleModel", 10);
            }
        }
        else
        {
            List<string> list = new List<string>();
            list.Add("扫荡劵不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
    }
    /// <summary>
    /// Handles results the same way as the single sweep.
    /// </summary>
    void SweepingBattleTenCountCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Power);
            Globe.AdventureDesPanel.SendMessage("SweepingBattleOpenSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("扫荡失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void RewardOpenController()
    {
        gameObject.SendMessage("RewardOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the reward view, and the reward panel is told only if it
    /// exists.
    /// </summary>
    void RewardOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("RewardOpenSucceed");
            if (Globe.RewardPanel != null)
            {
                Globe.RewardPanel.SendMessage("RewardPanelIsOpen");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void RewardRefreshController()
    {
        gameObject.SendMessage("RewardRefreshModel");
    }
    /// <summary>
    /// Same two-step pattern as ArenaOpenController with a 5-coupon cost. The refreshRewardColdTime
    /// state shows the prompt or the shortfall, and any other state sends
    /// RefreshRewardColdTimeModel.
    /// </summary>
    void RefreshRewardColdTimeController()
    {
        if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.refreshRewardColdTime)
        {
            if (MainPlayer.mainPlayer.charCouponCount >= 5)
            {
                Globe.MainPanel.SendMessage("ErrorOperete", "是否花费5钻石进行刷新操作！");
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                MainPlayer.mainPlayer.httpConnectType = HttpConnectType.Normal;
            }
        }
        else
        {
            gameObject.SendMessage("RefreshRewardColdTimeModel");
        }
    }
    /// <summary>
    /// Success refreshes the coupon display and tells RewardPanel, which has no null check.
    /// </summary>
    void RefreshRewardColdTimeCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
            Globe.RewardPanel.SendMessage("AccelerateComplete");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void BoxOpenController()
    {
        gameObject.SendMessage("BoxOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the box view, and BoxPanel is initialised only if it exists.
    /// </summary>
    void BoxOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("BoxOpenSucceed");
            if (Globe.BoxPanel != null)
            {
                Globe.BoxPanel.SendMessage("BoxOpenInit");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("打开失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// In Once mode no coupon check is made and the request goes out. In any other mode at least
    /// 1800 coupons are needed; for example, 1799 shows the shortfall tip and returns before the
    /// request.
    /// </summary>
    void DoOpenBoxController()
    {
        if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Once)
        {
            
        }
        else if (MainPlayer.mainPlayer.charCouponCount < 1800)
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("DoOpenBoxModel");
    }
    /// <summary>
    /// After a success the coupon display is refreshed. In Once mode, or when fewer than 7200
    /// coupons remain, the box view is reinitialised before the result view opens. BoxPanel is used
    /// without a null check.
    /// </summary>
    void DoOpenBoxCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
            if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Once)
            {
                Globe.BoxPanel.SendMessage("BoxOpenInit");
            }
            else if (MainPlayer.mainPlayer.charCouponCount < 7200)
            {
                Globe.BoxPanel.SendMessage("BoxOpenInit");
            }
            Globe.BoxPanel.SendMessage("BoxResultOpen");
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void TaskOpenController()
    {
        gameObject.SendMessage("TaskOpenModel");
    }
    /// <summary>
    /// Task id 3121 short-circuits: the id is reset to 0, FirstPaySucceed is sent and the method
    /// returns without looking at result. Otherwise success opens the task view or the activity
    /// view according to taskOrAcitve, and any other value of that field does nothing.
    /// </summary>
    void TaskOpenCompleteController(string result)
    {
        if (MainPlayer.mainPlayer.completeTaskId==3121)
        {
            MainPlayer.mainPlayer.completeTaskId = 0;
            Globe.MainPanel.SendMessage("FirstPaySucceed");
            return;
        }
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (MainPlayer.mainPlayer.taskOrAcitve==TaskOrAcitve.task)
            {
                Globe.MainPanel.SendMessage("TaskOpenSucceed");
                if (Globe.TaskPanel != null)
                {
                    Globe.TaskPanel.SendMessage("TaskViewOpen");
                }
            }
            else if (MainPlayer.mainPlayer.taskOrAcitve==TaskOrAcitve.acitve)
            {
                Globe.MainPanel.SendMessage("AcitveOpenSucceed");
                if (Globe.AcitvePanel != null)
                {
                    Globe.AcitvePanel.SendMessage("TaskViewOpen");
                }
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void TaskSubmitController()
    {
        gameObject.SendMessage("TaskSubmitModel");
    }
    /// <summary>
    /// Reward tips come from dict_TaskConfig[completeTaskId], not from the result. Items come
    /// first, then gold and coupons only when they are non-zero, each 0.7 s after the previous tip.
    /// For example, two items plus gold and coupons appear at 0, 0.7, 1.4 and 2.1 s.
    /// </summary>
    void TaskSubmitCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            int n = 0;
            foreach (KeyValuePair<int, int> pairOne in BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].equipReward)
            {
                List<string> list = new List<string>();
                list.Add("获得 " + BaseData.dict_ItemData[pairOne.Key].itemName + " x" + pairOne.Value);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
            if (BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].taskGold!=0)
            {
                List<string> list = new List<string>();
                list.Add("获得 金币 x" + BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].taskGold);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
            if (BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].taskCoupon != 0)
            {
                List<string> list = new List<string>();
                list.Add("获得 钻石 x" + BaseData.dict_TaskConfig[MainPlayer.mainPlayer.completeTaskId].taskCoupon);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
            // Reuses the open handler with the success code to refresh the task view. If
            // completeTaskId is still 3121, that call takes the first-pay branch instead and
            // resets the id to 0.
            TaskOpenCompleteController("f899139df5e1059396431415e770c6dd");
            // A pending level-up is announced once, and the flag is cleared so the next submit
            // does not announce it again.
            if (MainPlayer.mainPlayer.isLevelUp)
            {
                MainPlayer.mainPlayer.isLevelUp = false;
                Globe.MainPanel.SendMessage("CharLevleUp");
            }
            // Both coupons and power are refreshed because task rewards can change either.
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Power);
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("任务未完成");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void PutEquipController()
    {
        gameObject.SendMessage("PutEquipModel");
    }
    /// <summary>
    /// Success tells PetBagPanel, which has no null check. One code shows a failure tip, and other
    /// codes go to the fallback.
    /// </summary>
    void PutEquipCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.PetBagPanel.SendMessage("PutOrMakeEquipSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void MakeEquipController()
    {
        gameObject.SendMessage("MakeEquipModel");
    }
    /// <summary>
    /// Success refreshes the gold display before the pet bag view. Two different codes share the
    /// materials-shortfall tip.
    /// </summary>
    void MakeEquipCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.GoldCoin);
            Globe.PetBagPanel.SendMessage("PutOrMakeEquipSucceed");
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("金币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e"||result== "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("材料不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Blocks strengthening when the slot at makeEquipPos is already at or above the pet's level.
    /// The pet is allPetCard[petBagCurrentSelectPet]. For example, level 20 with a strength of 20
    /// is refused, and a strength of 19 is allowed.
    /// </summary>
    void EquipStrongController()
    {
        PetCard currentPet = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet];
        if (currentPet.levle <= currentPet.equipStongArray[MainPlayer.mainPlayer.makeEquipPos])
        {
            List<string> list = new List<string>();
            list.Add("强化等级不能超出宠物等级");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("EquipStrongModel");
    }
    /// <summary>
    /// Success and one failure code reach PetBagPanel only while it is active; the other codes give
    /// tips or go to the fallback.
    /// </summary>
    void EquipStrongModelCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.PetBagPanel != null && Globe.PetBagPanel.activeSelf)
            {
                Globe.PetBagPanel.SendMessage("EquipStrongModelCompleteView");
            } 
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (Globe.PetBagPanel != null && Globe.PetBagPanel.activeSelf)
            {
                Globe.PetBagPanel.SendMessage("EquipStrongFail");
            }
        }
        else if (result== "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("金币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="c9e1074f5b3f9fc8ea15d152add07294")
        {
            List<string> list = new List<string>();
            list.Add("可强化等级超出");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Applies the same level cap as EquipStrongController before sending EquipStrongMoreModel.
    /// </summary>
    void EquipStrongMoreController()
    {
        PetCard currentPet = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet];
        if (currentPet.levle <= currentPet.equipStongArray[MainPlayer.mainPlayer.makeEquipPos])
        {
            List<string> list = new List<string>();
            list.Add("强化等级不能超出宠物等级");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("EquipStrongMoreModel");
    }
    /// <summary>
    /// Requires each of the first four equipment slots to be strengthened to at least quality × 10.
    /// For example, quality 3 needs 30 in every slot, so one slot at 29 shows the tip and stops.
    /// equipStongArray must have at least four entries.
    /// </summary>
    void EvolutionController()
    {
        for (int i = 0; i < 4; i++)
        {
            if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].equipStongArray[i] < MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet].quality*10)
            {
                List<string> list = new List<string>();
                list.Add("装备未强化到顶，不能进化");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        gameObject.SendMessage("EvolutionModel");
    }
    /// <summary>
    /// Each failure code maps to its own tip. One of them repeats the strength-cap text that
    /// EvolutionController also checks locally.
    /// </summary>
    void PetEvolutionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.PetBagPanel.SendMessage("EvolutionSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("进化失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("品质已最大，不可进化");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "c9e1074f5b3f9fc8ea15d152add07294")
        {
            List<string> list = new List<string>();
            list.Add("装备未强化到顶，不能进化");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("装备未穿戴齐全");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "65b9eea6e1cc6bb9f0cd2a47751a186f")
        {
            List<string> list = new List<string>();
            list.Add("觉醒灵珠不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ShowAllUnionController()
    {
        gameObject.SendMessage("ShowAllUnionModel");
    }
    /// <summary>
    /// Besides success and failure, one code opens the my-union view instead of the union list,
    /// through the same two messages ShowMyUnionCompleteController sends.
    /// </summary>
    void ShowAllUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("ShowAllUnion");
            if (Globe.JoinUnionPanel!=null)
            {
                Globe.JoinUnionPanel.SendMessage("ShowAllUnionSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="ec8956637a99787bd197eacd77acce5e")
        {
            Globe.MainPanel.SendMessage("ShowMyUnionSucceed");
            if (Globe.MyUnionPanel != null)
            {
                Globe.MyUnionPanel.SendMessage("MyUnionOpen");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// A non-zero applyUnionStat blocks union creation first. Then the same bad-word search and
    /// 3-to-6-character rule used for character names are applied to creatUnionName. Tips go to the
    /// main panel instead of an error dialog.
    /// </summary>
    void SubmitCreatUnionController()
    {
        if (MainPlayer.mainPlayer.applyUnionStat!=0)
        {
            List<string> list = new List<string>();
            list.Add("您正在申请加入公会，请先撤销");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        for (int i = 0; i < BaseData.dict_badword.Count; i++)
        {
            if (MainPlayer.mainPlayer.creatUnionName.IndexOf(BaseData.dict_badword[i]) != -1)
            {
                List<string> list = new List<string>();
                list.Add("昵称非法，请重新输入");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        Regex reg = new Regex("^[a-zA-Z0-9\u4e00-\u9fa5]{3,6}$");
        if (!reg.IsMatch(MainPlayer.mainPlayer.creatUnionName))
        {
            List<string> list = new List<string>();
            list.Add("格式错误，昵称需由3-6个汉字、英文字母或者数字组成");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("SubmitCreatUnionModel");
    }
    /// <summary>
    /// Success only refreshes the gold display; the other codes give tips or go to the fallback.
    /// </summary>
    void SubmitCreatUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.GoldCoin);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("金币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result =="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("公会名字已存在");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Only string.Empty is caught locally; any other id is sent as it is.
    /// </summary>
    void FindUnionController()
    {
        if (MainPlayer.mainPlayer.findUnionId == string.Empty)
        {
            List<string> list = new List<string>();
            list.Add("请输入公会ID");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            gameObject.SendMessage("FindUnionModel");
        }
    }
    /// <summary>
    /// Two different codes both show the union-not-found tip.
    /// </summary>
    void FindUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.JoinUnionPanel != null)
            {
                Globe.JoinUnionPanel.SendMessage("FindUnionSucceed");
            }
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("公会不存在");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("公会不存在");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ApplyJoinUnionController()
    {
        gameObject.SendMessage("ApplyJoinUnionModel");
    }
    /// <summary>
    /// Success reaches the join panel only if it exists. One code gives a tip, and others go to the
    /// fallback.
    /// </summary>
    void ApplyJoinUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.JoinUnionPanel != null)
            {
                Globe.JoinUnionPanel.SendMessage("ApplyJoinUnionSucceed");
            }

        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void CancelJoinUnionController()
    {
        gameObject.SendMessage("CancelJoinUnionModel");
    }
    /// <summary>
    /// Two codes are both treated as a successful cancel. A further code is accepted with no action
    /// and does not reach the fallback.
    /// </summary>
    void CancelJoinUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.JoinUnionPanel != null)
            {
                Globe.JoinUnionPanel.SendMessage("CancelJoinUnionSucceed");
            }

        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result== "ec8956637a99787bd197eacd77acce5e")
        {
            if (Globe.JoinUnionPanel != null)
            {
                Globe.JoinUnionPanel.SendMessage("CancelJoinUnionSucceed");
            }
        }
        else if (result == "c9e1074f5b3f9fc8ea15d152add07294")
        {

        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ShowMyUnionController()
    {
        gameObject.SendMessage("ShowMyUnionModel");
    }
    /// <summary>
    /// On success the main panel opens the my-union view, and the union panel is told only if it
    /// exists.
    /// </summary>
    void ShowMyUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("ShowMyUnionSucceed");
            if (Globe.MyUnionPanel!=null)
            {
                Globe.MyUnionPanel.SendMessage("MyUnionOpen");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ManagerJoinCheckController()
    {
        gameObject.SendMessage("ManagerJoinCheckModel");
    }
    /// <summary>
    /// Success reaches the union panel only while it is active.
    /// </summary>
    void ManagerJoinCheckCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel!=null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("ManagerJoinUnionCheckOpen");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void AllowOrNotJoinUnionController()
    {
        gameObject.SendMessage("AllowOrNotJoinUnionModel");
    }
    /// <summary>
    /// Each failure code has its own tip; success goes only to an active union panel.
    /// </summary>
    void AllowOrNotJoinUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("CheckJoinUnionSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("公会成员已满");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("已加入公会");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "c9e1074f5b3f9fc8ea15d152add07294")
        {
            List<string> list = new List<string>();
            list.Add("操作超时");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Refuses when unionManagerCharID equals the player's own charID, and sends the request
    /// otherwise.
    /// </summary>
    void DeleteUnionMemberManagerController()
    {
        if (MainPlayer.mainPlayer.unionManagerCharID == MainPlayer.mainPlayer.charID)
        {
            List<string> list = new List<string>();
            list.Add("不能删除自己");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            gameObject.SendMessage("DeleteUnionMemberManagerModel");
        }
    }
    /// <summary>
    /// Success reaches the union panel only while it is active.
    /// </summary>
    void DeleteUnionMemberManagerCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("DeleteUnionMemberSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// The changeUnionLimit state only shows the transfer confirmation, and the Normal state sends
    /// the request. Any other state does nothing.
    /// </summary>
    void UnionChangeLimitController()
    {
        if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.changeUnionLimit)
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "确定转让会长？");
        }
        else if(MainPlayer.mainPlayer.httpConnectType==HttpConnectType.Normal)
        {
            gameObject.SendMessage("UnionChangeLimitModel");
        }
    }
    /// <summary>
    /// Success tells MyUnionPanel without a null check, and each failure code has its own tip.
    /// </summary>
    void UnionChangeLimitCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("UnionChangeLimitSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作异常");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("没有这个职位");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("职位人数已满");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// The dissolveUnion state only shows the confirmation, and the Normal state sends
    /// DissolveUnionModel. Any other state does nothing.
    /// </summary>
    void DissolveUnionController()
    {
        if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.dissolveUnion)
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "是否确定解散公会！");
        }
        else if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.Normal)
        {
            gameObject.SendMessage("DissolveUnionModel");
        }
    }
    /// <summary>
    /// Success tells MyUnionPanel without a null check and then shows a success tip.
    /// </summary>
    void DissolveUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("DissolveUnionSucceed");
            List<string> list = new List<string>();
            list.Add("解散公会成功");
            list.Add("1");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result =="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("解散公会失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// unionJob 1 is handled apart from the other jobs. With more than one member it refuses until
    /// the role is passed to someone else. With one member or none, it sets httpConnectType to
    /// dissolveUnion and calls DissolveUnionController, which therefore shows the dissolve
    /// confirmation instead of quitting. Every other job sends QuitUnionModel.
    /// </summary>
    void QuitUnionController()
    {
        if (MainPlayer.mainPlayer.unionJob==1)
        {
            if (MainPlayer.mainPlayer.myUnionMemberList.Count>1)
            {
                List<string> list = new List<string>();
                list.Add("请先将会长转让给他人再退出公会");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                MainPlayer.mainPlayer.httpConnectType = HttpConnectType.dissolveUnion;
                DissolveUnionController();
            }
        }
        else
        {
            gameObject.SendMessage("QuitUnionModel");
        }
    }
    /// <summary>
    /// Two codes both report the quit to an active union panel; the second one also shows a success
    /// tip.
    /// </summary>
    void QuitUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("QuitUnionSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result =="ec8956637a99787bd197eacd77acce5e")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("QuitUnionSucceed");
            }
            List<string> list = new List<string>();
            list.Add("退出成功");
            list.Add("1");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Same bad-word and 3-to-6-character checks, applied to unionNewName.
    /// </summary>
    void ChangeUnionNameController()
    {
        for (int i = 0; i < BaseData.dict_badword.Count; i++)
        {
            if (MainPlayer.mainPlayer.unionNewName.IndexOf(BaseData.dict_badword[i]) != -1)
            {
                List<string> list = new List<string>();
                list.Add("昵称非法，请重新输入");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        Regex reg = new Regex("^[a-zA-Z0-9\u4e00-\u9fa5]{3,6}$");
        if (!reg.IsMatch(MainPlayer.mainPlayer.unionNewName))
        {
            List<string> list = new List<string>();
            list.Add("格式错误，昵称需由3-6个汉字、英文字母或者数字组成");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("ChangeUnionNameModel");
    }
    void ChangeUnionNameCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("ChangeUnionNameSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ChangeUnionIconController()
    {
        gameObject.SendMessage("ChangeUnionIconModel");
    }
    void ChangeUnionNoticeController()
    {
        gameObject.SendMessage("ChangeUnionNoticeModel");
    }
    void ChangeUnionNoticeCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("ChangeUnionNoticeSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void UnionShopOpenController()
    {
        gameObject.SendMessage("UnionShopOpenModel");
    }
    /// <summary>
    /// Same panel updates as the UnionShop branch of ShopOpenCompleteController, with each panel
    /// told only while it is active.
    /// </summary>
    void UnionShopOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("UnionShopOpenSucceed");
            }
            if (Globe.UnionShopPanel!=null && Globe.UnionShopPanel.activeSelf)
            {
                Globe.UnionShopPanel.SendMessage("InitShopView", MainPlayer.mainPlayer.unionShopItemInfo);
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void UnionActivityStartController()
    {
        gameObject.SendMessage("UnionActivityStartModel");
    }
    void ExpeditionGetCharController()
    {
        gameObject.SendMessage("ExpeditionGetCharModel");
    }
    /// <summary>
    /// Success tells MyUnionPanel without a null check, then initialises the expedition panel only
    /// while it is active.
    /// </summary>
    void ExpeditionGetCharCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("ExpeditionOpenSucceed");
            if (Globe.ExpeditionPanel != null && Globe.ExpeditionPanel.activeSelf)
            {
                Globe.ExpeditionPanel.SendMessage("InitOpenSucceed");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void JoinExpeditionController()
    {
        gameObject.SendMessage("JoinExpeditionModel");
    }
    /// <summary>
    /// Success goes to every one of the three panels that is active. Each is checked on its own, so
    /// more than one can receive the message.
    /// </summary>
    void JoinExpeditionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.ExpeditionPanel != null && Globe.ExpeditionPanel.activeSelf)
            {
                Globe.ExpeditionPanel.SendMessage("JoinExpeditionSucceed");
            }
            if (Globe.BaseWarBattlePanel!=null && Globe.BaseWarBattlePanel.activeSelf)
            {
                Globe.BaseWarBattlePanel.SendMessage("JoinExpeditionSucceed");
            }
            if (Globe.UnionBuildPanel!=null && Globe.UnionBuildPanel.activeSelf)
            {
                Globe.UnionBuildPanel.SendMessage("JoinExpeditionSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("不属于一个公会");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("重复报名");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result =="6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("报名停止");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ChanelExpeditionController()
    {
        gameObject.SendMessage("ChanelExpeditionModel");
    }
    /// <summary>
    /// Same three independent panel checks as for joining, each with its own failure tip.
    /// </summary>
    void ChanelExpeditionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.ExpeditionPanel != null && Globe.ExpeditionPanel.activeSelf)
            {
                Globe.ExpeditionPanel.SendMessage("ChanelExpeditionSucceed");
            }
            if (Globe.BaseWarBattlePanel != null && Globe.BaseWarBattlePanel.activeSelf)
            {
                Globe.BaseWarBattlePanel.SendMessage("ChanelExpeditionSucceed");
            }
            if (Globe.UnionBuildPanel != null && Globe.UnionBuildPanel.activeSelf)
            {
                Globe.UnionBuildPanel.SendMessage("ChanelExpeditionSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("不属于一个公会");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("进入结算期，不能退赛");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("没有报名");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void BaseWarGetCharController()
    {
        gameObject.SendMessage("BaseWarGetCharModel");
    }
    /// <summary>
    /// Success tells MyUnionPanel without a null check, and the battle panel only while it is
    /// active.
    /// </summary>
    void BaseWarGetCharCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("BaseWarOpenSucceed");
            if (Globe.BaseWarBattlePanel != null && Globe.BaseWarBattlePanel.activeSelf)
            {
                Globe.BaseWarBattlePanel.SendMessage("InitOpenSucceed");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void UnionBattleGetCharController()
    {
        gameObject.SendMessage("UnionBattleGetCharModel");
    }
    /// <summary>
    /// Success tells MyUnionPanel without a null check, and the building panel only while it is
    /// active.
    /// </summary>
    void UnionBattleGetCharCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("UnionBattleOpenSucceed");
            if (Globe.UnionBuildPanel != null && Globe.UnionBuildPanel.activeSelf)
            {
                Globe.UnionBuildPanel.SendMessage("UnionBattleOpen");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Passes _type on to the model unchanged.
    /// </summary>
    void SaveExpeditionMonsterController( string _type)
    {
        gameObject.SendMessage("SaveExpeditionMonsterModel", _type);
    }
    /// <summary>
    /// On success it shows a tip, tells the selection panel only while it is active, and always
    /// tells MyUnionPanel, which has no null check.
    /// </summary>
    void SaveExpeditionMonsterCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            List<string> list = new List<string>();
            list.Add("设置成功");
            list.Add("1");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            if (Globe.BaseWarSelectPanel!=null && Globe.BaseWarSelectPanel.activeSelf)
            {
                Globe.BaseWarSelectPanel.SendMessage("SelectSucceed");
            }
            Globe.MyUnionPanel.SendMessage("SaveAcitivityMonsterSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("公会等级不足，不能挑战");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("怪物类型错误，不能挑战");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result =="6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("活动已开启，不能更改");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetBaseOwnerController()
    {
        gameObject.SendMessage("GetBaseOwnerModel");
    }
    void GetAgainstUnionNameController()
    {
        gameObject.SendMessage("GetAgainstUnionNameModel");
    }
    void RequestAllUnionController()
    {
        gameObject.SendMessage("RequestAllUnionModel");
    }
    void RequestAllUnionCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("RequestAllUnionSucceed");
        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("暂时没有别的公会");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Passes the chosen union id on to the model unchanged.
    /// </summary>
    void SettingAgainstUnionController(string _unionId)
    {
        gameObject.SendMessage("SettingAgainstUnionModel", _unionId);
    }
    /// <summary>
    /// Success tells MyUnionPanel without a null check and then shows a tip.
    /// </summary>
    void SettingAgainstUnionCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("SettingAgainstUnionSucceed");
            List<string> list = new List<string>();
            list.Add("设置成功");
            list.Add("1");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("公会已被解散");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("活动已开启，不能更改");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void OpenUnionBuildingController()
    {
        gameObject.SendMessage("OpenUnionBuildingModel");
    }
    /// <summary>
    /// The handler is spelled OpenUnionBuildingCompleteCotroller, and any SendMessage aimed at it
    /// must use that spelling. One code is handled with no action.
    /// </summary>
    void OpenUnionBuildingCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.UnionBuildPanel.SendMessage("OpenBuildingSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetUnionGoldCountController()
    {
        gameObject.SendMessage("GetUnionGoldCountModel");
    }
    /// <summary>
    /// Spelled with "Cotroller". Success tells MyUnionPanel without a null check.
    /// </summary>
    void GetUnionGoldCountCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("GetUnionGoldCountSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("获取数据失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetUnionGoldController()
    {
        gameObject.SendMessage("GetUnionGoldModel");
    }
    /// <summary>
    /// Spelled with "Cotroller". Success tells MyUnionPanel without a null check.
    /// </summary>
    void GetUnionGoldCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("GetUnionGoldSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("不能领取");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Passes the slot _pos on to the model unchanged.
    /// </summary>
    void DonateMaterialController(string _pos)
    {
        gameObject.SendMessage("DonateMaterialModel", _pos);
    }
    /// <summary>
    /// Spelled with "Cotroller". Each of the four failure codes has its own tip.
    /// </summary>
    void DonateMaterialCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("DonateMaterialSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("金币或钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("公会等级已达上限");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("金币每天只能捐献一次");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "c9e1074f5b3f9fc8ea15d152add07294")
        {
            List<string> list = new List<string>();
            list.Add("每天只能捐献三次");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Passes the flag on to the model unchanged.
    /// </summary>
    void BuildEncourageChangeController(bool _bool)
    {
        gameObject.SendMessage("BuildEncourageChangeModel", _bool);
    }
    /// <summary>
    /// Success has no action. Only the refusal tip and the fallback do anything.
    /// </summary>
    void BuildEncourageChangeCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("不是会长，更改失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void SkillPetEncourageChangeController()
    {
        gameObject.SendMessage("SkillPetEncourageChangeModel");
    }
    /// <summary>
    /// Like the building handler above, success has no action.
    /// </summary>
    void SkillPetEncourageChangeCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("不是会长，更改失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void DefenderBuildingController()
    {
        gameObject.SendMessage("DefenderBuildingModel");
    }
    /// <summary>
    /// Success tells UnionBuildPanel without a null check.
    /// </summary>
    void DefenderBuildingCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.UnionBuildPanel.SendMessage("DefenderSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("重复驻守");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("驻守失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void OpenUnionDonateController()
    {
        gameObject.SendMessage("OpenUnionDonateModel");
    }
    void OpenUnionDonateCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("OpenUnionDonateSucceed");
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void EnterSkillOrPetController()
    {
        gameObject.SendMessage("EnterSkillOrPetModel");
    }
    /// <summary>
    /// Spelled with "Cotroller". Success tells MyUnionPanel without a null check.
    /// </summary>
    void EnterSkillOrPetCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("EnterSkillOrPetSucceed");
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void OpenSkillPetUpLvController()
    {
        gameObject.SendMessage("OpenSkillPetUpLvModel");
    }
    /// <summary>
    /// Spelled with "Cotroller". One code shows the not-open tip.
    /// </summary>
    void OpenSkillPetUpLvCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("ShowSkillPetUpLv");
        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("没有开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Passes the slot _pos on to the model unchanged.
    /// </summary>
    void SkillPetDonateMaterialController(string _pos)
    {
        gameObject.SendMessage("SkillPetDonateMaterialModel", _pos);
    }
    /// <summary>
    /// Spelled with "Cotroller". Success tells MyUnionPanel without a null check.
    /// </summary>
    void SkillPetDonateMaterialCompleteCotroller(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("SkillPetDonateMaterialSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("公会币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("技能等级不能超过公会等级");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetUnionRecordController()
    {
        gameObject.SendMessage("GetUnionRecordModel");
    }
    void GetUnionRecordCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("GetUnionRecordSucceed");
        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void EmailOpenController()
    {
        gameObject.SendMessage("EmailOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the mailbox, and the mail view initialises only while it is
    /// active.
    /// </summary>
    void EmailOpenCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("OpenEmailSucceed");
            if (Globe.EmailPanel != null && Globe.EmailPanel.activeSelf)
            {
                Globe.EmailPanel.SendMessage("InitEmailMain");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void EmailGetItemToBagController()
    {
        gameObject.SendMessage("EmailGetItemToBagModel");
    }
    /// <summary>
    /// On success it refreshes coupons and gold, then lists the attachments of
    /// currentoOperationEmail as tips 0.7 s apart: items first, then gold and coupons only when
    /// they are non-zero. For example, one item and some gold appear at 0 and 0.7 s.
    /// </summary>
    void EmailGetItemToBagCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
            Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.GoldCoin);
            if (Globe.EmailPanel != null && Globe.EmailPanel.activeSelf)
            {
                Globe.EmailPanel.SendMessage("EmailGetItemToBagSucceed");
            }
            int n = 0;
            foreach (KeyValuePair<int, int> pairOne in MainPlayer.mainPlayer.currentoOperationEmail.email_Item)
            {
                List<string> list = new List<string>();
                list.Add("获得 " + BaseData.dict_ItemData[pairOne.Key].itemName + " x" + pairOne.Value);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
            if (MainPlayer.mainPlayer.currentoOperationEmail.gold_Count != 0)
            {
                List<string> list = new List<string>();
                list.Add("获得 金币 x" + MainPlayer.mainPlayer.currentoOperationEmail.gold_Count);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
            if (MainPlayer.mainPlayer.currentoOperationEmail.coupon_Count != 0)
            {
                List<string> list = new List<string>();
                list.Add("获得 钻石 x" + MainPlayer.mainPlayer.currentoOperationEmail.coupon_Count);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void SectionTestOpenController()
    {
        gameObject.SendMessage("SectionTestOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the section test, and its panel is told only if it exists.
    /// </summary>
    void SectionTestOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("SectionTestOpenSucceed");
            if (Globe.SectionTestPanel != null)
            {
                Globe.SectionTestPanel.SendMessage("SectionTestOpen");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void SenctionTestBoxOpenController()
    {
        gameObject.SendMessage("SenctionTestBoxOpenModel");
    }
    void SenctionTestBoxOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.SectionTestPanel != null)
            {
                Globe.SectionTestPanel.SendMessage("SectionTestBoxOpenSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void AddPlunderCountController()
    {
        gameObject.SendMessage("AddPlunderCountModel");
    }
    /// <summary>
    /// On success addType picks the receivers. diggings tells DiggingsPanel, and reward tells both
    /// RewardPanel and AddPanel; none of them has a null check, and other types do nothing.
    /// </summary>
    void AddPlunderCountCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (MainPlayer.mainPlayer.addType == AddGoldOrPowerType.diggings)
            {
                Globe.DiggingsPanel.SendMessage("AddPlunderCountSucceed");
            }
            else if (MainPlayer.mainPlayer.addType == AddGoldOrPowerType.reward)
            {
                Globe.RewardPanel.SendMessage("AddRewardCountSucceed");
                Globe.AddPanel.SendMessage("AddRewardCountSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("次数不足，无法购买");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void DiggingsOpenController()
    {
        gameObject.SendMessage("DiggingsOpenModel");
    }
    /// <summary>
    /// Two different codes both open the diggings view the same way.
    /// </summary>
    void DiggingsOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("DiggingsOpenSucceed");
            if (Globe.DiggingsPanel != null)
            {
                Globe.DiggingsPanel.SendMessage("DiggingsOpenSucceed");
            }
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            Globe.MainPanel.SendMessage("DiggingsOpenSucceed");
            if (Globe.DiggingsPanel != null)
            {
                Globe.DiggingsPanel.SendMessage("DiggingsOpenSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void StartMineDiggingsController()
    {
        gameObject.SendMessage("StartMineDiggingsModel");
    }
    /// <summary>
    /// If DiggingsPanel is not set, success only hides the loading panel.
    /// </summary>
    void StartMineDiggingsCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.DiggingsPanel != null)
            {
                Globe.DiggingsPanel.SendMessage("StartMineDiggingsSucceed");
            }
            else
            {
                Globe.SetLoadingPanelInAtive();
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void StartPlunderScerchController()
    {
        gameObject.SendMessage("StartPlunderScerchModel");
    }
    /// <summary>
    /// For the two refusal codes, DiggingsPanel is deactivated when MyUnionPanel is active, and
    /// then the tip is shown. In that case DiggingsPanel must be set.
    /// </summary>
    void StartPlunderScerchCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.DiggingsPanel != null)
            {
                Globe.DiggingsPanel.SendMessage("ScerchComplete");
            }
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("金币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.DiggingsPanel.SetActive(false);
            }
            List<string> list = new List<string>();
            list.Add("对方已是公会成员，不能攻击");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.DiggingsPanel.SetActive(false);
            }
            List<string> list = new List<string>();
            list.Add("未搜索到可掠夺对象");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Refuses only when attackOtherDiggingsCount is exactly 0; any other value sends the request.
    /// </summary>
    void GetPlunderCharDataController()
    {
        if (MainPlayer.mainPlayer.attackOtherDiggingsCount == 0)
        {
            List<string> list = new List<string>();
            list.Add("掠夺次数不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            gameObject.SendMessage("GetPlunderCharDataModel");
        }
    }
    void GetPlunderCharDataCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            if (Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf)
            {
                Globe.DiggingsPanel.SendMessage("GetPlunderCharDataSucceed");
            }
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetGoldInfoController()
    {
        gameObject.SendMessage("GetGoldInfoModel");
    }
    /// <summary>
    /// Success tells DiggingsPanel without a null check.
    /// </summary>
    void GetGoldInfoCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.DiggingsPanel.SendMessage("GetGoldInfoSucceed");
        }else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("矿山未完成开采");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetGoldController()
    {
        gameObject.SendMessage("GetGoldModel");
    }
    void GetGoldCompleteController(string result) 
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf)
            {
                Globe.DiggingsPanel.SendMessage("GetGoldSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void DefenderRecordOpenController()
    {
        gameObject.SendMessage("DefenderRecordOpenModel");
    }
    /// <summary>
    /// Two codes both open the record view, and only while the diggings panel is active.
    /// </summary>
    void DefenderRecordOpenCompleteController(string result) 
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf)
            {
                Globe.DiggingsPanel.SendMessage("DefenderRecordOpenSucceed");
            }
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            if (Globe.DiggingsPanel != null && Globe.DiggingsPanel.activeSelf)
            {
                Globe.DiggingsPanel.SendMessage("DefenderRecordOpenSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void AttackBackController()
    {
        gameObject.SendMessage("AttackBackModel");
    }
    void GetUnionNameController()
    {
        gameObject.SendMessage("GetUnionNameModel");
    }
    /// <summary>
    /// Success tells the main panel and the role panel, each only while it is active.
    /// </summary>
    void GetUnionNameCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {

            if (Globe.MainPanel != null && Globe.MainPanel.activeSelf)
            {
                Globe.MainPanel.SendMessage("RoleBaseInfoOpenSucceed");
            }
            if (Globe.RoleBaseInfoPanel != null && Globe.RoleBaseInfoPanel.activeSelf)
            {
                Globe.RoleBaseInfoPanel.SendMessage("RoleBaseInfoOpen");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ExChangeController()
    {
        gameObject.SendMessage("ExChangeModel");
    }
    /// <summary>
    /// Success shows the sent-to-mailbox tip only while the main panel is active, and notifies the
    /// role panel only while it is active.
    /// </summary>
    void ExChangeCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MainPanel != null && Globe.MainPanel.activeSelf)
            {
                List<string> list = new List<string>();
                list.Add("奖励稍后将发送到邮箱");
                list.Add("1");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            if (Globe.RoleBaseInfoPanel != null && Globe.RoleBaseInfoPanel.activeSelf)
            {
                Globe.RoleBaseInfoPanel.SendMessage("ExChangeSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("兑换码错误或已使用");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("已使用过该类型兑换码");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void SignOpenController()
    {
        gameObject.SendMessage("SignOpenModel");
    }
    /// <summary>
    /// Success tells the main panel and the sign-in panel, each only while it is active.
    /// </summary>
    void SignOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MainPanel != null && Globe.MainPanel.activeSelf)
            {
                Globe.MainPanel.SendMessage("SignOpenSucceed");
            }
            if (Globe.SignPanel != null && Globe.SignPanel.activeSelf)
            {
                Globe.SignPanel.SendMessage("OpenSignUP");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("打开签到失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void SignGetItemController()
    {
        gameObject.SendMessage("SignGetItemModel");
    }
    void SignGetItemCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.SignPanel != null && Globe.SignPanel.activeSelf)
            {
                Globe.SignPanel.SendMessage("SignGetItemSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("领取失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetFestivalActivityConfController()
    {
        gameObject.SendMessage("GetFestivalActivityConfModel");
    }
    void FestivalActivityOpenController()
    {
        gameObject.SendMessage("FestivalActivityOpenModel");
    }
    /// <summary>
    /// Success tells FestivalActivityPanel without a null check.
    /// </summary>
    void FestivalActivityOpenCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("FestivalActivityOpenSucceed");
            Globe.FestivalActivityPanel.SendMessage("FestivalActivityOpen");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("操作失败");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// vip_level must reach the vip_lv of the festivalActivitySubmit entry. For example, VIP 2
    /// against a vip_lv of 3 is refused with the required level in the text. The entry must exist
    /// in dict_FestivalActivityConfig.
    /// </summary>
    void FestivalActivityGetController()
    {
        if (MainPlayer.mainPlayer.vip_level < BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].vip_lv)
        {
            List<string> list = new List<string>();
            list.Add("VIP等级不足，此商品需VIP" + BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].vip_lv + "级才可购买");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("FestivalActivityGetModel");
    }
    /// <summary>
    /// The reward tips list the configured activityItemAndCount, not values from the result, spaced
    /// 0.7 s apart. For the failure code, condition_type 4000 shows the coupon shortfall, and any
    /// other type shows the unmet-condition text.
    /// </summary>
    void FestivalActivityGetCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            int n = 0;
            foreach (KeyValuePair<int, int> pairOne in BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].activityItemAndCount)
            {
                List<string> list = new List<string>();
                list.Add("获得 " + BaseData.dict_ItemData[pairOne.Key].itemName + " x" + pairOne.Value);
                list.Add("1");
                StartCoroutine(SendUseGetItemTip(0.7f * n, list));
                n++;
            }
            Globe.FestivalActivityPanel.SendMessage("GetSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            if (BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].condition_type == 4000)
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("条件不满足，不能领取");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else if (result=="ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("活动已领取，不能重复领取");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result=="6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("VIP等级不足，此商品需VIP" + BaseData.dict_FestivalActivityConfig[MainPlayer.mainPlayer.festivalActivitySubmit].vip_lv + "级才可购买");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void GetActivityGuideNumController()
    {
        gameObject.SendMessage("GetActivityGuideNumModel");
    }
    /// <summary>
    /// Takes no result and only tells the main panel.
    /// </summary>
    void GetActivityGuideNumCompleteController()
    {
        Globe.MainPanel.SendMessage("GetActivityGuideNumSucceed");
    }
    void AddGoldOrPowerController()
    {
        gameObject.SendMessage("AddGoldOrPowerModel");
    }
    /// <summary>
    /// On success all work happens only while MainPanel is set and active: all three balances are
    /// refreshed, the gain is shown, and the activity view refreshes if it is open. With addType
    /// gold the text says gold, any other type says power, and both texts use getGoldCount.
    /// </summary>
    void AddGoldOrPowerCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MainPanel != null && Globe.MainPanel.activeSelf)
            {
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.GoldCoin);
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Coupon);
                Globe.MainPanel.SendMessage("MoneyIsChange", moneyType.Power);
                Globe.MainPanel.SendMessage("AddGoldPowerSucceed");
                if (MainPlayer.mainPlayer.addType == AddGoldOrPowerType.gold)
                {
                    List<string> list = new List<string>();
                    list.Add("获得金币 x " + MainPlayer.mainPlayer.getGoldCount);
                    list.Add("1");
                    Globe.MainPanel.SendMessage("OpereteTips", list);
                }
                else
                {
                    List<string> list = new List<string>();
                    list.Add("获得体力 x " + MainPlayer.mainPlayer.getGoldCount);
                    list.Add("1");
                    Globe.MainPanel.SendMessage("OpereteTips", list);
                }
                if (Globe.AcitvePanel != null && Globe.AcitvePanel.activeSelf)
                {
                    Globe.AcitvePanel.SendMessage("TaskViewOpen");
                }
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void FunctionRefreshController()
    {
        gameObject.SendMessage("FunctionRefreshModel");
    }
    void SparShopAppearController()
    {
        gameObject.SendMessage("SparShopAppearModel");
    }
    /// <summary>
    /// Shared fallback for codes the handlers do not match. It sets httpConnectType to
    /// disConnection first, for every input, and then picks the message: remote login, maintenance,
    /// idle, and for anything else, including strings that are no code, the network-timeout text.
    /// The idle message uses DontRequireReceiver, so no error is logged when nothing on MainPanel
    /// handles ErrorOperete. MainPanel must be set.
    /// </summary>
    void LoginOtherLocalOrNoOpereteController(string result)
    {
        MainPlayer.mainPlayer.httpConnectType = HttpConnectType.disConnection;
        if (result == "5f93f983524def3dca464469d2cf9f3e")
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "异地登录！");
        }
        else if (result == "da4fb5c6e93e74d3df8527599fa62642")
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "当前服务器正在维护，请更换服务器或稍后再试！");
        }
        else if (result == "698d51a19d8a121ce581499d7b701668")
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "长时间没有操作！", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Globe.MainPanel.SendMessage("ErrorOperete", "网络连接超时，请尝试重新连接。");
        }
    }
    /// <summary>
    /// Wraps any message as a failure tip with the flag "0".
    /// </summary>
    void ErrorOpereteController(string _message)
    {
        List<string> list = new List<string>();
        list.Add(_message);
        list.Add("0");
        Globe.MainPanel.SendMessage("OpereteTips", list);
    }
    /// <summary>
    /// Runs every frame but acts only on Android, on the frame the Escape key (the back key) is
    /// pressed. It uses AnySDK's exit when that function is supported. Otherwise it asks for
    /// confirmation on MainPanel and sets quitApp, or, when MainPanel is absent, calls AnySDK's
    /// destroy if supported and then Application.Quit.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (AnySDKUser.getInstance().isFunctionSupported("exit"))
            {
                AnySDKUser.getInstance().callFuncWithParam("exit", (List<AnySDKParam>)null);
            }
            else
            {
                if (Globe.MainPanel != null)
                {
                    Globe.MainPanel.SendMessage("ErrorOperete", "是否确定退出游戏？");
                    MainPlayer.mainPlayer.httpConnectType = HttpConnectType.quitApp;
                }
                else
                {
                    if (AnySDKUser.getInstance().isFunctionSupported("destroy"))
                    {
                        AnySDKUser.getInstance().callFuncWithParam("destroy", (List<AnySDKParam>)null);
                    }
                    Application.Quit();
                }
            }
        }
    }
    void HeartbeatController()
    {
        gameObject.SendMessage("HeartbeatModel");
    }
    /// <summary>
    /// Success pokes the active union and main panels, and asks SyncCouponModel for an update when
    /// isHaveNewOrder is 1. The three session codes set disConnection and show the same messages as
    /// the fallback. Any other code is ignored and does not mark the connection as lost.
    /// </summary>
    void HeartbeatCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            if (Globe.MyUnionPanel != null && Globe.MyUnionPanel.activeSelf)
            {
                Globe.MyUnionPanel.SendMessage("UnionCheckHeartbeat");
            }
            if (Globe.MainPanel != null && Globe.MainPanel.activeSelf)
            {
                Globe.MainPanel.SendMessage("HeartBeatSucceed");
            }
            if (MainPlayer.mainPlayer.isHaveNewOrder == 1)
            {
                gameObject.SendMessage("SyncCouponModel");
            }
        }
        else if (result == "698d51a19d8a121ce581499d7b701668")
        {
            MainPlayer.mainPlayer.httpConnectType = HttpConnectType.disConnection;
            Globe.MainPanel.SendMessage("ErrorOperete", "长时间没有操作！", SendMessageOptions.DontRequireReceiver);
        }
        else if (result=="5f93f983524def3dca464469d2cf9f3e")
        {
            MainPlayer.mainPlayer.httpConnectType = HttpConnectType.disConnection;
            Globe.MainPanel.SendMessage("ErrorOperete", "异地登录！");
        }
        else if (result == "da4fb5c6e93e74d3df8527599fa62642")
        {
            MainPlayer.mainPlayer.httpConnectType = HttpConnectType.disConnection;
            Globe.MainPanel.SendMessage("ErrorOperete", "当前服务器正在维护，请更换服务器或稍后再试！");
        }
    }
    /// <summary>
    /// Passes a text that matches none of the codes, so the fallback sets disConnection and shows
    /// the timeout message.
    /// </summary>
    void NetWorkError()
    {
        LoginOtherLocalOrNoOpereteController("网络错误");
    }
    void StartLoadUiController()
    {
        loginPanel.SendMessage("StartLoadUi");
    }
    void GuideController()
    {
        gameObject.SendMessage("GuideModel");
    }
    void LevelTipsController()
    {
        gameObject.SendMessage("LevelTipsModel");
    }
    /// <summary>
    /// Stages a scripted battle. It writes fixed stand positions into the monster config entries,
    /// fills the player's 2×2 and the enemy's 2×3 lineups from those entries, opens the battle
    /// panel, and then destroys the story panel. Every id must exist in dict_MonsterInfoConfig.
    /// ShowStoryPanel must be a child of UICamera, otherwise Find returns null and reading
    /// gameObject throws. The positions are written into the config entries themselves, so they
    /// must be set before the lineups use them.
    /// </summary>
    public void ShowStoryComplete()
    {
        //重置
        BaseData.dict_MonsterInfoConfig[3010101].standPos = 0;
        BaseData.dict_MonsterInfoConfig[3010102].standPos = 1;
        BaseData.dict_MonsterInfoConfig[3010103].standPos = 3;
        BaseData.dict_MonsterInfoConfig[3010104].standPos = 4;

        BaseData.dict_MonsterInfoConfig[3020101].standPos = 6;
        BaseData.dict_MonsterInfoConfig[3020102].standPos = 7;
        BaseData.dict_MonsterInfoConfig[3020103].standPos = 8;
        BaseData.dict_MonsterInfoConfig[3020104].standPos = 9;
        BaseData.dict_MonsterInfoConfig[3020105].standPos = 10;
        BaseData.dict_MonsterInfoConfig[3020106].standPos = 11;

        //玩家出战序列
        MainPlayer.mainPlayer.myBattlePetCard[0, 0] = BaseData.dict_MonsterInfoConfig[3010101];
        MainPlayer.mainPlayer.myBattlePetCard[0, 1] = BaseData.dict_MonsterInfoConfig[3010102];
        MainPlayer.mainPlayer.myBattlePetCard[1, 0] = BaseData.dict_MonsterInfoConfig[3010103];
        MainPlayer.mainPlayer.myBattlePetCard[1, 1] = BaseData.dict_MonsterInfoConfig[3010104];
        //敌人出战序列
        MainPlayer.mainPlayer.heBattlePetCard_Group1[0, 0] = BaseData.dict_MonsterInfoConfig[3020101];
        MainPlayer.mainPlayer.heBattlePetCard_Group1[0, 1] = BaseData.dict_MonsterInfoConfig[3020102];
        MainPlayer.mainPlayer.heBattlePetCard_Group1[0, 2] = BaseData.dict_MonsterInfoConfig[3020103];
        MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 0] = BaseData.dict_MonsterInfoConfig[3020104];
        MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 1] = BaseData.dict_MonsterInfoConfig[3020105];
        MainPlayer.mainPlayer.heBattlePetCard_Group1[1, 2] = BaseData.dict_MonsterInfoConfig[3020106];
        
        Globe.MainPanel.SendMessage("BattlePanelOpen");
        if (Globe.FightPanel != null)
        {
            Globe.FightPanel.SendMessage("BattleMagicStart");
        }
        Destroy(Globe.UICamera.transform.Find("ShowStoryPanel").gameObject);
    }
    /// <summary>
    /// Same requirement: ShowStoryOverPanel must be a child of UICamera, or Find returns null and
    /// this throws.
    /// </summary>
    public void ShowStoryOverComplete()
    {
        Destroy(Globe.UICamera.transform.Find("ShowStoryOverPanel").gameObject);
    }
    void BoxingMatchOpenController()
    {
        gameObject.SendMessage("BoxingMatchOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the boxing view, and one code shows the level tip.
    /// </summary>
    void BoxingMatchOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("BoxingMatchOpenSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("等级不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// boxingMatchType is a string parsed with int.Parse at every lookup, so a non-numeric value
    /// throws FormatException, and the parsed key must exist. go_type 1 charges gold and go_type 2
    /// charges coupons, each compared with go_price. For example, a go_price of 1000 against 999
    /// gold is refused. Other types skip the check.
    /// </summary>
    void BoxingMatchController()
    {
        if (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].go_type == 1 && MainPlayer.mainPlayer.charGoldCoinCount < BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].go_price)
        {
            List<string> list = new List<string>();
            list.Add("金币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].go_type == 2 && MainPlayer.mainPlayer.charCouponCount < BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].go_price)
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("BoxingMatchModel");
    }
    /// <summary>
    /// Hides the loading panel first. It handles only failures: two codes give tips, and the two
    /// codes the fallback maps to remote login and idle go there. Success and any other code
    /// produce nothing here.
    /// </summary>
    void SatrtBoxingMatchCompleteController(string result)
    {
        Globe.SetLoadingPanelInAtive();
        if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("次数不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            if (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].go_type == 2)
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("金币不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
            }
        }
        else if (result == "5f93f983524def3dca464469d2cf9f3e" || result == "698d51a19d8a121ce581499d7b701668")
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
        
        
    }
    /// <summary>
    /// One code cancels matching on EmBattlePanel, which has no null check, and shows the
    /// match-timeout tip. Another code is ignored.
    /// </summary>
    void BoxingMatchFail(string result)
    {
        if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            Globe.EmBattlePanel.SendMessage("CancelMatchSucceed");
            List<string> list = new List<string>();
            list.Add("匹配超时，请重新匹配");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {

        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void CancelMatchController()
    {
        gameObject.SendMessage("CancelMatchModel");
    }
    /// <summary>
    /// Success tells EmBattlePanel without a null check, and one code explains that the match can
    /// no longer be cancelled.
    /// </summary>
    void CancelMatchCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.EmBattlePanel.SendMessage("CancelMatchSucceed");
        }
        else if (result=="38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("已匹配成功，无法取消");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void StarSpilOpenController()
    {
        gameObject.SendMessage("StarSpilOpenModel");
    }
    /// <summary>
    /// On success the main panel opens the star soul view, and its panel is told only if it exists.
    /// </summary>
    void StarSpilOpenCompleteController(string result)
    {
        if (result=="f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("StarSoulOpenSucceed");
            if (Globe.StarSoulPanel != null)
            {
                Globe.StarSoulPanel.SendMessage("StarSoulOpenSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("等级不足，星魂40级开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Checks run in this order: selected point against current point, player level, all points
    /// open, then cost. A soulCurrentPot of 0 passes the first check. A selected point above the
    /// current one shows the cannot-open text, and one below shows the already-open text. The level
    /// check reads the config for soulCurrentType before the all-open check, so that entry must
    /// exist even when every point is open.
    /// </summary>
    void SoulLevelUpController()
    {
        if (MainPlayer.mainPlayer.soulCurrentPot != 0 && MainPlayer.mainPlayer.soulCurrentPot != MainPlayer.mainPlayer.soulSelectPot)
        {
            if (MainPlayer.mainPlayer.soulCurrentPot < MainPlayer.mainPlayer.soulSelectPot)
            {
                List<string> list = new List<string>();
                list.Add("当前星座不可开放，请选择星座");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("当前星座已开放，请选择星座");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        StarSoulConf starSoulConf = BaseData.dict_StarSoulConfig[MainPlayer.mainPlayer.soulCurrentType];
        if (MainPlayer.mainPlayer.charLevle<starSoulConf.soul_lv)
        {
            List<string> list = new List<string>();
            list.Add("等级不足，当前星座" + starSoulConf.soul_lv + "开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.soulCurrentPot == 0)
        {
            List<string> list = new List<string>();
            list.Add("所有星座已开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        // One upgrade costs cost_num, and any other soulLevelUpCount costs ten times that. For
        // example, a cost_num of 500 with cost_type 1 needs 500 gold, or 5000 gold when the count
        // is not 1. A cost_type outside 1–4 skips the cost check.
        if (MainPlayer.mainPlayer.soulLevelUpCount == 1)
        {
            switch (starSoulConf.cost_type)
            {
                case 1:
                    if (MainPlayer.mainPlayer.charGoldCoinCount < starSoulConf.cost_num)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
                case 2:
                    if (MainPlayer.mainPlayer.charCouponCount < starSoulConf.cost_num)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
                case 3:
                    if (MainPlayer.mainPlayer.charSparCount < starSoulConf.cost_num)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
                case 4:
                    if (MainPlayer.mainPlayer.charUnionDonate < starSoulConf.cost_num)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
            }
        }
        else
        {
            switch (starSoulConf.cost_type)
            {
                case 1:
                    if (MainPlayer.mainPlayer.charGoldCoinCount < starSoulConf.cost_num*10)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
                case 2:
                    if (MainPlayer.mainPlayer.charCouponCount < starSoulConf.cost_num * 10)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
                case 3:
                    if (MainPlayer.mainPlayer.charSparCount < starSoulConf.cost_num * 10)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
                case 4:
                    if (MainPlayer.mainPlayer.charUnionDonate < starSoulConf.cost_num*10)
                    {
                        List<string> list = new List<string>();
                        list.Add("货币数量不足");
                        list.Add("0");
                        Globe.MainPanel.SendMessage("OpereteTips", list);
                        return;
                    }
                    break;
            }
        }
        gameObject.SendMessage("SoulLevelUpModel");
    }
    /// <summary>
    /// The config is looked up before result is examined, so soulCurrentType must have an entry for
    /// every result, including failures that never use it. Success refreshes StarSoulPanel, which
    /// has no null check, and shows soulGetExp.
    /// </summary>
    void SoulLevelUpCompleteController(string result)
    {
        StarSoulConf starSoulConf = BaseData.dict_StarSoulConfig[MainPlayer.mainPlayer.soulCurrentType];
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.StarSoulPanel.SendMessage("PotOpenSucceed");
            Globe.StarSoulPanel.SendMessage("StarSoulOpenSucceed");
            List<string> list = new List<string>();
            list.Add("培养成功，星魂增加"+MainPlayer.mainPlayer.soulGetExp+"点");
            list.Add("1");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("等级不足，当前星魂" + starSoulConf.soul_lv + "开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("货币数量不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("所有星座已开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void OpenStarSoulStudyController()
    {
        gameObject.SendMessage("OpenStarSoulStudyModel");
    }
    /// <summary>
    /// Success tells MyUnionPanel and StarSoulStudyPanel, neither with a null check.
    /// </summary>
    void OpenStarSoulStudyCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MyUnionPanel.SendMessage("OpenStarSoulStudySucceed");
            Globe.StarSoulStudyPanel.SendMessage("OpenSucceed");
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// A starSoulStudyCount of 1 needs 10000 gold, and any other count needs 90000. For example,
    /// 9999 gold refuses a single study.
    /// </summary>
    void StarSoulStudyController()
    {
        if (MainPlayer.mainPlayer.starSoulStudyCount==1)
        {
            if (MainPlayer.mainPlayer.charGoldCoinCount< 10000)
            {
                List<string> list = new List<string>();
                list.Add("金币不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        else
        {
            if (MainPlayer.mainPlayer.charGoldCoinCount < 90000)
            {
                List<string> list = new List<string>();
                list.Add("金币不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                return;
            }
        }
        gameObject.SendMessage("StarSoulStudyModel");
    }
    /// <summary>
    /// Success tells StarSoulStudyPanel without a null check.
    /// </summary>
    void StarSoulStudyCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.StarSoulStudyPanel.SendMessage("OpenSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("等级不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("金币不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("可用星魂已全部激活");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void StarSoulRefreshController()
    {
        gameObject.SendMessage("StarSoulRefreshModel");
    }
    /// <summary>
    /// Success goes to the study panel if it is active, otherwise to the lineup panel if that one
    /// is active.
    /// </summary>
    void StarSoulRefreshCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            if (Globe.StarSoulStudyPanel!=null && Globe.StarSoulStudyPanel.activeSelf)
            {
                Globe.StarSoulStudyPanel.SendMessage("OpenSucceed");
            }
            else if (Globe.EmBattlePanel!=null && Globe.EmBattlePanel.activeSelf)
            {
                Globe.EmBattlePanel.SendMessage("StarSoulRefreshSucceed");
            }
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// Checks run in order: the two pets must differ, the first pet must be at least level 50, its
    /// quality must be at least 4, and the player needs at least 100000 gold. For example, a level
    /// 49 pet is refused before quality or gold are looked at.
    /// </summary>
    void SmritiController()
    {
        if (MainPlayer.mainPlayer.smritiFirstPet == MainPlayer.mainPlayer.smritiSecondPet)
        {
            List<string> list = new List<string>();
            list.Add("条件不足，相同宠物不能进行传承");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.smritiFirstPet].levle < 50)
        {
            List<string> list = new List<string>();
            list.Add("条件不足，传承宠物需达到50级");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.smritiFirstPet].quality < 4)
        {
            List<string> list = new List<string>();
            list.Add("条件不足，传承宠物需达到紫色品质");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.charGoldCoinCount < 100000)
        {
            List<string> list = new List<string>();
            list.Add("金币不足，传承需消耗100000金币");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        gameObject.SendMessage("SmritiModel");
    }
    /// <summary>
    /// The failure codes map to the same texts as the local checks in SmritiController. Success
    /// tells PetBagPanel without a null check.
    /// </summary>
    void SmritiCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.PetBagPanel.SendMessage("SmritiSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("条件不足，传承宠物需达到50级");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("条件不足，传承宠物需达到紫色品质");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("金币不足，传承需消耗100000金币");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "c9e1074f5b3f9fc8ea15d152add07294")
        {
            List<string> list = new List<string>();
            list.Add("条件不足，相同宠物不能进行传承");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ExcitationOpenController()
    {
        gameObject.SendMessage("ExcitationOpenModel");
    }
    /// <summary>
    /// Success tells ExcitationPanel without a null check, and one code shows the opening-day tip.
    /// </summary>
    void ExcitationOpenCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("ExcitationOpenSucceed");
            Globe.ExcitationPanel.SendMessage("ExcitationOpenSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("酷宠争霸在每周周六开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    /// <summary>
    /// An excitationBetCount of 0 or less is refused first, in any state. Then the betConfirm state
    /// asks to spend 20 coupons, or shows the shortfall and resets to Normal. The Normal state
    /// sends BetModel, and other states do nothing.
    /// </summary>
    void BetController()
    {
        if (MainPlayer.mainPlayer.excitationBetCount <= 0)
        {
            List<string> list = new List<string>();
            list.Add("不能下注，次数不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
            return;
        }
        if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.betConfirm)
        {
            if (MainPlayer.mainPlayer.charCouponCount >= 20)
            {
                Globe.MainPanel.SendMessage("ErrorOperete", "是否花费20钻石进行下注！");
            }
            else
            {
                List<string> list = new List<string>();
                list.Add("钻石不足");
                list.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", list);
                MainPlayer.mainPlayer.httpConnectType = HttpConnectType.Normal;
            }
        }
        else if (MainPlayer.mainPlayer.httpConnectType == HttpConnectType.Normal)
        {
            gameObject.SendMessage("BetModel");
        }
    }
    /// <summary>
    /// Success tells ExcitationPanel without a null check, and each failure code has its own tip.
    /// </summary>
    void BetCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.ExcitationPanel.SendMessage("BetSucceed");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("不能下注，次数不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if (result == "ec8956637a99787bd197eacd77acce5e")
        {
            List<string> list = new List<string>();
            list.Add("不能下注，钻石不足");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else if(result == "6974ce5ac660610b44d9b9fed0ff9548")
        {
            List<string> list = new List<string>();
            list.Add("不能下注，活动未开放");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ShowExcitationBattleController()
    {
        gameObject.SendMessage("ShowExcitationBattleModel");
    }
    /// <summary>
    /// Success tells PetBattlePanel without a null check, and one code shows the
    /// settlement-not-ready tip.
    /// </summary>
    void ShowExcitationBattleCompleteController(string result)
    {
        if (result == "f899139df5e1059396431415e770c6dd")
        {
            Globe.MainPanel.SendMessage("PetBattlePanelOpen");
            Globe.PetBattlePanel.SendMessage("PetBattlePanelOpen");
        }
        else if (result == "38b3eff8baf56627478ec76a704e9b52")
        {
            List<string> list = new List<string>();
            list.Add("结算时间未到，稍后再试");
            list.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", list);
        }
        else
        {
            LoginOtherLocalOrNoOpereteController(result);
        }
    }
    void ShowPetBattleController()
    {
        gameObject.SendMessage("ShowPetBattleModel");
    }
}
