// Stand-in for NGUI's TypewriterEffect (with the game's showall): reveals its label's text a few characters at a time, then removes itself.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	UILabel mLabel;
	string mText;
	int mOffset;
	float mTime;

	void Update()
	{
		if (mLabel == null) { mLabel = GetComponent<UILabel>(); if (mLabel == null) { Destroy(this); return; } }
		if (mText == null) { mText = mLabel.text ?? ""; mOffset = 0; }
		mTime += Time.unscaledDeltaTime;
		float step = 1f / Mathf.Max(1, charsPerSecond);
		while (mTime >= step && mOffset < mText.Length) { mTime -= step; mOffset = Skip(mOffset + 1); }
		mLabel.text = mText.Substring(0, mOffset);
		if (mOffset >= mText.Length) Destroy(this);
	}

	/// <summary>Past any [RRGGBB] or [-] colour code at the offset, when the label reads them.</summary>
	int Skip(int i)
	{
		while (mLabel.supportEncoding && i < mText.Length && mText[i] == '[')
		{
			int close = mText.IndexOf(']', i);
			if (close - i == 7 || (close - i == 2 && mText[i + 1] == '-')) i = close + 1; else break;
		}
		return Mathf.Min(i, mText.Length);
	}

	/// <summary>The game's shortcut: the whole text at once, and the effect ends.</summary>
	public void showall()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mText != null && mLabel != null) mLabel.text = mText;
		Destroy(this);
	}
}
