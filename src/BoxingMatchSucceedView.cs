/*
 * Fills the boxing-match victory panel from values stored on MainPlayer: the defeated player's
 * name, their union and the reward earned. Awake places the panel 38 units below the UI camera
 * centre. The match config's earning_type chooses both the reward amount and its icon.
 */
using UnityEngine;
using _BaseData;

public class BoxingMatchSucceedView : MonoBehaviour {
    public UILabel contentlabel;
    public Transform incometrans;
    public UILabel getGold;
    public UISprite getGoldSprite;

    // Use this for initialization
    void Awake() {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        gameObject.transform.localPosition = new Vector3(0, -38, 0);
        gameObject.transform.localScale = Vector3.one;
    }

    public void InitSuccessView()
    {
        // Clearing the text first keeps repeated calls from appending a second summary.
        contentlabel.text = string.Empty;
        contentlabel.text += "[fff4eb]击败玩家：" + MainPlayer.mainPlayer.boxingMatchCharName + "\n";
        // A union name of "0" means the opponent has no union.
        if (MainPlayer.mainPlayer.boxingMatchCharUnionName == "0") {
            contentlabel.text += "[fff4eb]所属公会：无\n";
        }
        else {
            contentlabel.text += "[fff4eb]所属公会：" + MainPlayer.mainPlayer.boxingMatchCharUnionName + "\n";
        }
        // Types 2 and 1 (or any other value) show the amounts added on accountInfo, while types 3
        // and 4 show the fixed earning from the config row.
        if (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].earning_type == 2) {
            getGold.text = MainPlayer.mainPlayer.accountInfo.couponAdd.ToString();
            getGoldSprite.spriteName = "Coupon";
        }
        else if (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].earning_type == 3) {
            getGold.text = BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].earning.ToString();
            getGoldSprite.spriteName = "mojing";
        }
        else if (BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].earning_type == 4)
        {
            getGold.text = BaseData.dict_BoxingMatchConfig[int.Parse(MainPlayer.mainPlayer.boxingMatchType)].earning.ToString();
            getGoldSprite.spriteName = "huoyuedu";
        }
        else {
            getGold.text = MainPlayer.mainPlayer.accountInfo.goldAdd.ToString();
            getGoldSprite.spriteName = "GoldCoin";
        }
    }
}
