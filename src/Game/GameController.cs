namespace QuateRel.Game
{
    public class GameController
    {
    }
}
