/*
 * Loads the game's shared textures once and exposes them through public static fields, so screens
 * can draw controller glyphs, solid fills, arrows and backgrounds without loading them themselves.
 * Initialize is an instance method but writes only statics: an object must be created and
 * Initialize called, after GLOBALS.ContentManager is set, before any field is read, otherwise the
 * fields stay null. It also builds a fixed table pairing face buttons with their glyph textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// Pairs an optional gamepad button with its glyph texture; a null button and bitmap marks an
    /// unused slot in the lookup table.
    /// </summary>
    class ButtonAndBitmap
    {
        Buttons? Button;
        Texture2D Bitmap;
        /// <summary>
        /// Set overwrites both fields together, so a slot never keeps a button from one pairing and
        /// a texture from another.
        /// </summary>
        public void Set(Buttons? p_Button, Texture2D p_Bitmap)
        {
            Button = p_Button;
            Bitmap = p_Bitmap;
        }
    }

    class SharedGraphics
    {
        public static Texture2D m_texButtonBack;
        public static Texture2D m_texButtonA;
        public static Texture2D m_texButtonB;
        public static Texture2D m_texButtonX;
        public static Texture2D m_texButtonY;
        public static Texture2D m_texButtonLeftShoulder;
        public static Texture2D m_texButtonRightShoulder;
        public static Texture2D m_texButtonLeftTrigger;
        public static Texture2D m_texButtonRightTrigger;
        /// <summary>
        /// Lookup table of 25 button/texture slots; only the first four are filled with real
        /// pairings by Initialize.
        /// </summary>
        static ButtonAndBitmap[] m_ButtonAndBitmapArray;
        /// <summary>
        /// Initialize does not assign m_texFist, so it stays null unless other code sets it;
        /// m_fFistSize starts at 12.
        /// </summary>
        public static Texture2D m_texFist = null;
        public static float m_fFistSize = 12.0f;
        public static Texture2D m_TriangleUp = null;
        public static Texture2D m_TriangleDown = null;
        public static Texture2D m_Black = null;
        public static Texture2D m_White = null;
        public static Texture2D m_BlackWide = null;
        public static Texture2D m_RStickClick = null;


		public static Texture2D m_WhitePixel = null;
		public static Texture2D m_BlackPixel = null;
        public static Texture2D m_StainedGlass = null;
        public static Texture2D m_SystemInfoBackground = null;
        public static Texture2D m_ArrowCropped = null;
        public static Texture2D m_InputInfoBackground = null;
        public static Texture2D m_StorageInfoBackground = null;
        public static Texture2D m_DeviceInfoBackground = null;
        public static Texture2D m_BoxArt = null;


        /// <summary>
        /// loads up a bunch of shared graphics, that otherwise won't get displayed when loaded
        /// </summary>
        public void Initialize()
        {
            m_texButtonBack = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerBack");
            m_texButtonA = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerButtonA");
            m_texButtonB = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerButtonB");
            m_texButtonX = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerButtonX");
            m_texButtonY = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerButtonY");
            m_texButtonLeftShoulder = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerLeftShoulder");
            m_texButtonRightShoulder = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerRightShoulder");
            m_texButtonLeftTrigger = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerLeftTrigger");
            m_texButtonRightTrigger = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\xboxControllerRightTrigger");
            m_RStickClick= GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Controller\RStickClick");

            m_TriangleUp = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\TriangleUp");
            m_TriangleDown = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\TriangleDown");
            m_Black = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\Black");
            m_BlackWide = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\BlackWide");
            m_White = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\White");
            m_WhitePixel = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\WhitePixel");
			m_BlackPixel = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\BlackPixel");

            // A new array of class references holds only nulls, so each slot gets its own
            // ButtonAndBitmap before Set is called on it; skipping this would throw
            // NullReferenceException.
            m_ButtonAndBitmapArray = new ButtonAndBitmap[25];
            int i = 0;
            for (i = 0; i < m_ButtonAndBitmapArray.Length; i++)
                m_ButtonAndBitmapArray[i] = new ButtonAndBitmap();

            // Restart the index so the face-button pairs fill the table from slot 0.
            i = 0;
            
            // Post-increment places A at 0, B at 1, X at 2, Y at 3 and leaves i at 4 for the
            // clearing loop.
            m_ButtonAndBitmapArray[i++].Set(Buttons.A, m_texButtonA);
            m_ButtonAndBitmapArray[i++].Set(Buttons.B, m_texButtonB);
            m_ButtonAndBitmapArray[i++].Set(Buttons.X, m_texButtonX);
            m_ButtonAndBitmapArray[i++].Set(Buttons.Y, m_texButtonY);

            // Continues from i = 4, so slots 4 through 24 (21 slots) are set to the empty
            // null/null pairing.
            for (; i < m_ButtonAndBitmapArray.Length; i++)
                m_ButtonAndBitmapArray[i].Set(null, null);

            m_StainedGlass = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Backgrounds\StainedGlass");
            m_SystemInfoBackground = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Backgrounds\Chip_Final");
            m_InputInfoBackground = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Backgrounds\ControllerPix_Final");
            // Same asset path as m_InputInfoBackground; ContentManager caches by asset name, so
            // both fields receive the same Texture2D object.
            m_StorageInfoBackground = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Backgrounds\ControllerPix_Final");
            m_DeviceInfoBackground = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Backgrounds\Crates_Final");
            m_BoxArt = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\BoxArt");

            m_ArrowCropped = GLOBALS.ContentManager.Load<Texture2D>(@"Bitmaps\Other\Arrow3");

        }


    }
}
