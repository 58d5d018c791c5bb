// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.Net): only the types the game names; there is
// no networking.
using System;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        Local,
        SystemLink,
        PlayerMatch,
        Ranked
    }

    public class GamerJoinedEventArgs : EventArgs
    {
    }

    public class AvailableNetworkSession
    {
    }

    public class AvailableNetworkSessionCollection
    {
    }
}
