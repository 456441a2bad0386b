// Stand-in for NGUI's tweens: UITweener, TweenPosition, TweenScale, TweenAlpha (Begin(go, duration, value)), linear over simulated unscaled time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	float mFactor;

	/// <summary>Applies the value at factor f (0 = from, 1 = to).</summary>
	protected abstract void Sample(float f);

	/// <summary>The tween of type T on go (added if missing), restarted from its start.</summary>
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.duration = duration;
		t.mFactor = 0f;
		return t;
	}
	/// <summary>Runs from the start, or jumps to the end at once when the duration is not positive.</summary>
	protected void Play()
	{
		if (duration <= 0f) { Sample(1f); enabled = false; }
		else { Sample(0f); enabled = true; }
	}

	void Update()
	{
		mFactor += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration;
		if (mFactor >= 1f) { Sample(1f); enabled = false; }
		else Sample(mFactor);
	}
}

/// <summary>Moves the local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Prepare<TweenPosition>(go, duration);
		t.from = go.transform.localPosition; t.to = pos;
		t.Play();
		return t;
	}
}

/// <summary>Scales the local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Prepare<TweenScale>(go, duration);
		t.from = go.transform.localScale; t.to = scale;
		t.Play();
		return t;
	}
}

/// <summary>Fades the alpha of the object's widget, else its panel, else the widgets below it.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float alpha
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) return p.alpha;
			UIWidget c = GetComponentInChildren<UIWidget>();
			return c != null ? c.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			UIPanel p = GetComponent<UIPanel>();
			if (w != null) w.alpha = value;
			else if (p != null) p.alpha = value;
			else foreach (UIWidget c in GetComponentsInChildren<UIWidget>(true)) c.alpha = value;
		}
	}
	protected override void Sample(float f) { alpha = from + (to - from) * f; }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Prepare<TweenAlpha>(go, duration);
		t.from = t.alpha; t.to = alpha;
		t.Play();
		return t;
	}
}
