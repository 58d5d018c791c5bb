using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GameStateManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Plays the game as the README does: one input line a step, reading the frames it prints.
    /// </summary>
    static class GameRunner
    {
        public static string GameFolder
        {
            get { return AppContext.BaseDirectory; }
        }

        /// <summary>
        /// Runs the built program in its own process and returns what it printed, its exit code and
        /// what it wrote on standard error.
        /// </summary>
        public static string Run(string input, out int exitCode, out string errors, Dictionary<string, string> environment = null, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet");
            info.ArgumentList.Add(Path.Combine(GameFolder, "GameStateManagement.dll"));
            foreach (string arg in args)
                info.ArgumentList.Add(arg);
            info.WorkingDirectory = GameFolder;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            if (environment != null)
            {
                foreach (KeyValuePair<string, string> pair in environment)
                    info.Environment[pair.Key] = pair.Value;
            }

            using (Process process = Process.Start(info))
            {
                Task<string> errorText = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                errors = errorText.Result;
                return output;
            }
        }

        public static string Run(string input, Dictionary<string, string> environment = null, params string[] args)
        {
            int exitCode;
            string output = Run(input, out exitCode, out _, environment, args);
            Assert.Equal(0, exitCode);
            return output;
        }

        /// <summary>
        /// Runs the program's entry point in this process, so that a test's own calls to the
        /// stand-in (trial mode) reach it.
        /// </summary>
        public static string RunHere(string input, StringWriter output = null)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            output = output ?? new StringWriter();
            string oldDirectory = Directory.GetCurrentDirectory();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            Directory.SetCurrentDirectory(GameFolder);
            try
            {
                typeof(GameStateManagementGame).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Directory.SetCurrentDirectory(oldDirectory);
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        /// <summary>
        /// Input of n empty steps, a quarter second each, then the given lines.
        /// </summary>
        public static string Steps(int iWait, params string[] lines)
        {
            return string.Concat(Enumerable.Repeat("\n", iWait)) + string.Concat(lines.Select(line => line + "\n"));
        }

        /// <summary>
        /// The printed frames, each the list of its strings.
        /// </summary>
        public static List<List<string>> Frames(string output)
        {
            List<List<string>> frames = new List<List<string>>();
            foreach (string line in output.Split('\n'))
            {
                if (line.StartsWith("--- frame "))
                    frames.Add(new List<string>());
                else if (frames.Count > 0 && line != "")
                    frames[frames.Count - 1].Add(line);
            }
            return frames;
        }

        /// <summary>
        /// Whether the frame holds the string; "a\tb" stands for a menu row, its columns drawn one
        /// after the other.
        /// </summary>
        public static bool Holds(List<string> frame, string s)
        {
            string[] parts = s.Split('\t');
            return Enumerable.Range(0, frame.Count - parts.Length + 1).Any(i => parts.Select((part, j) => frame[i + j] == part).All(b => b));
        }

        /// <summary>
        /// The index of the first frame from iStart on that holds all the strings, and none of
        /// those marked "!"; fails when there is none.
        /// </summary>
        public static int FindFrame(List<List<string>> frames, int iStart, params string[] strings)
        {
            for (int i = iStart; i < frames.Count; i++)
            {
                if (strings.All(s => s.StartsWith("!") ? !Holds(frames[i], s.Substring(1)) : Holds(frames[i], s)))
                    return i;
            }
            Assert.Fail("No frame from " + iStart + " holds: " + string.Join(" | ", strings) + "\nLast frame:\n" + string.Join("\n", frames.Count > 0 ? frames[frames.Count - 1] : new List<string>()));
            return -1;
        }
    }
}
