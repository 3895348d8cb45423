/*
 * Fills one row of a sweep result: the battle number label, the gold and experience gained, and
 * one reward slot per item entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class InitSweepingItemView : MonoBehaviour
{
    public UILabel battleCountLabel;
    public UILabel getExpLabel;
    public UILabel getGoldLabel;
    public List<GameObject> itemListObj = new List<GameObject>();

    public void InitItem(int _battleCount,int _getGold,int _getExp ,Dictionary<int,int> _item)
    {
        battleCountLabel.text = "第"+ _battleCount + "战";
        getExpLabel.text = _getExp.ToString();
        getGoldLabel.text = _getGold.ToString();
        for (int i = 0; i < itemListObj.Count;i++)
        {
            itemListObj[i].SetActive(false);
        }

        // Each dictionary entry fills the next slot in enumeration order, passing the key first
        // and the count second. More entries than slots throws, and every slot needs an
        // InitEquipItemView component.
        int slot = 0;
        foreach (var value in _item)
        {
            itemListObj[slot].SetActive(true);
            itemListObj[slot].GetComponent<InitEquipItemView>().InitItem(value.Key,value.Value);
            slot++;
        }
    }
}
