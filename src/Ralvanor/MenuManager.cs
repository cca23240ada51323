/*
 * Drives the in-game menus through PlayerMenus lookups: it toggles, locks and restyles menus by
 * title and animates the Notes, Intercom and Map icons. LoadTextures fills a static table of icon
 * frames, and animateMenuIcon reads that table, so LoadTextures must run before any animation.
 * Most methods look menus up by title and skip absent ones without error. switchColor, switchFont
 * and setSwitchTextures do no such check and expect their menus and elements to exist.
 * showPlayingMenus sets the menu state for normal play and calls turnMenuOnIfNotEmpty for the two
 * icons that depend on saved content.
 */
using System.Threading.Tasks;
using UnityEngine;
using AC;


namespace Ralvanor
{
    /// <summary>
    /// Manages the menus of the game
    /// </summary>
    public class MenuManager : MonoBehaviour
    {
        /// <summary>
        /// Icon frames, indexed first by group (NOTES, INTERCOM, MAP) and then by that group's
        /// frame constants; null until LoadTextures runs.
        /// </summary>
        private static Texture2D[][] textures;
        
        private const int NOTES = 0;
        private const int INTERCOM = 1;
        private const int MAP = 2;
        
        /// <summary>
        /// Frame slots within each group: the two move frames alternate during animation, and the
        /// rest are resting states restored afterwards. Intercom adds two virtual slots, which is
        /// why its row has 7 entries.
        /// </summary>
        private const int NTMOV1 = 0;
        private const int NTMOV2 = 1;
        private const int NTON = 2;
        private const int NTOFF = 3;
        private const int NTDISC = 4;
        
        private const int ITMOV1 = 0;
        private const int ITMOV2 = 1;
        private const int ITON = 2;
        private const int ITOFF = 3;
        private const int ITDISC = 4;
        private const int ITVIRTON = 5;
        private const int ITVIRTOFF = 6;
        
        private const int MPMOV1 = 0;
        private const int MPMOV2 = 1;
        private const int MPON = 2;
        private const int MPOFF = 3;
        private const int MPDISC = 4;

        /// Show the menus for the inventory
        public static void showPlayingMenus()
        {
            // Overlays such as the magnifier, map, intercom and autosave panels are closed before
            // the icons are shown. Each lookup is null-checked, so a scene without one of these
            // menus still works.
            Menu magnifyMenu = PlayerMenus.GetMenuWithName("Magnify GUI");
            if (magnifyMenu != null)
            {
                magnifyMenu.TurnOff(true);
            }

            Menu mapMenu = PlayerMenus.GetMenuWithName("Map GUI");
            if (mapMenu != null)
            {
                mapMenu.TurnOff(true);
            }

            Menu intercomMenu = PlayerMenus.GetMenuWithName("Intercom GUI");
            if (intercomMenu != null)
            {
                intercomMenu.TurnOff(true);
            }

            Menu autosaveRunning = PlayerMenus.GetMenuWithName("AutosaveRunning");
            if (autosaveRunning != null)
            {
                autosaveRunning.TurnOff(true);
            }

            // The map icon's visibility depends on saved content, so it is delegated here rather
            // than turned on outright.
            turnMenuOnIfNotEmpty("Map Icon");

            Menu intercomIcon = PlayerMenus.GetMenuWithName("Intercom Icon");
            if (intercomIcon != null)
            { 
                intercomIcon.TurnOn(true);
            }
            
            Menu inventoryBg = PlayerMenus.GetMenuWithName("InventoryBackground");
            if (inventoryBg != null)
            { 
                inventoryBg.TurnOn(true);
            }
            
            Menu inventory = PlayerMenus.GetMenuWithName("Inventaire");
            if (inventory != null)
            {
                // Close inventory if opened
                inventory.TurnOff(true);
            }
            
            Menu inventoryoff = PlayerMenus.GetMenuWithName("InventoryOff");
            if (inventoryoff != null)
            { 
                inventoryoff.isLocked = true;
            }
            
            Menu inventoryon = PlayerMenus.GetMenuWithName("InventoryOn");
            if (inventoryon != null)
            {
                inventoryon.isLocked = false;
            }
            
            Menu ingameMenu = PlayerMenus.GetMenuWithName("InGame");
            if (ingameMenu != null)
            {
                ingameMenu.TurnOn(true);
            }
            
            Menu pauseBg = PlayerMenus.GetMenuWithName("PlayerMenuBackground");
            if (pauseBg != null)
            {
                pauseBg.TurnOn(true);
            }

            // Notes Icon goes through the same delegated check as the map icon, this time against
            // Notes.isEmpty.
            turnMenuOnIfNotEmpty("Notes Icon");
        }

