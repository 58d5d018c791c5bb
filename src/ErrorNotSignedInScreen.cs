#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Popup messagebox screen, used to display error messages
    /// that only need to be acknowledged.
    /// </summary>
    class ErrorNotSignedInScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture;

        #endregion

        #region Events
        public event EventHandler<PlayerIndexEventArgs> Accepted;

        #endregion

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorNotSignedInScreen(string message) : this(message, true)
        {
        }

        public ErrorNotSignedInScreen(string message, bool includeUsageText)
        {
            if (includeUsageText)
            {
                // The usage line is part of the message, so it is measured and centred with the
                // rest.
                this.message = message + "\nA button: OK";
            }
            else
            {
                this.message = message;
            }

            // As a popup, the screens beneath stay drawn, which is why Draw darkens them first.
            IsPopup = true;

            // Short symmetric transitions of 0.2 s each way.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MessageBoxScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            // Loaded through the game-wide ContentManager, which returns the cached texture on
            // later loads of the same asset.
            gradientTexture = content.Load<Texture2D>(@"gradient");
        }

        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted
            // event, so it can tell which player triggered it.

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                // Accepted handlers run before ExitScreen, so they see the popup still present.
                ExitScreen();
            }
        }


        #endregion

        #region Draw


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontErrorNotSignedIn);

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // Centres the measured text, including the appended usage line, in the viewport.
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.
            const int hPad = 32;
            // The box is 64 pixels wider and 32 taller than the text, because each pad applies on
            // both sides.
            const int vPad = 16;

            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - hPad,
                                                          (int)textPosition.Y - vPad,
                                                          (int)textSize.X + hPad * 2,
                                                          (int)textSize.Y + vPad * 2);

            // Fade the popup alpha during transitions.
            Color colorLocal = new Color(255, 255, 255, TransitionAlpha);

            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, backgroundRectangle, colorLocal);
            spriteBatch.DrawString(font, message, textPosition, colorLocal);


            spriteBatch.End();
        }


        #endregion
    }
}
