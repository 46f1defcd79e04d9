// Stand-in for the Steamworks.NET API: one item of the local Workshop, as kept in its item.json.
using System.Collections.Generic;

namespace Steamworks
{
    internal sealed class WorkshopItem
    {
        public ulong Id { get; set; }

        public uint AppId { get; set; }

        public ulong Owner { get; set; }

        public string Title { get; set; } = "";

        public string Description { get; set; } = "";

        public string Metadata { get; set; } = "";

        public List<string> Tags { get; set; } = new List<string>();

        public ERemoteStoragePublishedFileVisibility Visibility { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        public uint Created { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        public uint Updated { get; set; }

        /// <summary>
        /// Bytes of the content folder.
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Account ids of the users subscribed to the item.
        /// </summary>
        public List<uint> Subscribers { get; set; } = new List<uint>();
    }
}
