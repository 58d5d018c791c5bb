#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        Texture2D backgroundTexture;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {
            // Half-second fades on and off.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Loads graphics content for this screen using a local ContentManager,
        /// so that it can be unloaded independently of the shared one.
        /// </summary>
        public override void LoadContent()
        {
            // A content manager is created only once, so reloading reuses it rather than creating
            // a second one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            // Later loads of the same asset come from this local manager, and unloading it frees
            // the texture without touching shared content.
            backgroundTexture = content.Load<Texture2D>("Bitmaps\\Other\\Blank");
        }

        public override void UnloadContent()
        {
            // Unloading releases the background texture, so Draw must not run afterwards until
            // LoadContent runs again.
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false keeps the screen active even though menus always cover it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Blending is off, so the background overwrites whatever was in the back buffer,
            // including any alpha.
            spriteBatch.Begin(SpriteBlendMode.None);
            // The sprite is sized to the logical screen width.
            HELPER.DrawSprite(spriteBatch, backgroundTexture, ScreenMath.m_vLogicalScreenDims.X,
                Vector2.Zero, 0, SpriteEffects.None, Color.White);
            spriteBatch.End();
        }


        #endregion
    }
}
