/*
 * Sends the union (guild) management and union-activity requests to the game server and applies
 * the replies to the shared MainPlayer.mainPlayer state. Each action is a pair of methods. The
 * ...Model method fills the shared serverUrl and form fields from MainPlayer values, always adding
 * loginMark as sku_number, and hands them to Connect with its ...Complete callback. The callback
 * parses the reply with LitJson and changes local state only when the result equals the fixed
 * success code string. Most callbacks then pass the raw result string to a matching ...Controller
 * method through SendMessage. Callers must set the MainPlayer inputs a request reads, such as
 * unionCheckCharId or changeLimitLevel, before calling its Model method.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using _BaseData;

public partial class HttpRequestModel : MonoBehaviour {

	//管理权限申请
	private void ManagerJoinCheckComplete(WWW www,object _obj){
		// Rebuilds the pending-applicant collection from the reply, one CharBaseData per entry at
		// position 1 of the response, with each numeric field parsed by int.Parse, which throws on
		// non-numeric text. AllowOrNotJoinUnionComplete later reads applicants from this
		// collection by id, so this reply must arrive first.
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd"){
			// The old applicants are dropped before refilling, so ids missing from this reply do
			// not linger.
			if(MainPlayer.mainPlayer.needCheckCharData.Count!=0){
				MainPlayer.mainPlayer.needCheckCharData.Clear();
			}
			if((jd["union_post"])!=null){
				for(int i=0;i<jd[1].Count;i++){
					CharBaseData sampleChar=new CharBaseData();
					sampleChar.charId=int.Parse(jd[1][i]["cha_id"].ToString());
					sampleChar.charName=jd[1][i]["cha_name"].ToString();
					sampleChar.charJob=int.Parse(jd[1][i]["cha_job"].ToString());
					sampleChar.charSex=int.Parse(jd[1][i]["cha_sex"].ToString());
					sampleChar.charLevel=int.Parse(jd[1][i]["cha_lv"].ToString());
					sampleChar.login_time=jd[1][i]["login_time"].ToString();
					sampleChar.tactical=int.Parse(jd[1][i]["cha_battlecount"].ToString());
					sampleChar.vip_level=int.Parse(jd[1][i]["is_vip"].ToString());
					// Every applicant gets the fixed union_limit value 4; UnionChangeLimitComplete
					// is where a member's value is later changed.
					sampleChar.union_limit=4;
					MainPlayer.mainPlayer.needCheckCharData.Add(sampleChar.charId,sampleChar);
				}
			}
		}
		// Runs on every reply, so the controller also hears about non-success results.
		gameObject.SendMessage("ManagerJoinCheckCompleteController",jd["result"].ToString());
	}
	//申请消息处理
	//同意加入请求
	private void AllowOrNotJoinUnionModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/refuseAndApplyUnion";
		form=new WWWForm();
		form.AddField("stats",MainPlayer.mainPlayer.allowOrNotJoin);
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("checkchar_id",MainPlayer.mainPlayer.unionCheckCharId);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,AllowOrNotJoinUnionComplete);
	}
	private void AllowOrNotJoinUnionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		// The result is read as the first member of the reply (jd[0]), not by the "result" key as
		// in most callbacks here.
		if(jd[0].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// On 100 the applicant moves from needCheckCharData into myUnionMemberList, replacing
			// any entry with the same id. The indexer on needCheckCharData requires
			// unionCheckCharId to be one of the applicants loaded by ManagerJoinCheckComplete.
			if(MainPlayer.mainPlayer.allowOrNotJoin==100)
			{
				if(!MainPlayer.mainPlayer.myUnionMemberList.ContainsKey(MainPlayer.mainPlayer.unionCheckCharId))
				{
					MainPlayer.mainPlayer.myUnionMemberList.Add(MainPlayer.mainPlayer.unionCheckCharId,MainPlayer.mainPlayer.needCheckCharData[MainPlayer.mainPlayer.unionCheckCharId]);
				}else
				{
					MainPlayer.mainPlayer.myUnionMemberList[MainPlayer.mainPlayer.unionCheckCharId]=MainPlayer.mainPlayer.needCheckCharData[MainPlayer.mainPlayer.unionCheckCharId];
				}
				MainPlayer.mainPlayer.needCheckCharData.Remove(MainPlayer.mainPlayer.unionCheckCharId);
				// The local member count rises by one for each accepted applicant, so it tracks
				// the server without a reload.
				MainPlayer.mainPlayer.myUnionData.union_CurreutMember++;
			}
			else if(MainPlayer.mainPlayer.allowOrNotJoin==101)
			{
				// On 101 the applicant is only removed from the pending list and the member list
				// is left as it was.
				MainPlayer.mainPlayer.needCheckCharData.Remove(MainPlayer.mainPlayer.unionCheckCharId);
}
		}
		gameObject.SendMessage("AllowOrNotJoinUnionCompleteController",jd[0].ToString());
	}

	//解散会员
	private void DeleteUnionMemberManagerModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/delUnionMember";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("delchar_id",MainPlayer.mainPlayer.unionManagerCharID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,DeleteUnionMemberManagerComplete);
	}
	private void DeleteUnionMemberManagerComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// Only the local member entry is removed; the union's member count is not changed
			// here.
			MainPlayer.mainPlayer.myUnionMemberList.Remove(MainPlayer.mainPlayer.unionManagerCharID);
		}
		gameObject.SendMessage("DeleteUnionMemberManagerCompleteController",jd["result"].ToString());
	}

	//修改管理权限
	private void UnionChangeLimitModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/promoteUnionChar";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("char_ed",MainPlayer.mainPlayer.unionManagerCharID);
		form.AddField("mark",MainPlayer.mainPlayer.changeLimitLevel);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,UnionChangeLimitComplete);
	}
	private void UnionChangeLimitComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// A level of 1 also sets the acting player's own unionJob to 4. Other levels leave the
			// player's own job unchanged.
			if(MainPlayer.mainPlayer.changeLimitLevel==1)
			{
				MainPlayer.mainPlayer.unionJob=4;
			}
			// The member must already be in myUnionMemberList, because the indexer is used without
			// a ContainsKey check.
			MainPlayer.mainPlayer.myUnionMemberList[MainPlayer.mainPlayer.unionManagerCharID].union_limit=MainPlayer.mainPlayer.changeLimitLevel;

		}
		gameObject.SendMessage("UnionChangeLimitCompleteController",jd["result"].ToString());
	}

	//解散公会
	private void DissolveUnionModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/dissolveUnion";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,DissolveUnionComplete);
	}
	private void DissolveUnionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		// Like AllowOrNotJoinUnionComplete, this callback reads the result from the first member
		// of the reply.
		if(jd[0].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			MainPlayer.mainPlayer.unionId=0;
		}
		gameObject.SendMessage("DissolveUnionCompleteController",jd[0].ToString());
	}

	//退出公会

	private void QuitUnionModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/outUnion";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("delchar_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,QuitUnionComplete);
	}
	private void QuitUnionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		// The success code and a second result code both clear unionId and applyUnionStat, so
		// either reply leaves the player outside a union locally. Any other code changes nothing.
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			MainPlayer.mainPlayer.unionId=0;
			MainPlayer.mainPlayer.applyUnionStat=0;
		}
		else if(jd["result"].ToString()=="ec8956637a99787bd197eacd77acce5e")
		{
			MainPlayer.mainPlayer.unionId=0;
			MainPlayer.mainPlayer.applyUnionStat=0;
		}
		
		gameObject.SendMessage("QuitUnionCompleteController",jd["result"].ToString());
	}

	//修改公会名
	private void ChangeUnionNameModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/updateUnionNameNoticeIcon";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("union_name",MainPlayer.mainPlayer.unionNewName);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,ChangeUnionNameComplete);
	}
	private void ChangeUnionNameComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// The new name is copied into myUnionData only after the server accepts it, so a
			// failed request leaves the old name shown.
			MainPlayer.mainPlayer.myUnionData.union_Name=MainPlayer.mainPlayer.unionNewName;
		}
		gameObject.SendMessage("ChangeUnionNameCompleteController",jd["result"].ToString());
	}
	
	//修改公会图标
	private void ChangeUnionIconModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/updateUnionNameNoticeIcon";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("union_icon",MainPlayer.mainPlayer.unionNewIcon);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,ChangeUnionIconComplete);
	}
	/// <summary>
	/// Stores the accepted icon in myUnionData. This callback sends no SendMessage, so no
	/// controller is told the result.
	/// </summary>
	private void ChangeUnionIconComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			MainPlayer.mainPlayer.myUnionData.union_Icon=MainPlayer.mainPlayer.unionNewIcon;
		}
	}
	//修改公会公告
	private void ChangeUnionNoticeModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/updateUnionNameNoticeIcon";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("union_notice",MainPlayer.mainPlayer.unionNewNotice);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,ChangeUnionNoticeComplete);
	}
	private void ChangeUnionNoticeComplete(WWW www,object obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// The notice is copied into myUnionData only on success.
			MainPlayer.mainPlayer.myUnionData.union_Notice=MainPlayer.mainPlayer.unionNewNotice;
		}
		gameObject.SendMessage("ChangeUnionNoticeCompleteController",jd["result"].ToString());
	}
	//打开开公会商店
	private void UnionShopOpenModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/openAllShop";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		switch(MainPlayer.mainPlayer.shop_Type){
		case ShopType.NormalShop:
			form.AddField("mark",1002);
			break;
		case ShopType.UnionShop:
			form.AddField("mark",1001);
			break;
		case ShopType.SparShop:
			form.AddField("mark",1003);
			break;
		}
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,UnionShopOpenComplete);
	}
	private void UnionShopOpenComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// DateTime.Parse throws if upd_time is not a readable date. The value is stored as
			// unionShopLastRefreshTime for every shop type, not only the union shop.
			MainPlayer.mainPlayer.unionShopLastRefreshTime=DateTime.Parse(jd["union_shop"]["upd_time"].ToString());			
		}
		gameObject.SendMessage("UnionShopOpenCompleteController",jd["result"].ToString());
	}

	//公会活动开启时间
	private void UnionActivityStartModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/validateActivityTime";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,UnionActivityStartComplete);
	}
	/// <summary>
	/// On success the player records the activity id from uid and calls
	/// PublicStaticFunction.UnionActivity_Start. Any other result only clears isUnionActivityStart,
	/// and no controller is messaged either way.
	/// </summary>
	private void UnionActivityStartComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			MainPlayer.mainPlayer.isUnionActivityStart=true;
			MainPlayer.mainPlayer.unionActivityCurrentId=int.Parse(jd["uid"].ToString());
			PublicStaticFunction.UnionActivity_Start();
		}else{MainPlayer.mainPlayer.isUnionActivityStart=false;}
	}

	//加载远征选择人
	private void ExpeditionGetCharModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/getUnionExpeditionApplyChar";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,ExpeditionGetCharComplete);
	}
	private void ExpeditionGetCharComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// A ";" is appended before splitting, so a reply of "0" becomes "0;", which means no
			// sign-ups. For example, "12" becomes "12;" and yields the single id 12.
			string charIdsText= jd["char"].ToString()+";";
			// The list is cleared before the "0;" check, so a "0" reply leaves it empty rather
			// than stale.
			MainPlayer.mainPlayer.joinActivityUnionCharId.Clear();
			if(charIdsText!="0;")
			{
				List<string> charIDs=Globe.GetXmlList(charIdsText);
				for(int i=0;i<charIDs.Count;i++)
				{
					MainPlayer.mainPlayer.joinActivityUnionCharId.Add(int.Parse(charIDs[i]));
				}
			}

		}
		gameObject.SendMessage("ExpeditionGetCharCompleteController",jd["result"].ToString());
	}

	//报名远征人
	private void JoinExpeditionModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/applyEepeditionPoint";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
	
		Connect(serverUrl,form,JoinExpeditionComplete);
		serverUrl=Globe.serverIP+"index.php/home/index/getExpedition";
		form=new WWWForm();
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,DoNothing);
	}
	/// <summary>
	/// Empty callback, so the getExpedition reply is received but has no effect.
	/// </summary>
	private void DoNothing(WWW www,object _obj){

	}
	/// <summary>
	/// Forwards the sign-up result to the controller without changing any local state.
	/// </summary>
	private void JoinExpeditionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		gameObject.SendMessage("JoinExpeditionCompleteController",jd["result"].ToString());
	}

	//取消报名
	private void ChanelExpeditionModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/cancelAddUnionExpeditionPoint";
		form=new WWWForm();
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,ChanelExpeditionComplete);
	}
	/// <summary>
	/// Forwards the cancel result to the controller without changing any local state.
	/// </summary>
	private void ChanelExpeditionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		gameObject.SendMessage("ChanelExpeditionCompleteController",jd["result"].ToString());
	}

	//加载基地争夺战选择人
	private void BaseWarGetCharModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/getUnionPointApplyChar";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,BaseWarGetCharComplete);
	}
	private void BaseWarGetCharComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			string charIdsText= jd["char"].ToString()+";";
			MainPlayer.mainPlayer.joinActivityUnionCharId.Clear();
			if(charIdsText!="0;")
			{
				List<string> charIDs=Globe.GetXmlList(charIdsText);
				for(int i=0;i<charIDs.Count;i++)
				{
					MainPlayer.mainPlayer.joinActivityUnionCharId.Add(int.Parse(charIDs[i]));
				}
			}
			// Rebuilds joinActivityUnionData from union_point, keeping only id, name, level and
			// icon for each union.
			MainPlayer.mainPlayer.joinActivityUnionData.Clear();
			for(int i=0;i<jd["union_point"].Count;i++)
			{
				UnionConf union=new UnionConf();
				union.union_Id=int.Parse(jd["union_point"][i]["union_id"].ToString());
				union.union_Name=jd["union_point"][i]["union_name"].ToString();
				union.union_Lv=int.Parse(jd["union_point"][i]["union_lv"].ToString());
				union.union_Icon=jd["union_point"][i]["union_icon"].ToString();
				MainPlayer.mainPlayer.joinActivityUnionData.Add(union);
			}
		}
		gameObject.SendMessage("BaseWarGetCharCompleteController",jd["result"].ToString());
	}
	//加载工会巡逻选择人
	private void UnionBattleGetCharModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/getUnionExpeditionApplyChar";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,UnionBattleGetCharComplete);
	}
	private void UnionBattleGetCharComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// Same "0;" rule as the expedition loader: the list is cleared first, and "0" leaves
			// it empty.
			string charIdsText= jd["char"].ToString()+";";
			MainPlayer.mainPlayer.joinActivityUnionCharId.Clear();
			if(charIdsText!="0;")
			{
				List<string> charIDs=Globe.GetXmlList(charIdsText);
				for(int i=0;i<charIDs.Count;i++)
				{
					MainPlayer.mainPlayer.joinActivityUnionCharId.Add(int.Parse(charIDs[i]));
				}
			}

		}
		gameObject.SendMessage("UnionBattleGetCharCompleteController",jd["result"].ToString());
	}
	//提交公会巡逻或基地争夺干将

	private void SaveExpeditionMonsterModel(string _type){
		serverUrl=Globe.serverIP+"index.php/home/index/updateExpeditionPointUnion";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		if(_type=="expedition"){
			if(MainPlayer.mainPlayer.expeditionNeedSaveMonsterId==0)return;
			form.AddField("expedition",MainPlayer.mainPlayer.expeditionNeedSaveMonsterId);
		}
		if(_type=="baseWar"){
			if(MainPlayer.mainPlayer.baseWarSelectBase==0)return;
			form.AddField("point",MainPlayer.mainPlayer.baseWarSelectBase);
		}
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		// _type is given to Connect so the callback can read it back as _obj and know which
		// selection to store.
		Connect(serverUrl,form,SaveExpeditionMonsterComplete,_type);
	}
	private void SaveExpeditionMonsterComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			if(_obj.ToString()=="expedition"){
				// The selection is rechecked for zero before being copied into myUnionData.
				if(MainPlayer.mainPlayer.expeditionNeedSaveMonsterId!=0)
					MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId=MainPlayer.mainPlayer.expeditionNeedSaveMonsterId;
			}
			if(_obj.ToString()=="baseWar"){
				if(MainPlayer.mainPlayer.baseWarSelectBase!=0)
					MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId=MainPlayer.mainPlayer.baseWarSelectBase;
			}
		}
		// Both pending selections are cleared after every reply, success or not, so the next save
		// starts from zero.
		MainPlayer.mainPlayer.expeditionNeedSaveMonsterId=0;
		MainPlayer.mainPlayer.baseWarSelectBase=0;
		gameObject.SendMessage("SaveExpeditionMonsterCompleteController",jd["result"].ToString());
	}

	//基地争夺战资料
	private void GetBaseOwnerModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/getUnionPointOwner";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,GetBaseOwnerComplete);
	}
	private void GetBaseOwnerComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// Reads the keys "101" to "108", eight bases in all, from point. Each of those ids
			// must already exist in BaseData.dict_UnionBaseWarConfig, or the lookup throws.
			for(int i=101;i<=108;i++)
			{
				BaseData.dict_UnionBaseWarConfig[i].ownUnionName=jd["point"][i.ToString()].ToString();
			}
			// A union_name of "0" is replaced with a fixed placeholder text. This callback sends
			// no controller message.
			if(jd["union_name"].ToString()=="0"){
				MainPlayer.mainPlayer.againstUnionName="未设置敌对公会";
			}else{
				MainPlayer.mainPlayer.againstUnionName=jd["union_name"].ToString();
			}
		}
	}
	//得到敌对公会名
	private void GetAgainstUnionNameModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/getUnionPointOwner";
		form=new WWWForm();
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,GetAgainstUnionNameComplete);
	}
	/// <summary>
	/// The success branch is empty, and the message goes to RequestAllUnionCompleteController, the
	/// same method that RequestAllUnionComplete messages.
	/// </summary>
	private void GetAgainstUnionNameComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			
		}
		gameObject.SendMessage("RequestAllUnionCompleteController",jd["result"].ToString());
	}

	//请求所有公会

	private void RequestAllUnionModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/showAllUnion";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,RequestAllUnionComplete);
	}
	private void RequestAllUnionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// The dictionary is cleared and then refilled with Add, keyed by union_Id, and only id
			// and name are kept.
			MainPlayer.mainPlayer.allUnionDict.Clear();
			for(int i=0;i<jd["union"].Count;i++)
			{
				UnionConf union=new UnionConf();
				union.union_Id=int.Parse(jd["union"][i]["union_id"].ToString());
				union.union_Name=jd["union"][i]["union_name"].ToString();
				MainPlayer.mainPlayer.allUnionDict.Add(union.union_Id,union); 
			}
		}
		gameObject.SendMessage("RequestAllUnionCompleteController",jd["result"].ToString());
	}
	//设置敌对公会
	private void SettingAgainstUnionModel(string _union_id){
		serverUrl=Globe.serverIP+"index.php/home/index/setHostilityUnion";
		form=new WWWForm();
		form.AddField("hostilityunion_id",_union_id);
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,SettingAgainstUnionComplete,_union_id);
	}
	private void SettingAgainstUnionComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// int.Parse of the id and the allUnionDict lookup throw if that union was not loaded
			// by RequestAllUnionComplete. The same name goes into both
			// myUnionData.unionBattleUnionName and againstUnionName.
			MainPlayer.mainPlayer.myUnionData.unionBattleUnionName=MainPlayer.mainPlayer.allUnionDict[int.Parse(_obj.ToString())].union_Name;
			MainPlayer.mainPlayer.againstUnionName=MainPlayer.mainPlayer.allUnionDict[int.Parse(_obj.ToString())].union_Name;	
		}
		gameObject.SendMessage("SettingAgainstUnionCompleteController",jd["result"].ToString());
	}

	//打开公会建筑
	private void OpenUnionBuildingModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/openUnionBuild";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,OpenUnionBuildingComplete);
	}
	private void OpenUnionBuildingComplete(WWW www,object _obj){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// Every field is parsed from union_build, so any missing or non-numeric value throws
			// before SendMessage runs.
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildLv=int.Parse(jd["union_build"]["current_lv"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildCurrentExp=int.Parse(jd["union_build"]["current_exp"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.outPutGold=int.Parse(jd["union_build"]["last_gold"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.outPutCoupon=int.Parse(jd["union_build"]["last_coupon"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildEncourage=int.Parse(jd["union_build"]["is_add"].ToString());
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.unionBuildingDefenderTactical=int.Parse(jd["union_build"]["defendcharbattle"].ToString());
			// donatemark is kept as text rather than parsed.
			MainPlayer.mainPlayer.currentRequestUnionBuildingData.isHaveDonate=jd["donatemark"].ToString();
			// Only building type 341007 also reads the resource block into the salary fields.
			// Other types leave those fields as they were.
			if(MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id==341007){
				MainPlayer.mainPlayer.salaryBuildOutPutGold=int.Parse(jd["resource"]["last_buildgold"].ToString());
				MainPlayer.mainPlayer.salaryAttackOutPutGold=int.Parse(jd["resource"]["last_uniongold"].ToString());
				MainPlayer.mainPlayer.salaryLoseGold=int.Parse(jd["resource"]["lose_gold"].ToString());
				MainPlayer.mainPlayer.salaryMyGetGoldGold=int.Parse(jd["resource"]["gold"].ToString());
				MainPlayer.mainPlayer.salaryPointOutPutGold=int.Parse(jd["resource"]["last_pointgold"].ToString());
				MainPlayer.mainPlayer.salaryUnionGoldGold=int.Parse(jd["resource"]["current_gold"].ToString());
			}
			// is_defend is read for every building type.
			MainPlayer.mainPlayer.isCurrentDefender=int.Parse(jd["is_defend"].ToString());
		}
		gameObject.SendMessage("OpenUnionBuildingCompleteCotroller",jd["result"].ToString());
	}

	//公会工资模块打开时自动请求一次奖励
	private void GetUnionGoldCountModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/openUnionBuild";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("type_id",MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,GetUnionGoldCountComplete);
	}
	private void GetUnionGoldCountComplete(WWW www, object customParam){
		JsonData jd = JsonMapper.ToObject(www.text);
		if(jd["result"].ToString()=="f899139df5e1059396431415e770c6dd")
		{
			// Nothing is stored unless the current building type is 341007, although the
			// controller is still messaged.
			if(MainPlayer.mainPlayer.currentRequestUnionBuildingData.buildType_id==341007){
				MainPlayer.mainPlayer.salaryBuildOutPutGold=int.Parse(jd["resource"]["last_buildgold"].ToString());
				MainPlayer.mainPlayer.salaryAttackOutPutGold=int.Parse(jd["resource"]["last_uniongold"].ToString());
				MainPlayer.mainPlayer.salaryLoseGold=int.Parse(jd["resource"]["lose_gold"].ToString());
				MainPlayer.mainPlayer.salaryMyGetGoldGold=int.Parse(jd["resource"]["gold"].ToString());
				MainPlayer.mainPlayer.salaryPointOutPutGold=int.Parse(jd["resource"]["last_pointgold"].ToString());
				MainPlayer.mainPlayer.salaryUnionGoldGold=int.Parse(jd["resource"]["current_gold"].ToString());
			}
		}
		gameObject.SendMessage("GetUnionGoldCountCompleteCotroller",jd["result"].ToString());
	}

	//领取公会金币和点卷
	private void GetUnionGoldModel(){
		serverUrl=Globe.serverIP+"index.php/home/index/getMyGoldCoupon";
		form=new WWWForm();
		form.AddField("union_id",MainPlayer.mainPlayer.unionId);
		form.AddField("char_id",MainPlayer.mainPlayer.charID);
		form.AddField("sku_number",MainPlayer.mainPlayer.loginMark);
		Connect(serverUrl,form,GetUnionGoldComplete);
	}
}
