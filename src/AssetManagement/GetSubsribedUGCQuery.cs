/*
 * Pages through the Steam Workshop items that the logged-in user subscribes to for the running app
 * and turns each one into a SteamPack. CreateQuery builds one request per page and asks for
 * metadata, the long description, children and a language. The base UGCQuery sends that request
 * and calls ProcessItem for each returned slot. ProcessItem reads the item's JSON metadata,
 * install folder and child ids, and asks Steam for each owner's name once.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Steamworks;

namespace QuateRel.AssetManagement {
  public class GetSubsribedUGCQuery : UGCQuery<SteamPack> {
    /// <summary>
    /// Static, so every query instance shares it. An owner id is added the first time it is seen,
    /// and the name request goes out only then.
    /// </summary>
    private static readonly HashSet<ulong> _requestedUserNames = new HashSet<ulong>();

    public GetSubsribedUGCQuery() {}

    protected override UGCQueryHandle_t CreateQuery(uint pageIndex, AppId_t appId) {
      Logger.Log($"Logged in = {SteamUser.BLoggedOn()}");
      // The language code from settings wins; the game's current Steam language is used only when
      // that setting is null.
      string llanguage = Manager<Settings>.Current.SteamLanguageCode.Value ?? SteamApps.GetCurrentGameLanguage();
      UGCQueryHandle_t queryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Subscribed, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, appId, appId, pageIndex);
      SteamUGC.SetReturnMetadata(queryHandle, true);
      SteamUGC.SetReturnLongDescription(queryHandle, true);
      SteamUGC.SetReturnChildren(queryHandle, true);
      SteamUGC.SetLanguage(queryHandle, llanguage);
      return queryHandle;
    }

    protected override bool ProcessItem(SteamUGCQueryCompleted_t page, SteamUGCDetails_t details, uint i, out SteamPack result) {
      // Metadata
      if (!SteamUGC.GetQueryUGCMetadata(page.m_handle, i, out string metadata, 32768u)) {
        Logger.LogError("GetQueryUGCMetadata = false");
        result = null;
        return false;
      }
      // Install info.
      SteamUGC.GetItemInstallInfo(details.m_nPublishedFileId, out  _, out string path, 32768u, out  _);
      // Request names.
      ulong steamId = details.m_ulSteamIDOwner;
      if (_requestedUserNames.Add(steamId)) {
        SteamFriends.RequestUserInformation(new CSteamID(steamId), true);
      }
      // Children (dependencies).
      List<SteamPackId> children = new List<SteamPackId>();
      // Children are the item's dependencies. The buffer is sized from the count in the details,
      // so 3 children give a 3-slot array passed with length 3.
      if (details.m_unNumChildren > 0) {
        PublishedFileId_t[] childrenIds = new PublishedFileId_t[details.m_unNumChildren];
        SteamUGC.GetQueryUGCChildren(page.m_handle, i, childrenIds, (uint)childrenIds.Length);
        foreach (PublishedFileId_t childrenId in childrenIds) {
          children.Add(new SteamPackId(childrenId));
        }
      }
      // Create a pack.
      SteamWorkshopHelper.SteamPackMetadata data = JsonConvert.DeserializeObject<SteamWorkshopHelper.SteamPackMetadata>(metadata);
      // A null deserialization drops the item; the base class still counts the slot as fetched but
      // adds nothing to the result.
      if (data == null) {
        Logger.LogError("Metadata is empty");
        result = null;
        return false;
      }
      result = new SteamPack(path, data.Name, BuildVersion.Parse(data.BuildVersion), details, children);
      return true;
    }
  }
}
