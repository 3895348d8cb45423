/*
 * Shows one daily sign-in reward. It reads the icon and quality from the item table, marks days
 * already claimed, shows the count, shows a stone badge for items whose type begins with 2, and
 * shows a VIP tag.
 */
using UnityEngine;

public class InitSignItemView : MonoBehaviour
{
    public GameObject Sprite_Mark;
    public GameObject NotAvailable;
    public UISprite Sprite_Icon;
    public UISprite Sprite_Quality;
    public UILabel Label_Count;
    public GameObject Sprite_Stone;

	public GameObject vip_Mark;			//图标的左下角vip标记
	public UILabel vipLevelLabel;		//vip等级

    public void SignView(_BaseData.SignInfo _signInfo)
    {
        Sprite_Icon.spriteName = _BaseData.BaseData.dict_ItemData[_signInfo.item_id].itemIcon;
        Sprite_Quality.spriteName = _BaseData.BaseData.dict_ItemData[_signInfo.item_id].itemQuality.ToString();
        // A day counts as claimed once the player's sign count reaches it. With SignCount 5, day 3
        // is marked and day 6 is not.
        if (_signInfo.mon_id <= MainPlayer.mainPlayer.SignCount)
        {
            Sprite_Mark.SetActive(true);
            NotAvailable.SetActive(true);
        }
        else
        {
            Sprite_Mark.SetActive(false);
            NotAvailable.SetActive(false);
        }

        // A single item shows no count. Any other amount shows the number.
        if (_signInfo.item_num == 1)
        {
            Label_Count.text = string.Empty;
        }
        else
        {
            Label_Count.text = _signInfo.item_num.ToString();
        }

        // Only the first character of the item type is checked, so a type such as 2105 shows the
        // stone badge.
        if (_BaseData.BaseData.dict_ItemData[_signInfo.item_id].itemType.ToString().Substring(0, 1) == "2")
        {
            Sprite_Stone.SetActive(true);
        }
        else
        {
            Sprite_Stone.SetActive(false);
        }
		// A value of 0 hides the VIP tag. Any other value shows it as "V" plus the number, so 3
		// shows "V3". When the tag is hidden, the level label is left unchanged.
		if(_signInfo.is_vip == 0)
		{
			vip_Mark.SetActive(false);
			
		}else {
			vip_Mark.SetActive(true);
			vipLevelLabel.text = "V"+_signInfo.is_vip;
        }
    }
}
