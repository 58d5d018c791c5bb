using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace GameStateManagement
{
    /// <summary>
    /// Placement, scale, colour and justification for one menu entry.
    /// </summary>
    class MENUENTRYINFO
    {
        public Vector2 v;
        public float f;
        public Color c;
        public eFontJustification j;

        public MENUENTRYINFO(Vector2 p_v, float p_f, Color p_c, eFontJustification p_j)
        {
            v= p_v;
            f=p_f;
            c=p_c;
            j = p_j;
        }
    }
}
