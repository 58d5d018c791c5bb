/*
 * Collects test settings from a settings file or, if none exists, from the command-line arguments.
 * ParseAndStoreCommandLineParams reads each line. Lines naming a known setting update a PARAMS
 * object whose constructor supplies defaults; all other lines are split on ':' into TESTCOMMAND
 * objects and stored in a list. The getters assert that parsing already ran. Because the reading
 * method is marked Conditional("DEBUG"), builds without DEBUG skip it, leaving default PARAMS and
 * an empty command list.
 */
using System;
using System.Diagnostics;

using System.Collections.Generic;

using System.IO;

using Microsoft.Xna.Framework.Net;

namespace GameStateManagement
{
    public class TESTSETTINGSMANAGER
    {
        /// <summary>
        /// Setting names that CheckAnArgForKnownValue matches against each line through
        /// HELPER.ParseArgumentForSetting. SettingsFilename is looked up only on the command line,
        /// to pick the file.
        /// </summary>
        private const string g_szStorageAbstractionFolderParam = "FolderAbstraction";
        private const string g_szNetworkSessionTypeParam = "NetworkSessionType";
        private const string g_szRefRastParam = "RefRast";
        private const string g_szSettingsFilenameParam = "SettingsFilename";
        private const string g_szRefWidthParam = "RefWidth";
        private const string g_szRefHeightParam = "RefHeight";

        private TESTSETTINGSMANAGER.PARAMS m_CommandLineParams;

        private List<TESTCOMMAND> m_TestCommandList;

        // init stuff
        private bool m_bInitialized;       // re whether or not ParseAndStoreCommandLineParams has been called

        /// <summary>
        /// These defaults apply to any setting absent from the input: folder
        /// "DefaultFolderAbstraction", SystemLink sessions, reference rasterizer off, and a 640 ×
        /// 480 reference size.
        /// </summary>
        public class PARAMS
        {
            public string m_szStorageAbstractionFolder;
            public NetworkSessionType m_NetworkSessionType;
            public bool m_bUseRefRast;
            public int m_iRefWidth;
            public int m_iRefHeight;

            public PARAMS()
            {
                m_szStorageAbstractionFolder = "DefaultFolderAbstraction";

                m_NetworkSessionType = NetworkSessionType.SystemLink;
                m_bUseRefRast = false;

                m_iRefWidth = 640;
                m_iRefHeight = 480;
            }
        };

        const string g_szDefaultSettingsFilename = "DefaultSettings.txt";

        public TESTSETTINGSMANAGER()
        {
            m_CommandLineParams = new PARAMS();

            m_TestCommandList = new List<TESTCOMMAND>();

            m_bInitialized = false;
        }

