using System;

namespace QuateRel.UI
{
    /// <summary>
    /// Group header in a builder window's list, such as "Superseded (3)". The window keeps one per
    /// key, so whether it is collapsed survives refiltering.
    /// </summary>
    public class BuilderWindowSeparator : BuilderWindowItemBase
    {
        private readonly Action<BuilderWindowSeparator> _onToggle;

        public BuilderWindowSeparator(string key, Action<BuilderWindowSeparator> onToggle)
        {
            Key = key ?? throw new ArgumentNullException(nameof(key));
            _onToggle = onToggle;
        }

        public bool Collapsed { get; set; }

        public string Key { get; }

        public string Text { get; set; }

        /// <summary>
        /// Asks the owner to collapse or expand the group; the owner flips Collapsed and refilters.
        /// </summary>
        public void Toggle()
        {
            _onToggle?.Invoke(this);
        }
    }
}
