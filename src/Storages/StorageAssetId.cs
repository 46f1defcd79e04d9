/*
 * Pairs an asset id with an item asset id as a value compared field by field; both operators route
 * through the typed Equals, and the hash mixes both fields so equal pairs hash alike.
 */
using System;

namespace QuateRel.Storages
{
	public struct StorageAssetId : IEquatable<StorageAssetId>
	{
		public StorageAssetId(int assetId, int itemAssetId)
		{
			AssetId = assetId;
			ItemAssetId = itemAssetId;
		}

		public int AssetId { get; set; }

		public int ItemAssetId { get; set; }

		public static bool operator !=(StorageAssetId left, StorageAssetId right)
		{
			return !(left == right);
		}

		public static bool operator ==(StorageAssetId left, StorageAssetId right)
		{
			return left.Equals(right);
		}

		public override bool Equals(object obj)
		{
			// Null or any other boxed type yields false.
			if (obj is StorageAssetId)
			{
				StorageAssetId other = (StorageAssetId)obj;
				return Equals(other);
			}

			return false;
		}

		public bool Equals(StorageAssetId other)
		{
			return AssetId == other.AssetId && ItemAssetId == other.ItemAssetId;
		}

		public override int GetHashCode()
		{
			// Unchecked lets the multiply-add wrap on overflow rather than throw under checked
			// builds.
			int seed = unchecked(-2015727579 * -1521134295 + AssetId.GetHashCode());
			return unchecked(seed * -1521134295 + ItemAssetId.GetHashCode());
		}
	}
}
