using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Base class for screens that contain a single centred column of menu entries. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// Index into menuEntries; up and down wrap around at both ends of the list.
        /// </summary>
        protected int selectedEntry = 0;

        /// <summary>
        /// While this state reports Invisible, both input and drawing are skipped.
        /// </summary>
        protected MENUVISIBILITYSTATE m_MenuVisibilityState = new MENUVISIBILITYSTATE(5000, 2000);

        private float m_fMenuEntryScale;
        private float m_fMenuTitleScale;
        private string menuTitle;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        protected bool AutoFadeOut
        {
            set { m_MenuVisibilityState.AutoFadeOut = value; }
            get { return m_MenuVisibilityState.AutoFadeOut; }
        }

        #endregion

        #region Initialization

        public MenuScreen(string p_menuTitle, float p_fMenuTitleScale, float p_fMenuEntryScale)
        {
            menuTitle = p_menuTitle;
            m_fMenuTitleScale = p_fMenuTitleScale;
            m_fMenuEntryScale = p_fMenuEntryScale;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible)
            {
                return;
            }

            bool bUp = input.IsMenuUp(ControllingPlayer);
            bool bDown = input.IsMenuDown(ControllingPlayer);

            if (bUp)
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (bDown)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            if ((bUp || bDown) && menuEntries.Count > 1)
            {
                SharedSounds.PlayCue("MenuMove");
            }

            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                SharedSounds.PlayCue("MenuBack");
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            m_MenuVisibilityState.Update();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(isSelected, gameTime);
            }
        }

        /// <summary>
        /// Draws the title at the top of the safe area and the entries centred beneath it; only
        /// an active menu shows its selection and that entry's help text.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible)
            {
                return;
            }

            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            float fAlpha = m_MenuVisibilityState.GetInfo().fMenuAlpha;
            // The menu slides in from below and out upwards.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2) * (ScreenState == ScreenState.TransitionOn ? 32.0f : -32.0f);

            SpriteFont titleSpriteFont = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMainMenuTitle);
            float fHeightOfTitleFont = ScreenMath.ScreenToLogicalSize(titleSpriteFont.LineSpacing * m_fMenuTitleScale * ScreenMath.ScaleFactorVs800());
            Vector2 position = new Vector2(0, -ScreenMath.m_vLogicalScreenDims.Y / 2.0f * GLOBALS.fSafeAreaPercentage + transitionOffset);
            Color color = new Color(255, 255, 255, (byte)(TransitionAlpha * fAlpha));

            spriteBatch.Begin();

            SharedFonts.DrawString(spriteBatch, GLOBALS.FontMainMenuTitle, menuTitle, position, color, m_fMenuTitleScale * ScreenMath.ScaleFactorVs800(), eFontJustification.Center, false);

            position.Y += fHeightOfTitleFont * GLOBALS.fExtraMenuSpaceFactor;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.SetScale(m_fMenuEntryScale);
                menuEntry.Draw(ScreenManager, position,
                               isSelected ? GLOBALS.FontColorMenuEntrySelected : GLOBALS.FontColorMenuEntryUnselected,
                               TransitionAlpha, fAlpha, eFontJustification.Center, isSelected, true, gameTime);

                position.Y += GLOBALS.fExtraMenuSpaceFactor * ScreenMath.ScreenToLogicalSize(menuEntry.GetHeight());
            }

            spriteBatch.End();
        }

        #endregion
    }
}
