/*
 * Checks the static helpers that switch hotspots, menus, cursors and scene objects. Each test
 * builds a few named objects or menus, calls HotspotManager, MenuManager, CursorManager or
 * GameObjectManager, and asserts the state those calls leave. Most of these helpers find their
 * targets by name, title or tag, so the tests also check that a missing name is passed over
 * without an error. The icon animation runs on the thread pool, so its test waits with SpinWait
 * instead of stepping frames.
 */
using System.Threading;
using AC;
using Ralvanor;
using UnityEngine;
using UnityEngine.U2D;
using Xunit;
using CursorManager = Ralvanor.CursorManager;

public class HotspotMenuTests : GameTest
{
	[Fact]
	public void HotspotsOffBeforeABulkDisableStayOffUntilTheListIsCleared()
	{
		Hotspot door = Spot("Door");
		Hotspot safe = Spot("Safe");
		safe.TurnOff();

		// Safe was already off before the bulk disable, so enabling brings back only Door. Safe
		// comes back only after clearDisableHotspotList empties the record of hotspots that were
		// off.
		HotspotManager.disableHotspots();
		Assert.False(door.IsOn());
		HotspotManager.enableHotspots();
		Assert.True(door.IsOn());
		Assert.False(safe.IsOn());
		HotspotManager.clearDisableHotspotList();
		HotspotManager.enableHotspots();
		Assert.True(safe.IsOn());
	}

	[Fact]
	public void NamedHotspotsSwitchAndMissingNamesAreSkipped()
	{
		Hotspot anna = Sprite("anna").AddComponent<Hotspot>();
		Hotspot virtualAnna = Spot("annaVirtualSprite");
		Hotspot help = Sprite("Help").AddComponent<Hotspot>();
		Hotspot notes = Spot("notes-bg");
		Spot("Tower", new GameObject("MapHotspots"));

		// One call turns off both the anna hotspot and the annaVirtualSprite hotspot.
		HotspotManager.enableAnna(false);
		Assert.False(anna.IsOn());
		Assert.False(virtualAnna.IsOn());
		GameObject.Find("anna").GetComponent<Renderer>().enabled = false;
		// showAnna is expected both to turn the hotspot on and to enable the sprite's renderer.
		HotspotManager.showAnna();
		Assert.True(anna.IsOn());
		Assert.True(Shown("anna"));
		help.TurnOff();
		GameObject.Find("Help").GetComponent<Renderer>().enabled = false;
		// hideHelp is expected to leave the Help hotspot on and its sprite shown.
		HotspotManager.hideHelp();
		Assert.True(help.IsOn());
		Assert.True(Shown("Help"));
		HotspotManager.disableGUIHotspots();
		Assert.False(notes.IsOn());
		// An unknown name must be passed over without throwing.
		HotspotManager.enableHotspot("Nowhere", true);
		// The list holds three fixed names followed by the children of MapHotspots, here only
		// Tower.
		Assert.Equal(new[] { "notes-bg", "intercom-bg", "map-bg", "Tower" }, HotspotManager.getGUIHotspots());
	}

	[Fact]
	public void MenusShowLockColourFontAndSwitchBackgrounds()
	{
		Menu("Inventaire").TurnOn();
		PlayerMenus.menus.Add(new Menu { title = "InventoryOff" });
		PlayerMenus.menus.Add(new Menu { title = "InventoryOn", isLocked = true });
		// Inventaire is on beforehand and is expected to be off afterwards. The InventoryOff and
		// InventoryOn menus get the opposite lock states.
		MenuManager.showPlayingMenus();
		Assert.True(Menu("InGame").IsOn());
		Assert.True(Menu("InventoryBackground").IsOn());
		Assert.False(Menu("Inventaire").IsOn());
		Assert.True(Menu("InventoryOff").isLocked);
		Assert.False(Menu("InventoryOn").isLocked);

		MenuManager.lockMenu("Pause");
		Assert.True(Menu("Pause").isLocked);
		MenuManager.unlockMenu("Pause");
		Assert.False(Menu("Pause").isLocked);

		MenuElement label = Element<MenuElement>("Pause", "Label");
		// DarkRed is expected as RGB (0.6, 0, 0) on both the font colour and the highlight colour.
		MenuManager.switchColor("Pause", "Label", Constants.MenuColor.DarkRed);
		Assert.Equal(new Color(0.6f, 0f, 0f), label.fontColor);
		Assert.Equal(new Color(0.6f, 0f, 0f), label.fontHighlightColor);
		MenuManager.switchColor("Pause", "Label", Constants.MenuColor.White);
		Assert.Equal(Color.white, label.fontColor);
		// jackeyfont loads a font with scale 2.4. pixelfont leaves the font null and sets the
		// scale to 1.8.
		MenuManager.switchFont("Pause", "Label", "jackeyfont");
		Assert.Equal("jackeyfont", label.font.name);
		Assert.Equal(2.4f, label.fontScaleFactor);
		MenuManager.switchFont("Pause", "Label", "pixelfont");
		Assert.Null(label.font);
		Assert.Equal(1.8f, label.fontScaleFactor);

		Menu("Kuretake Markers").TurnOn();
		// Demo mode hides the Kuretake menu and sets SPACE_INVADER_TOTAL to 1.
		// displayKuretakeMenu(true) brings the menu back.
		MenuManager.switchMenuForDemo();
		Assert.False(Menu("Kuretake Markers").IsOn());
		Assert.Equal(1, Global(Constants.SPACE_INVADER_TOTAL).val);
		MenuManager.displayKuretakeMenu(true);
		Assert.True(Menu("Kuretake Markers").IsOn());
		Assert.Equal("PlayerMenusBg", Menu("PlayerMenuBackground").backgroundTexture.name);

		// The two calls lock and unlock Inventaire and First Screen Menu in opposite ways: the
		// start lock frees First Screen Menu, and the unlock locks it.
		MenuManager.lockMenusAtStart();
		Assert.True(Menu("Inventaire").isLocked);
		Assert.False(Menu("First Screen Menu").isLocked);
		MenuManager.unlockMenusAtStart();
		Assert.False(Menu("Inventaire").isLocked);
		Assert.True(Menu("First Screen Menu").isLocked);

		MenuManager.setSwitchTextures();
		Assert.Equal("subtitles-background_switch", Menu("Conversation").backgroundTexture.name);
	}

