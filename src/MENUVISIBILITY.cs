/*
 * Describes menu visibility as a Visible, Fading or Invisible state, plus a visible flag and an
 * alpha value.
 */
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    internal enum MenuVisibilityState
    {
        Visible,
        Fading,
        Invisible
    }
	
	internal struct MenuVisibility
	{
        public MenuVisibilityState     state;
		public bool     bVisible;
		public float    fMenuAlpha;	
	}
}
