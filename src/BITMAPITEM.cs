/*
 * Groups a texture with a name, a position and a size so they can be stored and passed as one
 * value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagement
{
    struct BITMAPITEM
    {
        public Texture2D tex;
        public string szName;
        public Vector2 vPos;
        public float fSize;
    }
}
