/*
 * Shows a five-row read-only menu of console settings: culture name and code, display resolution,
 * refresh rate and whether the display is widescreen. The constructor adds the rows once as stubs.
 * Every Update rewrites their descriptions and values from CultureInfo.CurrentCulture and the
 * default GraphicsAdapter's current display mode before the base menu update runs. The only help
 * glyph offered is exit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Globalization;

namespace GameStateManagement
{
    class SystemInfoScreen : MenuScreenColumns
    {
        public SystemInfoScreen() : base(GLOBALS.szMiscInfo, GLOBALS.fSystemInfoMenuTitleScale, GLOBALS.SystemInfoMenuTextScale)
        {
            AddAllMenuEntries();

            SetPointer(SharedGraphics.m_ArrowCropped, 5.0f);

            TiledSpriteBackgroundDesc = new TiledSpriteBackgroundDesc(SharedGraphics.m_SystemInfoBackground, GLOBALS.fSystemInfoBackgroundSize,
                GLOBALS.fSystemInfoMSBetweenBackgroundCycles);
        }

        void AddAllMenuEntries()
        {
            // These labels are the same text that UpdateMenuEntries passes to SetMenuEntry.
            AddMenuEntryStub("Culture Name");
            AddMenuEntryStub("Culture Abbreviation");
            AddMenuEntryStub("Display Resolution");
            AddMenuEntryStub("Refresh Rate");
            AddMenuEntryStub("Widescreen");
        }

        void UpdateMenuEntries()
        {
            GraphicsAdapter Adapter = GraphicsAdapter.DefaultAdapter;

            string szRefreshRate;
            // A refresh rate of 0 is shown as Default; otherwise a rate of 60 shows as 60Hz.
            if (Adapter.CurrentDisplayMode.RefreshRate == 0)
            {
                szRefreshRate = "Default";
            }
            else
            {
                szRefreshRate = Adapter.CurrentDisplayMode.RefreshRate + "Hz";
            }

            SetMenuEntry("Culture Name", "Your console's language setting", CultureInfo.CurrentCulture.EnglishName);
            SetMenuEntry("Culture Abbreviation", "Four-letter language code", CultureInfo.CurrentCulture.Name);
            // Formatted as width x height, for example 1280x720.
            SetMenuEntry("Display Resolution", "The size of your console's output image", Adapter.CurrentDisplayMode.Width + "x" + Adapter.CurrentDisplayMode.Height);
            SetMenuEntry("Refresh Rate", "How often the current output image is sent to your TV", szRefreshRate);
            SetMenuEntry("Widescreen", "Is your console in a widescreen mode?", Adapter.IsWideScreen ? "Yes" : "No");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Refreshed on every update, so the values follow the current settings while the
            // screen is open.
            UpdateMenuEntries();

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

 
        public override void DrawHelpGlyphs(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Nothing is drawn while the menu is fully hidden.
            if (m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible)
                return;

            HELPGLYPHS HelpGlyphs = new HELPGLYPHS();
            HelpGlyphs.Add(SharedGraphics.m_texButtonB, "Exit");
            HelpGlyphs.vStartPositionAdjustment = new Vector2(0, -6);
            HELPER.DrawHelpGlyphs(spriteBatch, HelpGlyphs, GetAlphaAsFloat());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }


    }
}
