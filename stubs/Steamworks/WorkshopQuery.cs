// Stand-in for the Steamworks.NET API: one Workshop query of the local client, from its creation to its release.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    internal sealed class WorkshopQuery
    {
        public WorkshopQuery(AppId_t appId, uint page, Func<WorkshopItem, bool> matches, Comparison<WorkshopItem> order)
        {
            AppId = appId;
            Page = page;
            Matches = matches;
            Order = order;
        }

        public AppId_t AppId { get; }

        /// <summary>
        /// Pages count from 1.
        /// </summary>
        public uint Page { get; }

        public Func<WorkshopItem, bool> Matches { get; }

        public Comparison<WorkshopItem> Order { get; }

        public bool ReturnMetadata { get; set; }

        public bool ReturnLongDescription { get; set; }

        public bool ReturnChildren { get; set; }

        /// <summary>
        /// The items of the requested page, once the query was sent.
        /// </summary>
        public List<WorkshopItem> Results { get; set; }
    }
}
