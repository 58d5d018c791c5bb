/*
 * Runs the game's write and read throughput tests against a temporary folder that XNA_STORAGE_ROOT
 * makes the storage device. It checks the progress frames, the results list and the info page, and
 * that no test files are left behind. Two tests give the game a device it cannot use: either a
 * file holds the test folder's name, or the root does not exist. The last test mounts a 20 MB
 * tmpfs on the folder, so trial mode stops the test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;
using static GameStateManagement.Tests.GameRunner;

namespace GameStateManagement.Tests
{
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty folder, which
        /// Dispose removes with its contents.
        /// </summary>
        readonly string m_szRoot = Directory.CreateTempSubdirectory("storage").FullName;

        public void Dispose()
        {
            Directory.Delete(m_szRoot, true);
        }

        Dictionary<string, string> StorageRoot(string szRoot)
        {
            return new Dictionary<string, string> { { "XNA_STORAGE_ROOT", szRoot } };
        }

        /// <summary>
        /// Runs a throughput test from the main menu: the result box, A, the results list, Y for
        /// the device info page, B to close it and B back to the main menu.
        /// </summary>
        List<List<string>> RunThroughputTest(string szMenuMove, string szTitle, params string[] args)
        {
            // szMenuMove is empty to stay on Write Throughput, or DPadDown to reach Read
            // Throughput. The empty steps after the first A pass while the test runs.
            List<List<string>> frames = Frames(Run(Steps(8, szMenuMove, "A", "", "", "", "A", "", "", "Y", "", "", "B", "", "", "B", "", "", ""), StorageRoot(m_szRoot), args));

            // N00 in en-US groups thousands with commas and shows no decimals, e.g. 21474836480
            // becomes 21,474,836,480.
            string szTotal = new DriveInfo(m_szRoot).TotalSize.ToString("N00", CultureInfo.GetCultureInfo("en-US"));
            int i = FindFrame(frames, 0, "Your device has a " + szTitle.ToLower() + " speed of ");
            i = FindFrame(frames, i + 1, "Storage Device", "Device " + szTitle + " Speed", "Total Bytes Available\t" + szTotal, "Total Bytes Remaining", "Buy", "More Info", "Exit");
            // The speed is the cell after its label: a number with exactly two decimals, such as
            // 12.34.
            Assert.Matches(@"^\d+\.\d\d$", frames[i][frames[i].IndexOf("Device " + szTitle + " Speed") + 1]);
            i = FindFrame(frames, i + 1, "About these figures", "Back");
            i = FindFrame(frames, i + 1, "Device " + szTitle + " Speed", "!About these figures");
            FindFrame(frames, i + 1, ScreenTests.MainMenu);
            // Only files must be gone; folders may stay, as the Speed folder checked below does.
            Assert.Empty(Directory.GetFiles(m_szRoot, "*", SearchOption.AllDirectories));
            return frames;
        }

        static List<string> Percentages(List<List<string>> frames)
        {
            // Progress frames hold just two strings: Testing and a percentage.
            return frames.Where(frame => frame.Count == 2 && frame[0] == "Testing").Select(frame => frame[1]).ToList();
        }

        [Fact]
        public void WriteThroughputShowsTheSpeedAndTheDevice()
        {
            List<List<string>> frames = RunThroughputTest("", "Write", "FolderAbstraction=Speed");

            // The write test shows ten steps of 10%, and the game's folder under the root gets the
            // Speed subfolder named by FolderAbstraction.
            Assert.Equal(new[] { "10%", "20%", "30%", "40%", "50%", "60%", "70%", "80%", "90%", "100%" }, Percentages(frames));
            Assert.True(Directory.Exists(Path.Combine(m_szRoot, GLOBALS.szGameName, "Speed")));
        }

        [Fact]
        public void ReadThroughputWritesToHalfwayThenTimesTheReads()
        {
            List<List<string>> frames = RunThroughputTest("DPadDown", "Read");

            // The read test shows twenty steps of 5%, twice as many progress frames as the write
            // test.
            Assert.Equal(new[] { "5%", "10%", "15%", "20%", "25%", "30%", "35%", "40%", "45%", "50%", "55%", "60%", "65%", "70%", "75%", "80%", "85%", "90%", "95%", "100%" }, Percentages(frames));
        }

        [Fact]
        public void AFolderThatCannotBeUsedEndsTheTest()
        {
            // The test folder's name is taken by a file, so the test files can't be opened.
            Directory.CreateDirectory(Path.Combine(m_szRoot, GLOBALS.szGameName));
            File.WriteAllText(Path.Combine(m_szRoot, GLOBALS.szGameName, "Taken"), "");
            // FolderAbstraction=Taken points the test at that file, and the second A closes the
            // error box.
            List<List<string>> frames = Frames(Run(Steps(8, "A", "", "", "", "A", "", "", ""), StorageRoot(m_szRoot), "FolderAbstraction=Taken"));

            int i = FindFrame(frames, 0, "Error: Make sure your device is connected");
            i = FindFrame(frames, i + 1, ScreenTests.MainMenu.Append("!Error: Make sure your device is connected").ToArray());

            // With no device the screen closes at once, giving the main menu its focus back.
            frames = Frames(Run(Steps(8, "A", "", "", ""), StorageRoot(Path.Combine(m_szRoot, "missing"))));
            string[] focusedMenu = ScreenTests.MainMenu.Append("Test the write speed of your storage devices").ToArray();
            i = FindFrame(frames, 0, focusedMenu);
            // A frame without the selected entry's text shows that the screen briefly took the
            // focus.
            i = FindFrame(frames, i + 1, "!Test the write speed of your storage devices");
            FindFrame(frames, i + 1, focusedMenu);
            Assert.DoesNotContain(frames, frame => Holds(frame, "Testing") || Holds(frame, "Total Bytes Available"));
        }

        [Fact]
        public void InTrialADeviceUnderTenGigabytesOpensTheBuyScreen()
        {
            // A 20 MB tmpfs makes the device report far less than 10 GB. Mounting needs the rights
            // of the user running the tests.
            Process mount = Process.Start("mount", new[] { "-t", "tmpfs", "-o", "size=20m", "tmpfs", m_szRoot });
            mount.WaitForExit();
            Assert.Equal(0, mount.ExitCode);
            try
            {
                List<List<string>> frames = Frames(Run(Steps(8, "A", "", "", "", "B", "", ""), StorageRoot(m_szRoot)));

                int i = FindFrame(frames, 0, "Buy the full version", "Test storage devices under 10 GB");
                FindFrame(frames, i + 1, ScreenTests.MainMenu);
                Assert.DoesNotContain(frames, frame => Holds(frame, "Testing"));
            }
            finally
            {
                // The folder is unmounted before Dispose deletes it.
                Process.Start("umount", m_szRoot).WaitForExit();
            }
        }
    }
}
