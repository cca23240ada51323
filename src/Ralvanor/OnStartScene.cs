/*
 * Per-scene start-up component. On Awake it caps the frame rate, caches the active scene's name,
 * and prepares menus, hotspots, help sprites and speech settings; it also loads the autosave
 * action lists when autosave is on. Each Update reasserts the frame rate and advances an autosave
 * timer. When the timer fires, Update runs a "running" action list and saves both the custom
 * variables file and the engine save, and after a display delay it runs a "finished" action list.
 * Update also polls F1–F5 to show help sprites while a key is held, and Return to skip the intro
 * scenes.
 */
using AC;
using Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Ralvanor{
	public class OnStartScene : MonoBehaviour
	{
		/// <summary>
		/// Set once in Awake. InitScene, Update and keys all branch on it, so Awake assigns it
		/// before calling InitScene.
		/// </summary>
		private string sceneName = "";
		private ActionListAsset actionListRunning;
		private ActionListAsset actionListFinished;
		/// <summary>
		/// Seconds counted toward the next autosave; reset to 0 each time a save runs.
		/// </summary>
		private float timeAutosave;
		/// <summary>
		/// Seconds counted while display is true; reaching discardDelay runs the finished action
		/// list and resets it.
		/// </summary>
		private float timeDisplay;
		private float delayBetweenAutosaves;
		private float discardDelay;
		/// <summary>
		/// Time.time of the previous Update, so each frame adds only its own elapsed time.
		/// </summary>
		private float oldTime;
		private bool display;
		

		void Awake()
		{
            // vSync is turned off because Unity ignores targetFrameRate while vSync is on.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = Constants.FPS_TARGET;
			
			sceneName = SceneManager.GetActiveScene().name;
			Debug.Log("OnStartScene:: scene="+sceneName);
			
            InitScene();
            InitAutosave();
			// Menus stay locked in the two intro scenes and are unlocked in every other scene.
			if(sceneName == "s0_intro" ||  sceneName == "s0_first_screen")
			{
				MenuManager.lockMenusAtStart();
			}
			else
			{
				MenuManager.unlockMenusAtStart();
			}
		}
	

		void Start ()
		{
			// Seeds the previous-frame time so the first Update adds only the time since Start.
			oldTime = Time.time;
			bool demoMode = GlobalVariables.GetBooleanValue(Constants.DEMO_MODE);
			if(demoMode == true)
			{
				MenuManager.switchMenuForDemo();
			}
			CursorManager.switchCursorBackToNormal();
		}


		void Update()
		{
            // Reasserted every frame so a frame-rate change made elsewhere does not last.
            if (Application.targetFrameRate != Constants.FPS_TARGET)
            {
                Application.targetFrameRate = Constants.FPS_TARGET;
            }

            bool isAutosaveMode = GlobalVariables.GetBooleanValue(Constants.AUTOSAVE_ID);
            bool isCutsceneRunning = GlobalVariables.GetBooleanValue(Constants.CUTSCENE_RUNNING);
            float newTime = Time.time;
            // Time only accumulates for scene names starting with "s" but not "s0_", and only
            // while no cutscene runs: "s2_park" counts, while "s0_intro" and "demo_intro" do not.
            // oldTime still advances below on other frames, so excluded stretches are never added
            // later.
            if(isAutosaveMode && (sceneName.Substring(0,3) != "s0_") && (sceneName.Substring(0,1) == "s") &&(isCutsceneRunning == false))
            {
	            timeAutosave += newTime-oldTime;
	            if(timeAutosave >= delayBetweenAutosaves)
	            {
		            // Runs the running action list, restarts the countdown and saves. display then
		            // lets timeDisplay grow until it reaches discardDelay, when the finished list
		            // runs and both reset.
		            AdvGame.RunActionListAsset(actionListRunning, -1);
		            timeAutosave = 0f;
		            display = true;
		            Save();
	            }
	            if(display == true) timeDisplay += newTime-oldTime;
	            if(timeDisplay >= discardDelay)
	            {
		            AdvGame.RunActionListAsset(actionListFinished, -1);
		            timeDisplay = 0f;
		            display = false;
	            }
            }
            // keys runs every frame, whatever the autosave state.
            keys();

            oldTime = newTime;
		}
		
		
		private void Save()
		{
			// The custom variables file for slot "0" is written before the engine save for slot 0.
			VariableManager.saveVariables("0");
			SaveSystem.SaveGame(0, true, "AutoSave");
		}
		
		
		
		
		
		
		
		private void skipIntro()
		{
			GlobalVariables.SetBooleanValue(Constants.SKIP_INTRO, true);
			// After setting the skip flag and starting the closing action list, it loads build
			// index 3 directly; the music is stopped afterwards.
			AdvGame.RunActionListAsset((ActionListAsset)Resources.Load("Magnify_Closing_Button_OnClick"));
			SceneManager.LoadScene(3);
			KickStarter.stateHandler.GetMusicEngine().StopAll(0, false);
		}




		/// <summary>
		/// Runs from Awake once sceneName is set: it disables map and GUI hotspots, hides
		/// persisting objects, shows the playing menus and hides help sprites. Then it runs the
		/// OnStartActionList asset and applies speech and menu settings.
		/// </summary>
		private void InitScene()
		{
			GlobalVariables.GetBooleanValue(Constants.DEBUG_ON, true);
			Map.disableMapHotspots();
            HotspotManager.disableGUIHotspots();
            GameObjectManager.hidePersistingObjects();
			MenuManager.showPlayingMenus();
            HotspotManager.showAnna();
            // These five help groups are the ones keys shows while F1–F5 are held, so they start
            // hidden.
            GameObjectManager.hideSpritesByContainer("Help","Use");
            GameObjectManager.hideSpritesByContainer("Help","Look");
            GameObjectManager.hideSpritesByContainer("Help","Take");
            GameObjectManager.hideSpritesByContainer("Help","Talk");
            GameObjectManager.hideSpritesByContainer("Help","Exit");
			ActionListAsset onStartAction = (ActionListAsset)Resources.Load("OnStartActionList");
			AdvGame.RunActionListAsset(onStartAction);

			// The skippable speech preset is applied in every scene.
			TextManager.switchSkipOn();
			// This menu is hidden only in s1_flat_night and shown in every other scene.
			if(sceneName == "s1_flat_night")
			{
				MenuManager.displayKuretakeMenu(false);
			}
			else
			{
				MenuManager.displayKuretakeMenu(true);
			}
		}
		
		
		
		
		
		private void InitAutosave()
		{
			// The flag is read once here, so the action lists and delays stay unset when autosave
			// is off at scene start.
			bool isAutosaveMode = GlobalVariables.GetBooleanValue(Constants.AUTOSAVE_ID);
			if(isAutosaveMode)
			{
				actionListRunning = (ActionListAsset)Resources.Load("Autosave_Running");
				actionListFinished = (ActionListAsset)Resources.Load("Autosave_Finished");
				// The interval is the product of the two constants, compared in Update against
				// seconds from Time.time.
				delayBetweenAutosaves = Constants.AUTOSAVE_DELAY * Constants.SEC_TO_MIN;
				discardDelay = Constants.DISCARD_AUTOSAVE;
			}
		}
		private void keys()
		 {
			// The else-if chain handles at most one key event per frame: if F1 and F2 go down in
			// the same frame, only the Use group is shown.
			if (Input.GetKeyDown(KeyCode.F1)) 
			{
				GameObjectManager.displaySpritesByContainer("Help","Use");
			}
			 else if (Input.GetKeyUp(KeyCode.F1))
			 {
				 GameObjectManager.hideSpritesByContainer("Help","Use");
			 }
			else if (Input.GetKeyDown(KeyCode.F2)) 
			{
				GameObjectManager.displaySpritesByContainer("Help","Look");
			}
			else if (Input.GetKeyUp(KeyCode.F2))
			{
				GameObjectManager.hideSpritesByContainer("Help","Look");
			}
			else if (Input.GetKeyDown(KeyCode.F3)) 
			{
				GameObjectManager.displaySpritesByContainer("Help","Take");
			}
			else if (Input.GetKeyUp(KeyCode.F3))
			{
				GameObjectManager.hideSpritesByContainer("Help","Take");
			}
			else if (Input.GetKeyDown(KeyCode.F4)) 
			{
				GameObjectManager.displaySpritesByContainer("Help","Talk");
			}
			else if (Input.GetKeyUp(KeyCode.F4))
			{
				GameObjectManager.hideSpritesByContainer("Help","Talk");
			}
			else if (Input.GetKeyDown(KeyCode.F5)) 
			{
				GameObjectManager.displaySpritesByContainer("Help","Exit");
			}
			else if (Input.GetKeyUp(KeyCode.F5))
			{
				GameObjectManager.hideSpritesByContainer("Help","Exit");
			}
			else if(sceneName == "s0_intro" || sceneName == "demo_intro")
			{
				 if (Input.GetKeyUp(KeyCode.Return))
				 {
					
					skipIntro();
				 }
			}
		}
	}
}
