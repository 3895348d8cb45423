/*
 * Builds the pet battle bracket panel. PetBattlePanelOpen lays out name labels and rank markers
 * for every battle entry in MainPlayer.mainPlayer.petBatteData, names the battle buttons with
 * entry uids, and fills reward slots from firstCanGet. Clicking a battle button stores the parsed
 * uid as petBattleShowId, which PetBattleAccountView later reads, and then asks the game core to
 * show that battle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetBattleView : MonoBehaviour {
	
	public UIButton closeButton;
	public List<UILabel> nameLabel;
	public List<UIButton> battleButton;
	public List<InitEquipItemView> itemList;
	public UISprite firstHeadImage;
	public UILabel firstNameLabel;
	public Transform first;
	public Transform second;
	public Transform third;
	
	void Awake()
	{
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1,1,1);
		gameObject.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	void Start()
	{
		for(int i = 0; i < battleButton.Count; i++){
			UIEventListener.Get(battleButton[i].gameObject).onClick += BattleButtonClick;
		}
		UIEventListener.Get(closeButton.gameObject).onClick += ClosePetBattle;
	}
	
	void ClosePetBattle(GameObject go)
	{
		gameObject.SetActive(false);
	}
	
	void BattleButtonClick(GameObject go)
	{
		Globe.SetLoadingPanelAtive();
		MainPlayer.mainPlayer.currentBattleType = _BaseData.battleType.PetBattle;
		// The button's name must parse as an integer. PetBattlePanelOpen sets it to a battle uid,
		// and int.Parse throws on any non-numeric name.
		MainPlayer.mainPlayer.petBattleShowId = int.Parse(go.name);
		Globe.gameCore.SendMessage("ShowPetBattleController");
	}
	
	void PetBattlePanelOpen(){
		// Keys are copied into a list so entries can be reached by position. Slots follow the
		// dictionary's enumeration order.
		List<int> key = new List<int>(MainPlayer.mainPlayer.petBatteData.Keys);
		
		// The entry at position 14 decides the champion shown in firstHeadImage: side 1 if its
		// rank1 is 1, otherwise side 2.
		if(MainPlayer.mainPlayer.petBatteData[key[14]].rank1 == 1){
			firstNameLabel.text = MainPlayer.mainPlayer.petBatteData[key[14]].name1;
			firstHeadImage.spriteName = Globe.ReturnHeadImage(MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.petBatteData[key[14]].char1].char_job,MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.petBatteData[key[14]].char1].char_sex);
		}else{
			firstNameLabel.text = MainPlayer.mainPlayer.petBatteData[key[14]].name2;
			firstHeadImage.spriteName = Globe.ReturnHeadImage(MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.petBatteData[key[14]].char2].char_job,MainPlayer.mainPlayer.excitationData[MainPlayer.mainPlayer.petBatteData[key[14]].char2].char_sex);
		}
		for(int i = 0; i < nameLabel.Count; i++){
			// Labels pair up per battle. An even i shows side 1 and an odd i shows side 2 of entry
			// key[i/2]. For example, i = 5 reads key[2].name2 and rank2.
			if(i % 2 == 0){
				nameLabel[i].text = MainPlayer.mainPlayer.petBatteData[key[i/2]].name1;
				if(MainPlayer.mainPlayer.petBatteData[key[i/2]].rank1 == 1){
					// The first, second and third markers are single objects, so each reparenting
					// moves them. The last label with that rank keeps the marker, 20 units to its
					// left.
					first.parent = nameLabel[i].transform;
					first.localPosition = new Vector3(-20,0,0);
				}else if(MainPlayer.mainPlayer.petBatteData[key[i/2]].rank1 == 2){
					second.parent = nameLabel[i].transform;
					second.localPosition = new Vector3(-20,0,0);
				}else if(MainPlayer.mainPlayer.petBatteData[key[i/2]].rank1 == 3){
					third.parent = nameLabel[i].transform;
					third.localPosition = new Vector3(-20,0,0);
				}
			}else{
				nameLabel[i].text = MainPlayer.mainPlayer.petBatteData[key[i/2]].name2;
				if(MainPlayer.mainPlayer.petBatteData[key[i/2]].rank2 == 1){
					first.parent = nameLabel[i].transform;
					first.localPosition = new Vector3(-20,0,0);
				}else if(MainPlayer.mainPlayer.petBatteData[key[i/2]].rank2 == 2){
					second.parent = nameLabel[i].transform;
					second.localPosition = new Vector3(-20,0,0);
				}else if(MainPlayer.mainPlayer.petBatteData[key[i/2]].rank2 == 3){
					third.parent = nameLabel[i].transform;
					third.localPosition = new Vector3(-20,0,0);
				}
			}
			// Buttons index entries directly by i, not i/2, for the first 15 positions only.
			if(i < 15){
				battleButton[i].name = MainPlayer.mainPlayer.petBatteData[key[i]].uid.ToString();
			}
		}
		int j = 0;
		// Each reward pair in firstCanGet activates the next item slot in order, so itemList needs
		// at least as many slots as there are rewards.
		foreach(KeyValuePair<int,int> kvp in MainPlayer.mainPlayer.firstCanGet){
			itemList[j].gameObject.SetActive(true);
			itemList[j].InitItem(kvp.Key,kvp.Value);
			j++;
		}
	}
}
