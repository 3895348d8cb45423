/*
 * Drives a union base-war panel with two modes. In pre-battle mode it lists the members signed up
 * to fight and lets the player join or withdraw. In result mode it replays the stored battle
 * reports round by round and then opens a settlement panel. ShowResultOpenSucceed builds result
 * mode and also seeds currentReportData, maxHp and the defender HP that playback reads, so it has
 * to run before the playback button starts ShowBattle. Playback calls ShowBattle once a second
 * through InvokeRepeating; each report entry either spreads damage over the member heads in key
 * order or subtracts it from the active defender card, and ResetBattle then loads the next report
 * or, after the last one, starts ShowAccount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using _BaseData;
using UnityEngine;

public class BaseWarBattleView : MonoBehaviour {
	public UIButton closeButton;
	public UILabel canGetOrMustGetLabel;
	public GameObject charItemInstance;
	public GameObject unionItemInstance;
	public UIGrid charItemPanelGrid;
	public UIGrid unionItemPanelGrid;
	public UILabel unionCountLabel;
	public UILabel unionNameLabel;
	public UILabel monsterNameLabel;
	public UILabel baseNameLabel;
	public UILabel baseDescribeLabel;
	/// <summary>
	/// The two defender cards sit on the same spot; during playback exactly one is active, and
	/// ShowBattle and ResetBattle send hits and HP to whichever one that is.
	/// </summary>
	public InitPetCardView monsterPetCard;
	public InitPetCardView unionPetCard;
	/// <summary>
	/// Shown only in result mode when the first report's isWin is non-zero; hidden when playback
	/// starts and in pre-battle mode.
	/// </summary>
	public GameObject haveDie;
	public UILabel getGoldLabel;
	public UILabel getCouponLabel;
	/// <summary>
	/// Reward slots, filled from index 0 in the order of the drop's items; slots beyond the drop's
	/// item count stay hidden.
	/// </summary>
	public List<InitEquipItemView> getItemList = new List<InitEquipItemView>();
	public UILabel noJoinLabel;
	public UIButton joinButton;
	public UIButton battlePlayBackButton;
	public UIButton getRewardButton;

	/// <summary>
	/// Starting HP of each member head in the current report: unionTactical divided by the member
	/// count, truncated to int. It is also the denominator of each head's HP slider.
	/// </summary>
	private int maxHp;
	/// <summary>
	/// bossMaxHp and bossHp are shown on whichever defender card is active, either the monster or a
	/// union that won the previous report; bossHp falls as ShowBattle applies hits.
	/// </summary>
	private int bossMaxHp;
	private int bossHp;
	/// <summary>
	/// Index into the current report's firstAttack and loseBlood lists; ShowBattle reads one entry
	/// per tick.
	/// </summary>
	private int battleCount;
	/// <summary>
	/// Key of the member head that takes the next damage. Heads are keyed 0..n-1 during playback
	/// and fall in that order, so this only counts upward until the next report resets it.
	/// </summary>
	private int bossAttackIndex;
	/// <summary>
	/// Report being replayed; it equals
	/// dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]] once playback is under way.
	/// </summary>
	private UnionActivityReport currentReportData;
	private int currentReportIndex;
	/// <summary>
	/// During playback charItemDict, charItemHpSliderDict and charItemHpDict share keys 0..n-1, so
	/// a fallen member is removed from all three together.
	/// </summary>
	private Dictionary<int, GameObject> charItemDict = new Dictionary<int, GameObject>();
	/// <summary>
	/// ShowResultOpenSucceed keys union cards by union_Id, which is the key ResetBattle looks up,
	/// while InitOpenSucceed keys them by list position.
	/// </summary>
	private Dictionary<int, GameObject> unionItemDict = new Dictionary<int, GameObject>();
	private Dictionary<int, UISlider> charItemHpSliderDict = new Dictionary<int, UISlider>();
	private Dictionary<int, int> charItemHpDict = new Dictionary<int, int>();
	/// <summary>
	/// Copy of the report keys taken when the component is created. Every report lookup goes
	/// through it, with index 0 being the first report replayed; reports added to the dictionary
	/// afterwards are not in this list.
	/// </summary>
	private List<int> reportKeysBuffer = new List<int>(BaseData.dict_UnionActivityReport.Keys);
	
	/// <summary>
	/// Boss effect created once under the monster card; its child objects below are cached so
	/// ChangeMagicQueue can set their render queues.
	/// </summary>
	private GameObject bossMagic;
	private GameObject t001;
	private GameObject t002;
	private GameObject t03;
	private GameObject t04;
	private GameObject t05;
	
	/// <summary>
	/// Hidden while the opening effect plays and shown again by ShowAccount.
	/// </summary>
	public GameObject downGameObject;	

	/// <summary>
	/// Puts the panel under the UI camera with a neutral local transform as soon as it exists, so
	/// every local position set later is relative to that camera.
	/// </summary>
	void Awake(){
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
	}
	
	/// <summary>
	/// The join button's handler branches on the button's GameObject name, which InitOpenSucceed
	/// and the two expedition callbacks keep in step with its label.
	/// </summary>
	void Start () {
		UIEventListener.Get(joinButton.gameObject).onClick += JoinOrChanelActivity;
		UIEventListener.Get(getRewardButton.gameObject).onClick += GetRewardButtonClick;
		UIEventListener.Get(battlePlayBackButton.gameObject).onClick += BattlePlayBackButtonButtonClick;
	}
	
	//领取奖励
	void GetRewardButtonClick(GameObject sender){
		// Only members listed in the first report may collect. If the player's charID is among
		// them, the mail window opens; otherwise a tip (message text plus "0") goes to the main
		// panel.
		for(int i = 0; i < BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList.Count; i++){
			if(BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList[i].charId == 
			   MainPlayer.mainPlayer.charID){
				Globe.MainPanel.GetComponent<MainView>().EmailOpen(null);
				return;
			}
		}
		
		List<string> str = new List<string>();
		str.Add("你未参战活动，不能领取");
		str.Add("0");
		Globe.MainPanel.SendMessage("OpereteTips", str);
	}
	
	//回放战报
	void BattlePlayBackButtonButtonClick(GameObject sender){
		// The effect prefabs live in Globe.allMagicObject. When that dictionary is empty, the
		// bundle is downloaded first and LoadSkillMagicComplete starts playback; otherwise
		// playback starts here at once.
		if(Globe.allMagicObject.Count == 0){
			Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("AllSkillMagic") + ".unity3d",
			                                                                LoadSkillMagicComplete, null);
		}else{
			// The buttons stay disabled until ShowResultOpenSucceed re-enables them at the end.
			// The counters are zeroed, but currentReportData and the HP values are not set here,
			// so they must already be at report 0, where ShowResultOpenSucceed leaves them.
			StartCoroutine("PlayStartMagic");
			closeButton.isEnabled = false;
			getRewardButton.isEnabled = false;
			battlePlayBackButton.isEnabled = false;
			haveDie.SetActive(false);
			battleCount = 0;
			bossAttackIndex = 0;
			currentReportIndex = 0;
			// First ShowBattle tick after one second, then one per second until ResetBattle
			// cancels it.
			InvokeRepeating("ShowBattle", 1f, 1f);
		}
	}
	
	//加载炫光
	void LoadSkillMagicComplete(WWW www, object _obj){
		// An exception, for example Dictionary.Add meeting a key that is already present, stops
		// loading at that entry. Entries added before it remain, and playback still starts below.
		try{
			Globe.allMagicObject.Add("T140001",www.assetBundle.Load("T140001") as GameObject);
			Globe.allMagicObject.Add("T210000",www.assetBundle.Load("T210000") as GameObject);
			Globe.allMagicObject.Add("T210031",www.assetBundle.Load("T210031") as GameObject);
			Globe.allMagicObject.Add("T210032",www.assetBundle.Load("T210032") as GameObject);
			Globe.allMagicObject.Add("T210033",www.assetBundle.Load("T210033") as GameObject);
			Globe.allMagicObject.Add("T210034",www.assetBundle.Load("T210034") as GameObject);
			Globe.allMagicObject.Add("T210035",www.assetBundle.Load("T210035") as GameObject);
			Globe.allMagicObject.Add("T210036",www.assetBundle.Load("T210036") as GameObject);
			Globe.allMagicObject.Add("T210037",www.assetBundle.Load("T210037") as GameObject);
			Globe.allMagicObject.Add("T210038",www.assetBundle.Load("T210038") as GameObject);
			Globe.allMagicObject.Add("T210039",www.assetBundle.Load("T210039") as GameObject);
			Globe.allMagicObject.Add("T210040",www.assetBundle.Load("T210040") as GameObject);
			Globe.allMagicObject.Add("T210041",www.assetBundle.Load("T210041") as GameObject);
			Globe.allMagicObject.Add("T210093",www.assetBundle.Load("T210093") as GameObject);
			Globe.allMagicObject.Add("T210094",www.assetBundle.Load("T210094") as GameObject);
			Globe.allMagicObject.Add("T210095",www.assetBundle.Load("T210095") as GameObject);
			Globe.allMagicObject.Add("T210096",www.assetBundle.Load("T210096") as GameObject);
			Globe.allMagicObject.Add("T210097",www.assetBundle.Load("T210097") as GameObject);
			Globe.allMagicObject.Add("T210098",www.assetBundle.Load("T210098") as GameObject);
			Globe.allMagicObject.Add("T210099",www.assetBundle.Load("T210099") as GameObject);
			Globe.allMagicObject.Add("T210100",www.assetBundle.Load("T210100") as GameObject);
			Globe.allMagicObject.Add("T210101",www.assetBundle.Load("T210101") as GameObject);
			Globe.allMagicObject.Add("T210102",www.assetBundle.Load("T210102") as GameObject);
			Globe.allMagicObject.Add("T210103",www.assetBundle.Load("T210103") as GameObject);
			Globe.allMagicObject.Add("T210104",www.assetBundle.Load("T210104") as GameObject);
			Globe.allMagicObject.Add("T210105",www.assetBundle.Load("T210105") as GameObject);
			Globe.allMagicObject.Add("T210106",www.assetBundle.Load("T210106") as GameObject);
			Globe.allMagicObject.Add("T210107",www.assetBundle.Load("T210107") as GameObject);
			Globe.allMagicObject.Add("T210108",www.assetBundle.Load("T210108") as GameObject);
			Globe.allMagicObject.Add("T220027",www.assetBundle.Load("T220027") as GameObject);
			Globe.allMagicObject.Add("T220030",www.assetBundle.Load("T220030") as GameObject);
			Globe.allMagicObject.Add("T230012",www.assetBundle.Load("T230012") as GameObject);
			Globe.allMagicObject.Add("T230013",www.assetBundle.Load("T230013") as GameObject);
			Globe.allMagicObject.Add("T230014",www.assetBundle.Load("T230014") as GameObject);
			Globe.allMagicObject.Add("T230015",www.assetBundle.Load("T230015") as GameObject);
			Globe.allMagicObject.Add("T230016",www.assetBundle.Load("T230016") as GameObject);
			Globe.allMagicObject.Add("T230017",www.assetBundle.Load("T230017") as GameObject);
			Globe.allMagicObject.Add("T230018",www.assetBundle.Load("T230018") as GameObject);
			Globe.allMagicObject.Add("T230019",www.assetBundle.Load("T230019") as GameObject);
			Globe.allMagicObject.Add("T230020",www.assetBundle.Load("T230020") as GameObject);
			Globe.allMagicObject.Add("T230021",www.assetBundle.Load("T230021") as GameObject);
			Globe.allMagicObject.Add("T230064",www.assetBundle.Load("T230064") as GameObject);
			Globe.allMagicObject.Add("T230066",www.assetBundle.Load("T230066") as GameObject);
			Globe.allMagicObject.Add("T230067",www.assetBundle.Load("T230067") as GameObject);
			Globe.allMagicObject.Add("T230068",www.assetBundle.Load("T230068") as GameObject);
			Globe.allMagicObject.Add("T230069",www.assetBundle.Load("T230069") as GameObject);
			Globe.allMagicObject.Add("T230070",www.assetBundle.Load("T230070") as GameObject);
			Globe.allMagicObject.Add("T230080",www.assetBundle.Load("T230080") as GameObject);
			Globe.allMagicObject.Add("T230081",www.assetBundle.Load("T230081") as GameObject);
			Globe.allMagicObject.Add("T230082",www.assetBundle.Load("T230082") as GameObject);
			Globe.allMagicObject.Add("T230084",www.assetBundle.Load("T230084") as GameObject);
			Globe.allMagicObject.Add("T230085",www.assetBundle.Load("T230085") as GameObject);
			Globe.allMagicObject.Add("T230086",www.assetBundle.Load("T230086") as GameObject);
			Globe.allMagicObject.Add("T230087",www.assetBundle.Load("T230087") as GameObject);
			Globe.allMagicObject.Add("T230088",www.assetBundle.Load("T230088") as GameObject);
			Globe.allMagicObject.Add("T210002",www.assetBundle.Load("T210002") as GameObject);
			Globe.allMagicObject.Add("T210003",www.assetBundle.Load("T210003") as GameObject);
			Globe.allMagicObject.Add("T230091",www.assetBundle.Load("T230091") as GameObject);
			Globe.allMagicObject.Add("T230093",www.assetBundle.Load("T230093") as GameObject);
			Globe.allMagicObject.Add("T230094",www.assetBundle.Load("T230094") as GameObject);
			Globe.allMagicObject.Add("T230095",www.assetBundle.Load("T230095") as GameObject);
			Globe.allMagicObject.Add("T230096",www.assetBundle.Load("T230096") as GameObject);
			Globe.allMagicObject.Add("T230097",www.assetBundle.Load("T230097") as GameObject);
			Globe.allMagicObject.Add("T230098",www.assetBundle.Load("T230098") as GameObject);
			Globe.allMagicObject.Add("T230099",www.assetBundle.Load("T230099") as GameObject);
			Globe.allMagicObject.Add("T230100",www.assetBundle.Load("T230100") as GameObject);
			Globe.allMagicObject.Add("T230101",www.assetBundle.Load("T230101") as GameObject);
			Globe.allMagicObject.Add("T230102",www.assetBundle.Load("T230102") as GameObject);
			Globe.allMagicObject.Add("T220050",www.assetBundle.Load("T220050") as GameObject);
			Globe.allMagicObject.Add("T220051",www.assetBundle.Load("T220051") as GameObject);
			Globe.allMagicObject.Add("T220052",www.assetBundle.Load("T220052") as GameObject);
			Globe.allMagicObject.Add("T220053",www.assetBundle.Load("T220053") as GameObject);
			Globe.allMagicObject.Add("T220054",www.assetBundle.Load("T220054") as GameObject);
			Globe.allMagicObject.Add("T230103",www.assetBundle.Load("T230103") as GameObject);
			Globe.allMagicObject.Add("T220055",www.assetBundle.Load("T220055") as GameObject);
			Globe.allMagicObject.Add("T220056",www.assetBundle.Load("T220056") as GameObject);
			Globe.allMagicObject.Add("T220057",www.assetBundle.Load("T220057") as GameObject);
			Globe.allMagicObject.Add("T220058",www.assetBundle.Load("T220058") as GameObject);
			Globe.allMagicObject.Add("T220059",www.assetBundle.Load("T220059") as GameObject);
			Globe.allMagicObject.Add("T220060",www.assetBundle.Load("T220060") as GameObject);
			Globe.allMagicObject.Add("T220061",www.assetBundle.Load("T220061") as GameObject);
			Globe.allMagicObject.Add("T220062",www.assetBundle.Load("T220062") as GameObject);
			Globe.allMagicObject.Add("T230104",www.assetBundle.Load("T230104") as GameObject);
			Globe.allMagicObject.Add("T230105",www.assetBundle.Load("T230105") as GameObject);
			Globe.allMagicObject.Add("151006",www.assetBundle.Load("151006") as GameObject);
			Globe.allMagicObject.Add("151007",www.assetBundle.Load("151007") as GameObject);
			Globe.allMagicObject.Add("152006",www.assetBundle.Load("152006") as GameObject);
			Globe.allMagicObject.Add("152007",www.assetBundle.Load("152007") as GameObject);
			Globe.allMagicObject.Add("153006",www.assetBundle.Load("153006") as GameObject);
			Globe.allMagicObject.Add("153007",www.assetBundle.Load("153007") as GameObject);
			Globe.allMagicObject.Add("154006",www.assetBundle.Load("154006") as GameObject);
			Globe.allMagicObject.Add("154007",www.assetBundle.Load("154007") as GameObject);
			Globe.allMagicObject.Add("151008",www.assetBundle.Load("151008") as GameObject);
			Globe.allMagicObject.Add("151106",www.assetBundle.Load("151106") as GameObject);
			Globe.allMagicObject.Add("151108",www.assetBundle.Load("151108") as GameObject);
			Globe.allMagicObject.Add("152008",www.assetBundle.Load("152008") as GameObject);
			Globe.allMagicObject.Add("152106",www.assetBundle.Load("152106") as GameObject);
			Globe.allMagicObject.Add("152108",www.assetBundle.Load("152108") as GameObject);
			Globe.allMagicObject.Add("153008",www.assetBundle.Load("153008") as GameObject);
			Globe.allMagicObject.Add("153106",www.assetBundle.Load("153106") as GameObject);
			Globe.allMagicObject.Add("153108",www.assetBundle.Load("153108") as GameObject);
			Globe.allMagicObject.Add("154008",www.assetBundle.Load("154008") as GameObject);
			Globe.allMagicObject.Add("154106",www.assetBundle.Load("154106") as GameObject);
			Globe.allMagicObject.Add("154108",www.assetBundle.Load("154108") as GameObject);
			Globe.allMagicObject.Add("T230106",www.assetBundle.Load("T230106") as GameObject);
			Globe.allMagicObject.Add("T230107",www.assetBundle.Load("T230107") as GameObject);
			Globe.allMagicObject.Add("T230108",www.assetBundle.Load("T230108") as GameObject);
		}catch(Exception e){
			Debug.Log(e.Message);
		}
		
		// Unload(false) releases the bundle but keeps the prefabs already loaded from it, so the
		// dictionary entries stay usable.
		www.assetBundle.Unload(false);
		// Same start sequence as the other branch of BattlePlayBackButtonButtonClick; a change to
		// one needs the same change in the other.
		StartCoroutine("PlayStartMagic");
		closeButton.isEnabled = false;
		getRewardButton.isEnabled = false;
		battlePlayBackButton.isEnabled = false;
		haveDie.SetActive(false);
		battleCount = 0;
		bossAttackIndex = 0;
		currentReportIndex = 0;
		InvokeRepeating("ShowBattle", 1f, 1f);
	}
	
	/// <summary>
	/// Hides downGameObject and spawns the opening effect at the panel's position, with a setTime
	/// component attached to it.
	/// </summary>
	IEnumerator PlayStartMagic(){
		downGameObject.SetActive(false);
		GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230108"], gameObject.transform.position,
		                                                                 gameObject.transform.rotation);
		obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		obj.AddComponent<setTime>();
		yield return new WaitForSeconds(2f);
	}	
	
	
	
	//显示战斗回放
	void ShowBattle(){
		// One tick replays one report entry. A "1" in firstAttack sends that entry's loseBlood to
		// the member heads; any other value sends it to the active defender card.
		if(currentReportData.firstAttack[battleCount] == "1"){
			int attackValue = int.Parse(currentReportData.loseBlood[battleCount]);
		
			// The active card twists back from 20 degrees on z as the attacker.
			if(monsterPetCard.gameObject.activeSelf){
				iTween.RotateFrom(monsterPetCard.gameObject, 
				                  iTween.Hash("z",20, "easeType","easeInOutBack",
				            "time",0.1f, "loopType","none", "delay",0.1));
			}else{
				iTween.RotateFrom(unionPetCard.gameObject, 
				                  iTween.Hash("z",20, "easeType","easeInOutBack",
				            "time",0.1f, "loopType","none", "delay",0.1));
			}
			// Hit effect over the member grid; its setTime life is set to 1.
			GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230091"], charItemPanelGrid.transform.position,
			                                                        charItemPanelGrid.transform.rotation);
			obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			obj.AddComponent<setTime>();
			obj.GetComponent<setTime>().life = 1;
			
			// Damage runs through the heads in key order. Example: with maxHp 250, a hit of 600
			// empties head 0 (350 left), then head 1 (100 left), and head 2 drops to 150 with its
			// slider at 0.6; bossAttackIndex ends at 2.
			while(attackValue > 0){
				// With every head gone the report ends even if entries remain; returning here
				// skips the battleCount step at the bottom, since ResetBattle has already reset
				// it.
				if(charItemHpDict.Count == 0){
					ResetBattle();
					return;
				}
				if(attackValue >= charItemHpDict[bossAttackIndex]){
					charItemHpSliderDict[bossAttackIndex].value = 0;
					attackValue = attackValue - charItemHpDict[bossAttackIndex];
					charItemHpDict.Remove(bossAttackIndex);
					charItemHpSliderDict.Remove(bossAttackIndex);
					// The head leaves all three dictionaries before it flies off, so later lookups
					// and relayout never see it; the coroutine destroys the object half a second
					// later.
					StartCoroutine(PlayFlyOutOfBattle(charItemDict[bossAttackIndex]));
					charItemDict.Remove(bossAttackIndex);
					// The survivors are repacked into slots 1..n so the column closes up.
					int i = 0;
					foreach(KeyValuePair<int, GameObject> kvp in charItemDict){
						kvp.Value.transform.localPosition = ReturnPosition(i + 1, 0f, 59.3f, 262f, 59.3f);
						i++;
					}
					bossAttackIndex ++;
				}else{
					charItemHpDict[bossAttackIndex] -= attackValue;
					attackValue = 0;
					// Slider shows remaining HP as a fraction of the per-member starting HP.
					charItemHpSliderDict[bossAttackIndex].value = (float)charItemHpDict[bossAttackIndex] / (float)maxHp;
				}
			}
		}else{
			// Defender is hit: an effect on whichever card is active, plus a short slide back from
			// 0.2 units to the right.
			if(monsterPetCard.gameObject.activeSelf){
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230091"], monsterPetCard.transform.position,
				                                                              monsterPetCard.transform.rotation);
				obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				obj.AddComponent<setTime>();
				obj.GetComponent<setTime>().life = 1;
				
				iTween.MoveFrom(monsterPetCard.gameObject, 
				                new Vector3(monsterPetCard.gameObject.transform.position.x + 0.2f, 
				            monsterPetCard.gameObject.transform.position.y, 
				            monsterPetCard.gameObject.transform.position.z), 0.5f);
			}else{
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230091"], unionPetCard.transform.position,
				                                                              unionPetCard.transform.rotation);
				obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				obj.AddComponent<setTime>();
				obj.GetComponent<setTime>().life = 1;
				
				iTween.MoveFrom(unionPetCard.gameObject, 
				                new Vector3(unionPetCard.gameObject.transform.position.x + 0.2f, 
				            unionPetCard.gameObject.transform.position.y, 
				            unionPetCard.gameObject.transform.position.z), 0.5f);
			}
			
			// bossHp is not clamped, so HpChange receives whatever remains, which can fall below
			// zero.
			bossHp -= int.Parse(currentReportData.loseBlood[battleCount]);
			if(monsterPetCard.gameObject.activeSelf){
				monsterPetCard.HpChange(bossHp, bossMaxHp);
			}else{
				unionPetCard.HpChange(bossHp, bossMaxHp);
			}
		}
		// After the last entry of the report, ResetBattle either loads the next report or ends
		// playback.
		if(battleCount < currentReportData.firstAttack.Count - 1){
			battleCount ++;
		}else{
			ResetBattle();
		}
	}
	
	/// <summary>
	/// Stops the tick in both branches, so repeating invokes never stack. On the last report it
	/// hands over to ShowAccount. Otherwise it loads the next report, updates the defender from the
	/// report just finished, rebuilds the member heads and restarts the tick.
	/// </summary>
	void ResetBattle(){
		if(currentReportIndex >= reportKeysBuffer.Count - 1){
			CancelInvoke("ShowBattle");
			StartCoroutine("ShowAccount");
		}else {
			CancelInvoke("ShowBattle");
			battleCount = 0;
			bossAttackIndex = 0;
			currentReportIndex ++;
			currentReportData = BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]];
			// Example: unionTactical 1000 with 4 members gives 250 per head.
			maxHp = (int)((float)currentReportData.unionTactical / (float)currentReportData.unionCharList.Count);
			
			// If the previous report's union won, that union becomes the defender. Its card
			// replaces the monster card, with max HP from that report's unionTactical and current
			// HP from its lastBlood.
			if(BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].isWin == 1){//胜利
				foreach(UnionConf union in MainPlayer.mainPlayer.joinActivityUnionData){
					if(union.union_Id == 
					   BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].union_Id){
						unionPetCard.InitUnionCard(union.union_Name, union.union_Icon, union.union_Lv);
						break;
					}
				}
				
				unionPetCard.gameObject.SetActive(true);
				monsterPetCard.gameObject.SetActive(false);
				bossMaxHp = BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].unionTactical;
				bossHp = BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].lastBlood;
				unionPetCard.HpChange(bossHp, bossMaxHp);
			}else{
				// On a loss, that union's card is removed by union_Id, as ShowResultOpenSucceed
				// keys it, and the rest are repacked. bossHp and bossMaxHp are left as they are,
				// so the defender carries its remaining HP into the next report.
				if(unionItemDict.ContainsKey(
					BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].union_Id)){
					Destroy(unionItemDict[BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].union_Id]);
					unionItemDict.Remove(BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex - 1]].union_Id);
				}
				
				int i = 0;
				foreach(KeyValuePair<int, GameObject> kvp in unionItemDict){
					kvp.Value.transform.localPosition = ReturnUnionPosition(i + 1, 0f, 190f, 160f, 190f);
					i++;
				}
				unionCountLabel.text = "[fbff96]剩余公会总数 :[-] " + MainPlayer.mainPlayer.joinActivityUnionData.Count + "/50";
			}
			
			// The finished report's heads are destroyed and all three dictionaries cleared
			// together, before the next report's heads are added under keys 0..n-1, which matches
			// the bossAttackIndex reset above.
			foreach(KeyValuePair<int, GameObject> kvp in charItemDict){
				Destroy(kvp.Value.gameObject);
			}
			
			charItemDict.Clear();
			charItemHpSliderDict.Clear();
			charItemHpDict.Clear();
			for(int i = 0; i < BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]].unionCharList.Count; i++){
				GameObject obj = (GameObject)Instantiate(charItemInstance);
				obj.transform.parent = charItemPanelGrid.transform;
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				obj.transform.localPosition = ReturnPosition(i + 1, 0f, 59.3f, 262f, 59.3f);
				obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				obj.GetComponent<InitHeadImageView>().InitHeadImage(
					BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]].unionCharList[i].charJob,
					BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]].unionCharList[i].charSex,0, 
					BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]].unionCharList[i].charName, 0);
				obj.name = i.ToString();
				charItemDict.Add(i, obj);
				charItemHpDict.Add(i, (int)((float)BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]].unionTactical / 
				                            (float)BaseData.dict_UnionActivityReport[reportKeysBuffer[currentReportIndex]].unionCharList.Count));
				// Each head prefab needs a child named HpSlider carrying a UISlider; if Find
				// returns null, the GetComponent call throws a NullReferenceException.
				charItemHpSliderDict.Add(i, obj.transform.Find("HpSlider").GetComponent<UISlider>());
			}
			
			// Restarts the one-second tick for the new report.
			InvokeRepeating("ShowBattle", 1f, 1f);
		}
	}
	
	//显示结算界面
	IEnumerator ShowAccount(){
		// Short pause after the last hit before the screen is rebuilt.
		yield return new WaitForSeconds(0.8f);
		// Rebuilds the result screen, which also returns currentReportData and the HP values to
		// report 0, so another replay starts from the beginning.
		ShowResultOpenSucceed();
		downGameObject.SetActive(true);
		// The settlement panel is shared through Globe: it is created from Resources on first use
		// and reactivated on later runs.
		if(Globe.UnionAccountPanel == null){
			Globe.UnionAccountPanel = (GameObject)Instantiate(Resources.Load("Prefab/UnionAccountPanel"));
		}else{
			Globe.UnionAccountPanel.SetActive(true);
		}
		
		// _data carries the drop id in [0] and a win flag in [1]: isWin 0 sends defeat_drop and 0,
		// any other value sends win_drop and 1. The config chain is the base war config by the
		// first report's pointId, then its monster, then that monster's strong-point config.
		int[] _data = new int[2];
		UnionBaseWarConf baseWarData = BaseData.dict_UnionBaseWarConfig[BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].pointId];
		PetCard monsterInfo = BaseData.dict_MonsterInfoConfig[baseWarData.monsterId];
		UnionActivityMonsterConf unionActivityMonsterData = BaseData.dict_UnionStrongPointMonsterConfig[monsterInfo.id];
		if(BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].isWin == 0){
			_data[0] = unionActivityMonsterData.defeat_drop;
			_data[1] = 0;
			Globe.UnionAccountPanel.SendMessage("OpenSucceed", _data);
		}else{
			_data[0] = unionActivityMonsterData.win_drop;
			_data[1] = 1;
			Globe.UnionAccountPanel.SendMessage("OpenSucceed", _data);
		}
	}
	
	/// <summary>
	/// Builds result mode from the first report. It sets the buttons, resets the card poses after
	/// the playback tweens and creates member heads at full HP. It also builds the union cards,
	/// labels and rewards, and finally sets the starting values that playback reads.
	/// </summary>
	void ShowResultOpenSucceed(){
		// The boss effect is created once, and only if the scene effects already hold that key;
		// otherwise bossMagic stays null and ChangeMagicQueue does nothing.
		if(Globe.allSceneMagicObject.ContainsKey("T220054") && bossMagic == null){
			bossMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220054"], monsterPetCard.transform.position, monsterPetCard.transform.rotation);
			bossMagic.transform.localEulerAngles = new Vector3(0, 0, 0);
			bossMagic.transform.parent = monsterPetCard.transform;
			bossMagic.transform.localPosition = new Vector3(-1.92f, 0.24f, 0);
			bossMagic.transform.localScale = new Vector3(390, 360, 360);
			t001 = bossMagic.transform.Find("t01/t001").gameObject;
			t002 = bossMagic.transform.Find("t01/t001").gameObject;
			t03 = bossMagic.transform.Find("t03").gameObject;
			t04 = bossMagic.transform.Find("t04").gameObject;
			t05 = bossMagic.transform.Find("t05").gameObject;
		}
		closeButton.isEnabled = true;
		getRewardButton.isEnabled = true;
		
		canGetOrMustGetLabel.text = "可能获得 :";
		joinButton.gameObject.SetActive(false);
		battlePlayBackButton.gameObject.SetActive(true);
		getRewardButton.gameObject.SetActive(true);
		noJoinLabel.gameObject.SetActive(false);
		battlePlayBackButton.isEnabled = true;
		unionPetCard.gameObject.SetActive(false);
		monsterPetCard.gameObject.SetActive(true);
		monsterPetCard.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		// Both cards go back to one fixed pose, undoing the rotation and movement the playback
		// tweens applied.
		monsterPetCard.gameObject.transform.localPosition =  new Vector3(-17.52418f, 90.76147f, 0f);
		unionPetCard.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		unionPetCard.gameObject.transform.localPosition =  new Vector3(-17.52418f, 90.76147f, 0f);
		
		foreach(KeyValuePair<int, GameObject> kvp in charItemDict){
			Destroy(kvp.Value.gameObject);
		}
		
		
		charItemDict.Clear();
		charItemHpSliderDict.Clear();
		charItemHpDict.Clear();
		// Heads are keyed 0..n-1 with HP unionTactical/count, the layout ShowBattle and
		// ResetBattle expect.
		for(int i = 0; i < BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList.Count; i++){
			GameObject obj = (GameObject)Instantiate(charItemInstance);
			obj.transform.parent = charItemPanelGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = ReturnPosition(i + 1, 0f, 59.3f, 262f, 59.3f);
			obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			obj.GetComponent<InitHeadImageView>().InitHeadImage(
				BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList[i].charJob,
				BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList[i].charSex,0, 
				BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList[i].charName, 0);
			obj.name = i.ToString();
			charItemDict.Add(i, obj);
			charItemHpDict.Add(i, (int)((float)BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionTactical / 
			                            (float)BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].unionCharList.Count));
			charItemHpSliderDict.Add(i, obj.transform.Find("HpSlider").GetComponent<UISlider>());
		}
		
		foreach(KeyValuePair<int, GameObject> kvp in unionItemDict){
			Destroy(kvp.Value.gameObject);
		}
		
		unionItemDict.Clear();
		// The player's own union is skipped. The others are keyed by union_Id so ResetBattle can
		// remove a defeated one. The slot number comes from the position in the full list, so a
		// skipped entry still uses up an index.
		for(int i = 0; i < MainPlayer.mainPlayer.joinActivityUnionData.Count; i++){
			if(MainPlayer.mainPlayer.joinActivityUnionData[i].union_Id == MainPlayer.mainPlayer.unionId){
				continue;
			}

			GameObject obj = (GameObject)Instantiate(unionItemInstance);
			obj.transform.parent = unionItemPanelGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = ReturnUnionPosition(i + 1, 0f, 190f, 160f, 190f);
			obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			obj.GetComponent<InitPetCardView>().InitUnionCard(
				MainPlayer.mainPlayer.joinActivityUnionData[i].union_Name,MainPlayer.mainPlayer.joinActivityUnionData[i].union_Icon,
				MainPlayer.mainPlayer.joinActivityUnionData[i].union_Lv);
			obj.name = i.ToString();
			unionItemDict.Add(MainPlayer.mainPlayer.joinActivityUnionData[i].union_Id, obj);
		}

		UnionBaseWarConf baseWarData = BaseData.dict_UnionBaseWarConfig[BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].pointId];
		PetCard monsterInfo = BaseData.dict_MonsterInfoConfig[baseWarData.monsterId];
		UnionActivityMonsterConf unionActivityMonsterData = BaseData.dict_UnionStrongPointMonsterConfig[monsterInfo.id];
		monsterNameLabel.text = monsterInfo.name;
		baseNameLabel.text = baseWarData.baseWarName;
		baseDescribeLabel.text = baseWarData.baseWarDescribe;
		// All reward slots are hidden first, then one is filled per item of the chosen drop's
		// first list; only dropList[0] is read, and getItemList needs at least as many slots as
		// that list has items.
		for(int i = 0; i < getItemList.Count; i++){
			getItemList[i].gameObject.SetActive(false);
		}
		int index = 0;
		// The first report's isWin picks the reward shown: 0 shows the defeat drop and hides
		// haveDie, any other value shows the win drop and shows haveDie.
		if(BaseData.dict_UnionActivityReport[reportKeysBuffer[0]].isWin == 0){
			getGoldLabel.text = BaseData.dict_UnionDropConfig[unionActivityMonsterData.defeat_drop].gold.ToString();
			getCouponLabel.text = BaseData.dict_UnionDropConfig[unionActivityMonsterData.defeat_drop].donate.ToString();

			foreach(KeyValuePair<int, int> item in BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[unionActivityMonsterData.defeat_drop].dropList[0]].drop_item){
				getItemList[index].gameObject.SetActive(true);
				getItemList[index].InitItem(item.Key, item.Value);
				index ++;
			}
			haveDie.SetActive(false);
		}else{
			getGoldLabel.text = BaseData.dict_UnionDropConfig[unionActivityMonsterData.win_drop].gold.ToString();
			getCouponLabel.text = BaseData.dict_UnionDropConfig[unionActivityMonsterData.win_drop].donate.ToString();
			
			foreach(KeyValuePair<int, int> item in BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[unionActivityMonsterData.win_drop].dropList[0]].drop_item){
				getItemList[index].gameObject.SetActive(true);
				getItemList[index].InitItem(item.Key, item.Value);
				index ++;
			}
			haveDie.SetActive(true);
		}
		monsterPetCard.InitPetCard(monsterInfo.name, monsterInfo.quality, monsterInfo.property, monsterInfo.petModel, 
		                           monsterInfo.grade, monsterInfo.levle);
		// Monster card starts with a full bar, 1 of 1.
		monsterPetCard.HpChange(1, 1);
		// An ownUnionName of "0" is shown as a fixed label text instead of a union name.
		if(baseWarData.ownUnionName == "0"){
			unionNameLabel.text = "未被占领";
		}else{
			unionNameLabel.text = baseWarData.ownUnionName;
		}
		unionCountLabel.text = "[fbff96]剩余公会总数 :[-] " + MainPlayer.mainPlayer.joinActivityUnionData.Count + "/50";
		
		// Starting values for playback: report 0, the per-member HP from it, and the defender at
		// the monster's full tactical value.
		currentReportData = BaseData.dict_UnionActivityReport[reportKeysBuffer[0]];
		maxHp = (int)((float)currentReportData.unionTactical / (float)currentReportData.unionCharList.Count);
		bossMaxHp = BaseData.dict_MonsterInfoConfig[currentReportData.monsterId].tactical;
		bossHp = BaseData.dict_MonsterInfoConfig[currentReportData.monsterId].tactical;
	}
	
	/// <summary>
	/// Starts a new ChangeMagicQueue coroutine every frame. Each one waits 0.1 seconds and then
	/// writes the render queues, so the effect follows any change in the panel's queue.
	/// </summary>
	void LateUpdate(){
		StartCoroutine("ChangeMagicQueue");
	}
	
	IEnumerator ChangeMagicQueue(){
		if(t001 != null){
			yield return new WaitForSeconds(0.1f);
			// Queues are set relative to the monster card's UIPanel starting queue: +5 for the
			// particle children and +2 for t03 and t04. Higher values render later, so t03 and t04
			// draw beneath the particles.
			t001.GetComponent<ParticleSystem>().renderer.materials[0].renderQueue = monsterPetCard.GetComponent<UIPanel>().startingRenderQueue + 5;
			t002.GetComponent<ParticleSystem>().renderer.materials[0].renderQueue = monsterPetCard.GetComponent<UIPanel>().startingRenderQueue + 5;
			t03.renderer.materials[0].renderQueue = monsterPetCard.GetComponent<UIPanel>().startingRenderQueue + 2;
			t04.renderer.materials[0].renderQueue = monsterPetCard.GetComponent<UIPanel>().startingRenderQueue + 2;
			t05.GetComponent<ParticleSystem>().renderer.materials[0].renderQueue = monsterPetCard.GetComponent<UIPanel>().startingRenderQueue + 5;
		}
	}
	
	/// <summary>
	/// Builds pre-battle mode from the live member and union lists rather than from reports. The
	/// join button is visible, playback and reward are hidden, and the rewards shown always come
	/// from the win drop.
	/// </summary>
	void InitOpenSucceed(){
		if(Globe.allSceneMagicObject.ContainsKey("T220054") && bossMagic == null){
			bossMagic = (GameObject)Instantiate(Globe.allSceneMagicObject["T220054"], monsterPetCard.transform.position, monsterPetCard.transform.rotation);
			bossMagic.transform.localEulerAngles = new Vector3(0, 0, 0);
			bossMagic.transform.parent = monsterPetCard.transform;
			bossMagic.transform.localPosition = new Vector3(-1.92f, 0.24f, 0);
			bossMagic.transform.localScale = new Vector3(390, 360, 360);
			t001 = bossMagic.transform.Find("t01/t001").gameObject;
			t002 = bossMagic.transform.Find("t01/t001").gameObject;
			t03 = bossMagic.transform.Find("t03").gameObject;
			t04 = bossMagic.transform.Find("t04").gameObject;
			t05 = bossMagic.transform.Find("t05").gameObject;
		}
		canGetOrMustGetLabel.text = "可能获得 :";
		joinButton.gameObject.SetActive(true);
		battlePlayBackButton.gameObject.SetActive(false);
		getRewardButton.gameObject.SetActive(false);
		haveDie.SetActive(false);
		unionPetCard.gameObject.SetActive(false);
		monsterPetCard.gameObject.SetActive(true);
		monsterPetCard.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		monsterPetCard.gameObject.transform.localPosition =  new Vector3(-17.52418f, 90.76147f, 0f);
		unionPetCard.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		unionPetCard.gameObject.transform.localPosition =  new Vector3(-17.52418f, 90.76147f, 0f);
		monsterPetCard.HpChange(1, 1);
		foreach(KeyValuePair<int, GameObject> kvp in charItemDict){
			Destroy(kvp.Value.gameObject);
		}
		
		// Only charItemDict is cleared here; the two HP dictionaries belong to playback and are
		// rebuilt there.
		charItemDict.Clear();
		
		// The join button's label and GameObject name are set together; the name, "noJoin" or
		// "haveJoin", is the state JoinOrChanelActivity branches on.
		if(MainPlayer.mainPlayer.joinActivityUnionCharId.Count == 0){
			noJoinLabel.gameObject.SetActive(true);
			joinButton.transform.Find("Label").GetComponent<UILabel>().text = "参 战";
			joinButton.name = "noJoin";
		}else{
			noJoinLabel.gameObject.SetActive(false);
			
			if(MainPlayer.mainPlayer.joinActivityUnionCharId.IndexOf(MainPlayer.mainPlayer.charID) == -1){
				joinButton.transform.Find("Label").GetComponent<UILabel>().text = "参 战";
				joinButton.name = "noJoin";
			}else{
				joinButton.transform.Find("Label").GetComponent<UILabel>().text = "取消参战";
				joinButton.name = "haveJoin";
			}
			
			for(int i = 0; i < MainPlayer.mainPlayer.joinActivityUnionCharId.Count; i++){
				GameObject obj = (GameObject)Instantiate(charItemInstance);
				obj.transform.parent = charItemPanelGrid.transform;
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				obj.transform.localPosition = ReturnPosition(i + 1, 0f, 59.3f, 262f, 59.3f);
				obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				// Heads here are keyed by character id, so the join callbacks can add or remove
				// the player's head by charID; each id must exist in myUnionMemberList.
				obj.GetComponent<InitHeadImageView>().InitHeadImage(MainPlayer.mainPlayer.myUnionMemberList[MainPlayer.mainPlayer.joinActivityUnionCharId[i]].charJob, 
				                                                    MainPlayer.mainPlayer.myUnionMemberList[MainPlayer.mainPlayer.joinActivityUnionCharId[i]].charSex,0, 
				                                                    MainPlayer.mainPlayer.myUnionMemberList[MainPlayer.mainPlayer.joinActivityUnionCharId[i]].charName, 0);
				obj.name = i.ToString();
				charItemDict.Add(MainPlayer.mainPlayer.joinActivityUnionCharId[i], obj);
			}
		}
		
		foreach(KeyValuePair<int, GameObject> kvp in unionItemDict){
			Destroy(kvp.Value.gameObject);
		}
		
		unionItemDict.Clear();
		for(int i = 0; i < MainPlayer.mainPlayer.joinActivityUnionData.Count; i++){
			if(MainPlayer.mainPlayer.joinActivityUnionData[i].union_Id == MainPlayer.mainPlayer.unionId){
				continue;
			}

			GameObject obj = (GameObject)Instantiate(unionItemInstance);
			obj.transform.parent = unionItemPanelGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = ReturnUnionPosition(i + 1, 0f, 190f, 160f, 190f);
			obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			obj.GetComponent<InitPetCardView>().InitUnionCard(
				MainPlayer.mainPlayer.joinActivityUnionData[i].union_Name,MainPlayer.mainPlayer.joinActivityUnionData[i].union_Icon,
				MainPlayer.mainPlayer.joinActivityUnionData[i].union_Lv);
			obj.name = i.ToString();
			// Keyed by list position here, unlike the union_Id keys used in result mode.
			unionItemDict.Add(i, obj);
		}
		
		// The base war comes from the player's own union data, and the strong-point config is
		// looked up by the base war's monsterId.
		UnionBaseWarConf baseWarData = BaseData.dict_UnionBaseWarConfig[MainPlayer.mainPlayer.myUnionData.unionBaseWarBaseId];
		PetCard monsterInfo = BaseData.dict_MonsterInfoConfig[baseWarData.monsterId];
		UnionActivityMonsterConf unionActivityMonsterData = BaseData.dict_UnionStrongPointMonsterConfig[baseWarData.monsterId];
		monsterNameLabel.text = monsterInfo.name;
		baseNameLabel.text = baseWarData.baseWarName;
		baseDescribeLabel.text = baseWarData.baseWarDescribe;
		getGoldLabel.text = BaseData.dict_UnionDropConfig[unionActivityMonsterData.win_drop].gold.ToString();
		getCouponLabel.text = BaseData.dict_UnionDropConfig[unionActivityMonsterData.win_drop].donate.ToString();
		
		for(int i = 0; i < getItemList.Count; i++){
			getItemList[i].gameObject.SetActive(false);
		}

		int index = 0;	
		foreach(KeyValuePair<int, int> item in BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[unionActivityMonsterData.win_drop].dropList[0]].drop_item){
			getItemList[index].gameObject.SetActive(true);
			getItemList[index].InitItem(item.Key, item.Value);
			index ++;
		}
		monsterPetCard.InitPetCard(monsterInfo.name, monsterInfo.quality, monsterInfo.property, monsterInfo.petModel, 
		                           monsterInfo.grade, monsterInfo.levle);
		if(baseWarData.ownUnionName == "0"){
			unionNameLabel.text = "未被占领";
		}else{
			unionNameLabel.text = baseWarData.ownUnionName;
		}
		unionCountLabel.text = "[fbff96]剩余公会总数 :[-] " + MainPlayer.mainPlayer.joinActivityUnionData.Count + "/50";
	}
	
	//公会总部-参战
	void JoinOrChanelActivity(GameObject sender){
		// Only the two button names are handled; any other name does nothing. Both branches show
		// the loading panel and send the request through gameCore. JoinExpeditionSucceed or
		// ChanelExpeditionSucceed hides the panel again.
		if(sender.name == "noJoin"){
			Globe.SetLoadingPanelAtive();
			Globe.gameCore.SendMessage("JoinExpeditionController");
		}else if(sender.name == "haveJoin"){
			Globe.SetLoadingPanelAtive();
			Globe.gameCore.SendMessage("ChanelExpeditionController");
		}
	}
	
	//公会总部-参战成功
	void JoinExpeditionSucceed(){
		// Switches the button to the joined state and adds the player's head under charID.
		// charItemDict.Count is read after Add, so with two heads already present the new one
		// takes slot 3. The charID must not already be a key, or Add throws.
		Globe.SetLoadingPanelInAtive();
		noJoinLabel.gameObject.SetActive(false);
		joinButton.transform.Find("Label").GetComponent<UILabel>().text = "取消参战";
		joinButton.name = "haveJoin";
		GameObject obj = (GameObject)Instantiate(charItemInstance);
		obj.transform.parent = charItemPanelGrid.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		obj.GetComponent<InitHeadImageView>().InitHeadImage(MainPlayer.mainPlayer.charJob, 
		                                                    MainPlayer.mainPlayer.charSex,0, 
		                                                    MainPlayer.mainPlayer.charName, 0);
		charItemDict.Add(MainPlayer.mainPlayer.charID, obj);
		obj.transform.localPosition = ReturnPosition(charItemDict.Count, 0f, 59.3f, 262f, 59.3f);
	}
	
	//公会总部-取消参战成功
	void ChanelExpeditionSucceed(){
		// Reverse of JoinExpeditionSucceed. The player's head must exist under charID, or the
		// indexer throws. The remaining heads are repacked into slots 1..n, and the no-join label
		// returns when none are left.
		Globe.SetLoadingPanelInAtive();
		joinButton.transform.Find("Label").GetComponent<UILabel>().text = "参 战";
		joinButton.name = "noJoin";
		Destroy(charItemDict[MainPlayer.mainPlayer.charID]);
		charItemDict.Remove(MainPlayer.mainPlayer.charID);
		if(charItemDict.Count == 0){
			noJoinLabel.gameObject.SetActive(true);
		}
		int index = 0;
		foreach(KeyValuePair<int, GameObject> kvp in charItemDict){
			kvp.Value.transform.localPosition = ReturnPosition(index + 1, 0f, 59.3f, 262f, 59.3f);
			index ++;
		}
	}
	
	/// <summary>
	/// The angle lies between π/2 and 3π/2, so its cosine is never positive and the head always
	/// leaves to the left, drifting up or down at random. It travels 1000 local units in 0.5
	/// seconds and is then destroyed; an angle of π gives (x - 1000, y).
	/// </summary>
	IEnumerator PlayFlyOutOfBattle(GameObject _obj){
		float direction = UnityEngine.Random.Range(1.5707964f, 4.712389f);
		float positionX = _obj.transform.localPosition.x + Mathf.Cos(direction) * 1000;
		float positionY = _obj.transform.localPosition.y + Mathf.Sin(direction) * 1000;
		iTween.MoveTo(_obj, iTween.Hash("position", new Vector3(positionX, positionY, 0f), "time", 0.5f,
		                                  "easeType", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds(0.5f);
		Destroy(_obj);
	}
	
	/// <summary>
	/// Maps a 1-based index into columns of six rows, with each further column shifted left by
	/// width. With the calls here (0, 59.3, 262, 59.3), index 1 gives (0, 0) and index 6 gives (0,
	/// -296.5). Index 8 reduces to i = 2, n = 1, giving (-262, -59.3).
	/// </summary>
	Vector3 ReturnPosition(int index, float start_x, float start_y, float width, float height){
		int i = index;
		int n = 0;
		while(i > 6){
			i = i - 6;
			n ++;
		}
		return new Vector3(start_x - width * n, start_y - height * i, 0f);
	}
	
	/// <summary>
	/// Same scheme with two rows per column and columns moving right. With (0, 190, 160, 190),
	/// index 1 gives (0, 0), 2 gives (0, -190), 3 gives (160, 0) and 5 gives (320, 0).
	/// </summary>
	Vector3 ReturnUnionPosition(int index, float start_x, float start_y, float width, float height){
		int i = index;
		int n = 0;
		while(i > 2){
			i = i - 2;
			n ++;
		}
		return new Vector3(start_x + width * n, start_y - height * i, 0f);
	}
}
