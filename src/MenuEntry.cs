using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry : IComparable<MenuEntry>
    {
        // this if created for color coded menu entries.
        protected Nullable<Color> m_SpecificColor = null;
        /// <summary>
        /// This class never reads Enabled; it is only stored here for callers to use.
        /// </summary>
        bool bEnabled = true;
        public bool Enabled
        {
            get
            {
                return bEnabled;
            }
            set
            {
                bEnabled = value;
            }
        }
        protected string text;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// Help text is kept as separate lines. Setting it splits on '\n'. Reading joins the lines
        /// back and trims trailing newlines, so "a\nb" round-trips but trailing blank lines are
        /// lost.
        /// </summary>
        protected string[] helptext;
        public string HelpText
        {
            get
            {
                string szHelpText = "";
                foreach (string s in helptext ?? new string[0])
                {
                    szHelpText = szHelpText  + s + '\n';
                }
                return szHelpText.TrimEnd('\n');
            }
            set
            {
                helptext = value.Split('\n');
            }
        }

        protected float m_fScale;

        /// <summary>
        /// This can be a vector2, a job, what you will, its typecast and used at will.
        /// </summary>
        private object m_Object;

        /// <summary>
        /// tag for when the entry isn't just text displayed.
        /// </summary>
        public object Tag
        {
            get
            {
                return m_Object;
            }
            set
            {
                m_Object = value;
            }
        }

        /// <summary>
        /// This scalar is 0 if the entry is not selected, and 1 if it is,
        /// but the values in between are allowed so that we can smoothly
        /// fade the entries in and out.
        /// </summary>
        protected float selectionFade;


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;
        public event EventHandler<PlayerIndexEventArgs> SmallIncrease;
        public event EventHandler<PlayerIndexEventArgs> SmallDecrease;
        public event EventHandler<PlayerIndexEventArgs> LargeIncrease;
        public event EventHandler<PlayerIndexEventArgs> LargeDecrease;
        public event EventHandler<PlayerIndexEventArgs> HugeIncrease;
        public event EventHandler<PlayerIndexEventArgs> HugeDecrease;


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            // Scale starts at 1. SetScale changes the base size that the selection enlargement is
            // added to.
            this.text = text;
            m_fScale = 1.0f;
        }


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(bool isSelected, GameTime gameTime)
        {
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // At 4 per second, the fade runs from 0 to 1 in 0.25 s. The clamps keep selectionFade
            // within 0..1 whatever the frame length.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(ScreenManager screenManager, Vector2 position, Color p_color, byte bTransitionAlpha, float fAlpha, eFontJustification p_just, bool isSelected, bool bEnlargeSelected, GameTime gameTime)
        {
            SpriteBatch spriteBatch = screenManager.SpriteBatch;

            // An fAlpha of 1 gives 0 here; 0.75 gives 63 (63.75 truncated). This value is
            // subtracted from each alpha below.
            byte bAlphaInverse = (byte)(255.0f * (1.0f - fAlpha));
            Color color;
            float scale;
            eFontJustification just;

            // A MENUENTRYINFO tag replaces colour, scale, position and justification. Its colour
            // is used as-is, so transition and fAlpha fading do not apply in this branch.
            if (Tag is MENUENTRYINFO)
            {
                // overriding everything that we were passed.  explicit values for nearly everything.
                MENUENTRYINFO mei = Tag as MENUENTRYINFO;
                color = mei.color;
                scale = mei.fScale;
                position = mei.vPos;
                just = mei.eJust;
            }
            else
            {
                // A null specific colour falls back to the colour passed in.
                if (m_SpecificColor != null)
                    color = m_SpecificColor.Value;
                else
                    color = p_color;

                // Alpha is replaced, not combined: it becomes the transition alpha minus the
                // inverse of fAlpha, and no less than 0.
                color.A = bTransitionAlpha;
                color.A = (byte)Math.Max(color.A - bAlphaInverse, 0);

                // The enlargement grows with selectionFade, so the entry swells gradually instead
                // of jumping.
                if (bEnlargeSelected)
                    scale = m_fScale + GLOBALS.fMenuScaleAddForSelected * selectionFade;
                else
                    scale = m_fScale;

                just = p_just;
            }

            // because we scaled up only this item, we need to reposition it before drawing to make sure that it remains centered.
            SpriteFont sf = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMenuEntryText);
            float fScaleFactor = ScreenMath.ScaleFactorVs800();
            // This is zero when enlargement is off or the entry is fully deselected, so no shift
            // happens then.
            float fDifferenceOfScales = scale - m_fScale;

            // *logical* size of  the change,  1 pixel  * .5 times *  1200 pixels  = 600 pixels.
            float fSizeOfChangeDueToScale = ScreenMath.ScreenToLogicalSize( fScaleFactor * fDifferenceOfScales * sf.LineSpacing);

            // Shifts the entry up by half the logical growth. For example, line spacing 40, factor
            // 1.6 and difference 0.5 give 32 screen pixels; at 1200 logical over 1280 real that is
            // 30 logical, so the entry moves up 15.
            Vector2 newpos = position - new Vector2(0, fSizeOfChangeDueToScale / 2.0f);

            string szCleanedText = HELPER.GetCleanedText(text, sf);

            Color colorShadow = new Color(0, 0, 0, bTransitionAlpha);
            colorShadow.A = (byte)Math.Max(colorShadow.A - bAlphaInverse, 0);

            // The shadow is drawn first so the text lands on top of it.
            Vector2 shadowLocation = newpos + GLOBALS.vMenuShadowOffset;
            float realfontscale = scale * ScreenMath.ScaleFactorVs800();
            SharedFonts.DrawString(spriteBatch, GLOBALS.FontMenuEntryText, szCleanedText, shadowLocation, colorShadow, realfontscale, just, false);

            SharedFonts.DrawString(spriteBatch, GLOBALS.FontMenuEntryText, szCleanedText, newpos, color, realfontscale, just, false);

            // Only the selected entry draws help text.
            if (isSelected == false)
                return;

            // if there is help text, we'll just display it in the upper area of the screen, and make it big, solid, whatever.
            Color colorHelpText = GLOBALS.FontMenuEntryHelpTextColor;
            colorHelpText.A -= bAlphaInverse;
            if (helptext != null)
                SharedFonts.DrawHelpText(spriteBatch, GLOBALS.FontMenuEntryHelpText, helptext, colorHelpText, false);
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight()
        {
            SpriteFont sf = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMenuEntryText);
            // Height is in screen pixels, truncated to int.
            return (int)(sf.LineSpacing * m_fScale * ScreenMath.ScaleFactorVs800());

        }

        public void SetScale(float fScale)
        {
            m_fScale = fScale;
        }

        /// <summary>
        /// Called when this entry is selected.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // Each raiser does nothing when no handler is attached.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }
        protected internal virtual void OnSmallIncreaseEntry(PlayerIndex playerIndex)
        {
            if (SmallIncrease != null)
                SmallIncrease(this, new PlayerIndexEventArgs(playerIndex));
        }

        protected internal virtual void OnSmallDecreaseEntry(PlayerIndex playerIndex)
        {
            if (SmallDecrease != null)
                SmallDecrease(this, new PlayerIndexEventArgs(playerIndex));
        }

        protected internal virtual void OnLargeDecreaseEntry(PlayerIndex playerIndex)
        {
            if (LargeDecrease != null)
                LargeDecrease(this, new PlayerIndexEventArgs(playerIndex));
        }
        protected internal virtual void OnLargeIncreaseEntry(PlayerIndex playerIndex)
        {
            if (LargeIncrease != null)
                LargeIncrease(this, new PlayerIndexEventArgs(playerIndex));
        }

        protected internal virtual void OnHugeDecreaseEntry(PlayerIndex playerIndex)
        {
            if (HugeDecrease != null)
                HugeDecrease(this, new PlayerIndexEventArgs(playerIndex));
        }
        protected internal virtual void OnHugeIncreaseEntry(PlayerIndex playerIndex)
        {
            if (HugeIncrease != null)
                HugeIncrease(this, new PlayerIndexEventArgs(playerIndex));
        }


        /// <summary>
        /// provide an alphabetical compare 
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(MenuEntry other)
        {
            // Case-insensitive and culture-sensitive, for sorting entries alphabetically.
            return (string.Compare(this.text, other.text, true));
        }
    }
}
