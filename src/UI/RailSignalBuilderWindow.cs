using System.Collections.Generic;
using System.Linq;
using QuateRel.Game.UI;
using QuateRel.Tools;
using QuateRel.Tracks.Rails;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the unlocked rail signals; picking one starts the signal builder
    /// with it. Signals are not buildings, so the items come from the signal assets themselves,
    /// ordered by signal type.
    /// </summary>
    public class RailSignalBuilderWindow : BuilderWindowBase
    {
        private readonly Dictionary<BuilderWindowItem, RailSignal> _itemToSignal = new Dictionary<BuilderWindowItem, RailSignal>();

        protected override BuilderWindowSortingType BuilderWindowSortingTypes =>
            BuilderWindowSortingType.ByName | BuilderWindowSortingType.ByPrice;

        public static RailSignalBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RailSignalBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override ITool CreateTool(BuilderWindowItem item)
        {
            return new RailSignalBuilderTool(_itemToSignal[item]);
        }

        protected override void FillItems(List<BuilderWindowItem> result)
        {
            // Items are rebuilt on every fill, so old items no longer map to a signal.
            _itemToSignal.Clear();
            var signals = Manager<AssetLibrary>.Current.GetAll<RailSignal>().ToList()
                .Where(x => x.SharedData.IsUnlocked)
                .ToList();
            foreach (var signal in signals)
            {
                var sharedData = signal.SharedData;
                var item = new BuilderWindowItem(sharedData.DisplayName,
                    LazyManager<IconRenderer>.Current.GetRawRailSignalIcon(signal), sharedData.Price,
                    signal.TypeDisplayName, signal.TypeInfo, sharedData.AssetId, null, sharedData.Category,
                    signals.Any(x => sharedData.Generation.IsSupersededBy(x.SharedData.Generation)), signal.TypeOrder,
                    Manager<AssetLibrary>.Current.GetAssetInfo(sharedData.AssetId).Pack);
                _itemToSignal[item] = signal;
                result.Add(item);
            }
        }

        protected override string GetTitle()
        {
            return S.ToolbarRailsSignals;
        }

        /// <summary>
        /// Compares by reference, so the item is selected only while the current tool places this
        /// exact signal asset.
        /// </summary>
        protected override bool IsSelected(BuilderWindowItem item)
        {
            return UIManager.Current.Tool is RailSignalBuilderTool tool && ReferenceEquals(tool.Asset, _itemToSignal[item]);
        }
    }
}
