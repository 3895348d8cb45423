/*
 * Runs the client's HTTP calls to the game server and stores each reply in shared player and
 * config state. Each request method builds a fresh WWWForm, mostly from MainPlayer fields, and
 * passes the URL, the form and a completion handler to Connect. Each handler parses the JSON or
 * XML reply, writes into MainPlayer.mainPlayer and _BaseData.BaseData, then calls SendMessage on
 * this game object with a matching Controller method name, mostly carrying the reply's result
 * code. Login and character creation store the loginMark that most later requests send as
 * sku_number, so they must run first. The server list chain writes the "servernum" preference,
 * which LoginModel then sends as server_id.
 */
using UnityEngine;
using System.Xml;
using LitJson;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// 客户端向服务器请求数据
/// </summary>
public partial class HttpRequestModel : MonoBehaviour
{
	/// <summary>
	/// Cached by GetInstance on its first lookup and returned as is on every later call.
	/// </summary>
	static HttpRequestModel instance;
	WWW wwwRequest;
	/// <summary>
	/// serverUrl and form are rebuilt at the start of every request method, so neither carries
	/// anything from one request to the next.
	/// </summary>
	WWWForm form;
	string serverUrl;
	/// <summary>
	/// Shared by both XML loaders below, and each LoadXml call replaces the previous document.
	/// </summary>
	XmlDocument xmlDoc = new XmlDocument();
	XmlNodeList nodeList;
	System.DateTime dataTime;

	
	/// <summary>
	/// 获取该脚本唯一实例
	/// </summary>
	/// <returns>The instance.</returns>
	public static HttpRequestModel GetInstance()
	{
		// The scene lookup runs only until a component is found. If none exists, FindObjectOfType
		// returns null and the search repeats on the next call.
		if(instance == null)
		{
			instance = FindObjectOfType<HttpRequestModel>();
		}
		
		return instance;
	}

