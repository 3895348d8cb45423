/*
 * Runs the lineup screen, where the player puts up to four pets into battle slots, attaches owned
 * star souls to occupied slots, and passes the result on through Globe.gameCore.
 * EmBattleOpenSucceed must run before any slot click, because it builds petInEmBattleTemp (pet id
 * to 1-based slot number) and fills the pet list and the slots from MainPlayer.mainPlayer. Pets
 * and souls both use two clicks: a list click stores an id in EmBattleCheckTemp or soulCheckTemp,
 * and the next slot click uses it. Saving copies the working lineup back to MainPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using _BaseData;
using UnityEngine;

/// <summary>
/// Reads and writes its game data on MainPlayer.mainPlayer. The inspector lists are matched by
/// index: slot i in inBattleContent and isSoulInBattleIcon is slot number i + 1, and haveSoulIcon
/// and haveSoulIconMark share indices.
/// </summary>
public class EmBattleView : MonoBehaviour {
    /// <summary>
    /// Prefab cloned for every pet list entry and every slot item. The code expects it to carry
    /// InitPetItemView and BoxCollider components.
    /// </summary>
    public GameObject itemInstance;

    /// <summary>
    /// Parent of the pet list. Its children are named by pet id, its UIGrid is told to reposition
    /// after entries are added, and the guide steps look entries up here by that name.
    /// </summary>
    public Transform content1;

    //--------------出战宠物一览----begin

    //选中的宠物ID
    string petCheckId;

    //出战宠物一览
    public List<GameObject> inBattleContent = new List<GameObject>();

    //出战宠物一览--对应在全体宠物一览里面的预制体
    Dictionary<int, GameObject> allHaveBattlePet = new Dictionary<int, GameObject>();
    //*********保存按钮
    public UIButton SaveEmBattle;

    //战斗力
    public UILabel tacticalLabel;
    /// <summary>
    /// Sum of the tactical values of the pets in petInEmBattleTemp, recomputed from zero after each
    /// slot click and on open. For example, pets with 120 and 95 give 215.
    /// </summary>
    int allTactical = 0;

    //出战队伍临时保存容器
    Dictionary<int, int> petInEmBattleTemp;

    //--------------出战宠物一览----end

    /// <summary>
    /// ----------------星魂模块-begin
    /// </summary>
    //当前出战的星魂
    public List<UISprite> isSoulInBattleIcon;

    //拥有的星魂
    public List<UISprite> haveSoulIcon;

    /// <summary>
    /// One mark per owned soul, with the same index as haveSoulIcon. A mark is active while that
    /// soul sits in a battle slot, and its index is read from the last digit of the soul's object
    /// name.
    /// </summary>
    public List<GameObject> haveSoulIconMark;

    //刷新按钮
    public UIButton refreshButton;

    public UIButton soulRuleButton;

    /// <summary>
    /// Rules panel shown by soulRuleButton; nothing in this class hides it again.
    /// </summary>
    public GameObject soulRuleGameObject;
    /// <summary>
    /// ----------------星魂模块-end
    /// </summary>

    /// <summary>
    /// 排队匹配
    /// </summary>
    public GameObject matchGameObject;
    /// <summary>
    /// Label for the match-wait clock. The fields below hold the seconds counted by AddCount and
    /// the pieces used to format them.
    /// </summary>
    public UILabel matchTime;
    public UIButton cancelButton;
    /// <summary>
    /// Seconds counted since Start by AddCount. SatrtBoxingMatch sets it back to 0, so the clock
    /// measures the current wait rather than the time since the view started.
    /// </summary>
    int timeCount = 0;
    int minute;
    int second;
    string middle;
    /// <summary>
    /// Reparents the view to the UI camera and resets its local transform, so the panel sits at the
    /// camera origin at unit scale whatever values the prefab was created with.
    /// </summary>
    private void Awake() {
        this.gameObject.transform.parent = Globe.UICamera.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    
    
    
    void Start() {
        //星魂规则
        UIEventListener.Get(soulRuleButton.gameObject).onClick += SoulRuleButtonClick;

        //保存按钮
        UIEventListener.Get(SaveEmBattle.gameObject).onClick += SaveEmBattleToServer;
        //-----------------出战队伍一览----begin

        //为出站队伍加响应
        for (int i = 0; i < inBattleContent.Count; i++) {
            // Slot click handler. The action it takes depends on whether the slot already has a
            // pet child and whether a pet is selected in EmBattleCheckTemp.
            UIEventListener.Get(inBattleContent[i]).onClick += PutPetInContent;
        }

        UIEventListener.Get(cancelButton.gameObject).onClick += CancelMatch;

        //-----------------出战队伍一览----end

        //为星魂图标添加点击事件
        for (int i = 0; i < isSoulInBattleIcon.Count; i++) {
            // Slot soul icons and owned soul icons are a pair: an owned soul is picked first, then
            // a slot icon is clicked to equip it there.
            UIEventListener.Get(isSoulInBattleIcon[i].gameObject).onClick += IsSoulInBattleIconClick;
        }
        for (int i = 0; i < haveSoulIcon.Count; i++) {
            UIEventListener.Get(haveSoulIcon[i].gameObject).onClick += HaveSoulIconClick;
        }
        //匹配时间的计数
        InvokeRepeating("AddCount", 1, 1);
        //刷新星魂
        UIEventListener.Get(refreshButton.gameObject).onClick += RefreshButtonClick;
    }

    /// <summary>
    /// 星魂规则按钮被点击
    /// </summary>
    /// <param name="go"></param>
    void SoulRuleButtonClick(GameObject go) {
        soulRuleGameObject.SetActive(true);
    }

    /// <summary>
    /// 刷新星魂库按钮被点击
    /// </summary>
    /// <param name="go"></param>
    void RefreshButtonClick(GameObject go) {
        // Shows the loading panel and asks the game core controller for a new soul roll.
        // StarSoulRefreshSucceed hides the panel again.
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("StarSoulRefreshController");
    }

    /// <summary>
    /// 刷新星魂成功
    /// </summary>
    void StarSoulRefreshSucceed() {
        // Redraws every owned soul icon from currentHaveStudySoul, which needs at least as many
        // entries as haveSoulIcon. A value of 0 shows a locked icon and 1 an open, empty one; any
        // other value is a soul id whose icon comes from dict_StarSoulStudyConfig.
        Globe.SetLoadingPanelInAtive();
        for (int i = 0; i < haveSoulIcon.Count; i++) {
            if (MainPlayer.mainPlayer.currentHaveStudySoul[i] == 0) {
                haveSoulIcon[i].spriteName = "xinghun_locked";
                haveSoulIcon[i].name = "xinghun_locked";
            } else if (MainPlayer.mainPlayer.currentHaveStudySoul[i] == 1) {
                haveSoulIcon[i].spriteName = "xinghun_open";
                haveSoulIcon[i].name = "xinghun_open";
            } else {
                haveSoulIcon[i].spriteName = BaseData.dict_StarSoulStudyConfig[MainPlayer.mainPlayer.currentHaveStudySoul[i]].soul_icon;
                // The object name is the soul id followed by the icon index; for example, soul
                // 123456 in icon 2 becomes "1234562". The slot code later cuts this last character
                // off as the mark index, so the index must fit in one digit.
                haveSoulIcon[i].name = MainPlayer.mainPlayer.currentHaveStudySoul[i].ToString() + i.ToString();
            }
        }
    }

    /// <summary>
    /// 点击已有的精灵星魂
    /// </summary>
    /// <param name="sender"></param>
    void HaveSoulIconClick(GameObject sender) {
        // Arena and BlunderAttack modes refuse to pick a soul and show a tip instead. The list
        // carries the message text and a second value, "0", to OpereteTips.
        if (MainPlayer.mainPlayer.currentBattleType == battleType.Arena || MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack) {
            List<string> _tip = new List<string>();
            _tip.Add("当前战斗模式不能使用星魂");
            _tip.Add("0");
            Globe.MainPanel.SendMessage("OpereteTips", _tip);
            return;
        }
        // Locked and open owned icons carry placeholder names, so clicking them selects nothing.
        if (sender.name == "xinghun_locked" || sender.name == "xinghun_open") {
            return;
        }
        // Stores the full name (soul id plus index digit) for the next click in
        // IsSoulInBattleIconClick.
        MainPlayer.mainPlayer.soulCheckTemp = sender.name;
    }

    /// <summary>
    /// 点击出战上面的星魂
    /// </summary>
    void IsSoulInBattleIconClick(GameObject go) {
        //初始化出战的位置
        int _index = isSoulInBattleIcon.IndexOf(go.GetComponent<UISprite>());

        //有选择的星魂
        if (MainPlayer.mainPlayer.soulCheckTemp != null) {
            // The slot icon's index also indexes inBattleContent, so the pet checks below look at
            // the pet in the same position. The mode check is repeated here before anything is
            // equipped.
            if (MainPlayer.mainPlayer.currentBattleType == battleType.Arena || MainPlayer.mainPlayer.currentBattleType == battleType.BlunderAttack) {
                List<string> _tip = new List<string>();
                _tip.Add("当前战斗模式不能使用星魂");
                _tip.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", _tip);
                return;
            }
            //没有宠物出战不能装备星魂
            if (inBattleContent[_index].transform.childCount == 0) {
                // An empty slot has no pet child, so no soul can go there. The selection stays set
                // because this returns before it is cleared.
                List<string> _tip = new List<string>();
                _tip.Add("没有宠物出战，不能上星魂");
                _tip.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", _tip);
                return;
            }
            // The slot object's name holds the id of the pet last placed there, and pets whose
            // card quality is below 6 are refused. If that id is not in allPetCard, this check is
            // skipped.
            if (MainPlayer.mainPlayer.allPetCard.ContainsKey(int.Parse(inBattleContent[_index].name)) && MainPlayer.mainPlayer.allPetCard[int.Parse(inBattleContent[_index].name)].quality < 6) {
                List<string> _tip = new List<string>();
                _tip.Add("当前宠物未觉醒，不能使用星魂");
                _tip.Add("0");
                Globe.MainPanel.SendMessage("OpereteTips", _tip);
                return;
            }

            //替换
            ///切换时如果当前未上阵
            if (isSoulInBattleIcon[_index].spriteName == "xinghun_open") {
                // A slot showing the open sprite has no soul yet. The code writes the soul name,
                // sets the sprite to the id part (the name without its last digit), and lights the
                // owned mark given by that digit; "1234562" gives sprite "123456" and mark 2.
                isSoulInBattleIcon[_index].name = MainPlayer.mainPlayer.soulCheckTemp;
                isSoulInBattleIcon[_index].spriteName = MainPlayer.mainPlayer.soulCheckTemp.Substring(0, MainPlayer.mainPlayer.soulCheckTemp.Length - 1);
                haveSoulIconMark[int.Parse(MainPlayer.mainPlayer.soulCheckTemp.Substring(MainPlayer.mainPlayer.soulCheckTemp.Length - 1, 1))].SetActive(true);
            } else {
                // The slot already holds a soul. The last digit of its current name finds the old
                // soul's mark, which is turned off before the new soul's mark is lit, so only the
                // newly equipped soul stays marked.
                haveSoulIconMark[int.Parse(go.name.Substring(go.name.Length - 1, 1))].SetActive(false);
                isSoulInBattleIcon[_index].spriteName = MainPlayer.mainPlayer.soulCheckTemp.Substring(0, MainPlayer.mainPlayer.soulCheckTemp.Length - 1);
                haveSoulIconMark[int.Parse(MainPlayer.mainPlayer.soulCheckTemp.Substring(MainPlayer.mainPlayer.soulCheckTemp.Length - 1, 1))].SetActive(true);
                isSoulInBattleIcon[_index].name = MainPlayer.mainPlayer.soulCheckTemp;
            }
            // The selection is used up only on success; every early return above leaves it set.
            MainPlayer.mainPlayer.soulCheckTemp = null;
        } else  //没有选择星魂
          {
            //卸出操作
            if (isSoulInBattleIcon[_index].spriteName != "xinghun_open" && isSoulInBattleIcon[_index].spriteName != "xinghun_locked") {
                // When no soul is picked, clicking a slot that holds a soul unequips it. The owned
                // mark goes off and the sprite returns to open, while the slot's name keeps the
                // old soul text until the next equip.
                haveSoulIconMark[int.Parse(go.name.Substring(go.name.Length - 1, 1))].SetActive(false);
                isSoulInBattleIcon[_index].spriteName = "xinghun_open";
            }
        }
        // Both lists are rebuilt from the slot icons whenever the handler gets this far, skipping
        // locked and open slots. inBattleSoul maps the 1-based slot number to the soul id, and
        // isStarSoulCanRefresh collects the owned-icon index digit.
        MainPlayer.mainPlayer.inBattleSoul.Clear();
        MainPlayer.mainPlayer.isStarSoulCanRefresh.Clear();
        for (int i = 0; i < isSoulInBattleIcon.Count; i++) {
            if (isSoulInBattleIcon[i].spriteName != "xinghun_locked" && isSoulInBattleIcon[i].spriteName != "xinghun_open") {
                // Substring(0, 6) expects a six-digit soul id, and Substring(6, 1) then reads the
                // index digit. For "1234562" in slot index 0, this adds entry 1 → 123456 and index
                // 2.
                MainPlayer.mainPlayer.inBattleSoul.Add(i + 1, int.Parse(isSoulInBattleIcon[i].name.Substring(0, 6)));
                MainPlayer.mainPlayer.isStarSoulCanRefresh.Add(int.Parse(isSoulInBattleIcon[i].name.Substring(6, 1)));
            }
        }
    }

    //保存布阵到Server
    void SaveEmBattleToServer(GameObject sender) {
        // Rebuilds the soul map from the slot icons the same way IsSoulInBattleIconClick does, but
        // leaves isStarSoulCanRefresh as it was.
        MainPlayer.mainPlayer.inBattleSoul.Clear();
        for (int i = 0; i < isSoulInBattleIcon.Count; i++) {
            if (isSoulInBattleIcon[i].spriteName != "xinghun_locked" && isSoulInBattleIcon[i].spriteName != "xinghun_open") {
                MainPlayer.mainPlayer.inBattleSoul.Add(i + 1, int.Parse(isSoulInBattleIcon[i].name.Substring(0, 6)));
            }
        }

        // Section tests keep their own stored lineup, and every other mode writes petInEmBattle.
        // The copy is taken before the HP loop, so a dead pet stops the save after the stored
        // section-test lineup has already been replaced.
        if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest) {
            MainPlayer.mainPlayer.sectiontestPetInEmBattle = new Dictionary<int, int>(petInEmBattleTemp);
            foreach (KeyValuePair<int, int> _one in MainPlayer.mainPlayer.sectiontestPetInEmBattle) {
                if (MainPlayer.mainPlayer.allPetCard[_one.Key].HP <= 0) {
                    Globe.gameCore.SendMessage("ErrorOpereteController", "死亡的宠物不能出战");
                    return;
                }
            }
        } else {
            MainPlayer.mainPlayer.petInEmBattle = new Dictionary<int, int>(petInEmBattleTemp);
        }

        //必须有宠物上阵
        if (petInEmBattleTemp.Count == 0) {
            // Reached when every pet has been taken off. The lineup copy above has already been
            // stored by this point.
            Globe.gameCore.SendMessage("ErrorOpereteController", "必须有一个宠物上阵");
        } else {
            // The loading panel is shown before the request. emBattleNeedSave, which the slot
            // changes set, chooses between saving and then fetching, or fetching only.
            Globe.LoadingPanel.SetActive(true);
            //如果布阵有变化，保存；否则，不保存，直接请求数据
            if (MainPlayer.mainPlayer.emBattleNeedSave) {
                //保存并请求数据
                Globe.gameCore.SendMessage("SaveEmBattleToServerController");
            } else {
                //不保存，仅请求数据
                Globe.gameCore.SendMessage("RequestBattleDataController");
            }
        }
        // Closes the guide panel at these step counts whatever happened above, including the
        // empty-lineup error; only the dead-pet return skips it.
        if (MainPlayer.mainPlayer.guideStepCount == 33 || MainPlayer.mainPlayer.guideStepCount == 47 || MainPlayer.mainPlayer.guideStepCount == 57 || MainPlayer.mainPlayer.guideStepCount == 73 || MainPlayer.mainPlayer.guideStepCount == 92) {
            Globe.guide_View.CloseGuidePanel();
        }
    }


    //上下阵
    void PutPetInContent(GameObject sender) {
        //开始该位置是空的
        if (sender.transform.childCount == 0) {
            //调整上阵
            if (MainPlayer.mainPlayer.EmBattleCheckTemp != null) {
                //小于四名可以上阵
                if (petInEmBattleTemp.Count < 4) {
                    //将要上阵的宠物不能已经在上阵列表内
                    if (!petInEmBattleTemp.ContainsKey(int.Parse(MainPlayer.mainPlayer.EmBattleCheckTemp))) {
                        // Runs for an empty slot when a pet is selected, fewer than four pets are
                        // in the lineup and that pet is not already in it. A selected pet already
                        // in the lineup, or an empty slot with no selection, changes nothing
                        // except clearing the selection at the end.
                        MainPlayer.mainPlayer.emBattleNeedSave = true;
                        // The slot item and the slot object both take the pet id as their name,
                        // and the code below parses sender.name to find the pet card.
                        GameObject petObj = (GameObject)Instantiate(itemInstance);
                        petObj.transform.parent = sender.transform;
                        petObj.transform.localScale = new Vector3(1, 1, 1);
                        petObj.transform.localPosition = new Vector3(0, 0, 0);
                        petObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                        petObj.name = MainPlayer.mainPlayer.EmBattleCheckTemp;
                        sender.name = MainPlayer.mainPlayer.EmBattleCheckTemp;

                        // With the item's collider off, clicks reach the slot underneath, so the
                        // next click on this position comes back to this handler.
                        petObj.GetComponent<BoxCollider>().enabled = false;

                        // The seventh argument is false for the slot copy. The list entry below is
                        // redrawn with true, the same flag EmBattleOpenSucceed gives the list
                        // entries of pets in the lineup.
                        petObj.GetComponent<InitPetItemView>().InitPetItem(

                                                                               MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].id,
                                                                               MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].name,
                                                                               MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].petIcon,
                                                                               MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].quality,
                                                                               MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].grade,
                                                                               true,
                                                                               false,
                                                                               MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].levle,
                                                                               0
                                                                               );

                        // allHaveBattlePet must already hold this pet id, so EmBattleOpenSucceed
                        // must have built the list first. The pet is then added to the working
                        // lineup under its 1-based slot number, and the slot's soul icon is
                        // opened.
                        allHaveBattlePet[int.Parse(sender.name)].GetComponent<InitPetItemView>().InitPetItem(

                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].id,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].name,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].petIcon,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].quality,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].grade,
                                                                                                                          true,
                                                                                                                          true,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].levle,
                                                                                                                          0
                                                                                                                          );
                        //出战队伍里面装入数据
                        petInEmBattleTemp.Add(int.Parse(sender.name), inBattleContent.IndexOf(sender) + 1);
                        //解锁该出战宠物的星魂通道
                        isSoulInBattleIcon[inBattleContent.IndexOf(sender)].spriteName = "xinghun_open";
                    }
                } else {
                    // The lineup is capped at four pets.
                    Globe.gameCore.SendMessage("ErrorOpereteController", "只能四个宠物上阵");
                }

            }

        } else//上阵的位置已经有人
        {
            //更换上阵成员
            if (MainPlayer.mainPlayer.EmBattleCheckTemp != null) {
                // An occupied slot with a new pet selected that is not yet in the lineup means a
                // swap. Selecting a pet that is already in the lineup does nothing here.
                if (!petInEmBattleTemp.ContainsKey(int.Parse(MainPlayer.mainPlayer.EmBattleCheckTemp))) {
                    //将之前的名将下阵
                    foreach (Transform child in sender.transform) {
                        //移除上阵队伍
                        petInEmBattleTemp.Remove(int.Parse(child.name));
                        // Destroy waits until the end of the frame, so removing children inside
                        // this foreach over the slot's transform does not disturb the loop.
                        Destroy(child.gameObject);
                        // sender.name still holds the outgoing pet's id at this point, so this
                        // redraws that pet's list entry with the lineup flag off before the name
                        // is overwritten below.
                        allHaveBattlePet[int.Parse(sender.name)].GetComponent<InitPetItemView>().InitPetItem(

                                                                                                                      MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].id,
                                                                                                                      MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].name,
                                                                                                                      MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].petIcon,
                                                                                                                      MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].quality,
                                                                                                                      MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].grade,
                                                                                                                      true,
                                                                                                                      false,
                                                                                                                      MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].levle,
                                                                                                                      0
                                                                                                                      );
                        MainPlayer.mainPlayer.emBattleNeedSave = true;
                    }


                    if (MainPlayer.mainPlayer.EmBattleCheckTemp != null) {
                        // After the removal above the lineup has at most three pets, so this check
                        // passes whenever the lineup was kept within four.
                        if (petInEmBattleTemp.Count < 4) {
                            GameObject petObj = (GameObject)Instantiate(itemInstance);
                            petObj.transform.parent = sender.transform;
                            petObj.transform.localScale = new Vector3(1, 1, 1);
                            petObj.transform.localPosition = new Vector3(0, 0, 0);
                            petObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                            petObj.name = MainPlayer.mainPlayer.EmBattleCheckTemp;
                            sender.name = MainPlayer.mainPlayer.EmBattleCheckTemp;

                            petObj.GetComponent<BoxCollider>().enabled = false;

                            petObj.GetComponent<InitPetItemView>().InitPetItem(

                                                                                   MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].id,
                                                                                   MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].name,
                                                                                   MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].petIcon,
                                                                                   MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].quality,
                                                                                   MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].grade,
                                                                                   true,
                                                                                   false,
                                                                                   MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].levle,
                                                                                   0
                                                                                   );

                            allHaveBattlePet[int.Parse(sender.name)].GetComponent<InitPetItemView>().InitPetItem(

                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].id,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].name,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].petIcon,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].quality,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].grade,
                                                                                                                          true,
                                                                                                                          true,
                                                                                                                          MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].levle,
                                                                                                                          0
                                                                                                                          );
                            // The new pet takes the same 1-based slot number the outgoing pet had.
                            petInEmBattleTemp.Add(int.Parse(sender.name), inBattleContent.IndexOf(sender) + 1);
                            MainPlayer.mainPlayer.emBattleNeedSave = true;
                            //更换宠物后解锁星魂
                            int _indexSoul = inBattleContent.IndexOf(sender);
                            // A soul equipped on the outgoing pet is dropped: its owned mark goes
                            // off and the slot shows open again for the new pet.
                            if (isSoulInBattleIcon[_indexSoul].spriteName != "xinghun_open" && isSoulInBattleIcon[_indexSoul].spriteName != "xinghun_locked") {
                                haveSoulIconMark[int.Parse(isSoulInBattleIcon[_indexSoul].name.Substring(isSoulInBattleIcon[_indexSoul].name.Length - 1, 1))].SetActive(false);
                            }
                            isSoulInBattleIcon[_indexSoul].spriteName = "xinghun_open";
                        } else {
                            Globe.gameCore.SendMessage("ErrorOpereteController", "只能四个宠物上阵");
                        }
                    }

                }
            }//单击自身下阵
            else {
                // An occupied slot clicked with nothing selected takes the pet off and redraws its
                // list entry as not in the lineup.
                foreach (Transform child in sender.transform) {
                    //移除上阵队伍
                    petInEmBattleTemp.Remove(int.Parse(child.name));

                    Destroy(child.gameObject);
                    allHaveBattlePet[int.Parse(sender.name)].GetComponent<InitPetItemView>().InitPetItem(

                                                                                                                  MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].id,
                                                                                                                  MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].name,
                                                                                                                  MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].petIcon,
                                                                                                                  MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].quality,
                                                                                                                  MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].grade,
                                                                                                                  true,
                                                                                                                  false,
                                                                                                                  MainPlayer.mainPlayer.allPetCard[int.Parse(sender.name)].levle,
                                                                                                                  0
                                                                                                                  );

                    MainPlayer.mainPlayer.emBattleNeedSave = true;
                }
                // With no pet here now, the slot's soul icon goes to locked. If it held a soul,
                // that soul's mark is turned off first, using the last digit of the icon's name.
                int _indexXinghun = inBattleContent.IndexOf(sender);
                //上下阵
                if (isSoulInBattleIcon[_indexXinghun].spriteName != "xinghun_open") {
                    haveSoulIconMark[int.Parse(isSoulInBattleIcon[_indexXinghun].name.Substring(isSoulInBattleIcon[_indexXinghun].name.Length - 1, 1))].SetActive(false);
                    isSoulInBattleIcon[_indexXinghun].spriteName = "xinghun_locked";
                } else {
                    isSoulInBattleIcon[_indexXinghun].spriteName = "xinghun_locked";
                }
            }
        }
        //加载完成后将精灵清除以匹配下次的精灵
        MainPlayer.mainPlayer.EmBattleCheckTemp = null;
        //重新计算战斗力大小
        allTactical = 0;
        // Power is summed over the working lineup after every click, so every pet id in
        // petInEmBattleTemp must exist in allPetCard.
        foreach (KeyValuePair<int, int> _one in petInEmBattleTemp) {
            allTactical += MainPlayer.mainPlayer.allPetCard[_one.Key].tactical;
        }
        // [ffffff] and [-] are NGUI colour tags around the text, so the label shows it in white.
        tacticalLabel.text = "[ffffff]综合战力：\n" + allTactical + "[-]";





        //新手引导相关（布阵） --begin
        if (MainPlayer.mainPlayer.guideStepCount == 30) {

            // At the listed step counts, the current guide panel closes, a new one points at a
            // list entry or the save button, and the step count goes up by one, so each hook fires
            // once. Entries are found under content1 by pet id for pets whose card type equals the
            // listed value, and each matching pet gets its own NewPlayerGuide call.
            Globe.guide_View.CloseGuidePanel();
            foreach (KeyValuePair<int, PetCard> item in MainPlayer.mainPlayer.allPetCard) {
                if (item.Value.type == 4003) {
                    Globe.guide_View.NewPlayerGuide(content1.transform.Find(item.Key.ToString()), content1.transform.Find(item.Key.ToString()).parent, 30);
                }
            }
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 32 || MainPlayer.mainPlayer.guideStepCount == 72) {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(SaveEmBattle.transform, SaveEmBattle.transform.parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount += 1;

        }
        //--end

    }

    //打开布阵界面刷新数据
    void EmBattleOpenSucceed() {
        //清理缓存的数据
        if (allHaveBattlePet.Count != 0) {
            // Destroys the old list entries and empties the map before rebuilding, so reopening
            // the view does not duplicate entries.
            foreach (KeyValuePair<int, GameObject> _obj in allHaveBattlePet) {
                Destroy(_obj.Value.gameObject);
            }
            allHaveBattlePet.Clear();
        }

        //清理全部出战队伍
        foreach (GameObject _obj in inBattleContent) {
            // Only the first child of each slot is removed, and the slot objects keep their
            // earlier names.
            if (_obj.transform.childCount != 0) {
                Destroy(_obj.transform.GetChild(0).gameObject);
            }
        }
        // The working lineup is a copy, so edits stay local until SaveEmBattleToServer copies it
        // back.
        if (MainPlayer.mainPlayer.currentBattleType == battleType.SectionTest) {
            petInEmBattleTemp = new Dictionary<int, int>(MainPlayer.mainPlayer.sectiontestPetInEmBattle);
        } else {
            petInEmBattleTemp = new Dictionary<int, int>(MainPlayer.mainPlayer.petInEmBattle);
        }

        //刷新数据到容器
        foreach (KeyValuePair<int, PetCard> item in MainPlayer.mainPlayer.allPetCard) {
            // Creates one list entry per card, named by pet id. Pets already in the lineup get
            // true as the seventh argument.
            GameObject petObj = (GameObject)Instantiate(itemInstance);
            petObj.transform.parent = content1;
            petObj.transform.localScale = new Vector3(1, 1, 1);
            petObj.transform.localPosition = new Vector3(0, 0, 0);
            petObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            petObj.name = item.Key.ToString();
            
            if (!petInEmBattleTemp.ContainsKey(item.Key)) {
                petObj.GetComponent<InitPetItemView>().InitPetItem( item.Value.id,
                                                                    item.Value.name,
                                                                    item.Value.petIcon,
                                                                    item.Value.quality,
                                                                    item.Value.grade,
                                                                    true,
                                                                    false,
                                                                    item.Value.levle,
                                                                    0
                                                                   );
            } else {
                petObj.GetComponent<InitPetItemView>().InitPetItem( item.Value.id,
                                                                    item.Value.name,
                                                                    item.Value.petIcon,
                                                                    item.Value.quality,
                                                                    item.Value.grade,
                                                                    true,
                                                                    true,
                                                                    item.Value.levle,
                                                                    0
                                                                   );
            }


            // Clicking a list entry selects that pet for the next slot click.
            UIEventListener.Get(petObj).onClick += EmBattlePetMark;
            allHaveBattlePet.Add(item.Key, petObj);
            // repositionNow asks UIGrid to lay out its children again; setting it on every pass
            // has the same effect as setting it once.
            content1.GetComponent<UIGrid>().repositionNow = true;
        }
        //上阵队伍，下阵
        foreach (KeyValuePair<int, int> item in petInEmBattleTemp) {
            // Each lineup value is a 1-based slot number, so value - 1 indexes inBattleContent.
            // The slot object is renamed to the pet id so that later slot clicks can find the
            // card.
            GameObject petObj = (GameObject)Instantiate(itemInstance);
            petObj.transform.parent = inBattleContent[item.Value - 1].transform;
            petObj.transform.localScale = new Vector3(1, 1, 1);
            petObj.transform.localPosition = new Vector3(0, 0, 0);
            petObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            inBattleContent[item.Value - 1].name = item.Key.ToString();
            petObj.name = item.Key.ToString();
            petObj.GetComponent<BoxCollider>().enabled = false;
            petObj.GetComponent<InitPetItemView>().InitPetItem(  MainPlayer.mainPlayer.allPetCard[item.Key].id,
                                                                MainPlayer.mainPlayer.allPetCard[item.Key].name,
                                                                MainPlayer.mainPlayer.allPetCard[item.Key].petIcon, 
                                                                MainPlayer.mainPlayer.allPetCard[item.Key].quality, 
                                                                MainPlayer.mainPlayer.allPetCard[item.Key].grade,
                                                                true, 
                                                                false, 
                                                                MainPlayer.mainPlayer.allPetCard[item.Key].levle, 
                                                                0
                                                                );
        }
        allTactical = 0;
        foreach (KeyValuePair<int, int> _one in petInEmBattleTemp) {
            allTactical += MainPlayer.mainPlayer.allPetCard[_one.Key].tactical;
        }
        tacticalLabel.text = "[ffffff]综合战力：\n" + allTactical + "[-]";


        // The guide message goes out only while this object is active.
        if (gameObject.activeSelf) {
            gameObject.SendMessage("YiledGuide", SendMessageOptions.DontRequireReceiver);
        }

        //初始化星魂
        for (int i = 0; i < haveSoulIcon.Count; i++) {
            // Redraws the owned icons the same way as StarSoulRefreshSucceed and also turns every
            // mark off, which matches the slot reset below.
            if (MainPlayer.mainPlayer.currentHaveStudySoul[i] == 0) {
                haveSoulIcon[i].spriteName = "xinghun_locked";
                haveSoulIcon[i].name = "xinghun_locked";
            } else if (MainPlayer.mainPlayer.currentHaveStudySoul[i] == 1) {
                haveSoulIcon[i].spriteName = "xinghun_open";
                haveSoulIcon[i].name = "xinghun_open";
            } else {
                haveSoulIcon[i].spriteName = BaseData.dict_StarSoulStudyConfig[MainPlayer.mainPlayer.currentHaveStudySoul[i]].soul_icon;
                haveSoulIcon[i].name = MainPlayer.mainPlayer.currentHaveStudySoul[i].ToString() + i.ToString();
            }
            haveSoulIconMark[i].SetActive(false);
        }
        for (int i = 0; i < isSoulInBattleIcon.Count; i++) {

            // A slot whose number appears as a lineup value shows open, ready for a soul; any
            // other slot shows locked. Souls listed in inBattleSoul are not drawn back into the
            // slots here.
            if (!petInEmBattleTemp.ContainsValue(i + 1)) {
                isSoulInBattleIcon[i].spriteName = "xinghun_locked";
                isSoulInBattleIcon[i].name = "xinghun_locked";
            } else {
                isSoulInBattleIcon[i].spriteName = "xinghun_open";
                isSoulInBattleIcon[i].name = "xinghun_open";
            }

        }
    }

    void OnEnable() {
        // The match panel starts hidden each time the view opens, and AddCount updates the clock
        // only while the panel is shown.
        matchGameObject.SetActive(false);
        if (MainPlayer.mainPlayer.guideStepCount == 43) {
            gameObject.SendMessage("YiledGuide", SendMessageOptions.DontRequireReceiver);

        }
    }

    /// <summary>
    /// 新手引导
    /// </summary>
    /// <returns></returns>
    IEnumerator YiledGuide() {
        // After this wait, the objects destroyed in EmBattleOpenSucceed have left the hierarchy,
        // so Find by pet id under content1 reaches the new entries.
        yield return new WaitForSeconds(0.2f);
        if (MainPlayer.mainPlayer.guideStepCount == 28) {

            Globe.guide_View.CloseGuidePanel();
            foreach (KeyValuePair<int, PetCard> item in MainPlayer.mainPlayer.allPetCard) {
                if (item.Value.type == 2001) {
                    Globe.guide_View.NewPlayerGuide(content1.transform.Find(item.Key.ToString()), content1.transform.Find(item.Key.ToString()).parent, 28);
                }
            }
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 70) {
            Globe.guide_View.CloseGuidePanel();
            foreach (KeyValuePair<int, PetCard> item in MainPlayer.mainPlayer.allPetCard) {
                if (item.Value.type == 1002) {
                    Globe.guide_View.NewPlayerGuide(content1.transform.Find(item.Key.ToString()), content1.transform.Find(item.Key.ToString()).parent, 70);
                }
            }
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 46 || MainPlayer.mainPlayer.guideStepCount == 91) {
            

            // At these steps the game core guide controller is notified before the guide moves to
            // the save button.
            Globe.gameCore.SendMessage("GuideController");
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(SaveEmBattle.transform, SaveEmBattle.transform.parent, MainPlayer.mainPlayer.guideStepCount);
            MainPlayer.mainPlayer.guideStepCount += 1;

        }
        if (MainPlayer.mainPlayer.guideStepCount == 56) {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(SaveEmBattle.transform, SaveEmBattle.transform.parent, 56);
            MainPlayer.mainPlayer.guideStepCount += 1;

        }

    }


    /// <summary>
    /// 对出战ICon图标激活，切换时用
    /// </summary>
    /// <param name="sender"></param>
    void EmBattlePetMark(GameObject sender) {

        // The list entry's name is its pet id. It stays selected until the next slot click clears
        // it.
        MainPlayer.mainPlayer.EmBattleCheckTemp = sender.name;

        //新手引导相关（布阵） --begin
        if (MainPlayer.mainPlayer.guideStepCount == 29) {

            Globe.guide_View.CloseGuidePanel();
            // These hooks point at fixed slot positions, so the step 71 hook needs inBattleContent
            // to have at least six entries.
            Globe.guide_View.NewPlayerGuide(inBattleContent[1].transform, inBattleContent[1].transform.parent, 29);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 31) {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(inBattleContent[4].transform, inBattleContent[4].transform.parent, 31);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        if (MainPlayer.mainPlayer.guideStepCount == 71) {
            Globe.guide_View.CloseGuidePanel();
            Globe.guide_View.NewPlayerGuide(inBattleContent[5].transform, inBattleContent[5].transform.parent, 71);
            MainPlayer.mainPlayer.guideStepCount += 1;
        }
        //--end
    }

    /// <summary>
    /// Resets the counter, hides the loading panel and shows the match panel with the clock at
    /// zero. For 0 seconds: minute 0, second 0, middle ":0", text "00:00:00".
    /// </summary>
    void SatrtBoxingMatch() {
        Globe.SetLoadingPanelInAtive();
        timeCount = 0;
        minute = timeCount / 60;
        second = timeCount % 60;
        if (second < 10) {
            middle = ":0";
        } else {
            middle = ":";
        }
        matchTime.text = "00:0" + minute + middle + second;
        matchGameObject.SetActive(true);
    }

    /// <summary>
    /// Called once a second by Start's InvokeRepeating, starting one second in. The counter keeps
    /// running while the panel is hidden, and the label changes only while it is shown.
    /// </summary>
    void AddCount() {
        timeCount++;
        if (matchGameObject.activeSelf) {
            minute = timeCount / 60;
            second = timeCount % 60;
            if (second < 10) {
                middle = ":0";
            } else {
                middle = ":";
            }
            // For 75 seconds: minute 1, second 15, middle ":", text "00:01:15". The fixed "00:0"
            // prefix gives a two-digit minute field for 0 to 9 minutes.
            matchTime.text = "00:0" + minute + middle + second;
        }

    }


    void CancelMatch(GameObject sender) {
        // Asks the game core to cancel. The panel stays up until CancelMatchSucceed hides it.
        Globe.gameCore.SendMessage("CancelMatchController");
    }

    void CancelMatchSucceed() {
        // Clears the match flag on MainPlayer and hides the waiting panel.
        MainPlayer.mainPlayer.boxingMatchStart = false;
        matchGameObject.SetActive(false);
    }
}
