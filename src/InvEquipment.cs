using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items a character wears, one a slot, shown at its attachment points.
/// </summary>

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>
	/// Puts the item into its base item's slot and returns what was there.
	/// </summary>

	public InvGameItem Equip (InvGameItem item) { return Replace(item.baseItem.slot, item); }

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		mItems.TryGetValue(slot, out item);
		return item;
	}

	/// <summary>
	/// A null item or one of that slot takes the slot and the item it replaced comes back; an item of
	/// another slot comes back unchanged.
	/// </summary>

	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;

		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		return prev;
	}
}
