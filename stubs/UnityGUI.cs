// Stand-in for Unity's immediate GUI and UI text (Unity is a host these machines lack): nothing is drawn;
// the host sets Event.current, and a selection grid answers a mouse-up over one of its cells.
namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp }
	public enum FocusType { Passive }

	public class Event
	{
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;
		public EventType GetTypeForControl(int controlID) => type;
	}

	public static class GUIUtility
	{
		static int lastControlID;
		public static int hotControl;
		public static int GetControlID(int hint, FocusType focus) => ++lastControlID;
	}

	public class GUIContent
	{
		public GUIContent(string text) { }
	}

	public class GUIStyle
	{
		public static implicit operator GUIStyle(string name) => new GUIStyle();
	}

	public static class GUI
	{
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void Box(Rect position, string text, GUIStyle style) { }

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			var e = Event.current;
			if (e.type != EventType.MouseUp || !position.Contains(e.mousePosition))
				return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			int column = (int)((e.mousePosition.x - position.x) * xCount / position.width);
			int row = (int)((e.mousePosition.y - position.y) * rows / position.height);
			return Math.Min(row * xCount + column, texts.Length - 1);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
		public Color color;
		public int fontSize;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
}
