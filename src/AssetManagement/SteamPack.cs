/*
 * Describes a Steam Workshop pack built from the query details Steam returns, together with a
 * local name, build version and dependency ids. Its id is the published file id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;

namespace QuateRel.AssetManagement {
	public sealed class SteamPack : Pack {
		private readonly PackId[] _dependencies;

		public BuildVersion BuildVersion { get; }

		public override string Description { get; }

		public override PackId Id => PublishedFileId;

		public override string Name { get; }

		public string Owner => GetOwner();

		public ulong OwnerId { get; }

		public SteamPackId PublishedFileId { get; }

		public long Size { get; }

		public override string Title { get; }

		public DateTime Updated { get; }

		public SteamPack(string directory, string name, BuildVersion buildVersion, SteamUGCDetails_t details, IEnumerable<SteamPackId> dependencies)
			: base((directory != null) ? new System.IO.DirectoryInfo(directory) : null) {
			BuildVersion = buildVersion;
			// The dependencies are copied into an array here, so later changes to the passed
			// sequence do not affect this pack.
			_dependencies = dependencies.Cast<PackId>().ToArray();
			Description = details.m_rgchDescription;
			Name = name;
			OwnerId = details.m_ulSteamIDOwner;
			Size = details.m_nFileSize;
			PublishedFileId = new SteamPackId(details.m_nPublishedFileId);
			Title = details.m_rgchTitle;
			// Steam gives the update time as Unix seconds, and it is kept here in the machine's
			// local time.
			Updated = DateTimeOffset.FromUnixTimeSeconds(details.m_rtimeUpdated).LocalDateTime;
		}

		public override string ToString() {
			// For example "maps (steam:123)", where the id part comes from `PackId`'s own string
			// form.
			return $"{Name} (steam:{Id})";
		}

		public override IEnumerable<PackId> GetDependencies() {
			return _dependencies;
		}

		private string GetOwner() {
			// The name is looked up again on every read of `Owner`. It is not cached.
			return SteamWorkshopHelper.GetUserName(OwnerId);
		}
	}
}
