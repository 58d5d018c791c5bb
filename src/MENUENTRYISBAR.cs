/*
 * Holds the four values a bar-style menu entry is drawn with: a fill percentage, the bar's size,
 * and its background and solid colors. The constructor copies them in unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    class MENUENTRYISBAR
    {
        public float fPercentage;
        public Vector2 vBarSize;
        public Color BackgroundColor;
        public Color SolidColor;

        public MENUENTRYISBAR(float p_fPercentage, Vector2 p_vBarSize, Color p_BackgroundColor, Color p_SolidColor)
        {
            fPercentage = p_fPercentage;
            vBarSize = p_vBarSize;
            BackgroundColor = p_BackgroundColor;
            SolidColor = p_SolidColor;
        }

    }
}