	/// <summary>
	/// 获取最新/最后登陆服务器信息
	/// </summary>
	void GetLastServerModel()
	{
		// Posts MainPlayer.mainPlayer.user_ID under the char_id field to the server-list host on
		// port 7001.
		serverUrl = Globe.serverListIp + ":7001/Server.php";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.user_ID);
		Connect(serverUrl,form,GetLastServerComplete);
	}

	void GetLastServerComplete(WWW www,object _obj)
	{
		// Stores the raw reply text. LoginModel later reads the same "servernum" key back as its
		// server_id field.
		PlayerPrefs.SetString("servernum",www.text);
		// Queues the server list XML from the same host through MyResourceManager, with
		// LoadServerListComplete as the callback.
		Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.serverListIp+":7001/gxs_server_list.xml",LoadServerListComplete);
	}
	
	/// <summary>
	/// 载入最新/最后登陆区服信息
	/// </summary>
	void LoadServerListComplete(WWW wwwObj,object customParam)
	{
		// Clearing first makes a reload replace the list instead of appending to it. It also
		// restarts the 1-based keys computed from Count.
		_BaseData.BaseData.dict_ServerListDate.Clear();
		xmlDoc.LoadXml(wwwObj.text);
		nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;
		// Each record under RECORDS is filtered, then parsed. Only records that pass both the
		// channel filter and the version check get a slot in the dictionary.
		foreach(XmlElement xe in nodeList)
		{
			// The channel id chooses which two-character prefix a server id must start with. For
			// example, under channel "000023" an id of "1203" is kept and "1001" is skipped. A
			// channel not listed here reaches the default case and skips every record, leaving the
			// list empty.
			switch(anysdk.AnySDK.getInstance().getChannelId())
			{
			case "000000":
				// Each case assumes the id attribute has at least two characters.
				if(xe.GetAttribute("id").Substring(0, 2) != "10")
				{
					continue;
				}
				break;
			case "000023":
				if(xe.GetAttribute("id").Substring(0, 2) != "12")
				{
					continue;
				}
				break;
			case "000004":
				if(xe.GetAttribute("id").Substring(0, 2) != "11")
				{
					continue;
				}
				break;
			case "000002":
				if(xe.GetAttribute("id").Substring(0, 2) != "14")
				{
					continue;
				}
				break;
			case "000066":
				if(xe.GetAttribute("id").Substring(0, 2) != "13")
				{
					continue;
				}
				break;
			case "110000":
				if(xe.GetAttribute("id").Substring(0, 2) != "15")
				{
					continue;
				}
				break;
			case "000550":
				if(xe.GetAttribute("id").Substring(0, 2) != "16")
				{
					continue;
				}
				break;
			case "000003":
				if(xe.GetAttribute("id").Substring(0, 2) != "17")
				{
					continue;
				}
				break;
			case "500030":
				if(xe.GetAttribute("id").Substring(0, 2) != "19")
				{
					continue;
				}
				break;
			default:
				continue;
			}
			_BaseData.ServerListData serverListData = new _BaseData.ServerListData();
			serverListData.serverId = int.Parse(xe.GetAttribute("id"));
			serverListData.serverName = xe.GetAttribute("servername");
			serverListData.serverIp = xe.GetAttribute("ip");
			serverListData.serverPort = int.Parse(xe.GetAttribute("port"));
			serverListData.serverState = int.Parse(xe.GetAttribute("state"));
			serverListData.version = int.Parse(xe.GetAttribute("version"));
			// Drops servers whose version differs from the first element Globe.GetVersionList
			// returns for the stored client version. Remove(0, 8) strips the first eight
			// characters, so the default "Version:0.0.0" becomes "0.0.0". Because this check comes
			// before numbering, rejected servers do not use up a number.
			if(serverListData.version.ToString() != Globe.GetVersionList(PlayerPrefs.GetString("ClientVersion","Version:0.0.0").Remove(0, 8))[0])
				continue;
			serverListData.serverRealNum = int.Parse(xe.GetAttribute("serverNum"));
			// serverNum equals the dictionary key. If three records pass the filters, they get
			// keys and numbers 1, 2 and 3 in file order, while serverRealNum keeps the value from
			// the file.
			serverListData.serverNum = _BaseData.BaseData.dict_ServerListDate.Count+1;
			_BaseData.BaseData.dict_ServerListDate.Add(_BaseData.BaseData.dict_ServerListDate.Count+1,serverListData);
		}
		// Sent only after the whole list is rebuilt, so the receiver sees the complete filtered
		// dictionary.
		gameObject.SendMessage("GetLastServerCompleteController");
	}

	/// <summary>
	/// 获取个人玩家数据
	/// </summary>
	public void LoginModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/login";
		form = new WWWForm();
		form.AddField("user_id",MainPlayer.mainPlayer.user_ID);
		// An empty string is sent when the server-list chain has not yet stored "servernum".
		form.AddField("server_id",PlayerPrefs.GetString("servernum",string.Empty));
		Connect(serverUrl,form,LoginComplete);
	}

	void LoginComplete(WWW www,object _obj)
	{
		// Handles each known result code on its own path. A code that matches none of them gets no
		// message at all.
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			   LoginOrCreatCharSucceed(jd);
			   // Character data is always copied first. LoadConfigAndUI runs only while
			   // dict_charUpLevelExp is empty, so on later logins the completion message goes out
			   // directly.
			   if(_BaseData.BaseData.dict_charUpLevelExp.Count == 0)
			   {
				    LoadConfigAndUI();
			   }
			   else
			   {
				    gameObject.SendMessage ("LoginCompleteController","f899139df5e1059396431415e770c6dd");
			   }
		}else if(jd["result"].ToString() == "ec8956637a99787bd197eacd77acce5e")
		{
			   // While the name lists are empty, the random-name bundle is downloaded and its
			   // handler sends this same message afterwards. Once the lists are filled, later
			   // logins send it at once.
			   if(_BaseData.BaseData.dict_lastname.Count == 0)
			   {
			        Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath+Globe.StringEncryption("randomname")+".unity3d",LoadRandomNameComplete);  
			   }
			   else
			   {
				    gameObject.SendMessage("LoginCompleteController","ec8956637a99787bd197eacd77acce5e");
			   }
		}
		else if(jd["result"].ToString() == "38b3eff8baf56627478ec76a704e9b52"){
			gameObject.SendMessage("LoginCompleteController",jd["result"].ToString());
		}else if(jd["result"].ToString() == "6974ce5ac660610b44d9b9fed0ff9548"){
			gameObject.SendMessage("MuchPlayerController");
		}else if(jd["result"].ToString() == "da4fb5c6e93e74d3df8527599fa62642"){
			// The text tells the player the current server is under maintenance and asks them to
			// switch servers or try later.
			Globe.LoginPanel.SendMessage("ErrorOperete","当前服务器正在维护，请更换服务器或稍后再试！");
		}
	}

	/// <summary>
	/// 随机名字字典数据载入
	/// </summary>
	void LoadRandomNameComplete(WWW www,object obj)
	{
		// The named asset's ToString text is parsed as XML. Each record adds one entry to both
		// name lists, with an empty string for a missing attribute.
		xmlDoc.LoadXml(www.assetBundle.Load("gxs_randomname_conf").ToString());
		nodeList = xmlDoc.SelectSingleNode("RECORDS").ChildNodes;	
		foreach(XmlElement xe in nodeList)
		{
			_BaseData.BaseData.dict_familyname.Add(xe.GetAttribute("familyname"));
			_BaseData.BaseData.dict_lastname.Add(xe.GetAttribute("lastname"));
		}
		// Each line of the BadWordsSort asset becomes one entry, read until ReadLine returns null
		// at the end of the text.
		StringReader sr = new StringReader(www.assetBundle.Load("BadWordsSort").ToString());
		string _str;
		while((_str = sr.ReadLine())!= null)
		{
			_BaseData.BaseData.dict_badword.Add(_str);
		}
		// Passing false unloads the bundle without destroying the assets already loaded from it.
		// The lists above already hold copies of their text as strings.
		www.assetBundle.Unload(false);
		// This sends the same result code LoginComplete would have sent. The receiver cannot tell
		// whether the name data was downloaded just now.
		gameObject.SendMessage("LoginCompleteController","ec8956637a99787bd197eacd77acce5e");
	}
	
	/// <summary>
	/// 创建新玩家
	/// </summary>
	void CreatCharModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/createchar";
		form = new WWWForm();
		// The *Temp fields chosen in the creation UI are sent, along with the current loginMark as
		// sku_number.
		form.AddField("cha_job",MainPlayer.mainPlayer.charJobTemp);
		form.AddField("cha_sex", MainPlayer.mainPlayer.charSexTemp);
		form.AddField("cha_name",MainPlayer.mainPlayer.charNameTemp);
		form.AddField("user_id",MainPlayer.mainPlayer.user_ID);
		form.AddField("sku_number", MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,CreatCharComplete);
	}
	
	void CreatCharComplete(WWW www,object _obj)
	{
		JsonData jd = JsonMapper.ToObject(www.text);
		// This first branch matches LoginComplete's, so a new character lands in the same player
		// state as a login.
		if(jd["result"].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			   LoginOrCreatCharSucceed(jd);
		       if(_BaseData.BaseData.dict_charUpLevelExp.Count == 0)
		       {
		           LoadConfigAndUI();
		       }
		       else
		       {
		           gameObject.SendMessage ("LoginCompleteController","f899139df5e1059396431415e770c6dd");
		       }
		}
		else if(jd["result"].ToString() == "da4fb5c6e93e74d3df8527599fa62642")
		{
			Globe.CreatCharPanel.SendMessage("ErrorOperete","当前服务器正在维护，请更换服务器或稍后再试！");
		}
		else
		{
		       // Unlike LoginComplete, this has a catch-all branch: every other result code is
		       // forwarded to CreatCharFailController.
		       gameObject.SendMessage ("CreatCharFailController",jd["result"].ToString());
		}
	}
	
	/// <summary>
	/// 解析登陆或创建新玩家成功的数据
	/// </summary>
	void LoginOrCreatCharSucceed(JsonData json)
	{
		// Fills MainPlayer.mainPlayer from the reply's char, mark, sign, bag and stats sections,
		// parsing numeric fields with int.Parse.
		MainPlayer.mainPlayer.charID = int.Parse(json["char"]["cha_id"].ToString());
		MainPlayer.mainPlayer.charName = json["char"]["cha_name"].ToString();
		MainPlayer.mainPlayer.charJob = int.Parse(json["char"]["cha_job"].ToString());
		MainPlayer.mainPlayer.charSex = int.Parse(json["char"]["cha_sex"].ToString());
		MainPlayer.mainPlayer.charLevle = int.Parse(json["char"]["cha_lv"].ToString());
		MainPlayer.mainPlayer.charGoldCoinCount = int.Parse(json["char"]["cha_gold"].ToString());
		MainPlayer.mainPlayer.charCouponCount = int.Parse(json["char"]["cha_coupon"].ToString());
		// The stored stamina is one less than the server value. For example, phy "50" becomes 49.
		MainPlayer.mainPlayer.charPowerCount = int.Parse(json["char"]["phy"].ToString())-1;
		MainPlayer.mainPlayer.charSparCount = int.Parse (json["char"]["cha_spar"].ToString());
		MainPlayer.mainPlayer.allTactical = int.Parse(json["char"]["cha_battlecount"].ToString());
		MainPlayer.mainPlayer.battleWinCount = int.Parse(json["char"]["cha_wincount"].ToString());
		MainPlayer.mainPlayer.charExp = int.Parse (json["char"]["cha_exp"].ToString());
		// Only the exact value "3121" clears firstPayTask; any other value sets it.
		if(json["firstpaytask"].ToString() == "3121")
			MainPlayer.mainPlayer.firstPayTask = false;
		else
			MainPlayer.mainPlayer.firstPayTask = true;
		MainPlayer.mainPlayer.sparIsAppear = json["mark"]["mysteryshop"]["isopen"].ToString();
		MainPlayer.mainPlayer.sparCanAppear = json["mark"]["mysteryshop"]["exist"].ToString();
		// An upd_time of "0" leaves sparShopLastRefreshTime at whatever value it held before.
		if(json["mark"]["mysteryshop"]["upd_time"].ToString() != "0")
		{
			MainPlayer.mainPlayer.sparShopLastRefreshTime = DateTime.Parse (json["mark"]["mysteryshop"]["upd_time"].ToString());
		}
		
		MainPlayer.mainPlayer.unionId = int.Parse(json["char"]["union_id"].ToString());
		MainPlayer.mainPlayer.applyUnionStat = int.Parse(json["char"]["apply_stats"].ToString());
		MainPlayer.mainPlayer.unionJob = int.Parse(json["char"]["union_limit"].ToString());
		MainPlayer.mainPlayer.vip_level = int.Parse(json["char"]["is_vip"].ToString());
		MainPlayer.mainPlayer.cost_rmb = int.Parse(json["char"]["pit_rmb"].ToString());
		MainPlayer.mainPlayer.guideStepCount = int.Parse(json["char"]["guide"].ToString());
		// This value is sent back as sku_number by the bag, shop, sale and item requests below.
		MainPlayer.mainPlayer.loginMark = json["validateload"].ToString();
		MainPlayer.mainPlayer.charUnionDonate = int.Parse(json["char"]["union_donate"].ToString());
		MainPlayer.mainPlayer.currentSceneNodeId = int.Parse(json["mark"]["venture"].ToString()); // current exploring ID.
		MainPlayer.mainPlayer.tipsLevel = int.Parse(json["mark"]["open_lv"].ToString());
		
		// The all-zero timestamp is replaced with a fixed fallback date, because that string does
		// not parse as a date.
		if(json["char"]["updatetime"].ToString() == "0000-00-00 00:00:00")
		{
			MainPlayer.mainPlayer.functionLastRefreshTime = Convert.ToDateTime ("2014-10-1 00:00:00");
		}
		else
		{
			MainPlayer.mainPlayer.functionLastRefreshTime = Convert.ToDateTime (json["char"]["updatetime"].ToString());
		}
		// Both "0" and the all-zero timestamp mean no recorded sign-in, so HaveSigned is false and
		// the same fallback date is used. Any other value is parsed, and HaveSigned becomes the
		// inverse of PublicStaticFunction.IsActionNeedRefresh for that date.
		if(json["sign"].ToString() == "0")
		{
			MainPlayer.mainPlayer.HaveSigned = false;
			MainPlayer.mainPlayer.lastSignDateTime = Convert.ToDateTime ("2014-10-1 00:00:00");
		}
		else if(json["sign"].ToString() == "0000-00-00 00:00:00")
		{
			MainPlayer.mainPlayer.HaveSigned = false;
			MainPlayer.mainPlayer.lastSignDateTime = Convert.ToDateTime ("2014-10-1 00:00:00");
		}
		else
		{
			MainPlayer.mainPlayer.lastSignDateTime = Convert.ToDateTime(json["sign"].ToString());
			DateTime lastsigndate = MainPlayer.mainPlayer.lastSignDateTime;
			if(PublicStaticFunction.IsActionNeedRefresh (lastsigndate))
			{
				MainPlayer.mainPlayer.HaveSigned = false;
			}
			else
			{
				MainPlayer.mainPlayer.HaveSigned = true;
			}
		}
		
		//同步背包数据
		try
		{
			// Exceptions from this and the stats sync are swallowed, so the pet lineup and the
			// counters below are still read.
			PublicStaticFunction.SyncBag(json["bag"]);
		}catch(Exception e)
		{
		}
		
		//同步玩家属性数据
		try
		{
			PublicStaticFunction.SyncState(json["stats"]);
		}catch(Exception e)
		{
		}

		// Cleared so that a previous character's lineup does not carry over into this one.
		MainPlayer.mainPlayer.petInEmBattle.Clear();
		for(int i = 0; i<6; i++)
		{
			// Checks slots cha_czpet1 through cha_czpet6 and maps each non-"0" pet id to its slot
			// number. For example, "0" in slot 1 and "305" in slot 2 gives {305: 2}. A pet id that
			// repeats keeps the first slot it appears in.
			if(json["char"]["cha_czpet"+(i+1).ToString()].ToString()!="0")
			{
				if(!MainPlayer.mainPlayer.petInEmBattle.ContainsKey(int.Parse(json["char"]["cha_czpet"+(i+1).ToString()].ToString())))
				{
					MainPlayer.mainPlayer.petInEmBattle.Add(int.Parse(json["char"]["cha_czpet"+(i+1).ToString()].ToString()),i+1);
				}
			}
		}
	
		
		MainPlayer.mainPlayer.addGoldCount = int.Parse(json["mark"]["gold_num"].ToString());
		MainPlayer.mainPlayer.addPowerCount = int.Parse(json["mark"]["power_num"].ToString());
	}
	
	void BagOpenModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/openbag";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,BagOpenComplete);
	}
	
	void BagOpenComplete(WWW www,object _obj)
	{
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			try{
				PublicStaticFunction.SyncBag(jd["bag"]);
			}catch(Exception e)
			{
				Debug.Log (e.Message);
			}
		}
		// The text is parsed again to read result, so the controller gets the code even when it
		// did not match.
		gameObject.SendMessage("BagOpenCompleteController",JsonMapper.ToObject(www.text)["result"].ToString());
	}

	void SaleItemModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/saleitem";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("goods_id",MainPlayer.mainPlayer.currentSelectItemId);
		form.AddField("goods_num",MainPlayer.mainPlayer.itemSaleCount);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		// Sale type GoldType sends mark 0 and SparType sends mark 1. Any other type sends no mark
		// field.
		if(MainPlayer.mainPlayer._saleType == _BaseData.SaleType.GoldType)
		{
			form.AddField("mark",0);
		}
		else if(MainPlayer.mainPlayer._saleType == _BaseData.SaleType.SparType)
		{
			form.AddField("mark",1);
		}
		Connect(serverUrl,form,SaleItemComplete);
	}
	
	void SaleItemComplete(WWW www,object _obj)
	{
		JsonData jd = JsonMapper.ToObject(www.text);
		// The result is read by position as the reply's first member, not by its key. This assumes
		// result comes first in the object.
		if(jd[0].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			// The sale type is read again at reply time, so it must still match the value used
			// when the request was sent.
			if(MainPlayer.mainPlayer._saleType == _BaseData.SaleType.GoldType)
			{
				try{
					PublicStaticFunction.SyncCharGold(jd["char"]);
				}catch(Exception e)
				{
					Debug.Log (e.Message);
				}
			}
			else if(MainPlayer.mainPlayer._saleType == _BaseData.SaleType.SparType)
			{
				MainPlayer.mainPlayer.charSparCount = int.Parse (jd["char"]["cha_spar"].ToString());
			}
			
			try{
				PublicStaticFunction.SyncBag(jd["bag"]);
			}catch(Exception e)
			{
				Debug.Log (e.Message);
			}
		}
		gameObject.SendMessage("SaleItemCompleteController",jd[0].ToString());
	}

	/// <summary>
	/// Gets the pet data model.
	/// </summary>
	void GetPetDataModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/openpetbag";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,GetPetDataComplete);
	}
	
	/// <summary>
	/// Gets the pet data complete.
	/// </summary>
	void GetPetDataComplete(WWW www,object customParam)
	{
		JsonData jd = LitJson.JsonMapper.ToObject(www.text);
		// Pets and stats are synced only when the first member matches, and any sync error is
		// discarded. The controller then gets the value of the result key.
		if(jd[0].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			try
			{
				PublicStaticFunction.SyncPet(jd["pet"]);
			}catch(Exception e)
			{
				
			}
			
			try{
				PublicStaticFunction.SyncState(jd["stats"]);
			}catch(Exception e)
			{
				
			}
		}
		gameObject.SendMessage("GetPetDataCompleteController",jd["result"].ToString());
	}

	/// <summary>
	/// Horns the use model.
	/// </summary>
	void HornUseModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/useConsumables";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		// The item id is fixed, and the count is always 1.
		form.AddField("item_id",237001); //237001
		form.AddField("content",MainPlayer.mainPlayer.hornContext);
		form.AddField("num",1);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,HornUseComplete);
	}
	
	/// <summary>
	/// Horns the use complete.
	/// </summary>
	void HornUseComplete(WWW www,object customParam)
	{
		JsonData jd = LitJson.JsonMapper.ToObject(www.text);
		if(jd[0].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			// The timestamp comes from the local clock when the reply arrives, not from the
			// server.
			MainPlayer.mainPlayer.hornLastTime = DateTime.Now;
			try
			{
				PublicStaticFunction.SyncBag(jd["bag"]);
			}catch(Exception e)
			{
				
			}
		}
		gameObject.SendMessage("HornUseCompleteController",jd["result"].ToString());
	}

	void BagItemUseModel()
	{
		// This is the same endpoint the horn uses, here with the selected item, count and target
		// pet.
		serverUrl = Globe.serverIP + "index.php/home/index/useConsumables";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("item_id",MainPlayer.mainPlayer.currentSelectItemId);
		form.AddField("num",MainPlayer.mainPlayer.itemUseCount);
		form.AddField("pet_id",MainPlayer.mainPlayer.itemUsePetId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,BagItemUseComplete);
	}
	
	void BagItemUseComplete(WWW www,object customParam)
	{
		//宠物经验丹	3103,时装	3104
		JsonData jd = LitJson.JsonMapper.ToObject(www.text);
		if(jd["result"].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			// The branch depends on the type of the item that currentSelectItemId refers to when
			// the reply arrives. If that id changes while the request is in flight, a different
			// branch runs. Types without a branch, such as 3104, only have their result forwarded.
			if(_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType == 3103)
			{
				//宠物升级
				try{
					PublicStaticFunction.SyncPet(jd["pet"]);
				}catch(Exception e)
				{
					
				}
				// Reads is_lv from the first entry of the pet array in the reply.
				MainPlayer.mainPlayer.itemUsePetIsLvUp = jd["pet"][0]["is_lv"].ToString();
				
				try{
					PublicStaticFunction.SyncBag(jd["bag"]);
				}catch(Exception e)
				{
					
				}
			}
			else if(_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType == 3101)
			{
				//体力药水
				try{
					PublicStaticFunction.SyncBag(jd["bag"]);
				}catch(Exception e)
				{
					
				}
				// Unlike the bag sync above it, this call is not wrapped in try, so an exception
				// here stops the handler before the message is sent.
				PublicStaticFunction.SyncCharPower(jd["char"]);
			}
			else if(_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType == 3102 || _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType == 3106)
			{
				//银币宝箱:3102   金币礼包:3106
				try{
					PublicStaticFunction.SyncBag(jd["bag"]);
				}catch(Exception e)
				{
					Debug.Log (e.Message);
				}
				
				//岩浆点
				try{
					PublicStaticFunction.SyncCharCoupon(jd["char"]);
				}catch(Exception e)
				{
					Debug.Log (e.Message);
				}
				
				//金币
				try{
					PublicStaticFunction.SyncCharGold(jd["char"]);
				}catch(Exception e)
				{
					Debug.Log (e.Message);
				}
				
				MainPlayer.mainPlayer.charSparCount = int.Parse (jd["char"]["cha_spar"].ToString());
				
				// Adds each returned id and count to itemUseGet, summing counts for ids already
				// present. Two entries with the same id and counts 2 and 3 add 5. The dictionary
				// is not cleared here, so totals keep growing across uses.
				for(int i = 0;i<jd["item"].Count;i++)
				{
					if(MainPlayer.mainPlayer.itemUseGet.ContainsKey(int.Parse(jd["item"][i]["id"].ToString())))
					{
						MainPlayer.mainPlayer.itemUseGet[int.Parse(jd["item"][i]["id"].ToString())] += int.Parse(jd["item"][i]["num"].ToString());
					}
					else
					{
						MainPlayer.mainPlayer.itemUseGet.Add(int.Parse(jd["item"][i]["id"].ToString()),int.Parse(jd["item"][i]["num"].ToString()));
					}
				}
			}
			else if(_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId].itemType == 3105)
			{
				//大乱斗一次卷 直接恢复一次次数
				SyncCouponModel();
				
				// SyncCouponModel is called before the bag is synced from this reply.
				try{
					PublicStaticFunction.SyncBag(jd["bag"]);
				}catch(Exception e)
				{
					
				}
			}
		}
		gameObject.SendMessage("BagItemUseCompleteController",jd["result"].ToString());
	}

	/// <summary>
	/// 打开商店
	/// 注释-open 表示打开；refresh 表示刷新
	/// </summary>
	void ShopOpenModel()
	{
		serverUrl = Globe.serverIP + "index.php/home/index/openAllShop";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);

		// The mark values choose the shop on the server. Only the union shop adds union_id, and a
		// shop type not listed sends no mark.
		switch(MainPlayer.mainPlayer.shop_Type)
		{
		case _BaseData.ShopType.NormalShop:
			form.AddField("mark",1002);
			break;
		case _BaseData.ShopType.UnionShop:
			form.AddField("mark",1001);
			form.AddField("union_id",MainPlayer.mainPlayer.unionId);
			break;
		case _BaseData.ShopType.SparShop:
			form.AddField("mark",1003);
			break;
		default:
			break;
		}
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		// The "open" tag is what ShopOpenComplete compares _obj against. Any other tag makes it
		// take the paid-refresh path.
		Connect(serverUrl,form,ShopOpenComplete,"open");
	}
	
	void ShopOpenComplete(WWW www,object _obj)
	{
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			switch(MainPlayer.mainPlayer.shop_Type)
			{
			case _BaseData.ShopType.NormalShop:
				//普通商店
				MainPlayer.mainPlayer.isBuy = jd["shop"]["pos_isbuy"].ToString();
				// Both paths store upd_time. Only the refresh path also updates coupons.
				if(_obj.ToString() == "open")
				{
					MainPlayer.mainPlayer.lastRefreshTime = DateTime.Parse(jd["shop"]["upd_time"].ToString());
				}
				else
				{
					MainPlayer.mainPlayer.lastRefreshTime = DateTime.Parse(jd["shop"]["upd_time"].ToString());
					// The amount spent is the old local coupon count minus the count in the reply.
					// For example, 500 locally and 450 in the reply records 50. This must run
					// before the next line overwrites the local count.
					PublicStaticFunction.OnCouponPurchase("普通商店刷新","8000",MainPlayer.mainPlayer.charCouponCount - int.Parse(jd["char"]["cha_coupon"].ToString()));
					MainPlayer.mainPlayer.charCouponCount = int.Parse(jd["char"]["cha_coupon"].ToString());
				}
				
				MainPlayer.mainPlayer.shopItemInfo.Clear();
				// Fills the six slots item1 to item6 from the reply, copying the rest of each
				// entry from dict_ShopConfig. Every goods id must exist there and must differ
				// across the slots, since Add rejects a duplicate key.
				for(int i = 0; i < 6; i++)
				{
					_BaseData.ShopConf shopConf = new _BaseData.ShopConf();
					shopConf.good_id = int.Parse(jd["shop"]["item"+ (i+1).ToString()].ToString());
					shopConf.item_id = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].item_id;
					shopConf.number = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].number;
					shopConf.price = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].price;
					shopConf.price_type = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].price_type;
					MainPlayer.mainPlayer.shopItemInfo.Add(shopConf.good_id,shopConf);
				}
				break;
			case _BaseData.ShopType.SparShop:
				//神秘商店
				MainPlayer.mainPlayer.sparShopIsBuy = jd["shop"]["pos_isbuy"].ToString();
				if(_obj.ToString() == "open")
				{
					MainPlayer.mainPlayer.sparShopLastRefreshTime = DateTime.Parse(jd["shop"]["upd_time"].ToString());
				}
				else
				{
					MainPlayer.mainPlayer.sparShopLastRefreshTime = DateTime.Parse(jd["shop"]["upd_time"].ToString());
					PublicStaticFunction.OnCouponPurchase("神秘商店刷新","9000",MainPlayer.mainPlayer.charCouponCount - int.Parse(jd["char"]["cha_coupon"].ToString()));
					MainPlayer.mainPlayer.charCouponCount = int.Parse(jd["char"]["cha_coupon"].ToString());
				}
				
				MainPlayer.mainPlayer.sparShopItemInfo.Clear();
				for(int i = 0; i < 6; i++)
				{
					_BaseData.ShopConf shopConf = new _BaseData.ShopConf();
					shopConf.good_id = int.Parse(jd["shop"]["item"+ (i+1).ToString()].ToString());
					shopConf.item_id = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].item_id;
					shopConf.number = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].number;
					shopConf.price = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].price;
					shopConf.price_type = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].price_type;
					MainPlayer.mainPlayer.sparShopItemInfo.Add(shopConf.good_id,shopConf);
				}
				break;
			case _BaseData.ShopType.UnionShop:
				//联盟商店
				MainPlayer.mainPlayer.unionShopIsBuy = jd["shop"]["pos_isbuy"].ToString();
				if(_obj.ToString() == "open")
				{
					MainPlayer.mainPlayer.unionShopLastRefreshTime = DateTime.Parse(jd["shop"]["upd_time"].ToString());
				}
				else
				{
					MainPlayer.mainPlayer.unionShopLastRefreshTime = DateTime.Parse(jd["shop"]["upd_time"].ToString());
					PublicStaticFunction.OnCouponPurchase("公会商店刷新","10000",MainPlayer.mainPlayer.charCouponCount - int.Parse(jd["char"]["cha_coupon"].ToString()));
					MainPlayer.mainPlayer.charCouponCount = int.Parse(jd["char"]["cha_coupon"].ToString());
				}
				
				MainPlayer.mainPlayer.unionShopItemInfo.Clear();
				for(int i = 0; i < 6; i++)
				{
					_BaseData.ShopConf shopConf = new _BaseData.ShopConf();
					shopConf.good_id = int.Parse(jd["shop"]["item"+ (i+1).ToString()].ToString());
					shopConf.item_id = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].item_id;
					shopConf.number = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].number;
					shopConf.price = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].price;
					shopConf.price_type = _BaseData.BaseData.dict_ShopConfig[shopConf.good_id].price_type;
					MainPlayer.mainPlayer.unionShopItemInfo.Add(shopConf.good_id,shopConf);
				}
				break;
			default:
				break;
			}
			
			//同步玩家属性数据
			try
			{
				PublicStaticFunction.SyncState(jd["stats"]);
			}catch(Exception e)
			{}
		}
		// The result and the tag go out together as one object array, so the controller can tell
		// an open from a refresh.
		var objArray = new object[]{JsonMapper.ToObject(www.text)[0].ToString(),_obj};
		gameObject.SendMessage("ShopOpenCompleteController",objArray);
	}
	
	/// <summary>
	/// Shops the buy item model.
	/// </summary>
	void ShopBuyItemModel() 
	{
		serverUrl = Globe.serverIP + "index.php/home/index/buyGoods";
		form = new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("item_id",MainPlayer.mainPlayer.buyItemID);
		form.AddField("position_id",MainPlayer.mainPlayer.buyItemPos); //位置ID
		switch(MainPlayer.mainPlayer.shop_Type)
		{
		case _BaseData.ShopType.NormalShop:
			form.AddField("mark",1002);
			break;
		case _BaseData.ShopType.UnionShop:
			form.AddField("mark",1001);
			break;
		case _BaseData.ShopType.SparShop:
			form.AddField("mark",1003);
			break;
		default:
			break;
		}
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,ShopBuyComplete);
	}
	
	void ShopBuyComplete(WWW www,object _obj)
	{
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString() == "f899139df5e1059396431415e770c6dd")
		{
			// Handled per shop type. A successful reply refreshes that shop's purchase flags and
			// the balance it used, then the bag and stats.
			switch(MainPlayer.mainPlayer.shop_Type)
			{
			case _BaseData.ShopType.NormalShop:
				//普通商店
				MainPlayer.mainPlayer.isBuy = jd["isbuy"].ToString();
				if(_BaseData.BaseData.dict_ShopConfig[MainPlayer.mainPlayer.buyItemID].price_type == 1001)	//购买价格类型"价格类型：1001 金币,1002 贴值,1003盟贡,1004 侠义值",
				{
					try
					{
						PublicStaticFunction.SyncCharGold(jd["char"]);
					}catch(Exception e)
					{}
				}
				else if(_BaseData.BaseData.dict_ShopConfig[MainPlayer.mainPlayer.buyItemID].price_type == 1002)
				{
					
					PublicStaticFunction.OnCouponPurchase("普通商店购买","11000",MainPlayer.mainPlayer.charCouponCount - int.Parse(jd["char"]["cha_coupon"].ToString()));
					try
					{
						PublicStaticFunction.SyncCharCoupon(jd["char"]);
					}catch(Exception e)
					{}
					
					if(_BaseData.BaseData.dict_ShopConfig[MainPlayer.mainPlayer.buyItemID].item_id == 231003)	//购买物品的物品ID是231003（体力药水），则在此基础上增加金币数
					{
						try
						{
							PublicStaticFunction.SyncCharGold(jd["char"]);
						}catch(Exception e)
						{}
					}
				}
				break;
			case _BaseData.ShopType.UnionShop:
				//联盟商店
				MainPlayer.mainPlayer.unionShopIsBuy = jd["isbuy"].ToString();
				// Purchases in the union shop update only the donation balance.
				MainPlayer.mainPlayer.charUnionDonate = int.Parse(jd["char"]["union_donate"].ToString());
				break;
			case _BaseData.ShopType.SparShop:
				//神秘商店
				MainPlayer.mainPlayer.sparShopIsBuy = jd["isbuy"].ToString();
				MainPlayer.mainPlayer.charSparCount = int.Parse(jd["char"]["cha_spar"].ToString());
				break;
			default:
				break;
			}
			
			//同步背包增加或减少的物品
			try
			{
				// Bag and stats are synced for every shop type, after the per-type balance update.
				PublicStaticFunction.SyncBag(jd["bag"]);
			}catch(Exception e)
			{}
			
			//同步玩家属性数据
			try
			{
				PublicStaticFunction.SyncState(jd["stats"]);
			}catch(Exception e)
			{}
		}
		gameObject.SendMessage("ShopBuyItemCompleteController",jd["result"].ToString());
	}
}
