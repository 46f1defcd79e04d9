/*
 * Draws a world-space marker for a city demand at its store, showing the item icon, a
 * satisfaction-grade dot, a blinking warning and an optional extra icon or tooltip. Content is
 * rebuilt lazily: each SetAdditionalInfo or ClearAdditionalInfo call stores new info and marks
 * content dirty, and InvalidateContent later applies it to the child elements cached in
 * Initialize. Visibility is recomputed from cursor hover, forced-visibility overrides and user
 * settings, and it also decides whether the root accepts raycasts. Left clicks open the store's
 * building window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class DemandIndicator : WorldIndicator, IPointerClickHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Extra info shown beside the demand; a null Icon hides the icon container and a null
        /// Tooltip hides the tooltip.
        /// </summary>
        private struct AdditionalInfo
        {
            public FontIcon? Icon { get; set; }
            public Color IconColor { get; set; }
            public string Tooltip { get; set; }
        }

        private AdditionalInfo _additionalInfo;

        private CityDemand _demand;

        private Graphic _dot;

        private Transform _dotContainer;

        private Text _icon;

        private Transform _iconContainer;

        private RawImage _image;

        private bool _indicatorUnderCursor;

        private Graphic _root;

        private Transform _tooltip;

        private Text _tooltipText;

        /// <summary>
        /// Unscaled time until which the indicator stays visible after its store was last under the
        /// cursor.
        /// </summary>
        private float _underCursorResetTime;

        private DemandIndicatorWarning _warning;

        public override bool IsVisible => GetIsVisible();

        protected override AnimationDuration IsVisibleAnimationDuration => new AnimationDuration(0.2f);

        /// <summary>
        /// Creates and initializes the indicator and runs one late update on it before handing it
        /// to the indicator manager's demands layer.
        /// </summary>
        public static DemandIndicator For(CityDemand demand)
        {
            DemandIndicator demandIndicator = Object.Instantiate(R.Game.UI.DemandIndicator);
            demandIndicator.Initialize(demand);
            demandIndicator.OnLateUpdate();
            Manager<IndicatorManager>.Current.AddIndicator(demandIndicator, Manager<IndicatorHelper>.Current.DemandsLayer);
            return demandIndicator;
        }

        /// <summary>
        /// Resetting to default clears both the icon and the tooltip.
        /// </summary>
        public void ClearAdditionalInfo()
        {
            _additionalInfo = default;
            MarkContentDirty();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                LazyManager<BuildingUIManager>.Current.ShowWindow(_demand.Store, true);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _indicatorUnderCursor = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _indicatorUnderCursor = false;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            // The grade dot is shown only when the store's city lies in an unlocked region.
            _dotContainer.SetActive(_demand.Store.City.Region.State == RegionState.Unlocked);
            // Funding acceptance takes precedence over oversupply, so a demand in both states
            // shows the awful color.
            if (_demand.AcceptsFunding)
            {
                _warning.SetActive(true);
                _warning.Color = DemandIndicatorWarning.AwfulColor;
            }
            else if (_demand.IsOversupplied)
            {
                _warning.SetActive(true);
                _warning.Color = DemandIndicatorWarning.BadColor;
            }
            else
            {
                _warning.SetActive(false);
            }
        }

        /// <summary>
        /// Each overload replaces the whole struct, so any field it does not set is cleared; this
        /// one drops any earlier icon.
        /// </summary>
        public void SetAdditionalInfo(string tooltip)
        {
            _additionalInfo = new AdditionalInfo { Tooltip = tooltip };
            MarkContentDirty();
        }

        public void SetAdditionalInfo(string tooltip, FontIcon icon, Color iconColor)
        {
            _additionalInfo = new AdditionalInfo
            {
                Tooltip = tooltip,
                Icon = icon,
                IconColor = iconColor
            };
            MarkContentDirty();
        }

        public void SetAdditionalInfo(FontIcon icon, Color iconColor)
        {
            _additionalInfo = new AdditionalInfo
            {
                Icon = icon,
                IconColor = iconColor
            };
            MarkContentDirty();
        }

        protected internal override void OnRemove()
        {
            base.OnRemove();
            // A removed indicator no longer catches pointer events.
            _root.raycastTarget = false;
        }

        /// <summary>
        /// Eases the scale with an overshoot: with num = 1 - t, t = 0 gives 1 - (1 - 1·sin π) = 0,
        /// t = 0.5 gives 1 - (0.125 - 0.5) = 1.375, and t = 1 gives 1, so the marker grows past
        /// full size and settles back.
        /// </summary>
        protected override void ApplyIsVisibleAnimation(float t)
        {
            float num = 1f - t;
            t = 1f - (num * num * num - num * Mathf.Sin(num * Mathf.PI));
            base.transform.localScale = Vector3.one * t;
        }

        protected override Vector3 GetWorldPosition()
        {
            return _demand.Store.DemandIndicatorPosition;
        }

        protected override void InvalidateContent()
        {
            _image.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(_demand.Item));
            _dot.color = GradeBadgeHelper.GetColor(_demand.SatisfactionGrade);
            if (_additionalInfo.Icon.HasValue)
            {
                _icon.SetFontIcon(_additionalInfo.Icon.Value);
                _icon.color = _additionalInfo.IconColor;
                _iconContainer.SetActive(true);
            }
            else
            {
                _iconContainer.SetActive(false);
            }

            if (_additionalInfo.Tooltip != null)
            {
                _tooltip.SetActive(true);
                _tooltipText.text = _additionalInfo.Tooltip;
            }
            else
            {
                _tooltip.SetActive(false);
            }
        }

        private bool GetIsVisible()
        {
            bool isVisibleInternal = GetIsVisibleInternal();
            // The root takes raycasts only while visible and not animating, so an indicator that
            // is still scaling in or out cannot be clicked or hovered.
            _root.raycastTarget = isVisibleInternal && !IsAnimating;
            return isVisibleInternal;
        }

        private bool GetIsVisibleInternal()
        {
            // The grace period is refreshed on every call while the store is hovered, even when
            // visibility is forced, keeping the marker visible for 0.2 s after the cursor leaves.
            if (GameUI.Current.BuildingUnderCursor == _demand.Store)
            {
                _underCursorResetTime = Time.unscaledTime + 0.2f;
            }

            // A forced state from the visibility manager overrides both hover and the settings.
            if (LazyManager<ForceIndicatorVisibilityManager>.Current.IsForced(this, out var isForced))
            {
                return isForced;
            }

            return _indicatorUnderCursor
                   || _underCursorResetTime > Time.unscaledTime
                   || VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.DemandIndicators);
        }

        /// <summary>
        /// Caches child elements by fixed paths in the prefab hierarchy; the warning is initialized
        /// here because OnUpdate later sets its color.
        /// </summary>
        private void Initialize(CityDemand demand)
        {
            _demand = demand;
            _root = base.transform.Find<Graphic>("");
            _image = base.transform.Find<RawImage>("Image");
            _dotContainer = base.transform.Find("DotBg");
            _dot = base.transform.Find<Graphic>("DotBg/Dot");
            _tooltip = base.transform.Find("Tooltip");
            _tooltipText = base.transform.Find<Text>("Tooltip/Content/Text");
            _iconContainer = base.transform.Find("IconContainer");
            _icon = base.transform.Find<Text>("IconContainer/Icon");
            _warning = base.transform.Find<DemandIndicatorWarning>("Warning");
            _warning.Initialize();
            // While the Xmas manager's ItsTime is true, any change to the Xmas setting marks
            // content dirty so the indicator is redrawn.
            if (Manager<Xmas.XmasManager>.Current.ItsTime)
            {
                Manager<Settings>.Current.Xmas.Subscribe(delegate { MarkContentDirty(); }, false);
            }
        }
    }
}
