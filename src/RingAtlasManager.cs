/*
 * Runs atlas image loads as coroutines, fetching each texture from the path converted to an
 * absolute URI. On success it blits the texture into the sprite's rectangle of the atlas through
 * its own material and destroys the downloaded texture; failures are only logged.
 */
using System.Collections;
using UnityEngine;
using static UnityEngine.Object;
using UnityEngine.Networking;

namespace QuateRel
{
	public class RingAtlasManager : LazyManager<RingAtlasManager>
	{
		private Material _blitMaterial;

		public void DownloadAndBlit(string path, RenderTexture atlasTexture, RawSprite sprite, System.Func<bool> slotHoldsPath)
		{
			StartCoroutine(DownloadAndBlitInternal(path, atlasTexture, sprite, slotHoldsPath));
		}

		protected override void OnInitialize()
		{
			_blitMaterial = new Material(R.Shaders.BlitShader);
		}

		private IEnumerator DownloadAndBlitInternal(string path, RenderTexture atlasTexture, RawSprite sprite, System.Func<bool> slotHoldsPath)
		{
			// System.Uri needs an absolute path or URI, and a rooted local file path becomes a
			// file URI.
			var uri = new System.Uri(path).AbsoluteUri;
			using (var www = UnityWebRequestTexture.GetTexture(uri))
			{
				yield return www.SendWebRequest();
				if (www.result == UnityWebRequest.Result.Success)
				{
					// The ring may have handed the slot to another path while this download ran; its
					// image must not be overwritten by this older one.
					if (!slotHoldsPath())
						yield break;
					var texture = DownloadHandlerTexture.GetContent(www);
					// Clamp stops sampling at the edges from wrapping around to the opposite side.
					texture.wrapMode = TextureWrapMode.Clamp;
					_blitMaterial.SetTexture("_MainTex", texture);
					// The target slot's UV rectangle reaches the shader through _Rect.
					_blitMaterial.SetVector("_Rect", sprite.UVRect.ToVector4());
					Graphics.Blit(texture, atlasTexture, _blitMaterial);
					Destroy(texture);
				}
				else
				{
					Logger.LogError($"Can't load {uri}");
				}
			}
		}
	}
}
