using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item definitions of the scene.
/// </summary>

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The databases in the current scene.
	/// </summary>

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	/// <summary>
	/// The item with that ID, or null.
	/// </summary>

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}
