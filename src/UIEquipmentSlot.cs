/*
 * Binds the generic item slot behaviour to one slot of an InvEquipment, reading its current item
 * and swapping items through it. With no equipment set, the slot shows nothing and hands any
 * dropped item back unchanged.
 */
using UnityEngine;

/// <summary>
/// Manages a single equipment slot, letting the InvEquipment script change visuals and tooltips as needed.
/// Drag another item onto this slot to equip it. Drag the equipped item out of the slot to un-equip it.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
