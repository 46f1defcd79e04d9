namespace QuateRel.SceneControl {
  public static class SceneControllerExtensions {
    /// <summary>
    /// The controller as the scene's own controller type, e.g. Current.As&lt;GameController&gt;()
    /// in the game scene; a cast, so asking for another scene's type throws.
    /// </summary>
    public static T As<T>(this SceneController controller) where T : SceneController {
      return (T) controller;
    }
  }
}
