using System.Threading;
using Xunit;

namespace GameStateManagement.Tests
{
    public class MenuVisibilityTests
    {
        [Fact]
        public void AutoFadeOutFadesAVisibleMenuToInvisible()
        {
            MENUVISIBILITYSTATE state = new MENUVISIBILITYSTATE(0, 0);
            state.Update();
            Assert.Equal(MenuVisibilityState.Visible, state.GetState());
            Assert.Equal(1.0f, state.GetInfo().fMenuAlpha);

            state.AutoFadeOut = true;
            state.Update();
            Assert.Equal(MenuVisibilityState.Fading, state.GetState());
            state.Update();
            MenuVisibility info = state.GetInfo();
            Assert.Equal(MenuVisibilityState.Invisible, info.state);
            Assert.False(info.bVisible);
            Assert.Equal(0.0f, info.fMenuAlpha);

            // SetState restarts the clock.
            state = new MENUVISIBILITYSTATE(50, 0);
            state.AutoFadeOut = true;
            Thread.Sleep(60);
            state.SetState(MenuVisibilityState.Visible);
            state.Update();
            Assert.Equal(MenuVisibilityState.Visible, state.GetState());
        }
    }
}
