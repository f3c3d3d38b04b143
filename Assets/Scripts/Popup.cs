/*
 * Immediate-mode drop-down list drawn with Unity's GUI calls, so it must run inside OnGUI. The
 * open state and the selection live in the caller's ref variables.
 */
using UnityEngine;
using UnityEngine.Events;

public class Popup {
	
	public delegate void ListCallBack ();
	
	private static int popupListHash = "PopupList".GetHashCode();
	
	/// <summary>
	/// Creates a DropDownMenu
	/// </summary>
	public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, object[] list, GUIStyle listStyle, ListCallBack callBack)
	{
		return List (position, ref showList, ref listEntry, buttonContent, list, "button", "box", listStyle, callBack);
	}
	
	public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, object[] list, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle, ListCallBack callBack)
	{
		int controlID = GUIUtility.GetControlID(popupListHash, FocusType.Passive);
		bool done = false;
		switch (Event.current.GetTypeForControl(controlID))
		{
		// A press inside the button rectangle opens the list and claims the hot control.
		case EventType.MouseDown:
			if (position.Contains(Event.current.mousePosition))
			{
				GUIUtility.hotControl = controlID;
				showList = true;
			}
			break;
		case EventType.MouseUp:
			if (showList)
			{
				// Any mouse release while the list is open ends the selection. The callback runs
				// before the grid below handles this same event, so it still sees the previous
				// listEntry.
				done = true;
				callBack();
			}
			break;
		}		
		
		GUI.Label(position, buttonContent, buttonStyle);
		
		if (showList)
		{
			string[] text = new string[list.Length];
			for (int i = 0; i < list.Length; i++)
				text[i] = list[i].ToString();
			
			// The list starts at the button's own top-left at 20 pixels per entry, so 5 entries
			// give a 100-pixel box covering the button.
			Rect listRect = new Rect(position.x, position.y, position.width, 20*list.Length);
			
			GUI.Box(listRect, string.Empty, boxStyle);
			listEntry = GUI.SelectionGrid(listRect, listEntry, text, 1, listStyle);
		}
		if (done)
			showList = false;
		
		return done;//true if user selected something
	}
	
}
