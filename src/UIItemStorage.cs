using UnityEngine;

/// <summary>
/// A fixed number of slots holding items.
/// </summary>

public class UIItemStorage : MonoBehaviour
{
	public InvGameItem[] items = new InvGameItem[0];

	public InvGameItem GetItem (int slot) { return (slot >= 0 && slot < items.Length) ? items[slot] : null; }

	/// <summary>
	/// Puts the item into the slot and returns what was there; a slot outside the storage hands the
	/// item back.
	/// </summary>

	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= items.Length) return item;
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}
