/*
 * Base for pages that edit world settings. Initialize stores the settings and whether a new game
 * is being set up, then builds the page. The footer shows only for new games.
 */
namespace QuateRel.Game.UI
{
  public abstract class GameSettingsWindowWorldSettingsPage : GameSettingsWindowPage
  {
    public bool NewGame { get; private set; }
    
    public WorldSettings WorldSettings { get; private set; }

    protected override bool HasFooter => NewGame;

    public void Initialize(WorldSettings worldSettings, bool newGame)
    {
      WorldSettings = worldSettings;
      NewGame = newGame;
      InitializePage();
    }
  }
}
