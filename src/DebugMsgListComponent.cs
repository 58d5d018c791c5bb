/*
 * Keeps the six most recent debug strings in a fixed array, which Initialize builds along with a
 * sprite batch before AddDebugMessage can fill it. The message methods carry the Conditional
 * attribute, so calls to them are left out of any build that does not define DEBUGTEXTCOMPONENT
 * where the call is made.
 */
#region Using Statements
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GameStateManagement
{
    public class DebugMsgListComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Size of the message array, so AddDebugMessage keeps exactly this many slots.
        /// </summary>
        public const uint uiNumDebugScreenTextMessages = 6;

        public const uint uiAvatarStatsUpdateFrequencyMS = 1000;


        private Timer m_AvatarUpdateTimer;
        private string[] m_szDebugMessages; 
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Stays false until Initialize has run. AddDebugMessage checks it because the array is
        /// null before then.
        /// </summary>
        private bool m_bInitialized;

        public DebugMsgListComponent(Game game)
            : base(game)
        {
            m_bInitialized = false;
        }


        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            m_AvatarUpdateTimer = new Timer();
            m_szDebugMessages = new string[uiNumDebugScreenTextMessages];

            m_AvatarUpdateTimer.Start();

            for (int i = 0; i < m_szDebugMessages.Length; i++)
            {
                m_szDebugMessages[i] = null;
            }
            spriteBatch = new SpriteBatch(GraphicsDevice);
            m_bInitialized = true;
        }

        /// <summary>
        /// Update the component.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            
        }

        [System.Diagnostics.Conditional("DEBUGTEXTCOMPONENT")]
        public void AddDebugMessage(string szMessage)
        {
           
        }


        [System.Diagnostics.Conditional("DEBUGTEXTCOMPONENT")]
        public void AddDebugMessage(int iLogLevel, string szMessage)
        {
            if (m_bInitialized)
            {
                // Moves every slot down by one, so the oldest message at index 0 falls off and the
                // newest goes last. For example, [a,b,c,d,e,f] plus g becomes [b,c,d,e,f,g].
                for (int i = 0; i < m_szDebugMessages.Length-1; i++)
                {
                    m_szDebugMessages[i] = m_szDebugMessages[i+1];
                }
                m_szDebugMessages[m_szDebugMessages.Length-1] = szMessage;
            }
        }
        [System.Diagnostics.Conditional("DEBUGTEXTCOMPONENT")]
        public void AddWarningScreen(string szMessage)
        {
        }        
    }
}
