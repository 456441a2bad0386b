// Stand-in for NGUI's widgets and controls: UIWidget, UILabel, UISprite, UIAtlas, UISlider, UICheckbox, UIButton, UIPanel, UIAnchor.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A drawn UI element; the stand-in draws nothing, so its colour (and alpha) is all it holds.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>NGUI rebuilds the widget's geometry here; there is no geometry to rebuild, show reads the fields.</summary>
	public void Update() { }
	/// <summary>For show: the colour, when it is not plain white.</summary>
	protected string Tint { get { return color == Color.white ? "" : " " + color; } }
}

public class UILabel : UIWidget
{
	public string text = "";
	/// <summary>Whether [RRGGBB] colour codes in the text are read as colours; the text itself is kept as given.</summary>
	public bool supportEncoding = true;
	public override string Describe() { return "label '" + text + "'" + Tint; }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	/// <summary>The shown part of a filled sprite, 0 to 1.</summary>
	public float fillAmount = 1f;
	public override string Describe() { return "sprite " + spriteName + Tint; }
}

/// <summary>The sprite sheet: the names of the sprites it holds (the start fills them).</summary>
public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (string s in spriteNames) list.Add(s);
		return list;
	}
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
	public override string Describe() { return "slider " + mValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); }
}

/// <summary>Follows startsChecked until clicked or set; a click toggles it and sends functionName(bool) to eventReceiver
/// (or to its own object).</summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mSet, mChecked;
	public bool isChecked
	{
		get { return mSet ? mChecked : startsChecked; }
		set
		{
			bool was = isChecked;
			mSet = true; mChecked = value;
			if (was == value || string.IsNullOrEmpty(functionName)) return;
			GameObject to = eventReceiver != null ? eventReceiver : gameObject;
			to.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
	void OnClick() { if (enabled) isChecked = !isChecked; }
	public override string Describe() { return isChecked ? "checkbox checked" : "checkbox unchecked"; }
}

public class UIButton : MonoBehaviour
{
	/// <summary>The game's own flag on a slot's button: true while the slot holds a usable item.</summary>
	public bool isenb;
	/// <summary>A button takes clicks through its collider: this is the collider's enabled state.</summary>
	public bool isEnabled
	{
		get { Collider c = collider; return c != null && c.enabled; }
		set { Collider c = collider; if (c != null) c.enabled = value; }
	}
}

/// <summary>Binds a button to a method of its target: a click sends functionName to target, with the button as the value.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	void OnClick() { if (target != null && !string.IsNullOrEmpty(functionName)) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	/// <summary>NGUI rebuilds its draw calls here; the stand-in has none.</summary>
	public void Refresh() { }
}

/// <summary>Pins a UI object to a screen side; the game only holds a reference to it.</summary>
public class UIAnchor : MonoBehaviour { }
