/*
 * Holds one line of text with its justification and its size.
 */
using System;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    struct CREDITLINE
    {
        public String sz;
        public eFontJustification eJust;
        public float fSize;
    }
}
