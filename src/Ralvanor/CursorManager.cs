/*
 * Static helpers for the system cursor and the AC cursor textures. LoadCursors must run first,
 * because until then the four static textures are null. switchCursorToPoint and
 * switchCursorBackToNormal then swap the main pointer icon and the texture of cursor icon id 0
 * between the red/pink set and the normal set.
 */
using AC;
using UnityEngine;

namespace Ralvanor
{
    public class CursorManager : MonoBehaviour
    {

        private Texture pointerIconTexture;
        private Texture useIconTexture;

        static Texture redPointer;
        static Texture pinkPointer;
        static Texture normalPointer;
        static Texture normalUsePointer;
        

        public static void hideCursor()
        {
            // Locked keeps the system cursor at the centre of the game window. Together with
            // visible = false, the cursor is hidden and cannot move.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        public static void showCursor()
        {
            // Confined keeps the visible cursor inside the game window.
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }

        public static void LoadCursors()
        {
            // Resources.Load searches Resources folders by path without extension. A missing asset
            // gives null, and that null is then used as the texture.
            redPointer = (Texture)Resources.Load("RedPointer");
            pinkPointer = (Texture)Resources.Load("PinkPointer");
            normalPointer = (Texture)Resources.Load("NormalPointer");
            normalUsePointer = (Texture)Resources.Load("NormalUsePointer");
        }

        public static void switchCursorToPoint()
        {
            KickStarter.cursorManager.pointerIcon.texture = redPointer;

            foreach (CursorIcon cursorIcon in KickStarter.cursorManager.cursorIcons)
            {

                if (cursorIcon.id == 0)
                {
                    // The cache is cleared before the texture is replaced, so the icon does not
                    // keep showing its previous texture.
                    cursorIcon.ClearCache();
                    cursorIcon.texture = pinkPointer;
                }
            }
        }

        public static void switchCursorBackToNormal()
        {
            KickStarter.cursorManager.pointerIcon.texture = normalPointer;

            foreach (CursorIcon cursorIcon in KickStarter.cursorManager.cursorIcons)
            {

                if (cursorIcon.id == 0)
                {
                    cursorIcon.ClearCache();
                    cursorIcon.texture = normalUsePointer;
                }
            }
        }
    }
}
