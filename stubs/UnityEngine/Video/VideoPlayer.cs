// Stand-in for the Unity engine: VideoPlayer (UnityEngine.Video). There is no video decoder here: preparing a clip
// reports an error and nothing is played.
namespace UnityEngine.Video {
	public sealed class VideoPlayer : Behaviour {
		public delegate void EventHandler(VideoPlayer source);
		public delegate void ErrorEventHandler(VideoPlayer source, string message);

		public event EventHandler prepareCompleted;
		public event ErrorEventHandler errorReceived;

		public string url { get; set; }
		public RenderTexture targetTexture { get; set; }
		public bool isPrepared { get { return false; } }
		public uint width { get { return 0; } }
		public uint height { get { return 0; } }

		public void Prepare() {
			errorReceived?.Invoke(this, "Video playback is not available in the headless engine: " + url);
		}

		public void Play() { }
	}
}
