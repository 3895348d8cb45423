/*
 * Applies the periodic function refresh to MainPlayer, posts the spar shop update, and supplies
 * the request plumbing used by the rest of the class. Request builders fill the shared serverUrl
 * and form fields and pass them to Connect, which runs StartConnect as a coroutine. When a
 * download finishes without error, the coroutine calls the given callback with the WWW and the
 * optional custom parameter, and the callback writes the parsed response into MainPlayer and
 * BaseData.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using LitJson;
using _BaseData;


public partial class HttpRequestModel : MonoBehaviour
{
    //刷新完成
    private void FunctionRefreshComplete(WWW www, object _obj)
    {
        // The refresh is applied only when the result matches the expected code string; any other
        // response leaves MainPlayer unchanged, and Function_Refresh is not called.
        JsonData jd1 = JsonMapper.ToObject(www.text);
        if (jd1["result"].ToString() == "f899139df5e1059396431415e770c6dd")
        {
            // Each boxing count is shifted by the difference between two VIP rows' add_boxing
            // values at the same index: one row is picked by the response's is_vip, the other by
            // the current vip_level. The index i follows the config dictionary's enumeration
            // order. Example: a count of 3, a response-row value of 5 and a current-row value of 2
            // give 3 + 5 - 2 = 6. Every config key must already exist in boxingMatchCount.
            if (MainPlayer.mainPlayer.boxingMatchCount.Count != 0)
            {
                int i = 0;
                foreach (KeyValuePair<int, BoxingMatchConf> item in BaseData.dict_BoxingMatchConfig)
                {
                    MainPlayer.mainPlayer.boxingMatchCount[item.Key] = MainPlayer.mainPlayer.boxingMatchCount[item.Key] + BaseData.dict_vipPrivilegeConfig[int.Parse(jd1["char"]["is_vip"].ToString())].add_boxing[i] - BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_boxing[i];
                    i++;
                }
            }
            // Daily limits are rebuilt as a base of 20 plus the bonus from the vip_level row, so a
            // bonus of 5 gives 25; the same pattern follows for reward and arena counts.
            MainPlayer.mainPlayer.attackOtherDiggingsCount = 20 + BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_diggingsCount;
            MainPlayer.mainPlayer.sectionTestMark = int.Parse(jd1["sectiontest"]["sectiontestmark"].ToString());

            MainPlayer.mainPlayer.sectionTestBoxMark = jd1["sectiontest"]["boxsectiontest"].ToString();


            MainPlayer.mainPlayer.addPlunderCount = 0;

            // The map comes from the current mark if it is configured, otherwise from mark minus
            // one. For example, mark 12 unconfigured with 11 configured takes entry 11's map_id.
            // If neither is configured, sectionTestMapId keeps its previous value.
            if (BaseData.dict_Sceneinfo_SectionTestConfig.ContainsKey(MainPlayer.mainPlayer.sectionTestMark))
            {
                MainPlayer.mainPlayer.sectionTestMapId = BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark].map_id;
            }
            else if (BaseData.dict_Sceneinfo_SectionTestConfig.ContainsKey(MainPlayer.mainPlayer.sectionTestMark - 1))
            {
                MainPlayer.mainPlayer.sectionTestMapId = BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark - 1].map_id;
            }
            // Cleared first because Add throws on an existing key; the loop then fills keys 1
            // through 5 from the response entries named "1" to "5".
            MainPlayer.mainPlayer.sectionTestCharDate.Clear();
            for (int i = 1; i < 6; i++)
            {
                CharBaseData cbd = new CharBaseData();
                cbd.charName = jd1["sectiontest"][i.ToString()]["name"].ToString();
                cbd.charJob = int.Parse(jd1["sectiontest"][i.ToString()]["job"].ToString());
                cbd.charLevel = int.Parse(jd1["sectiontest"][i.ToString()]["lv"].ToString());
                cbd.charSex = int.Parse(jd1["sectiontest"][i.ToString()]["sex"].ToString());
                MainPlayer.mainPlayer.sectionTestCharDate.Add(i,cbd);
            }
            MainPlayer.mainPlayer.rewardCurrentCount = 20 + BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_rewardCount;

            MainPlayer.mainPlayer.boxFreeCount = 5;

            MainPlayer.mainPlayer.arenaCurrentCount = 20 + BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level].add_arenaCount;


            MainPlayer.mainPlayer.addGoldCount = 0;

            MainPlayer.mainPlayer.addPowerCount = 0;

            MainPlayer.mainPlayer.addPlunderCount = 0;

            MainPlayer.mainPlayer.addRewardCount = 0;

            if (MainPlayer.mainPlayer.allTaskNode.Count != 0)
            {
                MainPlayer.mainPlayer.allTaskNode.Clear();
            }

            // Entries from index 2 onward are copied, skipping the values "0" and "1"; for
            // example, [x, y, "0", "105", "1", "230"] yields 105 and 230.
            for (int i = 2; i < jd1["tasknode"].Count; i++)
            {
                if (jd1["tasknode"][i].ToString() != "0" && jd1["tasknode"][i].ToString() != "1")
                {
                    MainPlayer.mainPlayer.allTaskNode.Add(int.Parse(jd1["tasknode"][i].ToString()));
                }
            }    
            MainPlayer.mainPlayer.ventureTaskCount = int.Parse(jd1["mark"]["venturecount"].ToString());

            MainPlayer.mainPlayer.arenaTaskCount = int.Parse(jd1["mark"]["arenacount"].ToString());

            MainPlayer.mainPlayer.rewardTaskCount = int.Parse(jd1["mark"]["rewardcount"].ToString());

            MainPlayer.mainPlayer.openBoxTaskCount = int.Parse(jd1["mark"]["openboxcount"].ToString());

            MainPlayer.mainPlayer.sectionTestTaskCount = 0;

            MainPlayer.mainPlayer.diggingsTaskCount = 0;

            MainPlayer.mainPlayer.plunderTaskCount = 0;

            // Convert.ToDateTime parses with the current culture; Function_Refresh runs only after
            // all the fields above are written.
            MainPlayer.mainPlayer.functionLastRefreshTime = Convert.ToDateTime(jd1["updatetime"].ToString());
            MainPlayer.mainPlayer.sparCanAppear = "0";
            PublicStaticFunction.Function_Refresh();
        }
    }
    private void SparShopAppearModel()
    {
        serverUrl = Globe.serverIP + "index.php/home/index/updateMysteryShop";
        form = new WWWForm();
        form.AddField("char_id", MainPlayer.mainPlayer.charID);
        form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
        Connect(serverUrl, form, SparShopAppearComplete);
    }
    private void SparShopAppearComplete(WWW www, object _obj)
    {

    }
    #region 联网方法


    /// <summary>
    /// HTTP请求连接
    /// </summary>
    /// <param name="url">网址</param>
    /// <param name="form">where的值</param>
    /// <param name="cbFun">委托</param>
    /// <param name="customParam"></param>
    void Connect(string url, WWWForm form, downFinishDelegate cbFun, object customParam = null)
    {
        // StartCoroutine runs StartConnect up to its first yield, so the WWW is built from this
        // form before Connect returns, and a later reassignment of the shared form field does not
        // change it.
        StartCoroutine(StartConnect(url, form, cbFun, customParam));
    }

    IEnumerator StartConnect(string url, WWWForm form, downFinishDelegate callBackFun, object param = null)
    {
        //在完成下载前会停在这个yield return wwww这一行，直到下载完成才会继续向下执行
        WWW www = new WWW(url, form);
        yield return www;
        //www最为新版的download ，在下载完之后，得到一个WWW对象
        if (www.error != null)
        {
            //下载完了之后，检查是否有下载错误
            if (url != Globe.serverIP + "index.php/home/index/checkPost")
            {
                // A failed download never reaches the callback; instead it raises NetWorkError on
                // this game object, except for the checkPost URL, whose errors produce no message.
                gameObject.SendMessage("NetWorkError");
            }
        }
        else
        {

            //不是空说明下载正常
            callBackFun(www, param);
        }
        www.Dispose();
    }

    private void LoadConfigAndUI()
    {
        // Signals StartLoadUiController first, then queues the config bundle download, whose
        // completion calls LoadConfigAndUIComplete with the tag "config".
        gameObject.SendMessage("StartLoadUiController");
        Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(
            Globe.filePath + Globe.StringEncryption("Config") + ".unity3d", LoadConfigAndUIComplete,
            "config");

    }
    #endregion
}
