/*
 * Holds two public static boolean switches, both initialized to false.
 */
namespace GameStateManagement
{
    class DEFINES
    {
        #region DEFINES

        public static bool SIMPLENETWORKSETTINGS = false;


        public static bool LOGDETAILEDNETWORKINFO = false;
        #endregion
    }
}
