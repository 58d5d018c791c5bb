/*
 * Pops up a centered, framed text message and waits for the controlling player to press select or
 * cancel. Either press raises the matching event, if it has subscribers, and then closes the
 * screen. Drawing dims everything behind the box and fades the box in and out with the screen's
 * transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    class MessageBoxScreen : GameScreen
    {
        string message;
        Texture2D texBackground;
        Texture2D texBackgroundWhite;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public MessageBoxScreen(string message)
        {
            this.message = message;
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            texBackground = SharedGraphics.m_Black;
            texBackgroundWhite = SharedGraphics.m_White;
        }


        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Select is checked first, so a press that counts as both is treated only as an
            // accept.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The event is raised before ExitScreen, so handlers see the choice before the box
                // starts closing.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMessageBoxScreen);

            // The dimming is two thirds of the transition alpha, so a fully shown box darkens the
            // screens behind by two thirds of full strength.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = font.MeasureString(message) * GLOBALS.fMessageBoxScale * ScreenMath.ScaleFactorVs800();
            Vector2 textPosition = (viewportSize - textSize) / 2;
            // Two nested frames are drawn: the white one extends 32 past the text and the black
            // one 16, which leaves a 16-wide white border. For 200x40 text in an 800x600 viewport,
            // the text sits at (300,280), the white frame at (268,248,264,104) and the black one
            // at (284,264,232,72).
            Rectangle rectBackgroundWhite = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 32, (int)textSize.X + 64, (int)textSize.Y + 64);
            Rectangle rectBackgroundMain = new Rectangle((int)textPosition.X - 16, (int)textPosition.Y - 16, (int)textSize.X + 32, (int)textSize.Y + 32);
            Color clr = new Color(255, 255, 255, TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.Draw(texBackgroundWhite, rectBackgroundWhite, clr);
            spriteBatch.Draw(texBackground, rectBackgroundMain, clr);
            spriteBatch.DrawString(font, message, textPosition, clr, 0, Vector2.Zero, GLOBALS.fMessageBoxScale * ScreenMath.ScaleFactorVs800(), SpriteEffects.None, 0);
            spriteBatch.End();
        }

    }
}
