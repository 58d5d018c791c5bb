using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System.Threading;


namespace GameStateManagement
{
    /// <summary>
    /// The game object. The constructor must fill GLOBALS.TestParams before
    /// InitGraphics runs, because InitGraphics reads the reference-rasterizer flag from it.
    /// </summary>
    public class GameStateManagementGame : Game
    {
        private GraphicsDeviceManagerManager m_GDMManager;
        private ScreenManager m_screenManager;
        private bool m_bIsWidescreen;
        
        
        public GameStateManagementGame(string[] szArgs)
        {
            Content.RootDirectory = "Content";


            // Command-line test settings are parsed first so that everything built after this
            // point can read GLOBALS.TestParams.
            GLOBALS.TestSettingsManager = new TESTSETTINGSMANAGER();
            GLOBALS.TestSettingsManager.ParseAndStoreCommandLineParams(szArgs);             
            GLOBALS.TestParams = GLOBALS.TestSettingsManager.GetTestParams();
          
                                                             
            Components.Add( new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this) );

            // The graphics manager is created in the constructor so its back buffer preferences
            // are in place before Run creates the device.
            InitGraphics();

            // Start the screen manager in front of everything else.
            m_screenManager = new ScreenManager(this);
            // The screen manager draws at order 0 and the debug text at order 1, so the debug text
            // appears on top of every screen.
            m_screenManager.DrawOrder = 0;

                      
            // Add the screen manager that will give us updates and draws on a per frame basis.            
            Components.Add(m_screenManager);

            GLOBALS.g_DebugScreenTextComponent = new DebugMsgListComponent(this);
            GLOBALS.g_DebugScreenTextComponent.DrawOrder = 1;

            GLOBALS.g_ErrorComponent = new ErrorComponent(this);
        
            Components.Add(GLOBALS.g_DebugScreenTextComponent);
            Components.Add(GLOBALS.g_ErrorComponent);



            // Activate the first screens.
            m_screenManager.AddScreen( new BackgroundScreen(), null);
            // The background is added before the loading screen so it sits underneath it.
            m_screenManager.AddScreen( new InitialLoadingScreen(), null);
        }

        private void InitGraphics()
        {
            GDMTTYPE type = GLOBALS.TestParams.m_bUseRefRast ? GDMTTYPE.Reference : GDMTTYPE.Default;
            m_GDMManager = new GraphicsDeviceManagerManager(this,type); 
    

            // Display mode needs to be init until device is created for 360.
            float fWideScreenRatio = 1.5f;
            GraphicsAdapter it = GraphicsAdapter.DefaultAdapter;
            foreach ( GraphicsAdapter adapter in GraphicsAdapter.Adapters )
            {
            }

            float displayRatio = (float)it.CurrentDisplayMode.Width / it.CurrentDisplayMode.Height;
            // Ratio examples: 1280x720 gives 1.78, above 1.5, so it counts as widescreen. 1024x768
            // gives 1.33, so it is standard. Exactly 1.5 counts as standard.
            if( displayRatio > fWideScreenRatio )
            {
                m_bIsWidescreen = true;
            }
            else
            {
                m_bIsWidescreen = false;
            }

            // The adapter's own widescreen flag can only turn widescreen on. It never overrides a
            // positive ratio test.
            if( it.IsWideScreen )
            {
                m_bIsWidescreen = true;
            }

            if(m_bIsWidescreen)    
            {
                m_GDMManager.SetPreferredBackBufferSizes(1920, 1080); 
            }
            else
            {
                m_GDMManager.SetPreferredBackBufferSizes(800, 600); 
            }        
        }


        


        protected override void  Initialize()
        {
            GLOBALS.ContentManager = Content;
            SharedFonts.Initialize( GLOBALS.ContentManager);


            // Has to be after Graphics init!
            base.Initialize();

            // The graphics device exists only after base.Initialize, so anything that reads
            // GLOBALS.GraphicsDevice must come after that call.
            GLOBALS.GraphicsDevice = m_GDMManager.GraphicsDevice;
            Microsoft.Xna.Framework.GamerServices.Guide.NotificationPosition = Microsoft.Xna.Framework.GamerServices.NotificationPosition.TopRight;
             
            GLOBALS.SharedGraphics = new SharedGraphics();
            GLOBALS.SharedGraphics.Initialize();
            
            // Calculate Logical Screen Dims
            float fBSRatio = (float)m_GDMManager.PreferredBackBufferWidth / m_GDMManager.PreferredBackBufferHeight;

            GLOBALS.fLogicalScreenHeight = GLOBALS.fLogicalScreenWidth / fBSRatio;
            // The logical width is fixed at 200 and the height follows the back buffer ratio. For
            // example, 800x600 gives a ratio of 1.333 and a height of 150; 1920x1080 gives 1.778 and
            // a height of 112.5.
            ScreenMath.Init(GLOBALS.fLogicalScreenWidth, GLOBALS.fLogicalScreenHeight, 
                         m_GDMManager.GraphicsDevice.Viewport.Width, m_GDMManager.GraphicsDevice.Viewport.Height);

        }
        

        protected override void Draw(GameTime gameTime)
        {
            // The frame is cleared before base.Draw so that all components draw over black.
            m_GDMManager.GraphicsDevice.Clear(Microsoft.Xna.Framework.Graphics.Color.Black);
            base.Draw(gameTime);
        }


        
    }

    static class Program
    {
        static void Main(string[] args)
        {            
            
            // The using block disposes the game once Run returns.
            using (GameStateManagementGame game = new GameStateManagementGame(args))
            {
                // XBOX only - better to have this explicitly called, but prefer to 
                // call it on the game thread                
                Thread.CurrentThread.SetProcessorAffinity(GLOBALS.iMainThreadProcessorAffinity);
                

                // GLOBALS.Game is set before Run, so components can reach it during their
                // Initialize and every later frame.
                GLOBALS.Game = game;                                
                game.Run();
            }

            // This is set only after Run has returned and the game has been disposed.
            GLOBALS.bGameEnded = true;            
        }
    }
}
