// Stand-in for the Steamworks.NET API: SteamUGC, the Steam Workshop. Here the Workshop is a folder on this machine
// (see Workshop): items are created, updated, queried, subscribed to and installed there, and every user is the
// local client's user. Results of asynchronous calls come from a later SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Steamworks
{
    public static class SteamUGC
    {
        private const int ItemsPerPage = 50;
        private const int TitleMaxLength = 128;
        private const int DescriptionMaxLength = 8000;
        private const int ShortDescriptionMaxLength = 255;
        private const int MetadataMaxLength = 5000;
        private const int TagMaxLength = 255;

        private static readonly object Sync = new object();
        private static readonly Dictionary<ulong, WorkshopQuery> Queries = new Dictionary<ulong, WorkshopQuery>();
        private static readonly Dictionary<ulong, WorkshopUpdate> Updates = new Dictionary<ulong, WorkshopUpdate>();
        private static readonly HashSet<ulong> PlaytimeTracked = new HashSet<ulong>();
        private static ulong _lastQuery;
        private static ulong _lastUpdate;

        /// <summary>
        /// Everything the local user may see: public items and their own, newest first.
        /// </summary>
        public static UGCQueryHandle_t CreateQueryAllUGCRequest(EUGCQuery eQueryType, EUGCMatchingUGCType eMatchingeMatchingUGCTypeFileType, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            return AddQuery(new WorkshopQuery(
                nConsumerAppID,
                unPage,
                item => item.Visibility == ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic ||
                        item.Owner == (ulong)LocalClient.UserId,
                NewestFirst));
        }

        /// <summary>
        /// The items the given user is subscribed to, newest first.
        /// </summary>
        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType, EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            return AddQuery(new WorkshopQuery(
                nConsumerAppID,
                unPage,
                item => item.Subscribers.Contains((uint)unAccountID),
                NewestFirst));
        }

        public static bool SetReturnMetadata(UGCQueryHandle_t handle, bool bReturnMetadata)
        {
            return WithQuery(handle, query => query.ReturnMetadata = bReturnMetadata);
        }

        public static bool SetReturnLongDescription(UGCQueryHandle_t handle, bool bReturnLongDescription)
        {
            return WithQuery(handle, query => query.ReturnLongDescription = bReturnLongDescription);
        }

        public static bool SetReturnChildren(UGCQueryHandle_t handle, bool bReturnChildren)
        {
            return WithQuery(handle, query => query.ReturnChildren = bReturnChildren);
        }

        /// <summary>
        /// Items keep one title and description in whatever language they were written in, so the
        /// language asked for changes nothing.
        /// </summary>
        public static bool SetLanguage(UGCQueryHandle_t handle, string pchLanguage)
        {
            return WithQuery(handle, query => { });
        }

        /// <summary>
        /// Reads the requested page from the folder now; the SteamUGCQueryCompleted_t comes with a
        /// later RunCallbacks.
        /// </summary>
        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle)
        {
            var completed = new SteamUGCQueryCompleted_t { m_handle = handle };
            WorkshopQuery query = GetQuery(handle);
            if (query == null || query.Page == 0)
            {
                completed.m_eResult = EResult.k_EResultInvalidParam;
                return CallbackDispatcher.Finish(completed);
            }

            List<WorkshopItem> items = Workshop.Current.GetItems()
                .Where(item => item.AppId == (uint)query.AppId && query.Matches(item))
                .ToList();
            items.Sort(query.Order);
            List<WorkshopItem> page = items.Skip((int)(query.Page - 1) * ItemsPerPage).Take(ItemsPerPage).ToList();
            lock (Sync)
            {
                query.Results = page;
            }

            completed.m_eResult = EResult.k_EResultOK;
            completed.m_unNumResultsReturned = (uint)page.Count;
            completed.m_unTotalMatchingResults = (uint)items.Count;
            return CallbackDispatcher.Finish(completed);
        }

        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            pDetails = default;
            if (!TryGetResult(handle, index, out WorkshopQuery query, out WorkshopItem item))
            {
                return false;
            }

            string description = item.Description ?? "";
            if (!query.ReturnLongDescription && description.Length > ShortDescriptionMaxLength)
            {
                description = description.Substring(0, ShortDescriptionMaxLength);
            }

            pDetails = new SteamUGCDetails_t
            {
                m_nPublishedFileId = new PublishedFileId_t(item.Id),
                m_ulSteamIDOwner = item.Owner,
                m_rtimeUpdated = item.Updated,
                m_rgchTitle = item.Title ?? "",
                m_rgchDescription = description,
                m_nFileSize = (int)Math.Min(item.FileSize, int.MaxValue),
                // No call of this Workshop adds a dependency to an item.
                m_unNumChildren = 0
            };
            return true;
        }

        /// <summary>
        /// The metadata is empty unless the query asked for it, and cut to fit cchMetadatasize
        /// characters with the terminating zero of the native API.
        /// </summary>
        public static bool GetQueryUGCMetadata(UGCQueryHandle_t handle, uint index, out string pchMetadata, uint cchMetadatasize)
        {
            pchMetadata = null;
            if (!TryGetResult(handle, index, out WorkshopQuery query, out WorkshopItem item))
            {
                return false;
            }

            string metadata = query.ReturnMetadata ? item.Metadata ?? "" : "";
            int maxLength = (int)Math.Min(Math.Max(cchMetadatasize, 1u) - 1, int.MaxValue);
            pchMetadata = metadata.Length > maxLength ? metadata.Substring(0, maxLength) : metadata;
            return true;
        }

        /// <summary>
        /// Items have no dependencies here (see m_unNumChildren), so nothing is written.
        /// </summary>
        public static bool GetQueryUGCChildren(UGCQueryHandle_t handle, uint index, PublishedFileId_t[] pvecPublishedFileID, uint cMaxEntries)
        {
            return TryGetResult(handle, index, out WorkshopQuery query, out _) && query.ReturnChildren;
        }

        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle)
        {
            lock (Sync)
            {
                return Queries.Remove((ulong)handle);
            }
        }

        /// <summary>
        /// An item is installed while the local user is subscribed to it and it has content; it is
        /// installed in its content folder in the Workshop.
        /// </summary>
        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
        {
            punSizeOnDisk = 0;
            pchFolder = null;
            punTimeStamp = 0;
            if (!TryGetInstalled(nPublishedFileID, out WorkshopItem item, out string folder) || folder.Length >= cchFolderSize)
            {
                return false;
            }

            punSizeOnDisk = (ulong)item.FileSize;
            pchFolder = folder;
            punTimeStamp = item.Updated;
            return true;
        }

        /// <summary>
        /// Installing is copying nothing, so an installed item is fully downloaded and any other has
        /// no download.
        /// </summary>
        public static bool GetItemDownloadInfo(PublishedFileId_t nPublishedFileID, out ulong punBytesDownloaded, out ulong punBytesTotal)
        {
            punBytesDownloaded = 0;
            punBytesTotal = 0;
            if (!TryGetInstalled(nPublishedFileID, out WorkshopItem item, out _))
            {
                return false;
            }

            punBytesDownloaded = (ulong)item.FileSize;
            punBytesTotal = (ulong)item.FileSize;
            return true;
        }

        /// <summary>
        /// Notes which items are being played with.
        /// </summary>
        public static void StartPlaytimeTracking(PublishedFileId_t[] pvecPublishedFileID, uint unNumPublishedFileIDs)
        {
            lock (Sync)
            {
                foreach (PublishedFileId_t id in pvecPublishedFileID.Take((int)unNumPublishedFileIDs))
                {
                    PlaytimeTracked.Add((ulong)id);
                }
            }
        }

        public static void StopPlaytimeTrackingForAllItems()
        {
            lock (Sync)
            {
                PlaytimeTracked.Clear();
            }
        }

        /// <summary>
        /// Subscribing installs the item at once: RemoteStoragePublishedFileSubscribed_t and, if the
        /// item has content, ItemInstalled_t follow on the next RunCallbacks. Subscribing again does
        /// nothing.
        /// </summary>
        public static void SubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            Workshop workshop = Workshop.Current;
            lock (Sync)
            {
                if (!TryGetItem(workshop, nPublishedFileID, out WorkshopItem item) || item.Subscribers.Contains((uint)LocalClient.AccountId))
                {
                    return;
                }

                item.Subscribers.Add((uint)LocalClient.AccountId);
                workshop.Save(item);
                CallbackDispatcher.Post(new RemoteStoragePublishedFileSubscribed_t { m_nAppID = new AppId_t(item.AppId) });
                if (Directory.Exists(workshop.GetContentFolder(item.Id)))
                {
                    CallbackDispatcher.Post(new ItemInstalled_t { m_unAppID = new AppId_t(item.AppId) });
                }
            }
        }

        /// <summary>
        /// RemoteStoragePublishedFileUnsubscribed_t follows on the next RunCallbacks; the item's
        /// content stays in the Workshop.
        /// </summary>
        public static void UnsubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            Workshop workshop = Workshop.Current;
            lock (Sync)
            {
                if (!TryGetItem(workshop, nPublishedFileID, out WorkshopItem item) || !item.Subscribers.Remove((uint)LocalClient.AccountId))
                {
                    return;
                }

                workshop.Save(item);
                CallbackDispatcher.Post(new RemoteStoragePublishedFileUnsubscribed_t { m_nAppID = new AppId_t(item.AppId) });
            }
        }

        /// <summary>
        /// The new item belongs to the local user and has no content until an update is submitted.
        /// </summary>
        public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType)
        {
            try
            {
                WorkshopItem item = Workshop.Current.CreateItem(nConsumerAppId, LocalClient.UserId);
                return CallbackDispatcher.Finish(new CreateItemResult_t
                {
                    m_eResult = EResult.k_EResultOK,
                    m_nPublishedFileId = new PublishedFileId_t(item.Id)
                });
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                LocalClient.Warn($"CreateItem failed: {ex.Message}");
                return CallbackDispatcher.Finish(new CreateItemResult_t { m_eResult = EResult.k_EResultFail });
            }
        }

        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
        {
            lock (Sync)
            {
                _lastUpdate++;
                Updates[_lastUpdate] = new WorkshopUpdate(nConsumerAppId, nPublishedFileID);
                return new UGCUpdateHandle_t(_lastUpdate);
            }
        }

        public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility)
        {
            return WithUpdate(handle, update => update.Visibility = eVisibility);
        }

        public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle)
        {
            return pchTitle != null && pchTitle.Length <= TitleMaxLength && WithUpdate(handle, update => update.Title = pchTitle);
        }

        public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription)
        {
            return pchDescription != null && pchDescription.Length <= DescriptionMaxLength && WithUpdate(handle, update => update.Description = pchDescription);
        }

        public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags)
        {
            return pTags != null && pTags.All(tag => tag != null && tag.Length <= TagMaxLength) &&
                   WithUpdate(updateHandle, update => update.Tags = pTags.ToList());
        }

        public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData)
        {
            return pchMetaData != null && pchMetaData.Length <= MetadataMaxLength && WithUpdate(handle, update => update.Metadata = pchMetaData);
        }

        /// <summary>
        /// The preview file must exist; it is copied when the update is submitted.
        /// </summary>
        public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile)
        {
            return pszPreviewFile != null && File.Exists(pszPreviewFile) && WithUpdate(handle, update => update.PreviewFile = Path.GetFullPath(pszPreviewFile));
        }

        /// <summary>
        /// The content folder must exist; it is copied when the update is submitted.
        /// </summary>
        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder)
        {
            return pszContentFolder != null && Directory.Exists(pszContentFolder) && WithUpdate(handle, update => update.ContentFolder = Path.GetFullPath(pszContentFolder));
        }

        /// <summary>
        /// Copies the content folder and preview into the item and records what was set, now; the
        /// SubmitItemUpdateResult_t comes with a later RunCallbacks. Only the item's owner, in the
        /// item's app, may update it.
        /// </summary>
        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
        {
            WorkshopUpdate update;
            lock (Sync)
            {
                if (!Updates.TryGetValue((ulong)handle, out update) || update.Submitted)
                {
                    LocalClient.Warn($"SubmitItemUpdate: no pending update with handle {handle}.");
                    return CallbackDispatcher.Finish(new SubmitItemUpdateResult_t { m_eResult = EResult.k_EResultInvalidParam });
                }

                update.Submitted = true;
            }

            return CallbackDispatcher.Finish(new SubmitItemUpdateResult_t { m_eResult = Submit(update) });
        }

        /// <summary>
        /// The copy is made during SubmitItemUpdate, so a submitted update shows all its bytes as
        /// done while its result waits for RunCallbacks.
        /// </summary>
        public static EItemUpdateStatus GetItemUpdateProgress(UGCUpdateHandle_t handle, out ulong punBytesProcessed, out ulong punBytesTotal)
        {
            punBytesProcessed = 0;
            punBytesTotal = 0;
            lock (Sync)
            {
                if (!Updates.TryGetValue((ulong)handle, out WorkshopUpdate update))
                {
                    return EItemUpdateStatus.k_EItemUpdateStatusInvalid;
                }

                if (!update.Submitted)
                {
                    return EItemUpdateStatus.k_EItemUpdateStatusPreparingConfig;
                }

                punBytesProcessed = update.BytesCopied;
                punBytesTotal = update.BytesCopied;
                return EItemUpdateStatus.k_EItemUpdateStatusCommittingChanges;
            }
        }

        private static EResult Submit(WorkshopUpdate update)
        {
            Workshop workshop = Workshop.Current;
            if (!workshop.TryGetItem(update.ItemId, out WorkshopItem item))
            {
                LocalClient.Warn($"SubmitItemUpdate: there is no Workshop item {update.ItemId}.");
                return EResult.k_EResultFileNotFound;
            }

            if (item.AppId != (uint)update.AppId || item.Owner != (ulong)LocalClient.UserId)
            {
                LocalClient.Warn($"SubmitItemUpdate: Workshop item {update.ItemId} is not the local user's item of app {update.AppId}.");
                return EResult.k_EResultInvalidParam;
            }

            try
            {
                if (update.ContentFolder != null)
                {
                    item.FileSize = workshop.ReplaceContent(item.Id, update.ContentFolder);
                    update.BytesCopied = (ulong)item.FileSize;
                }

                if (update.PreviewFile != null)
                {
                    workshop.ReplacePreview(item.Id, update.PreviewFile);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                LocalClient.Warn($"SubmitItemUpdate: copying into Workshop item {update.ItemId} failed: {ex.Message}");
                return ex is FileNotFoundException || ex is DirectoryNotFoundException ? EResult.k_EResultFileNotFound : EResult.k_EResultFail;
            }

            item.Title = update.Title ?? item.Title;
            item.Description = update.Description ?? item.Description;
            item.Metadata = update.Metadata ?? item.Metadata;
            item.Tags = update.Tags ?? item.Tags;
            item.Visibility = update.Visibility ?? item.Visibility;
            item.Updated = Workshop.Now();
            workshop.Save(item);
            return EResult.k_EResultOK;
        }

        private static int NewestFirst(WorkshopItem x, WorkshopItem y)
        {
            int byCreation = y.Created.CompareTo(x.Created);
            return byCreation != 0 ? byCreation : y.Id.CompareTo(x.Id);
        }

        private static UGCQueryHandle_t AddQuery(WorkshopQuery query)
        {
            lock (Sync)
            {
                _lastQuery++;
                Queries[_lastQuery] = query;
                return new UGCQueryHandle_t(_lastQuery);
            }
        }

        private static WorkshopQuery GetQuery(UGCQueryHandle_t handle)
        {
            lock (Sync)
            {
                if (Queries.TryGetValue((ulong)handle, out WorkshopQuery query))
                {
                    return query;
                }
            }

            LocalClient.Warn($"No Workshop query with handle {handle}.");
            return null;
        }

        private static bool WithQuery(UGCQueryHandle_t handle, Action<WorkshopQuery> change)
        {
            WorkshopQuery query = GetQuery(handle);
            if (query == null)
            {
                return false;
            }

            lock (Sync)
            {
                change(query);
            }

            return true;
        }

        private static bool TryGetResult(UGCQueryHandle_t handle, uint index, out WorkshopQuery query, out WorkshopItem item)
        {
            item = null;
            query = GetQuery(handle);
            lock (Sync)
            {
                if (query?.Results == null || index >= query.Results.Count)
                {
                    return false;
                }

                item = query.Results[(int)index];
                return true;
            }
        }

        /// <summary>
        /// Updates that were submitted can't be changed any more.
        /// </summary>
        private static bool WithUpdate(UGCUpdateHandle_t handle, Action<WorkshopUpdate> change)
        {
            lock (Sync)
            {
                if (!Updates.TryGetValue((ulong)handle, out WorkshopUpdate update) || update.Submitted)
                {
                    LocalClient.Warn($"No pending Workshop item update with handle {handle}.");
                    return false;
                }

                change(update);
                return true;
            }
        }

        private static bool TryGetItem(Workshop workshop, PublishedFileId_t id, out WorkshopItem item)
        {
            if (workshop.TryGetItem(id, out item))
            {
                return true;
            }

            LocalClient.Warn($"There is no Workshop item {id}.");
            return false;
        }

        private static bool TryGetInstalled(PublishedFileId_t id, out WorkshopItem item, out string folder)
        {
            Workshop workshop = Workshop.Current;
            folder = null;
            if (!workshop.TryGetItem(id, out item) || !item.Subscribers.Contains((uint)LocalClient.AccountId))
            {
                return false;
            }

            folder = workshop.GetContentFolder(item.Id);
            return Directory.Exists(folder);
        }
    }
}
