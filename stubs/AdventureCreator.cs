// Stand-in for the Adventure Creator framework (namespace AC): the plain types and members the game's
// scripts use, with plain static state. It is not the framework: its menus, variables, languages and
// conversation options are what a host (the example, a test) defines, as the framework's editor would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AC
{
	public enum DragState
	{
		None,
		Inventory
	}

	public enum MouseState
	{
		Normal,
		HeldDown
	}

	public static class KickStarter
	{
		public static PlayerInput playerInput;
		public static CursorManager cursorManager;
		public static SpeechManager speechManager;
		public static Player player;
		public static StateHandler stateHandler;

		/// <summary>
		/// HOST: the framework's state as at start.
		/// </summary>
		public static void Reset()
		{
			playerInput = new PlayerInput();
			cursorManager = new CursorManager();
			speechManager = new SpeechManager();
			player = new Player();
			stateHandler = new StateHandler();
			PlayerMenus.menus.Clear();
			GlobalVariables.GetAllVars().Clear();
			LocalVariables.GetAllVars().Clear();
			Options.languages.Clear();
			Options.language = 0;
			SaveSystem.saves.Clear();
			AdvGame.runs.Clear();
		}
	}

	public class PlayerInput
	{
		// HOST: what the player does with the mouse.
		public DragState dragState;
		public MouseState mouseState;
		public Vector2 mousePosition;

		public DragState GetDragState()
		{
			return dragState;
		}

		public MouseState GetMouseState()
		{
			return mouseState;
		}

		public Vector2 GetMousePosition()
		{
			return mousePosition;
		}
	}

	public class CursorIcon
	{
		public int id;
		public Texture texture;

		/// <summary>
		/// The stand-in draws nothing, so it caches nothing.
		/// </summary>
		public void ClearCache()
		{
		}
	}

	public class CursorManager
	{
		public CursorIcon pointerIcon = new CursorIcon();
		public List<CursorIcon> cursorIcons = new List<CursorIcon>();
	}

	public class SpeechManager
	{
		public bool endScrollBeforeSkip;
		public bool allowSpeechSkipping;
		public bool scrollingTextFactorsLength;
		public float textScrollSpeed;
		public bool keepTextInBuffer;
		public float minimumDisplayTime;
		public float screenTimeFactor;
	}

	public class Player
	{
		public bool lockScale;
	}

	public class Music
	{
		// HOST: whether music plays.
		public bool isPlaying;

		public void StopAll(float fadeTime, bool storeCurrentIndex)
		{
			isPlaying = false;
		}
	}

	public class StateHandler
	{
		private Music music = new Music();

		public Music GetMusicEngine()
		{
			return music;
		}
	}

	public class MenuElement : ScriptableObject
	{
		public string title;
		public Color fontColor;
		public Color fontHighlightColor;
		public Font font;
		public float fontScaleFactor;
		public Texture2D backgroundTexture;
		public Texture2D highlightTexture;
	}

	public class MenuButton : MenuElement
	{
		// HOST: how often the button was clicked.
		public int clicks;

		public void ProcessClick(Menu menu, int slot, MouseState mouseState)
		{
			clicks++;
		}
	}

	public class Menu
	{
		public string title;
		public List<MenuElement> elements = new List<MenuElement>();
		public bool isLocked;
		public Texture2D backgroundTexture;
		private bool isOn;

		public bool TurnOn(bool doFade = true)
		{
			isOn = true;
			return true;
		}

		public bool TurnOff(bool doFade = true)
		{
			isOn = false;
			return true;
		}

		public bool IsOn()
		{
			return isOn;
		}
	}

	public static class PlayerMenus
	{
		// HOST: the menus of the framework's menu editor.
		public static List<Menu> menus = new List<Menu>();

		public static Menu GetMenuWithName(string menuName)
		{
			return menus.FirstOrDefault(m => m.title == menuName);
		}

		public static MenuElement GetElementWithName(string menuName, string menuElementName)
		{
			return GetMenuWithName(menuName)?.elements.FirstOrDefault(e => e.title == menuElementName);
		}
	}

	public class Hotspot : MonoBehaviour
	{
		private bool isOn = true;

		public bool IsOn()
		{
			return isOn;
		}

		public void TurnOn()
		{
			isOn = true;
		}

		public void TurnOff()
		{
			isOn = false;
		}
	}

	/// <summary>
	/// A variable: booleans and integers are held in val, strings in textVal, with translations by language.
	/// </summary>
	public class GVar
	{
		public int id;
		public string label;
		public int val;
		public string textVal = "";
		public Dictionary<int, string> translations = new Dictionary<int, string>();
	}

	public static class GlobalVariables
	{
		private static List<GVar> vars = new List<GVar>();

		public static List<GVar> GetAllVars()
		{
			return vars;
		}

		private static GVar GetVariable(int id)
		{
			GVar gVar = vars.FirstOrDefault(v => v.id == id);
			if (gVar == null)
			{
				Debug.LogWarning("Global variable " + id + " not found");
			}
			return gVar;
		}

		public static bool GetBooleanValue(int id, bool synchronise = true)
		{
			GVar gVar = GetVariable(id);
			return gVar != null && gVar.val == 1;
		}

		public static void SetBooleanValue(int id, bool value)
		{
			GVar gVar = GetVariable(id);
			if (gVar != null)
			{
				gVar.val = value ? 1 : 0;
			}
		}

		public static void SetIntegerValue(int id, int value, bool synchronise = true)
		{
			GVar gVar = GetVariable(id);
			if (gVar != null)
			{
				gVar.val = value;
			}
		}

		/// <summary>
		/// The text in that language where one is given, else the variable's own.
		/// </summary>
		public static string GetStringValue(int id, bool synchronise = true, int languageNumber = 0)
		{
			GVar gVar = GetVariable(id);
			if (gVar == null)
			{
				return "";
			}
			string translation;
			return gVar.translations.TryGetValue(languageNumber, out translation) ? translation : gVar.textVal;
		}

		public static void SetStringValue(int id, string value)
		{
			GVar gVar = GetVariable(id);
			if (gVar != null)
			{
				gVar.textVal = value;
			}
		}
	}

	public static class LocalVariables
	{
		private static List<GVar> vars = new List<GVar>();

		public static List<GVar> GetAllVars()
		{
			return vars;
		}
	}

	public static class Options
	{
		// HOST: the languages by number, 0 the original.
		public static List<string> languages = new List<string>();
		internal static int language;

		public static int GetLanguage()
		{
			return language;
		}

		public static string GetLanguageName()
		{
			return languages[language];
		}

		public static void SetLanguage(int i)
		{
			language = i;
		}
	}

	public static class SaveSystem
	{
		// HOST: the games saved, as slot and label.
		public static List<KeyValuePair<int, string>> saves = new List<KeyValuePair<int, string>>();

		public static void SaveGame(int saveID, bool useCustomSaveID, string label)
		{
			saves.Add(new KeyValuePair<int, string>(saveID, label));
		}
	}

	public class ActionListAsset : ScriptableObject
	{
	}

	public static class AdvGame
	{
		// HOST: the action lists run.
		public static List<ActionListAsset> runs = new List<ActionListAsset>();

		public static void RunActionListAsset(ActionListAsset actionListAsset, int i = 0)
		{
			if (actionListAsset != null)
			{
				runs.Add(actionListAsset);
			}
		}
	}

	public class ButtonDialog
	{
		public int ID;
		public bool isOn;
		public bool isLocked;
		public bool hasBeenChosen;
	}

	public class Conversation : MonoBehaviour
	{
		// HOST: the conversation's options.
		public List<ButtonDialog> options = new List<ButtonDialog>();

		public ButtonDialog GetOptionWithID(int id)
		{
			return options.FirstOrDefault(o => o.ID == id);
		}

		public void SetOptionState(int id, bool flag, bool isLocked)
		{
			ButtonDialog option = GetOptionWithID(id);
			option.isOn = flag;
			option.isLocked = isLocked;
		}
	}

	public class Sound : MonoBehaviour
	{
		// HOST: what the sound does.
		public float volume = 1f;
		public bool isPlaying;

		public void SetVolume(float newVolume)
		{
			volume = newVolume;
		}

		public void Play()
		{
			isPlaying = true;
		}
	}
}
