/*
 * Enumerates four screen phases: transitioning on, active, transitioning off, and hidden.
 */
namespace GameStateManagement
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }
}
