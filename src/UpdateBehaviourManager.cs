/*
 * Collects per-call timings from UpdateBehaviour Update and LateUpdate delegates and shows them as
 * on-screen text while DebugSettings.UpdateBehaviourPerformance is enabled. Each Start and Stop
 * pair appends one entry with the elapsed stopwatch ticks. At the first Start of a new frame, the
 * previous frame's entries are summarized into text when TimeHelper.OncePerUnscaledTime allows,
 * and are then cleared. The manager's own LateUpdate draws the latest summary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

using UnityEngine;

// ReSharper disable once CheckNamespace

namespace QuateRel
{
    public class UpdateBehaviourManager : LazyManager<UpdateBehaviourManager>
    {
        /// <summary>
        /// Holds one entry per timed call for the current frame: the behaviour, the label from
        /// Start, and the elapsed stopwatch ticks.
        /// </summary>
        private readonly List<(UpdateBehaviour behaviour, string method, long timeSpent)> _items = new List<(UpdateBehaviour behaviour, string method, long timeSpent)>();

        private readonly Stopwatch _stopwatch = new Stopwatch();
        private readonly StringBuilder _stringBuilder = new StringBuilder();
        private UpdateBehaviour _behaviour;
        private int _frameCount;
        private string _method;
        private string _text;

        public void Start(UpdateBehaviour behaviour, [CallerMemberName] string method = null)
        {
            if (!DebugSettings.UpdateBehaviourPerformance)
                return;
            
            // This branch runs when the stored frame number changes, so the previous frame's list
            // is summarized before it is cleared.
            if (Helper.Set(ref _frameCount, Time.frameCount))
            {
                if (TimeHelper.OncePerUnscaledTime())
                    InvalidateText();
                _items.Clear();
            }
            _behaviour = behaviour;
            _method = method;
            // Restart zeroes the stopwatch, so each entry measures only the work between this
            // Start and the next Stop.
            _stopwatch.Restart();
        }

        public void Stop()
        {
            if (!DebugSettings.UpdateBehaviourPerformance)
                return;
            
            // The recorded values are Stopwatch ticks, whose length depends on
            // Stopwatch.Frequency; they are not TimeSpan ticks.
            _items.Add((_behaviour, _method, _stopwatch.ElapsedTicks));
        }

        protected override void OnLateUpdate()
        {
            if (!DebugSettings.UpdateBehaviourPerformance)
                return;
            
            // _text stays null until the first summary has been built.
            GUIHelper.Draw(() => GUILayout.TextArea(_text));
        }

        private void InvalidateText()
        {
            // The sort puts the largest durations first, so the loop below can stop at the first
            // entry under 10 ticks, since every later entry is smaller.
            _items.Sort((x, y) => y.timeSpent.CompareTo(x.timeSpent));
            var total = 0L;
            foreach (var (_, _, duration) in _items)
                total += duration;
            // The total includes every entry, even those too small to be listed.
            _stringBuilder.Append($"Total: {total}");
            foreach (var (behaviour, method, duration) in _items)
            {
                if (duration < 10)
                    break;
                // A duration of 259 out of a total of 1000 gives 25.9, truncated to 25; the total
                // > 0 check avoids dividing by zero.
                var percentage = total > 0 ? (int) ((float) duration / total * 100) : 0;
                _stringBuilder.AppendLine();
                _stringBuilder.Append($"{behaviour.name}.{method}: {duration} {percentage}%");
            }
            _text = _stringBuilder.ToString();
            // Clearing after ToString lets the same builder be reused for the next summary.
            _stringBuilder.Clear();
        }
    }
}
