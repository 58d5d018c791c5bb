/*
 * Checks main menu movement, the Input Devices pages and the Miscellaneous screen by running the
 * game with piped pad input and matching its printed frames in order. Environment variables passed
 * to the process set the culture and the display mode that the game reports. One run happens in
 * this process, so the graphics device it leaves in GLOBALS can be read afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static GameStateManagement.Tests.GameRunner;

namespace GameStateManagement.Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// The title and seven entries, Purchase Full Version among them since the game starts in
        /// trial. Tests append the text shown for the selected entry, or a "!" string that must be
        /// absent.
        /// </summary>
        public static readonly string[] MainMenu = { GLOBALS.szGameName, "Write Throughput", "Read Throughput", "Input Devices", "Miscellaneous", "About", "Purchase Full Version", "Exit" };

        [Fact]
        public void StartShowsTheMainMenuAndMovesWrappingAtBothEnds()
        {
            // From Write Throughput: Down goes to Read, Up goes back, Up wraps to Exit, Down wraps
            // to Write, Up goes to Exit again, then B.
            List<List<string>> frames = Frames(Run(Steps(8, "DPadDown", "", "DPadUp", "", "DPadUp", "", "DPadDown", "", "DPadUp", "", "B", "", "")));

            int i = FindFrame(frames, 0, MainMenu.Append("Test the write speed of your storage devices").ToArray());
            i = FindFrame(frames, i + 1, "Test the read speed of your storage devices");
            i = FindFrame(frames, i + 1, "Test the write speed of your storage devices");
            i = FindFrame(frames, i + 1, MainMenu.Append("Exit to the Xbox 360 Dashboard").ToArray());
            i = FindFrame(frames, i + 1, "Test the write speed of your storage devices");
            i = FindFrame(frames, i + 1, "Exit to the Xbox 360 Dashboard");
            // B does nothing on the main menu.
            Assert.Equal(i, frames.Count - 1);

            // On the stand-in's 1280x720 display the back buffer is widescreen too.
            RunHere(Steps(3));
            // 1280/720 is about 1.7778, compared to three decimal places.
            Assert.Equal(16f / 9f, (float)GLOBALS.GraphicsDevice.Viewport.Width / GLOBALS.GraphicsDevice.Viewport.Height, 3);
        }

        [Fact]
        public void InputDevicesListsTheFourPadsTwelveRowsAtATime()
        {
            List<List<string>> frames = Frames(Run(Steps(8, "DPadDown", "DPadDown", "A", "", "", "", "RightTrigger", "RightTrigger", "", "LeftTrigger", "LeftTrigger", "", "DPadUp", "", "B", "", "", "")));

            int i = FindFrame(frames, 0, "Input Devices", "Input Device 1", "(1) Is Connected\tTrue", "(1) Type\tGamePad", "(2) Type\tN/A", "Device 1", "Page Up", "Page Down", "Exit", "!Input Device 3");
            // The RightTriggers bring up the page holding pads 3 and 4; the LeftTriggers then
            // bring back the first page.
            i = FindFrame(frames, i + 1, "Input Device 3", "(4) Is Connected\tFalse", "(4) Has Voice Support\tN/A", "Supports voice chat devices", "!Input Device 2");
            i = FindFrame(frames, i + 1, "Input Device 1", "Device 1", "!Input Device 3");
            // Up from the first row wraps to the last.
            i = FindFrame(frames, i + 1, "(4) Has Voice Support\tN/A", "Supports voice chat devices");
            i = FindFrame(frames, i + 1, MainMenu.Append("!Page Up").ToArray());
        }

        [Fact]
        public void MiscellaneousShowsCultureAndDisplay()
        {
            Dictionary<string, string> environment = new Dictionary<string, string> { { "LANG", "de_DE.UTF-8" }, { "XNA_DISPLAY_MODE", "800x600@50" } };
            List<List<string>> frames = Frames(Run(Steps(8, "DPadDown", "DPadDown", "DPadDown", "A", "", "", "", "B", "", "", ""), environment));

            // 800x600 is 4:3, so Widescreen is No, and the 50 after @ becomes the refresh rate.
            int i = FindFrame(frames, 0, "Miscellaneous", "Culture Name\tGerman (Germany)", "Culture Abbreviation\tde-DE", "Display Resolution\t800x600", "Refresh Rate\t50Hz", "Widescreen\tNo", "Exit");
            FindFrame(frames, i + 1, MainMenu);
        }

        [Fact]
        public void MiscellaneousDrawsACultureNameOutsideTheFont()
        {
            // Four Ups from Write Throughput wrap through Exit, Purchase Full Version and About,
            // landing on Miscellaneous.
            List<List<string>> frames = Frames(Run(Steps(8, "DPadUp", "DPadUp", "DPadUp", "DPadUp", "A", "", ""), new Dictionary<string, string> { { "LANG", "nb_NO.UTF-8" } }));

            // Without XNA_DISPLAY_MODE the display is 1280x720 at 60Hz, and the culture name's
            // character that the font lacks is drawn as "?".
            FindFrame(frames, 0, "Culture Name\tNorwegian Bokm?l (Norway)", "Display Resolution\t1280x720", "Refresh Rate\t60Hz", "Widescreen\tYes");
        }
    }
}
