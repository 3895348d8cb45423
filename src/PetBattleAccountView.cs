/*
 * Shows the result panel for one pet battle. On Awake the panel is parented under the UI camera,
 * and on Start it wires the close and replace buttons. PetBattleAccountOpen fills two head images
 * from the battle entry selected by MainPlayer.mainPlayer.petBattleShowId, which PetBattleView
 * sets when a battle button is clicked.
 */
using UnityEngine;

public class PetBattleAccountView : MonoBehaviour {
	
	public UIButton closeButton;
	public UIButton replaceButton;
	
	public InitHeadImageView headImage1;
	public InitHeadImageView headImage2;
	void Awake()
	{
		// Reparenting under the UI camera and then resetting the local transform places the panel
		// at the camera's origin at unit scale, whatever the prefab held.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1,1,1);
		gameObject.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	void Start()
	{
		UIEventListener.Get(closeButton.gameObject).onClick += Close;
		UIEventListener.Get(replaceButton.gameObject).onClick += Replace;
	}
	
	void Replace(GameObject go)
	{
		Globe.gameCore.SendMessage("RequestAccountResultCompleteController","f899139df5e1059396431415e770c6dd");
	}
	
	void Close(GameObject go)
	{
		gameObject.SetActive(false);
	}
	
	void PetBattleAccountOpen(){
		// Restores normal game speed and hides the fight panel before showing the results.
		Time.timeScale = 1;
		Globe.FightPanel.SetActive(false);
		int firstCharId,secondCharId;
		// The side with the lower rank number goes into headImage1. For example, rank1 = 2 and
		// rank2 = 1 puts char2 first. Equal ranks keep char1 first.
		if(MainPlayer.mainPlayer.petBatteData[MainPlayer.mainPlayer.petBattleShowId].rank1 > MainPlayer.mainPlayer.petBatteData[MainPlayer.mainPlayer.petBattleShowId].rank2){
			firstCharId = MainPlayer.mainPlayer.petBatteData[MainPlayer.mainPlayer.petBattleShowId].char2;
			secondCharId = MainPlayer.mainPlayer.petBatteData[MainPlayer.mainPlayer.petBattleShowId].char1;
		}else{
			firstCharId = MainPlayer.mainPlayer.petBatteData[MainPlayer.mainPlayer.petBattleShowId].char1;
			secondCharId = MainPlayer.mainPlayer.petBatteData[MainPlayer.mainPlayer.petBattleShowId].char2;
		}
		// Character ids from the battle entry are keys into excitationData, which supplies the
		// job, sex, level, name and vip for each head image.
		_BaseData.ExcitationConf ec1 = MainPlayer.mainPlayer.excitationData[firstCharId];
		
		headImage1.InitHeadImage(ec1.char_job,ec1.char_sex,ec1.char_level,ec1.char_name,ec1.char_vip);
		
		_BaseData.ExcitationConf ec2 = MainPlayer.mainPlayer.excitationData[secondCharId];
		headImage2.InitHeadImage(ec2.char_job,ec2.char_sex,ec2.char_level,ec2.char_name,ec2.char_vip);
	}
}
