/*
 * Builds the boss picker for the guild campaign: one pet card per entry of
 * dict_UnionExpeditionMonsterConfig, laid out in a row with the focused boss enlarged, plus a
 * panel showing the focused boss's name and its gold, coupon and item rewards. OpenSucceed creates
 * the cards on its first call; later calls only refresh the lock marks and re-lay the cards around
 * MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId. Clicking a card stores its id in
 * expeditionNeedSaveMonsterId, re-lays the row around it and swaps the reward preview. The
 * challenge button then messages Globe.gameCore. Cards are named and keyed by monster id, which
 * every lookup relies on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpeditionSelectBossView : MonoBehaviour {

	/*
	 * 
	 * 	征伐活动挑战boss选择界面
	 * 
	 */
	private Dictionary<int, GameObject> petCardItem = new Dictionary<int, GameObject>();		//记录创造出来的petcard
	public Transform petCardItemPanel;				//petcard所属父级
	public UILabel monsterNameLabel;				//怪物名字label
	public UILabel activityDescribeLabel;			//描述label
	/// <summary>
	/// Reward slots are filled in order from a drop list, and any slots beyond the list's length
	/// stay hidden.
	/// </summary>
	public List<InitEquipItemView> getItemList = new List<InitEquipItemView>();	//道具物件
	public UILabel getGoldLabel;					//获得点卷数量
	public UILabel getCouponLabel;					//获得元宝数量
	public UIButton challengeButton;				//挑战按钮
	
	/// <summary>
	/// The slider's value is set from the current boss id and is never read back.
	/// </summary>
	public UISlider slider;							//滑动条
	//==========================================================================================================
	void Awake(){
		
		// Reparenting keeps the world pose, so the local transform is reset to put the screen at
		// the camera origin at unit size.
		this.gameObject.transform.parent = Globe.UICamera.transform;
		this.gameObject.transform.localPosition = Vector3.zero;
		this.gameObject.transform.localScale = new Vector3(1, 1, 1);
		this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}
	
	//==========================================================================================================
	void Start () {
		UIEventListener.Get(challengeButton.gameObject).onClick += ChallengeButtonClick;		
	}
	
	//==========================================================================================================
	//挑战按钮
	void ChallengeButtonClick(GameObject sender){
		
		// The message carries only this string. The chosen boss is not passed here; it was stored
		// on the player object by SelectMonster.
		Globe.gameCore.SendMessage("SaveExpeditionMonsterController","expedition");
	}
	
	//==========================================================================================================
	void OpenSucceed(){
		
		// No cards yet means this is the first open; afterwards the same card objects are reused.
		if(petCardItem.Count == 0){
			// previousCardX carries the previous card's x position so each card is placed relative to it;
			// a value of 0 means no card has been placed yet.
			float previousCardX = 0;
			foreach(KeyValuePair<int, _BaseData.UnionActivityMonsterConf> monsterEntry in _BaseData.BaseData.dict_UnionExpeditionMonsterConfig){
				GameObject _item = (GameObject)Instantiate(Resources.Load("Prefab/PetCard"));
				// A card whose required guild level exceeds the guild's level gets its noUseSprite
				// shown; otherwise it keeps the prefab's default.
				if(MainPlayer.mainPlayer.myUnionData.union_Lv < monsterEntry.Value.needUnionLv){
					_item.transform.Find("noUseSprite").gameObject.SetActive(true);
				}

				_item.transform.parent = petCardItemPanel;
				_item.transform.localEulerAngles = new Vector3(0,0,0);
				_item.name = monsterEntry.Key.ToString();
				
				// The effect is added only when Globe.allMagicObject holds that key. It is
				// parented to the card and given a fixed offset and a large scale in the card's
				// local space.
				if(Globe.allMagicObject.ContainsKey("T220054")){
					GameObject _traceObj = (GameObject)Instantiate(Globe.allMagicObject["T220054"],_item.transform.position,_item.transform.rotation);
					_traceObj.transform.localEulerAngles = new Vector3(0,0,0);
					_traceObj.transform.parent = _item.transform;
					_traceObj.transform.localPosition = new Vector3(-1.92f,0.24f,0);
					_traceObj.transform.localScale = new Vector3(390,360,360);
				}
				
				petCardItem.Add(monsterEntry.Key,_item);
				
				// This layout repeats SortPetCardItem: cards go left to right in dictionary order,
				// with the current id at scale 1.5 and its neighbours at 1.3. Each card sits a
				// fixed gap after the previous card's x; SortPetCardItem has a traced example.
				if(monsterEntry.Key == MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId - 1){
					if(previousCardX == 0){
						_item.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
						_item.transform.localPosition = new Vector3(previousCardX + 130f + 10f, 0, 0);
						previousCardX = _item.transform.localPosition.x;
					}else{
						_item.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
						_item.transform.localPosition = new Vector3(previousCardX + 130f + 110f, 0f, 0f);
						previousCardX = _item.transform.localPosition.x;
					}
				}else if(monsterEntry.Key == (MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId)){
					if(previousCardX == 0){
						_item.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						_item.transform.localPosition = new Vector3(previousCardX + 150f + 10f, 0, 0);
						previousCardX = _item.transform.localPosition.x;
					}else{
						_item.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						_item.transform.localPosition = new Vector3(previousCardX + 150f + 140f, 0, 0);
						previousCardX = _item.transform.localPosition.x;
					}
				}else if(monsterEntry.Key == (MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId + 1)){
					if(previousCardX == 0){
						_item.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);			
						_item.transform.localPosition = new Vector3(previousCardX + 130f + 10, 0, 0);
						previousCardX = _item.transform.localPosition.x;
					}else{
						_item.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);			
						_item.transform.localPosition = new Vector3(previousCardX + 130f + 160, 0, 0);
						previousCardX = _item.transform.localPosition.x;	
					}
				}else if(monsterEntry.Key == (MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId + 2)){
					_item.transform.localScale = new Vector3(1f, 1f, 1f);			
					_item.transform.localPosition = new Vector3(previousCardX + 240f, 0, 0);
					previousCardX = _item.transform.localPosition.x;
				}else{
					if(previousCardX == 0){
						_item.transform.localScale = new Vector3(1,1,1);	
						_item.transform.localPosition = new Vector3(previousCardX + 110, 0, 0);
						previousCardX = _item.transform.localPosition.x;
					}else{
						_item.transform.localScale = new Vector3(1,1,1);	
						_item.transform.localPosition = new Vector3(previousCardX + 110 +110, 0, 0);
						previousCardX = _item.transform.localPosition.x;
					}
				}
				
				// Card text comes from dict_MonsterInfoConfig under the same key, so every
				// campaign monster id must also exist in that table.
				_BaseData.PetCard card = _BaseData.BaseData.dict_MonsterInfoConfig[monsterEntry.Key];
				_item.GetComponent<InitPetCardView>().InitPetCard(card.name,card.quality,card.property,card.petModel,card.grade,card.levle);
				UIEventListener.Get(_item).onClick += SelectMonster;
			}
			// The slider value is (current id − 2010101) divided by the number of campaign
			// monsters; for example, an id of 2010106 with 10 entries gives 0.5.
			slider.value = (float)(MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId - 2010101) / (float)_BaseData.BaseData.dict_UnionExpeditionMonsterConfig.Count;
			
			_BaseData.PetCard monsterCard = _BaseData.BaseData.dict_MonsterInfoConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId];
			_BaseData.UnionActivityMonsterConf expeditionMonster = _BaseData.BaseData.dict_UnionExpeditionMonsterConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId];
			monsterNameLabel.text = monsterCard.name;
			activityDescribeLabel.text = monsterCard.describe;
			// The gold and coupon preview come from the union drop entry named by the monster's
			// win_drop.
			getGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].gold.ToString();
			getCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].donate.ToString();
				
				
			for(int i = 0; i < getItemList.Count; i ++)
			{ getItemList[i].gameObject.SetActive(false); }
			int slot = 0;
			// Only the first drop list of that entry supplies the previewed items, which fill the
			// slots in dictionary order.
			foreach(KeyValuePair<int,int> dropEntry in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].dropList[0]].drop_item)
			{
				getItemList[slot].gameObject.SetActive(true);
				getItemList[slot].InitItem(dropEntry.Key,dropEntry.Value);
				slot ++;
			}
				
		}else{
			// The refresh sets the lock mark both ways, because the guild level may have changed
			// since the cards were built.
			foreach(KeyValuePair<int,_BaseData.UnionActivityMonsterConf> monsterEntry in _BaseData.BaseData.dict_UnionExpeditionMonsterConfig){
				if(MainPlayer.mainPlayer.myUnionData.union_Lv < monsterEntry.Value.needUnionLv){
					petCardItem[monsterEntry.Key].transform.Find("noUseSprite").gameObject.SetActive(true);
				}else{
					petCardItem[monsterEntry.Key].transform.Find("noUseSprite").gameObject.SetActive(false);
				}
			}
			
			// Re-lays the existing cards around the current boss instead of rebuilding them.
			SortPetCardItem(MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId);
			
			// Uses the same slider formula as the first-open branch.
			slider.value = (float)(MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId - 2010101) / (float)_BaseData.BaseData.dict_UnionExpeditionMonsterConfig.Count;
			
			_BaseData.PetCard monsterCard = _BaseData.BaseData.dict_MonsterInfoConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId];
			_BaseData.UnionActivityMonsterConf expeditionMonster = _BaseData.BaseData.dict_UnionExpeditionMonsterConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId];
			monsterNameLabel.text = monsterCard.name;
			activityDescribeLabel.text = monsterCard.describe;
			getGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].gold.ToString();
			getCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].donate.ToString();
				
				
			for(int i = 0; i < getItemList.Count; i ++)
			{ getItemList[i].gameObject.SetActive(false); }
				
			
			int slot = 0;
			foreach(KeyValuePair<int,int> dropEntry in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].dropList[0]].drop_item)
			{
				getItemList[slot].gameObject.SetActive(true);
				getItemList[slot].InitItem(dropEntry.Key,dropEntry.Value);
				slot ++;
			}
		}
	}
	
	//==========================================================================================================
	void SelectMonster(GameObject sender){
		// The id is kept on the player object for the challenge request. The view then re-lays the
		// cards around this monster and swaps the name, description and reward preview to it.
		MainPlayer.mainPlayer.expeditionNeedSaveMonsterId = int.Parse(sender.name);
		SortPetCardItem(int.Parse(sender.name));
		
		_BaseData.PetCard monsterCard = _BaseData.BaseData.dict_MonsterInfoConfig[int.Parse(sender.name)];
		_BaseData.UnionActivityMonsterConf expeditionMonster = _BaseData.BaseData.dict_UnionExpeditionMonsterConfig[int.Parse(sender.name)];
		monsterNameLabel.text = monsterCard.name;
		activityDescribeLabel.text = monsterCard.describe;
		getGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].gold.ToString();
		getCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].donate.ToString();
			
			
		for(int i = 0; i < getItemList.Count; i ++)
		{ getItemList[i].gameObject.SetActive(false); }
		int slot = 0;
		foreach(KeyValuePair<int,int> dropEntry in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[expeditionMonster.win_drop].dropList[0]].drop_item)
		{
			getItemList[slot].gameObject.SetActive(true);
			getItemList[slot].InitItem(dropEntry.Key,dropEntry.Value);
			slot ++;
		}
	}
	
	//==========================================================================================================
	void SortPetCardItem(int _monsterId){
		//排序
		float previousCardX = 0;
		foreach(KeyValuePair<int, GameObject> cardEntry in petCardItem){
			if(cardEntry.Key == _monsterId - 1){
				if(previousCardX == 0){
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 130f + 10f, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}else{
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 130f + 110f, 0f, 0f);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}
			}else if(cardEntry.Key == _monsterId){
				// When the selected card is placed first it gets the smaller offset and sits at
				// 160. A monsterId+2 card has no first-card case, so if it comes first it sits at
				// 240.
				if(previousCardX == 0){
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 150f + 10f, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}else{
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 150f + 140f, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}
			}else if(cardEntry.Key == _monsterId + 1){
				if(previousCardX == 0){
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);			
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 130f + 10, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}else{
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);			
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 130f + 160, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;	
				}
			}else if(cardEntry.Key == (_monsterId + 2)){
				cardEntry.Value.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);			
				cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 240f, 0, 0);
				previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
			}else{
				if(previousCardX == 0){
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1,1,1);	
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 110, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}else{
					cardEntry.Value.gameObject.transform.localScale = new Vector3(1,1,1);	
					cardEntry.Value.gameObject.transform.localPosition = new Vector3(previousCardX + 110 +110, 0, 0);
					previousCardX = cardEntry.Value.gameObject.transform.localPosition.x;
				}
			}
		}
	}
}
