using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// Menu entries that do multiple
    /// columns 
    /// </summary>
    class MenuEntryColumns : MenuEntry
    {
        
        /// <summary>
        /// X coordinates in order. Column i positions the i-th tab-separated piece of the text.
        /// </summary>
        private List<float> m_Columns;

        public MenuEntryColumns(string szTitle)
            : base(szTitle)
        {
            m_Columns = new List<float>();
        }

        public void AddColumn(float fXCoordinate)
        {
            m_Columns.Add(fXCoordinate);
        }
        /// <summary>
        /// Appends in array order, after any columns already added.
        /// </summary>
        public void AddColumns(float[] fXCoordinates)
        {
            foreach (float f in fXCoordinates)
            {
                m_Columns.Add(f);
            }
        }

        /// <summary>
        /// specific color allows you to make some entries in particular colors, so that the metro weapons fit their themes and so on.
        /// it is nullable, so that we can wipe it out for most things simply by passing null - it will revert back to menu entries the fade on selection color.
        /// </summary>
        /// <param name="p_SpecificColor"></param>
        public void SetSpecificColor(Nullable<Color> p_SpecificColor)
        {
            m_SpecificColor = p_SpecificColor;
        }


        public override int GetHeight()
        {
            // because our line spacings don't stretch to the requested size, we have to make it bigger here
            // Font is initialized to size 800, so we need to multiply by the relative size to get the proper value, which is this case is x640.
            SpriteFont sf = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMenuEntryText);
            return (int)(sf.LineSpacing * m_fScale * ScreenMath.ScaleFactorVs800());
        }

        public override void Draw(ScreenManager screenManager, Vector2 position, Color p_Color, byte bTransitionAlpha, float fAlpha, eFontJustification p_just, bool isSelected, bool bEnlargeSelected,  GameTime gameTime)
        {
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            
            SpriteFont sf = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMenuEntryText);
            byte bAlphaInverse = (byte)(255.0f * (1.0f - fAlpha));
            Color color;
            float scale;
            eFontJustification just;

            // Each tab separates one column's text. There must be at least as many columns as
            // pieces, or indexing m_Columns throws ArgumentOutOfRangeException.
            string[] sSplit = text.Split('\t');

                if (m_SpecificColor != null)
                    color = m_SpecificColor.Value;
                else
                    color = p_Color;

                color.A = bTransitionAlpha;
                color.A = (byte)Math.Max(color.A - bAlphaInverse, 0);

                if (bEnlargeSelected)
                    scale = m_fScale + GLOBALS.fMenuScaleAddForSelected * selectionFade;
                else
                    scale = m_fScale;

                just = p_just;

            // because we scaled up only this item, we need to reposition it before drawing to make sure that it remains centered.


            float fScaleFactor = ScreenMath.ScaleFactorVs800();
            float fDifferenceOfScales = scale - m_fScale;

            // *logical* size of  the change,  1 pixel  * .5 times *  1200 pixels  = 600 pixels.
            float fSizeOfChangeDueToScale = ScreenMath.ScreenToLogicalSize( fScaleFactor * fDifferenceOfScales * sf.LineSpacing);

            

            // Only Y is shifted for centring, because X is overwritten per column below.
            position.Y -= fSizeOfChangeDueToScale / 2.0f;

            Color colorShadow = new Color(0f,0f,0f, (bTransitionAlpha - bAlphaInverse) / 255.0f);

            float scaleReal = scale * ScreenMath.ScaleFactorVs800();
            
            for ( int i = 0; i < sSplit.Length ; i++ )
            {
                // The column X replaces the passed X entirely, and all pieces share one Y.
                position.X = m_Columns[i];

                Vector2 shadowLocation = position + GLOBALS.vMenuShadowOffset;
                string szCleanedText = HELPER.GetCleanedText(sSplit[i], sf);
                // Shadow is drawn before text for each piece, so every piece sits over its own
                // shadow.
                SharedFonts.DrawString(spriteBatch, GLOBALS.FontMenuEntryText, szCleanedText, shadowLocation, colorShadow, scaleReal, just, false);
                SharedFonts.DrawString(spriteBatch, GLOBALS.FontMenuEntryText, szCleanedText, position, color, scaleReal, just, false);
            }

            // Help text is drawn once per entry, not once per column, and only when the entry is
            // selected.
            if (isSelected == false)
                return;

            // if there is help text, we'll just display it in the upper area of the screen, and make it big, solid, whatever.
            Color colorHelpText = GLOBALS.FontMenuEntryHelpTextColor;
            colorHelpText.A -= bAlphaInverse;
            if (helptext != null)
                SharedFonts.DrawHelpText(spriteBatch, GLOBALS.FontMenuEntryHelpText, helptext, colorHelpText, false);

        }


    }

}
