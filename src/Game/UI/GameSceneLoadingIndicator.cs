/*
 * Game scene loading indicator that adds nothing to its base class.
 */
using QuateRel.SceneControl;

namespace QuateRel.Game.UI
{
    public class GameSceneLoadingIndicator : BasicSceneLoadingIndicator
    {
    }
}
