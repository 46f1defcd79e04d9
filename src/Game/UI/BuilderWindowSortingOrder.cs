/*
 * Lists the two sort directions; Ascending is 0 and so the default.
 */
namespace QuateRel.Game.UI
{
    public enum BuilderWindowSortingOrder
    {
        Ascending,
        Descending
    }
}
