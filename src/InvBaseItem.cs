using UnityEngine;

/// <summary>
/// An item's definition, as an InvDatabase lists it.
/// </summary>

public class InvBaseItem
{
	/// <summary>
	/// The places a character wears things; None is an item that no slot takes.
	/// </summary>
	public enum Slot
	{
		None,
		Head,
		Weapon,
	}

	public int id;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;

	/// <summary>
	/// Model shown at the attachment point of this item's slot, or null.
	/// </summary>
	public GameObject attachment;
}
