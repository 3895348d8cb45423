/*
 * Equips a fixed list of items once at start: each ID is resolved through InvDatabase, given a
 * random quality and level, and passed to an InvEquipment that is added if absent. The component
 * then destroys itself.
 */
using UnityEngine;

/// <summary>
/// Example script showing how you can equip items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int elementCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int bi = itemIDs[i];
				InvBaseItem bs = InvDatabase.FindByID(bi);

				if (bs != null)
				{
					InvGameItem item = new InvGameItem(bi, bs);
					// Random.Range with ints excludes the upper bound, so quality falls in 0 to
					// 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, elementCount);
					item.itemLevel = NGUITools.RandomRange(bs.minItemLevel, bs.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + bi);
			}
		}
		// Removing the component makes the equip pass run only once.
		Destroy(this);
	}
}