        /// Lock a menu
        /// @params the menu's title
        public static void lockMenu(string menuTitle)
        {
            // An unknown title is ignored rather than reported, so a misspelt name fails silently.
            Menu m = PlayerMenus.GetMenuWithName(menuTitle);
            if (m != null)
            {
                m.isLocked = true;
            }
        }

        /// Unlock a menu
        /// @params the menu's title
        public static void unlockMenu(string menuTitle)
        {
            Menu m = PlayerMenus.GetMenuWithName(menuTitle);
            if (m != null)
            {
                m.isLocked = false;
            }
        }

        /// Turn the menu on if its content is not empty, off otherwise
        /// @params the menu's title
        public static void turnMenuOnIfNotEmpty(string menuTitle)
        {
            Menu m = PlayerMenus.GetMenuWithName(menuTitle);
            if (m != null)
            {
                // Only these two titles are recognised. Any other title finds the menu but leaves
                // its state unchanged.
                if (menuTitle == "Notes Icon")
                {
                    if (Notes.isEmpty())
                    {
                        m.TurnOff(true);
                    }
                    else
                    {
                        m.TurnOn(true);
                    }
                }
                else if (menuTitle == "Map Icon")
                {
                    // The map icon needs both stored hotspots and the availability flag. For
                    // example, one activated hotspot with getMapAvailable false still hides it.
                    if (Map.isEmpty())
                    {
                        m.TurnOff(true);
                    }
                    else if (!Variables.getMapAvailable())
                    {
                        m.TurnOff(true);
                    }
                    else
                    {
                        m.TurnOn(true);
                    }
                }
            }
        }

        /// Change the color of a menu element's font
        /// @params menu's title
        /// @params element's name
        /// @params the color itself
        public static void switchColor(string menu, string element, Constants.MenuColor newColor)
        {
            Color newFontColor;
            // GetElementWithName is not null-checked, so the element must exist in that menu.
            MenuElement el = PlayerMenus.GetElementWithName(menu, element);

            // Built from three components, so alpha defaults to 1. Every MenuColor other than
            // DarkRed falls through to white.
            Color DarkRed = new Color(0.6f, 0.0f, 0.0f);

            switch (newColor)
            {
                case Constants.MenuColor.DarkRed:
                    newFontColor = DarkRed;
                    break;
                default:
                    newFontColor = Color.white;
                    break;
            }

            // Highlight and normal colors get the same value, so hovering does not change the text
            // color.
            el.fontHighlightColor = newFontColor;
            el.fontColor = newFontColor;
        }
        
        /// Change the font of a menu element
        /// @params menu's title
        /// @params element's name
        /// @params the font itself
        public static void switchFont(string menu, string element, string fontName)
        {
            MenuElement el = PlayerMenus.GetElementWithName(menu, element);
            // The as cast yields null when the resource is missing or is not a Font, and that null
            // is then assigned to the element's font.
            Font font = Resources.Load(fontName) as Font;
            el.font = font;
            // The scale is chosen by the name alone, not by the loaded font, so it applies even
            // when the load returned null.
            if (fontName == "jackeyfont")
            {
                el.fontScaleFactor = 2.4f;
            }
            else
            {
                el.fontScaleFactor = 1.8f;
            }
        }

