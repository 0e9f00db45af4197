using UnityEngine;

/// <summary>
/// Slot used to keep items in an item storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// With no storage, the slot shows empty and Replace returns the given item unchanged.
	/// </summary>
	public UIItemStorage storage;
	/// <summary>
	/// Index passed to the storage's GetItem and Replace.
	/// </summary>
	public int slot = 0;

	/// <summary>
	/// Retrieve the stored item.
	/// </summary>

	override protected InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the currently stored item with the new one.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item) { return storage != null ? storage.Replace(slot, item) : item; }
}
