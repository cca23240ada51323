/*
 * Animates one object with one of two repeating effects chosen by type. TrainMoving raises the
 * object by amplitude/50 units every timeLapse seconds and lowers it 0.2 s later. The instance
 * marked isMain also moves the AnnaSecondPart object, lowers and restores the InsideTrain sound,
 * plays TrainTadam and locks the player's scale. LightProblem makes the object's sprite flicker at
 * random near the end of each timeLapse period.
 */
using AC;
using UnityEngine;

public class RepeatedChange : MonoBehaviour
{
	public bool isMain;
	public float amplitude;
	public float timeLapse;
	public changeType type;
	
	/// <summary>
	/// This is the start of the current cycle. Both effects reset it when a cycle ends.
	/// </summary>
	private float oldTime;
	private GameObject anna;
	private GameObject trainSound, trainTadam;
	private Sound trainSoundComponent;
	private Sound trainTadamComponent;
	private SpriteRenderer lightToFlash;
	private int screenFactor;
	private float changeSize;
	private bool upDone;
	public enum changeType
	{
		TrainMoving,
		LightProblem
	}

	public enum moveType
	{
		Up,
		Down
	}

	void Start()
	{
		if (type == changeType.TrainMoving)
		{
			// For example, amplitude 10 gives a jolt of 0.2 world units.
			changeSize = amplitude / 50; // This is to have amplitude in pixel
			
			if(isMain)
			{
				anna = GameObject.Find("AnnaSecondPart");
				trainSound = GameObject.Find("InsideTrain");
				// The main instance needs InsideTrain and TrainTadam to exist with Sound
				// components, or Start throws.
				trainSoundComponent = trainSound.GetComponent<Sound>();
				trainTadam = GameObject.Find("TrainTadam");
				trainTadamComponent = trainTadam.GetComponent<Sound>();

			}
		}
		else if(type == changeType.LightProblem)
		{
			lightToFlash = gameObject.GetComponent<SpriteRenderer>();
		}
		oldTime = Time.time;
	}

	// Update is called once per frame
	void Update()
	{
		if (type == changeType.TrainMoving)
		{
			moveTrain();
		}
		else if(type == changeType.LightProblem)
		{
			lightProblem();
		}
	}

	void lightProblem()
	{
		// From the last reset, the light flickers between timeLapse+0.3 and timeLapse+0.6 s, then
		// keeps its last state. At timeLapse+0.75 the blink result is overwritten, so each cycle
		// ends with the light off, and it stays off until the next flicker window.
		if(Time.time-oldTime >= timeLapse+0.75f)
		{
			lightBlink();
			lightToFlash.enabled = false;
			oldTime = Time.time;
		}
		else if(Time.time-oldTime < timeLapse+0.6f  && Time.time-oldTime >= timeLapse+0.3f)
		{
			lightBlink();
		}
	}

	void lightBlink()
	{
		System.Random rnd = new System.Random();
		// Next(1, 10) returns 1 to 9, so the light goes off in about one frame in nine and on
		// otherwise.
		int rndInt = rnd.Next(1, 10);
		if(rndInt==1)
		{
			lightToFlash.enabled = false;
		}
		else
		{
			lightToFlash.enabled = true;
		}
	} 
	
	void moveTrain()
	{

		// upDone makes the upward move happen once per 0.2 s window, however many frames fall in
		// it; a frame that skips the window still moves up before the next one moves down.
		if(Time.time-oldTime >= timeLapse && (Time.time-oldTime < timeLapse+0.2f || !upDone))
		{
			if(!upDone)
			{
				if(isMain)
				{
					trainSoundComponent.SetVolume(0.1f);
					trainTadamComponent.Play();
					// Every instance clears lockScale when it moves down, not only the main one.
					KickStarter.player.lockScale = true;
					if(anna==null)
					{
						Debug.LogWarning("Anna not found, cannot move her, try again");
						anna = GameObject.Find("AnnaSecondPart");
						if(anna!=null)
						{
							MoveGameObject(anna, moveType.Up);
						}
					}
					else
					{
						MoveGameObject(anna, moveType.Up);
					}
				}
				MoveGameObject(gameObject, moveType.Up);
				upDone=true;
			}
			
		}
		else if(Time.time-oldTime >= timeLapse+0.2f)
		{
			if(isMain)
			{
				if(anna==null)
				{
					Debug.LogWarning("Anna not found, cannot move her, try again");
					anna = GameObject.Find("AnnaSecondPart");
					if(anna!=null)
					{
						MoveGameObject(anna, moveType.Down);
					}
				}
				else
				{
					MoveGameObject(anna, moveType.Down);
				}
				
				trainSoundComponent.SetVolume(0.5f);
			}
			
			MoveGameObject(gameObject, moveType.Down);
			oldTime = Time.time;
			upDone=false;
			KickStarter.player.lockScale=false;
		}
	}

	/// <summary>
	/// Shifts the object by changeSize in world units. Up and Down use the same size, so each pair
	/// returns it to where it was.
	/// </summary>
	private void MoveGameObject(GameObject objectToMove, moveType move)
	{
		if(move==moveType.Up)
		{
			objectToMove.transform.position = objectToMove.transform.position + Vector3.up * changeSize;
		}
		else if(move==moveType.Down)
		{
			objectToMove.transform.position = objectToMove.transform.position + Vector3.down * changeSize;
		}
	}
}
