/*
 * Wraps the Steamworks UGC calls the game uses for workshop packs: listing subscriptions, download
 * progress, playtime tracking, unsubscribing and publishing a local pack. Static Callback fields
 * register for Steam's item-installed, subscribed and unsubscribed notifications. Each
 * notification goes through RaiseChangedEvent, which raises Changed only for this app's own id,
 * and PackManager reloads on that event. Publish runs a coroutine behind a Promise that creates
 * the workshop item if needed and saves its id on the pack. It then strips the pack's metadata
 * file, runs UpdateItem to set the fields and upload, and afterwards writes the metadata file back
 * and raises Changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Steamworks;
using TMPro;
using UnityEngine;

namespace QuateRel.AssetManagement {
    public static class SteamWorkshopHelper {
        /// <summary>
        /// JSON object stored as the item's workshop metadata through SetItemMetadata. Create
        /// records the pack name and the full string of the current build version.
        /// </summary>
        public class SteamPackMetadata {
            public string BuildVersion {
                get;
                set;
            }

            public string Name {
                get;
                set;
            }

            public static string Create(LocalPack pack) {
                var metadata = new SteamPackMetadata {
                    Name = pack.Name,
                    BuildVersion = QuateRel.BuildVersion.Current.ToFullString()
                };

                return JsonConvert.SerializeObject(metadata);
            }
        }

        /// <summary>
        /// The Callback objects are created when the class's static fields initialize, and these
        /// fields keep them referenced.
        /// </summary>
        private static readonly Callback<ItemInstalled_t> _itemInstalledCallback =
            Callback<ItemInstalled_t>.Create(OnItemInstalled);

        private static readonly Logger _logger = new Logger(null);

        private static readonly Callback<RemoteStoragePublishedFileSubscribed_t> _remoteStoragePublishedFileSubscribedCallback =
            Callback<RemoteStoragePublishedFileSubscribed_t>.Create(OnRemoteStoragePublishedFileSubscribed);

        private static readonly Callback<RemoteStoragePublishedFileUnsubscribed_t> _remoteStoragePublishedFileUnsubscribedCallback =
            Callback<RemoteStoragePublishedFileUnsubscribed_t>.Create(OnRemoteStoragePublishedFileUnsubscribed);

        private static readonly HashSet<ulong> _requestedUserNames = new HashSet<ulong>();

        public static event Action Changed;

        public static string GetItemUrl(ulong publishedFileId) {
            return string.Format("steam://url/CommunityFilePage/{0}", publishedFileId);
        }

        public static void OpenItemUrl(ulong publishedFileId) {
            Helper.OpenUrl(GetItemUrl(publishedFileId));
        }

        public static Promise<List<SteamPack>> FetchSubscribedPacks() {
            return new Promise<List<SteamPack>>(promise => new GetSubsribedUGCQuery().Run(promise));
        }

        /// <summary>
        /// A bytesTotal of 0 returns 0 instead of dividing by zero. For example, 512 of 2048 bytes
        /// gives 0.25.
        /// </summary>
        public static float GetDownloadProgress(SteamPack pack) {
            SteamUGC.GetItemDownloadInfo(
                (PublishedFileId_t)pack.PublishedFileId,
                out ulong bytesDownloaded,
                out ulong bytesTotal
            );

            if (bytesTotal != 0) {
                return (float)bytesDownloaded / bytesTotal;
            }

            return 0;
        }

        public static string GetUserName(ulong userId) {
            return SteamFriends.GetFriendPersonaName(new CSteamID(userId));
        }

        public static Promise<ulong> Publish(LocalPack pack, IProgress<float> progress) {
            if (pack == null) {
                throw new ArgumentNullException(nameof(pack));
            }

            return new Promise<ulong>(promise => Publish(promise, pack, progress));
        }

        /// <summary>
        /// Only SteamPack entries are tracked, and other pack kinds are filtered out. With none
        /// present, an empty array and a count of 0 are passed.
        /// </summary>
        public static void StartPlaytimeTracking(IEnumerable<Pack> enabledPacks) {
            PublishedFileId_t[] ids = enabledPacks
                .OfType<SteamPack>()
                .Select(x => (PublishedFileId_t)x.PublishedFileId)
                .ToArray();

            SteamUGC.StartPlaytimeTracking(ids, (uint)ids.Length);
        }

        public static void StopPlaytimeTracking() {
            SteamUGC.StopPlaytimeTrackingForAllItems();
        }

        public static void Unsubscribe(PublishedFileId_t publishedFileId) {
            SteamUGC.UnsubscribeItem(publishedFileId);
        }

        private static void OnItemInstalled(ItemInstalled_t param) {
            RaiseChangedEvent(param.m_unAppID);
        }

        private static void OnRemoteStoragePublishedFileSubscribed(RemoteStoragePublishedFileSubscribed_t param) {
            RaiseChangedEvent(param.m_nAppID);
        }

        private static void OnRemoteStoragePublishedFileUnsubscribed(RemoteStoragePublishedFileUnsubscribed_t param) {
            RaiseChangedEvent(param.m_nAppID);
        }

        private static IEnumerator Publish(
            Promise<ulong> promise,
            LocalPack pack,
            IProgress<float> progress
        ) {
            var logger = new Logger(nameof(SteamWorkshopHelper));
            // Whether to create a new item depends only on pack.Published. Otherwise the id
            // already stored on the pack is reused.
            bool newItem = !pack.Published;

            PublishedFileId_t publishedFileId;
            if (newItem) {
                // The using disposes the call wrapper even when a failure leaves the coroutine
                // through yield break.
                using (YieldableCallResult<CreateItemResult_t> createItemCall =
                    SteamUGC.CreateItem(SteamUtils.GetAppID(), EWorkshopFileType.k_EWorkshopFileTypeCommunity)
                    .Wait<CreateItemResult_t>()) {
                    yield return createItemCall;

                    CreateItemResult_t? callResult = createItemCall.GetResult();
                    // A null result means the call produced no result struct. That case is
                    // rejected with a SteamAPIException that carries no EResult.
                    if (callResult == null) {
                        var ex = new SteamAPIException();
                        logger.LogException(ex);
                        promise.Reject(ex);
                        yield break;
                    }

                    CreateItemResult_t result = callResult.Value;
                    if (result.m_eResult != EResult.k_EResultOK) {
                        var ex = new SteamAPIException(result.m_eResult);
                        logger.LogException(ex);
                        promise.Reject(ex);
                        yield break;
                    }

                    publishedFileId = result.m_nPublishedFileId;
                    // The new id is saved on the pack right after creation, before any content is
                    // uploaded.
                    pack.SetPublishedFileId((ulong)publishedFileId);
                }
            } else {
                publishedFileId = (PublishedFileId_t)pack.PublishedFileId.Value;
            }

            // UpdateItem's yield break ends only that nested coroutine. So the metadata file is
            // written back and Changed is raised whether the promise was resolved or rejected.
            pack.StripMetadataFile();

            yield return UpdateItem(promise, pack, progress, publishedFileId, newItem, logger);

            pack.WriteMetadataFile();

            Changed?.Invoke();
        }

        /// <summary>
        /// Steam can report notifications for other apps, so any app id other than this game's own
        /// is ignored.
        /// </summary>
        private static void RaiseChangedEvent(AppId_t appId) {
            if (appId != SteamUtils.GetAppID()) {
                return;
            }

            Changed?.Invoke();
        }

        /// <summary>
        /// Returns false for a null result, a non-OK EResult or a page with zero results. Only the
        /// first two cases are logged, and the empty page is a silent false.
        /// </summary>
        private static bool TryGetPageFromCallResult(
            SteamUGCQueryCompleted_t? callResult, Logger logger, out SteamUGCQueryCompleted_t page
        ) {
            page = default;
            if (callResult == null) {
                logger.LogException(new SteamAPIException());
                return false;
            }

            page = callResult.Value;
            if (page.m_eResult != EResult.k_EResultOK) {
                logger.LogException(new SteamAPIException(page.m_eResult));
                return false;
            }

            if (page.m_unNumResultsReturned == 0) {
                return false;
            }

            return true;
        }

        private static IEnumerator UpdateItem(
            Promise<ulong> promise,
            LocalPack pack,
            IProgress<float> progress,
            PublishedFileId_t publishedFileId,
            bool newItem,
            Logger logger
        ) {
            // Visibility, title and description are set only for a newly created item. Updates to
            // an existing item leave them unchanged and set only tags, metadata, preview and
            // content.
            UGCUpdateHandle_t updateHandle = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), publishedFileId);
            if (newItem) {
                // New items start as private.
                SteamUGC.SetItemVisibility(updateHandle, ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPrivate);

                if (!SteamUGC.SetItemTitle(updateHandle, pack.Title)) {
                    var ex = new SteamAPIException("Can't set the title for this item, probably too long.");
                    logger.LogException(ex);
                    promise.Reject(ex);
                    yield break;
                }

                if (!SteamUGC.SetItemDescription(updateHandle, pack.Description)) {
                    var ex = new SteamAPIException("Can't set the description for this item, probably too long.");
                    logger.LogException(ex);
                    promise.Reject(ex);
                    yield break;
                }
            }

            // Duplicate tags are removed before they are passed to Steam.
            if (!SteamUGC.SetItemTags(updateHandle, pack.Tags.Distinct().ToList())) {
                var ex = new SteamAPIException("Can't set tags for this item.");
                logger.LogException(ex);
                promise.Reject(ex);
                yield break;
            }

            if (!SteamUGC.SetItemMetadata(updateHandle, SteamPackMetadata.Create(pack))) {
                var ex = new SteamAPIException("Can't set the metadata for this item, probably too long.");
                logger.LogException(ex);
                promise.Reject(ex);
                yield break;
            }

            if (!SteamUGC.SetItemPreview(updateHandle, pack.GetPreviewFilePath())) {
                var ex = new SteamAPIException("Can't set the preview for this item, probably too big or corrupted.");
                logger.LogException(ex);
                promise.Reject(ex);
                yield break;
            }

            // The whole pack directory is given as the item content.
            if (!SteamUGC.SetItemContent(updateHandle, pack.Directory.FullName)) {
                var ex = new SteamAPIException("Can't set the content for this item.");
                logger.LogException(ex);
                promise.Reject(ex);
                yield break;
            }

            using (YieldableCallResult<SubmitItemUpdateResult_t> submitItemUpdateCall =
                SteamUGC.SubmitItemUpdate(updateHandle, null).Wait<SubmitItemUpdateResult_t>(logger)) {
                // The loop yields once per frame while the submit call is pending and reports
                // upload progress each time. A total of 0 reports 0, and 3 of 12 MB reports 0.25.
                while (submitItemUpdateCall.keepWaiting) {
                    EItemUpdateStatus status = SteamUGC.GetItemUpdateProgress(updateHandle, out ulong bytesDownloaded, out ulong bytesTotal);
                    progress.Report(bytesTotal == 0 ? 0 : (float)bytesDownloaded / bytesTotal);
                    logger.Log($"{status} {bytesDownloaded}/{bytesTotal} B");

                    yield return null;
                }

                SubmitItemUpdateResult_t? callResult = submitItemUpdateCall.GetResult();
                if (callResult == null) {
                    var ex = new SteamAPIException();
                    logger.LogException(ex);
                    promise.Reject(ex);
                    yield break;
                }

                SubmitItemUpdateResult_t result = callResult.Value;
                if (result.m_eResult != EResult.k_EResultOK) {
                    var ex = new SteamAPIException(result.m_eResult);
                    logger.LogException(ex);
                    promise.Reject(ex);
                    yield break;
                }
            }

            // The promise resolves with the published file id only after every setter and the
            // submit have succeeded. Each earlier failure rejects the promise and stops the
            // coroutine.
            promise.Resolve((ulong)publishedFileId);
        }
    }
}
