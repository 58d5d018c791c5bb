/*
 * Pops up a framed two-line message, a title over a value, each with its own scale and in a font
 * the caller chooses. Input works as in the plain message box: select raises Accepted, cancel
 * raises Cancelled, and either one closes the screen. Drawing sizes one box to fit both lines,
 * dims the screens behind by two thirds of the transition alpha, and fades the box and text with
 * the transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    class MessageBoxScreenSpecial : GameScreen
    {
        string messageTitle;
        string messageValue;
        float fTitleScale;
        float fValueScale;

        eFonts m_font;

        Texture2D texBackground;
        Texture2D texBackgroundWhite;


        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        public MessageBoxScreenSpecial(eFonts font, string messageTitle, string messageValue, float fTitleScale, float fValueScale)
        {
            this.messageTitle = messageTitle;
            this.messageValue = messageValue;
            this.fTitleScale = fTitleScale;
            this.fValueScale = fValueScale;

            m_font = font;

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

            // Select is tested before cancel, and each handler runs before ExitScreen is called.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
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
            SpriteFont font = SharedFonts.GetSpritefontFromEnum(m_font);

            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Box width is the wider of the two lines, so both stay inside the frame.
            Vector2 vBothStringsDimensions = font.MeasureString(messageTitle) * fTitleScale * ScreenMath.ScaleFactorVs800();
            // The title height is saved before the value's height is added, so it can later push
            // the value line to just under the title.
            float fHeight = vBothStringsDimensions.Y;
            vBothStringsDimensions.X = Math.Max(vBothStringsDimensions.X, font.MeasureString(messageValue).X * fValueScale * ScreenMath.ScaleFactorVs800());
            vBothStringsDimensions.Y += font.MeasureString(messageValue).Y * fValueScale  * ScreenMath.ScaleFactorVs800();

            Vector2 vPosToDraw = (viewportSize - vBothStringsDimensions) / 2;
            // The frames match the plain message box: white extends 32 and black 16 past the text
            // block. With a 300x30 title and a 100x20 value in 800x600, the block is 300x50 at
            // (250,275).
            Rectangle rectBackgroundWhite = new Rectangle((int)vPosToDraw.X - 32, (int)vPosToDraw.Y - 32, (int) vBothStringsDimensions.X + 64, (int)vBothStringsDimensions.Y + 64);
            Rectangle rectBackgroundMain = new Rectangle((int)vPosToDraw.X - 16, (int)vPosToDraw.Y - 16, (int)vBothStringsDimensions.X + 32, (int)vBothStringsDimensions.Y + 32);
            Color clr = new Color(255, 255, 255, TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.Draw(texBackgroundWhite, rectBackgroundWhite, clr);
            spriteBatch.Draw(texBackground, rectBackgroundMain, clr);

            // The title starts at the block's left edge, so it is centered only when it is the
            // wider of the two lines.
            spriteBatch.DrawString(font, messageTitle, vPosToDraw, clr, 0, Vector2.Zero, fTitleScale * ScreenMath.ScaleFactorVs800(), SpriteEffects.None, 0);
            vPosToDraw.Y += fHeight;
            float fValueWidth = font.MeasureString(messageValue).X * fValueScale * ScreenMath.ScaleFactorVs800();
            // The value is centered on its own width. In the example it is drawn at ((800-100)/2,
            // 275+30) = (350,305).
            vPosToDraw.X = (viewportSize.X - fValueWidth) / 2;
            spriteBatch.DrawString(font, messageValue, vPosToDraw, clr, 0, Vector2.Zero, fValueScale * ScreenMath.ScaleFactorVs800(), SpriteEffects.None, 0);

            spriteBatch.End();
       }

    }
}