        // Return true if you find whatever settings
        private bool CheckAnArgForKnownValue(string szArg)
        {
            // Checks run in a fixed order and the first match wins, so one argument never sets two
            // settings.
            const string DefaultValue = "systemlink";

            string tmpStr="";
            string szSessionType=DefaultValue;

            // RefRast is switched on by its presence alone; the value parsed into tmpStr is not
            // used.
            if (HELPER.ParseArgumentForSetting(szArg, g_szRefRastParam, ref tmpStr))
            {
                m_CommandLineParams.m_bUseRefRast = true;
                return true;
            }
            else if (HELPER.ParseArgumentForSetting(szArg, g_szRefWidthParam, ref m_CommandLineParams.m_iRefWidth))
            {
                return true;
            }
            else if (HELPER.ParseArgumentForSetting(szArg, g_szRefHeightParam, ref m_CommandLineParams.m_iRefHeight))
            {
                return true;
            }

            
            else if (HELPER.ParseArgumentForSetting(szArg, TESTSETTINGSMANAGER.g_szStorageAbstractionFolderParam, ref m_CommandLineParams.m_szStorageAbstractionFolder))
            {
                return true;
            }
            
            /*
                Local,
                SystemLink,
                PlayerMatch,
                Ranked
             */
            else if (HELPER.ParseArgumentForSetting(szArg, TESTSETTINGSMANAGER.g_szNetworkSessionTypeParam, ref szSessionType))
            {
                // The value is compared in lower case, so "Ranked" and "RANKED" both match. An
                // unrecognized value leaves m_NetworkSessionType unchanged, yet the argument still
                // counts as handled and never becomes a test command.
                switch (szSessionType.ToLower())
                {
                    case "local":
                        m_CommandLineParams.m_NetworkSessionType = NetworkSessionType.Local;
                        break;
                    case "systemlink":
                        m_CommandLineParams.m_NetworkSessionType = NetworkSessionType.SystemLink;
                        break;
                    case "playermatch":
                        m_CommandLineParams.m_NetworkSessionType = NetworkSessionType.PlayerMatch;
                        break;
                    case "ranked":
                        m_CommandLineParams.m_NetworkSessionType = NetworkSessionType.Ranked;
                        break;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits the argument on ':' into a command and up to g_iMaxCommandParams parameters. For
        /// example, "run:a:b" gives szCommand "run" and szParam {"a", "b"}. "run:a:b:c" has four
        /// parts, more than 2 + 1, so it is rejected. Any line that was not a known setting ends up
        /// here, so even a blank line becomes a command with an empty name.
        /// </summary>
        private bool TurnArgumentIntoTestCommand(string szArgument, out TESTCOMMAND TestCommand)
        {
            TESTCOMMAND Command = new TESTCOMMAND();
            TestCommand = Command;

            const char cSeparatorChar = ':';
            string[] szParamList = szArgument.Split(cSeparatorChar);

            if (szParamList.Length == 0)
            {
                Debug.Assert(false, "Problem with split (huuuuh???)! arg: " + szArgument);
                return false;
            }

            // In debug builds the assert fires before the false return. The whole argument is then
            // dropped rather than truncated.
            if (szParamList.Length > TESTCOMMAND.g_iMaxCommandParams + 1)
            {
                Debug.Assert(false, "too many params found for this command! Fix the TESTCOMMAND class if you really need more! arg: " + szArgument);
                return false;
            }

            if (szParamList.Length >= 1)
            {
                Command.szCommand = szParamList[0];
            }
            //else leave it NULL

            for (int i = 1; i < szParamList.Length; ++i)
            {
                // keep "token" 0 empty so params index the right element
                Command.szParam[i-1] = szParamList[i];
            }

            TestCommand = Command;
            return true;
        }

        /// <summary>
        /// Marked Conditional("DEBUG"), so calls to it are removed in builds compiled without the
        /// DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void ActuallyReadTheFile(string[] szCommandLineArgs)
        {
            string[] szFileLines;
            string szSettingsFile = HELPER.FindParamValueFromCommandLine(szCommandLineArgs, TESTSETTINGSMANAGER.g_szSettingsFilenameParam);

            if (szSettingsFile == "")
            {
                // if it was not specified as a param, assume the default file
                szSettingsFile = TESTSETTINGSMANAGER.g_szDefaultSettingsFilename;
            }

            // When the file exists, its lines replace the command line entirely, so settings given
            // only as arguments are ignored in that case.
            if (File.Exists(szSettingsFile))
            {
                szFileLines = HELPER.ReadAllLines(szSettingsFile);
            }
            else
            {
                // and finally failing that, parse the command line only
                szFileLines = szCommandLineArgs;
            }

            for (int i = 0; i < szFileLines.Length; ++i)
            {
                if (CheckAnArgForKnownValue(szFileLines[i]))
                {
                    continue;       // no need to check that this is a param
                }

                TESTCOMMAND TempTestCommand;

                if (TurnArgumentIntoTestCommand(szFileLines[i], out TempTestCommand))
                {
                    m_TestCommandList.Add(TempTestCommand);
                }
            }
        }
        /// <summary>
        /// m_bInitialized is set even when the DEBUG-only read was compiled out, so the getters'
        /// asserts pass with default values.
        /// </summary>
        public void ParseAndStoreCommandLineParams(string[] szCommandLineArgs)
        {
            ActuallyReadTheFile(szCommandLineArgs);
            m_bInitialized = true;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so callers that modify it change the
        /// manager's list.
        /// </summary>
        public List<TESTCOMMAND> GetTestCommandList()
        {
            Debug.Assert(m_bInitialized);
            return m_TestCommandList;
        }

        /// <summary>
        /// Likewise returns the live PARAMS object, so changes through it are seen by every caller.
        /// </summary>
        public PARAMS GetTestParams()
        {
            Debug.Assert(m_bInitialized);
            return m_CommandLineParams;
        }
    };
}
