/*
 * Builds a Steam Workshop query for items of the given app, newest publications first, and turns
 * every returned item into its published file id without filtering any out.
 */
using Steamworks;

namespace QuateRel.AssetManagement {
	public class GetAllUGCQuery : UGCQuery<PublishedFileId_t> {
		protected override UGCQueryHandle_t CreateQuery(uint pageIndex, AppId_t appId) {
			return SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByPublicationDate, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, appId, appId, pageIndex);
		}

		protected override bool ProcessItem(SteamUGCQueryCompleted_t page, SteamUGCDetails_t details, uint i, out PublishedFileId_t result) {
			result = details.m_nPublishedFileId;
			return true;
		}
	}
}
