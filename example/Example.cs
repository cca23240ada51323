/*
 * Drives the game scripts through one scripted session with no editor. SetUp fills in the display
 * modes, the languages, the global variables and the menus, and registers a builder for each of
 * scenes 0 to 3. Main then loads scenes, steps frames, presses keys and prints what it finds.
 * Report prints the active scene, the resolution, the full-screen flag, the objects tagged
 * DontDestroyOnLoad and the locked menus. SetUp must run before any LoadScene, because the loads
 * use the builders and variables it registers.
 */
using System;
using System.Linq;
using AC;
using Ralvanor;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: sets what the engine and the framework's editor would hold, loads the build
/// scenes 0 to 3 as their scene files would build them, sends the scripts their messages and runs frames.
/// </summary>
public static class Example
{
	/// <summary>
	/// SetUp adds one unlocked Menu per title, so each menu the scripts or tests look up by title
	/// has to be listed here with that exact spelling.
	/// </summary>
	public static readonly string[] Menus =
	{
		"Pause", "InventoryBackground", "Inventaire", "First Screen Menu", "InGame", "PlayerMenuBackground",
		"Kuretake Markers", "Notes Icon", "Map Icon", "Intercom Icon", "Conversation"
	};

	public static void Main()
	{
		SetUp();
		// Scene 0 builds GameManager and OnStartGame. The start test expects the active scene to
		// be s0_first_screen after one step, so the two steps give the switch time to finish
		// before Report runs.
		SceneManager.LoadScene(0);
		Host.Step();
		Host.Step();
		Report();
		// The title's new-game button.
		SceneManager.LoadScene(2);
		Host.Step();
		Report();
		// Press, step, release and two more steps is the sequence the intro-skip test uses. That
		// test expects it to end in s1_flat_night with SkipIntro set to 1 and the music stopped,
		// which the next line prints.
		Host.PressKey(KeyCode.Return);
		Host.Step();
		Host.ReleaseKey(KeyCode.Return);
		Host.Step();
		Host.Step();
		Report();
		Console.WriteLine("music playing: " + KickStarter.stateHandler.GetMusicEngine().isPlaying);

		string[] sprites = { "Use", "s1_light_mask", "s1_night_bg_light", "s1_night_fg_light", "s1_night_mask" };
		string shown = "";
		float start = Time.time;
		// Frames are counted as seconds times 60, so 2400 frames cover 40 s and F1 is held from
		// frame 120 to frame 180. The sprites read below are built only by the scene 3 builder; if
		// one is missing, GameObject.Find returns null and the lambda throws.
		for (int frame = 1; frame <= 40 * 60; frame++)
		{
			if (frame == 2 * 60)
			{
				Host.PressKey(KeyCode.F1);
			}
			else if (frame == 3 * 60)
			{
				Host.ReleaseKey(KeyCode.F1);
			}
			Host.Step();
			// Names are joined in the order of the sprites array, so the string changes only when
			// the set of enabled sprites changes, and only those changes are printed.
			string now = string.Join(", ", sprites.Where(s => GameObject.Find(s).GetComponent<SpriteRenderer>().enabled));
			if (now != shown)
			{
				// Elapsed time is right-aligned in six characters with two decimals, for example "
				// 2.00 s shown: Use", and an empty set prints as "none".
				Console.WriteLine(string.Format("{0,6:0.00} s shown: {1}", Time.time - start, now == "" ? "none" : now));
				shown = now;
			}
		}
	}

