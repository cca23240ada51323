/*
 * Static helpers that turn AC Hotspots on and off across the loaded scenes. disableHotspots first
 * stores the names of hotspots that are already off in Variables, then turns off the rest.
 * switchHotspots(true) then skips those stored names, so hotspots that were off before disabling
 * stay off afterwards. The other methods toggle single named objects or list the GUI hotspot
 * names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AC;
using System;
using System.Linq;

namespace Ralvanor
{
    public class HotspotManager : MonoBehaviour
    {
        public static void enableHotspots()
        {
            switchHotspots(true);
        }

        public static void disableHotspots()
        {
            // This must run before switchHotspots(false). Otherwise every hotspot would already be
            // off and all would be stored as disabled.
            fillDisabledVariable();
            switchHotspots(false);
        }

        private static void fillDisabledVariable()
        {
            Hotspot component = null;
            // FindObjectsOfType scans active objects only, so hotspots on inactive objects are
            // neither recorded nor switched.
            GameObject[] everything = UnityEngine.Object.FindObjectsOfType<GameObject>();
            List<String> disabledHotspots = new List<string>();

            foreach (GameObject obj in everything)
            {
                component = obj.GetComponent<Hotspot>();
                if (component != null)
                {
                    if (!component.IsOn())
                    {
                        disabledHotspots.Add(component.name);
                    }
                }
            }

            Variables.setDisabledHotspots(disabledHotspots);
        }

        public static void switchHotspots(bool turnOn)
        {

            Hotspot component = null;
            GameObject[] everything = UnityEngine.Object.FindObjectsOfType<GameObject>();
            // With no stored list, every hotspot is switched.
            List<String> disabledHotspots = Variables.getDisabledHotspots();

            foreach (GameObject obj in everything)
            {
                component = obj.GetComponent<Hotspot>();
                if (component != null)
                {
                    if (disabledHotspots != null)
                    {
                        // Names are compared ignoring case. Two hotspots with the same name are
                        // therefore both skipped if that name is stored.
                        if (!disabledHotspots.Contains(component.name, StringComparer.OrdinalIgnoreCase))
                        {
                            if (turnOn)
                            {
                                component.TurnOn();
                            }
                            else
                            {
                                component.TurnOff();
                            }
                        }
                    }
                    else
                    {
                        if (turnOn)
                        {
                            component.TurnOn();
                        }
                        else
                        {
                            component.TurnOff();
                        }
                    }
                }
            }

        }

        public static void showAnna()
        {
            GameObject anna = GameObject.Find("anna");
            if (anna != null)
            {
                // The "anna" object must carry a Renderer. Only the Hotspot is optional.
                anna.GetComponent<Renderer>().enabled = true;
                Hotspot hotspot = anna.GetComponent<Hotspot>();
                if (hotspot != null)
                {
                    hotspot.TurnOn();
                }
            }
        }

        public static void hideHelp()
        {
            GameObject help = GameObject.Find("Help");
            if (help != null)
            {
                // Despite its name, this method makes the Help object visible and turns its
                // hotspot on, and Help must carry a Renderer.
                help.GetComponent<Renderer>().enabled = true;
                Hotspot hotspot = help.GetComponent<Hotspot>();
                if (hotspot != null)
                {
                    hotspot.TurnOn();
                }
            }
        }

        public static void enableAnna(bool turnOn)
        {
            // Each of the five names is looked up separately. Any that is absent or inactive is
            // skipped.
            enableHotspot("anna", turnOn);
            enableHotspot("annaSprite", turnOn);
            enableHotspot("annaVirtualSprite", turnOn);
            enableHotspot("annaSecondPartSprite", turnOn);
            enableHotspot("annaNPCSprite", turnOn);
        }


        public static void enableHotspot(string gameObjectName, bool turnOn)
        {
            // A missing object, or one without a Hotspot, leaves everything unchanged.
            GameObject objectToEnable = GameObject.Find(gameObjectName);
            if (objectToEnable != null)
            {
                Hotspot hotspot = objectToEnable.GetComponent<Hotspot>();
                if (turnOn)
                {
                    if (hotspot != null)
                    {
                        hotspot.TurnOn();
                    }
                }
                else
                {
                    if (hotspot != null)
                    {
                        hotspot.TurnOff();
                    }
                }
            }
        }

        public static void disableGUIHotspots()
        {
            enableHotspot(Constants.NOTES_BACKGROUND_NAME, false);
            enableHotspot(Constants.INTERCOM_BACKGROUND_NAME, false);
            enableHotspot(Constants.MAP_BACKGROUND_NAME, false);
        }

        /// <summary>
        /// Returns the three GUI background names plus the name of every active child under
        /// MapHotspots. Entries named "MapHotspots" are left out, which drops the container itself
        /// that GetComponentsInChildren returns. A child name that repeats appears once per object.
        /// </summary>
        public static List<string> getGUIHotspots()
        {
            List<string> returnedList = new List<string>();
            returnedList.Add(Constants.NOTES_BACKGROUND_NAME);
            returnedList.Add(Constants.INTERCOM_BACKGROUND_NAME);
            returnedList.Add(Constants.MAP_BACKGROUND_NAME);
            GameObject parent = GameObject.Find("MapHotspots");
            Transform[] allTransform;


            if (parent != null)
            {
                allTransform = parent.GetComponentsInChildren<Transform>();

                foreach (Transform child in allTransform)
                {
                    if (child.name != "MapHotspots")
                    {
                        returnedList.Add(child.name);
                    }
                }

            }

            return returnedList;

        }


        public static void clearDisableHotspotList()
        {
            Variables.clearDisabledHotspots();
        }

    }
}
