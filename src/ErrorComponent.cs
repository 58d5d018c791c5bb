using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// Game component kept in GLOBALS for error display; it draws nothing of its own.
    /// </summary>
    public class ErrorComponent : DrawableGameComponent
    {
        public ErrorComponent(Game game)
            : base(game)
        {
        }
    }
}