        /// Turns off the Kuretake markers menu and sets global variable 3
        public static void switchMenuForDemo()
        {
            Menu oldKuretakeMenu = PlayerMenus.GetMenuWithName("Kuretake Markers");
            if (oldKuretakeMenu != null)
            {
                oldKuretakeMenu.TurnOff(true);
            }

            // The global integer is set to 1 whether or not the Kuretake menu was found above.
            GlobalVariables.SetIntegerValue(Constants.SPACE_INVADER_TOTAL, 1, true);
        }

        /// Shows or hides the Kuretake markers menu, with its matching background
        public static void displayKuretakeMenu(bool turnOn)
        {
            Menu kuretakeMenu = PlayerMenus.GetMenuWithName("Kuretake Markers");
            
            // The background is updated before the markers menu and under its own null check, so
            // it switches even when the Kuretake menu is absent: PlayerMenusBg while shown,
            // PlayerMenusBgFlat while hidden.
            Menu menubg = PlayerMenus.GetMenuWithName("PlayerMenuBackground");
            if (menubg != null)
            {
                Texture2D tex;
                if (turnOn)
                {
                    // The direct cast throws if the resource exists but is not a Texture2D. A
                    // missing resource gives null, which is then assigned as the background.
                    tex = (Texture2D)Resources.Load("PlayerMenusBg");
                }
                else
                {
                    tex = (Texture2D)Resources.Load("PlayerMenusBgFlat");
                }
                menubg.backgroundTexture = tex;
            }
            
            if (kuretakeMenu != null)
            {
                if (turnOn)
                {
                    kuretakeMenu.TurnOn(true);
                }
                else
                {
                    kuretakeMenu.TurnOff(true);
                }
            }
        }

        /// Loads every textures for every single menus
        public static void LoadTextures()
        {
            Debug.Log("MenuManager::LoadTextures");

            // Each call allocates fresh arrays and replaces any textures already held. The row
            // sizes 5, 7 and 5 are each group's highest frame constant plus one.
            textures = new Texture2D[3][];
            textures[NOTES] = new Texture2D[5];
            textures[INTERCOM] = new Texture2D[7];
            textures[MAP] = new Texture2D[5];
            
            Debug.Log("MenuManager::LoadTextures1");
            
            // A missing resource leaves its slot null, and animateMenuIcon would then assign that
            // null as a frame.
            textures[NOTES][NTMOV1] = (Texture2D)Resources.Load("Notes/NotesMove1");
            textures[NOTES][NTMOV2] = (Texture2D)Resources.Load("Notes/NotesMove2");
            textures[NOTES][NTON] = (Texture2D)Resources.Load("Notes/NotesOn");
            textures[NOTES][NTOFF] = (Texture2D)Resources.Load("Notes/NotesOff");
            textures[NOTES][NTDISC] = (Texture2D)Resources.Load("Notes/NotesDisconnected");
            
            Debug.Log("MenuManager::LoadTextures2");
            
            textures[INTERCOM][ITMOV1] = (Texture2D)Resources.Load("Intercom/IntercomMove1");
            textures[INTERCOM][ITMOV2] = (Texture2D)Resources.Load("Intercom/IntercomMove2");
            textures[INTERCOM][ITON] = (Texture2D)Resources.Load("Intercom/IntercomOn");
            textures[INTERCOM][ITOFF] = (Texture2D)Resources.Load("Intercom/IntercomOff");
            textures[INTERCOM][ITDISC] = (Texture2D)Resources.Load("Intercom/IntercomDisconnected");
            textures[INTERCOM][ITVIRTON] = (Texture2D)Resources.Load("Intercom/IntercomVirtualOn");
            textures[INTERCOM][ITVIRTOFF] = (Texture2D)Resources.Load("Intercom/IntercomVirtualOff");
            
            Debug.Log("MenuManager::LoadTextures3");

            textures[MAP][MPMOV1] = (Texture2D)Resources.Load("Map/MapMove1");
            textures[MAP][MPMOV2] = (Texture2D)Resources.Load("Map/MapMove2");
            textures[MAP][MPON] = (Texture2D)Resources.Load("Map/MapOn");
            textures[MAP][MPOFF] = (Texture2D)Resources.Load("Map/MapOff");
            textures[MAP][MPDISC] = (Texture2D)Resources.Load("Map/MapDisconnected");
        }

