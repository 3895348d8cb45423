/*
 * Shows the list of base-war targets and a detail panel for the one the player clicks, then
 * reports the chosen target to the game core. OpenSucceed fills the list from
 * dict_UnionBaseWarConfig and renames each entry button, and each name label's parent, to its
 * config key. The click handlers read that key back with int.Parse, so entries only resolve to
 * config rows after OpenSucceed has run. OpenSeletct copies the key onto the select button, and
 * SelectBaseWarSelectButtonClick stores it on MainPlayer and sends
 * "SaveExpeditionMonsterController" with "baseWar".
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseWarSelectBaseView : MonoBehaviour {
    public List<UILabel> baseWarNameLabel;
    public List<UIButton> baseWarButton;

    public GameObject selectBaseWarPanel;
    public UILabel selectBaseWarNameLabel;
    public UISprite selectBaseWarIcon;
    public UILabel selectBaseWarDescribeLabel;
    public UILabel selectBaseWarGetGoldLabel;
    public UILabel selectBaseWarGetCouponLabel;
    public UILabel selectBaseWarUnionNameLabel;
    public InitPetCardView selectBaseWarMonsterPetCard;
    public List<InitEquipItemView> selectBaseWarGetEquip = new List<InitEquipItemView>();
    public UIButton selectBaseWarSelectButton;

    GameObject bossMagic;

    /// <summary>
    /// Parents the view under the UI camera and resets its local transform, so it sits at the
    /// camera origin at unit scale whatever the prefab's own transform was.
    /// </summary>
    void Awake() {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

	// Use this for initialization
	void Start () {
        // The loop runs to baseWarButton.Count and also indexes baseWarNameLabel, so that list
        // needs at least as many entries. Each entry answers clicks both on its button and on its
        // label's parent.
        for (int i = 0; i < baseWarButton.Count; i++) {
            UIEventListener.Get(baseWarButton[i].gameObject).onClick += OpenSeletct;
            UIEventListener.Get(baseWarNameLabel[i].transform.parent.gameObject).onClick += OpenSeletct;
        }
        UIEventListener.Get(selectBaseWarSelectButton.gameObject).onClick += SelectBaseWarSelectButtonClick;
	}

    private void OpenSucceed() {
        int i = 0;
        // Rows go into UI slots in dictionary enumeration order. With 3 config rows, slots 0 to 2
        // get the names and keys, so there must be at least as many slots as rows.
        foreach (var value in _BaseData.BaseData.dict_UnionBaseWarConfig) {
            baseWarNameLabel[i].text = value.Value.baseWarName;
            baseWarNameLabel[i].transform.parent.name = value.Key.ToString();
            baseWarButton[i].name = value.Key.ToString();
            i++;
        }
    }

    private void OpenSeletct(GameObject sender) {
        // The bossMagic check creates the effect only once per view, so repeated clicks do not
        // stack copies. Its position and scale are set after parenting, so they are in the pet
        // card's local space.
        if (Globe.allMagicObject.ContainsKey("T220054") && bossMagic == null) {
            bossMagic = (GameObject)Instantiate(Globe.allMagicObject["T220054"], selectBaseWarMonsterPetCard.transform.position, selectBaseWarMonsterPetCard.transform.rotation);
            bossMagic.transform.localEulerAngles = new Vector3(0, 0, 0);
            bossMagic.transform.parent = selectBaseWarMonsterPetCard.transform;
            bossMagic.transform.localPosition = new Vector3(-1.92f, 0.24f, 0);
            bossMagic.transform.localScale = new Vector3(390f, 360f, 360f);
        }
        // The select button carries the chosen key to SelectBaseWarSelectButtonClick through its
        // name.
        selectBaseWarSelectButton.name = sender.name;
        _BaseData.UnionBaseWarConf baseWarData = _BaseData.BaseData.dict_UnionBaseWarConfig[int.Parse(sender.name)];
        _BaseData.UnionActivityMonsterConf monsterData = _BaseData.BaseData.dict_UnionStrongPointMonsterConfig[baseWarData.monsterId];
        _BaseData.PetCard monsterCard = _BaseData.BaseData.dict_MonsterInfoConfig[baseWarData.monsterId];
        selectBaseWarNameLabel.text = baseWarData.baseWarName;
        selectBaseWarDescribeLabel.text = baseWarData.baseWarDescribe;
        selectBaseWarGetCouponLabel.text = _BaseData.BaseData.dict_UnionDropConfig[monsterData.win_drop].donate.ToString();
        selectBaseWarGetGoldLabel.text = _BaseData.BaseData.dict_UnionDropConfig[monsterData.win_drop].gold.ToString();
        selectBaseWarIcon.spriteName = baseWarData.icon;
        // All reward slots are hidden first so that items from a previously viewed base don't stay
        // visible. Only the first entry of the drop list is shown: with 2 items, slots 0 and 1 are
        // turned on and the rest stay hidden.
        for (int i = 0; i < selectBaseWarGetEquip.Count; i++) {
            selectBaseWarGetEquip[i].gameObject.SetActive(false);
        }
        int j = 0;
        foreach (var value in _BaseData.BaseData.dict_DropConfig[_BaseData.BaseData.dict_UnionDropConfig[monsterData.win_drop].dropList[0]].drop_item) {
            selectBaseWarGetEquip[j].gameObject.SetActive(true);
            selectBaseWarGetEquip[j].InitItem(value.Key, value.Value);
            j++;
        }
        // An owner name of "0" means no union holds the base, and the fixed unoccupied text is
        // shown instead.
        if (baseWarData.ownUnionName == "0") {
            selectBaseWarUnionNameLabel.text = "未被占领";
        } else {
            selectBaseWarUnionNameLabel.text = baseWarData.ownUnionName;
        }
        selectBaseWarMonsterPetCard.InitPetCard(monsterCard.name, monsterCard.quality, monsterCard.property, monsterCard.petModel, monsterCard.grade, monsterCard.levle);
        selectBaseWarPanel.SetActive(true);
    }

    private void SelectBaseWarSelectButtonClick(GameObject sender) {
        MainPlayer.mainPlayer.baseWarSelectBase = int.Parse(sender.name);
        Globe.gameCore.SendMessage("SaveExpeditionMonsterController", "baseWar");
    }

    /// <summary>
    /// Hides the detail panel and leaves the list open.
    /// </summary>
    private void SelectSucceed() {
        selectBaseWarPanel.SetActive(false);
    }
}
