/*
 * Hides and restores the map's clickable hotspots and their sprites. disableMapHotspots turns off
 * every hotspot under MapHotspots and every renderer under MapHotspotSprites, and
 * showActivatedMapHotspots turns back on only the names stored in Variables. Sprites are hidden by
 * disabling their renderers, not their GameObjects, so GameObject.Find, which finds only active
 * objects, can still reach them later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;

namespace Ralvanor
{
    /// <summary>
    /// Manages the Map of the game
    /// </summary>
    public class Map : MonoBehaviour
    {
        /// Disables every single hotspots displayed on the Map
        public static void disableMapHotspots()
        {
            GameObject mapHotspots = GameObject.Find("MapHotspots");
            if (mapHotspots != null)
            {
                // GetComponentsInChildren also returns the root's own Transform, which the name
                // test below skips; every other descendant must carry an AC.Hotspot, or
                // GetComponent returns null and the call throws.
                Transform[] mapList_HS = mapHotspots.GetComponentsInChildren<Transform>();

                foreach (Transform k in mapList_HS)
                {
                    if (k.name != "MapHotspots")
                    {
                        k.GetComponent<AC.Hotspot>().TurnOff();
                    }
                }
            }

            GameObject mapHotspotSprites = GameObject.Find("MapHotspotSprites");
            if (mapHotspotSprites != null)
            {
                Transform[] mapList_HSsprite = mapHotspotSprites.GetComponentsInChildren<Transform>();

                foreach (Transform k in mapList_HSsprite)
                {
                    if (k.name != "MapHotspotSprites")
                    {
                        k.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }

        /// Show every activated map hotspots
        public static void showActivatedMapHotspots()
        {
            HotspotManager.enableHotspot("map-bg", true);
            
            List<string> activatedList = Variables.getMapHotspots();

            foreach (string name in activatedList)
            {
                if (activatedList.Contains(name))
                {
                    // A stored name such as "Door" lights up the object "DoorSprite". A missing
                    // sprite or hotspot is skipped, so a name may have only one of the two.
                    GameObject goSprite = GameObject.Find(name + "Sprite");

                    if (goSprite != null)
                    {
                        Debug.Log(name + "Sprite");
                        goSprite.GetComponent<Renderer>().enabled = true;
                    }

                    GameObject go = GameObject.Find(name);
                    if (go != null)
                    {
                        go.GetComponent<AC.Hotspot>().TurnOn();
                    }
                }
                else
                {
                    Debug.Log("Didn't find hotspot to activate: " + name);
                }
            }
        }

        /// Test if the map is empty or not
        /// @return true or false
        public static bool isEmpty()
        {
            return Variables.isMapHotspotsEmpty();
        }
    }
}
