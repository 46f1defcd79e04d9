/*
 * Holds the lab-specific fields read from a lab asset on top of the common building data:
 * efficiency, research URI, and smoke, sound and submesh descriptions.
 */
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Researches.AssetLoading
{
	public class LabAssetSurrogate : BuildingAssetSurrogate
	{
		public float Efficiency { get; set; }

		public string ResearchUri { get; set; }

		public SmokeInfoSurrogate[] Smokes { get; set; }

		public SoundInfoSurrogate[] Sounds { get; set; }

		public SubmeshInfoSurrogate[] Submeshes { get; set; }
	}
}
