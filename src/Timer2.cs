/*
 * Wraps a Stopwatch that starts running on construction. Start resets it to zero and runs it
 * again, and both getters read the time since the last start, with the milliseconds truncated to
 * an int.
 */
using System;
using System.Diagnostics;

namespace GameStateManagement
{
    public class Timer2
    {
        Stopwatch st = new Stopwatch();

        public Timer2()
        {
            st.Reset();
            st.Start();
        }

        public void Start()
        {
            st.Reset();
            st.Start();
        }

        public TimeSpan GetElapsed()
        {
            return st.Elapsed;
        }

        public int GetElapsedMS()
        {
            return (int)(st.ElapsedMilliseconds);
        }
    }
}
