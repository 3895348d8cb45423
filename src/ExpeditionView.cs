/*
 * Shows the union expedition panel: the chosen boss card, the members who have joined, and a
 * button that switches between join and cancel. charItemDict maps each joined character id to its
 * spawned head item. The button's GameObject name, set by ShowJoinButton, tells the click handler
 * which request to send. The success handlers keep the dictionary, the grid and the button in
 * step.
 */
using System.Collections.Generic;
using _BaseData;
using UnityEngine;

public class ExpeditionView : MonoBehaviour {
	public UILabel monsterNameLabel;
	public InitPetCardView monsterPetCard;
	public GameObject charItemInstance;
	public UIGrid charItemPanelGrid;
	public UILabel noJoinLabel;
	public UIButton joinButton;

	/// <summary>
	/// Holds one entry per joined character id. Dictionary.Add throws on a duplicate, so a
	/// character can be listed only once.
	/// </summary>
	private Dictionary<int, GameObject> charItemDict = new Dictionary<int, GameObject>();

	void Awake(){
		// Parents the panel under the UI camera and resets its local transform, so it sits centred
		// at unit scale.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
	}

	void Start () {
		UIEventListener.Get(joinButton.gameObject).onClick += JoinOrChanelActivity;
	}

	//异域远征-公会选定的boss与已参战成员
	void InitOpenSucceed(){
		PetCard monsterInfo = BaseData.dict_MonsterInfoConfig[MainPlayer.mainPlayer.myUnionData.unionExpeditionMonsterId];
		monsterNameLabel.text = monsterInfo.name;
		monsterPetCard.InitPetCard(monsterInfo.name, monsterInfo.quality, monsterInfo.property, monsterInfo.petModel, 
		                           monsterInfo.grade, monsterInfo.levle);
		// Old items are destroyed and the dictionary is cleared before the list is rebuilt from
		// joinActivityUnionCharId.
		foreach(KeyValuePair<int, GameObject> kvp in charItemDict){
			Destroy(kvp.Value);
		}
		charItemDict.Clear();
		foreach(int charId in MainPlayer.mainPlayer.joinActivityUnionCharId){
			CharBaseData member = MainPlayer.mainPlayer.myUnionMemberList[charId];
			AddCharItem(charId, member.charJob, member.charSex, member.charLevel, member.charName);
		}
		// The button state follows whether the player's own id is among the joined members.
		ShowJoinButton(charItemDict.ContainsKey(MainPlayer.mainPlayer.charID));
	}

	//异域远征-参战
	void JoinOrChanelActivity(GameObject sender){
		// The branch is chosen by the button name. The loading panel stays up until a success
		// handler hides it.
		if(sender.name == "noJoin"){
			Globe.SetLoadingPanelAtive();
			Globe.gameCore.SendMessage("JoinExpeditionController");
		}else if(sender.name == "haveJoin"){
			Globe.SetLoadingPanelAtive();
			Globe.gameCore.SendMessage("ChanelExpeditionController");
		}
	}

	//异域远征-参战成功
	void JoinExpeditionSucceed(){
		Globe.SetLoadingPanelInAtive();
		AddCharItem(MainPlayer.mainPlayer.charID, MainPlayer.mainPlayer.charJob, MainPlayer.mainPlayer.charSex, 
		            MainPlayer.mainPlayer.charLevle, MainPlayer.mainPlayer.charName);
		ShowJoinButton(true);
	}

	//异域远征-取消参战成功
	void ChanelExpeditionSucceed(){
		Globe.SetLoadingPanelInAtive();
		// The player's own item must be present, because the dictionary indexer throws otherwise.
		Destroy(charItemDict[MainPlayer.mainPlayer.charID]);
		charItemDict.Remove(MainPlayer.mainPlayer.charID);
		charItemPanelGrid.repositionNow = true;
		ShowJoinButton(false);
	}

	void AddCharItem(int _charId, int _job, int _sex, int _lv, string _name){
		GameObject obj = (GameObject)Instantiate(charItemInstance);
		obj.transform.parent = charItemPanelGrid.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		obj.name = _charId.ToString();
		obj.SetActive(true);
		obj.GetComponent<InitHeadImageView>().InitHeadImage(_job, _sex, _lv, _name, 0);
		charItemDict.Add(_charId, obj);
		charItemPanelGrid.repositionNow = true;
	}

	void ShowJoinButton(bool _haveJoin){
		// The no-members label shows only when the dictionary is empty.
		noJoinLabel.gameObject.SetActive(charItemDict.Count == 0);
		joinButton.transform.Find("Label").GetComponent<UILabel>().text = _haveJoin ? "取消参战" : "参 战";
		joinButton.name = _haveJoin ? "haveJoin" : "noJoin";
	}
}
