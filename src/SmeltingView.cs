/*
 * Runs a smelting panel built with NGUI. It lists the player's held items that have a nonzero
 * is_refining value as tiles in four grids, lets the player pick one, set a count with buttons or
 * a slider, and submit the smelt. SmeltingOpenSucceed builds or refreshes the tiles from
 * MainPlayer.mainPlayer.allEquipID. ItemSelectClick fills the left detail panel and caches the
 * item's config, and the count handlers keep itemSaleCount, the slider and the total label in
 * step. SmeltingButtonClick passes the request to Globe.gameCore by message, and SaleItemSucceed
 * then refreshes or removes the selected item's tiles. State is shared through
 * MainPlayer.mainPlayer and the Globe statics, including an effect prefab cache that
 * LoadSkillMagicComplete fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmeltingView : MonoBehaviour
{
    /// <summary>
    /// Maps item id to its tile under content1. Every listed item has an entry here, and the three
    /// maps below split the same ids by the first character of itemType. An item whose type starts
    /// with 1, 2 or 3 therefore has two tiles, and both must be refreshed or destroyed together.
    /// </summary>
    public Dictionary<int, GameObject> allItemDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// Tiles under content2, for items whose itemType text starts with "1".
    /// </summary>
    public Dictionary<int, GameObject> equipItemDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// Tiles under content3, for items whose itemType text starts with "2".
    /// </summary>
    public Dictionary<int, GameObject> stoneItemDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// Tiles under content4, for items whose itemType text starts with "3".
    /// </summary>
    public Dictionary<int, GameObject> useItemDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// Prototype cloned for every tile. It must carry an InitEquipItemView, because each refresh
    /// looks that component up with GetComponent.
    /// </summary>
    public GameObject itemInstance;
    /// <summary>
    /// The four grid parents, in order: all items, then the "1", "2" and "3" types. Each needs a
    /// UIGrid, which is told to reposition after tiles are added or removed.
    /// </summary>
    public Transform content1;
    public Transform content2;
    public Transform content3;
    public Transform content4;
    public UIButton returnButton;

    public GameObject leftPanel;
    public UILabel leftPanelItemNameLabel;
    public UILabel sparHaveCountLabel;
    public UIButton leftPanelReduceButton;
    public UIButton leftPanelAddButton;
    public UIButton leftPanelMaxButton;
    public UIButton leftPanelSmeltingButton;
    /// <summary>
    /// Preview tile in the detail panel. It is initialised with a count of 0 on selection and is
    /// also where the smelt effect spawns.
    /// </summary>
    public InitEquipItemView leftPanelItem;
    /// <summary>
    /// Shows itemSaleCount times the selected item's is_refining, and every count change rewrites
    /// it. For example, 3 units at 20 each show 60.
    /// </summary>
    public UILabel leftPanelAllPriceLabel;
    public UILabel leftPanelSmeltingCountLabel;

    /// <summary>
    /// Config of the selected item, set only in ItemSelectClick. The count handlers and
    /// SaleItemSucceed read its is_refining for the total, so they rely on a selection having been
    /// made first.
    /// </summary>
    private _BaseData.ItemDataConfig itemData;
    /// <summary>
    /// Normalised count: 0 stands for one unit and 1 for the full held amount. OnSliderChange maps
    /// a position back to a count.
    /// </summary>
    public UISlider countSlider;
    /// <summary>
    /// Reparents the panel under the UI camera and resets its local position, scale and rotation.
    /// The panel then sits at the camera origin at unit scale, wherever it was created.
    /// </summary>
    void Awake()
    {
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    // Use this for initialization
    void Start()
    {
        // Binds the five panel buttons through NGUI's UIEventListener. Tile clicks are bound
        // separately, as tiles are created in SmeltingOpenSucceed.
        UIEventListener.Get(returnButton.gameObject).onClick += CloseBagView;
        UIEventListener.Get(leftPanelSmeltingButton.gameObject).onClick += SmeltingButtonClick;
        UIEventListener.Get(leftPanelReduceButton.gameObject).onClick += ReductButtonClick;
        UIEventListener.Get(leftPanelAddButton.gameObject).onClick += AddButtonClick;
        UIEventListener.Get(leftPanelMaxButton.gameObject).onClick += MaxButtonClick;
        // Globe.allMagicObject is a shared static cache, so the bundle is requested only while it
        // is empty. LoadSkillMagicComplete fills it once the download completes.
        if (Globe.allMagicObject.Count == 0)
        {
            // The bundle path joins Globe.filePath, the result of Globe.StringEncryption on a
            // fixed name, and the .unity3d extension. The trailing null passes no extra object to
            // the callback.
            Globe.gameCore.GetComponent<MyResourceManager>().AddDownRequest(Globe.filePath + Globe.StringEncryption("AllSkillMagic") + ".unity3d", LoadSkillMagicComplete, null);
        }

    }

    /// <summary>
    /// Copies prefabs from the downloaded bundle into Globe.allMagicObject, keyed by the same names
    /// used to load them. Dictionary.Add throws on a key that is already present, so one clash
    /// skips every later entry and only the exception message is logged.
    /// </summary>
    void LoadSkillMagicComplete(WWW www, object _obj)
    {
        try
        {
            // An as-cast of a failed or missing Load result yields null, and the key is still
            // added with that null value.
            Globe.allMagicObject.Add("T140001", www.assetBundle.Load("T140001") as GameObject);
            Globe.allMagicObject.Add("T210000", www.assetBundle.Load("T210000") as GameObject);
            Globe.allMagicObject.Add("T210031", www.assetBundle.Load("T210031") as GameObject);
            Globe.allMagicObject.Add("T210032", www.assetBundle.Load("T210032") as GameObject);
            Globe.allMagicObject.Add("T210033", www.assetBundle.Load("T210033") as GameObject);
            Globe.allMagicObject.Add("T210034", www.assetBundle.Load("T210034") as GameObject);
            Globe.allMagicObject.Add("T210035", www.assetBundle.Load("T210035") as GameObject);
            Globe.allMagicObject.Add("T210036", www.assetBundle.Load("T210036") as GameObject);
            Globe.allMagicObject.Add("T210037", www.assetBundle.Load("T210037") as GameObject);
            Globe.allMagicObject.Add("T210038", www.assetBundle.Load("T210038") as GameObject);
            Globe.allMagicObject.Add("T210039", www.assetBundle.Load("T210039") as GameObject);
            Globe.allMagicObject.Add("T210040", www.assetBundle.Load("T210040") as GameObject);
            Globe.allMagicObject.Add("T210041", www.assetBundle.Load("T210041") as GameObject);
            Globe.allMagicObject.Add("T210093", www.assetBundle.Load("T210093") as GameObject);
            Globe.allMagicObject.Add("T210094", www.assetBundle.Load("T210094") as GameObject);
            Globe.allMagicObject.Add("T210095", www.assetBundle.Load("T210095") as GameObject);
            Globe.allMagicObject.Add("T210096", www.assetBundle.Load("T210096") as GameObject);
            Globe.allMagicObject.Add("T210097", www.assetBundle.Load("T210097") as GameObject);
            Globe.allMagicObject.Add("T210098", www.assetBundle.Load("T210098") as GameObject);
            Globe.allMagicObject.Add("T210099", www.assetBundle.Load("T210099") as GameObject);
            Globe.allMagicObject.Add("T210100", www.assetBundle.Load("T210100") as GameObject);
            Globe.allMagicObject.Add("T210101", www.assetBundle.Load("T210101") as GameObject);
            Globe.allMagicObject.Add("T210102", www.assetBundle.Load("T210102") as GameObject);
            Globe.allMagicObject.Add("T210103", www.assetBundle.Load("T210103") as GameObject);
            Globe.allMagicObject.Add("T210104", www.assetBundle.Load("T210104") as GameObject);
            Globe.allMagicObject.Add("T210105", www.assetBundle.Load("T210105") as GameObject);
            Globe.allMagicObject.Add("T210106", www.assetBundle.Load("T210106") as GameObject);
            Globe.allMagicObject.Add("T210107", www.assetBundle.Load("T210107") as GameObject);
            Globe.allMagicObject.Add("T210108", www.assetBundle.Load("T210108") as GameObject);
            Globe.allMagicObject.Add("T220027", www.assetBundle.Load("T220027") as GameObject);
            Globe.allMagicObject.Add("T220030", www.assetBundle.Load("T220030") as GameObject);
            Globe.allMagicObject.Add("T230012", www.assetBundle.Load("T230012") as GameObject);
            Globe.allMagicObject.Add("T230013", www.assetBundle.Load("T230013") as GameObject);
            Globe.allMagicObject.Add("T230014", www.assetBundle.Load("T230014") as GameObject);
            Globe.allMagicObject.Add("T230015", www.assetBundle.Load("T230015") as GameObject);
            Globe.allMagicObject.Add("T230016", www.assetBundle.Load("T230016") as GameObject);
            Globe.allMagicObject.Add("T230017", www.assetBundle.Load("T230017") as GameObject);
            Globe.allMagicObject.Add("T230018", www.assetBundle.Load("T230018") as GameObject);
            Globe.allMagicObject.Add("T230019", www.assetBundle.Load("T230019") as GameObject);
            Globe.allMagicObject.Add("T230020", www.assetBundle.Load("T230020") as GameObject);
            Globe.allMagicObject.Add("T230021", www.assetBundle.Load("T230021") as GameObject);
            Globe.allMagicObject.Add("T230064", www.assetBundle.Load("T230064") as GameObject);
            Globe.allMagicObject.Add("T230066", www.assetBundle.Load("T230066") as GameObject);
            Globe.allMagicObject.Add("T230067", www.assetBundle.Load("T230067") as GameObject);
            Globe.allMagicObject.Add("T230068", www.assetBundle.Load("T230068") as GameObject);
            Globe.allMagicObject.Add("T230069", www.assetBundle.Load("T230069") as GameObject);
            Globe.allMagicObject.Add("T230070", www.assetBundle.Load("T230070") as GameObject);
            Globe.allMagicObject.Add("T230080", www.assetBundle.Load("T230080") as GameObject);
            Globe.allMagicObject.Add("T230081", www.assetBundle.Load("T230081") as GameObject);
            Globe.allMagicObject.Add("T230082", www.assetBundle.Load("T230082") as GameObject);
            Globe.allMagicObject.Add("T230084", www.assetBundle.Load("T230084") as GameObject);
            Globe.allMagicObject.Add("T230085", www.assetBundle.Load("T230085") as GameObject);
            Globe.allMagicObject.Add("T230086", www.assetBundle.Load("T230086") as GameObject);
            Globe.allMagicObject.Add("T230087", www.assetBundle.Load("T230087") as GameObject);
            Globe.allMagicObject.Add("T230088", www.assetBundle.Load("T230088") as GameObject);
            Globe.allMagicObject.Add("T210002", www.assetBundle.Load("T210002") as GameObject);
            Globe.allMagicObject.Add("T210003", www.assetBundle.Load("T210003") as GameObject);
            Globe.allMagicObject.Add("T230091", www.assetBundle.Load("T230091") as GameObject);
            Globe.allMagicObject.Add("T230093", www.assetBundle.Load("T230093") as GameObject);
            Globe.allMagicObject.Add("T230094", www.assetBundle.Load("T230094") as GameObject);
            Globe.allMagicObject.Add("T230095", www.assetBundle.Load("T230095") as GameObject);
            Globe.allMagicObject.Add("T230096", www.assetBundle.Load("T230096") as GameObject);
            Globe.allMagicObject.Add("T230097", www.assetBundle.Load("T230097") as GameObject);
            Globe.allMagicObject.Add("T230098", www.assetBundle.Load("T230098") as GameObject);
            Globe.allMagicObject.Add("T230099", www.assetBundle.Load("T230099") as GameObject);
            Globe.allMagicObject.Add("T230100", www.assetBundle.Load("T230100") as GameObject);
            Globe.allMagicObject.Add("T230101", www.assetBundle.Load("T230101") as GameObject);
            Globe.allMagicObject.Add("T230102", www.assetBundle.Load("T230102") as GameObject);
            Globe.allMagicObject.Add("T220050", www.assetBundle.Load("T220050") as GameObject);
            Globe.allMagicObject.Add("T220051", www.assetBundle.Load("T220051") as GameObject);
            Globe.allMagicObject.Add("T220052", www.assetBundle.Load("T220052") as GameObject);
            Globe.allMagicObject.Add("T220053", www.assetBundle.Load("T220053") as GameObject);
            Globe.allMagicObject.Add("T220054", www.assetBundle.Load("T220054") as GameObject);
            Globe.allMagicObject.Add("T230103", www.assetBundle.Load("T230103") as GameObject);
            Globe.allMagicObject.Add("T220055", www.assetBundle.Load("T220055") as GameObject);
            Globe.allMagicObject.Add("T220056", www.assetBundle.Load("T220056") as GameObject);
            Globe.allMagicObject.Add("T220057", www.assetBundle.Load("T220057") as GameObject);
            Globe.allMagicObject.Add("T220058", www.assetBundle.Load("T220058") as GameObject);
            Globe.allMagicObject.Add("T220059", www.assetBundle.Load("T220059") as GameObject);
            Globe.allMagicObject.Add("T220060", www.assetBundle.Load("T220060") as GameObject);
            Globe.allMagicObject.Add("T220061", www.assetBundle.Load("T220061") as GameObject);
            Globe.allMagicObject.Add("T220062", www.assetBundle.Load("T220062") as GameObject);
            Globe.allMagicObject.Add("T230104", www.assetBundle.Load("T230104") as GameObject);
            Globe.allMagicObject.Add("T230105", www.assetBundle.Load("T230105") as GameObject);
            Globe.allMagicObject.Add("151006", www.assetBundle.Load("151006") as GameObject);
            Globe.allMagicObject.Add("151007", www.assetBundle.Load("151007") as GameObject);
            Globe.allMagicObject.Add("152006", www.assetBundle.Load("152006") as GameObject);
            Globe.allMagicObject.Add("152007", www.assetBundle.Load("152007") as GameObject);
            Globe.allMagicObject.Add("153006", www.assetBundle.Load("153006") as GameObject);
            Globe.allMagicObject.Add("153007", www.assetBundle.Load("153007") as GameObject);
            Globe.allMagicObject.Add("154006", www.assetBundle.Load("154006") as GameObject);
            Globe.allMagicObject.Add("154007", www.assetBundle.Load("154007") as GameObject);
            Globe.allMagicObject.Add("151008", www.assetBundle.Load("151008") as GameObject);
            Globe.allMagicObject.Add("151106", www.assetBundle.Load("151106") as GameObject);
            Globe.allMagicObject.Add("151108", www.assetBundle.Load("151108") as GameObject);
            Globe.allMagicObject.Add("152008", www.assetBundle.Load("152008") as GameObject);
            Globe.allMagicObject.Add("152106", www.assetBundle.Load("152106") as GameObject);
            Globe.allMagicObject.Add("152108", www.assetBundle.Load("152108") as GameObject);
            Globe.allMagicObject.Add("153008", www.assetBundle.Load("153008") as GameObject);
            Globe.allMagicObject.Add("153106", www.assetBundle.Load("153106") as GameObject);
            Globe.allMagicObject.Add("153108", www.assetBundle.Load("153108") as GameObject);
            Globe.allMagicObject.Add("154008", www.assetBundle.Load("154008") as GameObject);
            Globe.allMagicObject.Add("154106", www.assetBundle.Load("154106") as GameObject);
            Globe.allMagicObject.Add("154108", www.assetBundle.Load("154108") as GameObject);
            Globe.allMagicObject.Add("T230106", www.assetBundle.Load("T230106") as GameObject);
            Globe.allMagicObject.Add("T230107", www.assetBundle.Load("T230107") as GameObject);
            Globe.allMagicObject.Add("T230108", www.assetBundle.Load("T230108") as GameObject);

        }
        catch (System.Exception e)
        {
            // A failure ends the copying early but is only logged, so the method goes on to unload
            // the bundle.
            Debug.Log(e.Message);
        }

        // Unload(false) releases the bundle itself but keeps the prefabs already loaded from it
        // alive, so the references just cached stay usable.
        www.assetBundle.Unload(false);
    }
    ///<summary>
    ///关闭背包界面
    ///</summary>
    void CloseBagView(GameObject go)
    {
        // Hides the whole smelting panel through Globe and also the detail panel, so reopening
        // shows no stale selection. The message to MainPanel uses DontRequireReceiver, so nothing
        // is raised when no component there handles RightFunctionOpen.
        Globe.SmeltingPanel.SetActive(false);
        leftPanel.SetActive(false);
        Globe.MainPanel.SendMessage("RightFunctionOpen", SendMessageOptions.DontRequireReceiver);
    }

    ///<summary>
    ///熔炼按钮
    ///</summary>
    void SmeltingButtonClick(GameObject go)
    {
        // Shows the loading panel and asks Globe.gameCore by name to run SaleItemController. No
        // arguments are sent; this panel keeps the selected id and count in MainPlayer.mainPlayer.
        // SaleItemSucceed hides the loading panel again.
        Globe.SetLoadingPanelAtive();
        Globe.gameCore.SendMessage("SaleItemController");
    }

    /// <summary>
    /// Updates the view after a smelt. Whether the selected id is still a key in allEquipID picks
    /// the branch: while some units remain the tiles are refreshed, and once the id is gone its
    /// tiles are destroyed and the detail panel closes.
    /// </summary>
    void SaleItemSucceed()
    {
        Globe.SetLoadingPanelInAtive();
        // For example, if 7 units remain, the id is present and the tiles are redrawn with 7. If
        // the key was removed, the else branch runs.
        if (MainPlayer.mainPlayer.allEquipID.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
        {
            //播放出售动画
            if (Globe.allMagicObject.ContainsKey("T230099"))
            {
                // The effect spawns only when its prefab is cached, at the preview tile's world
                // position. Its local rotation is then zeroed, and it gets a setTime component
                // with life set to 3.
                GameObject magicGameObject = (GameObject)Instantiate(Globe.allMagicObject["T230099"], leftPanelItem.transform.position, leftPanelItem.transform.rotation);
                magicGameObject.transform.localEulerAngles = new Vector3(0,0,0);
                magicGameObject.AddComponent<setTime>();
                magicGameObject.GetComponent<setTime>().life = 3f;
            }
            // Each of the four maps is checked on its own, because an id sits in allItemDict and
            // in at most one category map.
            if (allItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                allItemDict[MainPlayer.mainPlayer.currentSelectItemId].GetComponent<InitEquipItemView>().InitItem(MainPlayer.mainPlayer.currentSelectItemId, MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
            }
            if (equipItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                equipItemDict[MainPlayer.mainPlayer.currentSelectItemId].GetComponent<InitEquipItemView>().InitItem(MainPlayer.mainPlayer.currentSelectItemId, MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
            }

            if (stoneItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                stoneItemDict[MainPlayer.mainPlayer.currentSelectItemId].GetComponent<InitEquipItemView>().InitItem(MainPlayer.mainPlayer.currentSelectItemId, MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
            }
            if (useItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                useItemDict[MainPlayer.mainPlayer.currentSelectItemId].GetComponent<InitEquipItemView>().InitItem(MainPlayer.mainPlayer.currentSelectItemId, MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
            }
            // Resets to one unit with the slider at 0, the same start state ItemSelectClick sets,
            // so the next smelt begins from one unit of the remaining stock.
            MainPlayer.mainPlayer.itemSaleCount = 1;
            countSlider.value = 0;
            leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
            leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
            // The spar label is re-read from charSparCount in both branches, so it shows the
            // amount as of this call.
            sparHaveCountLabel.text = MainPlayer.mainPlayer.charSparCount.ToString();
        }
        else
        {
            // In this branch the id is no longer held, so its tiles are removed instead of
            // refreshed.
            sparHaveCountLabel.text = MainPlayer.mainPlayer.charSparCount.ToString();
            if (allItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                // Destroying the tile and removing its key together keeps the map from holding a
                // destroyed object that a later refresh or prune would touch.
                Destroy(allItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
                allItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
            }
            if (equipItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                Destroy(equipItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
                equipItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
            }

            if (stoneItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                Destroy(stoneItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
                stoneItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
            }
            if (useItemDict.ContainsKey(MainPlayer.mainPlayer.currentSelectItemId))
            {
                Destroy(useItemDict[MainPlayer.mainPlayer.currentSelectItemId]);
                useItemDict.Remove(MainPlayer.mainPlayer.currentSelectItemId);
            }
            // All four grids reposition because the removed tiles may have come from any two of
            // them.
            content1.GetComponent<UIGrid>().repositionNow = true;
            content2.GetComponent<UIGrid>().repositionNow = true;
            content3.GetComponent<UIGrid>().repositionNow = true;
            content4.GetComponent<UIGrid>().repositionNow = true;
            // currentSelectItemId still names the removed id. The count handlers index allEquipID
            // with it, so they need a new selection before use.
            leftPanel.SetActive(false);
        }
    }

    ///<summary>
    ///减按钮
    ///</summary>
    void ReductButtonClick(GameObject go)
    {
        // Lowers the count but never below 1. The slider is set to count over held amount: going
        // from 4 to 3 with 10 held sets it to 0.3 and the total to 3 times is_refining.
        if (MainPlayer.mainPlayer.itemSaleCount > 1)
        {
            MainPlayer.mainPlayer.itemSaleCount = MainPlayer.mainPlayer.itemSaleCount - 1;
            countSlider.value = (float)MainPlayer.mainPlayer.itemSaleCount / (float)MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
            leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
            leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
        }
    }
    ///<summary>
    ///加按钮
    ///</summary>
    void AddButtonClick(GameObject go)
    {
        // Raises the count only while it is below the held amount from allEquipID. With 10 held, 9
        // becomes 10 and the slider 1.0; at 10 nothing changes.
        if (MainPlayer.mainPlayer.itemSaleCount < MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId])
        {
            MainPlayer.mainPlayer.itemSaleCount = MainPlayer.mainPlayer.itemSaleCount + 1;
            countSlider.value = (float)MainPlayer.mainPlayer.itemSaleCount / (float)MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
            leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
            leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
        }
    }

    /// <summary>
    /// Converts the slider position back to a count, so that at least one unit is always chosen.
    /// </summary>
    public void OnSliderChange()
    {
        if (countSlider.value == 0)
        {
            // A value of 0 is treated as one unit rather than zero.
            MainPlayer.mainPlayer.itemSaleCount = 1;
            leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
            leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
        }
        else
        {
            // Any other value is multiplied by the held amount and rounded up. For example, 0.25
            // with 10 held gives ceil(2.5) = 3, and any small positive value still gives at least
            // 1.
            MainPlayer.mainPlayer.itemSaleCount = Mathf.CeilToInt(countSlider.value * MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId]);
            leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
            leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
        }
    }

    ///<summary>
    ///最大按钮
    ///</summary>
    void MaxButtonClick(GameObject go)
    {
        // Selects the whole held amount and pins the slider to 1. Unlike the add button, it does
        // not look at the current count first.
        MainPlayer.mainPlayer.itemSaleCount = MainPlayer.mainPlayer.allEquipID[MainPlayer.mainPlayer.currentSelectItemId];
        countSlider.value = 1;
        leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
        leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
    }


    ///<summary>
    ///背包数据请求成功
    ///</summary>
    void SmeltingOpenSucceed()
    {
        // Synchronises the grids with MainPlayer.mainPlayer.allEquipID. Existing tiles are
        // refreshed with the new count, missing ones are cloned from itemInstance, and tiles whose
        // id is no longer held are destroyed. Every held id must be a key of dict_ItemData, since
        // that indexer throws otherwise.
        sparHaveCountLabel.text = MainPlayer.mainPlayer.charSparCount.ToString();
        foreach (KeyValuePair<int, int> pair in MainPlayer.mainPlayer.allEquipID)
        {
            //判断能不能熔炼
            if (_BaseData.BaseData.dict_ItemData[pair.Key].is_refining == 0)
            {
                // Items whose is_refining is 0 get no tile in any grid, so only items with a
                // nonzero value are listed.
                continue;
            }

            //综合

            if (allItemDict.ContainsKey(pair.Key))
            {
                // Tiles are kept across openings, so an existing tile only has its id and count
                // pushed again through InitItem.
                allItemDict[pair.Key].GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
            }
            else
            {
                // A new tile is parented under its grid with its local transform reset so the
                // UIGrid can lay it out.
                GameObject tempGameObject = (GameObject)Instantiate(itemInstance);
                allItemDict.Add(pair.Key, tempGameObject);
                tempGameObject.transform.parent = content1;
                tempGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                tempGameObject.transform.localPosition = new Vector3(0, 0, 0);
                tempGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                // The name holds the item id as text, which ItemSelectClick parses back into
                // currentSelectItemId. The same id named in two grids yields two tiles with one
                // name.
                tempGameObject.name = pair.Key.ToString();
                tempGameObject.GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                UIEventListener.Get(tempGameObject).onClick += ItemSelectClick;
            }

            //装备
            if (_BaseData.BaseData.dict_ItemData[pair.Key].itemType.ToString().Substring(0, 1) == "1")
            {
                // The category is the first character of itemType as text. For example, an
                // itemType of 21005 begins with "2" and gets a second tile under content3, while a
                // type beginning with any other digit appears only in content1.
                if (equipItemDict.ContainsKey(pair.Key))
                {
                    equipItemDict[pair.Key].GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                }
                else
                {
                    GameObject tempGameObject = (GameObject)Instantiate(itemInstance);
                    equipItemDict.Add(pair.Key, tempGameObject);
                    tempGameObject.transform.parent = content2;
                    tempGameObject.transform.localPosition = new Vector3(0, 0, 0);
                    tempGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    tempGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                    tempGameObject.name = pair.Key.ToString();
                    tempGameObject.GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                    UIEventListener.Get(tempGameObject).onClick += ItemSelectClick;
                }
            }
            //宝石
            if (_BaseData.BaseData.dict_ItemData[pair.Key].itemType.ToString().Substring(0, 1) == "2")
            {
                // The same reuse-or-create steps as above, here for the content3 grid.
                if (stoneItemDict.ContainsKey(pair.Key))
                {
                    stoneItemDict[pair.Key].GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                }
                else
                {
                    GameObject tempGameObject = (GameObject)Instantiate(itemInstance);
                    stoneItemDict.Add(pair.Key, tempGameObject);
                    tempGameObject.transform.parent = content3;
                    tempGameObject.transform.localPosition = new Vector3(0, 0, 0);
                    tempGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    tempGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                    tempGameObject.name = pair.Key.ToString();
                    tempGameObject.GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                    UIEventListener.Get(tempGameObject).onClick += ItemSelectClick;
                }
            }
            //消耗
            if (_BaseData.BaseData.dict_ItemData[pair.Key].itemType.ToString().Substring(0, 1) == "3")
            {
                // The same reuse-or-create steps, here for the content4 grid.
                if (useItemDict.ContainsKey(pair.Key))
                {
                    useItemDict[pair.Key].GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                }
                else
                {
                    GameObject tempGameObject = (GameObject)Instantiate(itemInstance);
                    useItemDict.Add(pair.Key, tempGameObject);
                    tempGameObject.transform.parent = content4;
                    tempGameObject.transform.localPosition = new Vector3(0, 0, 0);
                    tempGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    tempGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                    tempGameObject.name = pair.Key.ToString();
                    tempGameObject.GetComponent<InitEquipItemView>().InitItem(pair.Key, pair.Value);
                    UIEventListener.Get(tempGameObject).onClick += ItemSelectClick;
                }
            }


        }
        // Keys are copied into a List first because removing from a Dictionary while enumerating
        // it throws. Any tile whose id has left allEquipID is destroyed and its key dropped.
        List<int> itemId = new List<int>(allItemDict.Keys);
        foreach (int tempID in itemId)
        {
            if (!MainPlayer.mainPlayer.allEquipID.ContainsKey(tempID))
            {
                Destroy(allItemDict[tempID]);
                allItemDict.Remove(tempID);
            }
        }
        // The same pruning runs on each category map, since a removed id may also own a category
        // tile.
        List<int> stoneID = new List<int>(stoneItemDict.Keys);
        foreach (int tempID in stoneID)
        {
            if (!MainPlayer.mainPlayer.allEquipID.ContainsKey(tempID))
            {
                Destroy(stoneItemDict[tempID]);
                stoneItemDict.Remove(tempID);
            }
        }
        List<int> equipID = new List<int>(equipItemDict.Keys);
        foreach (int tempID in equipID)
        {
            if (!MainPlayer.mainPlayer.allEquipID.ContainsKey(tempID))
            {
                Destroy(equipItemDict[tempID]);
                equipItemDict.Remove(tempID);
            }
        }
        List<int> useID = new List<int>(useItemDict.Keys);
        foreach (int tempID in useID)
        {
            if (!MainPlayer.mainPlayer.allEquipID.ContainsKey(tempID))
            {
                Destroy(useItemDict[tempID]);
                useItemDict.Remove(tempID);
            }
        }
        // Repositioning every grid lays out the tiles added or removed above.
        content1.GetComponent<UIGrid>().repositionNow = true;
        content2.GetComponent<UIGrid>().repositionNow = true;
        content3.GetComponent<UIGrid>().repositionNow = true;
        content4.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Selects the clicked tile's item. The id comes from the tile name set in SmeltingOpenSucceed,
    /// and the count starts at 1 with the slider at 0. The sale type becomes SparType, and the
    /// item's config is cached in itemData, which later total calculations read.
    /// </summary>
    void ItemSelectClick(GameObject sender)
    {
        MainPlayer.mainPlayer.currentSelectItemId = int.Parse(sender.name);
        MainPlayer.mainPlayer.itemSaleCount = 1;
        countSlider.value = 0;
        MainPlayer.mainPlayer._saleType = _BaseData.SaleType.SparType;
        itemData = _BaseData.BaseData.dict_ItemData[MainPlayer.mainPlayer.currentSelectItemId];
        // The preview is initialised with a count of 0 rather than the held amount.
        leftPanelItem.InitItem(MainPlayer.mainPlayer.currentSelectItemId, 0);
        // The name is wrapped in an NGUI colour tag chosen by quality, closed by [-]. Qualities 6
        // to 10 all share the same red tag.
        switch (itemData.itemQuality)
        {
            case 1://白色
                leftPanelItemNameLabel.text = "[ffffff]" + itemData.itemName + "[-]";
                break;
            case 2://绿色
                leftPanelItemNameLabel.text = "[00f900]" + itemData.itemName + "[-]";
                break;
            case 3://蓝色
                leftPanelItemNameLabel.text = "[2b84e2]" + itemData.itemName + "[-]";
                break;
            case 4://紫色
                leftPanelItemNameLabel.text = "[ed3aed]" + itemData.itemName + "[-]";
                break;
            case 5://橙色
                leftPanelItemNameLabel.text = "[fb6c03]" + itemData.itemName + "[-]";
                break;
            case 6://红色
                leftPanelItemNameLabel.text = "[ff250e]" + itemData.itemName + "[-]";
                break;
            case 7:
                leftPanelItemNameLabel.text = "[ff250e]" + itemData.itemName + "[-]";
                break;
            case 8:
                leftPanelItemNameLabel.text = "[ff250e]" + itemData.itemName + "[-]";
                break;
            case 9:
                leftPanelItemNameLabel.text = "[ff250e]" + itemData.itemName + "[-]";
                break;
            case 10:
                leftPanelItemNameLabel.text = "[ff250e]" + itemData.itemName + "[-]";
                break;
            // Any other quality leaves the label showing whatever text it had before.
            default:
                break;
        }
        // The labels are filled before the panel is shown: the spar count, a count of 1, and a
        // total of one unit's is_refining.
        sparHaveCountLabel.text = MainPlayer.mainPlayer.charSparCount.ToString();
        leftPanelSmeltingCountLabel.text = MainPlayer.mainPlayer.itemSaleCount.ToString();
        leftPanelAllPriceLabel.text = (MainPlayer.mainPlayer.itemSaleCount * itemData.is_refining).ToString();
        // Showing the detail panel is the last step, after itemData and every label are already
        // set.
        leftPanel.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
