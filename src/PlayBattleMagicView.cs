/*
 * Plays a battle log that was computed elsewhere as animation on an NGUI panel. BattleMagicStart
 * builds a flat twelve-slot card list from the two 2x3 team grids and calls Play_Magic. Play_Magic
 * downloads the sound and effect bundles only when the global caches are empty, then runs
 * InitAllPetCard to spawn the cards. After that, Start_Coroutine fires once a second and starts
 * Play_Fight for the step at attackCount. Play_Fight runs the conjure, doom and damage coroutines
 * side by side, and all three read the shared skill_data and magic_data fields. In adventure
 * battles a finished node hands over to GoOnButtonClick, which swaps in the next right-hand group;
 * PlayOver drops the remaining rewards, clears the cards and opens the results.
 */
using UnityEngine;
using System.Collections;
using CSBaseConstData;
using System.Collections.Generic;

/// <summary>
/// Expects the inspector to fill the labels, buttons, audio sources, background texture, drop
/// prefab and _dummystemp. Globe.UICamera, Globe.MainPanel and Globe.gameCore must exist before
/// Awake and Start run.
/// </summary>
public class PlayBattleMagicView : MonoBehaviour {
	/// <summary>
	/// Team grids indexed [row, column], with two rows of three cards and null in empty slots. The
	/// left grid is the player's team. The right grid is the current enemy group, which
	/// GoOnButtonClick replaces for each wave in adventure battles.
	/// </summary>
	_BaseData.PetCard[,] petCardLeft = new _BaseData.PetCard[2,3];
	_BaseData.PetCard[,] petCardRight = new _BaseData.PetCard[2,3];

	/// <summary>
	/// Flat list of twelve slots in the order left row 1, left row 0, right row 0, right row 1.
	/// BattleInfo attack_Pos, defender_Pos and effect_pos are indices into this list. Null slots
	/// are kept so those indices line up, and GoOnButtonClick overwrites only slots 6 to 11.
	/// </summary>
	List<_BaseData.PetCard> allPetCard = new List<_BaseData.PetCard>();
		
	/// <summary>
	/// Battle steps keyed by step number, taken from MainPlayer in Play_Magic. Playback reads keys
	/// 0, 1, 2 and so on through attackCount, so the keys must run without gaps from zero.
	/// </summary>
	Dictionary<int, BattleInfo> allBattleInfo = new Dictionary<int, BattleInfo>();
		
	public UILabel leftName;
	public UILabel rightName;
	public GameObject nameObj;

	/// <summary>
	/// Slot anchors looked up by child name. dummy1 to dummy12 serve standPos 0 to 11; groupleft,
	/// groupright, magicleft1-5 and magicright1-5 serve area effects. The dictionary is built once
	/// from _dummystemp, and a name that isn't there throws KeyNotFoundException at the lookup.
	/// </summary>
	public Dictionary<string, Transform> dummys = new Dictionary<string, Transform>();
	public List<Transform> _dummystemp = new List<Transform>();

	/// <summary>
	/// Key of the battle step now playing. Play_Fight advances it after its own step,
	/// GoOnButtonClick moves it past the step that closed a wave, and BattleMagicStart resets it to
	/// zero for a new battle.
	/// </summary>
	int attackCount = 0;

	/// <summary>
	/// Templates of the step now playing, set by Play_Fight. The three effect coroutines read them
	/// again after each yield, so they always see the values of the most recently started step.
	/// </summary>
	_BaseConfig.MagicData magic_data;
	_BaseConfig.MwSkillTemplate skill_data;

	/// <summary>
	/// Most recent instance of each effect layer. Only magicFly is read again, by Update, which
	/// steers the projectile.
	/// </summary>
	GameObject magicConjure;
	GameObject magicDoom;
	GameObject magicFly;
	Transform flyTarget;
	GameObject magicDamage;

	/// <summary>
	/// Set when a linear doom effect launches, which lets Update move magicFly toward its target.
	/// </summary>
	bool isFly = false;

	/// <summary>
	/// Hangs the view under the UI camera with an identity local transform, so card and effect
	/// positions are in that camera's space. It also builds the random sound pools: attack_1 to
	/// attack_5 for skills and damage_1 to damage_3 for hits.
	/// </summary>
	void Awake(){
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		for(int i = 1; i < 6; i++){
			skillSoundName.Add("attack_" + i.ToString());
		}
		for(int i = 1; i < 4; i++){
			damageSoundName.Add("damage_" + i.ToString());
		}
	}

	/// <summary>
	/// Wave number in an adventure battle. It is set to 1 at the start and moved to 2 by
	/// GoOnButtonClick; the third wave is chosen while it is still 2.
	/// </summary>
	private int battleCount;

	public UILabel battleCountLabel;

	/// <summary>
	/// Decoration effects spawned for the current background. LoadBackGround destroys them before
	/// loading the next background, so waves don't stack them.
	/// </summary>
	List<GameObject> sceneMagicObj = new List<GameObject>();

	/// <summary>
	/// battleAudio carries caster sounds and damageAudio carries hit or heal sounds.
	/// BattleMagicStart sets both to volume 0 or 1 from the mute setting.
	/// </summary>
	public AudioSource battleAudio;
	public AudioSource damageAudio;

	/// <summary>
	/// Shows the round count of the current step, written by Play_Fight at the start of every step.
	/// </summary>
	public UILabel goldLabel;

	public UILabel boxLabel;

	/// <summary>
	/// Holds the current background and is also zoomed and shaken by StartConjureMagic for skills
	/// with the big name effect.
	/// </summary>
	public UITexture backGroundTexture;

	public UIButton addSpeedButton;

	public UIButton passFightButton;

	/// <summary>
	/// Button handlers are attached once per instance, after Awake, when the inspector references
	/// are already set.
	/// </summary>
	void Start () {
		UIEventListener.Get(addSpeedButton.gameObject).onClick += AddSpeedButtonClick;
		UIEventListener.Get(passFightButton.gameObject).onClick += PassFightButtonClick;
	}

	/// <summary>
	/// Skips the rest of the playback. Players with vip_level 0 below level 30 only get a tip sent
	/// to OpereteTips as a list of the message text plus a second entry "0". Otherwise it opens the
	/// same follow-up as PlayOver: the guide screen during guide step 1, or the results. It then
	/// destroys this view immediately, which also ends its coroutines and repeating invoke, and
	/// clears Globe.FightPanel.
	/// </summary>
	void PassFightButtonClick(GameObject go){
		if(MainPlayer.mainPlayer.vip_level == 0 && MainPlayer.mainPlayer.charLevle < 30){
			List<string> tempTip = new List<string>();
			tempTip.Add("战斗跳过功能，30级开放，或充值成为VIP5享受此特权");
			tempTip.Add("0");
			Globe.MainPanel.SendMessage("OpereteTips", tempTip);
			return;
		}

		if(MainPlayer.mainPlayer.guideStepCount == 1){
			Globe.MainPanel.SendMessage("ShowFightComplete");
		}else{
			Globe.gameCore.SendMessage("AccountOpenController");
		}
		
		DestroyImmediate(this.gameObject);
		Globe.FightPanel = null;
	}
	
	/// <summary>
	/// Cycles the saved speed 1 → 2 → 3 → 1 and applies it as Time.timeScale, which also scales
	/// every WaitForSeconds, InvokeRepeating interval and tween in this class. There are two gates:
	/// nothing changes for vip_level 0 below level 30, and the step 2 → 3 needs VIP 5 or level 40.
	/// Example: a VIP 5 player at speed 2 passes the second gate and goes to 3; a later click from
	/// 3 wraps to 1.
	/// </summary>
	void AddSpeedButtonClick(GameObject go){
		if(MainPlayer.mainPlayer.vip_level == 0 && MainPlayer.mainPlayer.charLevle < 30){
			List<string> tempTip = new List<string>();
			tempTip.Add("2倍战斗加速，30级开放，或充值成为VIP享受此特权");
			tempTip.Add("0");
			Globe.MainPanel.SendMessage("OpereteTips", tempTip);
			return;
		}

		if(PlayerPrefs.GetInt("speed", 1) == 2 && MainPlayer.mainPlayer.vip_level < 5 && MainPlayer.mainPlayer.charLevle < 40){
			List<string> tempTip = new List<string>();
			tempTip.Add("3倍战斗加速，40级开放，或充值成为VIP5享受此特权");
			tempTip.Add("0");
			Globe.MainPanel.SendMessage("OpereteTips", tempTip);
			return;
		}
		
		if(PlayerPrefs.GetInt("speed", 1) < 3){
			PlayerPrefs.SetInt("speed", PlayerPrefs.GetInt("speed", 1) + 1);
		}else{
			PlayerPrefs.SetInt("speed", 1);
		}
		
		// The pref is read back after writing, so the stored speed and the applied timeScale
		// always hold the same value.
		Time.timeScale = (float)PlayerPrefs.GetInt("speed", 1);
		
		// The button shows sprite AddSpeed_1, _2 or _3 in every state, so its look matches the
		// current speed.
		addSpeedButton.normalSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		addSpeedButton.disabledSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		addSpeedButton.hoverSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		addSpeedButton.pressedSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();		
	}
	
