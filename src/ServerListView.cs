/*
 * Builds a paged server picker from BaseData.dict_ServerListDate. Servers are split into groups of
 * ten, with one cloned tab per group, and ten fixed buttons show the servers of the chosen group.
 * ServerListOpen rebuilds everything, fills the last-login label from PlayerPrefs and shows the
 * last group by default. Clicking a tab refills the buttons through ChangeServerList, and clicking
 * a button calls SelectServerOver. Each button is renamed to its server number so the click
 * handler can look the server up again, and the choice is saved in PlayerPrefs and Globe.serverIP.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using _BaseData;
public class ServerListView : MonoBehaviour {

	//上次登录的服务器的Label
	public UILabel lastLoginServerLabel;
	//现在所在服务器组Label
	public UILabel currentServerListLabel;
	//存储单个服务器按钮Label
	public List<UILabel> oneServerLabelList = new List<UILabel>();
    //存储单个服务器按钮
    public List<GameObject> oneServerButtonList = new List<GameObject>();
	//单个服务器列表Object
	public GameObject oneServerListObj;
	//存储所有单个服务器列表的Object
	private List<GameObject> allServerListObj = new List<GameObject>();
	//包含单个服务器列表Panel(每一组)的Tramsform组件
	public Transform oneServerListItemPanel;
	//Grid组件
	public UIGrid grid;
	//服务器列表的数量
	private int serverListCount;
	//主界面上，选择服务器按钮上的label
	public UILabel selectServerButtonLabel;

	/// <summary>
	/// Hooks the ten fixed server buttons once, so oneServerButtonList must hold at least ten
	/// entries.
	/// </summary>
	void Start () {
		for(int i = 0; i < 10; i++)
		{
			UIEventListener.Get(oneServerButtonList[i]).onClick += SelectServerOver;
		}
	}
	/// <summary>
	/// 显示服务器列表
	/// </summary>
	private void ServerListOpen()
	{
		//当玩家还没有选择过服务器的时候
		if(PlayerPrefs.GetString("servernum","点击选择服务器") == "点击选择服务器" ||
		   PlayerPrefs.GetString("servernum","点击选择服务器") == "0")//备用
		{
			//显示默认的服务器列表
			lastLoginServerLabel.text = "- -";
		}else//当玩家选择过服务器的时候
		{
			//根据本地上次所选择的服务器的编号，来加载服务器 
			if(BaseData.dict_ServerListDate.ContainsKey(int.Parse(PlayerPrefs.GetString("servernum", "1"))) == true)
			{
				ServerListData oneServerDate = BaseData.dict_ServerListDate[int.Parse(PlayerPrefs.GetString("servernum", "1"))];
				ShowServerName(oneServerDate, lastLoginServerLabel);
			}else{
				// If the stored server number is not in the table, the last key in the
				// dictionary's enumeration order is shown instead.
				List<int> list = new List<int>(BaseData.dict_ServerListDate.Keys);
				ServerListData oneServerDate = BaseData.dict_ServerListDate[list[list.Count - 1]];
				ShowServerName(oneServerDate, lastLoginServerLabel);
			}
		}
		//把服务器列表界面上所有的服务器按钮隐藏
		for(int i = 0; i < 10; i++)
		{
			// All ten buttons start hidden so that only the ones refilled below for the default
			// group become visible.
			oneServerButtonList[i].SetActive(false);
		}
		//把所有的界面上的服务器列表Object销毁
		for(int j = 0; j < allServerListObj.Count; j++)
		{
			// Tabs from an earlier opening are destroyed and the list is cleared, so reopening
			// does not stack duplicate tabs.
			Destroy (allServerListObj[j]);
		}
		allServerListObj.Clear ();
		//判断构造多少个服务器列表子节点
		if(BaseData.dict_ServerListDate.Count % 10 == 0)
		{
			// The group count is the ceiling of count/10: 20 servers give 2 groups, and 23 servers
			// give 3.
			serverListCount = BaseData.dict_ServerListDate.Count / 10; 
		}else{
			serverListCount = BaseData.dict_ServerListDate.Count / 10 + 1; 
		}
		for(int j = 0; j < serverListCount; j++)
		{
			//克隆单个服务器列表
			GameObject oneServerListGameObject = (GameObject)Instantiate(oneServerListObj);
			//父节点为OneServerListPanel
			oneServerListGameObject.transform.parent = oneServerListItemPanel;
			// The local transform is reset after parenting so the clone sits at the grid origin;
			// grid.repositionNow then lays the tabs out.
			oneServerListGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			oneServerListGameObject.transform.localPosition = new Vector3(0, 0, 0);
			oneServerListGameObject.transform.localScale = new Vector3(1, 1, 1);
			//给每一个服务器列表设置名字
			oneServerListGameObject.name = ((j)*10 + 1).ToString();
			// Tab j covers servers j*10+1 to j*10+10. With j=2 the tab is named "21" and labelled
			// 21--30区. ChangeServerList later parses that name as the group's first server number.
			oneServerListGameObject.transform.Find("Label").GetComponent<UILabel>().text = ((j)*10 + 1).ToString()+ "--" + ((j)*10 + 10).ToString() +"区";
			//设置自身相对于当前服务器名字的值
			if(j == serverListCount - 1)
			{
				// Only the last tab writes the current-group label, which matches the last tab
				// being the default.
				currentServerListLabel.text = ((j)*10 + 1).ToString()+ "-" + ((j)*10 + 10).ToString() +"区";
			}
			//添加点击事件
			UIEventListener.Get (oneServerListGameObject).onClick += ChangeServerList;
			//添加到服务器列表Object的List里
			allServerListObj.Add (oneServerListGameObject);
			grid.repositionNow = true;
		}
		//把最后一组设置成默认组
		allServerListObj[allServerListObj.Count - 1].GetComponent<UIToggle>().startsActive = true;
		//给在界面上的10个服务器列表设置名字和点击事件
		if(BaseData.dict_ServerListDate.Count % 10 == 0)
		{
			//构造10个服务器的按钮
			for(int i = 0; i < 10; i++)
			{
				// In a full last group, server (serverListCount-1)*10+1+i goes to button 9-i, so
				// the highest number lands on button 0. With 20 servers, server 11 fills button 9
				// and server 20 fills button 0. The lookup needs keys that run consecutively from
				// 1.
				ServerListData oneServerData = BaseData.dict_ServerListDate[((serverListCount - 1) * 10 + 1) + i];
				//设置按钮名字为服务器编号
				oneServerButtonList[10 - i - 1].SetActive(true);
				oneServerButtonList[10 - i - 1].name = oneServerData.serverNum.ToString();
				//设置按钮名字为服务器状态
				ShowServerName(oneServerData, oneServerLabelList[10 - i - 1]);
			}
		}else{
			for(int j = 0; j < (BaseData.dict_ServerListDate.Count % 10); j++)
			{
				// In a partial last group with 23 servers, count%10 is 3. Servers 21, 22 and 23 go
				// to buttons 2, 1 and 0, and the other seven stay hidden.
				ServerListData oneServerData = BaseData.dict_ServerListDate[((serverListCount - 1) * 10 + 1) + j];
				//设置按钮名字为服务器编号
				oneServerButtonList[BaseData.dict_ServerListDate.Count % 10 - j - 1].SetActive(true);
				oneServerButtonList[BaseData.dict_ServerListDate.Count % 10 - j - 1].name = oneServerData.serverNum.ToString();
				//设置按钮名字为服务器状态
				ShowServerName(oneServerData, oneServerLabelList[BaseData.dict_ServerListDate.Count % 10 - j - 1]);
			}
		}
        // Dismisses the loading panel once the list is built.
        Globe.SetLoadingPanelInAtive();
    }
	/// <summary>
	/// 显示服务器状态的方法
	/// </summary>
	private void ShowServerName(ServerListData _item,UILabel _label)
	{
		// Appends a status word for states 0 to 3 (normal, smooth, full, maintenance). Any other
		// state leaves the label's previous text untouched.
		switch(_item.serverState)
		{
		case 0:
			_label.text = _item.serverName +" 正常";
			break;
		case 1:
			_label.text = _item.serverName +" 流畅";
			break;
		case 2:
			_label.text = _item.serverName +" 爆满";
			break;
		case 3:
			_label.text = _item.serverName +" 维护";
			break;
		default:
			break;
		}
	}
	/// <summary>
	///	变换服务器列表
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void ChangeServerList(GameObject sender)
	{
		// sender.name is the tab's first server number. If at least ten servers remain from it,
		// the full block is shown in reverse on the ten buttons: with 23 servers, tab "11" gives
		// 13, so servers 11 to 20 are shown.
		if(BaseData.dict_ServerListDate.Count - int.Parse(sender.name) + 1 >= 10)
		{
			for(int i = 0; i < 10; i++)
			{
				ServerListData oneServerData = BaseData.dict_ServerListDate[int.Parse(sender.name) + i];
				//设置按钮名字为服务器编号
				oneServerButtonList[10 - i - 1].SetActive(true);
				oneServerButtonList[10 - i - 1].name = oneServerData.serverNum.ToString();
				//设置按钮名字为服务器状态
				ShowServerName(oneServerData, oneServerLabelList[10 - i - 1]);
			}
		}else{
			//先把所有服务器按钮隐藏
			for(int i = 0; i < 10; i++)
			{
				// Otherwise every button is hidden first and the remainder of the last group is
				// shown, the same way ServerListOpen does it.
				oneServerButtonList[i].SetActive(false);
			}

			for(int j = 0; j < (BaseData.dict_ServerListDate.Count % 10); j++)
			{
				ServerListData oneServerData = BaseData.dict_ServerListDate[((serverListCount - 1) * 10 + 1) + j];
				//设置按钮名字为服务器编号
				oneServerButtonList[BaseData.dict_ServerListDate.Count % 10 - j - 1].SetActive(true);
				oneServerButtonList[BaseData.dict_ServerListDate.Count % 10 - j - 1].name = oneServerData.serverNum.ToString();
				//设置按钮名字为服务器状态
				ShowServerName(oneServerData, oneServerLabelList[BaseData.dict_ServerListDate.Count % 10 - j - 1]);
			}
		}
        // The label shows the tab range as first to first+9, such as 21-30区, even when fewer
        // servers exist.
        currentServerListLabel.text = sender.name + "-" + (int.Parse(sender.name) + 9).ToString() + "区";
	}
	/// <summary>
	/// 选择服务器
	/// </summary>
	private void SelectServerOver(GameObject sender)
	{
		// The button name was set to the server number when the group was shown, so it is the
		// dictionary key here.
		ServerListData oneServerData = BaseData.dict_ServerListDate[int.Parse(sender.name)];
		//把当前选择的服务器的Name存储到本地数据中
		PlayerPrefs.SetString("servername",oneServerData.serverName.ToString());
		//显示当前选择过的服务器
		selectServerButtonLabel.text = PlayerPrefs.GetString("servername","点击选择服务器");
		//把当前选择的服务器的Num存储到本地数据中
		PlayerPrefs.SetString("servernum",oneServerData.serverNum.ToString());
		//把当前选择的服务器的HTTPUrl存储到GlobeVar中
		Globe.serverIP = "http://" + oneServerData.serverIp + ":"+ oneServerData.serverPort + "/";
		PlayerPrefs.SetString("serverurl",Globe.serverIP);
	}
}
