using UnityEngine;

/// <summary>
/// One item, made from its definition.
/// </summary>

public class InvGameItem
{
	/// <summary>
	/// Twelve grades, 0 to 11.
	/// </summary>
	public enum Quality
	{
		Ruined,
		Broken,
		Worn,
		Plain,
		Sturdy,
		Fine,
		Good,
		Superior,
		Excellent,
		Masterwork,
		Heroic,
		Legendary,
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem bi) { this.id = id; baseItem = bi; }
}
