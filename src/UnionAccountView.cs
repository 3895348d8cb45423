/*
 * Displays the outcome of a union action from a two-value result: a union drop config id and a
 * flag choosing between two effect prefabs. OpenSucceed hides all reward slots, spawns the effect
 * next to successObj, fills the gold and donate labels, and shows one slot per item in the first
 * drop list. The go button destroys the spawned effect and hides the panel.
 */
using UnityEngine;
using _BaseData;

public class UnionAccountView : MonoBehaviour {


    public UILabel goldLabel;

    public UILabel donateLabel;

    public UILabel couponLabel;

    public UIButton goButton;

    public Transform successObj;

    /// <summary>
    /// Effect spawned by the latest OpenSucceed call; only the most recent instance is destroyed on
    /// close.
    /// </summary>
    private GameObject magicObj;

    //物品栏
    public System.Collections.Generic.List<InitEquipItemView> equipItemList = new System.Collections.Generic.List<InitEquipItemView>();

	// Use this for initialization

    void Awake()
    {
        transform.gameObject.transform.parent = Globe.UICamera.transform;
        transform.gameObject.transform.localPosition = Vector3.zero;
        transform.gameObject.transform.localScale = new Vector3(1, 1, 1);
        transform.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    void Start()
    {
        UIEventListener.Get(goButton.gameObject).onClick += CloseAccountPanel;
    }
	/// <summary>
	/// Both branches fill the same labels and slots; _data[1] only selects which effect key is
	/// spawned, and the effect is skipped if its key is absent from Globe.allMagicObject.
	/// </summary>
	void OpenSucceed (int[] _data) {


       
        for (int i = 0;i < equipItemList.Count; i++)
        {
            equipItemList[i].gameObject.SetActive(false);
        }
       // Next free slot index; equipItemList needs at least as many entries as the drop's item
       // count, since each item takes one slot in order.
       int l = 0;
        couponLabel.text = "0";
        if (_data[1] == 1)
        {
            if (Globe.allMagicObject.ContainsKey("T230104"))
            {
                magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230104"]);
                magicObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                magicObj.transform.parent = this.gameObject.transform;
                magicObj.transform.localPosition = new Vector3(successObj.localPosition.x + 20, successObj.localPosition.y + 20, 0);
            }
            
            goldLabel.text = BaseData.dict_UnionDropConfig[_data[0]].gold.ToString();
            donateLabel.text = BaseData.dict_UnionDropConfig[_data[0]].donate.ToString();

            // Only the first entry of dropList is shown, with each drop item key passed to
            // InitItem alongside its mapped value.
            foreach (int dropId in BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[_data[0]].dropList[0]].drop_item.Keys)
            {
                equipItemList[l].gameObject.SetActive(true);
                equipItemList[l].InitItem(dropId, BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[_data[0]].dropList[0]].drop_item[dropId]);
                l++;
            }
        }
        else
        {
            if (Globe.allMagicObject.ContainsKey("T230105"))
            {
                magicObj = (GameObject)Instantiate(Globe.allMagicObject["T230105"]);
                magicObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                magicObj.transform.parent = this.gameObject.transform;
                magicObj.transform.localPosition = new Vector3(successObj.localPosition.x + 20, successObj.localPosition.y + 20, 0);
            }

            goldLabel.text = BaseData.dict_UnionDropConfig[_data[0]].gold.ToString();
            donateLabel.text = BaseData.dict_UnionDropConfig[_data[0]].donate.ToString();

            foreach (int dropId in BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[_data[0]].dropList[0]].drop_item.Keys)
            {
                equipItemList[l].gameObject.SetActive(true);
                equipItemList[l].InitItem(dropId, BaseData.dict_DropConfig[BaseData.dict_UnionDropConfig[_data[0]].dropList[0]].drop_item[dropId]);
                l++;
            }
        }
	}

    /// <summary>
    /// Hiding rather than destroying the panel keeps it reusable, so a later OpenSucceed call
    /// refills the same slots.
    /// </summary>
    void CloseAccountPanel(GameObject sender)
    {
        Destroy(magicObj);
        gameObject.SetActive(false);
    }



    // Update is called once per frame
    void Update()
    {
	    
	}
}
