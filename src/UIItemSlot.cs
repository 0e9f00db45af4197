using UnityEngine;

/// <summary>
/// A slot that a click swaps with the one item the player holds; its label shows the slot's item.
/// </summary>

public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;

	/// <summary>
	/// The item the player holds, shared by all slots.
	/// </summary>

	static InvGameItem mHeldItem;

	abstract protected InvGameItem observedItem { get; }

	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		if (mHeldItem != null) mHeldItem = Replace(mHeldItem);
		else if (observedItem != null) mHeldItem = Replace(null);
	}

	void Update ()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.baseItem.name : "";
	}
}
