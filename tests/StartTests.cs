/*
 * Checks what the start scripts do when scenes load: the screen mode, the objects kept across
 * scenes, the resources and textures, the set-up of the flat scene, the menu locks in the opening
 * scenes, the autosave timer and the F1 and Return keys. Each test either loads a build scene
 * registered by the shared set-up or builds a named scene with LoadScene. It then steps frames or
 * advances the clock and asserts the resulting state.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AC;
using Ralvanor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void GameStartSwitchesToWideScreenKeepsTaggedObjectsLoadsResourcesAndTheTitle()
	{
		// BUILD_SWITCH set to 1 is what selects the "_switch" menu textures checked below.
		Global(Constants.BUILD_SWITCH).val = 1;
		Load(0);
		Host.Step();

		Assert.Equal("s0_first_screen", SceneManager.GetActiveScene().name);
		Assert.Equal("1920 x 1080", Screen.currentResolution.ToString());
		Assert.True(Screen.fullScreen);
		Assert.NotNull(GameObject.Find("GameManager"));
		Assert.Null(GameObject.Find("OnStartGame"));
		Assert.Equal("NormalPointer", KickStarter.cursorManager.pointerIcon.texture.name);
		// The private static field holding the textures is read by reflection, only to confirm
		// that the resources were loaded.
		Assert.NotNull(typeof(MenuManager).GetField("textures", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		Assert.Equal("inventory_box_expanded_switch", Menu("Inventaire").backgroundTexture.name);
		Assert.Equal("subtitles-background_switch", Menu("Conversation").backgroundTexture.name);
		Text notes = new GameObject("NotesText").AddComponent<Text>();
		// Note 1 must already have its text, which shows that the start also loaded the notebook
		// resources.
		Notes.addReminder("1", Constants.NoteType.Note);
		Notes.showNotes();
		Assert.StartsWith("The intercom rang", notes.text);
	}

	[Fact]
	public void ScreenStaysOnWideScreenOrWhenNoWideResolutionIsOffered()
	{
		// The current mode is already 1920x1080, so the screen stays windowed. With BUILD_SWITCH
		// at 0, Inventaire gets no switch texture.
		Host.SetDisplay(new Resolution { width = 1920, height = 1080 }, new Resolution { width = 1280, height = 720 });
		Load(0);
		Assert.False(Screen.fullScreen);
		Assert.Null(Menu("Inventaire").backgroundTexture);

		// 1366x768 is not expected to count as a wide mode, so the resolution stays at 1280x1024.
		Host.SetDisplay(new Resolution { width = 1280, height = 1024 }, new Resolution { width = 1366, height = 768 });
		ScreenManager.changeResolution();
		Assert.Equal("1280 x 1024", Screen.currentResolution.ToString());
	}

	[Fact]
	public void SceneStartSetsUpTheFlat()
	{
		// A frame rate of 30 is set beforehand, so the 90 checked below can only come from the
		// scene start.
		Application.targetFrameRate = 30;
		LoadScene("s1_flat_night", () =>
		{
			GameObject map = new GameObject("MapHotspots");
			Spot("Lab", map);
			Sprite("Poster").tag = "SpriteToHide";
			Sprite("Screen").tag = "Intercom";
			GameObject label = new GameObject("Label");
			label.tag = "TextToHide";
			label.AddComponent<Text>();
			Sprite("Use", new GameObject("Help"));
			Sprite("anna").GetComponent<Renderer>().enabled = false;
			GameObject.Find("anna").AddComponent<Hotspot>().TurnOff();
			Spot("notes-bg");
		});

		Assert.False(GameObject.Find("Lab").GetComponent<Hotspot>().IsOn());
		Assert.False(GameObject.Find("notes-bg").GetComponent<Hotspot>().IsOn());
		Assert.False(Shown("Poster"));
		Assert.False(Shown("Screen"));
		Assert.False(GameObject.Find("Label").GetComponent<Text>().enabled);
		Assert.False(Shown("Use"));
		Assert.True(Shown("anna"));
		Assert.True(GameObject.Find("anna").GetComponent<Hotspot>().IsOn());
		Assert.True(Menu("InGame").IsOn());
		Assert.True(Menu("Intercom Icon").IsOn());
		Assert.False(Menu("Notes Icon").IsOn());
		Assert.True(KickStarter.speechManager.allowSpeechSkipping);
		Assert.False(Menu("Kuretake Markers").IsOn());
		Assert.Equal("PlayerMenusBgFlat", Menu("PlayerMenuBackground").backgroundTexture.name);
		// In the flat scene, Pause is unlocked and First Screen Menu is locked, which is the
		// reverse of the opening scenes.
		Assert.False(Menu("Pause").isLocked);
		Assert.True(Menu("First Screen Menu").isLocked);
		Assert.Equal(90, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
	}

	[Fact]
	public void OpeningScenesLockTheMenusAndDemoModeHidesKuretake()
	{
		// Scene 2 is an opening scene: Pause is locked, First Screen Menu is unlocked and the
		// Kuretake menu is shown.
		Load(2);
		Assert.True(Menu("Pause").isLocked);
		Assert.False(Menu("First Screen Menu").isLocked);
		Assert.True(Menu("Kuretake Markers").IsOn());
		Assert.Equal("PlayerMenusBg", Menu("PlayerMenuBackground").backgroundTexture.name);

		// In demo mode, loading a later scene hides the Kuretake menu and sets SPACE_INVADER_TOTAL
		// to 1.
		Global(Constants.DEMO_MODE).val = 1;
		LoadScene("s2_police_entrance", () => { });
		Assert.False(Menu("Kuretake Markers").IsOn());
		Assert.Equal(1, Global(Constants.SPACE_INVADER_TOTAL).val);
	}

	[Fact]
	public void AutosaveWritesTheFileAndSlotZeroAfterFiveMinutes()
	{
		OnStartScene start = LoadScene("s1_flat_night", () => { });
		ActionListAsset running = ScriptableObject.CreateInstance<ActionListAsset>();
		ActionListAsset finished = ScriptableObject.CreateInstance<ActionListAsset>();
		// The two action lists go into private fields. The running list must start when the save
		// is made, and the finished list must start later, by 308 s.
		Set(start, "actionListRunning", running);
		Set(start, "actionListFinished", finished);
		string file = Path.Combine(Application.persistentDataPath, "0_" + Constants.SAVE_FILE);

		// No save at 299 s and one at 301 s fits a 300 s threshold. The save goes to slot 0 as
		// "AutoSave" and writes "0_" + SAVE_FILE.
		Until(299f, 0.5f);
		Assert.Empty(SaveSystem.saves);
		Until(301f, 0.5f);
		Assert.Equal(new KeyValuePair<int, string>(0, "AutoSave"), Assert.Single(SaveSystem.saves));
		Assert.True(File.Exists(file));
		Assert.Equal(new[] { running }, AdvGame.runs);
		Until(308f, 0.5f);
		Assert.Equal(new[] { running, finished }, AdvGame.runs);
	}

	[Fact]
	public void AutosaveCountsNoTimeInOpeningScenesOrCutscenes()
	{
		LoadScene("s0_first_screen", () => { });
		// 400 s in the opening scene, then 400 s more with the cutscene flag set, each exceed 300
		// s. No save is made, so neither period is counted.
		Until(400f, 1f);
		LoadScene("s1_flat_night", () => { });
		Global(Constants.CUTSCENE_RUNNING).val = 1;
		Until(800f, 1f);
		Assert.Empty(SaveSystem.saves);
	}

	[Fact]
	public void FunctionKeysShowHelpAndReturnSkipsTheIntro()
	{
		Load(3);
		// While F1 is held, only the Use help sprite shows. Releasing F1 hides it again.
		Host.PressKey(KeyCode.F1);
		Host.Step();
		Assert.True(Shown("Use"));
		Assert.False(Shown("Look"));
		Host.ReleaseKey(KeyCode.F1);
		Host.Step();
		Assert.False(Shown("Use"));

		Load(2);
		// Return is handled only when it is released during the intro. That leads to
		// s1_flat_night, sets SkipIntro to 1 and stops the music.
		Host.PressKey(KeyCode.Return);
		Host.Step();
		Host.ReleaseKey(KeyCode.Return);
		Host.Step();
		Host.Step();
		Assert.Equal("s1_flat_night", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Global(Constants.SKIP_INTRO).val);
		Assert.False(KickStarter.stateHandler.GetMusicEngine().isPlaying);
	}

	[Fact]
	public void ReturnOutsideTheIntroDoesNothing()
	{
		Load(3);
		// A release in the flat scene must change neither SkipIntro nor the music.
		Host.ReleaseKey(KeyCode.Return);
		Host.Step();
		Host.Step();
		Assert.Equal(0, Global(Constants.SKIP_INTRO).val);
		Assert.True(KickStarter.stateHandler.GetMusicEngine().isPlaying);
	}
}
