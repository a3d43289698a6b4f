// Stand-in for the UI toolkit's swipe detector: a pointer pressed inside its rect and released far enough left or
// right of where it went down raises onSwipe with that direction.
using System;
using UnityEngine;

public enum SwipeDirection { left, right }

public class UISwipeDetector : MonoBehaviour
{
	const float distance = 50;
	public event Action<UISwipeDetector, SwipeDirection> onSwipe;
	Rect frame;
	Vector3 start;
	bool pressed;

	public static UISwipeDetector create(Rect frame, int depth)
	{
		UISwipeDetector detector = new GameObject("UISwipeDetector").AddComponent<UISwipeDetector>();
		detector.frame = frame;
		return detector;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = frame.Contains(Input.mousePosition);
			start = Input.mousePosition;
		}
		if (!Input.GetMouseButtonUp(0) || !pressed)
			return;
		pressed = false;
		float moved = Input.mousePosition.x - start.x;
		if (Math.Abs(moved) >= distance && onSwipe != null)
			onSwipe(this, moved < 0 ? SwipeDirection.left : SwipeDirection.right);
	}
}
