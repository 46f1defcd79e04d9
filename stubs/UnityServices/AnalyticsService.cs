// Stand-in for Unity Gaming Services analytics (Unity.Services.Analytics): AnalyticsService, which records the
// game's analytics events. Events are kept here and sent nowhere.
using System.Collections.Generic;

namespace Unity.Services.Analytics
{
    public sealed class AnalyticsService
    {
        private readonly List<Event> _recordedEvents = new List<Event>();
        private bool _collecting;

        private AnalyticsService()
        {
        }

        public static AnalyticsService Instance { get; } = new AnalyticsService();

        /// <summary>
        /// The events recorded since the last data deletion, oldest first.
        /// </summary>
        public IReadOnlyList<Event> RecordedEvents => _recordedEvents;

        public void StartDataCollection()
        {
            _collecting = true;
        }

        public void StopDataCollection()
        {
            _collecting = false;
        }

        /// <summary>
        /// Events recorded while collection is stopped are dropped.
        /// </summary>
        public void RecordEvent(Event e)
        {
            if (_collecting)
            {
                _recordedEvents.Add(e);
            }
        }

        /// <summary>
        /// Deletes the recorded events and stops collecting.
        /// </summary>
        public void RequestDataDeletion()
        {
            _recordedEvents.Clear();
            _collecting = false;
        }
    }
}
