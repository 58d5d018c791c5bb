#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Trial purchase screen. A or Start opens the Marketplace, then the screen waits for the Guide
    /// to appear and then disappear. It closes only if the game is no longer in trial mode
    /// afterwards. B, Back or Escape closes it at once.
    /// </summary>
    class BuyScreen : DisplayXMLScreen 
    {
        #region Fields

        BuyScreenState m_BuyScreenState;

        enum BuyScreenState
        {
            WaitingForButtonPress,
            WaitingForGuideUp,
            WaitingForGuideDown,
            Exitting
        };
        
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BuyScreen() : base( "Content\\XML\\BuyScreen.XML" ) 
        {
            m_BuyScreenState = BuyScreenState.WaitingForButtonPress;      
        }
 

        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            // Allow the base element to do its work
            base.LoadContent();
        }


        #endregion


        #region Public Methods


        /// <summary>
        /// Handle input.
        /// </summary>
        public override void HandleInput( InputState input )
        {
            // Look for any entries that may have been selected.
            PlayerIndex playerIndex;

            // Presses count only before the Marketplace opens. They are ignored while waiting on
            // the Guide and after exiting.
            if ( m_BuyScreenState == BuyScreenState.WaitingForButtonPress )
            {
                // Pressing A or Start shows the Marketplace UI
                if ( input.IsMenuSelect( ControllingPlayer, out playerIndex ) )
                {
                    // If this pad's profile cannot purchase, the state stays
                    // WaitingForButtonPress, so a different controller can try.
                    if ( !HELPER.ShowMarketplaceUIForSignedInGamerOrNot( playerIndex ) )
                    {
                        // choose a new profile to purchase the content
                        ScreenManager.AddScreen( new MessageBoxScreen( "Sorry, this controller's profile\ncannot purchase content" ), playerIndex );
                        return;
                    }

                    // press sound                    
                    m_BuyScreenState = BuyScreenState.WaitingForGuideUp;
                    SharedSounds.PlayCue("MenuSelect");

                    return;
                }

                if ( input.IsMenuCancel( ControllingPlayer, out playerIndex ) )
                {
                    m_BuyScreenState = BuyScreenState.Exitting;
                    ExitScreen();
                                       
                }
                return;
            } 
        }

        
        
        /// <summary>
        /// Updates the state of the screen.
        /// </summary>
        public override void Update( GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen )
        {
        
            switch ( m_BuyScreenState )
            {
                case  BuyScreenState.WaitingForGuideUp:
                    if( Guide.IsVisible )
                    {
                        // Waits until the Guide is visible before watching for it to close.
                        // Checking for "hidden" right away would match the frame before the Guide
                        // opens and end the wait early.
                        m_BuyScreenState = BuyScreenState.WaitingForGuideDown;
                    }
                    break;

                case  BuyScreenState.WaitingForGuideDown:
                    if ( !Guide.IsVisible )
                    {
                        // If the user is still in trial mode...check again and stay on this screen
                        if ( Guide.IsTrialMode )
                        {
                            // The purchase did not complete. The screen stays open and waits for
                            // another press.
                            m_BuyScreenState = BuyScreenState.WaitingForButtonPress;
                        }
                        else
                        {
                            // If the user purchased the game....close the screen
                            m_BuyScreenState = BuyScreenState.Exitting;
                            ExitScreen();
                        }
                    }
                    break;
            }
            
        
            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );
        }

        
        /// <summary>
        /// Draws the screen.
        /// </summary>
        public override void Draw( GameTime gameTime )
        {
            base.Draw( gameTime ); 

        }


        #endregion
    }
}
