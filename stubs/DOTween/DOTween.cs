// Stand-in for the DOTween library (DG.Tweening): local-move tweens and sequences of them, stepped every frame by a kept hidden object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear
	}

	public static class DOTween
	{
		// A new sequence plays at once; its tweens run one after another.
		public static Sequence Sequence()
		{
			Sequence sequence = new Sequence();
			DOTweenComponent.play(sequence);
			return sequence;
		}
	}

	public static class ShortcutExtensions
	{
		// A new tween plays at once and starts from the local position it finds on its first step.
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Tweener tweener = new Tweener(target, endValue, duration);
			DOTweenComponent.play(tweener);
			return tweener;
		}
	}

	public abstract class Tween
	{
		// The length of one pass in seconds.
		internal float duration;
		float elapsed;
		bool playing = true;
		bool autoKill = true;
		int loops = 1;
		int loopsDone;

		public Tween SetAutoKill(bool autoKill)
		{
			this.autoKill = autoKill;
			return this;
		}

		// Every tween moves evenly, which is the one ease the game asks for.
		public Tween SetEase(Ease ease)
		{
			return this;
		}

		// -1 repeats for ever.
		public Tween SetLoops(int loops)
		{
			this.loops = loops;
			return this;
		}

		public Tween Pause()
		{
			playing = false;
			return this;
		}

		public Tween Play()
		{
			playing = true;
			return this;
		}

		internal abstract bool targetGone { get; }

		// Puts the target where it is `time` seconds into the pass.
		internal abstract void show(float time);

		// Makes the next pass start again from the values it finds.
		internal abstract void rewind();

		// Steps the tween by dt seconds; false once it is to be dropped.
		internal bool step(float dt)
		{
			if (targetGone) return false;
			if (!playing) return true;
			elapsed += dt;
			while (elapsed >= duration)
			{
				show(duration);
				loopsDone++;
				if (loops != -1 && loopsDone >= loops)
				{
					playing = false;
					return !autoKill;
				}
				rewind();
				if (duration <= 0) return true;
				elapsed -= duration;
			}
			show(elapsed);
			return true;
		}
	}

	public class Tweener : Tween
	{
		Transform target;
		Vector3 from;
		Vector3 to;
		bool started;

		internal Tweener(Transform target, Vector3 to, float duration)
		{
			this.target = target;
			this.to = to;
			this.duration = duration;
		}

		internal override bool targetGone
		{
			get { return target == null; }
		}

		internal override void show(float time)
		{
			if (!started)
			{
				from = target.localPosition;
				started = true;
			}
			target.localPosition = duration > 0 ? Vector3.Lerp(from, to, time / duration) : to;
		}

		internal override void rewind()
		{
			started = false;
		}
	}

	public class Sequence : Tween
	{
		List<Tweener> tweeners = new List<Tweener>();
		// The tweener now running and the time into the pass at which it started.
		int current;
		float currentStart;

		// The tweener leaves the frame loop and runs after those appended before it.
		public Sequence Append(Tweener tweener)
		{
			DOTweenComponent.stop(tweener);
			tweeners.Add(tweener);
			duration += tweener.duration;
			return this;
		}

		internal override bool targetGone
		{
			get { return tweeners.Exists(tweener => tweener.targetGone); }
		}

		internal override void show(float time)
		{
			while (current < tweeners.Count && time >= currentStart + tweeners[current].duration)
			{
				tweeners[current].show(tweeners[current].duration);
				currentStart += tweeners[current].duration;
				current++;
			}
			if (current < tweeners.Count) tweeners[current].show(time - currentStart);
		}

		internal override void rewind()
		{
			current = 0;
			currentStart = 0;
			foreach (Tweener tweener in tweeners) tweener.rewind();
		}
	}

	// The hidden kept object whose Update steps every live tween once a frame.
	class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		List<Tween> tweens = new List<Tween>();

		static DOTweenComponent hook
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject();
					go.name = "[DOTween]";
					DontDestroyOnLoad(go);
					instance = go.AddComponent<DOTweenComponent>();
				}
				return instance;
			}
		}

		internal static void play(Tween tween)
		{
			hook.tweens.Add(tween);
		}

		internal static void stop(Tween tween)
		{
			hook.tweens.Remove(tween);
		}

		void Update()
		{
			tweens.RemoveAll(tween => !tween.step(Time.deltaTime));
		}
	}
}
