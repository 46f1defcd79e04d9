/*
 * Pools handle markers that briefly mark world points and then shrink away. Show reuses a visible
 * marker within 0.01 units of the position. Otherwise it takes one from the invisible pool or
 * instantiates a new one, then restarts its timer and settings. OnUpdate shrinks each visible
 * marker from its scale to zero over 0.3 seconds of unscaled time, then hides it and returns it to
 * the pool.
 */
using System.Collections.Generic;
using QuateRel.Game.UI;
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Tools
{
	public class HandleIndicatorManager : LazyManager<HandleIndicatorManager>
    {
        #region Constants

        private const float DistanceThreshold = 0.01f;
        private const float Duration = 0.3f;

        #endregion Constants

        #region Members

        private readonly List<HandleIndicator> _invisibleIndicators = new List<HandleIndicator>();
        private readonly List<HandleIndicator> _visibleIndicators = new List<HandleIndicator>();

        #endregion Members

        #region Public methods

        public void Show(Vector3 position, Color color, float scale)
        {
            var indicator = GetVisibleIndicator(position);
            if (indicator == null)
            {
                // The pool is used first, and a new instance is created only when the pool is
                // empty.
                _visibleIndicators.Add(indicator = _invisibleIndicators.PopOrDefault() ?? Create());
            }

            indicator.Visible = true;
            indicator.ShowTime = Time.unscaledTime;
            indicator.Position = position;
            indicator.Color = color;
            indicator.Scale = scale;
        }

        #endregion Public methods

        #region LazyManager members

        protected override void OnUpdate()
        {
            // Iterates backwards so that RemoveAt does not skip the next element.
            for (var i = _visibleIndicators.Count - 1; i >= 0; i--)
            {
                var indicator = _visibleIndicators[i];
                var t = Mathf.InverseLerp(0, Duration, Time.unscaledTime - indicator.ShowTime);

                if (t < 1)
                {
                    // With scale 2 and 0.15 s elapsed, t is 0.5, so the marker is drawn at 1.
                    var scale = Mathf.Lerp(indicator.Scale, 0, t);
                    indicator.transform.localScale = new Vector3(scale, scale, scale);
                }
                else
                {
                    indicator.Visible = false;

                    _visibleIndicators.RemoveAt(i);
                    _invisibleIndicators.Add(indicator);
                }
            }
        }

        #endregion LazyManager members

        #region Utility methods

        private HandleIndicator Create()
        {
            var indicator = Object.Instantiate(R.Game.UI.HandleIndicator);
            indicator.OnLateUpdate();
            Manager<IndicatorManager>.Current.AddIndicator(indicator, Manager<IndicatorHelper>.Current.HandlesLayer);
            return indicator;
        }

        private HandleIndicator GetVisibleIndicator(Vector3 position)
        {
            foreach (var indicator in _visibleIndicators)
                if (Vector3.Distance(indicator.Position, position) < DistanceThreshold)
                    return indicator;

            return null;
        }

        #endregion Utility methods
    }
}
