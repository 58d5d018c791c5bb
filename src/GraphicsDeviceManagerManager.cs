using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Wraps a GraphicsDeviceManager that exists only in managed mode; in any other mode every
    /// member does nothing or returns 0 or null.
    /// </summary>
    public class GraphicsDeviceManagerManager
    {
        private GDMTTYPE m_GDMType;
        private GraphicsDeviceManager m_GraphicsDeviceManager;
        private Game m_Game;

        public GraphicsDeviceManagerManager(Game game, GDMTTYPE type)
        {
            m_GDMType = type;
            m_Game = game;
            // In any other mode no manager is created, so every member must check the type before
            // using it.
            if (m_GDMType == GDMTTYPE.GDMTT_Managed)
            {
                m_GraphicsDeviceManager = new GraphicsDeviceManager(m_Game);
            }
        }

        public void SetPreferredBackBufferSizes(int width, int height)
        {
            if (m_GDMType == GDMTTYPE.GDMTT_Managed)
            {
                m_GraphicsDeviceManager.PreferredBackBufferWidth = width;
                m_GraphicsDeviceManager.PreferredBackBufferHeight = height;
            }
        }

        public int PreferredBackBufferWidth
        {
            get
            {
                if (m_GDMType == GDMTTYPE.GDMTT_Managed)
                {
                    return m_GraphicsDeviceManager.PreferredBackBufferWidth;
                }
                else
                {
                    // Zero means no managed device, not a real width.
                    return 0;
                }
            }
            protected set
            {
                if (m_GDMType == GDMTTYPE.GDMTT_Managed)
                {
                    m_GraphicsDeviceManager.PreferredBackBufferWidth = value;
                }
            }
        }

        public int PreferredBackBufferHeight
        {
            get
            {
                if (m_GDMType == GDMTTYPE.GDMTT_Managed)
                {
                    return m_GraphicsDeviceManager.PreferredBackBufferHeight;
                }
                else
                {
                    return 0;
                }
            }
            protected set
            {
                if (m_GDMType == GDMTTYPE.GDMTT_Managed)
                {
                    m_GraphicsDeviceManager.PreferredBackBufferHeight = value;
                }
            }
        }
 

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                if (m_GDMType == GDMTTYPE.GDMTT_Managed)
                {
                    return m_GraphicsDeviceManager.GraphicsDevice;
                }
                else
                {
                    // Callers must handle null when the mode is not managed.
                    return null;
                }

            }
        }

        public Boolean IsFullScreen
        {
            set
            {
            }
        }

        public void ToggleFullScreen()
        {
        }
    }
}
