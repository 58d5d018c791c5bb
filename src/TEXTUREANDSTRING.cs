using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// A help glyph: the button icon and the label drawn after it.
    /// </summary>
    class TEXTUREANDSTRING
    {
        public Texture2D tex;
        public string sz;

        public TEXTUREANDSTRING(Texture2D p_tex, string p_sz)
        {
            tex = p_tex;
            sz = p_sz;
        }
    }
}
