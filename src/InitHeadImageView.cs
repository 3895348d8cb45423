/*
 * Draws a character head: the portrait sprite chosen by Globe.ReturnHeadImage from job and sex,
 * the name, and, where the prefab has them, the level and VIP badge.
 */
using UnityEngine;

public class InitHeadImageView : MonoBehaviour {

    public UISprite headImage;
    
    public UILabel charLv;

    public UILabel charName;

    public GameObject vipMark;

    public UILabel vipLvLabel;
	// Use this for initialization
	void Start () {
	
	}

    public void InitHeadImage ( int _charJob , int _charSex , int _lv , string _name , int _vipLv ) 
    {
        headImage.spriteName =Globe.ReturnHeadImage(_charJob, _charSex);
        // charLv, vipMark and vipLvLabel are skipped when null, so a prefab may leave them
        // unassigned; headImage and charName must be set.
        if (charLv != null)
        {
            charLv.text = _lv.ToString();
        }
        charName.text = _name;
        if (vipMark != null)
        {
            // A VIP level of 0 hides the badge and leaves vipLvLabel unchanged.
            if (_vipLv == 0)
            {
                vipMark.SetActive(false);
            }
            else
            {
                vipMark.SetActive(true);
                if (vipLvLabel != null)
                {
                    vipLvLabel.text = _vipLv.ToString();
                }
            }
        }
    }

}
