/*
 * Feeds command-line style strings to TESTSETTINGSMANAGER and checks which become test parameters
 * and which stay as commands. Then checks where those strings come from: a file named by
 * SettingsFilename, DefaultSettings.txt in the working directory, or the arguments themselves.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Net;
using Xunit;
using static GameStateManagement.Tests.GameRunner;

namespace GameStateManagement.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Each call makes a new manager, so no parse sees settings from an earlier one.
        /// </summary>
        static TESTSETTINGSMANAGER Parse(params string[] args)
        {
            TESTSETTINGSMANAGER manager = new TESTSETTINGSMANAGER();
            manager.ParseAndStoreCommandLineParams(args);
            return manager;
        }

        static string[] Commands(TESTSETTINGSMANAGER manager)
        {
            return manager.GetTestCommandList().Select(command => command.GetWholeCommandString()).ToArray();
        }

        [Fact]
        public void CommandLineSettingsLandInTheTestParams()
        {
            // The lower-case key networksessiontype still lands, and cmd:a:b sets nothing, so it
            // stays a command.
            TESTSETTINGSMANAGER manager = Parse("FolderAbstraction=Speed", "networksessiontype=Local", "RefWidth=800", "RefHeight=tall", "RefRast=1", "cmd:a:b");
            TESTSETTINGSMANAGER.PARAMS p = manager.GetTestParams();

            Assert.Equal("Speed", p.m_szStorageAbstractionFolder);
            Assert.Equal(NetworkSessionType.Local, p.m_NetworkSessionType);
            Assert.Equal(800, p.m_iRefWidth);
            // A height that is not a whole number is no setting; it stays a command.
            Assert.Equal(480, p.m_iRefHeight);
            Assert.True(p.m_bUseRefRast);
            // Strings that set nothing stay commands, in their argument order.
            Assert.Equal(new[] { "RefHeight=tall", "cmd:a:b" }, Commands(manager));

            // The reference device starts the game too.
            FindFrame(Frames(Run(Steps(8), null, "RefRast=1")), 0, ScreenTests.MainMenu);
        }

        [Fact]
        public void ASettingsFileIsReadInsteadOfTheArguments()
        {
            string szFile = Path.GetTempFileName();
            File.WriteAllLines(szFile, new[] { "RefWidth=1024", "fromfile:x" });
            try
            {
                // The named file wins. Its width is used, the argument RefHeight=300 is ignored so
                // the height keeps its default of 480, and only the file's command remains.
                TESTSETTINGSMANAGER manager = Parse("SettingsFilename=" + szFile, "RefHeight=300");
                Assert.Equal(1024, manager.GetTestParams().m_iRefWidth);
                Assert.Equal(480, manager.GetTestParams().m_iRefHeight);
                Assert.Equal(new[] { "fromfile:x" }, Commands(manager));

                // DefaultSettings.txt in the working directory is read when no file is named.
                File.Copy(szFile, "DefaultSettings.txt");
                // The argument RefWidth=800 is ignored; the default file's 1024 is used instead.
                Assert.Equal(1024, Parse("RefWidth=800").GetTestParams().m_iRefWidth);
                File.Delete("DefaultSettings.txt");

                // A missing file falls back to the arguments.
                Assert.Equal(300, Parse("SettingsFilename=" + szFile + ".missing", "RefHeight=300").GetTestParams().m_iRefHeight);
            }
            finally
            {
                // Deleting DefaultSettings.txt again here covers an assertion that fails between
                // its copy and its delete. File.Delete on a missing file does not throw.
                File.Delete(szFile);
                File.Delete("DefaultSettings.txt");
            }
        }
    }
}
