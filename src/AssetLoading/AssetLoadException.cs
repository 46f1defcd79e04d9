/*
 * Wraps any failure while loading an asset, keeping the asset and, optionally, the JSON position
 * where parsing stopped.
 */
using Newtonsoft.Json;
using System;

namespace QuateRel.AssetLoading
{
  public class AssetLoadException : Exception
  {
    public AssetLoadException(
      AssetInfo assetInfo,
      Exception innerException,
      IJsonLineInfo lineInfo = null)
      : base(string.Format("Can't load asset {0} ({1})", assetInfo.Uri, assetInfo.Pack.Id), innerException)
    {
      this.AssetInfo = assetInfo;
      this.LineInfo = lineInfo;
    }

    public AssetInfo AssetInfo { get; }

    public IJsonLineInfo LineInfo { get; }
  }
}
