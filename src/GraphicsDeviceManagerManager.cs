/*
 * Owns the game's GraphicsDeviceManager and exposes a few of its settings through null-checked
 * members. The constructor creates the manager against the given Game, which registers it as that
 * game's graphics service. Back buffer sizes set here are preferences that XNA applies when the
 * device is created or changes are applied; this class never applies them itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Wraps the game's GraphicsDeviceManager, made in either GDMTTYPE mode; without one every
    /// member does nothing or returns 0 or null.
    /// </summary>
    public class GraphicsDeviceManagerManager
    {
        private GDMTTYPE m_GDMType;
        /// <summary>
        /// Created once in the constructor and never replaced in this class.
        /// </summary>
        private GraphicsDeviceManager m_GraphicsDeviceManager;
        private Game m_Game;

        public GraphicsDeviceManagerManager(Game game, GDMTTYPE type)
        {
            m_GDMType = type;
            m_Game = game;
            m_GraphicsDeviceManager = new GraphicsDeviceManager(m_Game);
        }

        /// <summary>
        /// Sets width and height together. Outside callers use this because the property setters
        /// are protected.
        /// </summary>
        public void SetPreferredBackBufferSizes(int width, int height)
        {
            if (m_GraphicsDeviceManager != null)
            {
                m_GraphicsDeviceManager.PreferredBackBufferWidth = width;
                m_GraphicsDeviceManager.PreferredBackBufferHeight = height;
            }
        }

        /// <summary>
        /// Returns the stored preference, not the current back buffer size, so the two can differ
        /// until changes are applied.
        /// </summary>
        public int PreferredBackBufferWidth
        {
            get
            {
                if (m_GraphicsDeviceManager != null)
                {
                    return m_GraphicsDeviceManager.PreferredBackBufferWidth;
                }
                else
                {
                    // Zero means no device manager, not a real width.
                    return 0;
                }
            }
            protected set
            {
                if (m_GraphicsDeviceManager != null)
                {
                    m_GraphicsDeviceManager.PreferredBackBufferWidth = value;
                }
            }
        }

        public int PreferredBackBufferHeight
        {
            get
            {
                if (m_GraphicsDeviceManager != null)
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
                if (m_GraphicsDeviceManager != null)
                {
                    m_GraphicsDeviceManager.PreferredBackBufferHeight = value;
                }
            }
        }
 

        /// <summary>
        /// Passes through the manager's device, which stays null until the manager has created it.
        /// </summary>
        public GraphicsDevice GraphicsDevice
        {
            get
            {
                if (m_GraphicsDeviceManager != null)
                {
                    return m_GraphicsDeviceManager.GraphicsDevice;
                }
                else
                {
                    // Callers must handle null when there is no device manager.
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
