/*
 * Fills one betting-candidate row from an ExcitationConf: the head image via InitHeadImageView,
 * the stat labels, and the player's own bet total. The bet button is renamed to the character id
 * and returned, so the id travels with the button to whatever handles its click.
 */
using UnityEngine;
using _BaseData;
using System.Collections.Generic;

public class InitExcitationItemView : MonoBehaviour 
{
    //头像
    public InitHeadImageView charHeadImage;
    //战术
    public UILabel tacticalLabel;
    //战斗次数
    public UILabel battleCount;
    //胜率
    public UILabel winrateLabel;
    //赔率
    public UILabel oddsLabel;
    //下注按钮
    public UIButton betButton;

    //总下注数字体和星
    public List<GameObject> betCountStar;
    public UILabel betCountLabel;
	// Use this for initialization
	void Start () {
	
	}

    //Init数据
    public UIButton InitItem ( ExcitationConf _excitationConf  )
    {
        charHeadImage.InitHeadImage(_excitationConf.char_job, _excitationConf.char_sex, _excitationConf.char_level, _excitationConf.char_name, _excitationConf.char_vip);
        tacticalLabel.text = _excitationConf.char_tactical.ToString();
        battleCount.text = _excitationConf.char_battle_count.ToString();
        // winrateLabel receives char_count directly; no rate is computed here.
        winrateLabel.text = _excitationConf.char_count.ToString();
        // The odds label always shows a placeholder here.
        oddsLabel.text = " :- -";
        // The bet total's parent is hidden when the player has bet nothing, but its text is
        // written either way.
        if (_excitationConf.myBetCount == 0)
        {
            betCountLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            betCountLabel.transform.parent.gameObject.SetActive(true);
        }
        betCountLabel.text = _excitationConf.myBetCount.ToString();
        betButton.name = _excitationConf.char_id.ToString();
        return betButton;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
