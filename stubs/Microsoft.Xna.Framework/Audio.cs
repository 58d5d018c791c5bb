// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.Audio): the XACT engine and banks only check that
// their files exist; cues play nothing and global variables are kept in a dictionary.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine : IDisposable
    {
        readonly Dictionary<string, float> variables = new Dictionary<string, float>();

        public AudioEngine(string settingsFile)
        {
            Open(settingsFile);
        }

        public float GetGlobalVariable(string name)
        {
            float value;
            variables.TryGetValue(name, out value);
            return value;
        }

        public void SetGlobalVariable(string name, float value)
        {
            variables[name] = value;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Throws FileNotFoundException when the file (backslashes taken as separators) is missing.
        /// </summary>
        internal static void Open(string path)
        {
            path = path.Replace('\\', '/');
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            }
        }
    }

    public class SoundBank : IDisposable
    {
        public SoundBank(AudioEngine audioEngine, string filename)
        {
            AudioEngine.Open(filename);
        }

        public void PlayCue(string name)
        {
        }

        public Cue GetCue(string name)
        {
            return new Cue();
        }

        public void Dispose()
        {
        }
    }

    public class WaveBank : IDisposable
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            AudioEngine.Open(nonStreamingWaveBankFilename);
        }

        public void Dispose()
        {
        }
    }

    public class Cue
    {
    }
}
