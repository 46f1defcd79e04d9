namespace QuateRel.SceneControl;

/// <summary>
/// Reports the progress of loading a scene and is told when the scene has loaded.
/// </summary>
public interface ISceneLoadingProgressReporter : IProgressReporter, ISceneLoadedHandler
{
}
