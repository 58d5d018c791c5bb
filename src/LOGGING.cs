/*
 * Debug-only logging helpers: every method is marked Conditional("DEBUG"), so the compiler drops
 * calls to them, argument evaluation included, wherever DEBUG is not defined.
 */
using System;
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

namespace GameStateManagement
{
    class LOGGING
    {
        [Conditional("DEBUG")]
        public static void Indent()
        {
            // Shared by all Debug output, so each Indent needs a matching Unindent.
            Debug.IndentLevel++;
        }
        /// <summary>
        /// removes a level of indentation from the output, provided we're in debug
        /// </summary>
        [Conditional("DEBUG")]
        public static void Unindent()
        {
            Debug.IndentLevel--;
        }

        [Conditional("DEBUG")]
        public static void WriteLine(int iLogLevel, string szString)
        {
            // A message passes only when its level is at or below GLOBALS.iLogLevel; level 3 fails
            // when that setting is 2.
            if (iLogLevel <= GLOBALS.iLogLevel)
            {
            }
        }

        [Conditional("DEBUG")]
        public static void WriteError(string szString)
        {
            // In debug builds a reported error becomes a thrown Exception that stops the caller.
            throw new Exception(szString);
        }


        [Conditional("DEBUG")]
        public static void LogGamerJoinedEventArgs(int iLogLevel,GamerJoinedEventArgs e)
        {
        }

        [Conditional("DEBUG")]
        public static void LogAvailableNetworkSession( int iLogLevel, int iSessionNumber, AvailableNetworkSession availableSession)
        {
        }

        [Conditional("DEBUG")]
        public static void LogAvailableNetworkSessionCollection(int iLogLevel, AvailableNetworkSessionCollection availableSessions)
        {
        }
        
        [Conditional("DEBUG")]
        public static void LogGenericException(Exception e)
        {
        }

    }
}
