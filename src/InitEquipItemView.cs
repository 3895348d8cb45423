/*
 * Draws an item slot from BaseData.dict_ItemData: quality sprite, icon, and a type marker, plus an
 * optional count in InitItem. An id missing from the dictionary throws KeyNotFoundException.
 */
using UnityEngine;
using _BaseData;

public class InitEquipItemView : MonoBehaviour 
{
    public UISprite quality;

    public UISprite icon;

    public UILabel count;

    public GameObject type;
	// Use this for initialization
	void Start () {
        			
	}

    public void InitTaskItem (int _itemId )
    {
        quality.spriteName = BaseData.dict_ItemData[_itemId].itemQuality.ToString();
        icon.spriteName = BaseData.dict_ItemData[_itemId].itemIcon.ToString();
        // The marker shows when the first digit of itemType is 2: for example, 2105 gives "2" and
        // is shown, while 3105 is hidden.
        if (BaseData.dict_ItemData[_itemId].itemType.ToString().Substring(0,1) == "2")
        {
            type.SetActive(true);
        }
        else
        {
            type.SetActive(false);
        }
    }

    public void InitItem ( int _itemId  , int _count )
    {
        quality.spriteName = BaseData.dict_ItemData[_itemId].itemQuality.ToString();
        icon.spriteName = BaseData.dict_ItemData[_itemId].itemIcon.ToString();
        if (BaseData.dict_ItemData[_itemId].itemType.ToString().Substring(0, 1) == "2")
        {
            type.SetActive(true);
        }
        else
        {
            type.SetActive(false);
        }
       
        // A count of 0 leaves the label as it was, 1 blanks it, and anything larger prints the
        // number. A slot with no count label is skipped.
        if (_count != 0 && count != null)
        {
            if (_count == 1)
            {
                count.text = string.Empty;
            }
            else
            {
                count.text = _count.ToString();
            }
        }
        
    }
	
}