        /// Animate the icon of a chosen menu
        /// @params the menu's title to animate
        public static async void animateMenuIcon(string menuName)
        {
            // Each call keeps its own frames, so icons animated at the same time do not swap them.
            Texture2D textureMenuMove1 = null;
            Texture2D textureMenuMove2 = null;
            // The Notes and Map branches leave NoData and Virtual null, which the loops skip and
            // the final assignment does not touch.
            MenuElement menuIcon_On = null;
            MenuElement menuIcon_Off = null;
            MenuElement menuIcon_NoData = null;
            MenuElement menuIcon_Virtual = null;

            // The branch picks the group's two move frames and the icon's elements. An
            // unrecognised name leaves everything null, so the loop changes nothing yet still
            // waits its full duration.
            if (menuName == "Notes Icon")
            {
                textureMenuMove1 = textures[NOTES][NTMOV1];
                textureMenuMove2 = textures[NOTES][NTMOV2];
                menuIcon_On = PlayerMenus.GetElementWithName(menuName, "Notes");
                menuIcon_Off = PlayerMenus.GetElementWithName(menuName, "Notes Off");
            }
            else if (menuName == "Intercom Icon")
            {
                textureMenuMove1 = textures[INTERCOM][ITMOV1];
                textureMenuMove2 = textures[INTERCOM][ITMOV2];
                menuIcon_On = PlayerMenus.GetElementWithName(menuName, "Eye");
                menuIcon_Off = PlayerMenus.GetElementWithName(menuName, "Eye Disconnected");
                menuIcon_NoData = PlayerMenus.GetElementWithName(menuName, "Eye Off");
                menuIcon_Virtual = PlayerMenus.GetElementWithName(menuName, "Eye Virtual");
            }
            else if (menuName == "Map Icon")
            {
                textureMenuMove1 = textures[MAP][MPMOV1];
                textureMenuMove2 = textures[MAP][MPMOV2];
                menuIcon_On = PlayerMenus.GetElementWithName(menuName, "Map");
                menuIcon_Off = PlayerMenus.GetElementWithName(menuName, "Map Off");
            }
            
            // Six cycles of two 100 ms frames: 6 × (100 + 100) = 1200 ms of animation before the
            // resting textures return.
            for(int i = 0; i < 6; i++)
            {
                if (menuIcon_On != null)
                {
                    // The chained assignment gives hover and normal the same frame, so the
                    // animation shows whether or not the pointer is over the icon.
                    menuIcon_On.highlightTexture = menuIcon_On.backgroundTexture = textureMenuMove1;
                }
                if (menuIcon_Off != null)
                {
                    menuIcon_Off.highlightTexture = menuIcon_Off.backgroundTexture = textureMenuMove1;
                }
                if (menuIcon_NoData != null)
                {
                    menuIcon_NoData.highlightTexture = menuIcon_NoData.backgroundTexture = textureMenuMove1;
                }
                if (menuIcon_Virtual != null)
                {
                    menuIcon_Virtual.highlightTexture = menuIcon_Virtual.backgroundTexture = textureMenuMove1;
                }

                // Callers regain control at this first await. Because the method is async void,
                // they cannot wait for the animation to end or catch its exceptions.
                await Task.Delay(100);

                if (menuIcon_On != null)
                {
                    menuIcon_On.highlightTexture = menuIcon_On.backgroundTexture = textureMenuMove2;
                }
                if (menuIcon_Off != null)
                {
                    menuIcon_Off.highlightTexture = menuIcon_Off.backgroundTexture = textureMenuMove2;
                }
                if (menuIcon_NoData != null)
                {
                    menuIcon_NoData.highlightTexture = menuIcon_NoData.backgroundTexture = textureMenuMove2;
                }
                if (menuIcon_Virtual != null)
                {
                    menuIcon_Virtual.highlightTexture = menuIcon_Virtual.backgroundTexture = textureMenuMove2;
                }

                await Task.Delay(100);
            }
            
            // The resting state differs by role: the main element shows On while hovered and Off
            // otherwise, and the disconnected element shows Disc in both. These lines are not
            // null-checked, so the named elements must exist.
            if (menuName == "Notes Icon")
            {
                menuIcon_On.highlightTexture = textures[NOTES][NTON];
                menuIcon_On.backgroundTexture = textures[NOTES][NTOFF];
                menuIcon_Off.highlightTexture = textures[NOTES][NTDISC];
                menuIcon_Off.backgroundTexture = textures[NOTES][NTDISC];
            }
            else if (menuName == "Intercom Icon")
            {
                // Intercom's disconnected element falls back to the Off texture when not hovered.
                // The no-data element always shows Disc, and the virtual element shows VirtualOn
                // when hovered and VirtualOff otherwise.
                menuIcon_On.highlightTexture = textures[INTERCOM][ITON];
                menuIcon_On.backgroundTexture = textures[INTERCOM][ITOFF];
                menuIcon_Off.highlightTexture = textures[INTERCOM][ITDISC];
                menuIcon_Off.backgroundTexture = textures[INTERCOM][ITOFF];
                menuIcon_NoData.highlightTexture = textures[INTERCOM][ITDISC];
                menuIcon_NoData.backgroundTexture = textures[INTERCOM][ITDISC];
                menuIcon_Virtual.highlightTexture = textures[INTERCOM][ITVIRTON];
                menuIcon_Virtual.backgroundTexture = textures[INTERCOM][ITVIRTOFF];
            }
            else if (menuName == "Map Icon")
            {
                menuIcon_On.highlightTexture = textures[MAP][MPON];
                menuIcon_On.backgroundTexture = textures[MAP][MPOFF];
                menuIcon_Off.highlightTexture = textures[MAP][MPDISC];
                menuIcon_Off.backgroundTexture = textures[MAP][MPDISC];
            }
        }

