using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AC;
using Ralvanor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NotesMapTests : GameTest
{
	private static Text Box(string name) => new GameObject(name).AddComponent<Text>();

	[Fact]
	public void NotebookShowsTheSavedEntriesOfTheLanguageAndHides()
	{
		Notes.LoadResources();
		Text notes = Box("NotesText");
		Text todo = Box("TodoText");
		Text memo = Box("MemoText");
		Text todoTitle = Box("TodoTitle");
		Spot("notes-bg").TurnOff();
		// Returns true when at least one new id is added. "1" is already among the notes, so the
		// second call returns false.
		Assert.True(Notes.addReminder("2;1", Constants.NoteType.Note));
		Assert.False(Notes.addReminder("1", Constants.NoteType.Note));
		Notes.addReminder("1;2", Constants.NoteType.Todo);
		Notes.addReminder("2", Constants.NoteType.Done);
		Notes.addReminder("2", Constants.NoteType.Memo);

		// Notes are printed in the saved order 2 then 1, with CRLF line ends and a blank line
		// after each entry. Showing the notebook also turns the notes-bg hotspot on.
		Notes.showNotes();
		Assert.Equal("Someone was on the roof.\r\nThe light kept flashing.\r\n\r\nThe intercom rang in the middle of the night.\r\n\r\n", notes.text);
		Assert.Equal("☐  Answer the intercom.\r\n☑  Find my keys.\r\n     They must be in the flat.\r\n", todo.text);
		Assert.Equal("•  The last train leaves at night.\r\n    Platform two.\r\n", memo.text);
		Assert.Equal("TODO", todoTitle.text);
		Assert.True(GameObject.Find("notes-bg").GetComponent<Hotspot>().IsOn());

		Notes.hideNotes();
		Assert.False(notes.enabled);
		Assert.False(memo.enabled);
		Assert.False(GameObject.Find("notes-bg").GetComponent<Hotspot>().IsOn());
	}

	[Fact]
	public void NotebookKeepsTheSavedOrderPastAHundredEntries()
	{
		Notes.LoadResources();
		Text notes = Box("NotesText");
		// The 101 ids from 1000 to 1100 have no text and are expected to be skipped, and 2;1 must
		// still come out in that order. The task with a 5 s limit makes a hang fail the test
		// instead of blocking it.
		Notes.addReminder(string.Join(";", Enumerable.Range(1000, 101)) + ";2;1", Constants.NoteType.Note);
		Assert.True(Task.Run(Notes.showNotes).Wait(5000));
		Assert.Equal("Someone was on the roof.\r\nThe light kept flashing.\r\n\r\nThe intercom rang in the middle of the night.\r\n\r\n", notes.text);
	}

	[Fact]
	public void NotebookReadsTheFrenchAndGermanFiles()
	{
		Notes.LoadResources();
		Text todo = Box("TodoText");
		Notes.addReminder("3", Constants.NoteType.Todo);
		// Changing the language and showing again rereads the texts of the new language.
		Options.SetLanguage(Constants.FRENCH);
		Notes.showNotes();
		Assert.Equal("☐  Appeler un taxi.\r\n", todo.text);
		Options.SetLanguage(Constants.GERMAN);
		Notes.showNotes();
		Assert.Equal("☐  Ein Taxi rufen.\r\n", todo.text);
	}

	[Fact]
	public void EmptyNotebookShowsTheTextOfTheLanguageAndTheIconFollows()
	{
		Notes.LoadResources();
		Text notes = Box("NotesText");
		Notes.addReminder("3", Constants.NoteType.Note);
		Notes.addReminder("1", Constants.NoteType.Done);
		MenuManager.turnMenuOnIfNotEmpty("Notes Icon");
		Assert.True(Menu("Notes Icon").IsOn());

		// Done 1 is still stored, yet the notebook counts as empty once the only note is gone. A
		// done entry alone does not keep the icon on.
		Notes.removeReminder("3", Constants.NoteType.Note);
		Assert.True(Notes.isEmpty());
		MenuManager.turnMenuOnIfNotEmpty("Notes Icon");
		Assert.False(Menu("Notes Icon").IsOn());
		Notes.showNotes();
		Assert.Equal("My notebook is empty.", notes.text);
		Options.SetLanguage(Constants.GERMAN);
		Notes.showNotes();
		Assert.Equal("Mein Notizbuch ist leer.", notes.text);

		Notes.addReminder("1;2", Constants.NoteType.Memo);
		Notes.addReminder("1", Constants.NoteType.Todo);
		Notes.clearMemo();
		Notes.clearTodo();
		Assert.True(Notes.isEmpty());
	}

	private static void BuildMap()
	{
		GameObject hotspots = new GameObject("MapHotspots");
		GameObject sprites = new GameObject("MapHotspotSprites");
		foreach (string place in new[] { "Lab", "Port" })
		{
			Spot(place, hotspots);
			Sprite(place + "Sprite", sprites);
		}
		Spot("map-bg").TurnOff();
	}

	[Fact]
	public void MapShowsTheStoredPlacesAndDisablesThemAll()
	{
		BuildMap();
		Variables.setMapHotspots(new List<string> { "Lab" });
		// Disabling turns off every place hotspot and sprite, including places that are stored.
		Map.disableMapHotspots();
		Assert.False(GameObject.Find("Lab").GetComponent<Hotspot>().IsOn());
		Assert.False(Shown("PortSprite"));

		// Only stored places come back on, together with the map-bg hotspot.
		Map.showActivatedMapHotspots();
		Assert.True(GameObject.Find("Lab").GetComponent<Hotspot>().IsOn());
		Assert.True(Shown("LabSprite"));
		Assert.False(GameObject.Find("Port").GetComponent<Hotspot>().IsOn());
		Assert.False(Shown("PortSprite"));
		Assert.True(GameObject.Find("map-bg").GetComponent<Hotspot>().IsOn());
	}

	[Fact]
	public void MapIconShowsOnlyWithPlacesAndTheMapAvailable()
	{
		MenuManager.turnMenuOnIfNotEmpty("Map Icon");
		Assert.False(Menu("Map Icon").IsOn());
		Variables.setMapHotspots(new List<string> { "Lab" });
		MenuManager.turnMenuOnIfNotEmpty("Map Icon");
		Assert.True(Menu("Map Icon").IsOn());
		// The icon needs both a stored place and the map marked available.
		Variables.setMapAvailable(false);
		MenuManager.turnMenuOnIfNotEmpty("Map Icon");
		Assert.False(Menu("Map Icon").IsOn());
	}
}
