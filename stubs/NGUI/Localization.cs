// Stand-in for NGUI's Localization and UILocalize: the language is kept, and a key stands for its own text (no text is invented).
using UnityEngine;

public class Localization
{
	static Localization mInstance;
	public static Localization instance { get { return mInstance ?? (mInstance = new Localization()); } }

	string mLanguage = "English";
	/// <summary>Setting a new language re-localizes every active UILocalize, as NGUI's language change does.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			foreach (UILocalize l in Object.FindObjectsOfType<UILocalize>()) l.Localize();
		}
	}
	/// <summary>The text for a key: the key itself.</summary>
	public string Get(string key) { return key; }
}

/// <summary>Sets its UILabel's text from the key on Start, on each later OnEnable, and on Localize(); an empty key takes
/// the label's text as the key.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;
	bool mStarted;

	void Start() { mStarted = true; Localize(); }
	void OnEnable() { if (mStarted) Localize(); }

	public void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (string.IsNullOrEmpty(key)) key = label.text;
		label.text = Localization.instance.Get(key);
	}
}
