/*
 * Holds the program's shared state and tuning values as static members of one class. These include
 * references to the game, test settings, graphics device, content manager and shared graphics,
 * plus per-screen fonts, colors, scales, labels and background timings. Screens read these
 * directly; DanceScreen, for instance, takes its title, menu scale, entry labels and background
 * settings from here. Most values are const or readonly, but several strings and numbers are plain
 * mutable statics. A few initializers read fields declared earlier, so their textual order
 * matters.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using System.Globalization;

#endregion

namespace GameStateManagement
{
    class GLOBALS
    {
        /// <summary>
        /// These references have no initializer, so they are null until something assigns them.
        /// Code such as DanceScreen's exit handler, which calls GLOBALS.Game.Exit, needs that
        /// assignment to have happened first.
        /// </summary>
        public static GameStateManagementGame Game;
        public static TESTSETTINGSMANAGER TestSettingsManager;
        public static TESTSETTINGSMANAGER.PARAMS TestParams;
        public static GraphicsDevice GraphicsDevice;
        public static ContentManager ContentManager;
        public static SharedGraphics SharedGraphics;

        public static int iMainThreadProcessorAffinity = 1;

        /// <summary>
        /// Screens lay out in a logical space 200 units wide. The height stays 0 until the game's
        /// Initialize sets it from the back buffer's aspect ratio.
        /// </summary>
        public const float fLogicalScreenWidth = 200f;
        public static float fLogicalScreenHeight = 0f;

        public const uint uiGamerTagLength = 16;

        /// <summary>
        /// szAlphabet holds the 26 lowercase letters and szAllLettersAndDigits the 62 characters
        /// a-z, A-Z and 0-9. Both are mutable statics rather than const.
        /// </summary>
        public static string szAlphabet = "abcdefghijklmnopqrstuvwxyz";
        public static string szAllLettersAndDigits = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        public static string szTestFileName = "test.bin";

        public static double fDefaultMenuDelayLR = 250;     // .25 seconds before repeating after initial L/R press
        public static int iDefaultAutoRepeatFrequency = 3;   // wait x frames before repeating

        /// <summary>
        /// Readonly statics are read from the field at run time, while the const members of this
        /// class are copied into each use when compiled.
        /// </summary>
        public static readonly int iDefaultScrollWindowSize = 12;
        public static readonly float fMenuScaleAddForSelected = .1f;

        /// <summary>
        /// PictureMode runs from Default at 0 to MAX at 9, giving ten values.
        /// </summary>
        public enum PictureMode
        {
            Default = 0,
            Black,
            Red,
            Orange,
            Yellow,
            Green,
            Blue,
            Purple,
            Gray,
            MAX
        };

        /// <summary>
        /// Holds one color per PictureMode value, MAX included, in the same order, so indexing with
        /// (int)mode gives black for Default, Black and MAX. Adding a mode before MAX means
        /// inserting a color at the matching position.
        /// </summary>
        public readonly static Color[] PictureModeColors = 
        {
            Color.Black,
            Color.Black,
            Color.Red,
            Color.Orange,
            Color.Yellow,
            Color.Green,
            Color.Blue,
            Color.Purple,
            Color.Gray,
            Color.Black
        };

        public static DebugMsgListComponent g_DebugScreenTextComponent = null;
        public static ErrorComponent g_ErrorComponent = null;

        public static bool bGameEnded=false;

        public static int iLogLevel = 2;

        /// <summary>
        /// Static initializers run in textual order, so DEGTORAD can read M_PI only because M_PI is
        /// declared first. 3.141592 / 180 gives about 0.0174533 radians per degree; placed above
        /// M_PI, DEGTORAD would be computed from 0.
        /// </summary>
        public static float M_PI = 3.141592f;
        public static float DEGTORAD = M_PI / 180f;

        public static float fDeadZone = 0.50f;  // default

        /// <summary>
        /// fColumnValues further down is computed from this value during static initialization, so
        /// changing it also moves that column.
        /// </summary>
        public static float fSafeAreaPercentage = 0.80f;

        public static float fHelpTextSize = 0.20f;

        public const string szBack = "Go back to previous menu";  // "Back", changed to verbose format


        // Main menu strings
        public const float fExtraMenuSpaceFactor = 1.2f;
        /// <summary>
        /// Used as DanceScreen's title, in the About entry's help text and in the exit popup's
        /// "Return to" entry.
        /// </summary>
        static public readonly String szGameName = "Console Info";

        public static readonly eFonts FontHelpGlyphs = eFonts.Pescadero_Bold;

        public const float fHelpGlyphExtraSpacingFactor = 1.5f;
        public const float fStandardHelpGlyphButtonSize = 7;
        public const float fStandardHelpGlyphTextScale = 0.2f;

        public static Vector2 vSpeedBarSize = new Vector2(50, 10);
        /// <summary>
        /// An alpha of 128 out of 255 makes the speed bar background white at about half opacity.
        /// </summary>
        public static Color cSpeedBarBackground = new Color(255, 255, 255, 128);

        //
        // Loading Screen
        //

        public static readonly eFonts FontLoadingScreen = eFonts.Pescadero_Bold;
        public static readonly Color FontLoadingScreenColor = Color.White;
        static public readonly float fLoadingScreenScale = 0.20f;

        //
        // FontClass
        //

        public static readonly eFonts FontForFontClass = eFonts.Miramonte_Bold;
        public static readonly Color FontForFontClassColor = Color.White;

        //
        // Credits
        //

        public static readonly eFonts FontCredits = eFonts.Pescadero_Bold;
        public static readonly Color FontCreditsColor = Color.White;
        public static readonly eFonts FontCreditsHelp = eFonts.Miramonte_Bold;

        //
        // Menu Entry Text For All Menus
        //

        public static readonly eFonts FontMenuEntryText = eFonts.Pescadero_Bold;
        public static readonly Color FontColorMenuEntryUnselected = Color.White;
        public static readonly Color FontColorMenuEntryUnselectedDisabled = Color.Gray;
        public static readonly Color FontColorMenuEntrySelected = Color.Yellow;
        public static readonly Color FontColorMenuEntrySelectedDisabled = Color.DarkGoldenrod;

        //
        // MainMenu Screen
        //

        public static readonly eFonts FontMainMenuTitle = eFonts.Pescadero_Bold;
        /// <summary>
        /// fTitleScale and fMainDanceMenuScale are the title and entry scales DanceScreen passes to
        /// its MenuScreen base. fTitleScale is also copied into fPopupTitleMenuScale.
        /// </summary>
        public static readonly float fTitleScale = .45f;
        static public readonly float fLoadingScreenTextSize = 0.6f;
        static public readonly float fMainDanceMenuScale = .25f;
        /// <summary>
        /// DanceScreen hands these two values to its TiledSpriteBackgroundDesc; 4000 ms is 4
        /// seconds between background cycles.
        /// </summary>
        public static readonly float fMainMenuBackgroundSize = 100;
        public static readonly float fMainMenuMSBetweenBackgroundCycles = 4000;

        //
        // PopupMenu Screen
        //

        public static readonly float fPopupTitleMenuScale = GLOBALS.fTitleScale;
        public static readonly float fPopupChoicesMenuScale = .25f;
        
        //
        // DeviceInfo Screens
        //

        public static string szDeviceInfo = "Storage Device";
        static public readonly float fDeviceInfoMenuTitleScale = 0.4f;
        static public readonly float DeviceInfoMenuTextScale = 0.25f;
        public static readonly float fDeviceInfoBackgroundSize = 200;
        public static readonly float fDeviceInfoMSBetweenBackgroundCycles = 12000;

        //
        // CPUInfo Screens
        //
        public static string szCPUInfo = "CPU";
        static public readonly float fCPUInfoMenuTitleScale = 0.3f;
        static public readonly float CPUInfoMenuTextScale = 0.18f;
        public static readonly float fCPUInfoBackgroundSize = 60;
        public static readonly float fCPUInfoMSBetweenBackgroundCycles = 3000;

        //
        // SystemInfo Screens
        //

        public static string szMiscInfo = "Miscellaneous";
        static public readonly float fSystemInfoMenuTitleScale = 0.4f;
        static public readonly float SystemInfoMenuTextScale = 0.2f;
        public static readonly float fSystemInfoBackgroundSize = 200;
        public static readonly float fSystemInfoMSBetweenBackgroundCycles = 12000;

        //
        // InputInfo Screens
        //

        public static string szInputInfo = "Input Devices";
        static public readonly float fInputInfoMenuTitleScale = 0.4f;
        static public readonly float InputInfoMenuTextScale = 0.18f;
        public static readonly float fInputInfoBackgroundSize = 100;
        public static readonly float fInputInfoMSBetweenBackgroundCycles = 8000;
        /// <summary>
        /// With fSafeAreaPercentage at 0.80, the first column works out to -100 × 0.80 = -80, and
        /// the second stays at 0.
        /// </summary>
        public static readonly float[] fColumnValues = { -100 * fSafeAreaPercentage, 0 };

        //
        // Misc Screens
        //
        public static readonly eFonts FontMessageBoxScreen = eFonts.Pescadero_Bold;
        static public readonly float fMessageBoxScale = 0.3f;

        // 
        // Start Screens
        //

        public static readonly eFonts FontErrorNotSignedIn = eFonts.Pescadero_Bold;

        // 
        // Debug and Score Screens
        //

        static public readonly eFonts FontDebugErrorText = eFonts.Pescadero_Bold;
        static public readonly eFonts FontDebugMsgListComponent = eFonts.Gamefont;

        public const float fDebugTextX = 0f;
        public const float fDebugTextY = -46f;
        public const float fDebugTextSize = 0.25f;
        public const float fDebugTextSpacing = 5f;

        // 
        // Menu specific
        //
        public static readonly Vector2 vMenuShadowOffset = new Vector2(.25f, .25f);
        public static string szHDDThroughputMeasurement = "Throughput";
        /// <summary>
        /// szReadSpeed and szWriteSpeed label DanceScreen's two throughput entries; szInputInfo and
        /// szMiscInfo above label two more.
        /// </summary>
        public static string szReadSpeed = "Read Throughput";
        public static string szWriteSpeed = "Write Throughput";

        // 
        // HDDRead and HDDWrite
        //
        public static readonly int iFileSize = 1024 * 3 * 1024;
        /// <summary>
        /// iFileSize above is 3 × 1024 × 1024 = 3,145,728 bytes, so ten files of that size would
        /// take 31,457,280 bytes.
        /// </summary>
        public static readonly int iTestFileCount = 10;
        public static readonly eFonts FontMenuEntryHelpText = eFonts.Pescadero_Bold;
        public static readonly Color FontMenuEntryHelpTextColor = Color.White;
        public static readonly Color XMLScreenColor = Color.White;

        /// <summary>
        /// A fixed "en-us" CultureInfo, so text formatted with it does not depend on the console's
        /// current culture.
        /// </summary>
        static public CultureInfo ciEnglish = new CultureInfo("en-us");
        static public string szBlockedDueToTrialMode = "Buy to view";
        static public string szDisallowedThread = "N/A (see info)";
        /// <summary>
        /// The first operand is long, so the whole product is computed in 64 bits. 1024 × 1024 ×
        /// 1024 × 10 = 10,737,418,240 bytes, which would overflow a 32-bit int.
        /// </summary>
        static public long lTrialModeStorageLowerLimit = 1024L * 1024 * 1024 * 10;  // 10 gigs

        public enum TestDataType
        {
            KindaRandom = 0,
            TotallyRandom,
        }

        public enum TestDataInputMechanism
        {
            Filter = 0,
        }
    };
}
