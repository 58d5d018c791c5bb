/*
 * Carries a menu choice as a list of indices to event handlers, along with the choosing player and
 * an optional caller object.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    class NestedMenuChoiceEventArgs : EventArgs
    {
        PlayerIndex? _playerIndex;

        List<int> _iChoiceIndices;

        object _Tag;

        /// <summary>
        /// Constructor.
        /// </summary>
        public NestedMenuChoiceEventArgs(PlayerIndex? playerIndex, List<int> iChoiceIndices, object tag)
        {
            _playerIndex = playerIndex;
            _Tag = tag;
            // The caller's list is stored as is, not copied, so later changes to it show through
            // ChoiceIndices.
            _iChoiceIndices = iChoiceIndices;
        }

        /// <summary>
        /// Takes a non-nullable player, which converts to the nullable field, and leaves the tag
        /// null.
        /// </summary>
        public NestedMenuChoiceEventArgs(PlayerIndex playerIndex, List<int> iChoiceIndices)
            : this(playerIndex, iChoiceIndices, null)
        {
        }

        /// <summary>
        /// Gets the player who chose this menu action.
        /// </summary>
        public PlayerIndex? PlayerIndex
        {
            get { return _playerIndex; }
        }

        public List<int> ChoiceIndices
        {
            get { return _iChoiceIndices; }
        }

        public object UserObject
        {
            get { return _Tag; }
        }
    }
}
