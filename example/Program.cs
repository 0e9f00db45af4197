// The host's part for this project, in place of the Unity player and its scenes: it builds each scene in
// code, wires the scripts' fields as the inspector would, and plays the commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds each scene's object tree by hand and reports its state. State tells the scenes apart by
/// which components it finds.
/// </summary>
public static class Scenes
{
	/// <summary>Registers the menu as level 0 and the quiz as level 8, builds the named scene and runs its first frame.</summary>
	public static void Start (string scene)
	{
		// Both builders are registered again on every Start, so Application.LoadLevel can rebuild
		// level 0 or 8 later. This covers the quiz loaded from a menu click; any other level
		// number only logs that it has no scene.
		Engine.levels[0] = Menu;
		Engine.levels[8] = Time;
		// The quiz goes through LoadLevel so that loadedLevel becomes 8. The inventory scene has
		// no level number, so it clears and builds directly, and loadedLevel keeps its old value.
		if (scene == "time") Application.LoadLevel(8);
		else if (scene == "inventory")
		{
			// Clearing drops the earlier scene's roots and pending coroutines and ends that scene,
			// so none of its objects are found afterwards.
			Engine.Clear();
			Inventory();
		}
		else Application.LoadLevel(0);
		// The first frame runs Start on each new behaviour and then Update. If a Start loads
		// another level, Frame runs that level's first frame too.
		Engine.Frame();
	}

