// Stand-in for the Steamworks.NET API: one pending update of a Workshop item, from StartItemUpdate to
// SubmitItemUpdate. Only what was set is changed on submit.
using System.Collections.Generic;

namespace Steamworks
{
    internal sealed class WorkshopUpdate
    {
        public WorkshopUpdate(AppId_t appId, PublishedFileId_t itemId)
        {
            AppId = appId;
            ItemId = itemId;
        }

        public AppId_t AppId { get; }

        public PublishedFileId_t ItemId { get; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Metadata { get; set; }

        public List<string> Tags { get; set; }

        public ERemoteStoragePublishedFileVisibility? Visibility { get; set; }

        public string PreviewFile { get; set; }

        public string ContentFolder { get; set; }

        public bool Submitted { get; set; }

        public ulong BytesCopied { get; set; }
    }
}
