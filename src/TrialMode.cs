/*
 * Caches the platform's trial-mode flag and reports when it changes; the cache starts at true.
 */
using Microsoft.Xna.Framework.GamerServices;
using System.Diagnostics;

namespace GameStateManagement {
  class TrialMode {
    private static bool                 m_bTrialState = true;
    private static bool                 m_bGameHasBeenInitialized;


    public static bool IsTrialMode { get { return m_bTrialState; } }
    public static bool GameHasBeenInitialized { get { return m_bGameHasBeenInitialized; }
                                                set { m_bGameHasBeenInitialized = value; } }

    public static bool DidTrialModeChange() {
      // Reports true once per change, since the cache is updated to the new value before
      // returning.
      if( m_bTrialState != Guide.IsTrialMode ) {
        m_bTrialState = Guide.IsTrialMode;
        return true;
      }
      return false;
    }

    public static bool HandleTrialModeChanged() {
      if( DidTrialModeChange() ) {  
        return true;
      }
      return false;
    }
    /// <summary>
    /// Calls are left out unless the SIMULATETRIALMODE symbol is defined.
    /// </summary>
    [Conditional( "SIMULATETRIALMODE" )]
    public static void SimulateTrialMode() {
      Guide.SimulateTrialMode = true;
    }
  }
}
