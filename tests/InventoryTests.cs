/*
 * Checks the inventory scene: the items the npc is wearing after the first frame, the random-equip
 * button, the model copies under attachment points, and moving items between storage and equipment
 * slots by clicks. Each test rebuilds the scene with Scenes.Start, which clears the earlier
 * objects first. It then plays commands through Type and reads labels, equipment and the objects
 * under the attachment points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : Play
{
	/// <summary>
	/// Reads the text that the slot's label shows; an empty slot reads "".
	/// </summary>
	static string Label (string slot) { return Find<UILabel>(slot).text; }

	static string[] Held (string point)
	{
		// GetComponentsInChildren lists the point's own transform first, so Skip(1) leaves only
		// the objects it holds.
		return GameObject.Find(point).GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject.name).ToArray();
	}

	[Fact]
	public void EquipItemsEquipsKnownIDsWithinLimitsAndRemovesItself ()
	{
		// Each pass builds a fresh scene, so the range checks below hold over 30 separate builds
		// rather than one.
		for (int i = 0; i < 30; i++)
		{
			Scenes.Start("inventory");
			GameObject npc = GameObject.Find("npc");
			Assert.Null(npc.GetComponent<EquipItems>());
			InvEquipment equipment = npc.GetComponent<InvEquipment>();
			InvGameItem helmet = equipment.GetItem(InvBaseItem.Slot.Head), sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
			Assert.Equal("Iron Helmet", helmet.baseItem.name);
			Assert.Equal("Short Sword", sword.baseItem.name);
			// The bounds are the minItemLevel and maxItemLevel that Scenes.Inventory gives each
			// item: helmet 1 to 5, sword 2 to 8. Quality 0 to 11 covers the twelve Quality grades.
			Assert.InRange(helmet.itemLevel, 1, 5);
			Assert.InRange(sword.itemLevel, 2, 8);
			Assert.InRange((int)helmet.quality, 0, 11);
			Assert.InRange((int)sword.quality, 0, 11);
		}
		// ID 99 is in the npc's list but matches no database item, so a warning naming it is
		// expected in the log.
		Assert.Contains("Warning: Can't resolve the item ID of 99", Log);
	}

	[Fact]
	public void EquipRandomItemEquipsFromTheDatabaseOnlyWithEquipment ()
	{
		Scenes.Start("inventory");
		Type("click bt_equipRandom");
		InvEquipment equipment = Find<InvEquipment>("hero");
		// The item could go to either slot, so the test takes whichever slot is filled.
		InvGameItem item = equipment.GetItem(InvBaseItem.Slot.Head) ?? equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Contains(item.baseItem, InvDatabase.list[0].items);

		Scenes.Start("inventory");
		// With no equipment wired, the test expects the click to leave the hero's State line with
		// both slots empty.
		Find<EquipRandomItem>("bt_equipRandom").equipment = null;
		Type("click bt_equipRandom");
		Assert.Equal("hero wears: Head - Weapon -", Scenes.State().Split('\n').First(l => l.StartsWith("hero")).Trim());
	}

	[Fact]
	public void AttachmentPointShowsACopyOfTheSlotsModel ()
	{
		Scenes.Start("inventory");
		InvEquipment equipment = Find<InvEquipment>("hero");
		// The expected copy is named after the template with "(Clone)" and sits at local position
		// zero under the weapon point.
		equipment.Equip(new InvGameItem(3, InvDatabase.FindByID(3)));
		Assert.Equal(new[] { "sword model(Clone)" }, Held("hero_Weapon_point"));
		Assert.Equal(Vector3.zero, GameObject.Find("sword model(Clone)").transform.localPosition);
		Assert.Empty(Held("hero_Head_point"));

		// A second weapon must replace the first copy rather than add to it, and Replace with null
		// must empty the point.
		equipment.Equip(new InvGameItem(4, InvDatabase.FindByID(4)));
		Assert.Equal(new[] { "staff model(Clone)" }, Held("hero_Weapon_point"));
		equipment.Replace(InvBaseItem.Slot.Weapon, null);
		Assert.Empty(Held("hero_Weapon_point"));
	}

	[Fact]
	public void SlotsSwapTheHeldItemAndTheirLabelsFollow ()
	{
		Scenes.Start("inventory");
		// Trace: storage_0 hands over the Straw Hat. It is a Head item, so the weapon slot is
		// expected to refuse it, leaving both labels empty while the hat is still held. Clicking
		// slot_Head then places it.
		Type("click storage_0", "click slot_Weapon");
		Assert.Equal("", Label("storage_0"));
		Assert.Equal("", Label("slot_Weapon"));
		Type("click slot_Head");
		Assert.Equal("Straw Hat", Label("slot_Head"));
		Type("click storage_1", "click slot_Head");
		Assert.Equal("Straw Hat", Label("slot_Head"));
		// slot_Weapon places the held Oak Staff, and slot_Head picks the hat up again. The empty
		// storage_3 then takes the hat.
		Type("click slot_Weapon", "click slot_Head", "click storage_3");
		Assert.Equal("Oak Staff", Label("slot_Weapon"));
		Assert.Equal("", Label("slot_Head"));
		Assert.Equal("Straw Hat", Label("storage_3"));

		UIItemStorage storage = Find<UIItemStorage>("storage");
		InvGameItem hat = storage.GetItem(3);
		// Slot 4 is outside the four-slot storage, so Replace returns the hat itself and stores
		// nothing.
		Assert.Same(hat, storage.Replace(4, hat));
		Assert.Null(storage.GetItem(4));
	}
}
