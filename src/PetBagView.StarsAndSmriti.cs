/*
 * Draws the strengthen-grade stars for four equipment slots and runs the smriti panel of the pet
 * bag. The player picks two pets from MainPlayer.petBagCurrentSelectPet with SelectFirstPet and
 * SelectSecondPet, in either order. Each pick keeps its card in smritiFirstPetData or
 * smritiSecondPetData, and whenever both slots are shown the second slot previews GetGrade,
 * GetLevel and the higher quality. SelectSecondPet also saves the second pet's level, grade and
 * quality into MainPlayer, and SmritiOkButtonClick hands the request to the game core.
 * SmritiSucceed then compares that saved copy with the second pet's current card in allPetCard to
 * fill the result panel.
 */
using UnityEngine;

public partial class PetBagView : MonoBehaviour {
	
	/// <summary>
	/// Turns on star icons for one slot from a strengthen grade of 1 to 100. The grade is first cut
	/// into ten tiers. Within each group of three tiers the star count runs 1, 2, 3, and the group
	/// picks the tint: white for tiers 1–3, (0.612, 1, 0.643) for 4–6 and (0.474, 1, 0.964) for
	/// 7–9. Tier 10 gives one star of (0.914, 0.36, 1). Example: 47 is tier 5, so two stars in the
	/// second tint. Stars past the count are not touched here, and each star array needs at least
	/// three entries.
	/// </summary>
	private void ShowStrongStar(int equipPos,int strongGrade) {
		// Grades of 0 or less, or above 100, keep their value, match no case below and light
		// nothing; 1–10 becomes 1, 11–20 becomes 2 and so on.
		if(strongGrade <= 10 && strongGrade > 0){
			strongGrade = 1;
		}else if(strongGrade <= 20 && strongGrade > 10){
			strongGrade = 2;
		}else if(strongGrade <= 30 && strongGrade > 20){
			strongGrade = 3;
		}else if(strongGrade <= 40 && strongGrade > 30){
			strongGrade = 4;
		}else if(strongGrade <= 50 && strongGrade > 40){
			strongGrade = 5;
		}else if(strongGrade <= 60 && strongGrade > 50){
			strongGrade = 6;
		}else if(strongGrade <= 70 && strongGrade > 60){
			strongGrade = 7;
		}else if(strongGrade <= 80 && strongGrade > 70){
			strongGrade = 8;
		}else if(strongGrade <= 90 && strongGrade > 80){
			strongGrade = 9;
		}else if(strongGrade <= 100 && strongGrade > 90){
			strongGrade = 10;
		}
		// equipPos 0 to 3 selects strongGradeStar1 to strongGradeStar4; any other value shows
		// nothing.
		if (equipPos == 0) {
			switch(strongGrade)
			{
			case 1:
				for(int j = 0; j < 1; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(1,1,1,1);
				}
				break;
			case 2:
				for(int j = 0; j < 2; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(1,1,1,1);
				}
				break;
			case 3:
				for(int j = 0; j < 3; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(1,1,1,1);
				}
				break;
			// From tier 4 the count starts again at one star, and only the tint tells the higher
			// tier apart.
			case 4:
				for(int j = 0; j < 1; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 5:
				for(int j = 0; j < 2; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 6:
				for(int j = 0; j < 3; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 7:
				for(int j = 0; j < 1; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 8:
				for(int j = 0; j < 2; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 9:
				for(int j = 0; j < 3; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 10:
				for(int j = 0; j < 1; j++){
					strongGradeStar1[j].gameObject.SetActive(true);
					strongGradeStar1[j].color = new Color(0.914f,0.36f,1,1);
				}
				break;
			default:
				break;
			}
		}else if (equipPos == 1) {
			switch(strongGrade)
			{
			case 1:
				for(int j = 0; j < 1; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(1,1,1,1);
				}
				break;
			case 2:
				for(int j = 0; j < 2; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(1,1,1,1);
				}
				break;
			case 3:
				for(int j = 0; j < 3; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(1,1,1,1);
				}
				break;
			case 4:
				for(int j = 0; j < 1; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 5:
				for(int j = 0; j < 2; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 6:
				for(int j = 0; j < 3; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 7:
				for(int j = 0; j < 1; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 8:
				for(int j = 0; j < 2; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 9:
				for(int j = 0; j < 3; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 10:
				for(int j = 0; j < 1; j++){
					strongGradeStar2[j].gameObject.SetActive(true);
					strongGradeStar2[j].color = new Color(0.914f,0.36f,1,1);
				}
				break;
			default:
				break;
			}
		}else if (equipPos == 2) {
			switch(strongGrade)
			{
			case 1:
				for(int j = 0; j < 1; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(1,1,1,1);
				}
				break;
			case 2:
				for(int j = 0; j < 2; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(1,1,1,1);
				}
				break;
			case 3:
				for(int j = 0; j < 3; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(1,1,1,1);
				}
				break;
			case 4:
				for(int j = 0; j < 1; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 5:
				for(int j = 0; j < 2; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 6:
				for(int j = 0; j < 3; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 7:
				for(int j = 0; j < 1; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 8:
				for(int j = 0; j < 2; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 9:
				for(int j = 0; j < 3; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 10:
				for(int j = 0; j < 1; j++){
					strongGradeStar3[j].gameObject.SetActive(true);
					strongGradeStar3[j].color = new Color(0.914f,0.36f,1,1);
				}
				break;
			default:
				break;
			}
		}else if (equipPos == 3) {
			switch(strongGrade)
			{
			case 1:
				for(int j = 0; j < 1; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(1,1,1,1);
				}
				break;
			case 2:
				for(int j = 0; j < 2; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(1,1,1,1);
				}
				break;
			case 3:
				for(int j = 0; j < 3; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(1,1,1,1);
				}
				break;
			case 4:
				for(int j = 0; j < 1; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 5:
				for(int j = 0; j < 2; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 6:
				for(int j = 0; j < 3; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.612f,1,0.643f,1);
				}
				break;
			case 7:
				for(int j = 0; j < 1; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 8:
				for(int j = 0; j < 2; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 9:
				for(int j = 0; j < 3; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.474f,1,0.964f,1);
				}
				break;
			case 10:
				for(int j = 0; j < 1; j++){
					strongGradeStar4[j].gameObject.SetActive(true);
					strongGradeStar4[j].color = new Color(0.914f,0.36f,1,1);
				}
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows the smriti panel and hides the left and attribute panels; SmritiClose hides only the
	/// smriti panel.
	/// </summary>
	void SmritiButtonClick(GameObject go)
	{
		smritiPanel.SetActive(true);
		leftPanel.SetActive(false);
		attributePanel.SetActive(false);
	}
	/// <summary>
	/// Puts the pet currently selected in the bag into the second smriti slot; if its key is not in
	/// allPetCard nothing changes. The slot shows a preview of the result. With a first pet present
	/// it uses GetGrade, GetLevel and the higher of the two qualities; otherwise it uses the pet's
	/// own values. The pet's current level, grade, quality and key go into MainPlayer, where
	/// SmritiSucceed reads them as the before values.
	/// </summary>
	void SelectSecondPet(GameObject go)
	{
		if(MainPlayer.mainPlayer.allPetCard.ContainsKey(MainPlayer.mainPlayer.petBagCurrentSelectPet))
		{
			_BaseData.PetCard petCard = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet];
			smritiSecondPetData = petCard;
			if(!secondPet.gameObject.activeSelf)
			{
				secondPet.gameObject.SetActive(true);
			}
			int grade = 0;
			int level = 0;
			// Whether the first slot object is active is the only test for a first pet being
			// chosen, so smritiFirstPetData is read only in that case.
			if(firstPet.gameObject.activeSelf)
			{
				grade = GetGrade(smritiFirstPetData.type,smritiSecondPetData.type,smritiFirstPetData.grade,smritiSecondPetData.grade);
				level = GetLevel(smritiFirstPetData.levle,smritiFirstPetData.exp,smritiSecondPetData.levle);
			}else{
				grade = smritiSecondPetData.grade;
				level = smritiSecondPetData.levle;
			}
			
			// Quality example: a second pet of quality 2 with a first pet of quality 4 previews 4;
			// without a first pet it stays 2.
			secondPet.InitPetItem(smritiSecondPetData.id, smritiSecondPetData.name, smritiSecondPetData.petIcon, (firstPet.gameObject.activeSelf && smritiSecondPetData.quality < smritiFirstPetData.quality) ? smritiFirstPetData.quality : smritiSecondPetData.quality, grade, false, false, level, 0);
			secondPetName.text = petCard.name;
			MainPlayer.mainPlayer.smritiBeforeLv = petCard.levle;
			MainPlayer.mainPlayer.smritiBeforeGrade = petCard.grade;
			MainPlayer.mainPlayer.smritiBeforeQuality = petCard.quality;
			MainPlayer.mainPlayer.smritiSecondPet = MainPlayer.mainPlayer.petBagCurrentSelectPet;
		}
	}
	/// <summary>
	/// Puts the selected pet into the first slot with its own values and records its key in
	/// MainPlayer.smritiFirstPet. If a second pet is already shown, its preview is rebuilt against
	/// the new first pet, so picking the two in either order gives the same preview. The saved
	/// before values are not touched here.
	/// </summary>
	void SelectFirstPet(GameObject go)
	{
		if(MainPlayer.mainPlayer.allPetCard.ContainsKey(MainPlayer.mainPlayer.petBagCurrentSelectPet))
		{
			_BaseData.PetCard petCard = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.petBagCurrentSelectPet];
			smritiFirstPetData = petCard;
			if(!firstPet.gameObject.activeSelf)
			{
				firstPet.gameObject.SetActive(true);
			}
			if(secondPet.gameObject.activeSelf)
			{
				int grade = GetGrade(smritiFirstPetData.type,smritiSecondPetData.type,smritiFirstPetData.grade,smritiSecondPetData.grade);
				int level = GetLevel(smritiFirstPetData.levle,smritiFirstPetData.exp,smritiSecondPetData.levle);
				secondPet.InitPetItem(smritiSecondPetData.id, smritiSecondPetData.name, smritiSecondPetData.petIcon, smritiSecondPetData.quality < smritiFirstPetData.quality ? smritiFirstPetData.quality : smritiSecondPetData.quality, grade, false, false, level, 0);					
			}
			
			firstPet.InitPetItem(petCard.id, petCard.name, petCard.petIcon, petCard.quality, petCard.grade, false, false, petCard.levle, 0);
			firstPetName.text = petCard.name;
			MainPlayer.mainPlayer.smritiFirstPet = MainPlayer.mainPlayer.petBagCurrentSelectPet;
		}
	}
	/// <summary>
	/// Previews the grade the second pet ends with, and a second grade at least as high wins
	/// outright. Otherwise the first pet's grade minus the base grade in dict_PetConfig for its
	/// type is multiplied by 3 to the power of (first type's base grade − second type's base
	/// grade), with secondGrade as the floor. Example: first grade 5, base grades 2 and 1, second
	/// grade 4 gives (5 − 2) × 3^1 = 9. When the second type's base grade is higher, the power is a
	/// fraction that the int cast turns into 0, so secondGrade is returned. A type missing from
	/// dict_PetConfig throws KeyNotFoundException.
	/// </summary>
	private int GetGrade(int firstType,int seconedType,int firstGrade,int secondGrade)
	{
		if(secondGrade >= firstGrade)
			return secondGrade;
		int result = 0;
		result = (firstGrade - _BaseData.BaseData.dict_PetConfig[firstType].grade) * (int)Mathf.Pow(3,(_BaseData.BaseData.dict_PetConfig[firstType].grade - _BaseData.BaseData.dict_PetConfig[seconedType].grade));
		return result < secondGrade ? secondGrade : result;
	}
	/// <summary>
	/// Previews the level the second pet ends with. The first pet's total experience is
	/// dict_petUpLevelExp summed for levels 1 to firstLevel − 1, plus firstExp. Then 80 percent of
	/// it, truncated, is spent level by level from level 1, and each level fully paid sets the
	/// result to that level + 1. Example with 100 per level, firstLevel 3, firstExp 50: 250 becomes
	/// 200, which pays levels 1 and 2 and gives 3. If level 1 cannot be paid the result stays 0, a
	/// result below secondLvel returns secondLvel, and a level missing from the table throws.
	/// </summary>
	private int GetLevel(int firstLevel,int firstExp,int secondLvel)
	{
		if(secondLvel >= firstLevel)
			return secondLvel;
		int allExp = 0;
		int result = 0;
		
		for(int i = 1; i < firstLevel; i++)
		{
			allExp += _BaseData.BaseData.dict_petUpLevelExp[i];
		}
		
		allExp += firstExp;
		
		allExp = (int)(allExp * 0.8f);
		
		for(int i = 1; allExp >= _BaseData.BaseData.dict_petUpLevelExp[i]; i++)
		{
			allExp -= _BaseData.BaseData.dict_petUpLevelExp[i];
			result = i + 1;
		}
		return result < secondLvel ? secondLvel : result;
	}
	/// <summary>
	/// Shows the loading panel and calls SmritiController by name on the game core through
	/// SendMessage; SmritiSucceed hides the loading panel again.
	/// </summary>
	void SmritiOkButtonClick(GameObject go)
	{
		Globe.SetLoadingPanelAtive();
		Globe.gameCore.SendMessage("SmritiController");
	}
	void SmritiClose(GameObject go)
	{
		smritiPanel.SetActive(false);
	}
	/// <summary>
	/// Fills the result panel after a smriti and clears both selection slots and names. The first
	/// result item shows the second pet with the values saved in SelectSecondPet, and the second
	/// shows the same pet's current card from allPetCard. It throws if MainPlayer.smritiSecondPet
	/// is not a key of allPetCard.
	/// </summary>
	void SmritiSucceed()
	{
		Globe.SetLoadingPanelInAtive();
		firstPet.gameObject.SetActive(false);
		secondPet.gameObject.SetActive(false);
		firstPetName.text = string.Empty;
		secondPetName.text = string.Empty;
		_BaseData.PetCard petCard = MainPlayer.mainPlayer.allPetCard[MainPlayer.mainPlayer.smritiSecondPet];
		smritiFirstPet.InitPetItem(petCard.id, petCard.name, petCard.petIcon, MainPlayer.mainPlayer.smritiBeforeQuality, MainPlayer.mainPlayer.smritiBeforeGrade, false, false, MainPlayer.mainPlayer.smritiBeforeLv, 0);
		smritiSecondPet.InitPetItem(petCard.id, petCard.name, petCard.petIcon, petCard.quality, petCard.grade, false, false, petCard.levle, 0);
		beforeLv.text = MainPlayer.mainPlayer.smritiBeforeLv.ToString();
		// Each arrow sprite sits at its before label's x plus the label's width plus 15, and the
		// after label 60 past the sprite. Example: a before label at x 100 with width 30 puts the
		// sprite at 145 and the after label at 205.
		lvSprite.transform.localPosition = new Vector3(beforeLv.transform.localPosition.x + beforeLv.width + 15, lvSprite.transform.localPosition.y, 0);
		afterLv.text = petCard.levle.ToString();
		afterLv.transform.localPosition = new Vector3(lvSprite.transform.localPosition.x + 60, afterLv.transform.localPosition.y, 0);
		beforeGrade.text = MainPlayer.mainPlayer.smritiBeforeGrade.ToString();
		gradeSprite.transform.localPosition = new Vector3(beforeGrade.transform.localPosition.x + beforeGrade.width + 15, gradeSprite.transform.localPosition.y, 0);
		afterGrade.text = petCard.grade.ToString();
		afterGrade.transform.localPosition = new Vector3(gradeSprite.transform.localPosition.x + 60, afterGrade.transform.localPosition.y, 0);
		beforeQuality.text = MainPlayer.mainPlayer.smritiBeforeQuality.ToString();
		qualitySprite.transform.localPosition = new Vector3(beforeQuality.transform.localPosition.x + beforeQuality.width + 15, qualitySprite.transform.localPosition.y, 0);
		afterQuality.text = petCard.quality.ToString();
		afterQuality.transform.localPosition = new Vector3(qualitySprite.transform.localPosition.x + 60, afterQuality.transform.localPosition.y, 0);
		smritiSucceedPanel.SetActive(true);
	}
	/// <summary>
	/// Closes only the result panel; the smriti panel stays open. smritiFirstPetData and
	/// smritiSecondPetData keep their old cards, but the slot objects are inactive, so the next
	/// selection does not read them.
	/// </summary>
	void SmritiSucceedClose(GameObject sender)
	{
		firstPet.gameObject.SetActive(false);
		secondPet.gameObject.SetActive(false);
		firstPetName.text = string.Empty;
		secondPetName.text = string.Empty;
		smritiSucceedPanel.SetActive(false);
	}
}
