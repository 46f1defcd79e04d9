/*
 * Turns a "biome" asset into a Biome. It reads the surrogate, copies the scalar settings, forces
 * both colors fully opaque and applies tags, falling back to a default pair. Plant and sound URIs
 * are then resolved through the shared AssetLibrary during import.
 */
using System.Linq;
using QuateRel.Audio;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Buildings;

namespace QuateRel.AssetLoading.Handlers {
  public class BiomeAssetHandler : AssetHandler {
    public override string Extension => "biome";

    protected internal override object Import(AssetInfo assetInfo) {
      var surrogate = LoadData<BiomeAssetSurrogate>(assetInfo);

      var body = surrogate.BodyColor;
      var cover = surrogate.CoverColor;
      byte alpha = 255;
      // Alpha is overwritten with 255 on both colors, so any alpha given in the data is discarded.
      body.a = cover.a = alpha;

      var biome = new Biome {
        AssetId = assetInfo.Id,
        Bumpiness = surrogate.Bumpiness,
        Humidity = surrogate.Humidity,
        Temperature = surrogate.Temperature,
        BodyColor = body,
        CoverColor = cover,
        Hidden = surrogate.Hidden,
        DisplayName = assetInfo.GetDisplayNameOrKey(),
        LiveryTag = surrogate.LiveryTag
      };
      // The two default tags apply only when Tags is null; an empty array is kept and leaves the
      // biome with no tags.
      biome.SetTags (surrogate.Tags ?? new[] { "default_buildings", "default_stores" });

      if (surrogate.Plants != null)
        biome.SetPlants(surrogate.Plants
          .Select(x => new PlantProbability {
            Plant = Manager<AssetLibrary>.Current.Get<Plant>(x.Uri),
            Probability = x.Probability
          }).ToArray());

      if (surrogate.AmbientUri != null)
        biome.Ambient = Manager<AssetLibrary>.Current.Get<UnityEngine.AudioClip>(surrogate.AmbientUri);
      if (surrogate.Sounds != null)
        biome.Sounds = new SoundProbabilityCollection {
          Items = surrogate.Sounds
            .Select(x => new SoundProbability {
              Value = Manager<AssetLibrary>.Current.Get<UnityEngine.AudioClip>(x.Uri),
              Probability = x.Probability
            })
            .ToArray()
        };

      return biome;
    }
  }
}