	/// <summary>
	/// A display at 1280x1024 that also offers 16:9, the languages, the global variables and the menus.
	/// </summary>
	public static void SetUp()
	{
		Host.Reset();
		// The first size is the current mode and the others are the modes offered. 1280x720 and
		// 1920x1080 are the 16:9 choices, and the game-start test expects 1920 x 1080 full screen
		// after scene 0.
		Host.SetDisplay(Size(1280, 1024), Size(1280, 1024), Size(1280, 720), Size(1920, 1080));
		// The index in this list is the language id. Five entries fill ids 0 to 4, which is why a
		// test that adds "Italiano" selects id 5.
		Options.languages.AddRange(new[] { "Original", "English", "Français", "Deutsch", "SP" });
		Options.SetLanguage(Constants.ENGLISH);
		Variable(Constants.CUTSCENE_RUNNING, "CutsceneRunning", 0);
		Variable(Constants.SPACE_INVADER_TOTAL, "SpaceInvaderTotal", 0);
		Variable(Constants.DEBUG_ON, "DebugOn", 0);
		Variable(Constants.AUTOSAVE_ID, "Autosave", 1);
		// "EN" is the suffix TextManager reports for English, so the stored language agrees with
		// the one set just above.
		Variable(Constants.LANGUAGE_ID, "Language", 0).textVal = "EN";
		Variable(Constants.DEMO_MODE, "DemoMode", 0);
		GVar emptyNotes = Variable(Constants.NOTES_EMPTY_TEXT, "NotesEmptyText", 0);
		emptyNotes.textVal = "Mon carnet est vide.";
		// Translations are keyed by language id. The notebook tests expect the English and German
		// texts when the notebook is empty.
		emptyNotes.translations[Constants.ENGLISH] = "My notebook is empty.";
		emptyNotes.translations[Constants.GERMAN] = "Mein Notizbuch ist leer.";
		Variable(Constants.SKIP_INTRO, "SkipIntro", 0);
		Variable(Constants.BUILD_SWITCH, "BuildSwitch", 0);
		foreach (string title in Menus)
		{
			PlayerMenus.menus.Add(new Menu { title = title });
		}
		// The music starts as playing so the intro skip can be seen stopping it, and so that
		// Return outside the intro can be seen leaving it on.
		KickStarter.stateHandler.GetMusicEngine().isPlaying = true;

		Host.RegisterScene(0, "s0_start", () =>
		{
			// The tag is what Report lists as kept objects. The start test expects GameManager to
			// survive the scene switch and OnStartGame to be gone.
			new GameObject("GameManager").tag = "DontDestroyOnLoad";
			new GameObject("OnStartGame").AddComponent<OnStartGame>();
		});
		Host.RegisterScene(1, Constants.SCENE_FIRST_SCREEN_NAME, SceneWithStart);
		Host.RegisterScene(2, Constants.SCENE_INTRO_NAME, SceneWithStart);
		// Builds the flat night scene: the night light sprites, LightFlash, a Help container with
		// five child sprites, a hidden anna whose hotspot is off, and the notes hotspot.
		// OnStartScene is added last, after every object it is expected to change.
		Host.RegisterScene(3, Constants.SCENE_FLAT_NAME, () =>
		{
			foreach (string name in new[] { "s1_night_bg_light", "s1_night_fg_light", "s1_night_mask", "s1_light_mask" })
			{
				new GameObject(name).AddComponent<SpriteRenderer>();
			}
			new GameObject("LightFlash").AddComponent<LightFlash>();
			GameObject help = new GameObject("Help");
			foreach (string name in new[] { "Use", "Look", "Take", "Talk", "Exit" })
			{
				GameObject sprite = new GameObject(name);
				sprite.AddComponent<SpriteRenderer>();
				sprite.transform.SetParent(help.transform);
			}
			GameObject anna = new GameObject("anna");
			anna.AddComponent<SpriteRenderer>().enabled = false;
			anna.AddComponent<Hotspot>().TurnOff();
			new GameObject(Constants.NOTES_BACKGROUND_NAME).AddComponent<Hotspot>();
			SceneWithStart();
		});
	}

	private static void SceneWithStart()
	{
		new GameObject("OnStartScene").AddComponent<OnStartScene>();
	}

	private static Resolution Size(int width, int height)
	{
		return new Resolution { width = width, height = height };
	}

	/// <summary>
	/// Appends a GVar to the global list and returns it, so callers can set its text value and
	/// translations afterwards.
	/// </summary>
	private static GVar Variable(int id, string label, int value)
	{
		GVar gVar = new GVar { id = id, label = label, val = value };
		GlobalVariables.GetAllVars().Add(gVar);
		return gVar;
	}

	private static void Report()
	{
		Console.WriteLine("== scene " + SceneManager.GetActiveScene().name + ", resolution " + Screen.currentResolution
			+ (Screen.fullScreen ? " full screen" : "") + ", objects kept: "
			+ string.Join(", ", GameObject.FindGameObjectsWithTag("DontDestroyOnLoad").Select(go => go.name))
			+ ", locked menus: " + string.Join(", ", PlayerMenus.menus.Where(m => m.isLocked).Select(m => m.title)));
	}
}
