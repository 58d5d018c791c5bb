/*
 * Runs a busy loop on its own thread, timing each pass of a fixed arithmetic workload so that
 * another thread can read how fast this one runs. The exit and has-exited flags are volatile
 * because they are written and read across threads. Callers start it with StartYourThread, request
 * a stop with SetExitFlag and poll HasExitted.
 */
using Microsoft.Xna.Framework;
using System.Threading;

namespace GameStateManagement {
  public class RunningThread {
    int                   m_iLastMeasurement;
    volatile bool         m_bExitFlag;
    int                   m_iThread;
    Thread                m_Thread;
    volatile bool         m_bHasExitted;

    public RunningThread( int iThread ) {
      m_bExitFlag       = false;
      m_bHasExitted     = false;
      m_iLastMeasurement = 0;
      m_Thread          = null;
      m_iThread         = iThread;
    }
    public void StartYourThread() {
      m_Thread = new Thread( ThreadProc );
      m_Thread.Name = "Thread " + m_iThread;
      m_Thread.Priority = System.Threading.ThreadPriority.Normal;
      m_Thread.Start();
    }

    int DoSomeHardWork2() {
      int i;
      int iMax = 50000000;

      float fValue = 10000000000;
      for( i = 0; i < iMax; i++ ) {
        fValue = fValue / 2;
      }

      return (int)fValue;
    }
    int DoFakeWork() {
      Thread.Sleep( 100 );
      return 0;
    }
    void ThreadProc() {
      // Threads numbered 0 and 2 keep their default affinity; the others are pinned to the
      // processor index equal to their number.
      if( m_iThread != 0 && m_iThread != 2 ) {
        Thread.CurrentThread.SetProcessorAffinity( new int[] { m_iThread } );
      }
      Timer       timer = new Timer();
      while( !m_bExitFlag ) {
        timer.Start();
        DoSomeHardWork2();
        m_iLastMeasurement = timer.GetElapsedMS();
      }
      m_bHasExitted = true;
    }
    public bool HasExitted() {
      return m_bHasExitted;
    }

    public int GetWorkDonePerSecond() {
      if( m_iLastMeasurement == 0 ) {
        return 1;
      }
      // Returns 1 until the first pass finishes; after that, a 2500 ms pass gives 5000000 / 2500 =
      // 2000.
      return 5000000/m_iLastMeasurement;
    }
    public void SetExitFlag() {
      m_bExitFlag = true;
    }
  }
}
