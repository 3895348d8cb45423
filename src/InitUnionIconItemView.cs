/*
 * Shows one selectable union icon and turns its toggle on when it equals the player's current
 * union icon.
 */
using UnityEngine;

public class InitUnionIconItemView : MonoBehaviour {
   public UIToggle toggle;
   public UISprite icon;

   public void InitItem ( string _icon ) {
      icon.spriteName = _icon;

      if ( MainPlayer.mainPlayer.myUnionData.union_Icon == _icon ) {
         toggle.value = true;
      }
   }
}
