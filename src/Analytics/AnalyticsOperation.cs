using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Event = Unity.Services.Analytics.Event;

namespace QuateRel.Analytics
{
    /// <summary>
    /// Reports how a scene is used once it has loaded: a "sceneLoaded" event with the scene name
    /// and the loading time, then a "sceneHeartbeat" every ten minutes of real time while the
    /// scene runs. SceneController initializes it after Bootstrap.
    /// </summary>
    internal class AnalyticsOperation : Manager<AnalyticsOperation>
    {
        private const float HeartbeatInterval = 10 * 60;

        private float _nextHeartbeatTime;
        private string _sceneName;

        protected override void OnInitialize()
        {
            _sceneName = SceneManager.GetActiveScene().name;
            _nextHeartbeatTime = Time.unscaledTime + HeartbeatInterval;
            Manager<AnalyticsManager>.Current?.TrackEvent(new SceneLoadedEvent(_sceneName, Time.realtimeSinceStartup));
        }

        protected override void OnUpdate()
        {
            if (Time.unscaledTime < _nextHeartbeatTime)
            {
                return;
            }

            _nextHeartbeatTime = Time.unscaledTime + HeartbeatInterval;
            Manager<AnalyticsManager>.Current?.TrackEvent(new SceneHeartbeatEvent(_sceneName));
        }

        private class SceneHeartbeatEvent : Event
        {
            public SceneHeartbeatEvent(string sceneName) : base("sceneHeartbeat")
            {
                SetParameter("sceneName", sceneName);
            }
        }

        private class SceneLoadedEvent : Event
        {
            public SceneLoadedEvent(string sceneName, float loadTime) : base("sceneLoaded")
            {
                SetParameter("sceneName", sceneName);
                SetParameter("loadTime", loadTime.ToString("F1", CultureInfo.InvariantCulture));
            }
        }
    }
}
