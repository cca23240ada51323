/*
 * Moves the object away from its start position along one axis at scrollSpeed units per second,
 * and snaps it back each time it has covered one tile length. The result is a looping scroll.
 */
using AC;
using UnityEngine;

public class BackgroundScrolling : MonoBehaviour
{
	public bool isEnabled;
	public float scrollSpeed;
	public float tileSize;
	public float pixelPerUnit;
	public float tileSizeAdjusted;
	public scrollingType direction; 

	private Vector3 startPosition;
	private Vector3 moveVector;
	private float newPosition;

	public enum scrollingType
	{
		Up,
		Down,
		Left,
		Right
	}

	void Start ()
	{
		Debug.Log("Scrolling"+gameObject.name);
		startPosition = gameObject.transform.position;
		// This is the tile length in world units. For example, a 64-pixel tile at 32 pixels per
		// unit wraps every 2 units.
		tileSizeAdjusted =  tileSize / pixelPerUnit; 
		
	}

	// Update is called once per frame
	void Update ()
	{
		// The direction is only read while isEnabled is set. Before the first such frame
		// moveVector is zero, so the object stays at startPosition.
		if(isEnabled)
		{
			if(direction == scrollingType.Right)
			{
				moveVector = Vector3.right;
			}
			else if(direction == scrollingType.Left)
			{
				moveVector = Vector3.left;
			}
			else if(direction == scrollingType.Up)
			{
				moveVector = Vector3.up;
			}
			else if(direction == scrollingType.Down)
			{
				moveVector = Vector3.down;
			}
		}
		
		// The offset wraps into 0 up to the tile length. With speed 1 and a 2-unit tile, at 2.5 s
		// the object sits 0.5 units from its start.
		newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeAdjusted);
		gameObject.transform.position = startPosition + moveVector * newPosition;
	}
}
