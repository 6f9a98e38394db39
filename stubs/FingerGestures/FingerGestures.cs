// Stand-in for the FingerGestures library: a MonoBehaviour placed in the lane scene that turns
// Input's touches (and the mouse as finger 0) into the static gesture events that GestureScript
// subscribes to. A swipe gives its main direction and its speed in pixels per second.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerPositionHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerDragBeginHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerSwipeHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event FingerPositionHandler OnFingerDown, OnFingerMoveBegin, OnFingerMove, OnFingerMoveEnd;
	public static event FingerPositionHandler OnFingerLongPress, OnFingerTap, OnFingerDoubleTap, OnFingerDragEnd;
	public static event FingerUpHandler OnFingerUp;
	public static event FingerDragBeginHandler OnFingerDragBegin;
	public static event FingerDragMoveHandler OnFingerDragMove;
	public static event FingerSwipeHandler OnFingerSwipe;

	const float MoveThreshold = 5f, SwipeMinDistance = 50f, SwipeMaxDuration = 1f, LongPressDuration = 0.5f, DoubleTapInterval = 0.3f;

	class Finger { public Vector2 start, last; public float downTime; public bool moving, longPressed; }
	readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();
	float lastTapTime = -1f;

	void Update()
	{
		Dictionary<int, Vector2> down = new Dictionary<int, Vector2>(), ended = new Dictionary<int, Vector2>();
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) ended[t.fingerId] = t.position;
			else down[t.fingerId] = t.position;
		}
		if (Input.touchCount == 0)
		{
			if (Input.GetMouseButton(0)) down[0] = Input.mousePosition;
			else if (Input.GetMouseButtonUp(0)) ended[0] = Input.mousePosition;
		}
		foreach (KeyValuePair<int, Vector2> d in down)
		{
			Finger f;
			if (!fingers.TryGetValue(d.Key, out f))
			{
				fingers[d.Key] = new Finger { start = d.Value, last = d.Value, downTime = Time.time };
				if (OnFingerDown != null) OnFingerDown(d.Key, d.Value);
			}
			else if (d.Value != f.last) Move(d.Key, f, d.Value);
			else if (!f.moving && !f.longPressed && Time.time - f.downTime >= LongPressDuration)
			{
				f.longPressed = true;
				if (OnFingerLongPress != null) OnFingerLongPress(d.Key, d.Value);
			}
		}
		foreach (int id in fingers.Keys.Where(k => !down.ContainsKey(k)).ToArray())
		{
			Finger f = fingers[id];
			Vector2 pos;
			if (!ended.TryGetValue(id, out pos)) pos = f.last;
			if (pos != f.last) Move(id, f, pos);
			Up(id, f, pos);
			fingers.Remove(id);
		}
	}

	void Move(int id, Finger f, Vector2 pos)
	{
		if (!f.moving && (pos - f.start).magnitude > MoveThreshold)
		{
			f.moving = true;
			if (OnFingerMoveBegin != null) OnFingerMoveBegin(id, pos);
			if (OnFingerDragBegin != null) OnFingerDragBegin(id, pos, f.start);
		}
		if (f.moving)
		{
			if (OnFingerMove != null) OnFingerMove(id, pos);
			if (OnFingerDragMove != null) OnFingerDragMove(id, pos, pos - f.last);
		}
		f.last = pos;
	}

	void Up(int id, Finger f, Vector2 pos)
	{
		float held = Time.time - f.downTime;
		if (OnFingerUp != null) OnFingerUp(id, pos, held);
		if (f.moving)
		{
			if (OnFingerMoveEnd != null) OnFingerMoveEnd(id, pos);
			if (OnFingerDragEnd != null) OnFingerDragEnd(id, pos);
			Vector2 d = pos - f.start;
			if (d.magnitude >= SwipeMinDistance && held <= SwipeMaxDuration && OnFingerSwipe != null)
			{
				SwipeDirection direction = System.Math.Abs(d.x) > System.Math.Abs(d.y)
					? (d.x > 0 ? SwipeDirection.Right : SwipeDirection.Left)
					: (d.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
				OnFingerSwipe(id, f.start, direction, d.magnitude / System.Math.Max(held, Time.deltaTime));
			}
		}
		else if (!f.longPressed)
		{
			bool twice = lastTapTime >= 0 && Time.time - lastTapTime <= DoubleTapInterval;
			lastTapTime = twice ? -1f : Time.time;
			if (twice) { if (OnFingerDoubleTap != null) OnFingerDoubleTap(id, pos); }
			else if (OnFingerTap != null) OnFingerTap(id, pos);
		}
	}
}
