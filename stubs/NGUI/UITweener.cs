// Stand-in for NGUI's tweeners (UITweener, TweenScale, TweenPosition, EventDelegate): move a value to a target over a duration, frame by frame, then call back.
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
}

public abstract class UITweener : MonoBehaviour
{
	float duration;
	Vector3 from;
	Vector3 to;
	float elapsed;
	EventDelegate.Callback finished;

	protected abstract Vector3 current { get; set; }

	// Reuses the object's tweener of that kind: it starts again from the current value, with no callback.
	protected static T begin<T>(GameObject go, float duration, Vector3 to) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.from = tween.current;
		tween.to = to;
		tween.elapsed = 0;
		tween.finished = null;
		tween.enabled = true;
		return tween;
	}

	public void SetOnFinished(EventDelegate.Callback callback)
	{
		finished = callback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < duration)
		{
			current = Vector3.Lerp(from, to, elapsed / duration);
			return;
		}
		current = to;
		enabled = false;
		// The callback may begin this tweener again.
		if (finished != null) finished();
	}
}

public class TweenScale : UITweener
{
	protected override Vector3 current
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return begin<TweenScale>(go, duration, scale);
	}
}

public class TweenPosition : UITweener
{
	protected override Vector3 current
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return begin<TweenPosition>(go, duration, pos);
	}
}
