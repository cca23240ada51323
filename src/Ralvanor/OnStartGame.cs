using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using AC;

namespace Ralvanor
{
    /// <summary>
    /// Set up everything needed to run properly the game
    /// </summary>
    public class OnStartGame : MonoBehaviour
    {
        /// <summary>
        /// Per instance, so another OnStartGame created later would load resources again.
        /// </summary>
        private bool loaded = false;

        private void Awake() 
        {
        }

        private static void LoadBundle(string bundleName)
        {
            // Bundles are read from StreamingAssets by file name.
            var bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundleName));
            if (bundle == null)
            {
                Debug.LogError("Failed to load Asset Bundle :" + bundleName);
                return;
            }

            var assetNames = bundle.GetAllAssetNames();
            foreach (var name in assetNames)
            {
                Debug.Log("Load " + name);
                // Each asset is loaded both as ScriptableObject and GameObject; the call for the
                // wrong type returns null.
                bundle.LoadAsset<ScriptableObject>(name);
                bundle.LoadAsset<GameObject>(name);
            }
        }


        private void Start() 
        {    
            // We check for the actual screen ratio
            if (ScreenManager.getScreenRatio() != 1.7777778f) 
            {
                ScreenManager.changeResolution();
            }

            GameObjectManager.keepPersistingObjects();
            if (!loaded)
            {
                // We load every resources manually
                Notes.LoadResources();
                MenuManager.LoadTextures();
                CursorManager.LoadCursors();

                // We are sure it executes the title
                SceneManager.LoadScene(1);

                loaded = true;
            }


            // Shortcut to change text boxes for switch
            if (GlobalVariables.GetBooleanValue(Constants.BUILD_SWITCH, true))
            {
                MenuManager.setSwitchTextures();
            }
        }
    }
}
