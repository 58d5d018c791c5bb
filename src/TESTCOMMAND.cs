/*
 * Holds one parsed test command: a name plus a fixed-size parameter array, which
 * GetWholeCommandString joins back together.
 */
using Microsoft.Xna.Framework.Net;


namespace GameStateManagement
{
    public class TESTCOMMAND
    {
        public string szCommand;
        public string[] szParam;
        static public int g_iMaxCommandParams = 2;

        public TESTCOMMAND()
        {
            szParam = new string[g_iMaxCommandParams];
        }
        /// <summary>
        /// Joins the parts with ':' and stops at the first null or empty parameter. For example,
        /// "run" with {"a", null} gives "run:a", and {"", "b"} gives "run".
        /// </summary>
        public string GetWholeCommandString()
        {
            string szString = szCommand;
            for (int i = 0; i < g_iMaxCommandParams; ++i)
            {
                if ((szParam[i] == "") || (szParam[i] == null))
                {
                    // drop
                    break;
                }
                szString += ":" + szParam[i];
            }
            return szString;
        }
    };
    
}
