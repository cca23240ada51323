/*
 * Checks the timed effects and the inventory paging triggered by hovering. Each test builds the
 * objects it needs, advances the clock with Until and checks the state at chosen times. The
 * effects covered are background scrolling, the train jolt, a flickering lamp and the night
 * flashes of scene 3. The paging tests drive DragDropInventoryButton through the pointer state
 * held in KickStarter.playerInput and count clicks on the Inventaire shift buttons.
 */
using AC;
using Ralvanor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
	[Fact]
	public void BackgroundScrollsAndWrapsAtTheTileSize()
	{
		GameObject bg = new GameObject("bg");
		bg.transform.position = new Vector3(1f, 2f, 0f);
		BackgroundScrolling scrolling = bg.AddComponent<BackgroundScrolling>();
		scrolling.isEnabled = true;
		scrolling.scrollSpeed = 2f;
		scrolling.tileSize = 320f;
		scrolling.pixelPerUnit = 32f;
		scrolling.direction = BackgroundScrolling.scrollingType.Left;

		// The expected x of -1 fits a move of 2 units per second for 6 s (1 − 12 = −11), wrapped
		// once by the tile width of 320 / 32 = 10 units. y must stay at 2.
		Until(6f, 0.5f);
		Assert.Equal(-1f, bg.transform.position.x, 3);
		Assert.Equal(2f, bg.transform.position.y, 3);
	}

	[Fact]
	public void TrainJoltsUpThenDownWithItsSounds()
	{
		GameObject anna = new GameObject("AnnaSecondPart");
		Sound inside = new GameObject("InsideTrain").AddComponent<Sound>();
		Sound tadam = new GameObject("TrainTadam").AddComponent<Sound>();
		// The AnnaSecondPart object and the two Sound objects are found by their names, and they
		// are expected to move or change along with the main train.
		RepeatedChange train = new GameObject("Train").AddComponent<RepeatedChange>();
		train.isMain = true;
		train.amplitude = 5f;
		train.timeLapse = 2f;
		train.type = RepeatedChange.changeType.TrainMoving;

		// Just after the first 2 s cycle, the train and Anna are up by 0.1, the inside sound is at
		// 0.1 volume, the tadam sound is playing and the player's scale is locked. By 2.375 s
		// everything is back down, the volume is at 0.5 and the scale is unlocked.
		Until(2.125f, 0.125f);
		Assert.Equal(0.1f, train.transform.position.y, 4);
		Assert.Equal(0.1f, anna.transform.position.y, 4);
		Assert.Equal(0.1f, inside.volume);
		Assert.True(tadam.isPlaying);
		Assert.True(KickStarter.player.lockScale);
		Until(2.375f, 0.125f);
		Assert.Equal(0f, train.transform.position.y, 4);
		Assert.Equal(0f, anna.transform.position.y, 4);
		Assert.Equal(0.5f, inside.volume);
		Assert.False(KickStarter.player.lockScale);
	}

	[Fact]
	public void FlickeringLightGoesOffAtTheEndOfEachCycle()
	{
		GameObject lamp = Sprite("Lamp");
		RepeatedChange change = lamp.AddComponent<RepeatedChange>();
		change.timeLapse = 1f;
		change.type = RepeatedChange.changeType.LightProblem;

		Until(1.75f, 0.125f);
		// The renderer is switched on by hand just before the last eighth of the second 1 s cycle
		// (1.75 to 1.875 s), which checks that the effect itself turns the lamp off at the cycle's
		// end.
		lamp.GetComponent<Renderer>().enabled = true;
		Host.Step(0.125f);
		Assert.False(Shown("Lamp"));
	}

	[Fact]
	public void NightFlashesTheLightAt25AndTheDangerAt35Seconds()
	{
		Load(3);
		float start = Time.time;
		// Times are measured from the load. The light mask shows at 25.1 s, is off at 25.3 s and
		// is back on at 25.7 s. At 35.1 s both night lights show and the mask is hidden; by 35.5 s
		// this is reversed.
		Until(start + 25.1f);
		Assert.True(Shown("s1_light_mask"));
		Assert.False(Shown("s1_night_bg_light"));
		Until(start + 25.3f);
		Assert.False(Shown("s1_light_mask"));
		Until(start + 25.7f);
		Assert.True(Shown("s1_light_mask"));
		Until(start + 35.1f);
		Assert.True(Shown("s1_night_bg_light"));
		Assert.True(Shown("s1_night_fg_light"));
		Assert.False(Shown("s1_night_mask"));
		Until(start + 35.5f);
		Assert.False(Shown("s1_night_bg_light"));
		Assert.True(Shown("s1_night_mask"));
	}

	/// <summary>
	/// Adds ShiftRight and ShiftLeft to Inventaire and puts a Button into the private uiButton
	/// field. It then sets an inventory drag with the mouse held, places the pointer at x and
	/// enters the arrow. The value of x chooses the paging side.
	/// </summary>
	private static DragDropInventoryButton Dragging(float x)
	{
		Element<MenuButton>("Inventaire", "ShiftRight");
		Element<MenuButton>("Inventaire", "ShiftLeft");
		DragDropInventoryButton button = new GameObject("Arrow").AddComponent<DragDropInventoryButton>();
		Set(button, "uiButton", button.gameObject.AddComponent<Button>());
		KickStarter.playerInput.dragState = DragState.Inventory;
		KickStarter.playerInput.mouseState = MouseState.HeldDown;
		KickStarter.playerInput.mousePosition = new Vector2(x, 0f);
		button.OnPointerEnter(null);
		return button;
	}

	private static int Clicks(string button) => ((MenuButton)PlayerMenus.GetElementWithName("Inventaire", button)).clicks;

	[Fact]
	public void HoveringWhileDraggingPagesTheInventoryAndRepeats()
	{
		// On the 1280-wide window, x = 1000 is in the right half. There is no click at 0.375 s,
		// one at 0.5 s and a second by 1 s, which fits one click every 0.5 s while hovering.
		Dragging(1000f);
		Until(0.375f, 0.125f);
		Assert.Equal(0, Clicks("ShiftRight"));
		Until(0.5f, 0.125f);
		Assert.Equal(1, Clicks("ShiftRight"));
		Until(1f, 0.125f);
		Assert.Equal(2, Clicks("ShiftRight"));
		Assert.Equal(0, Clicks("ShiftLeft"));
	}

	[Fact]
	public void PagingGoesLeftOnTheLeftHalfAndStopsOnReleaseOrExit()
	{
		// x = 600 is left of 640, the middle of the window, so ShiftLeft pages. Releasing the
		// mouse stops the repeats. After that, an exit, or an enter with no drag under way, must
		// not start them again.
		DragDropInventoryButton button = Dragging(600f);
		Until(0.5f, 0.125f);
		Assert.Equal(1, Clicks("ShiftLeft"));
		KickStarter.playerInput.mouseState = MouseState.Normal;
		Until(2f, 0.125f);
		Assert.Equal(1, Clicks("ShiftLeft"));

		KickStarter.playerInput.mouseState = MouseState.HeldDown;
		button.OnPointerEnter(null);
		button.OnPointerExit(null);
		KickStarter.playerInput.dragState = DragState.None;
		button.OnPointerEnter(null);
		Until(4f, 0.125f);
		Assert.Equal(1, Clicks("ShiftLeft"));
	}

	[Fact]
	public void PagingSidesSplitTheGameWindowNotTheMonitor()
	{
		// In an 800-wide window, x = 500 is right of 400 although it is left of 640, the middle of
		// the 1280 monitor.
		Screen.SetResolution(800, 600, false);
		Dragging(500f);
		Until(0.5f, 0.125f);
		Assert.Equal(1, Clicks("ShiftRight"));
	}
}
