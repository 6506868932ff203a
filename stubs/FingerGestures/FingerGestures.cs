// Stand-in for the FingerGestures library: its static finger events, raised by a device feed (one finger, screen pixels) that the host calls.
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection
	{
	}

	public delegate void FingerEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerTimeEventHandler(int fingerIndex, Vector2 fingerPos, float time);
	public delegate void FingerMotionEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 otherPos);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);

	public static event FingerEventHandler OnFingerDown;
	public static event FingerTimeEventHandler OnFingerUp;
	public static event FingerMotionEventHandler OnFingerDragBegin;
	public static event FingerMotionEventHandler OnFingerDragMove;
	public static event FingerEventHandler OnFingerDragEnd;
	public static event FingerTapEventHandler OnFingerTap;
	// The feed makes no swipes, holds or long presses; the events are there for the game to subscribe to.
#pragma warning disable 0067
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event FingerEventHandler OnFingerStationaryBegin;
	public static event FingerTimeEventHandler OnFingerStationary;
	public static event FingerTimeEventHandler OnFingerStationaryEnd;
	public static event FingerEventHandler OnFingerLongPress;
#pragma warning restore 0067

	static bool down;
	static bool dragging;
	static Vector2 startPos;
	static Vector2 lastPos;
	static float downTime;

	// The device feed: finger 0 goes down, moves and goes up at these screen positions.
	public static void fingerDown(Vector2 pos)
	{
		down = true;
		dragging = false;
		startPos = pos;
		lastPos = pos;
		downTime = Time.time;
		if (OnFingerDown != null) OnFingerDown(0, pos);
	}

	// The first move of a finger that is down begins a drag; every move reports the step since the last one.
	public static void fingerMove(Vector2 pos)
	{
		if (!down) return;
		if (!dragging)
		{
			dragging = true;
			if (OnFingerDragBegin != null) OnFingerDragBegin(0, pos, startPos);
		}
		Vector2 delta = pos - lastPos;
		lastPos = pos;
		if (OnFingerDragMove != null) OnFingerDragMove(0, pos, delta);
	}

	// Ends a drag if there was one, reports the time held, and counts as a tap if the finger never moved.
	public static void fingerUp(Vector2 pos)
	{
		if (!down) return;
		down = false;
		if (dragging && OnFingerDragEnd != null) OnFingerDragEnd(0, pos);
		if (OnFingerUp != null) OnFingerUp(0, pos, Time.time - downTime);
		if (!dragging && OnFingerTap != null) OnFingerTap(0, pos, 1);
	}
}
