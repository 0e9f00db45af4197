using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// With no equipment or an empty item list, the click does nothing.
		if (equipment == null) return;

		// Get the list of Items
		List<InvBaseItem> itemList = InvDatabase.list[0].items;

		if (itemList.Count == 0) return;

		// The upper bound is exclusive, so quality is 0..11.
		int maxQuality = 12;

		// Pick a random item
		int index = Random.Range(0, itemList.Count);
		InvBaseItem bi = itemList[index];

		// Create a new item using it
		InvGameItem item = new InvGameItem(index, bi);

		// Set a random quality for the item
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

		// Set the item's item level to something random within its limits
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Equip this item
		equipment.Equip(item);
	}
}
