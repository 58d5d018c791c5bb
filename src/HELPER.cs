using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagement
{
    /// <summary>
    /// Drawing, text, input, storage, purchase and settings helpers shared by every screen.
    /// Positions and sizes are in ScreenMath's logical units, with the origin at the screen's
    /// centre.
    /// </summary>
    static class HELPER
    {
        public static Random m_Random = new Random();

        #region Drawing

        /// <summary>
        /// Draws the texture fSize logical units wide, keeping its aspect ratio, centred on vPos,
        /// inside the caller's batch.
        /// </summary>
        public static void DrawSprite(SpriteBatch spriteBatch, Texture2D texture, float fSize, Vector2 vPos, float rotation, SpriteEffects effects, Color color)
        {
            Vector2 vCentre = ScreenMath.LogicalToScreenPoint(vPos);
            float fWidth = ScreenMath.LogicalToScreenSize(fSize);
            float fHeight = fWidth * texture.Height / texture.Width;
            Vector2 vOrigin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);

            spriteBatch.Draw(texture, new Rectangle((int)vCentre.X, (int)vCentre.Y, (int)fWidth, (int)fHeight), null, color, rotation, vOrigin, effects, 0);
        }

        /// <summary>
        /// Covers the logical screen with fSize squares of the texture, shifted diagonally by
        /// fCycleAmount of a tile so that it scrolls.
        /// </summary>
        public static void DrawTiledSpriteBackground(SpriteBatch spriteBatch, Texture2D texture, float fSize, float fCycleAmount, bool bBeginEnd)
        {
            Vector2 vHalfScreen = ScreenMath.m_vLogicalScreenDims / 2.0f;
            float fShift = fCycleAmount * fSize;

            if (bBeginEnd)
                spriteBatch.Begin();

            for (float x = -vHalfScreen.X - fSize + fShift; x < vHalfScreen.X + fSize; x += fSize)
            {
                for (float y = -vHalfScreen.Y - fSize + fShift; y < vHalfScreen.Y + fSize; y += fSize)
                {
                    spriteBatch.Draw(texture, ScreenMath.GetRectFromPointAndSize(new Vector2(x, y), fSize), Color.White);
                }
            }

            if (bBeginEnd)
                spriteBatch.End();
        }

        public static void DrawHelpGlyphs(SpriteBatch spriteBatch, HELPGLYPHS HelpGlyphs, float fAlpha)
        {
            DrawHelpGlyphs(spriteBatch, HelpGlyphs.m_Glyphs, GLOBALS.fStandardHelpGlyphButtonSize, GLOBALS.fStandardHelpGlyphTextScale, HelpGlyphs.vStartPositionAdjustment, fAlpha);
        }

        /// <summary>
        /// Draws a row of button icons, each followed by its label, from the left of the bottom of
        /// the safe area moved by vStart, at alpha fAlpha (0 to 255), in a batch of its own.
        /// </summary>
        public static void DrawHelpGlyphs(SpriteBatch spriteBatch, List<TEXTUREANDSTRING> Glyphs, float fButtonSize, float fTextScale, Vector2 vStart, float fAlpha)
        {
            SpriteFont font = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontHelpGlyphs);
            Color color = new Color(255, 255, 255, (byte)fAlpha);
            float fRealTextScale = fTextScale * ScreenMath.ScaleFactorVs800();
            Vector2 vPos = new Vector2(-ScreenMath.m_vLogicalScreenDims.X / 2.0f, ScreenMath.m_vLogicalScreenDims.Y / 2.0f) * GLOBALS.fSafeAreaPercentage + vStart;
            vPos.Y -= fButtonSize / 2.0f;

            spriteBatch.Begin();
            foreach (TEXTUREANDSTRING Glyph in Glyphs)
            {
                DrawSprite(spriteBatch, Glyph.tex, fButtonSize, vPos + new Vector2(fButtonSize / 2.0f, 0), 0, SpriteEffects.None, color);
                vPos.X += fButtonSize;

                Vector2 vTextSize = ScreenMath.ScreenToLogical(font.MeasureString(Glyph.sz) * fRealTextScale);
                SharedFonts.DrawString(spriteBatch, GLOBALS.FontHelpGlyphs, Glyph.sz, vPos - new Vector2(0, vTextSize.Y / 2.0f), color, fRealTextScale, eFontJustification.Left, false);
                vPos.X += vTextSize.X + fButtonSize * (GLOBALS.fHelpGlyphExtraSpacingFactor - 1.0f);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the title and value of a running test and presents that frame at once, since the
        /// whole test runs inside one Update.
        /// </summary>
        public static void RenderTestingScreen(SpriteBatch spriteBatch, string szTitle, string szValue)
        {
            float fScale = GLOBALS.fLoadingScreenTextSize * ScreenMath.ScaleFactorVs800();

            GLOBALS.GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            SharedFonts.DrawString(spriteBatch, GLOBALS.FontLoadingScreen, szTitle, new Vector2(0, -10), GLOBALS.FontLoadingScreenColor, fScale, eFontJustification.Center, false);
            SharedFonts.DrawString(spriteBatch, GLOBALS.FontLoadingScreen, szValue, new Vector2(0, 10), GLOBALS.FontLoadingScreenColor, fScale, eFontJustification.Center, false);
            spriteBatch.End();
            GLOBALS.GraphicsDevice.Present();
        }

        #endregion

        #region Text

        /// <summary>
        /// The text with each character that the font can't draw replaced by '?', so that drawing
        /// never throws.
        /// </summary>
        public static string GetCleanedText(string szText, SpriteFont font)
        {
            StringBuilder sb = new StringBuilder(szText.Length);
            foreach (char c in szText)
            {
                sb.Append(c == '\n' || font.Characters.Contains(c) ? c : '?');
            }
            return sb.ToString();
        }

        public static bool StringsAreIdenticalI(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        #endregion

        #region Input

        public static bool IsButtonDown(ref GamePadState state, Buttons button)
        {
            return state.IsButtonDown(button);
        }

        public static bool IsButtonUp(ref GamePadState state, Buttons button)
        {
            return state.IsButtonUp(button);
        }

        #endregion

        #region Storage

        public static long GetStorageDeviceTotalSpace(StorageDevice storageDevice)
        {
            return storageDevice == null ? 0 : storageDevice.TotalSpace;
        }

        public static long GetStorageDeviceFreeSpace(StorageDevice storageDevice)
        {
            return storageDevice == null ? 0 : storageDevice.FreeSpace;
        }

        /// <summary>
        /// Makes the test folder in the game's container; a failure is left for the test itself
        /// to report.
        /// </summary>
        public static void SetUpAbstractionFolder(StorageDevice storageDevice)
        {
            try
            {
                StorageContainer container;
                Directory.CreateDirectory(GetFullPathFromFilename(storageDevice, "", out container));
                container.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the container titled with the game's name; the caller disposes it.
        /// </summary>
        public static string GetFullPathFromFilename(StorageDevice storageDevice, string szFilename, out StorageContainer container)
        {
            container = storageDevice.OpenContainer(GLOBALS.szGameName);
            return Path.Combine(container.Path, GLOBALS.TestParams.m_szStorageAbstractionFolder, szFilename);
        }

        /// <summary>
        /// The opened stream, or null when the file can't be opened.
        /// </summary>
        public static FileStream TryToOpenFileStream(string szPath, FileMode mode)
        {
            try
            {
                return new FileStream(szPath, mode);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Purchase

        public static void PostBuyScreen(ScreenManager screenManager, PlayerIndex playerIndex)
        {
            screenManager.AddScreen(new BuyScreen(), playerIndex);
        }

        /// <summary>
        /// Shows the marketplace and returns true when the gamer signed in on that pad may buy
        /// content; otherwise returns false.
        /// </summary>
        public static bool ShowMarketplaceUIForSignedInGamerOrNot(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            if (gamer == null || !gamer.Privileges.AllowPurchaseContent)
            {
                return false;
            }

            Guide.ShowMarketplace(playerIndex);
            return true;
        }

        #endregion

        #region Settings

        /// <summary>
        /// An argument "Name=Value" whose name is szSettingName, ignoring case, sets szValue and
        /// returns true; anything else returns false and leaves szValue alone.
        /// </summary>
        public static bool ParseArgumentForSetting(string szArgument, string szSettingName, ref string szValue)
        {
            string[] szParts = szArgument.Split(new char[] { '=' }, 2);
            if (szParts.Length != 2 || !StringsAreIdenticalI(szParts[0], szSettingName))
            {
                return false;
            }

            szValue = szParts[1];
            return true;
        }

        /// <summary>
        /// As above, for a value that is a whole number.
        /// </summary>
        public static bool ParseArgumentForSetting(string szArgument, string szSettingName, ref int iValue)
        {
            string szValue = "";
            int iParsed;
            if (!ParseArgumentForSetting(szArgument, szSettingName, ref szValue) || !int.TryParse(szValue, out iParsed))
            {
                return false;
            }

            iValue = iParsed;
            return true;
        }

        /// <summary>
        /// The setting's value from the first argument that gives it, or "" when none does.
        /// </summary>
        public static string FindParamValueFromCommandLine(string[] szArguments, string szSettingName)
        {
            string szValue = "";
            foreach (string szArgument in szArguments)
            {
                if (ParseArgumentForSetting(szArgument, szSettingName, ref szValue))
                {
                    break;
                }
            }
            return szValue;
        }

        public static string[] ReadAllLines(string szPath)
        {
            return File.ReadAllLines(szPath);
        }

        #endregion
    }
}
