/*
 * Builds a Playlist from a "playlist" asset, copying the interlude and random settings and
 * resolving each track URI to an AudioClip through the AssetLibrary, in listed order.
 */
using System.Linq;
using QuateRel.Audio;
using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.AssetLoading.Handlers {
  public class PlaylistAssetHandler : AssetHandler {
    public override string Extension => "playlist";

    protected internal override object Import(AssetInfo assetInfo) {
      var surrogate = LoadData<PlaylistAssetSurrogate>(assetInfo);
      return new Playlist {
        Interlude = surrogate.Interlude,
        Random = surrogate.Random,
        Tracks = surrogate.Tracks.Select(x => Manager<AssetLibrary>.Current.Get<UnityEngine.AudioClip>(x)).ToArray()
      };
    }
  }
}
