/*
 * Fills one row of a plunder/defence log from a DefendLogInfo. It picks an attack view or a
 * defence view by comparing the record's attack_name with MainPlayer.mainPlayer.charName. Within
 * each view, attack_result 1 selects the winning layout and any other value selects the losing
 * one. The gold, spar and donate slots are shown or hidden to match. The attackBack button is
 * relabelled and returned so the caller can attach its own click handling.
 */
using UnityEngine;
using _BaseData;

public class InitBlunderDefendItemView : MonoBehaviour {

    public UIButton attackBack;

    public UISprite resultMark;
	
	public UILabel attackName;

    public UILabel getOrLossLabel;

    public UILabel getGold;

    /// <summary>
    /// Shows the spar amount, or the donate amount when donate is the only nonzero reward; its
    /// parent sprite is switched to match.
    /// </summary>
    public UILabel getSpar;

    public UILabel getDonate;
	// Use this for initialization
	void Start () {
		
	}


    /// <summary>
    /// Every branch sets the active state of all three reward slots, so which slots are visible
    /// depends only on the record passed in.
    /// </summary>
    public UIButton InitDefendItem ( DefendLogInfo _defendInfo )
    {
        // The player is the attacker here, so the row reads as a plunder ("掠夺") of defend_name,
        // with gains ("收益") on a win.
        if (MainPlayer.mainPlayer.charName == _defendInfo.attack_name)
        {
            resultMark.spriteName = "161018";
            if (_defendInfo.attack_result == 1)
            {
                getOrLossLabel.text = "收益 : ";
                getGold.text = _defendInfo.attack_getGold.ToString();
                getGold.transform.parent.gameObject.SetActive(true);
                // There are four cases: spar and donate both nonzero, both zero, only spar, or
                // only donate. For example, spar 0 and donate 5 reaches the last branch, which
                // shows 5 in the spar slot with the donate sprite.
                if (_defendInfo.attack_getSpar != 0 && _defendInfo.attack_getDonate != 0)
                {
                    getSpar.transform.parent.GetComponent<UISprite>().spriteName = "mojing";
                    getDonate.transform.parent.GetComponent<UISprite>().spriteName = "huoyuedu";
                    getSpar.transform.parent.gameObject.SetActive(true);
                    getDonate.transform.parent.gameObject.SetActive(true);
                    getSpar.text = _defendInfo.attack_getSpar.ToString();
                    getDonate.text = _defendInfo.attack_getDonate.ToString();
                }
                else if (_defendInfo.attack_getSpar == 0 && _defendInfo.attack_getDonate == 0)
                {
                    getSpar.transform.parent.gameObject.SetActive(false);
                    getDonate.transform.parent.gameObject.SetActive(false);
                }
                else if (_defendInfo.attack_getSpar != 0)
                {
                    getSpar.transform.parent.GetComponent<UISprite>().spriteName = "mojing";
                    getSpar.transform.parent.gameObject.SetActive(true);
                    getDonate.transform.parent.gameObject.SetActive(false);
                    getSpar.text = _defendInfo.attack_getSpar.ToString();
                }
                else
                {
                    getSpar.transform.parent.GetComponent<UISprite>().spriteName = "huoyuedu";
                    getSpar.transform.parent.gameObject.SetActive(true);
                    getDonate.transform.parent.gameObject.SetActive(false);
                    getSpar.text = _defendInfo.attack_getDonate.ToString();
                }
                // Text inside square brackets is NGUI colour markup, and [-] closes the colour;
                // "胜利" is victory and "失败" is defeat.
                attackName.text = "[691001]掠夺  " + _defendInfo.defend_name + "   [-][009400]胜利[-]";
            }
            else
            {
                // "--" after the label marks that nothing was gained.
                getOrLossLabel.text = "收益 : --";
                getSpar.transform.parent.gameObject.SetActive(false);
                getDonate.transform.parent.gameObject.SetActive(false);
                getGold.transform.parent.gameObject.SetActive(false);
                attackName.text = "[691001]掠夺  " + _defendInfo.defend_name + "   [-][ff0000]失败[-]";
            }
            attackBack.transform.Find("Label").GetComponent<UILabel>().text = "再 战";
        }
        else
        {
            // Otherwise the player was the defender ("防守") and the row names the attacker. An
            // attack_result of 1 means the attacker won, so the player lost ("损失") gold.
            attackBack.transform.Find("Label").GetComponent<UILabel>().text = "复 仇";
            resultMark.spriteName = "161017";
            if (_defendInfo.attack_result == 1)
            {
                getOrLossLabel.text = "损失 : ";
                // The loss shown is the attacker's attack_getGold; spar and donate are never shown
                // on the defence side.
                getGold.text = _defendInfo.attack_getGold.ToString();
                getGold.transform.parent.gameObject.SetActive(true);
                getSpar.transform.parent.gameObject.SetActive(false);
                getDonate.transform.parent.gameObject.SetActive(false);
                attackName.text = "[691001]防守  " + _defendInfo.attack_name + "   [-][ff0000]失败[-]";
            }
            else
            {
                getOrLossLabel.text = "损失 : --";
                getSpar.transform.parent.gameObject.SetActive(false);
                getDonate.transform.parent.gameObject.SetActive(false);
                getGold.transform.parent.gameObject.SetActive(false);
                attackName.text = "[691001]防守  " + _defendInfo.attack_name + "   [-][009400]胜利[-]";
            }
        }
        // The button's label was set above to "再 战" (fight again) or "复 仇" (revenge) according to
        // the view.
        return attackBack;
    }
}
