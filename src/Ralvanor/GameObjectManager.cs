/*
 * Static scene helpers built on Unity's tag and name lookups. They check whether a tag exists,
 * keep or hide tagged objects, toggle SpriteRenderers under a named container, move a marker onto
 * an object, and switch the main camera's PixelPerfectCamera.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using UnityEngine.Timeline;
using UnityEngine.Video;
using UnityEngine.U2D;

namespace Ralvanor
{
    public class GameObjectManager : MonoBehaviour
    {
        public static bool DoesTagExist(string tag)
        {
            // FindGameObjectWithTag throws only for an undefined tag. It returns null when the tag
            // exists but nothing carries it, so this returns true even when no object has the tag.
            try
            {
                GameObject.FindGameObjectWithTag(tag);
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.Log("Tag doesn't exist - " + ex);
                return false;
            }
        }

        public static void keepPersistingObjects()
        {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("DontDestroyOnLoad");

            foreach (GameObject go in gos)
            {
                // DontDestroyOnLoad only takes effect on root objects. A tagged child stays tied
                // to its scene.
                DontDestroyOnLoad(go);

            }
        }

        public static void hidePersistingObjects()
        {

            GameObject[] gos = GameObject.FindGameObjectsWithTag("SpriteToHide");

            foreach (GameObject go in gos)
            {
                if (go.GetComponent<Renderer>() != null)
                {
                    go.GetComponent<Renderer>().enabled = false;
                }

            }

            gos = GameObject.FindGameObjectsWithTag("Intercom");

            foreach (GameObject go in gos)
            {
                // Every Intercom-tagged object must carry a Renderer here.
                go.GetComponent<Renderer>().enabled = false;
            }

            gos = GameObject.FindGameObjectsWithTag("TextToHide");

            foreach (GameObject go in gos)
            {

                // Every TextToHide-tagged object must carry a UI Text component.
                go.GetComponent<Text>().enabled = false;

            }
        }

        public static void displaySpritesByContainer(string containerName, string name = "")
        {
            changeSpritesByContainer(containerName, true, name);
        }

        public static void hideSpritesByContainer(string containerName, string name = "")
        {
            changeSpritesByContainer(containerName, false, name);
        }

        public static void turnPositionIntoMarkerPosition(GameObject objectToCheck, GameObject markerToMove)
        {
            // Index 0 is objectToCheck's own transform, so the marker takes that object's x and y,
            // and z is forced to 0.
            Transform[] allTransform = objectToCheck.GetComponentsInChildren<Transform>();

            Debug.Log("WHAT IS MOVED: " + allTransform[0].position.x);
            Debug.Log("MARKER: "+ markerToMove.name);

            markerToMove.transform.position = new Vector3(allTransform[0].position.x, allTransform[0].position.y, 0);

        }

        private static void changeSpritesByContainer(string containerName, bool turnOn, string name = "")
        {
            // GameObject.Find only returns active objects. An inactive or missing container makes
            // the call do nothing.
            GameObject parent = GameObject.Find(containerName);
            Transform[] allTransform;
            if (parent != null)
            {
                // The result includes the container itself, so its own SpriteRenderer is toggled
                // too when its name matches.
                allTransform = parent.GetComponentsInChildren<Transform>();
                if (allTransform != null)
                {
                    foreach (Transform child in allTransform)
                    {
                        // The match is a case-insensitive substring test. "door" matches
                        // "Door_Open", and the default empty name matches every object.
                        if (child.name.ToLower().Contains(name.ToLower()))
                        {
                            SpriteRenderer spriteToappear = child.GetComponent<SpriteRenderer>();
                            if (spriteToappear != null)
                            {
                                if (turnOn)
                                {
                                    spriteToappear.enabled = true;
                                }
                                else
                                {
                                    spriteToappear.enabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void switchPixelPerfectCamera(bool turnOnOrOff)
        {
            // The main camera must exist. Only the PixelPerfectCamera component is null-checked.
            PixelPerfectCamera pixelPerfect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PixelPerfectCamera>();
            if (pixelPerfect != null)
            {
                pixelPerfect.enabled = turnOnOrOff;
            }
        }
    }
}
