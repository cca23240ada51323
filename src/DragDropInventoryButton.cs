/*
 * While an inventory item is being dragged over the UI button, this repeatedly clicks the
 * Inventaire menu's ShiftRight or ShiftLeft element. Entering the button starts a countdown of
 * totalHoldTime seconds. Update runs the countdown only while the mouse stays held, and fires a
 * shift when it reaches zero. Leaving the button stops the repeat.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragDropInventoryButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField] private Button uiButton;
	[SerializeField] private float totalHoldTime = 0.4f;

	private bool isOver;
	private float currentHold;
	private MenuButton button;


	public void OnPointerEnter(PointerEventData eventData)
	{
		// Modify isOver
		if (isOver == false && uiButton != null && KickStarter.playerInput.GetDragState() == DragState.Inventory)
		{
			StartWait();
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		isOver = false;
	}

	void Update()
	{
		if (isOver)
		{
			// Releasing the mouse clears isOver, so later frames stop counting down.
			if (KickStarter.playerInput.GetMouseState() != MouseState.HeldDown)
			{
				isOver = false;
			}

			// decrement time holding
			if (currentHold > 0f)
			{
				currentHold -= Time.deltaTime;
				if (currentHold <= 0f)
				{
					Menu inventoryMenu = PlayerMenus.GetMenuWithName("Inventaire");
					MouseState mouseState = KickStarter.playerInput.GetMouseState();

					// The side is chosen by comparing against half the game window's width, where
					// the mouse position is measured.
					if(KickStarter.playerInput.GetMousePosition().x > Screen.width/2f)
					{
						button = (MenuButton)PlayerMenus.GetElementWithName("Inventaire", "ShiftRight");
					}
					else
					{
						button = (MenuButton)PlayerMenus.GetElementWithName("Inventaire", "ShiftLeft");
					}

					// The click is sent as if on the Inventaire menu, using the current mouse
					// state.
					button.ProcessClick(inventoryMenu, 0, mouseState);

					// reset wait - to keep pointer on spot
					StartWait();
				}
			}
		}
	}

	/// <summary>
	/// Arms the countdown. With the default 0.4 s, holding a dragged item on the right half of the
	/// window shifts the inventory right about every 0.4 s until the pointer leaves or the mouse is
	/// released.
	/// </summary>
	private void StartWait()
	{
		isOver = true;
		currentHold = totalHoldTime;
	}
}
