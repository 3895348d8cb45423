/*
 * Fills one union row and returns its join button, which is named with the union id so click
 * handlers can read the id back. The button's state follows the player's pending application
 * first, then whether the union is full.
 */
using UnityEngine;

public class InitUnionItemView : MonoBehaviour {
    public UISprite unionIconSprite;
    public UILabel unionNameLabel;
    public UILabel unionLvLabel;
    public UILabel unionNoticeLabel;
    public UIButton joinUnionButton;

    public UIButton InitUnionItem ( int _id , string _icon , string _name , int _memberCount , string _notice , int _lv , int _maxMember ) {
        unionIconSprite.spriteName = _icon;
        joinUnionButton.name = _id.ToString();
        unionNameLabel.text = "[ffba36]" + _name + "[-]";
        unionLvLabel.text = "(Lv" + _lv + "  " + _memberCount + "/" + _maxMember + ")";
        // Places the level label 10 units right of the name label's right edge, so it follows the
        // name's rendered width.
        unionLvLabel.gameObject.transform.localPosition = new Vector3 ( unionNameLabel.gameObject.transform.localPosition.x + unionNameLabel.width + 10 , unionLvLabel.gameObject.transform.localPosition.y , unionLvLabel.gameObject.transform.localPosition.z );
        unionNoticeLabel.text = _notice;

        // A nonzero applyUnionStat is the id of the union applied to, so only that union's button
        // stays enabled and shows the cancel text.
        if ( MainPlayer.mainPlayer.applyUnionStat != 0 ) {
            if ( joinUnionButton.name != MainPlayer.mainPlayer.applyUnionStat.ToString () ) {
                joinUnionButton.isEnabled = false;
            } else {
                joinUnionButton.isEnabled = true;
                joinUnionButton.transform.Find ( "Label" ).GetComponent<UILabel>().text = "撤销申请";
            }
        } else if ( _memberCount == _maxMember ) {
            joinUnionButton.isEnabled = false;
        } else {
            joinUnionButton.isEnabled = true;
        }
        return joinUnionButton;
    }
}