	[Fact]
	public void MenuIconAlternatesItsFramesThenRests()
	{
		MenuManager.LoadTextures();
		MenuElement notes = Element<MenuElement>("Notes Icon", "Notes");
		MenuElement off = Element<MenuElement>("Notes Icon", "Notes Off");

		// No engine loop here: the frames go on in the thread pool.
		SynchronizationContext.SetSynchronizationContext(null);
		// The first frame is applied before the call returns. NotesMove2 must appear within 1 s,
		// and the resting textures within 5 s.
		MenuManager.animateMenuIcon("Notes Icon");
		Assert.Equal("NotesMove1", notes.backgroundTexture.name);
		Assert.Equal("NotesMove1", off.highlightTexture.name);
		Assert.True(SpinWait.SpinUntil(() => notes.backgroundTexture.name == "NotesMove2", 1000));
		Assert.True(SpinWait.SpinUntil(() => off.backgroundTexture.name == "NotesDisconnected", 5000));
		Assert.Equal("NotesOn", notes.highlightTexture.name);
		Assert.Equal("NotesOff", notes.backgroundTexture.name);
	}

	[Fact]
	public void CursorLocksAndSwapsThePointerTextures()
	{
		// Hiding locks the cursor and makes it invisible. Showing confines it to the window and
		// makes it visible again.
		CursorManager.hideCursor();
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
		CursorManager.showCursor();
		Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
		Assert.True(Cursor.visible);

		// The textures must be loaded before switching. Only the pointer icon and the icon with id
		// 0 get textures, and the icon with id 1 is left without one.
		CursorManager.LoadCursors();
		CursorIcon use = new CursorIcon { id = 0 };
		CursorIcon look = new CursorIcon { id = 1 };
		KickStarter.cursorManager.cursorIcons.AddRange(new[] { use, look });
		CursorManager.switchCursorToPoint();
		Assert.Equal("RedPointer", KickStarter.cursorManager.pointerIcon.texture.name);
		Assert.Equal("PinkPointer", use.texture.name);
		Assert.Null(look.texture);
		CursorManager.switchCursorBackToNormal();
		Assert.Equal("NormalPointer", KickStarter.cursorManager.pointerIcon.texture.name);
		Assert.Equal("NormalUsePointer", use.texture.name);
	}

	[Fact]
	public void SceneObjectsByTagContainerMarkerAndCamera()
	{
		Assert.True(GameObjectManager.DoesTagExist("TextToHide"));
		Assert.False(GameObjectManager.DoesTagExist("Nope"));

		GameObject help = Sprite("Help");
		Sprite("UseArrow", help).GetComponent<Renderer>().enabled = false;
		Sprite("LookArrow", help).GetComponent<Renderer>().enabled = false;
		// The lower-case "use" still picks the child UseArrow and leaves LookArrow hidden.
		GameObjectManager.displaySpritesByContainer("Help", "use");
		Assert.True(Shown("UseArrow"));
		Assert.False(Shown("LookArrow"));
		// Hides the children and the container itself. A missing container must not throw.
		GameObjectManager.hideSpritesByContainer("Help");
		Assert.False(Shown("UseArrow"));
		Assert.False(Shown("Help"));
		GameObjectManager.hideSpritesByContainer("Nowhere");

		help.transform.position = new Vector3(3f, 4f, 5f);
		GameObject marker = new GameObject("Marker");
		// The marker takes x and y from the source and z is set to 0.
		GameObjectManager.turnPositionIntoMarkerPosition(help, marker);
		Assert.Equal(new Vector3(3f, 4f, 0f), marker.transform.position);

		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		PixelPerfectCamera pixelPerfect = camera.AddComponent<PixelPerfectCamera>();
		// The camera is found by the MainCamera tag, and its PixelPerfectCamera is switched off.
		GameObjectManager.switchPixelPerfectCamera(false);
		Assert.False(pixelPerfect.enabled);
	}
}
