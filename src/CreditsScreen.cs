/*
 * Loads the credit lines and scroll settings from XML once. Each Update then adds to one shared
 * scroll distance, and each Draw places every line from that distance through GetLineY. Update and
 * Draw share the same bound above the top edge, so a line stops drawing just as it would count as
 * gone. Closing starts the half-second fade-out and raises MenuItemChosen; while exiting, Update
 * returns early, so the text freezes during the fade.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// The About screen: the lines of Content\XML\Credits.XML scroll up from the bottom of the
    /// screen. It closes on cancel or once the last line has left the top, and raises
    /// MenuItemChosen as it closes.
    /// </summary>
    class CreditsScreen : GameScreen
    {
        private CREDITSETTINGS m_Settings;
        private List<CREDITLINE> m_CreditLines;
        /// <summary>
        /// Logical units the lines have moved up since the screen opened.
        /// </summary>
        private float m_fScroll;

        public event EventHandler MenuItemChosen;

        public CreditsScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            XElement root = XElement.Load(System.IO.Path.Combine("Content", "XML", "Credits.XML"));
            XElement settings = root.Element("CREDITSETTINGS");
            // These explicit float casts throw when an element is absent, so all three settings
            // are required; SIZE and JUST below are optional.
            m_Settings.fDefaultFontSize = (float)settings.Element("DEFAULTFONTSIZE");
            m_Settings.fLineSpacing = (float)settings.Element("LINESPACING");
            m_Settings.fScrollPerSecond = (float)settings.Element("SCROLLPERSECOND");

            m_CreditLines = new List<CREDITLINE>();
            foreach (XElement el in root.Elements("CREDITLINE"))
            {
                CREDITLINE line = new CREDITLINE();
                line.sz = (string)el.Element("TEXT");
                // Only a JUST of "left", in any case, left-justifies; a missing or other value
                // centres the line.
                line.eJust = HELPER.StringsAreIdenticalI((string)el.Element("JUST"), "left") ? eFontJustification.Left : eFontJustification.Center;
                // The nullable cast gives null for a missing SIZE, which falls back to the default
                // font size.
                line.fSize = (float?)el.Element("SIZE") ?? m_Settings.fDefaultFontSize;
                m_CreditLines.Add(line);
            }
        }

        private float GetLineY(int iLine)
        {
            // The first line starts at the bottom edge and each later line one spacing lower; e.g.
            // with a logical height of 600 and spacing 40, the fourth line starts at y 420 and
            // reaches the centre, y 0, after 420 units of scroll.
            return ScreenMath.m_vLogicalScreenDims.Y / 2.0f + iLine * m_Settings.fLineSpacing - m_fScroll;
        }

        private void Close()
        {
            ExitScreen();
            if (MenuItemChosen != null)
                MenuItemChosen(this, EventArgs.Empty);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                Close();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Once exiting, scrolling and the end check stop, so Close is not reached again from
            // here.
            if (IsExiting)
            {
                return;
            }

            // Scaling by the frame's elapsed seconds keeps the speed independent of frame rate;
            // e.g. 60 units per second over a 1/60 s frame adds 1 unit.
            m_fScroll += m_Settings.fScrollPerSecond * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The last line has gone once it is a whole line spacing above the top edge.
            if (GetLineY(m_CreditLines.Count - 1) < -ScreenMath.m_vLogicalScreenDims.Y / 2.0f - m_Settings.fLineSpacing)
            {
                // With no lines the check uses index -1, so the screen closes once the scroll
                // passes one logical screen height.
                Close();
            }
        }

        public override void DrawHelpGlyphs(SpriteBatch spriteBatch, GameTime gameTime)
        {
            HELPGLYPHS HelpGlyphs = new HELPGLYPHS();
            HelpGlyphs.Add(SharedGraphics.m_texButtonB, "Back");
            HELPER.DrawHelpGlyphs(spriteBatch, HelpGlyphs, TransitionAlpha);
        }

        /// <summary>
        /// Draws only the lines that are on the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Color color = GLOBALS.FontCreditsColor;
            color.A = TransitionAlpha;
            float fHalfHeight = ScreenMath.m_vLogicalScreenDims.Y / 2.0f;

            spriteBatch.Begin();
            for (int i = 0; i < m_CreditLines.Count; i++)
            {
                CREDITLINE line = m_CreditLines[i];
                Vector2 vPos = new Vector2(0, GetLineY(i));
                // The upper bound matches the close test in Update; any line lower than the bottom
                // edge is skipped too.
                if (vPos.Y < -fHalfHeight - m_Settings.fLineSpacing || vPos.Y > fHalfHeight)
                    continue;

                if (line.eJust == eFontJustification.Left)
                    vPos.X = -ScreenMath.m_vLogicalScreenDims.X / 2.0f * GLOBALS.fSafeAreaPercentage;

                SharedFonts.DrawString(spriteBatch, GLOBALS.FontCredits, line.sz, vPos, color, line.fSize * ScreenMath.ScaleFactorVs800(), line.eJust, false);
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
