// Working replacement for the outside gesture script: a component in the scene follows the touches that the
// engine reports frame by frame and hands them to the registered swipe recognizers.
using UnityEngine;

[Flags]
public enum TKSwipeDirection { Left = 1, Right = 2, Up = 4, Down = 8, Horizontal = Left | Right, Vertical = Up | Down }

public class TKSwipeRecognizer
{
	const float minimumDistance = 50;
	readonly TKSwipeDirection allowed;
	Vector2 start;

	public TKSwipeDirection completedSwipeDirection;
	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

	public TKSwipeRecognizer(TKSwipeDirection direction) => allowed = direction;

	/// <summary>A touch that moved far enough, mostly along an allowed direction, and lifted is a swipe.</summary>
	internal void Follow(Touch touch)
	{
		if (touch.phase == TouchPhase.Began)
			start = touch.position;
		if (touch.phase != TouchPhase.Ended)
			return;
		float dx = touch.position.x - start.x, dy = touch.position.y - start.y;
		var direction = Math.Abs(dx) >= Math.Abs(dy) ? (dx < 0 ? TKSwipeDirection.Left : TKSwipeDirection.Right) : (dy < 0 ? TKSwipeDirection.Down : TKSwipeDirection.Up);
		if (Math.Max(Math.Abs(dx), Math.Abs(dy)) >= minimumDistance && allowed.HasFlag(direction))
		{
			completedSwipeDirection = direction;
			gestureRecognizedEvent?.Invoke(this);
		}
	}
}

public class TouchKit : MonoBehaviour
{
	static TouchKit instance;
	readonly List<TKSwipeRecognizer> recognizers = new();

	public static void addGestureRecognizer(TKSwipeRecognizer recognizer)
	{
		if (instance == null || !instance.gameObject.activeInHierarchy)
			instance = new GameObject("TouchKit").AddComponent<TouchKit>();
		instance.recognizers.Add(recognizer);
	}

	void Update()
	{
		foreach (var touch in Input.touches)
			foreach (var recognizer in recognizers)
				recognizer.Follow(touch);
	}
}
