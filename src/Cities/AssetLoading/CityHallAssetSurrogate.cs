/*
 * Adds an optional map from city status to livery name to the building file's fields.
 */
using System.Collections.Generic;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Cities.AssetLoading
{
	public class CityHallAssetSurrogate : BuildingAssetSurrogate
	{
		public Dictionary<CityStatus, string> CityStatusToLivery { get; set; }
	}
}
