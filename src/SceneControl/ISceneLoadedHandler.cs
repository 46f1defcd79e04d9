/*
 * Callback interface invoked once a scene has finished loading.
 */
namespace QuateRel.SceneControl;

public interface ISceneLoadedHandler
{
    void OnSceneLoaded();
}
