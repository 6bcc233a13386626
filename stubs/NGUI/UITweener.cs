// Replacement for the NGUI UI library: tweens (UITweener, TweenPosition, TweenScale) played on unscaled time.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	int direction; // 1 forward, -1 reverse, 0 stopped

	protected abstract void OnUpdate(float factor);

	public void PlayForward() { direction = 1; }

	public void PlayReverse() { direction = -1; }

	public void ResetToBeginning() { factor = 0f; OnUpdate(factor); }

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	/// <summary>
	/// Each play runs once, linearly and on unscaled time; NGUI's tweeners also offer a start
	/// delay, an animation curve and loop or ping-pong styles.
	/// </summary>
	void Update()
	{
		if (direction == 0) return;
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + direction * step);
		OnUpdate(factor);
		if (factor == (direction > 0 ? 1f : 0f))
		{
			direction = 0;
			EventDelegate.Execute(onFinished);
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }
}