	#region 点击继续按钮开始第二三场
	/// <summary>
	/// Starts the next wave of an adventure battle after Play_Fight reached a step with nodeIsOver.
	/// Going from wave 1 to 2 uses scene_model2 and increments battleCount; with battleCount
	/// already at 2 it loads scene_model3 and shows 3/3 without incrementing. Only slots 6 to 11
	/// are replaced, so the left cards and their surviving GameObjects carry over. It ends by
	/// skipping the step that closed the wave and restarting the timer that Play_Fight cancelled.
	/// </summary>
	IEnumerator GoOnButtonClick(){
		if(battleCount == 1){
			if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
				// The scene id passes through Globe.StringEncryption so it matches the key form
				// used by the texture cache and the bundle file name; non-adventure battles use
				// one fixed id.
				backGroundName = Globe.StringEncryption(_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_model2.ToString());
			}else{
				backGroundName = Globe.StringEncryption("172001");
			}
			
			LoadBackGround();
			
			battleCount ++;
			
			battleCountLabel.text = "[ffffff]" + battleCount + "/3[-]";
			
			// The grid reference is swapped, then copied into the flat list, row 0 to slots 6-8
			// and row 1 to slots 9-11, the same layout BattleMagicStart used.
			petCardRight = MainPlayer.mainPlayer.heBattlePetCard_Group2;
			
			for(int i = 0; i < 3; i++){
				allPetCard[i + 6] = petCardRight[0, i];
			}
			
			for(int i = 0; i < 3; i++){
				allPetCard[i + 9] = petCardRight[1, i];
			}
			
			_BaseData.PetCard[,] enemyGroup = MainPlayer.mainPlayer.heBattlePetCard_Group2;
			int row = enemyGroup.GetLength(0);	//获取数组的行数
			int column = enemyGroup.GetLength(1);    //获取数组的列数
			
			// Each new enemy gets a 0.3 s flash at anchor dummy(standPos + 1) plus PlayBornMagic,
			// whose 0.3 s wait makes the card appear as the flash ends. For example, standPos 6
			// uses dummy7. The 0.1 s yield staggers the cards, so a full group of six takes about
			// 0.6 s.
			for(int i = 0; i < row; i++){
				for(int j = 0; j < column; j++){
					_BaseData.PetCard petCard = enemyGroup[i,j];
					if(petCard != null){
						GameObject magicObj = (GameObject)Instantiate(Globe.allMagicObject["T210002"], dummys["dummy" + (petCard.standPos + 1).ToString()].position, dummys["dummy" + (petCard.standPos + 1).ToString()].rotation); 
						magicObj.transform.parent = gameObject.transform;
						magicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
						magicObj.AddComponent<setTime>();
						magicObj.GetComponent<setTime>().life = 0.3f;

						StartCoroutine(PlayBornMagic(dummys["dummy" + (petCard.standPos + 1).ToString()], petCard));
						
						yield return new WaitForSeconds(0.1f);
					}
				}
			}
		}else if(battleCount == 2){
			// Third wave: same steps with scene_model3 and group 3, while battleCount stays at 2.
			if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
				backGroundName = Globe.StringEncryption(_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_model3.ToString());
			}else{
				backGroundName = Globe.StringEncryption("172001");
			}
			
			LoadBackGround();
			
			battleCountLabel.text = "[ffffff]" + "3/3" + "[-]";
			
			petCardRight = MainPlayer.mainPlayer.heBattlePetCard_Group3;

			for(int i = 0; i < 3; i++){
				allPetCard[i + 6] = petCardRight[0, i];
			}

			for(int i = 0; i < 3; i++){
				allPetCard[i + 9] = petCardRight[1, i];
			}
			
			_BaseData.PetCard[,] enemyGroup = MainPlayer.mainPlayer.heBattlePetCard_Group3;
			int row = enemyGroup.GetLength(0);	//获取数组的行数
			int column = enemyGroup.GetLength(1);    //获取数组的列数
			
