/*
 * Bundles the position, scale, color and text justification used to place one menu entry. The
 * constructor copies the four values in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace GameStateManagement
{
    class MENUENTRYINFO
    {
        public Vector2 vPos;
        public float fScale;
        public Color color;
        public eFontJustification eJust;

        public MENUENTRYINFO(Vector2 p_vPos, float p_fScale, Color p_color, eFontJustification p_eJust)
        {
            vPos= p_vPos;
            fScale=p_fScale;
            color=p_color;
            eJust = p_eJust;
        }
    }
}
