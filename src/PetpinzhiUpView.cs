/*
 * Shows a before-and-after comparison of a pet after an upgrade, reading the earlier card snapshot
 * and the currently selected card from MainPlayer. InitPetpinjieUpView fills both pet icons and
 * both tactical values, lays out the arrow and the new value in a row, and may show the last skill
 * in the selected card's list. Closing the panel clears the snapshot, so the snapshot must be set
 * again before the next init call can draw anything.
 */
using UnityEngine;

public class PetpinzhiUpView : MonoBehaviour
{
	public InitPetItemView PetIconOne;

	public InitPetItemView PetIconTwo;

	public UILabel pet_fightforce_ori_label;

	public UILabel pet_fightforce_now_label;

	public Transform sprite;

	public UISprite pet_newskillicon_sprite;

	public UISprite pet_newskillquality_sprite;

	public UILabel pet_newskillname_label;

	public UILabel pet_newskilldes_label;

	public GameObject skillDataObj;

	public UIButton closebutton;



	private void Awake()
	{
	}


	public void InitPetpinjieUpView()
	{
		// With no snapshot, the method returns without touching any widget, so the panel keeps
		// whatever it showed last.
		if (MainPlayer.mainPlayer.petBagcurrentpetOri != null) {
			_BaseData.PetCard card1 = MainPlayer.mainPlayer.petBagcurrentpetOri;
			// The card after the upgrade is looked up again in allPetCard by the selected index,
			// so that index must be valid.
			_BaseData.PetCard card2 = MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet];
			PetIconOne.InitPetItem (card1.id, card1.name, card1.petIcon, card1.quality, card1.grade, true, false, card1.levle, card1.exp);
			PetIconTwo.InitPetItem (card2.id, card2.name, card2.petIcon, card2.quality, card2.grade, true, false, card2.levle, card2.exp);
			pet_fightforce_ori_label.text = MainPlayer.mainPlayer.petBagcurrentpetOri.tactical.ToString ();
			pet_fightforce_now_label.text = MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].tactical.ToString ();
			// The arrow is placed 15 units right of the old value's right edge, using its width
			// read after its text was set: with the label at x=100 and width 40, the arrow goes to
			// x=155 and the next line puts the new value at x=215.
			sprite.transform.localPosition = new Vector3 (pet_fightforce_ori_label.transform.localPosition.x + pet_fightforce_ori_label.width + 15, sprite.transform.localPosition.y, 0);
			pet_fightforce_now_label.transform.localPosition = new Vector3 (sprite.transform.localPosition.x + 60, pet_fightforce_now_label.transform.localPosition.y, 0);
			if (MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].quality > MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count) {
				if (MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].quality - MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count == 0) {
					skillDataObj.SetActive (true);
					pet_newskillquality_sprite.spriteName = ReturnSkillQuality (MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]);
					pet_newskillicon_sprite.spriteName = _BaseConfig.GameData.DictSkillTemplate [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]].Icon1.ToString ();
					pet_newskillname_label.text = "新技能 : " + _BaseConfig.GameData.DictSkillTemplate [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]].SkillName;
					pet_newskilldes_label.text = _BaseConfig.GameData.DictSkillTemplate [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]].SkillDescription;
				} else {
					skillDataObj.SetActive (false);
				}
			} else {
				// When quality does not exceed the skill count, the last entry of skillList is
				// shown as the new skill, so the list must not be empty and its id must be a key
				// of DictSkillTemplate.
				skillDataObj.SetActive (true);
				pet_newskillquality_sprite.spriteName = ReturnSkillQuality (MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]);
				pet_newskillicon_sprite.spriteName = _BaseConfig.GameData.DictSkillTemplate [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]].Icon1.ToString ();
				pet_newskillname_label.text = "新技能 : " + _BaseConfig.GameData.DictSkillTemplate [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]].SkillName;
				pet_newskilldes_label.text = _BaseConfig.GameData.DictSkillTemplate [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList [MainPlayer.mainPlayer.allPetCard [MainPlayer.mainPlayer.petBagCurrentSelectPet].skillList.Count - 1]].SkillDescription;
			}
		} else {
		}
	}


	/// <summary>
	/// Picks a sprite name from the sixth decimal digit of the skill id: digits 1 to 3 give "2", 4
	/// and 5 give "3", 6 and 7 give "4", and anything else gives "2". For id 123456 the digit is
	/// "6", which gives "4". An id with fewer than six digits makes Substring throw.
	/// </summary>
	private string ReturnSkillQuality (int skillId)
	{
		switch (skillId.ToString ().Substring (5, 1)) {

		case "1":
			return "2";
		case "2":
			return "2";
		case "3":
			return "2";
		case "4":
			return "3";
		case "5":
			return "3";
		case "6":
			return "4";
		case "7":
			return "4";

		default:
			return "2";

		}
	}

	/// <summary>
	/// Registered as the close button's click handler in Start. It clears the snapshot before
	/// hiding the panel.
	/// </summary>
	public void closebuttonclick (GameObject _obj)
	{
		MainPlayer.mainPlayer.petBagcurrentpetOri = null;
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{	UIEventListener.Get(closebutton.gameObject).onClick += closebuttonclick;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
