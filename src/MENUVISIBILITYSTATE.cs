/*
 * Holds one visibility state and a timer that SetState restarts on every call, so each wait counts
 * from the moment the current state began. Update must be called repeatedly; it advances at most
 * one step per call and never leaves Invisible, so only SetState brings the menu back. With
 * AutoFadeOut off, the state stays wherever SetState put it. GetInfo turns the state and elapsed
 * time into the visible flag and alpha used for drawing.
 */
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// Tracks whether a menu is shown. With AutoFadeOut on, a Visible menu turns Fading
    /// msBeforeFade after it became Visible, its alpha falls from 1 to 0 over msFade, and then it
    /// is Invisible. SetState restarts that clock.
    /// </summary>
    internal class MENUVISIBILITYSTATE
    {
        private int m_iMSBeforeFade;
        private int m_iMSFade;
        private MenuVisibilityState m_State;
        private Timer m_Timer = new Timer();

        public bool AutoFadeOut;

        public MENUVISIBILITYSTATE(int msBeforeFade, int msFade)
        {
            m_iMSBeforeFade = msBeforeFade;
            m_iMSFade = msFade;
            SetState(MenuVisibilityState.Visible);
        }

        public void SetState(MenuVisibilityState state)
        {
            m_State = state;
            m_Timer.Start();
        }

        public MenuVisibilityState GetState()
        {
            return m_State;
        }

        public void Update()
        {
            if (!AutoFadeOut)
            {
                return;
            }

            if (m_State == MenuVisibilityState.Visible && m_Timer.GetElapsedMS() >= m_iMSBeforeFade)
            {
                SetState(MenuVisibilityState.Fading);
            }
            else if (m_State == MenuVisibilityState.Fading && m_Timer.GetElapsedMS() >= m_iMSFade)
            {
                SetState(MenuVisibilityState.Invisible);
            }
        }

        public MenuVisibility GetInfo()
        {
            MenuVisibility info = new MenuVisibility();
            info.state = m_State;
            info.bVisible = m_State != MenuVisibilityState.Invisible;

            switch (m_State)
            {
                case MenuVisibilityState.Visible:
                    info.fMenuAlpha = 1.0f;
                    break;
                case MenuVisibilityState.Fading:
                    // E.g. with msFade 2000, 500 ms into Fading gives 1 - 0.25 = 0.75; the clamp
                    // holds 0 if GetInfo runs after the fade time but before Update moves on to
                    // Invisible.
                    info.fMenuAlpha = MathHelper.Clamp(1.0f - (float)m_Timer.GetElapsedMS() / m_iMSFade, 0.0f, 1.0f);
                    break;
            }
            return info;
        }
    }
}
