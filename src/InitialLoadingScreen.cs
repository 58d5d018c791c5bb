// After the title screen, we show the loading screen so we have something to
// indicate the game is actually doing something.

using System.IO.Compression;
using Microsoft.Xna.Framework;


namespace GameStateManagement
{
    /// <summary>
    /// Passes an empty title and the shared title and loading-screen scales to MenuScreen, so the
    /// screen adds no menu entries of its own and only what the base class draws appears.
    /// </summary>
    class InitialLoadingScreen : MenuScreen
    {
        
        
        public InitialLoadingScreen() :
            base("", GLOBALS.fTitleScale, GLOBALS.fLoadingScreenScale)
        {
            
        }

        /// <summary>
        /// Left empty to override the base handling, so this screen ignores all player input while
        /// it waits.
        /// </summary>
        public override void HandleInput(InputState input)
        {
                   
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                               bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            // Nothing happens until the screen becomes active, so loading does not begin while the
            // screen is still covered by another or not yet in focus.
            if(!IsActive)
            {
                return;
            }
            
           
            // Hands the screen manager, the flag true and a null player to LoadingScreen.Load,
            // with a newly built DanceScreen as the screen to bring up.
            LoadingScreen.Load(ScreenManager, true, null,
                new DanceScreen()
                );
            
        }

        /// <summary>
        /// Only the base drawing is done here.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {            
            base.Draw(gameTime);                                                                      
        }       
    }
}
