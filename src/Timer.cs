/*
 * Measures wall-clock time since construction or the latest Start call. It uses UTC, so local
 * clock changes such as daylight saving do not shift the result.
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
#endregion

namespace GameStateManagement
{
    public class Timer
    {
        DateTime m_dtStart;

	    public Timer()
	    {
		    Start();
	    }

        public void Start()
	    {
		    m_dtStart = DateTime.UtcNow;
	    }

	    public TimeSpan GetElapsed()
	    {
		    return DateTime.UtcNow - m_dtStart;
	    }

	    /// <summary>
	    /// Truncates toward zero, so 1234.9 ms reads as 1234. The int cast limits the range to
	    /// about 24.8 days.
	    /// </summary>
	    public int GetElapsedMS()
	    {
            return (int)GetElapsed().TotalMilliseconds;
	    }
    };
}
