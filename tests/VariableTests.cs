/*
 * Checks VariableManager and the save file. It covers the semicolon lists kept in string
 * variables, the list helpers behind them, the lookup of variable ids by label, and the writing
 * and reading of the game-state file. The save tests fill Variables and Notes, save to a numbered
 * slot, compare the exact file text, then clear the state and load it back.
 */
using System.Collections.Generic;
using System.IO;
using AC;
using Ralvanor;
using UnityEngine;
using Xunit;

public class VariableTests : GameTest
{
	private static string Value(int id) => GlobalVariables.GetStringValue(id);

	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts with global 40 "Items" and
	/// local 2 "DoorOpen" added.
	/// </summary>
	public VariableTests()
	{
		GlobalVariables.GetAllVars().Add(new GVar { id = 40, label = "Items" });
		LocalVariables.GetAllVars().Add(new GVar { id = 2, label = "DoorOpen" });
	}

	[Fact]
	public void ValueListsAppendNewValuesOnceAndRemoveInOrder()
	{
		// Values are compared without case, so "B" is skipped and only "c" is appended. The call
		// returns false when nothing new is added, as with "C" and the empty string.
		Assert.True(VariableManager.addValuesToGlobalVariable(40, "a;b"));
		Assert.True(VariableManager.addValuesToGlobalVariable(40, "B;c"));
		Assert.Equal("a;b;c", Value(40));
		Assert.False(VariableManager.addValuesToGlobalVariable(40, "C"));
		Assert.False(VariableManager.addValuesToGlobalVariable(40, ""));
		Assert.Equal("a;b;c", Value(40));
		// Removal also ignores case. An empty string removes nothing, and removing the last value
		// leaves an empty string.
		VariableManager.removeValuesFromGlobalVariable(40, "A;c");
		Assert.Equal("b", Value(40));
		VariableManager.removeValuesFromGlobalVariable(40, "");
		Assert.Equal("b", Value(40));
		VariableManager.removeValuesFromGlobalVariable(40, "b");
		Assert.Equal("", Value(40));
	}

	[Fact]
	public void ListsToAddAndAfterRemoveKeepOrderAndGiveNullWhenEmpty()
	{
		// Returns the items not yet in the list, in input order and without empty parts, or null
		// when nothing is new. getListAfterRemove returns the items left, or null when none are
		// left.
		Assert.Equal(new List<int> { 3, 1 }, VariableManager.getListToAdd("3;2;1", new List<int> { 2 }));
		Assert.Equal(new List<int> { 1, 2 }, VariableManager.getListToAdd("1;;2", (List<int>)null));
		Assert.Null(VariableManager.getListToAdd("2", new List<int> { 2 }));
		Assert.Equal(new List<int> { 1, 3 }, VariableManager.getListAfterRemove("2", new List<int> { 1, 2, 3 }));
		Assert.Null(VariableManager.getListAfterRemove("1", new List<int> { 1 }));
		Assert.Equal(new List<string> { "Port" }, VariableManager.getListToAdd("Lab;Port", new List<string> { "Lab" }));
		Assert.Equal(new List<string> { "Lab" }, VariableManager.getListAfterRemove("Port", new List<string> { "Lab", "Port" }));
		Assert.Null(VariableManager.getListToAdd("", new List<int> { 1 }));
		Assert.Equal(new List<string> { "Lab" }, VariableManager.getListToAdd("Lab", (List<string>)null));
		Assert.Equal(new List<string> { "Lab" }, VariableManager.getListAfterRemove("", new List<string> { "Lab" }));
	}

	[Fact]
	public void VariableIdsAreFoundByLabel()
	{
		Assert.Equal(Constants.AUTOSAVE_ID, VariableManager.getGVarID("Autosave", Constants.GLOBAL_VARIABLE));
		Assert.Equal(2, VariableManager.getGVarID("DoorOpen", Constants.LOCAL_VARIABLE));
		// An unknown label gives 0.
		Assert.Equal(0, VariableManager.getGVarID("Nothing", Constants.GLOBAL_VARIABLE));
	}

