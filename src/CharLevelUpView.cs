using UnityEngine;

/// <summary>
/// Popup shown on character level-up. It displays old and new level and power, and advances the
/// new-player guide when opened and closed.
/// </summary>
public class CharLevelUpView : MonoBehaviour {
	public UILabel char_level_label;
	public UILabel pet_maxlavel_label;
	public UILabel beforePower;
	public UILabel afterPower;
	public UISprite sprite;
	public GameObject closebutton;

	void Awake() {
		// Parents the popup under the UI camera and resets its local transform, so it appears at a
		// fixed offset wherever it was spawned.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = new Vector3 (0,-55,0);
		gameObject.transform.localScale = new Vector3 (1, 1, 1);
		gameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
	}

	//更新界面显示
	public void InitCharLevelUp() {
		// On these guide steps the guide moves to the close button. The incremented values (19,
		// 34, 58, 63, 74, 79, 93, 98) are exactly the steps Closebuttonclick checks.
		if(MainPlayer.mainPlayer.guideStepCount==18||MainPlayer.mainPlayer.guideStepCount==33||MainPlayer.mainPlayer.guideStepCount==57||MainPlayer.mainPlayer.guideStepCount==62||MainPlayer.mainPlayer.guideStepCount==73||MainPlayer.mainPlayer.guideStepCount==78||MainPlayer.mainPlayer.guideStepCount==92||MainPlayer.mainPlayer.guideStepCount==97)
			{ 
		
		Globe.guide_View.CloseGuidePanel ();
		Globe.guide_View.NewPlayerGuide (closebutton.transform, closebutton.transform.parent, MainPlayer.mainPlayer.guideStepCount);
		MainPlayer.mainPlayer.guideStepCount++;}
		
		// Shows the previous level and the current level side by side. For example, charLevle 5
		// gives "4       5". Both labels get the same text.
		char_level_label.text = (MainPlayer.mainPlayer.charLevle -1).ToString()+ "       " +MainPlayer.mainPlayer.charLevle.ToString();
		pet_maxlavel_label.text = (MainPlayer.mainPlayer.charLevle -1).ToString()+ "       " +MainPlayer.mainPlayer.charLevle.ToString();
		// The before value is the current power minus 30. For example, 120 shows as 90.
		beforePower.text = (MainPlayer.mainPlayer.charPowerCount - 30).ToString ();
		afterPower.text = MainPlayer.mainPlayer.charPowerCount.ToString ();
		// Lays out the row left to right with 10-unit gaps. If beforePower is at x 0 with width
		// 40, the sprite goes to 50, and afterPower goes to 50 plus the sprite width plus 10.
		sprite.transform.localPosition = new Vector3 (beforePower.transform.localPosition.x + 10f + beforePower.width, sprite.transform.localPosition.y, 0);
		afterPower.transform.localPosition = new Vector3 (sprite.transform.localPosition.x +sprite.width + 10f, afterPower.transform.localPosition.y, 0);
	}

	//关闭按钮
	public void Closebuttonclick(GameObject _obj)
	{
		if (MainPlayer.mainPlayer.guideStepCount == 19 || MainPlayer.mainPlayer.guideStepCount == 63 || MainPlayer.mainPlayer.guideStepCount == 79 || MainPlayer.mainPlayer.guideStepCount == 98) {

			Globe.guide_View.CloseGuidePanel ();
			Globe.guide_View.NewPlayerGuide (Globe.MainPanel.transform.Find ("MoneyPanel/RightFunction/RightCheckbox"), Globe.MainPanel.transform.Find ("MoneyPanel/RightFunction/RightCheckbox").parent, MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount+=1;
		}
		if (MainPlayer.mainPlayer.guideStepCount == 34 || MainPlayer.mainPlayer.guideStepCount == 58 || MainPlayer.mainPlayer.guideStepCount == 74 || MainPlayer.mainPlayer.guideStepCount == 93) {

			Globe.guide_View.CloseGuidePanel ();
			Globe.guide_View.NewPlayerGuide (Globe.AccountPanel.transform.Find ("returnButton"), Globe.AccountPanel.transform.Find ("returnButton").parent, MainPlayer.mainPlayer.guideStepCount);
			MainPlayer.mainPlayer.guideStepCount+=1;
		}
		// Hides the popup rather than destroying it, so it can be shown again later.
		gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(closebutton).onClick += Closebuttonclick;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
