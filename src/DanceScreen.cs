/*
 * Builds the top-level menu of throughput tests, input and miscellaneous info, About, an optional
 * purchase entry and Exit, and most entries respond by pushing another screen onto the
 * ScreenManager. The constructor fills MenuEntries, and the first Update runs DeferredInit, which
 * does the first trial-license check and makes the menu visible. Later Updates repeat that check
 * while the screen is active and drop the purchase entry when a change is reported. HandleInput
 * filters controller buttons before MenuScreen sees them and routes Back to an exit confirmation.
 * Draw adds a fade to black while the screen transitions.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
#endregion

namespace GameStateManagement
{
    class DanceScreen : MenuScreen
    {
        #region Fields

        MenuEntry meTestDeviceSpeedRead;
        MenuEntry meTestDeviceSpeedWrite;
        MenuEntry meSystemInfo;
        MenuEntry meInputInfo;
        MenuEntry meCredits;
        MenuEntry meBuyScreen;
        MenuEntry meExit;

        #endregion

        #region Initialization

        /// <summary>
        /// Tracks whether DeferredInit has run. m_InitializationState needs no initializer because
        /// WaitingForDeferredInit is the enum's zero value, which is the default a new field holds.
        /// </summary>
        private enum InitializationState
        {
            WaitingForDeferredInit,
            Active
        };

        private InitializationState m_InitializationState;

        public DanceScreen()
            : base(GLOBALS.szGameName, GLOBALS.fTitleScale, GLOBALS.fMainDanceMenuScale)
        {
            // The screen takes 1 second to come on and half a second to go off. These durations
            // drive TransitionPosition and TransitionAlpha, which Draw uses for its fade.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Entries are created during construction, so MenuEntries is complete before the
            // screen is added to a ScreenManager or updated.
            InitMenu();

            AutoFadeOut = false;

            this.TiledSpriteBackgroundDesc = new TiledSpriteBackgroundDesc(SharedGraphics.m_StainedGlass, GLOBALS.fMainMenuBackgroundSize, GLOBALS.fMainMenuMSBetweenBackgroundCycles);
        }

        /// <summary>
        /// Called once from the first Update rather than from the constructor, so the first trial
        /// check and showing the menu happen only once the screen is running. Setting Active stops
        /// Update from calling it again.
        /// </summary>
        private void DeferredInit()
        {
            HandleTrialModeChanged();

            m_InitializationState = InitializationState.Active;
            m_MenuVisibilityState.SetState(MenuVisibilityState.Visible);
        }

        private void InitMenu()
        {
            TrialMode.GameHasBeenInitialized = true;

            //
            // Test Menu
            //

            // "Test Device Speed (Write)" menu entry

            meTestDeviceSpeedWrite = new MenuEntry(GLOBALS.szWriteSpeed);
            meTestDeviceSpeedWrite.Selected += meTestDeviceSpeedWriteSelected;
            meTestDeviceSpeedWrite.HelpText = "Test the write speed of your storage devices";
            MenuEntries.Add(meTestDeviceSpeedWrite);

            // "Test Device Speed (Read)" menu entry

            meTestDeviceSpeedRead = new MenuEntry(GLOBALS.szReadSpeed);
            meTestDeviceSpeedRead.Selected += meTestDeviceSpeedReadSelected;
            meTestDeviceSpeedRead.HelpText = "Test the read speed of your storage devices";
            MenuEntries.Add(meTestDeviceSpeedRead);

            // Input Info

            meInputInfo = new MenuEntry(GLOBALS.szInputInfo);
            meInputInfo.Selected += meInputInfoSelected;
            meInputInfo.HelpText = "View details on input devices";
            MenuEntries.Add(meInputInfo);

            // Misc Info

            meSystemInfo = new MenuEntry(GLOBALS.szMiscInfo);
            meSystemInfo.Selected += meSystemInfoSelected;
            meSystemInfo.HelpText = "View some of your console's miscellaneous settings";
            MenuEntries.Add(meSystemInfo);

            // "Credits" menu entry

            meCredits = new MenuEntry("About");
            meCredits.Selected += meCreditsSelected;
            meCredits.HelpText = "See who contributed to " + GLOBALS.szGameName;
            MenuEntries.Add(meCredits);

            // The purchase entry is built and added only when trial mode holds at construction;
            // otherwise meBuyScreen stays null.
            if (TrialMode.IsTrialMode)
            {
                meBuyScreen = new MenuEntry("Purchase Full Version");
                meBuyScreen.Selected += meBuyScreenTestSelected;
                meBuyScreen.HelpText = "Test small storage devices!";
                MenuEntries.Add(meBuyScreen);
            }

            // "Exit" menu entry

            meExit = new MenuEntry("Exit");
            meExit.Selected += meExitSelected;
            meExit.HelpText = "Exit to the Xbox 360 Dashboard";
            MenuEntries.Add(meExit);

            UpdateDynamicMenuText();
        }

        private void UpdateDynamicMenuText()
        {
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Pushes a DeviceSpeedGameScreen controlled by the selecting player. The read entry passes
        /// true and the write entry below passes false, which is the only difference between the
        /// two handlers.
        /// </summary>
        private void meTestDeviceSpeedReadSelected(object sender, PlayerIndexEventArgs e)
        {
            SharedSounds.PlayCue("MenuSelect");
            DeviceSpeedGameScreen screen = new DeviceSpeedGameScreen(true);
            this.ScreenManager.AddScreen(screen, e.PlayerIndex);
        }

        private void meTestDeviceSpeedWriteSelected(object sender, PlayerIndexEventArgs e)
        {
            SharedSounds.PlayCue("MenuSelect");
            DeviceSpeedGameScreen screen = new DeviceSpeedGameScreen(false);
            this.ScreenManager.AddScreen(screen, e.PlayerIndex);
        }

        private void meSystemInfoSelected(object sender, PlayerIndexEventArgs e)
        {
            SharedSounds.PlayCue("MenuSelect");
            SystemInfoScreen screen = new SystemInfoScreen();
            this.ScreenManager.AddScreen(screen, e.PlayerIndex);
        }

        private void meInputInfoSelected(object sender, PlayerIndexEventArgs e)
        {
            SharedSounds.PlayCue("MenuSelect");
            InputInfoScreen screen = new InputInfoScreen();
            this.ScreenManager.AddScreen(screen, e.PlayerIndex);
        }

        /// <summary>
        /// Does nothing once trial mode has ended. If HELPER.ShowMarketplaceUIForSignedInGamerOrNot
        /// returns false, a message box saying this controller's profile cannot purchase is pushed
        /// for the same player.
        /// </summary>
        private void meBuyScreenTestSelected(object sender, PlayerIndexEventArgs e)
        {
            if (TrialMode.IsTrialMode == true)
            {
                if (!HELPER.ShowMarketplaceUIForSignedInGamerOrNot(e.PlayerIndex))
                {
                    this.ScreenManager.AddScreen(new MessageBoxScreen("Sorry, this controller's profile\ncannot purchase content"), e.PlayerIndex);
                }
            }
        }

        private void meHideMenuSelected(object sender, PlayerIndexEventArgs e)
        {
            m_MenuVisibilityState.SetState(MenuVisibilityState.Invisible);
        }

        void meCalledWhenCreditsScreenExits(object sender, EventArgs e)
        {
        }
       
        /// <summary>
        /// Event handler for when the Credits menu entry is selected.
        /// </summary>
        void meCreditsSelected(object sender, PlayerIndexEventArgs e)
        {
            SharedSounds.PlayCue("MenuSelect");
            CreditsScreen screen = new CreditsScreen();
            screen.MenuItemChosen += meCalledWhenCreditsScreenExits;
            // Unlike the other entries, the credits screen is added with a null controlling player
            // instead of e.PlayerIndex, and its MenuItemChosen is wired to an empty handler.
            this.ScreenManager.AddScreen(screen, null);
        }

        /// <summary>
        /// Choice indexes follow the order in which PopExitGameMenu adds entries. Index 0 is
        /// "Return to ..." and just returns, and -1 is ignored. Any other index, here 1 for "Exit
        /// To Dashboard", ends the game through GLOBALS.Game.Exit.
        /// </summary>
        void ExitGameHandler(object sender, GenericMenuChoiceEventArgs a)
        {
            if (a.ChoiceIndex != -1)
            {
                switch (a.ChoiceIndex)
                {
                    case 0:
                        return;
                }
                GLOBALS.Game.Exit();
            }
        }
        /// <summary>
        /// Pushes a two-choice exit confirmation whose result reaches ExitGameHandler. In trial
        /// mode, HELPER.PostBuyScreen is then called for the same player, after the choices screen
        /// has been added.
        /// </summary>
        void PopExitGameMenu(object sender, PlayerIndex p)
        {
            PopListOfChoicesScreen ListOfChoicesScreen = new PopListOfChoicesScreen("Exit");
            ListOfChoicesScreen.AddMenuEntry("Return to " + GLOBALS.szGameName, "Return to " + GLOBALS.szGameName, null);
            ListOfChoicesScreen.AddMenuEntry("Exit To Dashboard", "Exit to the Xbox 360 Dashboard", null);
            ListOfChoicesScreen.MenuItemChosen += ExitGameHandler;
            this.ScreenManager.AddScreen(ListOfChoicesScreen, p);
            if (TrialMode.IsTrialMode)
            {
                HELPER.PostBuyScreen(this.ScreenManager, p);
            }
        }
        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void meExitSelected(object sender, PlayerIndexEventArgs e)
        {
            this.PopExitGameMenu(sender, e.PlayerIndex);
        }

        #endregion

        //
        // Load/Unload
        //

        #region Load/Unload

        public override void LoadContent()
        {
            // Sound content loads here. Until it does, SharedSounds.PlayCue silently does nothing,
            // so the menu's select cues stay quiet.
            SharedSounds.LoadContent(GLOBALS.ContentManager);

            // ResetElapsedTime tells the XNA game loop not to catch up for the time spent loading,
            // so the next Update does not see a long elapsed time.
            this.ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
        }

        #endregion

        #region Update and Handle Input

        /// <summary>
        /// When TrialMode.HandleTrialModeChanged reports a change, the purchase entry is removed
        /// and the selection is reset to 0, so selectedEntry cannot point past the shorter list.
        /// For example, in trial mode there are seven entries with Exit at index 6; after removal
        /// only indexes 0 to 5 remain.
        /// </summary>
        private void HandleTrialModeChanged()
        {
            if (TrialMode.HandleTrialModeChanged())
            {
                MenuEntries.Remove(meBuyScreen);

                this.selectedEntry = 0;
                UpdateDynamicMenuText();
            }
        }

        /// <summary>
        /// On the first call, DeferredInit runs before base.Update. The trial check that follows is
        /// skipped whenever IsActive is false after base.Update.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            if (m_InitializationState == InitializationState.WaitingForDeferredInit)
            {
                DeferredInit();
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!IsActive)
            {
                return;
            }

            HandleTrialModeChanged();
        }

        /// <summary>
        /// Filters controller input before MenuScreen sees it. A new B press is consumed with no
        /// action, and Back sets bExitGame. A new press of Y, X, either shoulder or either stick
        /// click is also consumed, and base.HandleInput runs only when none of these is newly
        /// pressed. The &amp;&amp; chain stops at the first pressed button, so when bExitGame is
        /// set, playerIndex comes from the Back check.
        /// </summary>
        private void HandleControllerInput(InputState input)
        {
            PlayerIndex playerIndex;
            bool bExitGame = false;

            if (!input.IsNewButtonPress(Buttons.B, ControllingPlayer, out playerIndex))
            {
                if (input.IsNewButtonPress(Buttons.Back, ControllingPlayer, out playerIndex))
                {
                    bExitGame = true;
                }
                else
                    if (!input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out playerIndex) &&
                        !input.IsNewButtonPress(Buttons.X, ControllingPlayer, out playerIndex) &&
                        !input.IsNewButtonPress(Buttons.RightShoulder, ControllingPlayer, out playerIndex) &&
                        !input.IsNewButtonPress(Buttons.LeftShoulder, ControllingPlayer, out playerIndex) &&
                        !input.IsNewButtonPress(Buttons.RightStick, ControllingPlayer, out playerIndex) &&
                        !input.IsNewButtonPress(Buttons.LeftStick, ControllingPlayer, out playerIndex))
                    {
                        base.HandleInput(input);
                    }
            }

            if (bExitGame)
            {
                this.PopExitGameMenu(this, playerIndex);
            }

            input.EnableButtons();
        }

        public override void HandleInput(InputState input)
        {
            HandleControllerInput(input);
        }

        #endregion

        #region Draw

        public void DrawHelp()
        {
            MenuVisibilityState MenuState = m_MenuVisibilityState.GetState();
            switch (MenuState)
            {
                case MenuVisibilityState.Invisible:
                    // none now! no special text
                    break;
            }
        }

        /// <summary>
        /// Draws the first screen.
        /// </summary>                       
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

            base.Draw(gameTime);

            DrawHelp();

            // TransitionPosition above 0 means the screen is not fully on. The fade value is 255
            // minus TransitionAlpha, so alpha 200 gives 55 and a fully shown screen at 255 gives
            // 0. The fade is drawn after the menu, so it darkens the menu.
            if (TransitionPosition > 0)
            {
                this.ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }
        }
        #endregion
    }
}
