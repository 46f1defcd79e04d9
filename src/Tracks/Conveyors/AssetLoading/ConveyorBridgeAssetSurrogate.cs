/*
 * Adds conveyor bridge span sizes, an optional span mesh URI and body mesh URIs keyed by
 * ConveyorType.
 */
using System.Collections.Generic;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorBridgeAssetSurrogate : TrackBridgeAssetSurrogate
	{
		public Dictionary<ConveyorType, string> BodyMeshes
		{
			get;
			set;
		}

		public int SpanHeight
		{
			get;
			set;
		}

		public int SpanLength
		{
			get;
			set;
		}

		public string SpanMeshUri
		{
			get;
			set;
		}
	}
}
