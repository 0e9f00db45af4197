// Stand-in for the NGUI UI library, which can't be had here: a small working replacement with only the
// members that the scripts, the example host and the tests call. A click is the OnClick message that the
// host sends to an object; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour { }

public class UIPanel : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIToggle : MonoBehaviour
{
	/// <summary>Runs whenever value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			foreach (EventDelegate del in onChange.ToArray()) del.callback();
		}
	}

	void OnClick () { value = !value; }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;

	void OnClick () { if (onClick != null) onClick(gameObject); }

	/// <summary>The listener on go, added when it has none.</summary>
	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public class EventDelegate
{
	public delegate void Callback ();
	public Callback callback;

	public static void Add (List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
}

public static class NGUITools
{
	/// <summary>min to max, both included.</summary>
	public static int RandomRange (int min, int max) { return Random.Range(min, max + 1); }
}
