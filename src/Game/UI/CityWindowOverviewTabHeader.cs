/*
 * Displays a city's header in the overview tab: a thumbnail of its city hall, its status and its
 * type, with a tooltip on the type. Initialize finds the child UI elements by path and draws once.
 * After that, Update calls Invalidate every frame, and Invalidate rewrites each part only when its
 * Helper.Set check returns true for a cached field. If the Cheats setting is on when Initialize
 * runs, the status and type texts also get context menus that change the city directly, and the
 * next Invalidate picks up the change.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.UI;
using Component = UnityEngine.Component;

namespace QuateRel.Game.UI
{
    public class CityWindowOverviewTabHeader : MonoBehaviour
    {
        private City _city;
        private int? _extraDemandLimit;
        private float? _extraPassengerSpawnRate;
        /// <summary>
        /// Guards OnEnable, because Invalidate dereferences _city, _window and the cached UI
        /// references, which stay null until Initialize has run.
        /// </summary>
        private bool _initialized;
        private string _liveryName;
        private CityStatus? _status;
        private Text _statusText;
        private Image _thumb;
        private CityType? _type;
        private Text _typeText;
        private TooltipTarget _typeTooltipTarget;
        private CityWindow _window;

        public void Initialize(CityWindow window)
        {
            _window = window;
            _city = window.City;
            _thumb = transform.Find<Image>("Thumb");
            _statusText = transform.Find<Text>("Status/Value");
            AddSetStatusCheatMenu(_statusText);
            transform.Find<Text>("Type/Label").text = S.CityType.ToUpper();
            _typeText = transform.Find<Text>("Type/Value");
            AddSetTypeCheatMenu(_typeText);
            var hintTransform = transform.Find("Type/Label/Hint");
            // The tooltip starts with empty text; Invalidate fills in its title and text from the
            // city type.
            _typeTooltipTarget = Tooltip.For(hintTransform, string.Empty);
            transform.Find<Text>("Status/Label").text = S.SettlementType.ToUpper();
            Invalidate();
            _initialized = true;
        }

        public void OnHeadquatersUpgraded()
        {
            Invalidate();
        }

        private void AddSetStatusCheatMenu(Component target)
        {
            if (Manager<Settings>.Current.Cheats)
            {
                // Each item only calls the city's setter; the header text follows on the next
                // frame through Invalidate's polling in Update.
                QuateRel.UI.ContextMenu.For(target, x =>
                {
                    x.AddItem(CityStatus.Village.ToString(), () => _city.SetStatus(CityStatus.Village));
                    x.AddItem(CityStatus.Town.ToString(), () => _city.SetStatus(CityStatus.Town));
                    x.AddItem(CityStatus.City.ToString(), () => _city.SetStatus(CityStatus.City));
                    x.AddItem(CityStatus.Megapolis.ToString(), () => _city.SetStatus(CityStatus.Megapolis));
                });
            }
        }

        private void AddSetTypeCheatMenu(Component target)
        {
            if (Manager<Settings>.Current.Cheats)
            {
                QuateRel.UI.ContextMenu.For(target, x =>
                {
                    x.AddItem(CityType.Industrial.ToString(), () => _city.SetType(CityType.Industrial));
                    x.AddItem(CityType.Tourist.ToString(), () => _city.SetType(CityType.Tourist));
                    x.AddItem(CityType.Mixed.ToString(), () => _city.SetType(CityType.Mixed));
                });
            }
        }

        private string GetCityHallLiveryName()
        {
            if (_city.CityHall != null)
            {
                return _city.CityHall.LiveryName;
            }

            return null;
        }

        private string GetTooltipText()
        {
            string result;

            // Any type other than the three handled here throws. Invalidate calls this method
            // whenever the type or its bonuses change, so the exception would come out of Update.
            switch (_city.Type)
            {
                case CityType.Industrial:
                    result = S.CityTypeIndustrialTooltip.Format(_city.ExtraDemandLimit);
                    break;

                case CityType.Tourist:
                    // The rate is a fraction shown as a whole percentage: a rate of 0.25 is
                    // multiplied by 100 and rounded to give 25.
                    result = S.CityTypeTouristTooltip.Format(Mathf.RoundToInt(_city.ExtraPassengerSpawnRate * 100));
                    break;

                case CityType.Mixed:
                    result = S.CityTypeMixedTooltip;
                    break;

                default:
                    throw new InvalidEnumArgumentException();
            }

            return result;
        }

        private void Invalidate()
        {
            // The thumbnail is fetched again only when the city hall's livery name differs from
            // the cached one, which includes a change to or from null. When there is no city hall,
            // the thumbnail is hidden.
            if (Helper.Set(ref _liveryName, GetCityHallLiveryName()))
            {
                var cityHall = _window.City.CityHall;
                if (cityHall != null)
                {
                    _thumb.sprite = LazyManager<IconRenderer>.Current.GetBuildingIcon(cityHall.AssetId, cityHall.LiveryName);
                }

                _thumb.SetActive(cityHall != null);
            }

            if (Helper.Set(ref _status, _city.Status))
            {
                _statusText.text = _city.GetCityStatusDisplayString().ToUpper();
            }

            // The non-short-circuit | evaluates all three calls, so every cached field gets its
            // current value each frame even after an earlier call returned true; with || the later
            // calls would be skipped.
            if (Helper.Set(ref _type, _city.Type) |
                Helper.Set(ref _extraDemandLimit, _city.ExtraDemandLimit) |
                Helper.Set(ref _extraPassengerSpawnRate, _city.ExtraPassengerSpawnRate))
            {
                var text = _city.Type.GetDisplayName().ToUpper();
                _typeText.text = text;
                _typeTooltipTarget.Title = text;
                // The tooltip text uses the extra demand limit and spawn rate as well as the type,
                // which is why those values are part of the check above.
                _typeTooltipTarget.Text = GetTooltipText();
            }
        }

        private void OnEnable()
        {
            if (_initialized)
            {
                Invalidate();
            }
        }

        private void Update()
        {
            Invalidate();
        }
    }
}
