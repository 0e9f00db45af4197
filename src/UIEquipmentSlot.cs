using UnityEngine;

/// <summary>
/// Slot used to equip items to this game object's equipment manager.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// With no equipment, the slot shows empty and Replace returns the given item, so nothing is
	/// consumed.
	/// </summary>
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Retrieve the equipped item.
	/// </summary>

	override protected InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the currently equipped item with the new one.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item) { return equipment != null ? equipment.Replace(slot, item) : item; }
}
