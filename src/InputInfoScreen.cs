/*
 * Shows a read-only table of gamepad capabilities for all four player slots. The constructor adds
 * six rows per player, a header plus five capability rows, for 24 stub entries. Every Update then
 * rewrites their descriptions and values from GamePad.GetCapabilities before the base menu update
 * runs, so connecting or disconnecting a controller shows up while the screen is open. The help
 * bar offers page up, page down and exit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    class InputInfoScreen : MenuScreenColumns
    {
        /// <summary>
        /// Prefix of each player's header row. Both the constructor and SetMenuEntries build the
        /// row text from it, which keeps the two in step.
        /// </summary>
        private string szInputDeviceBase  = "Input Device ";

        public InputInfoScreen() : base(GLOBALS.szInputInfo, GLOBALS.fInputInfoMenuTitleScale, GLOBALS.InputInfoMenuTextScale)
        {

            SetPointer(SharedGraphics.m_ArrowCropped, 5.0f);


            TiledSpriteBackgroundDesc = new TiledSpriteBackgroundDesc(SharedGraphics.m_InputInfoBackground, GLOBALS.fInputInfoBackgroundSize,
                GLOBALS.fInputInfoMSBetweenBackgroundCycles);

            // PlayerIndex.One is 0, so the loop runs four times and iPlayerNumber goes from 1 to
            // 4.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                int iPlayerNumber = 1 + (int)i;

                string szDevice = szInputDeviceBase + iPlayerNumber;
                AddMenuEntryStub(szDevice);

                // These labels are the exact text that SetMenuEntries later passes to
                // SetMenuEntry, for example "(2) Has Voice Support" for the second player.
                AddMenuEntryStub("(" + iPlayerNumber + ") Is Connected");
                AddMenuEntryStub("(" + iPlayerNumber + ") Type");
                AddMenuEntryStub("(" + iPlayerNumber + ") Has Right Vibration");
                AddMenuEntryStub("(" + iPlayerNumber + ") Has Left Vibration");
                AddMenuEntryStub("(" + iPlayerNumber + ") Has Voice Support");
            }

        }

        void SetMenuEntries()
        {
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                int iPlayerNumber = 1 + (int)i;
                // Queried on every call, so the rows reflect each controller as it is in the
                // current frame.
                GamePadCapabilities Cap = GamePad.GetCapabilities(i);

                string szDevice = szInputDeviceBase + iPlayerNumber;
                SetMenuEntry(szDevice, "Device " + iPlayerNumber, "");

                SetMenuEntry("(" + iPlayerNumber + ") Is Connected", "Is device connected?", Cap.IsConnected.ToString());

                // A disconnected slot shows N/A in the four detail rows instead of its reported
                // type and motor and voice flags.
                if (Cap.IsConnected)
                {
                    SetMenuEntry("(" + iPlayerNumber + ") Type", "Type of device", Cap.GamePadType.ToString());
                    SetMenuEntry("(" + iPlayerNumber + ") Has Right Vibration", "Contains a vibration motor on the right side", Cap.HasRightVibrationMotor.ToString());
                    SetMenuEntry("(" + iPlayerNumber + ") Has Left Vibration", "Contains a vibration motor on the left side", Cap.HasLeftVibrationMotor.ToString());
                    SetMenuEntry("(" + iPlayerNumber + ") Has Voice Support", "Supports voice chat devices", Cap.HasVoiceSupport.ToString());
                }
                else
                {
                    SetMenuEntry("(" + iPlayerNumber + ") Type", "Type of device", "N/A");
                    SetMenuEntry("(" + iPlayerNumber + ") Has Right Vibration", "Contains a vibration motor on the right side", "N/A");
                    SetMenuEntry("(" + iPlayerNumber + ") Has Left Vibration", "Contains a vibration motor on the left side", "N/A");
                    SetMenuEntry("(" + iPlayerNumber + ") Has Voice Support", "Supports voice chat devices", "N/A");
                }

            }
        }

        void ItemSelectedHandler(object sender, PlayerIndexEventArgs e)
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Values are written before base.Update, so the menu works with this frame's data.
            SetMenuEntries();

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void DrawHelpGlyphs(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Nothing is drawn while the menu is fully hidden.
            if (m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible)
                return;

            HELPGLYPHS HelpGlyphs = new HELPGLYPHS();
            HelpGlyphs.Add(SharedGraphics.m_texButtonLeftTrigger, "Page Up");
            HelpGlyphs.Add(SharedGraphics.m_texButtonRightTrigger, "Page Down");
            HelpGlyphs.Add(SharedGraphics.m_texButtonB, "Exit");

            // Moves the start of the glyph row 6 up from its default place.
            HelpGlyphs.vStartPositionAdjustment = new Vector2(0, -6);
            // Passing the menu's alpha makes the glyphs fade together with the menu.
            HELPER.DrawHelpGlyphs(spriteBatch, HelpGlyphs, GetAlphaAsFloat());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }


    }
}
