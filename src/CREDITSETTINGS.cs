/*
 * Groups three float values setting credit text size, line spacing and scroll speed.
 */
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
	// Credit screen settings
	internal struct CREDITSETTINGS
	{
		public float			fDefaultFontSize;
		public float			fLineSpacing;
		public float			fScrollPerSecond;
	}	
}
