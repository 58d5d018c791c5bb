/*
 * Drives the built game through its exit list and its credits screen with piped input, then checks
 * the printed frames in order with FindFrame, each search starting after the frame the previous
 * one matched. The first test opens the exit list three times with Back and leaves it a different
 * way each time. The second opens About, returns with B, then reopens it and waits for the credits
 * to finish on their own.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static GameStateManagement.Tests.GameRunner;

namespace GameStateManagement.Tests
{
    public class ExitAndAboutTests
    {
        /// <summary>
        /// These are the list's three strings. Per the checks below, the second is the entry A
        /// picks first: it closes the list.
        /// </summary>
        static readonly string[] ExitList = { "Exit", "Return to " + GLOBALS.szGameName, "Exit To Dashboard" };

        [Fact]
        public void ExitListReturnsClosesOrEndsTheProgram()
        {
            int exitCode;
            List<List<string>> frames = Frames(Run(Steps(8,
                "Back", "", "", "B", "", "", "A", "", "",
                "Back", "", "", "B", "", "B", "", "",
                "Back", "", "", "B", "", "DPadDown", "A", "", "", "DPadDown", "", ""), out exitCode, out _));

            // In trial the buy screen opens over the list; B closes it.
            int i = FindFrame(frames, 0, ExitList.Append("Buy the full version").ToArray());
            i = FindFrame(frames, i + 1, ExitList.Append("!Buy the full version").ToArray());
            // "Return to ..." closes the list.
            i = FindFrame(frames, i + 1, "Test the write speed of your storage devices", "!Exit To Dashboard");
            // B closes it too, and nothing else happens.
            i = FindFrame(frames, i + 1, ExitList.Append("Buy the full version").ToArray());
            i = FindFrame(frames, i + 1, ScreenTests.MainMenu.Append("Test the write speed of your storage devices").Append("!Exit To Dashboard").ToArray());
            // "Exit To Dashboard" ends the program before the rest of the input.
            i = FindFrame(frames, i + 1, ExitList.Append("Exit to the Xbox 360 Dashboard").ToArray());
            Assert.Equal(0, exitCode);
            // No frame from i on shows the Read Throughput text, so the trailing DPadDown never
            // reached a main menu after the exit.
            Assert.DoesNotContain(frames.Skip(i), frame => Holds(frame, "Test the read speed of your storage devices"));
        }

        [Fact]
        public void CreditsScrollUpAndReturnOnBOrAtTheirEnd()
        {
            // At a quarter second a step, eight empty steps are two seconds and thirty-two are
            // eight.
            string wait2s = Steps(8), wait8s = Steps(32);
            List<List<string>> frames = Frames(Run(Steps(8, "DPadDown", "DPadDown", "DPadDown", "DPadDown", "A") + wait2s + Steps(0, "B", "", "", "", "A") + wait8s));

            int i = FindFrame(frames, 0, "Made with", "Back", "!the Microsoft XNA Framework 3.1");
            i = FindFrame(frames, i + 1, "Made with", "the Microsoft XNA Framework 3.1", "Back");
            i = FindFrame(frames, i + 1, "Made with", "Thank you for playing");
            // B has brought back the main menu, with About still selected.
            i = FindFrame(frames, i + 1, ScreenTests.MainMenu.Append("See who contributed to " + GLOBALS.szGameName).ToArray());
            i = FindFrame(frames, i + 1, "Made with", "Back");
            // The lines leave at the top, the last one last.
            i = FindFrame(frames, i + 1, "Thank you for playing", "!Made with");
            FindFrame(frames, i + 1, ScreenTests.MainMenu.Append("See who contributed to " + GLOBALS.szGameName).ToArray());
        }
    }
}
