/*
 * Shows the shop screen, which has a VIP progress display and one clickable item for each mall
 * config entry, and runs purchases through AnySDK's payment and analytics plugins. A click on an
 * item recovers the item's config key from its object name, starts the payment, then creates an
 * order id and logs a charge request. The payment plugin reports back through IAPExternalCall.
 * That method logs success or failure under the same order id and, on success, refreshes the
 * screen by calling MallOpen again. order_id and buyMallItem are the state shared between the
 * click and these later callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using _BaseData;
using anysdk;
public class MallView : MonoBehaviour {

    /// <summary>
    /// 贵族特权按钮
    /// </summary>
    public UIButton privilegeButton;
    /// <summary>
    /// 商城物品所在的Panel
    /// </summary>
    public Transform mallItemPanel;
    /// <summary>
    /// 道具Panel的grid
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 玩家当前等级
    /// </summary>
    public UILabel currentVipLvLabel;
    /// <summary>
    /// 下一等级
    /// </summary>
    public UILabel nextVipLvLabel;
    /// <summary>
    /// 进度条
    /// </summary>
    public UISlider slider;
    /// <summary>
    /// 当前等级现有RMB
    /// </summary>
    public UILabel needRMBLabel;

    /// <summary>
    /// Prototype that is cloned once for each mall config entry when the item panel is first
    /// filled.
    /// </summary>
    public GameObject instanceObj;

    /// <summary>
    /// 当前player的进度
    /// </summary>
    private float sliderValueTemp;

    /// <summary>
    /// Set on every purchase click and read by all three charge reports, so the callbacks for a
    /// purchase are logged under the id made for that click.
    /// </summary>
    private string order_id;

    private MallConf buyMallItem;


    void Awake()
    {
        // Re-parents the view under the UI camera, then resets its local position, scale and
        // rotation so it sits at the camera origin.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

	// Use this for initialization
	void Start () {
        // The plugin is given the callback by its method name as a string, so renaming
        // IAPExternalCall would break the payment result delivery.
        AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");

        UIEventListener.Get(privilegeButton.gameObject).onClick += PrivilegeButtonClick;

	}

    private void IAPExternalCall(string msg)
    {
        // The message must have both "code" and "msg" keys: a missing key throws from the indexer,
        // and a non-numeric code throws from Convert.ToInt32.
        Dictionary<string, string> param = AnySDKUtil.stringToDictionary(msg);
        int type = Convert.ToInt32(param["code"]);
        string msgInfo = param["msg"];

        switch (type)
        {
            case AnySDKIAP.kPaySuccess:
                {
                    OnChargeSuccess();

                    Globe.MainPanel.SendMessage("ErrorOperete", "恭喜你！充值成功，请稍后在游戏中查询，谢谢!");
                    // Re-runs MallOpen so the VIP level, amount label and bar reflect the new
                    // spending. The item list is not rebuilt.
                    MallOpen();
                }
                break;
            case AnySDKIAP.kPayFail:
                {
                    // Only an outright failure also shows a popup. Cancel, timeout and
                    // invalid-info only send the analytics event, and any other code is ignored.
                    OnChargeFail("支付失败");

                    Globe.MainPanel.SendMessage("ErrorOperete", "支付失败！");
                }
                break;
            case AnySDKIAP.kPayCancel:
                {
                    OnChargeFail("取消支付");
                }
                break;
            case AnySDKIAP.kPayTimeOut:
                {
                    OnChargeFail("支付超时");
                }
                break;
            case AnySDKIAP.kPayInfoInvalid:
                {
                    OnChargeFail("支付信息不完整");
                }
                break;
            default:
                break;
        }


    }

    #region statistics
    //充值请求
    private void OnChargeRequest()
    {
        // Reads order_id and buyMallItem, so it must run after BuyMallGoods has set both.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["Order_Id"] = order_id;
        dict["Product_Name"] = buyMallItem.mall_name;//订单名字
        dict["Currency_Amount"] = buyMallItem.need_rmb.ToString();//金额数（人民币单位：元）
        dict["Currency_Type"] = "CNY";
        dict["Payment_Type"] = AnySDK.getInstance().getChannelId();
        // The virtual amount is gift plus coupon, e.g. 60 and 6 give "66".
        dict["Virtual_Currency_Amount"] = (buyMallItem.gift + buyMallItem.coupon).ToString();

        AnySDKParam mallParam = new AnySDKParam(dict);
        AnySDKAnalytics.getInstance().callFuncWithParam("onChargeRequest", mallParam);
    }

    //充值成功
    private void OnChargeSuccess()
    {
        AnySDKParam mallParam = new AnySDKParam(order_id);
        AnySDKAnalytics.getInstance().callFuncWithParam("onChargeSuccess", mallParam);
    }

    //充值失败
    private void OnChargeFail(string _result)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["Order_Id"] = order_id;
        dict["Fail_Reason"] = _result;
        AnySDKParam mallParam = new AnySDKParam(dict);
        AnySDKAnalytics.getInstance().callFuncWithParam("onChargeFail", mallParam);
    }
    #endregion
    /// <summary>
    /// 商城界面打开
    /// </summary>
    void MallOpen()
    {
        Globe.SetLoadingPanelInAtive();

        // At level 9 no next-level config is read. The next-level and amount labels are cleared
        // and the bar animates from 0 to 1.
        if (MainPlayer.mainPlayer.vip_level == 9)
        {
            //当前等级
            currentVipLvLabel.text = "VIP " + MainPlayer.mainPlayer.vip_level;

            //需要请空下一等级
            nextVipLvLabel.text = string.Empty;

            //需要充RMB数目请空
            needRMBLabel.text = string.Empty;

            //进度条显示满格
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onUpdate", "UpdateValueDisplay"));

        }
        else
        {
            //当前等级
            currentVipLvLabel.text = "VIP " + MainPlayer.mainPlayer.vip_level;

            // Remaining amount is the next level's need_rmb minus cost_rmb. For example, 100 − 70
            // shows 30, while 100 − 100 or less shows 1 instead of zero or a negative.
            if (
                BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level + 1].need_rmb - MainPlayer.mainPlayer.cost_rmb <= 0)
            {
                needRMBLabel.text = "再充值  [8dffff]1元[-]  即可成为";
            }
            else
            {
                needRMBLabel.text =
                    "再充值  [8dffff]" + ( BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level + 1].need_rmb - MainPlayer.mainPlayer.cost_rmb) + "元[-]  即可成为";
            }

            nextVipLvLabel.text = "VIP " + (MainPlayer.mainPlayer.vip_level + 1);

            //将字按照移动
            nextVipLvLabel.transform.localPosition = new Vector3(needRMBLabel.transform.localPosition.x + needRMBLabel.width + 13, nextVipLvLabel.transform.localPosition.y, 0);

            // The bar tweens over one second from 0 to cost/need, e.g. 30 spent toward 100 gives
            // 0.3, with each step passed to UpdateValueDisplay.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to",
                ((float)MainPlayer.mainPlayer.cost_rmb
                / (float)BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level + 1].need_rmb), "time", 1, "onUpdate", "UpdateValueDisplay"));

        }

        //只有初始化一次
        if (mallItemPanel.transform.childCount == 0)
        {
            // Runs only while the panel has no children, so later calls to MallOpen refresh the
            // VIP display without duplicating items.
            foreach (var key in BaseData.dict_MallConfig)
            {
                GameObject itemInstance = ((GameObject)GameObject.Instantiate(instanceObj));
                itemInstance.transform.parent = mallItemPanel;
                itemInstance.transform.localEulerAngles = new Vector3(0, 0, 0);
                itemInstance.transform.localPosition = new Vector3(0, 0, 0);
                itemInstance.transform.localScale = new Vector3(1, 1, 1);
                itemInstance.GetComponent<InitMallItemView>().InitView(key.Value);

                //名字前缀[0-推荐|1-非推荐]为了排序
                if (key.Value.isrecommend == 1)
                {
                    //推荐项为0
                    itemInstance.name = (1 - key.Value.isrecommend).ToString() + key.Key.ToString();
                }
                else
                {
                    //非推荐项为1
                    itemInstance.name = (1 - key.Value.isrecommend).ToString() + key.Key.ToString();
                }
                // The name set above encodes the key. Its first digit is 1 − isrecommend, so
                // recommended key 12 becomes "012" and non-recommended key 12 becomes "112".
                UIEventListener.Get(itemInstance).onClick += BuyMallGoods;
                grid.repositionNow = true;

            }
        }
    }

    /// <summary>
    /// 点击购买物品
    /// </summary>
    /// <param name="sender"></param>
    void BuyMallGoods(GameObject sender)
    {
        // Dropping the first character removes the recommend digit and leaves the config key, e.g.
        // "012" gives 12.
        buyMallItem = BaseData.dict_MallConfig[int.Parse(sender.name.Substring(1, sender.name.Length - 1))];   //用于AnySDK统计

        payForProduct(int.Parse(sender.name.Substring(1, sender.name.Length - 1)));

        //AnySDK统计请求
        order_id = System.Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();
        OnChargeRequest();
    }

    void payForProduct(int _productId)
    {
        MallConf item = BaseData.dict_MallConfig[_productId];
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["Product_Price"] = item.need_rmb.ToString();
        dict["Product_Id"] = item.mall_id.ToString();
        dict["Product_Name"] = item.mall_name.ToString();
        // The server number saved in PlayerPrefs under "servernum" selects the server entry. If
        // the key is absent, the empty default makes int.Parse throw.
        dict["Server_Id"] = BaseData.dict_ServerListDate[int.Parse(PlayerPrefs.GetString("servernum", String.Empty))].serverRealNum.ToString();
        dict["Product_Count"] = "1";
        dict["Role_Id"] = MainPlayer.mainPlayer.charID.ToString();
        dict["Role_Name"] = MainPlayer.mainPlayer.charName;
        dict["Role_Grade"] = MainPlayer.mainPlayer.charLevle.ToString();
        dict["Role_Balance"] = MainPlayer.mainPlayer.charCouponCount.ToString();
        AnySDKIAP.getInstance().payForProduct(dict, string.Empty);
    }


    /// <summary>
    /// 更新进度条
    /// </summary>
    /// <param name="newScore"></param>
    void UpdateValueDisplay(float newScore)
    {
        slider.value = newScore;
    }


    /// <summary>
    /// vip贵族特权按钮
    /// </summary>
    /// <param name="sender"></param>
    void PrivilegeButtonClick(GameObject sender)
    {
        //执行VipDesPanel的coroutine
        this.gameObject.SendMessage("VipDesPanelOpenSucceed");
    }

    /// <summary>
    /// The first open loads and instantiates the VipDesPanel prefab and caches it in
    /// Globe.VipDesPanel. Later opens reactivate the cached instance. Either way, the panel then
    /// receives "VipDesPanelOpen".
    /// </summary>
    IEnumerator VipDesPanelOpenSucceed()
    {
        if (Globe.VipDesPanel == null)
        {
            yield return
                Globe.VipDesPanel = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/VipDesPanel"));
        }
        else
        {
            Globe.VipDesPanel.SetActive(true);
        }

        Globe.VipDesPanel.SendMessage("VipDesPanelOpen");
    }


    void OnDisable()
    {
        // DontRequireReceiver keeps this from raising an error when the main panel has no
        // RightFunctionOpen handler.
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }
}
