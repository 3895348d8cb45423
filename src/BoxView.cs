/*
 * Runs the treasure-box screen: it shows free draws or a cooldown, sends single or ten-draw
 * requests through the game core, and reveals the results stored on MainPlayer. The draw mode is
 * written to boxOpenOnceOrNo before each request and read back by BoxResultOpen, and the "again"
 * button reuses the last mode. Results are read from boxItemId, boxItemType and boxItemCount at
 * the same index, and the result slots are hidden again using boxItemId.Count. Tutorial steps 3 to
 * 7 are advanced through guideStepCount as the player opens a box, confirms and closes. The view
 * subscribes to the shared refresh event in Start and unsubscribes in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using _BaseData;

public class BoxView : MonoBehaviour {
    public GameObject resultPanel;
    public UILabel freeCountLabel;
    public UILabel oncePrice;

    public UIButton openOnceButton;
    public UIButton openTenTimesButton;
    public UIButton oneAgainButton;
    public UIButton okButton;
    public UIButton closeButton;

    public GameObject itemPanel;
    /// <summary>
    /// The ten-draw slot lists are parallel: index i in each list belongs to the same slot, and the
    /// parent of qualityList[i] is the slot root that gets shown or hidden.
    /// </summary>
    public List<UISprite> qualityList = new List<UISprite>();
    public List<UISprite> iconList = new List<UISprite>();
    public List<GameObject> typeList = new List<GameObject>();
    public List<UILabel> countList = new List<UILabel>();
    /// <summary>
    /// These are the single-draw counterparts of the slot lists above.
    /// </summary>
    public UISprite quality;
    public UISprite icon;
    public GameObject type;
    public UILabel count;
    public GameObject boxClose;
    public UILabel againCouponLabel;

    void Awake() {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    // Use this for initialization
    void Start() {
        UIEventListener.Get(openOnceButton.gameObject).onClick += OpenBoxOnce;
        UIEventListener.Get(openTenTimesButton.gameObject).onClick += OpenBoxTenTimes;
        UIEventListener.Get(oneAgainButton.gameObject).onClick += OneAgainButtonClicl;
        UIEventListener.Get(okButton.gameObject).onClick += OkButtonClick;
        UIEventListener.Get(closeButton.gameObject).onClick += CloseButtonClick;
        // Subscribes to a static event. The matching removal in OnDestroy stops the event from
        // calling a destroyed view.
        PublicStaticFunction._functionRefresh += FunctionRefresh;
    }

    /// <summary>
    /// Rewrites the labels only once the cooldown has run out (limit &lt;= 0), because while it
    /// runs the TimeCount on freeCountLabel owns that text. A count of 2 shows 2/5 and the free
    /// price, and a count of 0 shows a price of "200".
    /// </summary>
    private void FunctionRefresh() {
            if (MainPlayer.mainPlayer.boxFreeTimeLimit <= 0) {
                freeCountLabel.text = "免费次数：" + MainPlayer.mainPlayer.boxFreeCount + "/5";
                oncePrice.text = MainPlayer.mainPlayer.boxFreeCount > 0 ? "免费" : "200";
            }
    }
    private void BoxOpenInit() {
        // The count text is shown when the cooldown is exactly 0 or no free draws remain.
        // Otherwise a countdown starts on the label with TimeCountOver as its callback. For
        // example, limit 0 with count 3 shows the free price, while limit 120 with count 3 starts
        // the countdown and shows "200".
        if (MainPlayer.mainPlayer.boxFreeTimeLimit == 0 || MainPlayer.mainPlayer.boxFreeCount == 0) {
            freeCountLabel.text = "免费次数：" + MainPlayer.mainPlayer.boxFreeCount + "/5";
            if (MainPlayer.mainPlayer.boxFreeCount > 0) {
                oncePrice.text = "免费";
            } else {
                oncePrice.text = "200";
            }
        }
        else {
            freeCountLabel.GetComponent<TimeCount>().TimeCountStart(MainPlayer.mainPlayer.boxFreeTimeLimit, "免费冷却时间：", TimeCountOver);
            oncePrice.text = "200";
        }

        // Tutorial step 3 points at the open-once button and moves to step 4, which BoxResultOpen
        // checks for.
        if (MainPlayer.mainPlayer.guideStepCount == 3) {
            Globe.guide_View.NewPlayerGuide(openOnceButton.transform, openOnceButton.transform.parent, 3);
            MainPlayer.mainPlayer.guideStepCount++;
        }
    }

    /// <summary>
    /// Runs when the countdown finishes. The price becomes free only if draws remain; otherwise it
    /// keeps the "200" set when the countdown started.
    /// </summary>
    private void TimeCountOver(System.Object obj = null){
        if (MainPlayer.mainPlayer.boxFreeCount > 0) {
            oncePrice.text = "免费";
        }
        freeCountLabel.text = "免费次数：" + MainPlayer.mainPlayer.boxFreeCount + "/5";
    }
        private void OpenBoxOnce(GameObject sender)
    {
        // The loading panel stays up until BoxResultOpen hides it.
        Globe.LoadingPanel.SetActive(true);
        MainPlayer.mainPlayer.boxOpenOnceOrNo = _BaseData.BoxIsOnce.Once;
        Globe.gameCore.SendMessage("DoOpenBoxController");
    }

    private void OpenBoxTenTimes(GameObject sender)
    {
        Globe.LoadingPanel.SetActive(true);
        MainPlayer.mainPlayer.boxOpenOnceOrNo = _BaseData.BoxIsOnce.Ten;
        Globe.gameCore.SendMessage("DoOpenBoxController");
    }

    /// <summary>
    /// The draw mode is not set here, so the last single or ten-draw choice is repeated. Slots are
    /// hidden by the previous result count before the new request.
    /// </summary>
    private void OneAgainButtonClicl(GameObject sender) {
        Globe.LoadingPanel.SetActive(true);
        for (int i = 0; i < MainPlayer.mainPlayer.boxItemId.Count; i++) {
            qualityList[i].transform.parent.gameObject.SetActive(false);
        }
        resultPanel.SetActive(false);
        Globe.gameCore.SendMessage("DoOpenBoxController");
    }

    /// <summary>
    /// Coroutine that reveals the draw results. A single draw fills the large slot at once, and a
    /// ten-draw fills the grid one slot at a time. The tutorial hand-off at the end runs after
    /// either branch.
    /// </summary>
    IEnumerator BoxResultOpen() {
        Globe.LoadingPanel.SetActive(false);

        if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Once) {
            oneAgainButton.transform.Find("Label").GetComponent<UILabel>().text = "再抽一次";
            againCouponLabel.text = "200";
            itemPanel.SetActive(false);
            quality.transform.parent.gameObject.SetActive(true);
            // Type 1000 results are items looked up in dict_ItemData, and any other type is
            // treated as a pet from dict_PetConfig.
            if (MainPlayer.mainPlayer.boxItemType[0] == 1000) {
                quality.spriteName = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.boxItemId[0]].itemQuality.ToString();
                icon.spriteName = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.boxItemId[0]].itemIcon;
                count.gameObject.SetActive(true);
                // A count of 1 shows a blank label and larger counts show the number, so 5 shows
                // "5".
                if (MainPlayer.mainPlayer.boxItemCount[0] == 1) {
                    count.text = string.Empty;
                }
                else {
                    count.text = MainPlayer.mainPlayer.boxItemCount[0].ToString();
                }
                // The type marker appears when the item type's first decimal digit is 2, so 2105
                // shows it and 1105 hides it.
                if (_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.boxItemId[0]].itemType.ToString().Substring(0, 1) == "2") {
                    type.SetActive(true);
                }
                else {
                    type.SetActive(false);
                }
            }
            else {
                // The new-pet panel is created from the prefab once and reused after that. Both
                // paths initialise it with the first pet type and send AutoClick.
                if (Globe.GetNewPetPanel == null) {
                    Globe.GetNewPetPanel = (GameObject)Instantiate(Resources.Load("Prefab/GetNewPetPanel"));
                    Globe.GetNewPetPanel.transform.parent = Globe.UICamera.transform;
                    Globe.GetNewPetPanel.transform.localPosition = Vector3.zero;
                    Globe.GetNewPetPanel.transform.localScale = new Vector3(1, 1, 1);
                    Globe.GetNewPetPanel.transform.localEulerAngles = new Vector3(0, 0, 0);
                    Globe.GetNewPetPanel.GetComponent<GetNewPetView>().InitView(MainPlayer.mainPlayer.boxPetTypeList[0], new Vector3(567f, 225f, 0), "box");
                    Globe.GetNewPetPanel.SendMessage("AutoClick");
                }
                else {
                    Globe.GetNewPetPanel.SetActive(true);
                    Globe.GetNewPetPanel.GetComponent<GetNewPetView>().InitView(MainPlayer.mainPlayer.boxPetTypeList[0], new Vector3(567f, 225f, 0), "box");
                    Globe.GetNewPetPanel.SendMessage("AutoClick");
                }
                quality.spriteName = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.boxItemId[0]].quality.ToString();
                icon.spriteName = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.boxItemId[0]].petIcon;
                type.SetActive(false);
                count.gameObject.SetActive(false);

                // The effect is only created when its key is loaded. It gets a setTime component
                // and no reference to it is kept here.
                if (Globe.allMagicObject.ContainsKey("T230106")) {
                    GameObject magic = (GameObject)Instantiate(Globe.allMagicObject["T230106"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation);
                    magic.transform.localEulerAngles = new Vector3(0, 0, 0);
                    magic.transform.parent = Globe.UICamera.transform;
                    magic.AddComponent<setTime>();
                }
            }

            // Waiting until the end of the frame lets the slot contents be set before the closed
            // box is hidden and the result panel appears.
            yield return new WaitForEndOfFrame();
            boxClose.transform.parent.gameObject.SetActive(false);
            resultPanel.SetActive(true);
        }
        else if (MainPlayer.mainPlayer.boxOpenOnceOrNo == BoxIsOnce.Ten) {

            // The confirm and again buttons stay hidden during the staggered reveal and are
            // restored after the loop, so no new draw can start midway.
            okButton.gameObject.SetActive(false);
            oneAgainButton.gameObject.SetActive(false);
            againCouponLabel.transform.parent.gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();
            boxClose.transform.parent.gameObject.SetActive(false);
            resultPanel.SetActive(true);

            oneAgainButton.transform.Find("Label").GetComponent<UILabel>().text = "再抽十次";
            againCouponLabel.text = "1800";
            itemPanel.SetActive(true);
            quality.transform.parent.gameObject.SetActive(false);
            // Each slot appears 0.2 s after the previous one, so ten results take about 2 s. A
            // slot is only shown after its sprites are set.
            for (int i = 0; i < MainPlayer.mainPlayer.boxItemId.Count; i++) {
                yield return new WaitForSeconds(0.2f);
                if (MainPlayer.mainPlayer.boxItemType[i] == 1000) {
                    qualityList[i].spriteName = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.boxItemId[i]].itemQuality.ToString();
                    iconList[i].spriteName = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.boxItemId[i]].itemIcon;
                    countList[i].gameObject.SetActive(true);
                    if (MainPlayer.mainPlayer.boxItemCount[i] == 1) {
                        countList[i].text = string.Empty;
                    }
                    else {
                        countList[i].text = MainPlayer.mainPlayer.boxItemCount[i].ToString();
                    }
                    if (_BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.boxItemId[i]].itemType.ToString().Substring(0, 1) == "2") {
                        typeList[i].SetActive(true);
                    }
                    else {
                        typeList[i].SetActive(false);
                    }
                }
                else {
                    qualityList[i].spriteName = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.boxItemId[i]].quality.ToString();
                    iconList[i].spriteName = _BaseData.BaseData.dict_PetConfig[MainPlayer.mainPlayer.boxItemId[i]].petIcon;
                    countList[i].gameObject.SetActive(false);
                    typeList[i].SetActive(false);
                }
                qualityList[i].transform.parent.gameObject.SetActive(true);
            }
            okButton.gameObject.SetActive(true);
            oneAgainButton.gameObject.SetActive(true);
            againCouponLabel.transform.parent.gameObject.SetActive(true);

            // The pet panel appears only when the draw contained pets, and it is given only the
            // first pet type.
            if (MainPlayer.mainPlayer.boxPetTypeList.Count != 0)
            {
                if (Globe.GetNewPetPanel == null)
                {
                    Globe.GetNewPetPanel = (GameObject)Instantiate(Resources.Load("Prefab/GetNewPetPanel"));
                    Globe.GetNewPetPanel.transform.parent = Globe.UICamera.transform;
                    Globe.GetNewPetPanel.transform.localPosition = Vector3.zero;
                    Globe.GetNewPetPanel.transform.localScale = new Vector3(1, 1, 1);
                    Globe.GetNewPetPanel.transform.localEulerAngles = new Vector3(0, 0, 0);
                    Globe.GetNewPetPanel.GetComponent<GetNewPetView>().InitView(MainPlayer.mainPlayer.boxPetTypeList[0], new Vector3(567f, 225f, 0), "box");
                    Globe.GetNewPetPanel.SendMessage("AutoClick");
                }
                else
                {
                    Globe.GetNewPetPanel.SetActive(true);
                    Globe.GetNewPetPanel.GetComponent<GetNewPetView>().InitView(MainPlayer.mainPlayer.boxPetTypeList[0], new Vector3(567f, 225f, 0), "box");
                    Globe.GetNewPetPanel.SendMessage("AutoClick");
                }
                if (Globe.allMagicObject.ContainsKey("T230106")) {
                    GameObject magic = (GameObject)Instantiate(Globe.allMagicObject["T230106"], Globe.UICamera.transform.position, Globe.UICamera.transform.rotation);
                    magic.transform.localEulerAngles = new Vector3(0, 0, 0);
                    magic.transform.parent = Globe.UICamera.transform;
                    magic.AddComponent<setTime>();
                }
            }
        }

        // Tutorial step 4 points at the confirm button and moves on to step 5.
        if (MainPlayer.mainPlayer.guideStepCount == 4) {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(okButton.transform, okButton.transform.parent, 4);
            MainPlayer.mainPlayer.guideStepCount++;
        }
    }
        private void OkButtonClick(GameObject sender) {
            // Both checks run in order within one click, so a player at step 5 gets guide 5, then
            // immediately guide 6 on the close button, and ends at step 7.
            if (MainPlayer.mainPlayer.guideStepCount == 5) {
                Globe.guide_View.CloseGuidePanel();
                Globe.guide_View.NewPlayerGuide(null, null, 5);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            if (MainPlayer.mainPlayer.guideStepCount == 6) {
                Globe.guide_View.CloseGuidePanel();
                Globe.guide_View.NewPlayerGuide(closeButton.transform, closeButton.transform.parent, 6);
                MainPlayer.mainPlayer.guideStepCount += 1;
            }
            for (int i = 0; i < MainPlayer.mainPlayer.boxItemId.Count; i++) {
                qualityList[i].transform.parent.gameObject.SetActive(false);
            }
            resultPanel.SetActive(false);
        }

    /// <summary>
    /// At step 7 the guide is handed back to the main panel. The step count is not changed here.
    /// </summary>
    private void CloseButtonClick(GameObject sender) {
        if (MainPlayer.mainPlayer.guideStepCount == 7)
        {
            Globe.guide_View.CloseGuidePanel();
            Globe.MainPanel.SendMessage("NewPlayerGuideFunction");
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// DontRequireReceiver keeps SendMessage from logging an error if nothing on the main panel
    /// handles RightFunctionOpen.
    /// </summary>
    void OnDisable() {
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy() {
        PublicStaticFunction._functionRefresh -= FunctionRefresh;
    }
}
