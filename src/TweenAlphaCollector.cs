/*
 * NGUI tweener that animates the alpha of an AlphaCollector on the same object, lerping from
 * 'from' to 'to' by the tween factor. The collector is looked up the first time the value is read
 * or written. Begin starts a tween from the current alpha. A zero or negative duration applies the
 * end value at once and disables the tween.
 */
using UnityEngine;
using System;

[AddComponentMenu("NGUI/Tween/Tween Alpha")]
public class TweenAlphaCollector : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	bool mCached = false;
	AlphaCollector collector;

	[Obsolete("Use 'value' instead")]
	public float alpha { get { return value; } set { this.value = value; } }

	void Cache()
	{
		mCached = true;
		collector = GetComponent<AlphaCollector>();
	}

	public float value
	{
		get
		{
			if (!mCached) Cache();
			return collector.alpha;
		}
		set
		{
			if (!mCached) Cache();
			collector.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlphaCollector Begin(GameObject go, float duration, float alpha)
	{
		TweenAlphaCollector comp = UITweener.Begin<TweenAlphaCollector>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }

	public override void SetEndToCurrentValue() { to = value; }
}
