/*
 * Holds the model for one equipment slot under this transform. Attach compares the prefab to the
 * one last used: the same prefab returns the existing child, a different one destroys it and
 * instantiates the new prefab, and null only removes it.
 */
using UnityEngine;

/// <summary>
/// This script lets you specify where to attach the specified equipment item. Used by InvEquipment's Attach().
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified object to the attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				// Parenting first and then resetting local position, rotation and scale makes the
				// model match the attachment point exactly.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
