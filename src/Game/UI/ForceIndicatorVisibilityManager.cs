using System;
using System.Collections.Generic;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Tracks indicators forced visible, grouped by layer, or by concrete type when the layer is
    /// NotSet.
    /// </summary>
    public class ForceIndicatorVisibilityManager : LazyManager<ForceIndicatorVisibilityManager>
    {
        private readonly LazyDictionary<ForceIndicatorVisibilityLayer, HashSet<Indicator>> _layerSets =
            new LazyDictionary<ForceIndicatorVisibilityLayer, HashSet<Indicator>>();

        private readonly LazyDictionary<System.Type, HashSet<Indicator>> _typeSets =
            new LazyDictionary<System.Type, HashSet<Indicator>>();

        public void Force(Indicator indicator)
        {
            if (indicator == null)
                throw new ArgumentNullException(nameof(indicator));
            GetSet(indicator).Add(indicator);
        }

        /// <summary>
        /// Returns true when anything in the indicator's group is forced; visible is true only if
        /// this indicator itself is.
        /// </summary>
        public bool IsForced(Indicator indicator, out bool visible)
        {
            if (indicator == null)
                throw new ArgumentNullException(nameof(indicator));
            var set = GetSet(indicator);
            visible = set.Contains(indicator);
            return set.Count > 0;
        }

        public void Reset()
        {
            _layerSets.Clear();
            _typeSets.Clear();
        }

        /// <summary>
        /// Indicators with layer NotSet share a set with others of the same runtime type, not with
        /// other NotSet indicators.
        /// </summary>
        private HashSet<Indicator> GetSet(Indicator indicator)
        {
            if (indicator.ForceVisibilityLayer == ForceIndicatorVisibilityLayer.NotSet)
                return _typeSets[indicator.GetType()];
            return _layerSets[indicator.ForceVisibilityLayer];
        }
    }
}
