using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		// A null or empty list equips nothing, but the component is still removed below.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();

			if (equipment == null)
			{
				// Equipment scripts are usually used by NPCs, which don't have UI equipment slots bound to them
				equipment = gameObject.AddComponent<InvEquipment>();
			}

			// Random.Range excludes 12, so quality is 0..11.
			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];

				// Resolve the item by its ID
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					// Create the game version of the item
					InvGameItem item = new InvGameItem(id, bi);

					// Set a random quality for each item
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

					// Set a random item level for this item within its required limits
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Add this item on to the NPC
					equipment.Equip(item);
				}
				else UnityEngine.Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Only this component is removed, after a single run; the equipped items stay on the
		// object.
		Destroy(this);
	}
}
