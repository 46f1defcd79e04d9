// Stand-in for the Steamworks.NET API: EUGCQuery, the ranking of a query over all Workshop items.
namespace Steamworks
{
    public enum EUGCQuery
    {
        k_EUGCQuery_RankedByPublicationDate
    }
}
