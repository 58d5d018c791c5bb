/*
 * Starts one RunningThread for each allowed slot out of six and reports their speeds, either raw
 * or relative to the fastest. The flags array must have at least six entries. Every method skips
 * slots whose flag is false, since those slots hold null. KillAndWaitForThreadsToExit blocks until
 * each started thread has ended.
 */
using System.Threading;

namespace GameStateManagement {
  class ThreadProfiler {
    RunningThread[]       m_Threads;

    bool[]                m_bAllowed;
    readonly int          iNumThreads = 6;
    public ThreadProfiler( bool[] bAllowed ) {
      m_bAllowed = bAllowed;
      m_Threads = new RunningThread[iNumThreads];
      for( int i = 0; i < iNumThreads; i++ ) {
        if( m_bAllowed[i] ) {
          m_Threads[i] = new RunningThread( i );
          m_Threads[i].StartYourThread();
        }
        else {
          m_Threads[i] = null;
        }
      }
      
    }
    public int[] GetThreadMeasurementsRaw() {
      int[] iMeasurements = new int[iNumThreads];
      for( int i = 0; i < iNumThreads; i++ ) {
        if( m_bAllowed[i] ) {
          iMeasurements[i] = m_Threads[i].GetWorkDonePerSecond();
        }
        else {
          // -1 marks slots that have no thread.
          iMeasurements[i] = -1;
        }
      }
      return iMeasurements;
    }
    public bool IsDataReady() {
      int[]    iMeasurements = GetThreadMeasurementsRaw();
      for( int i = 0; i < iNumThreads; i++ ) {
        // A running thread reports 1 until its first pass completes, so a value below 2 means it
        // has no measurement yet.
        if( m_bAllowed[i] && iMeasurements[i] < 2 ) {
          return false;
        }
      }
      return true;
    }
    public float[] GetThreadMeasurementsPercentages() {
      int[] iMeasurements = GetThreadMeasurementsRaw();
      float[] fMeasurements = new float[iNumThreads];
      int max = 0;
      for( int i = 0; i < iNumThreads; i++ ) {
        if( m_bAllowed[i] &&  iMeasurements[i] > max ) {
          max = iMeasurements[i];
        }
      }
      if( max == 0 ) {
        max = 1;
      }
      for( int i = 0; i < iNumThreads; i++ ) {
        if( m_bAllowed[i] ) {
          // Each allowed value is divided by the largest, so readings of 2000 and 1000 give 1.0
          // and 0.5; disallowed slots stay 0.
          fMeasurements[i] = (float)iMeasurements[i]/max;
        }
      }
      return fMeasurements;
    }
    
    void KillThreads() {
      for( int i = 0; i < iNumThreads; i++ ) {
        if( m_bAllowed[i] ) {
          m_Threads[i].SetExitFlag();
        }
      }
      
    }

    public void KillAndWaitForThreadsToExit() {
      // All flags are set before waiting so the threads finish their current pass together; each
      // is then polled every 20 ms.
      KillThreads();
      for( int i = 0; i < iNumThreads; i++ ) {
        if( m_bAllowed[i] ) {
          while( !m_Threads[i].HasExitted() ) {
            Thread.Sleep( 20 );
          }
        }
      }
    }
    ~ThreadProfiler() {
    }
  }
}
