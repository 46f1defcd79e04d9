/*
 * Loads an Ogg Vorbis file into a streaming AudioClip through UnityWebRequest, blocking the
 * calling thread until the request finishes, and names the clip by asset URI.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;

namespace QuateRel.AssetLoading.Handlers {
  public class OggAssetHandler : AssetHandler {
    public override string Extension => "ogg";

    protected internal override object Import(AssetInfo assetInfo) {
      using var request = UnityWebRequestMultimedia.GetAudioClip(new Uri(assetInfo.FilePath), AudioType.OGGVORBIS);
      ((DownloadHandlerAudioClip)request.downloadHandler).streamAudio = true;
      request.SendWebRequest();
      // Polling with 1 ms sleeps lets Import hand back a finished clip synchronously.
      while (!request.isDone)
        Thread.Sleep(1);
      var clip = DownloadHandlerAudioClip.GetContent(request);
      clip.name = assetInfo.Uri;
      return clip;
    }
  }
}