			for(int i = 0; i < row; i++){
				for(int j = 0; j < column; j++){
					_BaseData.PetCard petCard = enemyGroup[i,j];
					if(petCard != null){
						GameObject magicObj = (GameObject)Instantiate(Globe.allMagicObject["T210002"], dummys["dummy" + (petCard.standPos + 1).ToString()].position, dummys["dummy" + (petCard.standPos + 1).ToString()].rotation); 
						magicObj.transform.parent = gameObject.transform;
						magicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
						magicObj.AddComponent<setTime>();
						magicObj.GetComponent<setTime>().life = 0.3f;

						StartCoroutine(PlayBornMagic(dummys["dummy" + (petCard.standPos + 1).ToString()], petCard));
						
						yield return new WaitForSeconds(0.1f);
					}
				}
			}
		}
		
		// Moves past the step that ended the wave, because Play_Fight returned without advancing
		// attackCount on that path.
		attackCount ++;
		
		// The first step of the new wave plays 1 s later, then one step per second.
		InvokeRepeating ("Start_Coroutine", 1f, 1f);
	}
	#endregion
	
	/// <summary>
	/// Sets up a new battle; it is not called from inside this class. It resets the drop counters,
	/// forces speed 1 during guide step 1, applies the saved speed and mute flag, fills the team
	/// list and hands over to Play_Magic. EmBattlePanel is hidden only after the frame ends.
	/// </summary>
	IEnumerator BattleMagicStart () {
		dropGoldCount = 0;
		dropBoxCount = 0;
		
		if(MainPlayer.mainPlayer.guideStepCount == 1){
			PlayerPrefs.SetInt("speed", 1);
		}
		
		if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
			// The skip button appears only in adventure battles, and not when currentSceneNodeId
			// is nonzero and equals currentSelectSceneId.
			if(MainPlayer.mainPlayer.currentSceneNodeId != 0 && MainPlayer.mainPlayer.currentSceneNodeId == MainPlayer.mainPlayer.currentSelectSceneId){
				passFightButton.gameObject.SetActive(false);
			}else{
				passFightButton.gameObject.SetActive(true);
			}
		}else{
			passFightButton.gameObject.SetActive(false);
		}
		
		Time.timeScale = (float)PlayerPrefs.GetInt("speed", 1);
		
		addSpeedButton.normalSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		addSpeedButton.disabledSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		addSpeedButton.hoverSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		addSpeedButton.pressedSprite = "AddSpeed_" + PlayerPrefs.GetInt("speed", 1).ToString();
		
		// Mute is stored as the string "true" or "false", and both sources are set to silent or
		// full volume with nothing in between.
		if(PlayerPrefs.GetString("IsMute", "false") == "true"){
			battleAudio.volume = 0f;
			damageAudio.volume = 0f;
		}else{
			battleAudio.volume = 1f;
			damageAudio.volume = 1f;
		}

		// A new battle always starts at wave 1, which GoOnButtonClick uses to pick the next
		// background and enemy group.
		battleCount = 1;

		if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
			backGroundName = Globe.StringEncryption(_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_model1.ToString());
		}else{
			backGroundName = Globe.StringEncryption("172001");
		}

		// The name bar appears only for BoxingMatch and PetBattle. The name that is not the
		// player's own charName gets the NGUI color tag [ffb141]…[-]; for example, if the left
		// name equals charName, only the right name is tinted.
		if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.BoxingMatch || MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.PetBattle){
			nameObj.SetActive(true);
			
			if(MainPlayer.mainPlayer.boxingMatchLeftName == MainPlayer.mainPlayer.charName){
				leftName.text = MainPlayer.mainPlayer.boxingMatchLeftName;
				rightName.text = "[ffb141]" + MainPlayer.mainPlayer.boxingMatchRightName + "[-]";
			}else{
				leftName.text = "[ffb141]" + MainPlayer.mainPlayer.boxingMatchLeftName + "[-]";
				rightName.text = MainPlayer.mainPlayer.boxingMatchRightName;
			}
		}else{
			nameObj.SetActive(false);
		}
		
		LoadBackGround();

		if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
			battleCountLabel.gameObject.SetActive(true);
			battleCountLabel.text = "[ffffff]" + battleCount + "/3[-]";
		}else{
			battleCountLabel.gameObject.SetActive(false);
		}

		// The grids are referenced, not copied. GoOnButtonClick later points petCardRight at other
		// groups held by MainPlayer.
		petCardLeft = MainPlayer.mainPlayer.myBattlePetCard;
		petCardRight = MainPlayer.mainPlayer.heBattlePetCard_Group1;

		// Anchors are collected once per instance; a later call finds the dictionary filled and
		// skips, so Add never sees a duplicate name.
		if(dummys.Count == 0){
			foreach(Transform child in _dummystemp){
				dummys.Add(child.name, child);
			}
		}
		
		// On a replay the old slots are dropped and the step counter restarts at zero. The slot
		// order built below must match the positions the BattleInfo steps refer to.
		if(allPetCard.Count != 0){
			allPetCard.Clear();
			attackCount = 0;
		}
		
		//左边一列
		for(int i = 0; i < 3; i++){
			// Slots 0-2 come from left row 1 and slots 3-5 from left row 0, while the right grid
			// goes row 0 then row 1 into slots 6-11.
			allPetCard.Add(petCardLeft[1, i]);
		}

		//左边二列
		for(int i = 0; i < 3; i++){
			allPetCard.Add(petCardLeft[0, i]);
		}

		//右边一列
		for(int i = 0; i < 3; i++){
			allPetCard.Add(petCardRight[0, i]);
		}

		//右边二列
		for(int i = 0; i < 3; i++){
			allPetCard.Add(petCardRight[1, i]);
		}

		// When bundles must be downloaded, Play_Magic continues through callbacks, so the frame
		// wait below does not wait for the cards.
		Play_Magic();

		yield return new WaitForEndOfFrame();
		
		if(Globe.EmBattlePanel != null){
			Globe.EmBattlePanel.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns every non-null slot in list order, 0.1 s apart, each with a 0.3 s flash and
	/// PlayBornMagic. It then hides the loading panel and starts Start_Coroutine after 1 s,
	/// repeating every 1 s. Each card appears 0.3 s after its coroutine starts, so all cards exist
	/// before the first step plays. Needs T210002 in Globe.allMagicObject and an anchor for every
	/// standPos.
	/// </summary>
	IEnumerator InitAllPetCard () {
		foreach(_BaseData.PetCard petCard in allPetCard){
			if(petCard != null){
				GameObject magicObj = (GameObject)Instantiate(Globe.allMagicObject["T210002"], dummys["dummy" + (petCard.standPos + 1).ToString()].position, dummys["dummy" + (petCard.standPos + 1).ToString()].rotation); 
				magicObj.transform.parent = gameObject.transform;
				magicObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
				magicObj.AddComponent<setTime>();
				magicObj.GetComponent<setTime>().life = 0.3f;

				StartCoroutine(PlayBornMagic(dummys["dummy" + (petCard.standPos + 1).ToString()], petCard));
				
				yield return new WaitForSeconds(0.1f);
			}
		}
		
		Globe.LoadingPanel.SetActive(false);
		InvokeRepeating ("Start_Coroutine", 1f, 1f);
	}

	#region 加载背景
	/// <summary>
	/// Cache key and bundle name of the current background, always the output of
	/// Globe.StringEncryption, which is why LoadBackGround compares it with fixed keys.
	/// BackGroundComplete reads this field when the download finishes, not at request time.
	/// </summary>
	private string backGroundName;

	/// <summary>
	/// Destroys the previous decorations, then either applies a cached texture at once or queues a
	/// bundle download that BackGroundComplete finishes. Both paths add the same extra scene
	/// effects for certain background keys, so a new key needs a case in both switches. Every
	/// decoration goes to local (0, 135, 0), rotated -90 on x and scaled 200; keys without a case
	/// get only the texture.
	/// </summary>
	private void LoadBackGround () {
		int count = sceneMagicObj.Count;
		
		for(int i = 0; i < count; i ++){
			Destroy(sceneMagicObj[i]);
		}
		
		sceneMagicObj.Clear();
		
		if(Globe.allBackGroundTexture.ContainsKey(backGroundName)){
			switch(backGroundName){
			case "16b81dfb94159854816863fe4713f79d":
				GameObject tempObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220017"]);
				tempObj.transform.parent = gameObject.transform;
				tempObj.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj);
				
				GameObject tempObj1 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220018"]);
				tempObj1.transform.parent = gameObject.transform;
				tempObj1.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj1.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj1.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj1);
				break;
			case "655eec2f247e5fa423dbec8d2b2608e3":
				GameObject tempObj2 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220026"]);
				tempObj2.transform.parent = gameObject.transform;
				tempObj2.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj2.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj2.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj2);
				break;
			case "7461c2f360cb57123663c583eb980218":
				GameObject tempObj3 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220020"]);
				tempObj3.transform.parent = gameObject.transform;
				tempObj3.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj3.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj3.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj3);
				
				GameObject tempObj4 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220022"]);
				tempObj4.transform.parent = gameObject.transform;
				tempObj4.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj4.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj4.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj4);
				break;
			case "52645bc7191d61dd0ea2450734cfe81d":
				GameObject tempObj5 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220019"]);
				tempObj5.transform.parent = gameObject.transform;
				tempObj5.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj5.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj5.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj5);
				
				GameObject tempObj6 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220023"]);
				tempObj6.transform.parent = gameObject.transform;
				tempObj6.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj6.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj6.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj6);
				break;
			case "806120ac313a0f308743116d7525ffe5":
				GameObject tempObj7 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220021"]);
				tempObj7.transform.parent = gameObject.transform;
				tempObj7.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj7.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj7.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj7);
				
				GameObject tempObj8 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220028"]);
				tempObj8.transform.parent = gameObject.transform;
				tempObj8.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj8.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj8.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj8);
				break;
			case "d0789644a3de42ec4d746e94f8769781":
				GameObject tempObj9 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220018"]);
				tempObj9.transform.parent = gameObject.transform;
				tempObj9.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj9.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj9.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj9);

				GameObject tempObj10 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220019"]);
				tempObj10.transform.parent = gameObject.transform;
				tempObj10.transform.localPosition = new Vector3(0f, 135f, 0f);
				tempObj10.transform.localEulerAngles = new Vector3(-90, 0, 0);
				tempObj10.transform.localScale = new Vector3(200f, 200f, 200f);
				sceneMagicObj.Add(tempObj10);
				break;
			default:break;
			}
			
			backGroundTexture.mainTexture = Globe.allBackGroundTexture[backGroundName];
		}else{
			Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + backGroundName + ".unity3d", BackGroundComplete, null);
		}
	}

	/// <summary>
	/// Download callback that shows the bundle's main asset as the background. It caches the
	/// texture in Globe.allBackGroundTexture, so later waves and battles take the cached path, and
	/// spawns the same decorations as LoadBackGround. Unloading the bundle with false frees the
	/// bundle but keeps the loaded texture for the cache. Dictionary.Add throws if the key is
	/// already cached.
	/// </summary>
	private void BackGroundComplete(WWW www, object _obj){
		backGroundTexture.mainTexture = www.assetBundle.mainAsset as Texture2D;
		Globe.allBackGroundTexture.Add(backGroundName, www.assetBundle.mainAsset as Texture2D);
		
		switch(backGroundName){
		case "16b81dfb94159854816863fe4713f79d":
			GameObject tempObj = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220017"]);
			tempObj.transform.parent = gameObject.transform;
			tempObj.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj);
			
			GameObject tempObj1 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220018"]);
			tempObj1.transform.parent = gameObject.transform;
			tempObj1.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj1.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj1.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj1);
			break;
		case "655eec2f247e5fa423dbec8d2b2608e3":
			GameObject tempObj2 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220026"]);
			tempObj2.transform.parent = gameObject.transform;
			tempObj2.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj2.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj2.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj2);
			break;
		case "7461c2f360cb57123663c583eb980218":
			GameObject tempObj3 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220020"]);
			tempObj3.transform.parent = gameObject.transform;
			tempObj3.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj3.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj3.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj3);
			
			GameObject tempObj4 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220022"]);
			tempObj4.transform.parent = gameObject.transform;
			tempObj4.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj4.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj4.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj4);
			break;
		case "52645bc7191d61dd0ea2450734cfe81d":
			GameObject tempObj5 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220019"]);
			tempObj5.transform.parent = gameObject.transform;
			tempObj5.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj5.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj5.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj5);
			
			GameObject tempObj6 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220023"]);
			tempObj6.transform.parent = gameObject.transform;
			tempObj6.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj6.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj6.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj6);
			break;
		case "806120ac313a0f308743116d7525ffe5":
			GameObject tempObj7 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220021"]);
			tempObj7.transform.parent = gameObject.transform;
			tempObj7.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj7.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj7.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj7);
			
			GameObject tempObj8 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220028"]);
			tempObj8.transform.parent = gameObject.transform;
			tempObj8.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj8.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj8.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj8);
			break;
		case "d0789644a3de42ec4d746e94f8769781":
			GameObject tempObj9 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220018"]);
			tempObj9.transform.parent = gameObject.transform;
			tempObj9.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj9.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj9.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj9);
			
			GameObject tempObj10 = (GameObject)GameObject.Instantiate(Globe.allSceneMagicObject["T220019"]);
			tempObj10.transform.parent = gameObject.transform;
			tempObj10.transform.localPosition = new Vector3(0f, 135f, 0f);
			tempObj10.transform.localEulerAngles = new Vector3(-90, 0, 0);
			tempObj10.transform.localScale = new Vector3(200f, 200f, 200f);
			sceneMagicObj.Add(tempObj10);
			break;
		default:break;
		}
		
		www.assetBundle.Unload(false);
	}

	#endregion

	/// <summary>
	/// Takes the step log from MainPlayer and fills the sound and effect caches before any card
	/// spawns. When downloads are needed the chain is Complete → LoadSkillMagicComplete →
	/// InitAllPetCard. When the sound cache already has entries it goes straight to InitAllPetCard,
	/// relying on the effect cache being filled whenever the sound cache is.
	/// </summary>
	public void Play_Magic(){
		allBattleInfo = MainPlayer.mainPlayer.allBattleInfo;

		if(Globe.AllBattleAudio.Count == 0){
			Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("AllBattleSound") + ".unity3d", Complete, null);	
		}else{
			StartCoroutine ("InitAllPetCard");
		}
	}

	/// <summary>
	/// Fills Globe.AllBattleAudio from the sound bundle: attack_0 to attack_5, damage_1 to
	/// damage_3, cure, three battle tracks, fail and succeed. attack_0 is the normal-attack sound
	/// used in StartConjureMagic. Any exception, such as a duplicate key, is only logged, and the
	/// entries added before it stay. The chain continues to the effect bundle or to InitAllPetCard
	/// either way.
	/// </summary>
	void Complete(WWW www, object  _obj){
		try
		{
			for(int i = 0; i < 6; i++){
				Globe.AllBattleAudio.Add("attack_" + i.ToString(), www.assetBundle.Load("attack_" + i.ToString()) as AudioClip);
			}
			
			for(int i = 1; i < 4; i++){
				Globe.AllBattleAudio.Add("damage_" + i.ToString(), www.assetBundle.Load("damage_" + i.ToString()) as AudioClip);
			}
			
			Globe.AllBattleAudio.Add("cure", www.assetBundle.Load("cure") as AudioClip);
			Globe.AllBattleAudio.Add("battle_a", www.assetBundle.Load("battle_a") as AudioClip);
			Globe.AllBattleAudio.Add("battle_b", www.assetBundle.Load("battle_b") as AudioClip);
			Globe.AllBattleAudio.Add("battle_c", www.assetBundle.Load("battle_c") as AudioClip);
			Globe.AllBattleAudio.Add("fail", www.assetBundle.Load("fail") as AudioClip);
			Globe.AllBattleAudio.Add("succeed", www.assetBundle.Load("succeed") as AudioClip);
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.Message);		
		}
		
		www.assetBundle.Unload(false);
		
		// The effect bundle is fetched only while its cache is empty; otherwise the cards spawn
		// right away.
		if(Globe.allMagicObject.Count == 0){
			Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("AllSkillMagic") + ".unity3d", LoadSkillMagicComplete, null);	
		}else{
			StartCoroutine ("InitAllPetCard");
		}
	}

	/// <summary>
	/// Registers effect prefabs under fixed keys. Lookups that throw when their key is absent use
	/// these: every FileName in the magic templates, every Icon1 used as an effect key, star-soul
	/// magic_id values, T210002 and T220050 to T220054. On an exception the keys added so far
	/// remain, and InitAllPetCard still runs.
	/// </summary>
	void LoadSkillMagicComplete(WWW www, object  _obj){
		try
		{		
			Globe.allMagicObject.Add("T140001", www.assetBundle.Load("T140001") as GameObject); 
			Globe.allMagicObject.Add("T210000", www.assetBundle.Load("T210000") as GameObject); 
			Globe.allMagicObject.Add("T210031", www.assetBundle.Load("T210031") as GameObject);
			Globe.allMagicObject.Add("T210032", www.assetBundle.Load("T210032") as GameObject);
			Globe.allMagicObject.Add("T210033", www.assetBundle.Load("T210033") as GameObject);
			Globe.allMagicObject.Add("T210034", www.assetBundle.Load("T210034") as GameObject);
			Globe.allMagicObject.Add("T210035", www.assetBundle.Load("T210035") as GameObject);
			Globe.allMagicObject.Add("T210036", www.assetBundle.Load("T210036") as GameObject);
			Globe.allMagicObject.Add("T210037", www.assetBundle.Load("T210037") as GameObject);
			Globe.allMagicObject.Add("T210038", www.assetBundle.Load("T210038") as GameObject);
			Globe.allMagicObject.Add("T210039", www.assetBundle.Load("T210039") as GameObject);
			Globe.allMagicObject.Add("T210040", www.assetBundle.Load("T210040") as GameObject);
			Globe.allMagicObject.Add("T210041", www.assetBundle.Load("T210041") as GameObject);
			Globe.allMagicObject.Add("T210093", www.assetBundle.Load("T210093") as GameObject);
			Globe.allMagicObject.Add("T210094", www.assetBundle.Load("T210094") as GameObject);
			Globe.allMagicObject.Add("T210095", www.assetBundle.Load("T210095") as GameObject);
			Globe.allMagicObject.Add("T210096", www.assetBundle.Load("T210096") as GameObject);
			Globe.allMagicObject.Add("T210097", www.assetBundle.Load("T210097") as GameObject);
			Globe.allMagicObject.Add("T210098", www.assetBundle.Load("T210098") as GameObject);
			Globe.allMagicObject.Add("T210099", www.assetBundle.Load("T210099") as GameObject);
			Globe.allMagicObject.Add("T210100", www.assetBundle.Load("T210100") as GameObject);
			Globe.allMagicObject.Add("T210101", www.assetBundle.Load("T210101") as GameObject);
			Globe.allMagicObject.Add("T210102", www.assetBundle.Load("T210102") as GameObject);
			Globe.allMagicObject.Add("T210103", www.assetBundle.Load("T210103") as GameObject);
			Globe.allMagicObject.Add("T210104", www.assetBundle.Load("T210104") as GameObject);
			Globe.allMagicObject.Add("T210105", www.assetBundle.Load("T210105") as GameObject);
			Globe.allMagicObject.Add("T210106", www.assetBundle.Load("T210106") as GameObject);
			Globe.allMagicObject.Add("T210107", www.assetBundle.Load("T210107") as GameObject);
			Globe.allMagicObject.Add("T210108", www.assetBundle.Load("T210108") as GameObject);

			Globe.allMagicObject.Add("T220027", www.assetBundle.Load("T220027") as GameObject); 
			Globe.allMagicObject.Add("T220030", www.assetBundle.Load("T220030") as GameObject); 

			Globe.allMagicObject.Add("T230012", www.assetBundle.Load("T230012") as GameObject); 
			Globe.allMagicObject.Add("T230013", www.assetBundle.Load("T230013") as GameObject); 
			Globe.allMagicObject.Add("T230014", www.assetBundle.Load("T230014") as GameObject); 
			Globe.allMagicObject.Add("T230015", www.assetBundle.Load("T230015") as GameObject); 
			Globe.allMagicObject.Add("T230016", www.assetBundle.Load("T230016") as GameObject); 
			Globe.allMagicObject.Add("T230017", www.assetBundle.Load("T230017") as GameObject); 
			Globe.allMagicObject.Add("T230018", www.assetBundle.Load("T230018") as GameObject); 
			Globe.allMagicObject.Add("T230019", www.assetBundle.Load("T230019") as GameObject); 
			Globe.allMagicObject.Add("T230020", www.assetBundle.Load("T230020") as GameObject); 
			Globe.allMagicObject.Add("T230021", www.assetBundle.Load("T230021") as GameObject); 
			Globe.allMagicObject.Add("T230064", www.assetBundle.Load("T230064") as GameObject); 
			Globe.allMagicObject.Add("T230066", www.assetBundle.Load("T230066") as GameObject); 
			Globe.allMagicObject.Add("T230067", www.assetBundle.Load("T230067") as GameObject); 
			Globe.allMagicObject.Add("T230068", www.assetBundle.Load("T230068") as GameObject); 
			Globe.allMagicObject.Add("T230069", www.assetBundle.Load("T230069") as GameObject); 
			Globe.allMagicObject.Add("T230070", www.assetBundle.Load("T230070") as GameObject); 
			Globe.allMagicObject.Add("T230080", www.assetBundle.Load("T230080") as GameObject); 
			Globe.allMagicObject.Add("T230081", www.assetBundle.Load("T230081") as GameObject); 
			Globe.allMagicObject.Add("T230082", www.assetBundle.Load("T230082") as GameObject); 
			Globe.allMagicObject.Add("T230084", www.assetBundle.Load("T230084") as GameObject); 
			Globe.allMagicObject.Add("T230085", www.assetBundle.Load("T230085") as GameObject); 
			Globe.allMagicObject.Add("T230086", www.assetBundle.Load("T230086") as GameObject); 
			Globe.allMagicObject.Add("T230087", www.assetBundle.Load("T230087") as GameObject); 
			Globe.allMagicObject.Add("T230088", www.assetBundle.Load("T230088") as GameObject); 
			Globe.allMagicObject.Add("T210002", www.assetBundle.Load("T210002") as GameObject); 
			Globe.allMagicObject.Add("T210003", www.assetBundle.Load("T210003") as GameObject); 			
			Globe.allMagicObject.Add("T230091", www.assetBundle.Load("T230091") as GameObject); 
			Globe.allMagicObject.Add("T230093", www.assetBundle.Load("T230093") as GameObject); 
			Globe.allMagicObject.Add("T230094", www.assetBundle.Load("T230094") as GameObject); 
			Globe.allMagicObject.Add("T230095", www.assetBundle.Load("T230095") as GameObject); 
			Globe.allMagicObject.Add("T230096", www.assetBundle.Load("T230096") as GameObject); 
			Globe.allMagicObject.Add("T230097", www.assetBundle.Load("T230097") as GameObject); 
			Globe.allMagicObject.Add("T230098", www.assetBundle.Load("T230098") as GameObject); 
			Globe.allMagicObject.Add("T230099", www.assetBundle.Load("T230099") as GameObject); 
			Globe.allMagicObject.Add("T230100", www.assetBundle.Load("T230100") as GameObject); 
			Globe.allMagicObject.Add("T230101", www.assetBundle.Load("T230101") as GameObject); 
			Globe.allMagicObject.Add("T230102", www.assetBundle.Load("T230102") as GameObject); 
			
			Globe.allMagicObject.Add("T220050", www.assetBundle.Load("T220050") as GameObject); 
			Globe.allMagicObject.Add("T220051", www.assetBundle.Load("T220051") as GameObject); 
			Globe.allMagicObject.Add("T220052", www.assetBundle.Load("T220052") as GameObject); 
			Globe.allMagicObject.Add("T220053", www.assetBundle.Load("T220053") as GameObject); 
			Globe.allMagicObject.Add("T220054", www.assetBundle.Load("T220054") as GameObject);
			
			Globe.allMagicObject.Add("T220055", www.assetBundle.Load("T220055") as GameObject); 
			Globe.allMagicObject.Add("T220056", www.assetBundle.Load("T220056") as GameObject); 
			Globe.allMagicObject.Add("T220057", www.assetBundle.Load("T220057") as GameObject); 
			Globe.allMagicObject.Add("T220058", www.assetBundle.Load("T220058") as GameObject); 
			Globe.allMagicObject.Add("T220059", www.assetBundle.Load("T220059") as GameObject); 
			Globe.allMagicObject.Add("T220060", www.assetBundle.Load("T220060") as GameObject);
			Globe.allMagicObject.Add("T220061", www.assetBundle.Load("T220061") as GameObject);
			Globe.allMagicObject.Add("T220062", www.assetBundle.Load("T220062") as GameObject); 
			Globe.allMagicObject.Add("T230103", www.assetBundle.Load("T230103") as GameObject); 
			Globe.allMagicObject.Add("T230104", www.assetBundle.Load("T230104") as GameObject); 
			Globe.allMagicObject.Add("T230105", www.assetBundle.Load("T230105") as GameObject);
			
			Globe.allMagicObject.Add("151006", www.assetBundle.Load("151006") as GameObject); 
			Globe.allMagicObject.Add("151007", www.assetBundle.Load("151007") as GameObject); 
			Globe.allMagicObject.Add("152006", www.assetBundle.Load("152006") as GameObject); 
			Globe.allMagicObject.Add("152007", www.assetBundle.Load("152007") as GameObject); 
			Globe.allMagicObject.Add("153006", www.assetBundle.Load("153006") as GameObject); 
			Globe.allMagicObject.Add("153007", www.assetBundle.Load("153007") as GameObject); 
			Globe.allMagicObject.Add("154006", www.assetBundle.Load("154006") as GameObject); 
			Globe.allMagicObject.Add("154007", www.assetBundle.Load("154007") as GameObject); 
			
			Globe.allMagicObject.Add("151008", www.assetBundle.Load("151008") as GameObject); 
			Globe.allMagicObject.Add("151106", www.assetBundle.Load("151106") as GameObject);
			Globe.allMagicObject.Add("151108", www.assetBundle.Load("151108") as GameObject);
			Globe.allMagicObject.Add("152008", www.assetBundle.Load("152008") as GameObject); 
			Globe.allMagicObject.Add("152106", www.assetBundle.Load("152106") as GameObject); 
			Globe.allMagicObject.Add("152108", www.assetBundle.Load("152108") as GameObject); 
			Globe.allMagicObject.Add("153008", www.assetBundle.Load("153008") as GameObject); 
			Globe.allMagicObject.Add("153106", www.assetBundle.Load("153106") as GameObject); 
			Globe.allMagicObject.Add("153108", www.assetBundle.Load("153108") as GameObject); 
			Globe.allMagicObject.Add("154008", www.assetBundle.Load("154008") as GameObject); 
			Globe.allMagicObject.Add("154106", www.assetBundle.Load("154106") as GameObject); 
			Globe.allMagicObject.Add("154108", www.assetBundle.Load("154108") as GameObject); 

			Globe.allMagicObject.Add("T230106", www.assetBundle.Load("T230106") as GameObject);
			Globe.allMagicObject.Add("T230107", www.assetBundle.Load("T230107") as GameObject); 
			Globe.allMagicObject.Add("T230108", www.assetBundle.Load("T230108") as GameObject);
			
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.Message);		
		}

		StartCoroutine ("InitAllPetCard");
	}

	#region 播放每场战斗信息
	/// <summary>
	/// Ticks once per second of scaled time from InvokeRepeating. While steps remain it starts
	/// Play_Fight, which advances attackCount 0.4 s later, so the next tick sees the next step; at
	/// speed 1, 20 steps take about 20 s. When attackCount reaches the step count it cancels itself
	/// and starts PlayOver.
	/// </summary>
	void Start_Coroutine () {
		if(attackCount < allBattleInfo.Count){
			StartCoroutine ("Play_Fight");
		}else{
			StopCoroutine ("Play_Fight");
			CancelInvoke("Start_Coroutine");
			StartCoroutine ("PlayOver");
		}
	}

	/// <summary>
	/// Plays one step. It looks up the skill and magic templates and starts the conjure, doom and
	/// damage coroutines, passing the step key by value because attackCount changes before they
	/// finish. It then animates the attacker, waits 0.4 s, reacts on the defenders and decides what
	/// follows. The template lookups throw if skill_ID or its MagicID is not in the config
	/// dictionaries.
	/// </summary>
	IEnumerator Play_Fight () {
		goldLabel.text = allBattleInfo[attackCount].roundCount.ToString();
		skill_data = _BaseConfig.GameData.DictSkillTemplate[allBattleInfo[attackCount].skill_ID];
		magic_data = _BaseConfig.GameData.Dict_MagicID[_BaseConfig.GameData.DictSkillTemplate[allBattleInfo[attackCount].skill_ID].MagicID];
		
		StartCoroutine (StartConjureMagic(attackCount));
		StartCoroutine (StartDoomMagic(attackCount));
		StartCoroutine (StartDamageMagic(attackCount));
		
		// The normal attack 27010101 only tilts the card about z and lets it swing back: -20
		// degrees for left cards (standPos up to 5), +20 for right cards.
		if(skill_data.SkillId == 27010101){
			//普通攻击2701 01 01
			if(allPetCard[allBattleInfo[attackCount].attack_Pos].standPos <= 5){
				iTween.RotateFrom(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard, iTween.Hash("z", -20, "easeType", "easeInOutBack", "time", 0.1f, "loopType", "none", "delay", .1f));
			}else{
				iTween.RotateFrom(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard, iTween.Hash("z", 20, "easeType", "easeInOutBack", "time", 0.1f, "loopType", "none", "delay", .1f));
			}
		}else{
			// Other skills pulse the attacker from scale 1.1 and lunge it 0.2 units toward the
			// enemy side before it slides back. The idle TweenPosition is switched off for the
			// move and back on by TweenPosEnable after 0.45 s, past the 0.3 s iTween, so the two
			// tweens don't both set the position.
			iTween.ScaleFrom(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard, iTween.Hash("x", 1.1f, "y", 1.1f, "z", 1.1f, "easeType", "easeInOutBack", "time", 0.3f, "loopType", "none", "delay", .1f));
			allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.GetComponent<TweenPosition>().enabled = false;
			StartCoroutine(TweenPosEnable(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard));

			if(allPetCard[allBattleInfo[attackCount].attack_Pos].standPos <= 5){
				iTween.MoveFrom(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard, new Vector3(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.transform.position.x + 0.2f, allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.transform.position.y, allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.transform.position.z), 0.3f);
			}else{
				iTween.MoveFrom(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard, new Vector3(allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.transform.position.x - 0.2f, allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.transform.position.y, allPetCard[allBattleInfo[attackCount].attack_Pos].petCard.transform.position.z), 0.3f);
			}
		}
		
		yield return new WaitForSeconds(.4f);
		
		// Beneficial skills target allies, so defenders only disappear when the step marks them
		// dead (dead[i] == 1), 0.5 s later. The lists dead, isHit, isCrit, hurt_HP and currentHP
		// run parallel to defender_Pos.
		if(skill_data.UsageType == _BaseConfig.eUsageType.RangeBeneficial || skill_data.UsageType == _BaseConfig.eUsageType.SingleBeneficial){
			for(int i = 0; i < allBattleInfo[attackCount].defender_Pos.Count; i ++){
				if(allBattleInfo[attackCount].dead[i] == 1){
					Destroy(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard, 0.5f);
				}
			}
		}else{
			// Harmful skills knock each defender 0.2 units away from the attacker's side over 0.5
			// s: left cards start at x - 0.2, right cards at x + 0.2. A dead defender gets
			// PlayDieAwayMagic with its slot index and is destroyed after 0.5 s, the same delay
			// the die effect waits.
			for(int i = 0; i < allBattleInfo[attackCount].defender_Pos.Count; i ++){
				if(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].standPos <= 5){
					allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.GetComponent<TweenPosition>().enabled = false;
					StartCoroutine(TweenPosEnable(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard));
					iTween.MoveFrom(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard, new Vector3(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position.x - 0.2f, allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position.y, allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position.z), 0.5f);
				}else{
					allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.GetComponent<TweenPosition>().enabled = false;
					StartCoroutine(TweenPosEnable(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard));
					iTween.MoveFrom(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard, new Vector3(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position.x + 0.2f, allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position.y, allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position.z), 0.5f);
				}
				
				if(allBattleInfo[attackCount].dead[i] == 1){
					StartCoroutine(PlayDieAwayMagic(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.position, allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard.transform.rotation, allBattleInfo[attackCount].defender_Pos[i]));
					Destroy(allPetCard[allBattleInfo[attackCount].defender_Pos[i]].petCard, 0.5f);
				}
			}
		}
		
		// isOver == 1 ends the whole battle at this step, even if more steps follow. Otherwise, an
		// adventure step with nodeIsOver == 1 stops the timer and, 0.5 s later, starts the next
		// wave without advancing attackCount, because GoOnButtonClick advances it. Steps of the
		// listed battle types simply advance the key for the next tick.
		if(allBattleInfo[attackCount].isOver != 1){
			if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
				if(allBattleInfo[attackCount].nodeIsOver == 1){
					CancelInvoke("Start_Coroutine");
					yield return new WaitForSeconds(0.5f);
					StartCoroutine("GoOnButtonClick");
				}else{
					attackCount += 1;
				}
    		}else if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Arena ||
			         MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Reward ||
			         MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.BlunderAttack ||
			         MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest ||
			         MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.BoxingMatch ||
			         MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.PetBattle){
    			attackCount += 1;
    		}
		}else{
			CancelInvoke("Start_Coroutine");
			StartCoroutine("PlayOver");
		}
	}
	#endregion
	
	/// <summary>
	/// Restores the idle float after an iTween move. The Unity null check skips cards that were
	/// destroyed in the meantime.
	/// </summary>
	IEnumerator TweenPosEnable(GameObject _petCardObj){
		yield return new WaitForSeconds(0.45f);
		
		if(_petCardObj != null){
			_petCardObj.GetComponent<TweenPosition>().enabled = true;
		}
	}
	
	#region 每场战斗胜利后播放结束特效
	/// <summary>
	/// Closes the battle. After an adventure win it tops up the drops so the totals reach one chest
	/// per itemAndCount entry and exactly four coins, counting those PlayDieAwayMagic already
	/// dropped. For example, with 3 items, 1 chest and 2 coins already out, 2 chests and 2 coins
	/// spawn here. After 1 s it destroys all card objects and drop icons and opens the guide screen
	/// or the results.
	/// </summary>
	IEnumerator PlayOver () {
		if(MainPlayer.mainPlayer.isBattleWinOrFail == 1 && MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure){
			for(int i = dropBoxCount ; i < MainPlayer.mainPlayer.accountInfo.itemAndCount.Count; i ++){
				GameObject dropObj = (GameObject)Instantiate(dropIntanceObj);
				dropObj.transform.parent = gameObject.transform;
				// Drops start at local (461, 0) and rise to (230.5, 240) over 0.2 s after a 0.3 s
				// delay. After 0.5 s they fall to a random point in the 0-80 square, and clicking
				// one sends it away through DropObjFlyOut.
				dropObj.transform.localPosition = new Vector3(461, 0f, 0f);
				dropObj.transform.localEulerAngles = new Vector3(0, 0f, 0f);
				dropObj.transform.localScale = new Vector3(0.7f, .7f, .7f);
				
				dropObj.transform.Find("Sprite").GetComponent<UISprite>().width = 90;
				dropObj.transform.Find("Sprite").GetComponent<UISprite>().height = 90;
				dropObj.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "ChestsShut";
				
				Vector3 dropObjFinalVec1 = new Vector3(dropObj.transform.localPosition.x/2, dropObj.transform.localPosition.y + 240, 0f);
				Vector3 dropObjFinalVec2 = new Vector3(UnityEngine.Random.value  * 80f, UnityEngine.Random.value * 80f, 0f);
				
				iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec1, "time", .2f, "easeType", iTween.EaseType.easeOutQuad, "delay", .3f, "islocal", true));
				iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec2, "time", .2f, "easeType", iTween.EaseType.easeInQuad, "delay", .5f, "islocal", true));
				
				UIEventListener.Get(dropObj).onClick += new UIEventListener.VoidDelegate(DropObjFlyOut);
			}
			
			// Starting at dropGoldCount makes the coin total four; for example, 3 coins dropped
			// during the fight leave one to spawn here.
			for(int i = dropGoldCount ; i < 4; i ++){
				GameObject dropObj = (GameObject)Instantiate(dropIntanceObj);
				dropObj.transform.parent = gameObject.transform;
				dropObj.transform.localPosition = new Vector3(461, 0f, 0f);
				dropObj.transform.localEulerAngles = new Vector3(0, 0f, 0f);
				dropObj.transform.localScale = new Vector3(.5f, .5f, .5f);
				
				dropObj.transform.Find("Sprite").GetComponent<UISprite>().width = 68;
				dropObj.transform.Find("Sprite").GetComponent<UISprite>().height = 68;
				dropObj.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "GoldCoin";

				Vector3 dropObjFinalVec1 = new Vector3(dropObj.transform.localPosition.x/2, dropObj.transform.localPosition.y + 240, 0f);
				Vector3 dropObjFinalVec2 = new Vector3(UnityEngine.Random.value  * 80f, UnityEngine.Random.value * 80f, 0f);
								
				
				iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec1, "time", .2f, "easeType", iTween.EaseType.easeOutQuad, "delay", .3f, "islocal", true));
				iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec2, "time", .2f, "easeType", iTween.EaseType.easeInQuad, "delay", .5f, "islocal", true));
				
				UIEventListener.Get(dropObj).onClick += new UIEventListener.VoidDelegate(DropObjFlyOut);
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		// The Unity null check skips cards already destroyed by death during the fight.
		foreach(_BaseData.PetCard petCard in allPetCard){
			if(petCard != null && petCard.petCard != null){
				Destroy(petCard.petCard);
			}
		}

		// Drop icons are found by name. Instantiate names a clone after its prefab with "(Clone)"
		// appended, so this relies on dropIntanceObj being named DropBg.
		foreach(Transform trans in gameObject.transform){
			if(trans.gameObject.name == "DropBg(Clone)"){
				Destroy(trans.gameObject);
			}
		}

		// Same follow-up as PassFightButtonClick, but this view is not destroyed here.
		if(MainPlayer.mainPlayer.guideStepCount == 1){
			Globe.MainPanel.SendMessage("ShowFightComplete");
		}else{
			Globe.gameCore.SendMessage("AccountOpenController");
		}
	}
	#endregion
	
	#region 播放每场战斗中的术者动画
	/// <summary>
	/// Caster layer of one step. A nonzero buff_hp pops a green number on the attacker. Each
	/// conjure effect waits its DelayTime after the previous one, since the waits add up, plays an
	/// attack sound, spawns at the attacker's anchor and refreshes the attacker's HP bar with
	/// attackCurrentHp. Afterwards the skill name is shown for every skill except the normal
	/// attack.
	/// </summary>
	IEnumerator StartConjureMagic (int _attackCount) {
		if(allBattleInfo[_attackCount].buff_hp != 0){
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/HpLabel"));
			obj.transform.parent = allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform;
			obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			obj.AddComponent<ChangeHpPos>();
			// The same green as healing numbers in StartDamageMagic.
			obj.transform.GetChild(0).GetComponent<UILabel>().color = new Color(0.035f, 0.984f, 0.318f, 1);
			obj.transform.GetChild(0).GetComponent<UILabel>().text = allBattleInfo[_attackCount].buff_hp.ToString();
			obj.transform.GetChild(0).GetComponent<TweenPosition>().enabled = true;
		}
		
		for(int i = 0; i < magic_data.ConjureAnimator.Effects.Count; i++){
			yield return new WaitForSeconds(magic_data.ConjureAnimator.Effects[i].DelayTime);
			
			if(skill_data.SkillId == 27010101){
				//普通攻击2701 01 01
				battleAudio.clip = Globe.AllBattleAudio["attack_0"];
			}else{
				battleAudio.clip = Globe.AllBattleAudio[skillSoundName[UnityEngine.Random.Range(0, skillSoundName.Count)]];
			}
			
			battleAudio.Play();
			
			// Effects spawn at the card's parent, the slot anchor, so the card's bob and lunge
			// offsets don't shift them. They are then parented to Globe.FightPanel and removed by
			// setTime after LifeTime.
			magicConjure = (GameObject)Instantiate(Globe.allMagicObject[magic_data.ConjureAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.rotation); 
			magicConjure.transform.eulerAngles = new Vector3(0, 0, 0);
			magicConjure.AddComponent<setTime>();
			magicConjure.GetComponent<setTime>().life = magic_data.ConjureAnimator.Effects[i].LifeTime;

			allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.GetComponent<InitPetCardView>().HpChange(allBattleInfo[_attackCount].attackCurrentHp, allPetCard[allBattleInfo[_attackCount].attack_Pos].maxHP);
			
			magicConjure.transform.parent = Globe.FightPanel.transform;	
		}
		
		if(skill_data.SkillId == 27010101){
		}
		else if(skill_data.SkillId.ToString().Substring(5, 1) == "6" || skill_data.SkillId.ToString().Substring(5, 1) == "7" || skill_data.SkillId.ToString().Substring(5, 1) == "8"){
			iTween.ScaleFrom(backGroundTexture.gameObject, iTween.Hash("x", 3, "y", 3, "z", 3,"time", .5f));
			iTween.PunchPosition(backGroundTexture.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", .5f));
			
			GameObject skillNameObj = (GameObject)Instantiate(Globe.allMagicObject[skill_data.Icon1.ToString()]); 
			skillNameObj.transform.parent = Globe.FightPanel.transform;
			skillNameObj.transform.localPosition = new Vector3(0, 0, 0);
			skillNameObj.transform.localEulerAngles = new Vector3(-90, 0, 0);
			skillNameObj.AddComponent<setTime>();
		}else{
			//技能名显示
			GameObject skillNameObj = (GameObject)Instantiate(Resources.Load("Prefab/SkillNamePanel")); 
			
			skillNameObj.transform.parent = allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform;
			skillNameObj.transform.localPosition = new Vector3(0, -72, 0);
			skillNameObj.transform.localScale = new Vector3(1, 1, 1);
			skillNameObj.transform.localEulerAngles = new Vector3(0, 0, 0);
			
			skillNameObj.GetComponent<TweenPosition>().enabled = true;
			
			UISprite spriteTemp = skillNameObj.transform.Find("SkillNameIcon").GetComponent<UISprite>();
			
			spriteTemp.spriteName = skill_data.Icon1.ToString();
			spriteTemp.width = 207;
			spriteTemp.height = 65;	
		}
	}

	/// <summary>
	/// Impact layer, placed by the skill's target shape, and only defender_Pos[0] decides the
	/// placement. For circle, fan and arrow shapes only MagicEffect_Target entries spawn; other
	/// entries are skipped without waiting. Every spawned effect is parented to Globe.FightPanel
	/// and lives for its LifeTime.
	/// </summary>
	IEnumerator StartDoomMagic (int _attackCount) {
		// Circle: one effect over the whole side of the first defender, where standPos below 6
		// means the left group.
		if(skill_data.TargetParam is _BaseConfig.MwEffectTargetCircle){
			for(int i = 0; i < magic_data.DoomAnimator.Effects.Count; i++){
				if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Target){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos < 6){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["groupleft"].position, dummys["groupleft"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else{
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["groupright"].position, dummys["groupright"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}
				}
			}
		}else if(skill_data.TargetParam is _BaseConfig.MwEffectTargetFan){
			for(int i = 0; i < magic_data.DoomAnimator.Effects.Count; i++){
				if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Target){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 6 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 9){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicright1"].position, dummys["magicright1"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 7 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 10){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicright2"].position, dummys["magicright2"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 8 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 11){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicright3"].position, dummys["magicright3"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 0 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 3){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicleft1"].position, dummys["magicleft1"].rotation); 
						magicDoom.transform.eulerAngles = new Vector3(0, 0, 180f);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 1 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 4){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicleft2"].position, dummys["magicleft2"].rotation); 
						magicDoom.transform.eulerAngles = new Vector3(0, 0, 180f);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 2 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 5){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicleft3"].position, dummys["magicleft3"].rotation); 
						magicDoom.transform.eulerAngles = new Vector3(0, 0, 180f);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}
				}
			}
		}else if(skill_data.TargetParam is _BaseConfig.MwEffectTargetArrow){
			for(int i = 0; i < magic_data.DoomAnimator.Effects.Count; i++){
				if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Target){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 0 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 1 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 2){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicleft4"].position, dummys["magicleft4"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 3 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 4 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 5){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicleft5"].position, dummys["magicleft5"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 6 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 7 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 8){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicright4"].position, dummys["magicright4"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}else if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 9 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 10 || allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].standPos == 11){
						magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], dummys["magicright5"].position, dummys["magicright5"].rotation); 
						magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
						magicDoom.AddComponent<setTime>();
						magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
						magicDoom.transform.parent = Globe.FightPanel.transform;
					}
				}
			}
		}else if(skill_data.UsageType == _BaseConfig.eUsageType.RangeBeneficial || skill_data.UsageType == _BaseConfig.eUsageType.SingleBeneficial){
			for(int i = 0; i < magic_data.DoomAnimator.Effects.Count; i++){
				if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Target){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.rotation); 
					magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
					magicDoom.AddComponent<setTime>();
					magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
					magicDoom.transform.parent = Globe.FightPanel.transform;
				}else if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Attach){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.rotation); 
					magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
					magicDoom.AddComponent<setTime>();
					magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
					magicDoom.transform.parent = Globe.FightPanel.transform;
				}
			}
		}else{
			for(int i = 0; i < magic_data.DoomAnimator.Effects.Count; i++){
				if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Target){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard.transform.parent.rotation); 
					magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
					magicDoom.AddComponent<setTime>();
					magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
					magicDoom.transform.parent = Globe.FightPanel.transform;
				}else if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Linearity){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					magicFly = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].attack_Pos].petCard.transform.parent.rotation); 
					magicFly.transform.localEulerAngles = new Vector3(0, 0, 0);
					// A destroyed card compares equal to null in Unity, so the projectile then
					// keeps its spawn rotation instead of aiming.
					flyTarget = null;
					if(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard != null){
						magicFly.transform.LookAt(allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard.transform.parent.position);
						flyTarget = allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard.transform;
					}
					
					isFly = true;
					
					magicFly.AddComponent<setTime>();
					
					magicFly.GetComponent<setTime>().DestoryMagic(.2f);
					
					magicFly.transform.parent = Globe.FightPanel.transform;
				}else if(magic_data.DoomAnimator.Effects[i] is _BaseConfig.MagicEffect_Attach){
					yield return new WaitForSeconds(magic_data.DoomAnimator.Effects[i].DelayTime);
					magicDoom = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DoomAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].defender_Pos[0]].petCard.transform.parent.rotation); 
					magicDoom.transform.localEulerAngles = new Vector3(0, 0, 0);
					magicDoom.AddComponent<setTime>();
					magicDoom.GetComponent<setTime>().life = magic_data.DoomAnimator.Effects[i].LifeTime;
					magicDoom.transform.parent = Globe.FightPanel.transform;
				}
			}
		}
	}
	
	/// <summary>
	/// Hit layer. The sound is cure when the first target was hit with hurt_HP[0] &gt;= 0,
	/// otherwise a random damage sound. Damage effects spawn on every defender anchor. Buff icons
	/// and HP numbers come after the effect loop, so they appear only after the summed DelayTimes;
	/// for example, delays of 0.2 and 0.3 show the numbers at 0.5 s.
	/// </summary>
	IEnumerator StartDamageMagic (int _attackCount) {
		if(allBattleInfo[_attackCount].isHit[0] == 1 && allBattleInfo[_attackCount].hurt_HP[0] >= 0){
			damageAudio.clip = Globe.AllBattleAudio["cure"];
		}else{
			damageAudio.clip = Globe.AllBattleAudio[damageSoundName[UnityEngine.Random.Range(0, damageSoundName.Count)]];
		}
		
		damageAudio.Play();
		
		//设立伤害层特效
		for(int i = 0; i < magic_data.DamageAnimator.Effects.Count; i++){
			yield return new WaitForSeconds(magic_data.DamageAnimator.Effects[i].DelayTime);
			for(int j = 0; j < allBattleInfo[_attackCount].defender_Pos.Count; j ++){
				
				magicDamage = (GameObject)Instantiate(Globe.allMagicObject[magic_data.DamageAnimator.Effects[i].FileName], allPetCard[allBattleInfo[_attackCount].defender_Pos[j]].petCard.transform.parent.position, allPetCard[allBattleInfo[_attackCount].defender_Pos[j]].petCard.transform.parent.rotation); 
				magicDamage.transform.eulerAngles = new Vector3(0, 0, 0);
				magicDamage.AddComponent<setTime>();
				magicDamage.GetComponent<setTime>().life = magic_data.DamageAnimator.Effects[i].LifeTime;
				magicDamage.transform.parent = Globe.FightPanel.transform;
				
			}
		}
		
		//技能生效buff表现
		for(int i = 0; i < allBattleInfo[_attackCount].effect_pos.Count; i ++){
			List<int> buffIdBuffer = allBattleInfo[_attackCount].defenderEffect[i]._list;
			
			List<string> defenderAllBuffIConName = new List<string>();
			
			foreach(int temp in buffIdBuffer){
				if(temp == 0){
				}else{
					defenderAllBuffIConName.Add(_BaseConfig.GameData.DictEffectTemplate[temp].EffectIcon.ToString());
				}
			}
			
			allPetCard[allBattleInfo[_attackCount].effect_pos[i]].petCard.GetComponent<InitPetCardView>().ChangeBuffIcon(defenderAllBuffIConName);
		}
		
		//技能攻击伤害值表现
		for(int i = 0; i < allBattleInfo[_attackCount].defender_Pos.Count; i ++){
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/HpLabel"));
			obj.AddComponent<ChangeHpPos>();
			obj.transform.parent = allPetCard[allBattleInfo[_attackCount].defender_Pos[i]].petCard.transform;
			obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			obj.transform.GetChild(0).GetComponent<TweenPosition>().enabled = true;
			
			if(allBattleInfo[_attackCount].isHit[i] == 1){
				if(allBattleInfo[_attackCount].isCrit[i] == 1){
					obj.transform.GetChild(0).GetComponent<UILabel>().color = Color.yellow;
				}else{
					if(allBattleInfo[_attackCount].hurt_HP[i] > 0){
						obj.transform.GetChild(0).GetComponent<UILabel>().color = new Color(0.035f, 0.984f, 0.318f, 1);
					}else{
						obj.transform.GetChild(0).GetComponent<UILabel>().color = Color.red;
					}
				}
				
				if(allBattleInfo[_attackCount].hurt_HP[i] != 0){
					obj.transform.GetChild(0).GetComponent<UILabel>().text = allBattleInfo[_attackCount].hurt_HP[i].ToString();
				}
			}else{
				obj.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
				obj.transform.GetChild(0).GetComponent<UILabel>().text = "miss";
			}
			
			allPetCard[allBattleInfo[_attackCount].defender_Pos[i]].petCard.GetComponent<InitPetCardView>().HpChange(allBattleInfo[_attackCount].currentHP[i], allPetCard[allBattleInfo[_attackCount].defender_Pos[i]].maxHP);
		}
	}
	#endregion
	
	#region 战场开始结束动画
	/// <summary>
	/// Sound key pools filled in Awake and drawn at random per effect; every name must be a key in
	/// Globe.AllBattleAudio.
	/// </summary>
	List<string> skillSoundName = new List<string>();
	List<string> damageSoundName = new List<string>();
	/// <summary>
	/// Creates the card GameObject for one slot and stores it in item.petCard, which every other
	/// method reads. The 0.3 s wait lets the spawn flash play first. The card sits under its slot
	/// anchor at local zero, which is why other code uses petCard.transform.parent as the slot
	/// position.
	/// </summary>
	IEnumerator PlayBornMagic (Transform _transform, _BaseData.PetCard item) {
		yield return new WaitForSeconds(0.3f);
		
		item.petCard = (GameObject)Instantiate(Resources.Load("Prefab/PetCard")); 
		item.petCard.GetComponent<InitPetCardView>().InitPetCard(item.name, item.quality, item.property, item.petModel, item.grade, item.levle);
		// Panel depth grows with standPos, so higher slots draw above lower ones.
		item.petCard.GetComponent<UIPanel>().depth = item.petCard.GetComponent<UIPanel>().depth + item.standPos;
		item.petCard.transform.parent = _transform;
		item.petCard.transform.localScale = new Vector3 (1, 1, 1);
		item.petCard.transform.localPosition = new Vector3(0f, 0f, 0f);
		item.petCard.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		// Idle float of 4 units upward from the anchor. The start delay is 0.1 to 0.9 s (integer
		// Random.Range excludes 10), so cards don't move in step; Play_Fight switches this tween
		// off and on around its moves.
		item.petCard.GetComponent<TweenPosition>().from = item.petCard.transform.localPosition;
		item.petCard.GetComponent<TweenPosition>().to = new Vector3(item.petCard.transform.localPosition.x, item.petCard.transform.localPosition.y + 4, item.petCard.transform.localPosition.z);
		item.petCard.GetComponent<TweenPosition>().delay = .1f * UnityEngine.Random.Range(1,10);
		
		item.petCard.GetComponent<TweenPosition>().enabled = true;
		
		// A nonzero starSoulId adds the magic named by its study config as a child at a fixed
		// offset and scale; the key must be in Globe.allMagicObject.
		if(item.starSoulId != 0){
			GameObject obj = (GameObject)Instantiate(Globe.allMagicObject[_BaseData.BaseData.dict_StarSoulStudyConfig[item.starSoulId].magic_id], item.petCard.transform.position, item.petCard.transform.rotation); 
			obj.transform.localEulerAngles = new Vector3(0, 0, 0);
			obj.transform.parent = item.petCard.transform;
			obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
			obj.transform.localScale = new Vector3(390, 360, 360);
		}
		
		// During guide step 1, ids 3010101 to 3010104 get T220050 to T220053 and every other card
		// gets T220054. Outside the guide, except in Reward battles, a seven-digit id starting
		// with "10" and ending in "4" also gets T220054; 1000004 matches, 1000003 does not.
		if(MainPlayer.mainPlayer.guideStepCount == 1){
			if(item.id == 3010101){
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T220050"], item.petCard.transform.position, item.petCard.transform.rotation); 
				obj.transform.localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.parent = item.petCard.transform;
				obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
				obj.transform.localScale = new Vector3(390, 360, 360);
			}else if(item.id == 3010102){
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T220051"], item.petCard.transform.position, item.petCard.transform.rotation); 
				obj.transform.localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.parent = item.petCard.transform;
				obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
				obj.transform.localScale = new Vector3(390, 360, 360);
			}else if(item.id == 3010103){
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T220052"], item.petCard.transform.position, item.petCard.transform.rotation); 
				obj.transform.localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.parent = item.petCard.transform;
				obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
				obj.transform.localScale = new Vector3(390, 360, 360);
			}else if(item.id == 3010104){
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T220053"], item.petCard.transform.position, item.petCard.transform.rotation); 
				obj.transform.localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.parent = item.petCard.transform;
				obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
				obj.transform.localScale = new Vector3(390, 360, 360);
			}else{
				GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T220054"], item.petCard.transform.position, item.petCard.transform.rotation); 
				obj.transform.localEulerAngles = new Vector3(0, 0, 0);
				obj.transform.parent = item.petCard.transform;
				obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
				obj.transform.localScale = new Vector3(390, 360, 360);
			}
		}else if(MainPlayer.mainPlayer.currentBattleType != _BaseData.battleType.Reward &&
				item.id.ToString().Length == 7 && 
		         item.id.ToString().Substring(0, 2) == "10" && 
		         item.id.ToString().Substring(item.id.ToString().Length - 1, 1) == "4"){
			GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T220054"], item.petCard.transform.position, item.petCard.transform.rotation); 
			obj.transform.localEulerAngles = new Vector3(0, 0, 0);
			obj.transform.parent = item.petCard.transform;
			obj.transform.localPosition = new Vector3 (-1.92f, 0.24f, 0f);
			obj.transform.localScale = new Vector3(390, 360, 360);
		}
	}
	
	/// <summary>
	/// Runs when a defender dies. After 0.5 s, as the card is destroyed, it plays the puff at the
	/// card's last position. In adventure battles a slot index above 6 has a 50% chance to drop,
	/// split evenly, so 25% chest and 25% coin. Chests stop at the itemAndCount count and coins at
	/// 4, and PlayOver later drops whatever is still missing from those totals.
	/// </summary>
	IEnumerator PlayDieAwayMagic (Vector3 _vector, Quaternion _quaternion, int _standPos) {
		yield return new WaitForSeconds(0.5f);
		GameObject obj = (GameObject)Instantiate(Globe.allMagicObject["T210002"], _vector, _quaternion); 
		obj.AddComponent<setTime>();
		obj.GetComponent<setTime>().life = 0.3f;
		obj.transform.localEulerAngles = new Vector3(0, 0, 0);
		obj.transform.parent = gameObject.transform;
		
		if(MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure && _standPos > 6 && UnityEngine.Random.value <= 0.5f){
			float randomTemp = UnityEngine.Random.value;
			
			if(randomTemp < 0.5f){
				if(dropBoxCount < MainPlayer.mainPlayer.accountInfo.itemAndCount.Count){
					// Spawned at the dead card's world position; after parenting, the arc top
					// halves its local x and adds 240 to y, and the drop then falls to a random
					// point in the 0-80 square.
					GameObject dropObj = (GameObject)Instantiate(dropIntanceObj, _vector, _quaternion);
					dropObj.transform.parent = gameObject.transform;
					dropObj.transform.localEulerAngles = new Vector3(0, 0f, 0f);
					dropObj.transform.localScale = new Vector3(.7f, .7f, .7f);
					dropObj.GetComponent<UISprite>().color = Color.white;
					
					dropObj.transform.Find("Sprite").GetComponent<UISprite>().width = 90;
					dropObj.transform.Find("Sprite").GetComponent<UISprite>().height = 90;
					dropObj.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "ChestsShut";
					
					Vector3 dropObjFinalVec1 = new Vector3(dropObj.transform.localPosition.x/2, dropObj.transform.localPosition.y + 240, 0f);
					Vector3 dropObjFinalVec2 = new Vector3(UnityEngine.Random.value * 80f, UnityEngine.Random.value * 80f, 0f);
					iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec1, "time", .2f, "easeType", iTween.EaseType.easeOutQuad, "delay", .3f, "islocal", true));
					iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec2, "time", .2f, "easeType", iTween.EaseType.easeInQuad, "delay", .5f, "islocal", true));
					dropBoxCount ++;
					
					UIEventListener.Get(dropObj).onClick += new UIEventListener.VoidDelegate(DropObjFlyOut);
				}
			}else{
				if(dropGoldCount < 4){
					GameObject dropObj = (GameObject)Instantiate(dropIntanceObj, _vector, _quaternion);
					// Coins are parented to Globe.FightPanel, while chests are parented to this
					// view.
					dropObj.transform.parent = Globe.FightPanel.transform;
					dropObj.transform.localEulerAngles = new Vector3(0, 0f, 0f);
					dropObj.transform.localScale = new Vector3(.5f, .5f, .5f);
					dropObj.GetComponent<UISprite>().color = Color.white;
					
					dropObj.transform.Find("Sprite").GetComponent<UISprite>().width = 68;
					dropObj.transform.Find("Sprite").GetComponent<UISprite>().height = 68;
					dropObj.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "GoldCoin";
					
					Vector3 dropObjFinalVec1 = new Vector3(dropObj.transform.localPosition.x/2, dropObj.transform.localPosition.y + 240, 0f);
					Vector3 dropObjFinalVec2 = new Vector3(UnityEngine.Random.value * 80f, UnityEngine.Random.value * 80f, 0f);
					iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec1, "time", .2f, "easeType", iTween.EaseType.easeOutQuad, "delay", .3f, "islocal", true));
					iTween.MoveTo(dropObj, iTween.Hash("position", dropObjFinalVec2, "time", .2f, "easeType", iTween.EaseType.easeInQuad, "delay", .5f, "islocal", true));
					dropGoldCount ++;
					
					UIEventListener.Get(dropObj).onClick += new UIEventListener.VoidDelegate(DropObjFlyOut);
				}
			}
		}
	}
	
	/// <summary>
	/// Click handler for drops that sends the icon 600 units up in 0.2 s. The object stays until
	/// PlayOver's name sweep removes it.
	/// </summary>
	void DropObjFlyOut (GameObject go){
		iTween.MoveTo(go, iTween.Hash("position", new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 600, 0f), "time", .2f, "easeType", iTween.EaseType.easeInQuad, "delay", 0f, "islocal", true));
	}
	#endregion
	
	/// <summary>
	/// Drop prefab with a UISprite on its root and a child named Sprite; its name decides the clone
	/// name that PlayOver searches for.
	/// </summary>
	public GameObject dropIntanceObj;
	
	/// <summary>
	/// Drops made during the fight, reset in BattleMagicStart. PlayOver uses them to top up to four
	/// coins and one chest per item.
	/// </summary>
	int dropGoldCount;
	int dropBoxCount;
	
	#region 飞行技能方向控制
	/// <summary>
	/// Flies a linear doom projectile forward along its LookAt direction until it is within 0.2
	/// units of the first defender of the step that launched it. Each frame moves it 8 × deltaTime
	/// units, about 0.133 at 60 fps and speed 1. Since deltaTime is scaled, the speed setting
	/// speeds it up too.
	/// </summary>
	void Update () {
		if(isFly){
			if(magicFly != null && flyTarget != null){
				if(Vector3.Distance(magicFly.transform.position, flyTarget.position) > .2f){
					magicFly.transform.Translate(Vector3.forward * 8f * Time.deltaTime);
				}
			}
		}
	}
	#endregion

}
