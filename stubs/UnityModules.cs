// Stand-in for the Unity engine's modules that the game's scripts name: scene management, UI, event
// system and the 2D pixel-perfect camera. The namespaces named only in a using directive are empty.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		internal static int pending = -1;
		internal static Scene activeScene;

		/// <summary>
		/// The scene loads at the next frame step, as in the engine.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			pending = sceneBuildIndex;
		}

		public static Scene GetActiveScene()
		{
			return activeScene;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}

namespace UnityEngine.U2D
{
	public class PixelPerfectCamera : Behaviour
	{
	}
}

namespace UnityEngine.Timeline
{
}

namespace UnityEngine.Video
{
}

namespace Unity
{
}

namespace RotaryHeart.Lib.SerializableDictionary
{
}
