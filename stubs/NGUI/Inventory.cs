// Stand-in for NGUI's inventory example classes that the example scripts in src/ extend and call.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Damaged, Worn, Plain, Sturdy, Fine, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public Quality quality = Quality.Plain;
	public int itemLevel = 1;
	InvBaseItem mBaseItem;

	/// <summary>
	/// The id argument is dropped in this stub, unlike NGUI, which keeps it as the base-item ID.
	/// </summary>
	public InvGameItem(int id, InvBaseItem baseItem) { mBaseItem = baseItem; }

	public InvBaseItem baseItem { get { return mBaseItem; } }
}

// Databases in the scene; an item's ID is its index over all their lists.
public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake() { list.Add(this); }

	void OnDestroy() { list.Remove(this); }

	/// <summary>
	/// Treats id as a running index over all lists, unlike NGUI, which takes the database ID from
	/// the upper 16 bits.
	/// </summary>
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			if (db == null) continue;
			if (id >= 0 && id < db.items.Count) return db.items[id];
			id -= db.items.Count;
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip(InvGameItem item)
	{
		return (item != null && item.baseItem != null) ? Replace(item.baseItem.slot, item) : item;
	}

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return mItems[(int)slot]; }
}

public abstract class UIItemSlot : MonoBehaviour
{
	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);
}

public class UIItemStorage : MonoBehaviour
{
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
