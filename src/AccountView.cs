/*
 * Shows the post-battle result panel. The AccountPanelOpen coroutine resets the time scale, hides
 * the fight panel and plays a win or lose effect and sound. It then fills the level, exp and gold
 * labels and reveals each deployed pet and each reward item in turn before showing the return and
 * replace buttons. PlayCharLevelUpMagic runs alongside it and, after two seconds, opens any
 * success or level-up panels. The button handlers destroy the spawned effect, hide the pet and
 * item views and the panel, and message a controller chosen from MainPlayer's battle type and win
 * flag. OnDisable hides both buttons again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using _BaseData;
using AssemblyCSharp;

public class AccountView : MonoBehaviour
{
	public UISprite successOrFail;

	public UILabel levelLabel;
	public UILabel expLabel;
	public UILabel goldLabel;
	
	public UIButton returnButton;

	public GameObject couponIcon;
	public UILabel couponCountLabel;

	/// <summary>
	/// petItemList and petItemAddExp are indexed together by one counter over the deployed pets, so
	/// both must hold at least as many entries as there are pets in the lineup.
	/// </summary>
	public List<InitPetItemView> petItemList = new List<InitPetItemView>();
	public List<InitEquipItemView> equipItemView = new List<InitEquipItemView>();
	public List<UILabel> petItemAddExp = new List<UILabel>();

    public UIButton replaceButton;
    public AudioSource _audio;
	
	/// <summary>
	/// Holds the win or lose effect spawned in AccountPanelOpen, which both close handlers destroy.
	/// </summary>
	private GameObject magicObj;
	
	
	// Use this for initialization	
	void Awake () 
	{
		// Reparents the panel under the UI camera at the origin with unit scale and no rotation,
		// so it draws in UI space wherever it was instantiated.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}
	
	void Start () 
	{
		UIEventListener.Get(returnButton.gameObject).onClick += CloseAccountPanel;

        UIEventListener.Get(replaceButton.gameObject).onClick += ReplaceButtonClick;
	}

    /// <summary>
    /// Tears down the views like CloseAccountPanel but can only lead back to the adventure screen,
    /// after an adventure win where the current node equals the selected scene. No pet bag or guide
    /// handling runs here, and AccountPanelOpen enables this button only for adventure battles.
    /// </summary>
    private void ReplaceButtonClick(GameObject sender)
    {
        Destroy(magicObj);
        for (int i = 0; i < petItemList.Count; i++)
        {
            petItemList[i].gameObject.SetActive(false);
        }
        foreach (InitEquipItemView equipItem in equipItemView)
        {
            equipItem.gameObject.SetActive(false);
        }
        if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure && MainPlayer.mainPlayer.isBattleWinOrFail == 1)
        {
            if (MainPlayer.mainPlayer.currentSceneNodeId == MainPlayer.mainPlayer.currentSelectSceneId)
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("AdventureOpenController");
            }
        }
        Globe.AccountPanel.SetActive(false);
    }
	/// <summary>
	/// Dispatches on the battle type. Arena always reopens the arena, and an adventure win on the
	/// selected node reopens the adventure. Other adventure outcomes open the pet bag when
	/// petBagNeedAutoOpen is set. Reward, section test and BlunderAttack reopen their screens only
	/// on a win. The guide checks run afterwards for every battle type.
	/// </summary>
	private void CloseAccountPanel(GameObject sender)
	{
		Destroy(magicObj);
		
		for (int i = 0; i < petItemList.Count; i++)
		{
			petItemList[i].gameObject.SetActive(false);
		}
		foreach (InitEquipItemView equipItem in equipItemView)
		{
			equipItem.gameObject.SetActive(false);
		}
		
		Globe.AccountPanel.SetActive(false);
		
		if (MainPlayer.mainPlayer.currentBattleType == battleType.Arena)
		{
			Globe.SetLoadingPanelAtive();
			// Marks the arena request as an open rather than a refresh before the controller
			// handles it.
			MainPlayer.mainPlayer.arenaOpenState = ArenaIsOpenOrRefresh.Open;
			Globe.gameCore.SendMessage("ArenaOpenController");
		}
		else if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
		{
			Globe.AdventureDesPanel.SetActive(false);
            // An isBattleWinOrFail value of 1 is treated as a win throughout this class; any other
            // value takes the loss path.
            if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
            {
                if (MainPlayer.mainPlayer.currentSceneNodeId == MainPlayer.mainPlayer.currentSelectSceneId)
                {
                    Globe.SetLoadingPanelAtive();
                    Globe.gameCore.SendMessage("AdventureOpenController");
                }
                else if (MainPlayer.mainPlayer.petBagNeedAutoOpen)
                {
                    Globe.PetBagPanel.SetActive(true);
                }
            }
            else
            {
                if (MainPlayer.mainPlayer.petBagNeedAutoOpen)
                {
                    Globe.PetBagPanel.SetActive(true);
                }
            }
		}
		else if (MainPlayer.mainPlayer.currentBattleType == battleType.Reward)
		{
			if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
			{
				Globe.SetLoadingPanelAtive();
				Globe.gameCore.SendMessage("RewardOpenController");
			}
		}
		else if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest)
		{
            if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
            {
                Globe.SetLoadingPanelAtive();
                Globe.gameCore.SendMessage("SectionTestOpenController");
            }
		}
        else if (MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack)
        {
            if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
            {
                Globe.gameCore.SendMessage("DiggingsOpenCompleteController", "f899139df5e1059396431415e770c6dd");
            }
        }

        // Any non-zero guide step lets the main panel advance its new-player guide.
        if (MainPlayer.mainPlayer.guideStepCount != 0)
        {
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
        // Steps 59, 75 and 94 point the guide at the right checkbox and add one to the step. At 59
        // the step becomes 60, so the later checks for 75 and 94 no longer match in the same call.
        if (MainPlayer.mainPlayer.guideStepCount == 59)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox"), Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox").parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount++;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 75)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox"), Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox").parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount++;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 94)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox"), Globe.MainPanel.transform.Find("MoneyPanel/RightFunction/RightCheckbox").parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount++;
        }
	}
	
	IEnumerator AccountPanelOpen()
	{
		// Resets timeScale to 1 because WaitForSeconds below counts scaled time and would not
		// advance while it is 0.
		Time.timeScale = 1;
		
		// The fight panel is hidden only when this panel is active, and only after a 0.1 second
		// delay.
		if (this.gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.1f);
			
            if (Globe.FightPanel != null)
            {
                Globe.FightPanel.SetActive(false);
            }
		}
        // At guide step 47 both buttons appear at once instead of at the end of the reveal, the
        // guide points at the return button, and the step moves to 48.
        if (MainPlayer.mainPlayer.guideStepCount == 47)
        {
            replaceButton.gameObject.SetActive(true);
            returnButton.gameObject.SetActive(true);
            Globe.guide_View.NewPlayerGuide(returnButton.transform, returnButton.transform.parent, 47);
            MainPlayer.mainPlayer.guideStepCount++;
        }
		// Started as its own coroutine, so it runs alongside the rest of this sequence rather than
		// blocking it.
		StartCoroutine(PlayCharLevelUpMagic());

        if (MainPlayer.mainPlayer.currentBattleType == battleType.Adventure)
        {
            replaceButton.isEnabled = true;
        }
        else
        {
            replaceButton.isEnabled = false;
        }

        // The coupon count is shown only for boxing match and arena results.
        if (MainPlayer.mainPlayer.currentBattleType == battleType.BoxingMatch || MainPlayer.mainPlayer.currentBattleType == battleType.Arena)
        {
            couponIcon.SetActive(true);
            couponCountLabel.text = MainPlayer.mainPlayer.accountInfo.couponAdd.ToString();
        }
        else
        {
            couponIcon.SetActive(false);
        }
        
        // Mute is stored as the string "true"; any other value, including the "false" default for
        // a missing key, plays at full volume.
        if (PlayerPrefs.GetString("IsMute", "false") == "true")
        {
            _audio.volume = 0;
        }
        else
        {
            _audio.volume = 1;
        }
        if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
		{
			if (Globe.allMagicObject.ContainsKey("T230104"))
			{
				magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230104"]);
				magicObj.transform.localEulerAngles = new Vector3(0, 0, 0);
				magicObj.transform.parent = gameObject.transform;
                // The effect sits 20 units right of and above the successOrFail sprite.
                magicObj.transform.localPosition = new Vector3(successOrFail.transform.localPosition.x + 20, successOrFail.transform.localPosition.y + 20, 0);
			}
            _audio.clip = Globe.AllBattleAudio[AudioState.succeed.ToString()];
            _audio.Play();
		}
		else
		{
			if (Globe.allMagicObject.ContainsKey("T230105"))
			{
				magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230105"]);
				magicObj.transform.localEulerAngles = new Vector3(0, 0, 0);
				magicObj.transform.parent = gameObject.transform;
				magicObj.transform.localPosition = new Vector3(successOrFail.transform.localPosition.x + 20, successOrFail.transform.localPosition.y + 20, 0);
			}
            _audio.clip = Globe.AllBattleAudio[AudioState.fail.ToString()];
            _audio.Play();
		}
		
		// The values are wrapped in NGUI colour markup, where [ffffff] sets white and [-] ends it.
		levelLabel.text = "[ffffff]LV." + MainPlayer.mainPlayer.charLevle + "[-]";
		expLabel.text = "[ffffff]+" + MainPlayer.mainPlayer.accountInfo.charAddExp + "[-]";
		goldLabel.text = "[ffffff]+" + MainPlayer.mainPlayer.accountInfo.goldAdd + "[-]";
		
		yield return new WaitForSeconds(0.5f);

        // Section tests read their own lineup dictionary; every other battle type uses
        // petInEmBattle.
        Dictionary<int, int> petInEmBattleTemp;
        if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest)
        {
            petInEmBattleTemp = MainPlayer.mainPlayer.sectiontestPetInEmBattle;
        }
        else
        {
            petInEmBattleTemp = MainPlayer.mainPlayer.petInEmBattle;
        }
		
		int itemCount = 0;
		foreach(KeyValuePair<int, int> item in petInEmBattleTemp)
		{
			// Only the key is used, as the id to look up the pet card; the dictionary value is
			// ignored.
			PetCard itemData = MainPlayer.mainPlayer.allPetCard[item.Key];
			
			petItemList[itemCount].gameObject.SetActive(true);
			petItemList[itemCount].InitPetItem(itemData.id,
			                                   itemData.name,
			                                   itemData.petIcon,
			                                   itemData.quality,
			                                   itemData.grade,
			                                   true, true,
			                                   itemData.levle,
			                                   itemData.exp);
		
			// A pet whose level rose during the battle gets a level-up effect, except in boxing
			// matches. The coroutine then waits one frame for each effect it spawns.
			if (MainPlayer.mainPlayer.currentBattleType != battleType.BoxingMatch && itemData.beforeLevel < itemData.levle)
			{
				if (Globe.allMagicObject.ContainsKey("T230102"))
				{
					// This local shadows the field, so the close handlers' Destroy(magicObj) does
					// not remove these effects.
					GameObject magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230102"]);
					magicObj.transform.parent = petItemList[itemCount].transform;
					magicObj.transform.localPosition = new Vector3(0, -60, 0);
					magicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
					magicObj.AddComponent<setTime>();
					magicObj.GetComponent<setTime>().life = 3.0f;
					
					yield return new WaitForEndOfFrame ();
				}
			}
			
			// A pet's addExp is shown only for a win outside a boxing match; every other case
			// shows EXP +0.
			if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
			{
				if (MainPlayer.mainPlayer.currentBattleType == battleType.BoxingMatch)
				{
					petItemAddExp[itemCount].text = "EXP +" + 0;
				}
				else
				{
					petItemAddExp[itemCount].text = "EXP +" + itemData.addExp;
				}
			}
			else
			{
				petItemAddExp[itemCount].text = "EXP +" + 0;
			}
            itemCount++;

			// Pets appear 0.2 seconds apart. For example, three pets take about 0.6 seconds before
			// the extra 0.5 second pause.
			yield return new WaitForSeconds(0.2f);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		int equipItemNum = 0;
		// Each key is an item id and each value its count. equipItemView needs one entry per
		// reward item.
		foreach (KeyValuePair<int, int> item in MainPlayer.mainPlayer.accountInfo.itemAndCount)
		{
			equipItemView[equipItemNum].InitItem(item.Key, item.Value);
			
			equipItemView[equipItemNum].gameObject.SetActive(true);
			
			equipItemNum ++;
		}

        // The buttons appear only after every pet and item has been revealed.
        replaceButton.gameObject.SetActive(true);
        returnButton.gameObject.SetActive(true);
		
	}
	
	IEnumerator PlayPetLevelUpMagic()
	{
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Waits two seconds of scaled time, then layers any boxing match or BlunderAttack win panel
	/// and the level-up panel over the result.
	/// </summary>
	IEnumerator PlayCharLevelUpMagic()
	{
		yield return new WaitForSeconds(2);
		
		if (MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack)
		{
			if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
			{
				if (Globe.allMagicObject.ContainsKey("T230107"))
				{
					GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230107"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation);
                    obj.transform.localEulerAngles = new Vector3(0, 0, 0);
					obj.transform.parent = Globe.UICamera.transform;
					obj.AddComponent<setTime>();
				}
				// Created from Resources on first use and cached in Globe, so later wins reuse the
				// same object.
				if (Globe.PlundSuccess == null)
				{
					Globe.PlundSuccess = (GameObject)Instantiate(Resources.Load("Prefab/PlundSuccess"));
				}
				Globe.PlundSuccess.SetActive(true);
				Globe.PlundSuccess.GetComponent<PlundSuccess>().InitPlunSuccessView();
			}
		}
		
		if (MainPlayer.mainPlayer.currentBattleType == battleType.BoxingMatch)
		{
			if (MainPlayer.mainPlayer.isBattleWinOrFail == 1)
			{
				if (Globe.allMagicObject.ContainsKey("T230107"))
				{
					GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230107"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation);
                    obj.transform.localEulerAngles = new Vector3(0, 0, 0);
					obj.transform.parent = Globe.UICamera.transform;
					obj.AddComponent<setTime>();
				}
				if (Globe.BoxingMatchSuccess == null)
				{
					Globe.BoxingMatchSuccess = (GameObject)Instantiate(Resources.Load("Prefab/BoxingMatchSuccess"));
				}
				Globe.BoxingMatchSuccess.SetActive(true);
				Globe.BoxingMatchSuccess.GetComponent<BoxingMatchSucceedView>().InitSuccessView();
			}
		}
		
		if (MainPlayer.mainPlayer.isLevelUp)
		{	
			if (Globe.allMagicObject.ContainsKey("T230103"))
			{
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T230103"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation);
                obj.transform.localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.parent = Globe.UICamera.transform;
				obj.AddComponent<setTime>();
			}
			
			// The level-up panel is instantiated only the first time; both branches then activate
			// and initialise it.
			if (Globe.CharLevelUpPanel == null)
			{
				Globe.CharLevelUpPanel = (GameObject)Instantiate(Resources.Load("Prefab/CharLevelUp"));
                Globe.CharLevelUpPanel.SetActive(true);
                Globe.CharLevelUpPanel.GetComponent<CharLevelUpView>().InitCharLevelUp();
			}
			else
            {
                Globe.CharLevelUpPanel.SetActive(true);
                Globe.CharLevelUpPanel.GetComponent<CharLevelUpView>().InitCharLevelUp();
            }
			// Clearing the flag keeps the level-up panel from showing again for the same level-up.
			MainPlayer.mainPlayer.isLevelUp = false;
		}
	}

    /// <summary>
    /// Hiding the buttons here means the next opening shows them only at guide step 47 or when the
    /// reveal finishes. The background audio is then asked by message name to return to its normal
    /// track.
    /// </summary>
    void OnDisable()
    {
        replaceButton.gameObject.SetActive(false);
        returnButton.gameObject.SetActive(false);
        if (Globe.BackGroundAudio != null)
        {
            Globe.BackGroundAudio.gameObject.SendMessage("AccountCloseChangeAudioToNormal");
        }
    }
}
