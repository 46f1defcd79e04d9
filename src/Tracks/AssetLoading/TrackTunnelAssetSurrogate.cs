/*
 * Tunnel fields as read from an asset file, with URIs kept as strings for TrackTunnelAssetHandler
 * to resolve.
 */
using System;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class TrackTunnelAssetSurrogate : PrimitiveBuildingAssetSurrogate
	{
		/// <summary>
		/// Accepts the single cap field used by older files: a value written here goes into
		/// OutCapMeshUri, and reading it always returns null.
		/// </summary>
		[Obsolete]
		public string CapMeshUri
		{
			get
			{
				return null;
			}
			set
			{
				this.OutCapMeshUri = value;
			}
		}

		public int DefaultDepth
		{
			get;
			set;
		}

		public string InCapMeshUri
		{
			get;
			set;
		}

		public int MaxDepth
		{
			get;
			set;
		}

		public string MeshUri
		{
			get;
			set;
		}

		public int MinDepth
		{
			get;
			set;
		}

		public string OutCapMeshUri
		{
			get;
			set;
		}

		public string ResearchUri
		{
			get;
			set;
		}

		/// <summary>
		/// By the ShouldSerialize naming convention of common .NET serializers, returning false
		/// keeps CapMeshUri out of written output.
		/// </summary>
		public bool ShouldSerializeCapMeshUri()
		{
			return false;
		}
	}
}
