using System;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// A popup list of choices. MenuItemChosen is raised with the chosen entry's index and tag, or
    /// with index -1 when the list is cancelled; the popup closes either way.
    /// </summary>
    class PopListOfChoicesScreen : MenuScreen
    {
        public event EventHandler<GenericMenuChoiceEventArgs> MenuItemChosen;

        public PopListOfChoicesScreen(string szTitle)
            : base(szTitle, GLOBALS.fPopupTitleMenuScale, GLOBALS.fPopupChoicesMenuScale)
        {
            IsPopup = true;
        }

        public void AddMenuEntry(string szText, string szHelpText, object tag)
        {
            MenuEntry entry = new MenuEntry(szText);
            entry.HelpText = szHelpText;
            entry.Tag = tag;
            MenuEntries.Add(entry);
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            ExitScreen();
            if (MenuItemChosen != null)
                MenuItemChosen(this, new GenericMenuChoiceEventArgs(playerIndex, entryIndex, MenuEntries[entryIndex].Tag));
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
            if (MenuItemChosen != null)
                MenuItemChosen(this, new GenericMenuChoiceEventArgs(playerIndex, -1));
        }
    }
}
