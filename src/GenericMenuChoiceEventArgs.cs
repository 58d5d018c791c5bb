using System;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// Event data for a menu choice: the choosing player, which may be null, the chosen index and
    /// an optional user object.
    /// </summary>
    class GenericMenuChoiceEventArgs : EventArgs
    {

        /// <summary>
        /// The player who chose this menu action.
        /// </summary>
        PlayerIndex? _playerIndex;

        int _iChoiceIndex;
        object _Tag;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GenericMenuChoiceEventArgs(PlayerIndex? playerIndex, int iChoiceIndex, object tag)
        {
            _playerIndex = playerIndex;
            _iChoiceIndex = iChoiceIndex;
            _Tag = tag;
        }

        /// <summary>
        /// Leaves the user object null.
        /// </summary>
        public GenericMenuChoiceEventArgs(PlayerIndex? playerIndex, int iChoiceIndex)
            : this(playerIndex, iChoiceIndex, null)
        {
        }
        /// <summary>
        /// Gets the player who chose this menu action.
        /// </summary>
        public PlayerIndex? PlayerIndex
        {
            get { return _playerIndex; }
        }

        public int ChoiceIndex
        {
            get { return _iChoiceIndex; }
        }

        public object UserObject
        {
            get { return _Tag; }
        }
    }
}
