// Stand-in for the NGUI user-interface library: the widgets and helpers that the game uses, holding
// their state (texts, colours, textures, clipping, positions) without drawing anything. A click is
// NGUI sending OnClick to the object under the finger: the host sends it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public string text { get { return mText; } set { mText = value ?? string.Empty; } }

	/// <summary>The printed size in units of the label's scale: about 0.6 per character, one per line.</summary>
	public Vector2 relativeSize {
		get {
			string[] lines = mText.Split('\n');
			return new Vector2(lines.Max(l => l.Length) * 0.6f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIFont : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public Vector2 clipSoftness = new Vector2(4, 4);
}

public class UIRoot : MonoBehaviour
{
	/// <summary>One UI unit per screen pixel.</summary>
	public float pixelSizeAdjustment { get { return 1f; } }
}

/// <summary>Lays its active children out in name order, one cell apart.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name, System.StringComparer.Ordinal))
		{
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0, z) : new Vector3(0, -cellHeight * i, z);
			i++;
		}
	}
}

/// <summary>A scrolled panel: moving it shifts the panel and its clipping the other way.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	Vector3 moved = Vector3.zero;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		moved = moved + relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipRange = new Vector4(panel.clipRange.x - relative.x, panel.clipRange.y - relative.y, panel.clipRange.z, panel.clipRange.w);
	}

	/// <summary>Back to where the scrolling started.</summary>
	public void ResetPosition()
	{
		MoveRelative(-moved);
		moved = Vector3.zero;
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>The event system's camera; the object selected by the finger gets OnSelect.</summary>
public class UICamera : MonoBehaviour
{
	static GameObject mSelected;

	public static GameObject selectedObject {
		get { return mSelected; }
		set {
			if (mSelected == value) return;
			if (mSelected != null) mSelected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSelected = value;
			if (mSelected != null) mSelected.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>A text field; its label shows the text, or defaultText while it is empty.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText = string.Empty;
	public Color activeColor = Color.white;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	[SerializeField] string mText = string.Empty;

	public string text {
		get { return mText; }
		set {
			mText = value ?? string.Empty;
			if (label != null) label.text = mText.Length > 0 ? mText : defaultText;
		}
	}

	void Start() { text = mText; }

	/// <summary>What the Return key does: sends the text to the event receiver, or to this object.</summary>
	public void Submit()
	{
		GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
		receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A list of items; choosing one sends OnSelectionChange with it.</summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	[SerializeField] string mSelectedItem;

	public string selection {
		get { return mSelectedItem; }
		set {
			mSelectedItem = value;
			GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
			receiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public static class NGUITools
{
	/// <summary>Plays the clip on the audio listener's object and gives back its AudioSource.</summary>
	public static AudioSource PlaySound(AudioClip clip)
	{
		AudioListener listener = (AudioListener)Object.FindObjectOfType(typeof(AudioListener));
		if (listener == null) return null;
		AudioSource source = listener.GetComponent<AudioSource>() ?? listener.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip);
		return source;
	}

	/// <summary>A copy of the prefab under the parent, at the parent's origin and on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