        /// Unlocks the playing menus and locks the first screen menu
        public static void unlockMenusAtStart()
        {
            // Mirror of lockMenusAtStart: each of the same four titles gets the opposite lock
            // state.
            unlockMenu("Pause");
            unlockMenu("InventoryBackground");
            unlockMenu("Inventaire");
            lockMenu("First Screen Menu");
        }
        
        /// Locks the playing menus and unlocks the first screen menu
        public static void lockMenusAtStart()
        {
            lockMenu("Pause");
            lockMenu("InventoryBackground");
            lockMenu("Inventaire");
            unlockMenu("First Screen Menu");
        }

        /// Allows the inventory and the conversation textures to follow the Switch format
        public static void setSwitchTextures()
        {
            // OnStartGame calls this when BUILD_SWITCH is true. Both menus are dereferenced
            // without checks, so Inventaire and Conversation must exist.
            Texture2D texInv = (Texture2D)Resources.Load("SwitchBg/inventory_box_expanded_switch");
            Texture2D texConv = (Texture2D)Resources.Load("SwitchBg/subtitles-background_switch");
            
            Menu inventory = PlayerMenus.GetMenuWithName("Inventaire");
            Menu conversationBG = PlayerMenus.GetMenuWithName("Conversation");

            inventory.backgroundTexture = texInv;
            conversationBG.backgroundTexture = texConv;
        }
    }
}
