/*
 * Floats an indicator over a storage target in the world. It shows the stored item's icon and
 * colour with a count against capacity, a refit icon when the target is refitable but has no
 * storage, or a fixed colour scheme otherwise. For clones the view prefab, attaches this
 * component, wires it to the target and registers it with the indicator manager. Storage, refit
 * and count changes only mark the content dirty; InvalidateContent does the actual redraw, with
 * the content interval set to 0.3 in Initialize. Subscriptions added in Initialize are removed in
 * OnDestroy.
 */
using System;
using UnityEngine;
using QuateRel.Tools.Builder;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StorageIndicator : QuateRel.UI.WorldIndicator
    {
        public override ForceIndicatorVisibilityLayer ForceVisibilityLayer
        {
            get => ForceIndicatorVisibilityLayer.StorageIndicators;
        }

        public override bool IsVisible => this.GetIsVisible();

        protected override AnimationDuration IsVisibleAnimationDuration => new AnimationDuration(0.1f, 0.05f);

        /// <summary>
        /// Set once by Initialize, and the other members read it without null checks. The component
        /// therefore has to be created through For.
        /// </summary>
        private IRefitableStorageIndicatorTarget _target;
        /// <summary>
        /// Unscaled time until which the target still counts as under the cursor. It is pushed 0.05
        /// seconds ahead whenever the pointer is over the target.
        /// </summary>
        private float _underCursorResetTime;
        private StorageIndicatorView _view;


        public static StorageIndicator For(IRefitableStorageIndicatorTarget target)
        {
            StorageIndicatorView instance = UnityEngine.Object.Instantiate<StorageIndicatorView>(
                R.Game.UI.StorageIndicatorView);
            StorageIndicator storageIndicator = instance.gameObject.AddComponent<StorageIndicator>();
            storageIndicator.Initialize(target);
            IndicatorManager.Current.AddIndicator(storageIndicator,
                IndicatorHelper.Current.StoragesAndDevicesLayer);
            return storageIndicator;
        }

        protected override void ApplyRangeAnimation(float t)
        {
            // The visibility animation's progress t drives the view's alpha directly.
            this._view.SetAlpha(t);
        }

        protected override UnityEngine.Vector3 GetWorldPosition()
        {
            return this._target.Position;
        }
        
        

        protected override void InvalidateContent()
        {
            this.InvalidateIcon();
            this.InvalidateText();
        }
        
        

        protected void OnDestroy()
        {
            // The target handlers are removed first. Then the current storage is passed as the old
            // value and null as the new, which takes the count handler off that storage.
            this._target.StorageChanged -= new PropertyChangedEventHandler<object, Storage>(this.OnStorageChanged);
            this._target.RefitableChanged -= new PropertyChangedEventHandler<object, bool>(this.OnRefitableChanged);
            if (_target.Storage == null)
                return;
            this.OnStorageChanged(this._target, this._target.Storage, (Storage) null);
        }

        /// <summary>
        /// A hidden target is never shown, and a target with no storage that is not refitable is
        /// always shown. Otherwise a forced visibility wins. Failing that, the indicator shows if
        /// the visibility setting allows it, if the pointer was over the target within the last
        /// 0.05 seconds, or if the conveyor connector tool is active.
        /// </summary>
        private bool GetIsVisible()
        {
            if (this._target.IsHidden)
                return false;
            // The grace time is refreshed before the early returns below, so it stays current even
            // while visibility is forced.
            if (this._target.IsPointerOver)
                this._underCursorResetTime = UnityEngine.Time.unscaledTime + 0.05f;
            if (this._target.Storage == null && !this._target.Refitable)
                return true;
            bool isVisible;
            if (LazyManager<ForceIndicatorVisibilityManager>.Current.IsForced(this, out isVisible))
                return isVisible;
            bool flag1 = UIManager.Current.Tool is ConveyorConnectorBuilderTool;
            bool flag2 = VisibilitySettingsHelper.IsVisible(this._target.Visibility);
            bool flag3 = this._underCursorResetTime > (double) UnityEngine.Time.unscaledTime;
            return flag2 | flag3 | flag1;
        }

        private void Initialize(IRefitableStorageIndicatorTarget target)
        {
            this._target = target ?? throw new ArgumentNullException(nameof(target));
            this._view = this.GetComponent<StorageIndicatorView>();
            this._view.Initialize();
            this.name = "StorageIndicator";
            this.InvalidateContentInterval = 0.3f;
            this._target.StorageChanged += new PropertyChangedEventHandler<object, Storage>(this.OnStorageChanged);
            this._target.RefitableChanged += new PropertyChangedEventHandler<object, bool>(this.OnRefitableChanged);
            // The initial storage is treated as a change from null, which subscribes to its count
            // and marks the content dirty.
            this.OnStorageChanged(this._target, (Storage) null, this._target.Storage);
        }

        private void InvalidateIcon()
        {
            if (this._target.Storage != null)
            {
                // The post-processed item colour becomes the background, and a contrasting
                // foreground is derived from it.
                Color correctedColor = LazyManager<ColorCorrectionHelper>.Current.GetPostProcessedColor(this._target.Storage.Item.Color);
                this._view.SetColors(correctedColor.GetContrastForegroundColor(0.3f), correctedColor);
                this._view.SetThumb(LazyManager<IconRenderer>.Current.GetRawItemIcon(this._target.Storage.Item));
            }
            else if (this._target.Refitable)
            {
                this._view.SetColors(UIColors.Solid.Text, (Color) UIColors.Solid.ContentBackground);
                this._view.SetIcon(new FontIcon?(FontIcon.FaSolid("\uF0D0")));
            }
            else
            {
                this._view.SetColors(UnityEngine.Color.black, (Color) ColorHelper.FromHexString("ffaa00"));
                this._view.SetThumb(new RawSprite?());
            }
        }

        private void InvalidateText()
        {
            // With no storage, both the count and the capacity are reported as 0.
            int count = this._target.Storage?.Count ?? 0;
            int capacity = this._target.Storage?.Capacity ?? 0;
            this._view.SetCount(count, capacity);
        }

        private void OnRefitableChanged(object sender, bool oldValue, bool newValue)
        {
            this.MarkContentDirty();
        }

        /// <summary>
        /// Moves the count subscription from the old storage to the new one, so only the current
        /// storage marks the content dirty.
        /// </summary>
        private void OnStorageChanged(object sender, Storage oldValue, Storage newValue)
        {
            if (oldValue != null)
                oldValue.CountChanged -= new PropertyChangedEventHandler<Storage, int>(this.OnStorageCountChanged);
            if (newValue != null)
                newValue.CountChanged += new PropertyChangedEventHandler<Storage, int>(this.OnStorageCountChanged);
            this.MarkContentDirty();
        }

        private void OnStorageCountChanged(Storage sender, int oldValue, int newValue)
        {
            this.MarkContentDirty();
        }
    }
}
