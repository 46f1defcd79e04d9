/*
 * Loads a WAV file as an AudioClip through UnityWebRequest, sleeping 1 ms at a time until done,
 * and names the clip by asset URI; streaming is not turned on here.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;

namespace QuateRel.AssetLoading.Handlers {
  public class WavAssetHandler : AssetHandler {
    public override string Extension => "wav";

    protected internal override object Import(AssetInfo assetInfo) {
      using var request = UnityWebRequestMultimedia.GetAudioClip(new Uri(assetInfo.FilePath), AudioType.WAV);
      request.SendWebRequest();
      while (!request.isDone)
        Thread.Sleep(1);
      var clip = DownloadHandlerAudioClip.GetContent(request);
      clip.name = assetInfo.Uri;
      return clip;
    }
  }
}
