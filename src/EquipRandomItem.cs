/*
 * On each click, equips one random item taken from the first database's item list, with a random
 * quality and level. It does nothing without an equipment target or when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script showing how you can equip random items (as opposed to specific items used in 'EquipItems.cs').
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int elementCount = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem bs = items[index];

		// The list index, not a database ID, is passed as the item's ID.
		InvGameItem item = new InvGameItem(index, bs);
		item.quality = (InvGameItem.Quality)Random.Range(0, elementCount);
		item.itemLevel = NGUITools.RandomRange(bs.minItemLevel, bs.maxItemLevel);
		equipment.Equip(item);
	}
}