	/// <summary>
	/// The new object registers itself as a root. Setting parent moves it into the parent's
	/// children, and a null parent leaves it a root. Names matter because click commands and the
	/// tests find objects by name.
	/// </summary>
	static T Add<T> (string name, GameObject parent) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent != null ? parent.transform : null;
		return go.AddComponent<T>();
	}

	static void Menu ()
	{
		menu m = Add<menu>("menu", null);
		m.panel1 = m.gameObject.AddComponent<UIPanel>();
		m.camera1 = Add<Camera>("Camera", null);
		m.camera1.backgroundColor = new Color(0.4f, 0.7f, 1f, 1f);
		// The hands are children of clock, so switching clock off also makes them inactive in the
		// hierarchy.
		m.clock = new GameObject("clock");
		m.hour_hand = Add<UISprite>("hour_hand", m.clock);
		m.minute_hand = Add<UISprite>("minute_hand", m.clock);
		m.second_hand = Add<UISprite>("second_hand", m.clock);
		m.buttons = new GameObject("buttons");
		// Reflection sets the public field with the same name as each button. A name that isn't a
		// field of menu makes GetField return null, and SetValue then throws.
		foreach (string bt in new string[] { "bt_timeTable", "bt_Puzzles", "bt_addition", "bt_subtraction", "bt_divide", "bt_count1to10", "bt_count1to20", "bt_time", "bt_Memory", "bt_about", "bt_moreApps" })
			typeof(menu).GetField(bt).SetValue(m, Add<UISprite>(bt, m.buttons).gameObject);
		m.infoUI = new GameObject("infoUI");
		m.bt_Home = Add<UISprite>("bt_Home", m.infoUI).gameObject;
		m.bt_AppsMore = Add<UISprite>("bt_AppsMore", m.infoUI).gameObject;
		// infoUI starts inactive, and SendMessage skips objects not active in the hierarchy.
		// Clicks on bt_Home and bt_AppsMore therefore do nothing until infoUI is shown.
		m.infoUI.SetActive(false);
		m.Sound = Add<UIToggle>("Sound", null);
		// The toggle's setter fires onChange only when the value changes, and the list is still
		// empty here, so this runs no callbacks.
		m.Sound.value = true;
	}

	static void Time ()
	{
		timetest t = Add<timetest>("timetest", null);
		GameObject clock = new GameObject("clock");
		t.hour_hand = Add<UISprite>("hour_hand", clock);
		t.minute_hand = Add<UISprite>("minute_hand", clock);
		t.second_hand = Add<UISprite>("second_hand", clock);
		t.bt_ClickMe = Add<UISprite>("bt_ClickMe", null).gameObject;
		// Each label's object doubles as the choice button, which lets State read the choice texts
		// from the same objects.
		t._choice01L = Add<UILabel>("bt_choice01", null);
		t._choice02L = Add<UILabel>("bt_choice02", null);
		t._choice03L = Add<UILabel>("bt_choice03", null);
		t.bt_choice01 = t._choice01L.gameObject;
		t.bt_choice02 = t._choice02L.gameObject;
		t.bt_choice03 = t._choice03L.gameObject;
	}

	static void Inventory ()
	{
		GameObject models = new GameObject("models");
		// models is inactive, so the template models under it never start, update or take clicks.
		// Attachment points are expected to show copies named with "(Clone)".
		models.SetActive(false);
		InvDatabase db = Add<InvDatabase>("database", null);
		// IDs run 1 to 4. The Straw Hat has no model, so equipping it attaches nothing.
		db.items.Add(new InvBaseItem { id = 1, name = "Iron Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 5, attachment = new GameObject("helmet model") });
		db.items.Add(new InvBaseItem { id = 2, name = "Straw Hat", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 3 });
		db.items.Add(new InvBaseItem { id = 3, name = "Short Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 2, maxItemLevel = 8, attachment = new GameObject("sword model") });
		db.items.Add(new InvBaseItem { id = 4, name = "Oak Staff", slot = InvBaseItem.Slot.Weapon, minItemLevel = 4, maxItemLevel = 12, attachment = new GameObject("staff model") });
		foreach (InvBaseItem item in db.items)
			if (item.attachment != null) item.attachment.transform.parent = models.transform;

		InvEquipment equipment = Add<InvEquipment>("hero", null);
		equipment.transform.localPosition = new Vector3(2, 0, 0);
		foreach (InvBaseItem.Slot slot in new InvBaseItem.Slot[] { InvBaseItem.Slot.Head, InvBaseItem.Slot.Weapon })
		{
			// The point's name comes from the enum's text, e.g. hero_Weapon_point. Being a child
			// of hero lets InvEquipment.Replace find it with GetComponentsInChildren.
			Add<InvAttachmentPoint>("hero_" + slot + "_point", equipment.gameObject).slot = slot;
			UIEquipmentSlot equipmentSlot = Add<UIEquipmentSlot>("slot_" + slot, null);
			equipmentSlot.equipment = equipment;
			equipmentSlot.slot = slot;
			equipmentSlot.label = equipmentSlot.gameObject.AddComponent<UILabel>();
		}
		Add<EquipRandomItem>("bt_equipRandom", null).equipment = equipment;

		UIItemStorage storage = Add<UIItemStorage>("storage", null);
		// db.items[1] is the Straw Hat and db.items[3] the Oak Staff at level 6. Slots 2 and 3
		// start empty, so storage has four slots in all.
		storage.items = new InvGameItem[] { new InvGameItem(2, db.items[1]), new InvGameItem(4, db.items[3]) { itemLevel = 6 }, null, null };
		for (int i = 0; i < storage.items.Length; i++)
		{
			UIStorageSlot storageSlot = Add<UIStorageSlot>("storage_" + i, storage.gameObject);
			storageSlot.storage = storage;
			storageSlot.slot = i;
			storageSlot.label = storageSlot.gameObject.AddComponent<UILabel>();
		}
		// ID 99 matches no item, and InvDatabase.FindByID returns null for it.
		Add<EquipItems>("npc", null).itemIDs = new int[] { 1, 3, 99 };
	}

	static string Angles (UISprite hour, UISprite minute, UISprite second)
	{
		// eulerAngles wraps each angle into 0 to 360, so a z of -30 prints as 330.
		return "hands: hour " + hour.transform.localRotation.eulerAngles.z + ", minute " + minute.transform.localRotation.eulerAngles.z + ", second " + second.transform.localRotation.eulerAngles.z;
	}

	static string OnOff (bool value) { return value ? "on" : "off"; }

	/// <summary>The current scene's state in a few lines.</summary>
	public static string State ()
	{
		StringBuilder sb = new StringBuilder();
		// A menu is checked before a timetest, and the inventory branch runs only when neither
		// exists.
		menu m = UnityEngine.Object.FindObjectsOfType<menu>().FirstOrDefault();
		timetest t = UnityEngine.Object.FindObjectsOfType<timetest>().FirstOrDefault();
		if (m != null)
		{
			sb.AppendLine("level " + Engine.loadedLevel + ", fade alpha " + ScreenFade.CurrentAlpha + ", camera " + m.camera1.backgroundColor);
			sb.AppendLine("clock " + OnOff(m.clock.activeSelf) + ", buttons " + OnOff(m.buttons.activeSelf) + ", infoUI " + OnOff(m.infoUI.activeSelf));
			sb.AppendLine("sound toggle " + OnOff(m.Sound.value) + ", AudioListener.pause " + AudioListener.pause);
			sb.AppendLine(Angles(m.hour_hand, m.minute_hand, m.second_hand));
		}
		else if (t != null)
		{
			sb.AppendLine(Angles(t.hour_hand, t.minute_hand, t.second_hand));
			sb.AppendLine("choices: " + t._choice01L.text + " | " + t._choice02L.text + " | " + t._choice03L.text);
		}
		else if (InvDatabase.list.Length > 0)
		{
			// UIItemSlot is abstract. OfType also matches derived types, so this finds every
			// storage and equipment slot.
			foreach (UIItemSlot slot in UnityEngine.Object.FindObjectsOfType<UIItemSlot>())
				sb.AppendLine(slot.gameObject.name + ": " + slot.label.text);
			foreach (InvEquipment equipment in UnityEngine.Object.FindObjectsOfType<InvEquipment>())
			{
				sb.Append(equipment.gameObject.name + " wears:");
				foreach (InvBaseItem.Slot slot in new InvBaseItem.Slot[] { InvBaseItem.Slot.Head, InvBaseItem.Slot.Weapon })
				{
					InvGameItem item = equipment.GetItem(slot);
					// An empty slot prints "-", e.g. "hero wears: Head - Weapon -".
					sb.Append(" " + slot + " " + (item != null ? item.baseItem.name + " (" + item.quality + ", level " + item.itemLevel + ")" : "-"));
				}
				sb.AppendLine();
			}
			foreach (InvAttachmentPoint point in UnityEngine.Object.FindObjectsOfType<InvAttachmentPoint>())
				sb.AppendLine(point.gameObject.name + " holds: " + string.Join(", ", point.GetComponentsInChildren<Transform>().Skip(1).Select(c => c.gameObject.name)));
		}
		else sb.AppendLine("level " + Engine.loadedLevel + ": no scene in this project");
		// TrimEnd drops the last line break so the printed state ends without a blank line.
		return sb.ToString().TrimEnd();
	}
}

public static class Program
{
	const string usage = "Commands: click NAME, key NAME, wait SECONDS, quit";

	/// <summary>Plays one typed command and prints the scene's state after it.</summary>
	public static void Command (string line)
	{
		// Splitting at the first space only keeps an object name that contains spaces whole, e.g.
		// "click helmet model".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		KeyCode key;
		double seconds;
		// Only click looks the object up. An unknown name leaves target null and falls through to
		// the "No object named" message.
		GameObject target = words[0] == "click" ? GameObject.Find(arg) : null;
		if (target != null)
		{
			// Every component of the object gets OnClick, unless the object is inactive in the
			// hierarchy. The frame afterwards lets Update refresh labels and other state.
			target.SendMessage("OnClick");
			Engine.Frame();
		}
		else if (words[0] == "key" && Enum.TryParse(arg, true, out key))
		{
			// The key is held for exactly one frame, so Input.GetKey sees it only during that
			// frame's Start and Update calls.
			Engine.keys.Add(key);
			Engine.Frame();
			Engine.keys.Remove(key);
		}
		else if (words[0] == "wait" && double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Run(seconds);
		else if (words[0] == "quit") Application.Quit();
		else
		{
			Console.WriteLine(words[0] == "click" ? "No object named " + arg : usage);
			// A command that isn't understood prints only the message, not the scene's state.
			return;
		}
		Console.WriteLine(Scenes.State());
	}

	static void Main (string[] args)
	{
		RuntimePlatform platform;
		// An optional second argument names the platform, case ignored, e.g. "menu android". It is
		// set before Start so that the scene's first frame already sees it.
		if (args.Length > 1 && Enum.TryParse(args[1], true, out platform)) Application.platform = platform;
		// Any scene name other than "time" or "inventory" also opens the menu.
		Scenes.Start(args.Length > 0 ? args[0] : "menu");
		Console.WriteLine(Scenes.State());
		Console.WriteLine(usage);
		string line;
		// The loop ends on quit or at end of input, when ReadLine returns null; blank lines are
		// skipped.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			if (line.Trim() != "") Command(line);
		// Input running out ends the loop without this message.
		if (Engine.quit) Console.WriteLine("The player has quit.");
	}
}
