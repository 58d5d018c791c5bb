/*
 * Wraps one XACT audio engine, sound bank and set of wave banks in static state shared by all
 * screens. LoadContent creates them and sets m_bContentLoaded. Before that, PlayCue does nothing
 * and GetCue returns null. Unload disposes everything and clears the flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GameStateManagement
{
    class SharedSounds
    {
        static private AudioEngine m_Engine;
        static private SoundBank m_SoundBank;
        static private WaveBank[] m_WaveBank;

        /// <summary>
        /// One WaveBank is created per path listed here, stored at the same index in m_WaveBank.
        /// </summary>
        static string[] m_szWaveBanks =
        {
            @"Content\XACT\SoundEffects.xwb",
        };
        static private bool m_bContentLoaded=false;
     
        static public void Initialize()
        {
        }

        static public void LoadContent(ContentManager ContentManager)
        {
            m_Engine = new AudioEngine(@"Content\XACT\SystemTest.xgs");
            m_SoundBank = new SoundBank(m_Engine, @"Content\XACT\SystemTest.xsb");

            m_WaveBank = new WaveBank[m_szWaveBanks.Length];
            for (int i = 0; i < m_szWaveBanks.Length; ++i)
            {
                m_WaveBank[i] = new WaveBank(m_Engine, m_szWaveBanks[i]);
            }

            m_bContentLoaded = true;
        }

        static public void PlayCue(string szCue)
        {
            if (!m_bContentLoaded)
            {
                return;
            }
            m_SoundBank.PlayCue(szCue);
        }

        static public Cue GetCue(string szCue)
        {
            if (!m_bContentLoaded)
            {
                return null;
            }
            return m_SoundBank.GetCue(szCue);
        }

        /// <summary>
        /// Disposes the wave banks, then the sound bank, then the engine, the reverse of creation
        /// order. It uses these objects directly, so LoadContent must have run first.
        /// </summary>
        static public void Unload()
        {
            for (int i = 0; i < m_szWaveBanks.Length; ++i)
            {
                m_WaveBank[i].Dispose();
            }
            m_SoundBank.Dispose();
            m_Engine.Dispose();

            m_SoundBank = null;
            m_Engine = null;
            m_bContentLoaded = false;
        }

	    /// <summary>
	    /// These pass straight to m_Engine with no loaded check, so they need LoadContent to have
	    /// run first.
	    /// </summary>
	    static public float GetGlobalVariable(string name)
	    {
		    return m_Engine.GetGlobalVariable(name);
	    }

	    static public void SetGlobalVariable(string name, float value)
	    {
		    m_Engine.SetGlobalVariable(name, value);
	    }
    };
}
