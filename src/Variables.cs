using System.Collections;
using System.Collections.Generic;
using Ralvanor;

/// <summary>
/// The game's own state beside Adventure Creator's variables: disabled hotspots, map hotspots, cursor and
/// map flags, local variables to activate and the four reminder lists (ids in the order they were added).
/// VariableManager writes it to the extra save file and reads it back.
/// </summary>
public class Variables
{
	public static List<int> Notes;
	public static List<int> Todo;
	public static List<int> Done;
	public static List<int> Memos;

	/// <summary>
	/// Each entry holds the keys name, scene and value.
	/// </summary>
	public static List<Hashtable> LVarToActivate = new List<Hashtable>();

	private static List<string> disabledHotspots;
	private static List<string> mapHotspots = new List<string>();
	// As loadVariables reads a missing value: map available and cursor enabled, cursor not pointing.
	private static bool mapAvailable = true;
	private static bool cursorEnabled = true;
	private static bool cursorPoint = false;

	public static void setDisabledHotspots(List<string> hotspots)
	{
		disabledHotspots = hotspots;
	}

	public static List<string> getDisabledHotspots()
	{
		return disabledHotspots;
	}

	public static void clearDisabledHotspots()
	{
		disabledHotspots = null;
	}

	/// <summary>
	/// Never null, so callers can walk it.
	/// </summary>
	public static List<string> getMapHotspots()
	{
		return mapHotspots;
	}

	public static void setMapHotspots(List<string> hotspots)
	{
		mapHotspots = hotspots ?? new List<string>();
	}

	public static bool isMapHotspotsEmpty()
	{
		return mapHotspots.Count == 0;
	}

	public static bool getMapAvailable()
	{
		return mapAvailable;
	}

	public static void setMapAvailable(bool available)
	{
		mapAvailable = available;
	}

	public static bool getCursor()
	{
		return cursorEnabled;
	}

	public static void setCursor(bool enabled)
	{
		cursorEnabled = enabled;
	}

	public static bool getCursorPoint()
	{
		return cursorPoint;
	}

	public static void setCursorPoint(bool point)
	{
		cursorPoint = point;
	}

	public static List<int> getReminderList(Constants.NoteType type)
	{
		switch (type)
		{
			case Constants.NoteType.Todo:
				return Todo;
			case Constants.NoteType.Done:
				return Done;
			case Constants.NoteType.Memo:
				return Memos;
			default:
				return Notes;
		}
	}

	/// <summary>
	/// Appends the ids to the list of that type, making the list when there is none.
	/// </summary>
	public static void addNewReminderList(List<int> newEntries, Constants.NoteType type)
	{
		List<int> list = getReminderList(type) ?? new List<int>();
		list.AddRange(newEntries);
		replaceReminderList(list, type);
	}

	/// <summary>
	/// Null is kept: it is the list once nothing is left.
	/// </summary>
	public static void replaceReminderList(List<int> newList, Constants.NoteType type)
	{
		switch (type)
		{
			case Constants.NoteType.Todo:
				Todo = newList;
				break;
			case Constants.NoteType.Done:
				Done = newList;
				break;
			case Constants.NoteType.Memo:
				Memos = newList;
				break;
			default:
				Notes = newList;
				break;
		}
	}

	public static void activateLocalVariable(string name, string scene, string value)
	{
		Hashtable lVar = new Hashtable();
		lVar.Add("name", name);
		lVar.Add("scene", scene);
		lVar.Add("value", value);
		LVarToActivate.Add(lVar);
	}
}
