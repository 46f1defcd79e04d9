/*
 * Builds one research card in the research picker. Initialize reads a Research and layout flags,
 * shows connector arrows and colors the card by category. For leaf cards it lists what the
 * research unlocks, and for researchable cards it shows the cost and an action button. All
 * AddResults overloads funnel into AddResultsInternal, which creates one result item per entry
 * with an icon and either a popup or a tooltip. Update recomputes the action button's label and
 * shared colors every frame from the window's lab, so Initialize must run before the first Update
 * reads _actionButton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Recipes;
using QuateRel.Researches;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;
using QuateRel.UI;
using QuateRel.UI.Windows;
using Object = UnityEngine.Object;

namespace QuateRel.UI
{
    public class ResearchPickerWindowTreeItem : MonoBehaviour
    {
        /// <summary>
        /// Card background tints per research category, returned by GetBackgroundColor; kept static
        /// so each hex string is parsed once for all cards.
        /// </summary>
        private static readonly Color _blueColor = ColorHelper.FromHexString("daf0ff");
        /// <summary>
        /// The disabled and enabled action colors are applied by InvalidateActionButton to the
        /// action button and every requirement value panel at once.
        /// </summary>
        private static readonly Color _disabledActionColor = ColorHelper.FromHexString("c3c3c3");
        private static readonly Color _enabledActionColor = ColorHelper.FromHexString("83cf18");
        private static readonly Color _greenColor = ColorHelper.FromHexString("f6ffeb");
        private static readonly Color _redColor = ColorHelper.FromHexString("fff1f1");
        private static readonly Color _whiteColor = ColorHelper.FromHexString("ffffff");

        /// <summary>
        /// Panels that share the action state color: the ActionButton panel plus the value
        /// container of each requirement view created in Initialize.
        /// </summary>
        private readonly List<Panel> _coloredPanels = new List<Panel>();
        private Button _actionButton;
        private Text _actionButtonText;
        private Transform _leftArrow;
        private Transform _leftBottomArrow;
        private Transform _leftTopArrow;
        private Research _research;
        private Transform _resultsContainer;
        private Transform _rightArrow;
        private Transform _rightBottomArrow;
        private Transform _rightTopArrow;
        private ResearchPickerWindow _window;

        /// <summary>
        /// The Button on the card's own GameObject; it is only assigned in Initialize and is null
        /// before that.
        /// </summary>
        public Button Button { get; private set; }

        /// <summary>
        /// Sets up the card once after it is instantiated. parent and child mark cards drawn in a
        /// parent or child column, and first and last give the card's position there.
        /// categoryOverride replaces research.Category for colors and the default researchable
        /// rule, and researchableOverride replaces that rule entirely.
        /// </summary>
        public void Initialize(ResearchPickerWindow window, Research research, bool parent, bool child, bool first,
            bool last, ResearchCategory? categoryOverride = null, bool? researchableOverride = null,
            bool hideArrows = false, bool hideIcon = false)
        {
            _window = window;
            _research = research;

            // The override affects colors and researchability only; the header icon below is still
            // chosen from research.Category.
            var category = categoryOverride ?? research.Category;

            // Debug switch that makes every card render as White, which also makes every leaf card
            // researchable by default.
            if (DebugSettings.ForceWhiteResearchCategory)
            {
                category = ResearchCategory.White;
            }

            // Cards flagged parent or child count as non-leaf: they hide the description and
            // results, and they are not researchable unless researchableOverride says so.
            var isNonLeaf = parent || child;

            Button = GetComponent<Button>();
            transform.Find<Text>("Content/Requirements/Label").text = S.ResearchRequires.ToUpper();

            _leftTopArrow = transform.Find("LeftTopArrow");
            _leftArrow = transform.Find("LeftArrow");
            _leftBottomArrow = transform.Find("LeftBottomArrow");

            _rightTopArrow = transform.Find("RightTopArrow");
            _rightArrow = transform.Find("RightArrow");
            _rightBottomArrow = transform.Find("RightBottomArrow");

            // Top and bottom arrows link stacked cards: a child card that is first in its column
            // shows only the bottom-left arrow, a middle one shows both, and the last shows only
            // the top-left. The middle arrows depend only on whether the research has parents or
            // children.
            if (!hideArrows)
            {
                _leftTopArrow.gameObject.SetActive(child && !first);
                _leftArrow.gameObject.SetActive(research.GetParentResearches().Count > 0);
                _leftBottomArrow.gameObject.SetActive(child && !last);

                _rightTopArrow.gameObject.SetActive(parent && !first);
                _rightArrow.gameObject.SetActive(research.GetChildResearches().Count > 0);
                _rightBottomArrow.gameObject.SetActive(parent && !last);

                if (parent)
                {
                    _leftArrow.gameObject.GetComponent<RectTransform>().SetLeft(-35);
                }

                if (child)
                {
                    _rightArrow.gameObject.GetComponent<RectTransform>().SetRight(-35);
                }
            }
            else
            {
                _leftTopArrow.gameObject.SetActive(false);
                _leftArrow.gameObject.SetActive(false);
                _leftBottomArrow.gameObject.SetActive(false);

                _rightTopArrow.gameObject.SetActive(false);
                _rightArrow.gameObject.SetActive(false);
                _rightBottomArrow.gameObject.SetActive(false);
            }

            var content = transform.Find<Panel>("Content");
            content.color = GetBackgroundColor(category);

            var icon = transform.Find<Text>("Content/Header/Name/Icon");
            icon.gameObject.SetActive(!hideIcon);
            icon.text = GetIcon(research.Category);
            icon.color = GeForegroundColor(category);

            var name = transform.Find<Text>("Content/Header/Name/Text");
            name.text = research.DisplayName.ToUpper();
            name.color = GeForegroundColor(category);

            var description = transform.Find<Text>("Content/Header/Description");
            // The description shows only on leaf cards with non-blank text; its text is assigned
            // even while hidden.
            description.gameObject.SetActive(!isNonLeaf && !string.IsNullOrWhiteSpace(research.Description));
            description.text = research.Description;

            _resultsContainer = transform.Find<Transform>("Content/Results");
            // Results start hidden, and AddResultsInternal reactivates the container on the first
            // non-empty list. A leaf research that unlocks nothing therefore shows no results row.
            _resultsContainer.gameObject.SetActive(false);

            // Each non-empty kind adds its block of items to the same container in this order:
            // buildings, recipes, trains, cars, signals, bridges, tunnels.
            if (!isNonLeaf)
            {
                var buildingRecipes = LazyManager<BuildingRecipeManager>.Current.GetAll();
                // Building recipes unlocked by this research, excluding hidden ones, grouped by
                // building type name and listed most expensive first within each type.
                var buildings = buildingRecipes.ToList()
                    .Where(x => x.Research == research && !x.Hidden)
                    .OrderBy(x => x.Building.GetType().Name)
                    .ThenByDescending(x => x.Building.Price)
                    .ToList();

                if (buildings.Count > 0)
                {
                    AddResults(buildings,
                        x => LazyManager<IconRenderer>.Current.GetBuildingRecipeIcon(x),
                        x =>
                        {
                            var text = x.Building.DisplayName.ToString();
                            // The tooltip shows the building name plus, when a hint exists, the
                            // hint on a second line.
                            var hintText = BuilderWindowHelper.GetHintText(x);
                            if (hintText != null)
                            {
                                text += "\n" + hintText;
                            }
                            return text;
                        });
                }

                var recipes = Manager<RecipeManager>.Current.GetRecipes();
                var manufactures = recipes.ToList().Where(x => x.Research == research && !x.Hidden).ToList();

                if (manufactures.Count > 0)
                {
                    // Uses the List<Recipe> overload, which gives a recipe popup and the first
                    // output item's icon instead of a tooltip.
                    AddResults(manufactures);
                }

                var vehicleRecipes = LazyManager<VehicleRecipeManager>.Current.GetAll<TrainRecipe>();
                var trains = vehicleRecipes.ToList()
                    .Where(x => x.Research == research && !x.Hidden)
                    .OrderByDescending(x => x.Power)
                    .ToList();

                if (trains.Count > 0)
                {
                    AddResults(trains);
                }

                // vehicleRecipes is reused for cars. Trains and cars are both sorted highest Power
                // first and shown through the VehicleRecipe overload.
                vehicleRecipes = LazyManager<VehicleRecipeManager>.Current.GetAll<CarRecipe>();
                var cars = vehicleRecipes.ToList()
                    .Where(x => x.Research == research && !x.Hidden)
                    .OrderByDescending(x => x.Power)
                    .ToList();

                if (cars.Count > 0)
                {
                    AddResults(cars);
                }

                // Signals, bridges and tunnels are matched through the research on their shared
                // data and have no Hidden filter here. Signals get a rendered icon; bridges and
                // tunnels get a fixed glyph. All three use a name tooltip.
                var signals = Manager<AssetLibrary>.Current.GetAll<RailSignal>()
                    .ToList()
                    .Where(x => x.SharedData.Research == research)
                    .ToList();

                if (signals.Count > 0)
                {
                    AddResults(signals, x => LazyManager<IconRenderer>.Current.GetRailSignalIcon(x.SharedData.AssetId),
                        x => x.SharedData.DisplayName);
                }

                var bridges = Manager<AssetLibrary>.Current.GetAll<TrackBridge>()
                    .ToList()
                    .Where(x => x.SharedData.Research == research)
                    .ToList();

                if (bridges.Count > 0)
                {
                    AddResults(bridges, "\uF557", x => x.SharedData.DisplayName);
                }

                var tunnels = Manager<AssetLibrary>.Current.GetAll<TrackTunnel>()
                    .ToList()
                    .Where(x => x.SharedData.Research == research)
                    .ToList();

                if (tunnels.Count > 0)
                {
                    AddResults(tunnels, "\uF6D9", x => x.SharedData.DisplayName);
                }
            }

            var requirements = transform.Find("Content/Requirements");
            var requirementsItems = transform.Find("Content/Requirements/Items");

            _actionButton = transform.Find<Button>("ActionButton");
            _coloredPanels.Add(transform.Find<Panel>("ActionButton"));
            _actionButtonText = transform.Find<Text>("ActionButton/Text");

            // `??` binds looser than `&&`, so the default rule is "leaf and White" and
            // researchableOverride wins when given. For example, a Red leaf card is not
            // researchable, but it becomes researchable with researchableOverride set to true.
            var researchable = researchableOverride ?? !isNonLeaf && category == ResearchCategory.White;
            {
                // With the debug flag, the requirements also appear on non-researchable cards,
                // which still get no action button.
                if (DebugSettings.ResearchRequirements || researchable)
                {
                    requirements.gameObject.SetActive(true);

                    {
                        // The first two requirement views show the duration and the total price,
                        // Days times PricePerDay; for example, 5 days at 100 per day shows 500.
                        var itemView = Instantiate(R.Game.UI.ResourceView, requirementsItems);
                        itemView.ShowDays(research.Days);
                        _coloredPanels.Add(itemView.ValueContainer);

                        itemView = Instantiate(R.Game.UI.ResourceView, requirementsItems);
                        itemView.ShowPrice(research.Days * research.PricePerDay);
                        _coloredPanels.Add(itemView.ValueContainer);
                    }

                    // Item requirements are stored per day and displayed as totals: 3 per day over
                    // 5 days shows 15.
                    var itemCounts = research.GetItemsPerDay();

                    for (var i = 0; i < itemCounts.Count; i++)
                    {
                        var item = itemCounts[i].Item;

                        var itemView = Instantiate(R.Game.UI.ResourceView, requirementsItems);
                        // Clicking an item reveals where the item comes from, relative to the
                        // camera's current voxel position.
                        itemView.ShowItem(item, null, research.Days * itemCounts[i].Count, () =>
                        {
                            RevealItemOriginHelper.Reveal(item, GameCameraView.Current.GetVoxelPosition());
                        });
                        _coloredPanels.Add(itemView.ValueContainer);
                    }
                }
                else
                {
                    requirements.gameObject.SetActive(false);
                }
            }

            if (researchable)
            {
                _actionButton.gameObject.SetActive(true);
                // With a lab, the click asks for confirmation only when the lab already has a
                // research that is not yet completed; otherwise it starts at once. Without a lab,
                // the click closes the window and starts building a lab instead.
                _actionButton.onClick.AddListener(() =>
                    {
                        if (_window.Lab != null)
                        {
                            if (_window.Lab.Research != null &&
                                !LazyManager<ResearchManager>.Current.IsCompleted(_window.Lab.Research))
                            {
                                Dialog.ShowConfirmation(S.StartNewResearchWarning, StartResearch);
                                return;
                            }
                            StartResearch();
                        }
                        else
                        {
                            _window.Close();
                            ResearchHelper.BuildLab();
                        }
                    }
                );

                // The content rounds only its top corners when the action button sits below it,
                // and all corners otherwise.
                content.EnabledCorners = PanelCorners.Top;
                // Sets the initial label and colors right away instead of waiting for the first
                // Update.
                InvalidateActionButton();
            }
            else
            {
                _actionButton.gameObject.SetActive(false);
                content.EnabledCorners = PanelCorners.All;
            }
        }

        /// <summary>
        /// Runs every frame because the lab and its current research can change while the window is
        /// open.
        /// </summary>
        protected void Update()
        {
            InvalidateActionButton();
        }

        /// <summary>
        /// Results with a rendered sprite icon and a name tooltip.
        /// </summary>
        private void AddResults<T>(List<T> items, Func<T, Sprite> getIcon, Func<T, string> getName)
        {
            AddResultsInternal(items, getIcon, null, getName, null, null);
        }

        /// <summary>
        /// Results with a text glyph as the icon and a name tooltip.
        /// </summary>
        private void AddResults<T>(List<T> items, string icon, Func<T, string> getName)
        {
            AddResultsInternal(items, null, icon, getName, null, null);
        }

        /// <summary>
        /// Results with a sprite icon and a hover popup instead of a tooltip.
        /// </summary>
        private void AddResults<T>(List<T> items, Func<T, Sprite> getIcon, Func<T, Popup> popupFactory)
        {
            AddResultsInternal(items, getIcon, null, null, popupFactory, null);
        }

        /// <summary>
        /// Recipes pass neither a sprite nor a glyph. The callback adds a 21-sized RawImage of the
        /// first output item, so each recipe needs at least one output item.
        /// </summary>
        private void AddResults(List<Recipe> recipes)
        {
            AddResultsInternal(recipes, null, null, null, RecipePopup.ShowFor,
                (recipe, t) =>
                {
                    var iconParent = LayoutHelper.AddUIChild(t, "ItemIcon");

                    var rawImage = iconParent.AddComponent<RawImage>();
                    rawImage.raycastTarget = false;
                    rawImage.SetSpriteAndResize(
                        LazyManager<IconRenderer>.Current.GetRawItemIcon(recipe.OutputItems[0].Item), 21f);
                });
        }

        /// <summary>
        /// The callback lays out one icon per flattened unit in the default livery, with size 10
        /// for trains and 8 otherwise.
        /// </summary>
        private void AddResults(List<VehicleRecipe> recipes)
        {
            AddResultsInternal(recipes, null, null, null, VehicleRecipePopup.ShowFor,
                (recipe, t) =>
                {
                    var iconsParent = (RectTransform) LayoutHelper.AddUIChild(t, "Icons").transform;

                    VehicleIconHelper.Arrange(recipe.Flatten().ToList()
                        .Select(x => new IconRenderer.VehicleUnitIconKey
                        {
                            AssetId = x.Unit.AssetId,
                            Flipped = x.Flipped,
                            Livery = "default"
                        }).ToList(), iconsParent,
                        recipe.VehicleType == VehicleType.Train ? 10f : 8f);

                    // The Icons container takes the first icon's size, and its pivot is raised by
                    // half, so it is centered on that icon; Arrange must create at least one
                    // child.
                    var iconRect = (RectTransform) iconsParent.transform.GetChild(0);

                    iconsParent.Anchor(Anchoring.Center);
                    iconsParent.pivot = iconRect.pivot + new Vector2(0, 0.5f);
                    iconsParent.sizeDelta = iconRect.rect.size;
                });
        }

        /// <summary>
        /// Shared builder that creates one result item per entry, with `callback` run last for
        /// extra decoration. When getPopup is given, a PopupTarget builds the popup lazily after a
        /// 0.3 s hover; otherwise a tooltip comes from getName, which must then be non-null.
        /// </summary>
        private void AddResultsInternal<T>(List<T> items, Func<T, Sprite> getIcon, string icon, Func<T, string> getName,
            Func<T, Popup> getPopup, Action<T, RectTransform> callback)
        {
            _resultsContainer.gameObject.SetActive(true);

            foreach (var item in items)
            {
                var result = Instantiate(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowResultItem,
                    _resultsContainer);

                var iconImage = result.transform.Find<Image>("Image");
                var hasIcon = getIcon != null;
                iconImage.gameObject.SetActive(hasIcon);
                if (hasIcon)
                {
                    iconImage.sprite = getIcon(item);
                }

                var iconText = result.transform.Find<Text>("Icon");
                // The glyph shows only when no sprite getter is given, so a sprite wins when both
                // are passed.
                var hasText = !hasIcon && icon != null;
                iconText.gameObject.SetActive(hasText);
                if (hasText)
                {
                    iconText.text = icon;
                }

                if (getPopup != null)
                {
                    var popupTarget = result.gameObject.GetOrAddComponent<PopupTarget>();
                    popupTarget.PopupFactory = () => getPopup(item);
                    popupTarget.Delay = 0.3f;
                }
                else
                {
                    Tooltip.For(result, getName(item));
                }

                callback?.Invoke(item, (RectTransform) result.transform);
            }
        }

        /// <summary>
        /// Text color for the header icon and name; a category outside the four handled ones
        /// throws.
        /// </summary>
        private Color GeForegroundColor(ResearchCategory category)
        {
            switch (category)
            {
                case ResearchCategory.White:
                    return Color.black.WithAlpha(0.8f);
                case ResearchCategory.Red:
                    return ColorHelper.FromHexString("b05e5e");
                case ResearchCategory.Green:
                    return ColorHelper.FromHexString("83a657");
                case ResearchCategory.Blue:
                    return ColorHelper.FromHexString("3163b2");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Card background per category, taken from the static tints; an unhandled category throws.
        /// </summary>
        private Color GetBackgroundColor(ResearchCategory category)
        {
            switch (category)
            {
                case ResearchCategory.White:
                    return _whiteColor;
                case ResearchCategory.Red:
                    return _redColor;
                case ResearchCategory.Green:
                    return _greenColor;
                case ResearchCategory.Blue:
                    return _blueColor;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Header glyph per category; an unhandled category throws.
        /// </summary>
        private string GetIcon(ResearchCategory category)
        {
            switch (category)
            {
                case ResearchCategory.White:
                    return "\uF0C3";
                case ResearchCategory.Red:
                    return "\uF023";
                case ResearchCategory.Green:
                    return "\uF00C";
                case ResearchCategory.Blue:
                    return "\uF058";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Exits early while the button is inactive, which is always the case for non-researchable
        /// cards.
        /// </summary>
        private void InvalidateActionButton()
        {
            if (!_actionButton.IsActive())
            {
                return;
            }

            // Without a lab the card is never current; with a lab it is current when the lab's
            // research equals this card's research.
            var hasLab = _window.Lab != null;
            var currentResearch = hasLab && _research == _window.Lab.Research;

            // The button is disabled only while this research is already running in the lab, and
            // every registered panel takes the matching color.
            var actionEnabled = !currentResearch;

            _actionButton.interactable = actionEnabled;

            var color = actionEnabled ? _enabledActionColor : _disabledActionColor;

            for (var i = 0; i < _coloredPanels.Count; i++)
            {
                _coloredPanels[i].color = color;
            }

            // Three labels: BuildLab with no lab, ResearchInProgress when this research is the
            // lab's, and StartNewResearch otherwise.
            _actionButtonText.text = hasLab ? currentResearch ? S.ResearchInProgress : S.StartNewResearch : S.BuildLab;
        }

        /// <summary>
        /// Reached from the click handler only after it has found a lab, either directly or through
        /// the confirmation dialog.
        /// </summary>
        private void StartResearch()
        {
            _window.Lab.Research = _research;
            Manager<SoundManager>.Current.PlayOnce(R.Audio.SoftClick);
            _window.Close();
        }
    }
}
