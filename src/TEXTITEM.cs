/*
 * Describes a text item by position, size, font and justification, and declares those font and
 * justification enums.
 */
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
	internal struct TEXTITEM
	{
		public Vector2			vPos;
		public float			fSize;
		public eFonts			font;
		public eFontJustification eJust;
		public string			szText;
	}
	
	// Font's used
	public enum eFonts 
	{
		Miramonte_Bold,
		Pescadero_Bold,
		Gamefont,
		/// <summary>
		/// MAX sits after the three fonts, so its value, 3, equals the font count.
		/// </summary>
		MAX
	}

	public enum eFontJustification
	{
		Center,
		Left
	}
}
