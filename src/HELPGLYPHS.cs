using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// The row of help glyphs a screen shows, moved from the standard place by
    /// vStartPositionAdjustment.
    /// </summary>
    class HELPGLYPHS
    {
        public List<TEXTUREANDSTRING> m_Glyphs = new List<TEXTUREANDSTRING>();
        public Vector2 vStartPositionAdjustment = Vector2.Zero;

        public void Add(Texture2D tex, string sz)
        {
            m_Glyphs.Add(new TEXTUREANDSTRING(tex, sz));
        }
    }
}