	[Fact]
	public void SaveFileWritesTheGameStateAndReadsItBack()
	{
		Variables.setCursor(false);
		Variables.setCursorPoint(true);
		Variables.setMapHotspots(new List<string> { "Lab", "Port" });
		Variables.activateLocalVariable("DoorOpen", "s2_police_entrance", "True");
		Notes.addReminder("2;1", Constants.NoteType.Note);
		Notes.addReminder("3", Constants.NoteType.Todo);
		Notes.addReminder("3", Constants.NoteType.Done);
		Notes.addReminder("1", Constants.NoteType.Memo);
		VariableManager.saveVariables("2");
		// Each key=value pair ends in "|", lists are joined with ";" and each local variable is
		// written as name:scene:value. The file is "2_" + SAVE_FILE under persistentDataPath.
		Assert.Equal("CursorEnabled=False|CursorPoint=True|MapAvailable=True|Map=Lab;Port|LVars=DoorOpen:s2_police_entrance:True|Note=2;1|Todo=3|Done=3|Memo=1|",
			File.ReadAllText(Path.Combine(Application.persistentDataPath, "2_" + Constants.SAVE_FILE)));

		Variables.setCursor(true);
		Variables.setCursorPoint(false);
		Variables.setMapHotspots(null);
		Variables.LVarToActivate.Clear();
		Notes.clearNotes();
		Notes.clearTodo();
		Notes.clearMemo();
		// Loading restores the state and also turns on the Map and Notes icons, since places and
		// notes exist.
		VariableManager.loadVariables("2");
		Assert.False(Variables.getCursor());
		Assert.True(Variables.getCursorPoint());
		Assert.Equal(new List<string> { "Lab", "Port" }, Variables.getMapHotspots());
		Assert.Equal("s2_police_entrance", Assert.Single(Variables.LVarToActivate)["scene"]);
		Assert.Equal(new List<int> { 2, 1 }, Variables.Notes);
		Assert.Equal(new List<int> { 3 }, Variables.Todo);
		Assert.Equal(new List<int> { 3 }, Variables.Done);
		Assert.Equal(new List<int> { 1 }, Variables.Memos);
		Assert.True(Menu("Map Icon").IsOn());
		Assert.True(Menu("Notes Icon").IsOn());
	}

	[Fact]
	public void SaveFileDefaultsEmptyTheListsAndAMissingFileKeepsTheState()
	{
		VariableManager.saveVariables("3");
		// Empty lists are left out of the file. Loading such a file empties the map, the local
		// variables and the notes.
		Assert.Equal("CursorEnabled=True|CursorPoint=False|MapAvailable=True|",
			File.ReadAllText(Path.Combine(Application.persistentDataPath, "3_" + Constants.SAVE_FILE)));
		Variables.setMapHotspots(new List<string> { "Lab" });
		Variables.activateLocalVariable("DoorOpen", "s2_police_entrance", "True");
		Notes.addReminder("1", Constants.NoteType.Todo);
		VariableManager.loadVariables("3");
		Assert.True(Variables.isMapHotspotsEmpty());
		Assert.Empty(Variables.LVarToActivate);
		Assert.True(Notes.isEmpty());

		Variables.setCursor(false);
		// Slot 4 has no file yet, so loading leaves the state as it was.
		VariableManager.loadVariables("4");
		Assert.False(Variables.getCursor());

		// "false" reads as false, "yes" does not read as true and the unknown key is ignored. With
		// the map unavailable, the Map icon stays off even though Lab is stored.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "4_" + Constants.SAVE_FILE), "MapAvailable=false|Map=Lab|CursorPoint=yes|Unknown=1");
		VariableManager.loadVariables("4");
		Assert.False(Variables.getMapAvailable());
		Assert.False(Variables.getCursorPoint());
		Assert.False(Variables.getCursor());
		Assert.False(Menu("Map Icon").IsOn());
	}
}
