/*
 * Shows a popup with one item's name, description, quality, icon, required level ("需求等级") and type
 * marker, all read from BaseData.dict_ItemData. On Awake it attaches itself under Globe.UICamera,
 * before InitItemTips fills it.
 */
using UnityEngine;
using _BaseData;

public class InitItemTipsView : MonoBehaviour {

    public UILabel itemName;

    public UISprite itemQuality;

    public UISprite itemIcon;

    public UILabel itemLv;

    public UILabel itemDescribe;

    public GameObject itemType;
	// Use this for initialization
    void Awake()
    {
        // Reparenting, then zeroing position and rotation and setting scale to 1, centres the tip
        // under the UI camera at unit scale, whatever transform it was spawned with.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0,0,0);

    }
	void Start () 
    {
	    	
	}
    public void InitItemTips(int _itemId)
    {
        
        ItemDataConfig data = BaseData.dict_ItemData[_itemId];
        itemName.text = data.itemName;
        itemDescribe.text = data.itemDes;
        itemQuality.spriteName = data.itemQuality.ToString();
        itemIcon.spriteName = data.itemIcon;
        itemLv.text = "需求等级 : " + data.itemLv;

        // Same first-digit rule as the item slots: an itemType starting with 2 shows the marker.
        if (data.itemType.ToString().Substring(0,1)=="2")
        {
            itemType.SetActive(true);
        }
        else
        {
            itemType.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
