// Stand-in for the Unity engine: UnityWebRequest and its download handlers (UnityEngine.Networking). file: URIs are read
// from disk at once; http(s) requests go through HttpClient in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking {
	public class UnityWebRequestAsyncOperation : AsyncOperation {
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable {
		public enum Result {
			InProgress = 0,
			Success = 1,
			ConnectionError = 2,
			ProtocolError = 3,
			DataProcessingError = 4
		}

		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Method;
		readonly byte[] m_Body;
		readonly System.Collections.Generic.Dictionary<string, string> m_Headers = new System.Collections.Generic.Dictionary<string, string>();
		CancellationTokenSource m_Cancel;
		volatile bool m_Finished;
		UnityWebRequestAsyncOperation m_Operation;

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, byte[] body) {
			this.url = url;
			m_Method = method;
			this.downloadHandler = downloadHandler;
			m_Body = body;
		}

		public string url { get; private set; }
		public DownloadHandler downloadHandler { get; set; }
		public Result result { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public bool isDone { get { return m_Finished; } }
		/// <summary>
		/// Jumps from 0 straight to 1 when the request finishes, with no values in between; Unity
		/// reports partial progress while the body downloads.
		/// </summary>
		public float downloadProgress { get { return m_Finished ? 1f : 0f; } }
		public float uploadProgress { get { return m_Finished || m_Body == null ? 1f : 0f; } }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Post(string uri, WWWForm formData) {
			var request = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), formData.data);
			request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
			return request;
		}
		public static UnityWebRequest Put(string uri, string bodyData) { return new UnityWebRequest(uri, "PUT", new DownloadHandlerBuffer(), Encoding.UTF8.GetBytes(bodyData)); }

		public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest() {
			m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
			m_Operation.m_Poll = () => m_Finished;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile) {
				// A file request finishes inside SendWebRequest, so isDone is already true when
				// the operation is returned. In Unity it completes only on a later frame.
				ReadFile(uri.LocalPath);
			} else if (uri != null && (uri.Scheme == "http" || uri.Scheme == "https")) {
				m_Cancel = new CancellationTokenSource();
				Task.Run(() => SendHttp(uri));
			} else {
				Finish(Result.ConnectionError, "Cannot resolve destination host", 0, null);
			}
			return m_Operation;
		}

		void ReadFile(string path) {
			try {
				Finish(Result.Success, null, 200, File.ReadAllBytes(path));
			} catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
				Finish(Result.ConnectionError, e.Message, 0, null);
			}
		}

		async Task SendHttp(Uri uri) {
			try {
				using (var message = new HttpRequestMessage(new HttpMethod(m_Method), uri)) {
					string contentType = null;
					foreach (var header in m_Headers) {
						if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = header.Value;
						else message.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
					if (m_Body != null) {
						message.Content = new ByteArrayContent(m_Body);
						if (contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					using (HttpResponseMessage response = await s_Client.SendAsync(message, m_Cancel.Token).ConfigureAwait(false)) {
						byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						int code = (int)response.StatusCode;
						if (code >= 400) Finish(Result.ProtocolError, "HTTP/1.1 " + code + " " + response.ReasonPhrase, code, data);
						else Finish(Result.Success, null, code, data);
					}
				}
			} catch (OperationCanceledException) {
				Finish(Result.ConnectionError, "Request aborted", 0, null);
			} catch (HttpRequestException e) {
				Finish(Result.ConnectionError, e.Message, 0, null);
			}
		}

		void Finish(Result result, string error, long code, byte[] data) {
			this.result = result;
			this.error = error;
			responseCode = code;
			downloadHandler?.Receive(data ?? new byte[0], url);
			m_Finished = true;
		}

		public void Abort() { m_Cancel?.Cancel(); }

		/// <summary>
		/// Only cancels a pending HTTP send. The download handler is never disposed here, whereas
		/// Unity disposes it by default when the request is disposed.
		/// </summary>
		public void Dispose() {
			m_Cancel?.Cancel();
			m_Cancel = null;
		}
	}

	public abstract class DownloadHandler : IDisposable {
		byte[] m_Data = new byte[0];

		internal virtual void Receive(byte[] data, string url) { m_Data = data; }

		public byte[] data { get { return m_Data; } }
		public string text { get { return Encoding.UTF8.GetString(m_Data); } }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler {
	}

	public sealed class DownloadHandlerTexture : DownloadHandler {
		Texture2D m_Texture;

		internal override void Receive(byte[] data, string url) {
			base.Receive(data, url);
			var texture = new Texture2D(2, 2);
			if (data.Length > 0) texture.LoadImage(data);
			m_Texture = texture;
		}

		public Texture2D texture { get { return m_Texture; } }
		public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
	}

	public sealed class DownloadHandlerAudioClip : DownloadHandler {
		readonly AudioType m_Type;
		AudioClip m_Clip;

		public DownloadHandlerAudioClip(string url, AudioType audioType) { m_Type = audioType; }

		public bool streamAudio { get; set; }

		internal override void Receive(byte[] data, string url) {
			base.Receive(data, url);
			m_Clip = AudioClip.FromFileData(data, m_Type);
		}

		public AudioClip audioClip { get { return m_Clip; } }
		public static AudioClip GetContent(UnityWebRequest www) { return ((DownloadHandlerAudioClip)www.downloadHandler).audioClip; }
	}

	public static class UnityWebRequestTexture {
		public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null); }
	}

	public static class UnityWebRequestMultimedia {
		public static UnityWebRequest GetAudioClip(Uri uri, AudioType audioType) {
			return new UnityWebRequest(uri.AbsoluteUri, "GET", new DownloadHandlerAudioClip(uri.AbsoluteUri, audioType), null);
		}
	}
}
