/*
 * Builds and edits a rail or road vehicle from recipes. It adds recipe instances to the vehicle's
 * consist and renders a preview of the units into a render texture through an off-screen camera. A
 * horizontally scrolled footer holds per-unit views, section add/remove controls and selection
 * checkbox groups, each sized in pixels to match the preview. Derived windows supply the price,
 * the primary action and cleanup. InitializeFrame must run before Initialize, because Initialize
 * uses the UI parts that InitializeFrame finds. Every consist change goes through Invalidate,
 * which destroys the spawned preview units and footer views and rebuilds them. OnUpdate moves the
 * preview camera with the scroll position and refreshes the buy button each frame.
 */
namespace QuateRel.Game.UI {
    public abstract class VehicleEditorWindow : QuateRel.UI.Windows.Window {
        /// <summary>
        /// Reason the primary button is enabled or not. GetCanBuyState tests the failing cases in
        /// declaration order, so the first one that fails is the one reported.
        /// </summary>
        protected enum CanBuyState : int {
            CanBuy = 0,
            NothingToBuy = 1,
            NoPoweredUnits = 2,
            NotEnoughMoney = 3
        }
        
        /// <summary>
        /// Lower bound in pixels for the preview width. InitializeVehicleRendererDimensions clamps
        /// the requested width between this and the screen width minus 200.
        /// </summary>
        private const int MinWidth = 400;
        
        private QuateRel.Game.UI.VehicleEditorWindowViews.ActionsView _actions;
        
        private UnityEngine.UI.Button _addButton;
        
        private UnityEngine.UI.LayoutElement _body;
        
        private UnityEngine.UI.Button _buyButton;
        
        private UnityEngine.UI.Graphic _buyButtonGraphic;
        
        private UnityEngine.UI.Text _buyButtonText;
        
        /// <summary>
        /// State last painted on the buy button. Null makes the next InvalidateBuyButton repaint
        /// unconditionally, which InvalidateWindow relies on after a rebuild changes the price.
        /// </summary>
        private CanBuyState? _canBuyState;
        
        private UnityEngine.UI.RawImage _image;
        
        /// <summary>
        /// Action run after this window is closed through TryClose. TryCloseOtherWindow sets it,
        /// and cancelling the confirmation dialog clears it so it never runs.
        /// </summary>
        private System.Action _onClosed;
        
        /// <summary>
        /// Cached result of GetPrice, refreshed only by InvalidatePrice. GetCanBuyState compares it
        /// with company money and Complete charges it.
        /// </summary>
        private double _price;
        
        /// <summary>
        /// Root of the off-screen preview, holding the spawned units and the camera. It is not
        /// under the window, so OnDestroy destroys it explicitly.
        /// </summary>
        private UnityEngine.Transform _root;
        
        private UnityEngine.UI.Button _scrollControlsLeft;
        
        private UnityEngine.UI.Button _scrollControlsRight;
        
        private UnityEngine.UI.ScrollRect _scrollView;
        
        private UnityEngine.UI.HorizontalLayoutGroup _scrollViewContent;
        
        private QuateRel.Game.UI.VehicleEditorWindowViews.SummaryView _summary;
        
        private UnityEngine.UI.Text _titleText;
        
        private UnityEngine.Transform _unitsRoot;
        
        private VehicleEditorRenderer _vehicleRenderer;
        
        /// <summary>
        /// One checkbox group per recipe instance in the consist, rebuilt by SpawnVehicleUnitViews.
        /// ImitateDeselectionAnimation looks groups up here by recipe instance.
        /// </summary>
        private readonly System.Collections.Generic.List<QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitCheckboxGroup> _checkboxGroups = new System.Collections.Generic.List<QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitCheckboxGroup>();
        
        /// <summary>
        /// Recipe instances currently ticked, in the order they were ticked. A non-empty selection
        /// swaps the summary for the actions view.
        /// </summary>
        private readonly System.Collections.Generic.List<QuateRel.Tracks.VehicleRecipeInstance> _selection = new System.Collections.Generic.List<QuateRel.Tracks.VehicleRecipeInstance>();
        
        /// <summary>
        /// Unit views in footer order, one per unit across all recipe instances. Several views
        /// share the same checkbox group.
        /// </summary>
        private readonly System.Collections.Generic.List<QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView> _vehicleUnitViews = new System.Collections.Generic.List<QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView>();

        public bool AllowFlip { get; private set; }

        /// <summary>
        /// Wraps the selection list in a new ImmutableList on every access.
        /// </summary>
        public ImmutableList<QuateRel.Tracks.VehicleRecipeInstance> Selection { get {
            return new ImmutableList<QuateRel.Tracks.VehicleRecipeInstance>(_selection);
        } }

        public QuateRel.Tracks.Vehicle Vehicle { get; protected set; }

        public QuateRel.Game.UI.VehicleUnitPickerWindow VehicleUnitPicker { get; set; }

        protected QuateRel.Tracks.VehicleDepot Depot { get; set; }

        /// <summary>
        /// When true, OnPrimaryButtonClick does not call Complete after DoPrimaryAction, so the
        /// derived window must call Complete itself.
        /// </summary>
        protected virtual bool ManuallyComplete { get; }

        /// <summary>
        /// When true, OnUpdate closes the window as soon as Depot is null.
        /// </summary>
        protected virtual bool RequiresDepot { get; } = true;

        protected virtual bool ShowStoragePickers { get; } = true;

        /// <summary>
        /// Adds a recipe instance to the consist and creates its units, repeating each section's
        /// unit list section.Count times. A non-null item is applied to every unit that has a
        /// matching storage, and those units are made non-refitable. Otherwise unitSettings is read
        /// by running unit position, and units past its end keep the storage cloned from the recipe
        /// unit.
        /// </summary>
        public void AddUnitsToVehicle(QuateRel.Tracks.VehicleRecipe recipe, bool flip, Item item, string liveryName, System.Collections.Generic.IList<System.ValueTuple<bool, Item>> unitSettings, int? index = default(int?)) {
            QuateRel.Tracks.VehicleRecipeInstance recipeInstance = Vehicle.Consist.Add(recipe, liveryName, index);
            recipeInstance.Flipped = flip;
            // Counts units across all sections and repeats to index unitSettings. For example, a
            // section with Count 2 and two units per repeat takes indices 0 to 3, and the next
            // section's first unit takes index 4.
            int unitIndex = 0;
            foreach (QuateRel.Tracks.VehicleRecipeSection section in recipe.Sections) {
                QuateRel.Tracks.VehicleRecipeSectionInstance sectionInstance = recipeInstance.Add(section);
                for (int i = 0; i < section.Count; i++) {
                    foreach (QuateRel.Tracks.VehicleRecipeSectionUnit sectionUnit in section.Units) {
                        QuateRel.Tracks.VehicleUnit unit = sectionInstance.Add(sectionUnit.Unit, QuateRel.Tracks.VehicleUnit.CloneOptions.Storage);
                        // XOR, so flipping the whole instance reverses each unit's own
                        // orientation. A unit already flipped in the recipe ends up unflipped when
                        // flip is true.
                        unit.Flipped = sectionUnit.Flipped ^ flip;
                        unit.TrySetLivery(liveryName);
                        if (item != null) {
                            Storage storage;
                            // When the storage manager has no storage pairing this unit asset with
                            // the item, the unit keeps its cloned storage and refit flag.
                            if (LazyManager<StorageManager>.Current.TryGetStorage(unit.SharedData.AssetId, item.AssetId, out storage)) {
                                unit.Storage = storage.Instantiate();
                                unit.Refitable = false;
                            }
                        } else if (unitSettings != null && unitIndex < unitSettings.Count) {
                            System.ValueTuple<bool, Item> setting = unitSettings[unitIndex];
                            bool refitable = setting.Item1;
                            Item settingItem = setting.Item2;
                            Storage storage;
                            // A setting with a null item leaves the unit untouched, so its
                            // refitable flag is not applied either.
                            if (settingItem != null && LazyManager<StorageManager>.Current.TryGetStorage(unit.SharedData.AssetId, settingItem.AssetId, out storage)) {
                                unit.Storage = storage.Instantiate();
                                unit.Refitable = refitable;
                            }
                        }
                        unitIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// A group is visited once for each unit view it holds, since the views share groups.
        /// </summary>
        public void DeselectAll() {
            foreach (QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView view in _vehicleUnitViews) {
                view.CheckboxGroup.Checked = false;
            }
        }

        protected abstract void Cleanup();

        protected abstract void DoPrimaryAction();

        protected abstract QuateRel.DisplayString GetBuyForFormat();

        protected abstract double GetPrice();

        /// <summary>
        /// Call this after any change to the consist. Everything shown is derived from it and is
        /// rebuilt here.
        /// </summary>
        public void Invalidate() {
            TransformExtensions.Clear(_unitsRoot, true);
            // Keeps the last child of the scroll content, where the add button sits, because
            // spawned views are inserted just before it. DestroyImmediate lowers childCount inside
            // the loop; Destroy would defer the removal, and the loop would not end.
            while (_scrollView.content.childCount > 1) {
                UnityEngine.Object.DestroyImmediate(_scrollView.content.GetChild(0).gameObject);
            }
            // Runs before InvalidateWindow, which reads Vehicle.Units to spawn the preview and the
            // footer views.
            Vehicle.InvalidateUnitsCollection(true);
            InvalidateWindow();
        }

        /// <summary>
        /// The Unity bool check skips a root that is already destroyed. The render texture is
        /// released here because InitializeVehicleRendererDimensions created it for this window.
        /// </summary>
        public void OnDestroy() {
            if (_root) {
                UnityEngine.Object.Destroy(_root.gameObject);
            }
            ((UnityEngine.RenderTexture)_image.texture).Release();
        }

        /// <summary>
        /// Hides this window through its canvas group instead of closing it, so its state survives.
        /// OnVehicleUnitPickerHideAction makes it visible again. The couplings restrict the picker
        /// to recipes that can attach to them.
        /// </summary>
        public void ShowVehicleUnitPicker(QuateRel.Tracks.VehicleCoupling coupling1, QuateRel.Tracks.VehicleCoupling coupling2, bool allowMultipleMode, System.Action<QuateRel.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowResult> callback) {
            CanvasGroup.alpha = 0f;
            CanvasGroup.blocksRaycasts = false;
            VehicleUnitPicker.SetCouplingFilter(coupling1, coupling2);
            VehicleUnitPicker.Callback = callback;
            VehicleUnitPicker.AllowMultipleMode = allowMultipleMode;
            VehicleUnitPicker.Show();
        }

        /// <summary>
        /// A vehicle with no units closes at once. Otherwise the user must confirm, and Cancel
        /// drops _onClosed so a pending TryCloseOtherWindow action does not run later.
        /// </summary>
        public override void TryClose() {
            if (Vehicle.Units.Count == 0) {
                Close();
                _onClosed?.Invoke();
                return;
            }
            QuateRel.UI.Windows.Dialog dialog = QuateRel.UI.Windows.Dialog.Create();
            dialog.AddPositiveButton((string)S.Yes, () => {
                Close();
                _onClosed?.Invoke();
            }, true);
            dialog.AddButton((string)S.Cancel, () => {
                _onClosed = null;
            }, true);
            dialog.Text = (string)S.CloseVehicleEditorConfirmation;
            dialog.Show();
        }

        /// <summary>
        /// Skips the show animation when the vehicle has no units. In that case InvalidateWindow
        /// opens the picker, which hides this window anyway.
        /// </summary>
        protected internal override System.Collections.IEnumerator AnimateShow() {
            if (Vehicle.Units.Count == 0) {
                return null;
            }
            return base.AnimateShow();
        }

        /// <summary>
        /// Instantiates the content prefab under the window root and caches its parts by path. The
        /// preview camera is created here, but its texture is sized later in Initialize, once the
        /// vehicle type is known.
        /// </summary>
        protected internal override void InitializeFrame() {
            base.InitializeFrame();
            UnityEngine.Transform content = UnityEngine.Object.Instantiate(R.Game.UI.VehicleEditorWindow.Content, Root).transform;
            _body = TransformExtensions.Find<UnityEngine.UI.LayoutElement>(content, "Body");
            _image = TransformExtensions.Find<UnityEngine.UI.RawImage>(content, "Body/RawImage");
            _scrollView = TransformExtensions.Find<UnityEngine.UI.ScrollRect>(content.transform, "Footer/Separator/ScrollView");
            _scrollViewContent = _scrollView.content.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>();
            _scrollControlsLeft = TransformExtensions.Find<UnityEngine.UI.Button>(_scrollView.transform, "ScrollControls/Left");
            _scrollControlsRight = TransformExtensions.Find<UnityEngine.UI.Button>(_scrollView.transform, "ScrollControls/Right");
            // Each arrow click moves the scroll by a tenth of its normalized range.
            _scrollControlsLeft.onClick.AddListener(() => {
                _scrollView.horizontalNormalizedPosition -= 0.1f;
            });
            _scrollControlsRight.onClick.AddListener(() => {
                _scrollView.horizontalNormalizedPosition += 0.1f;
            });
            UnityEngine.UI.Button addButton = TransformExtensions.Find<UnityEngine.UI.Button>(_scrollViewContent.transform, "AddButton/Button");
            addButton.onClick.AddListener(() => {
                // Filters the picker to recipes that couple to the current last unit. The filter
                // is null when the vehicle is empty.
                ShowVehicleUnitPicker(GetLastUnitCoupling(), null, true, AddUnitToEndCallback);
            });
            _addButton = addButton;
            TransformExtensions.Find<UnityEngine.UI.Button>(content, "Body/WindowCloseButton").onClick.AddListener(TryClose);
            UnityEngine.Transform footer = content.Find("Footer");
            _summary = TransformExtensions.Find<QuateRel.Game.UI.VehicleEditorWindowViews.SummaryView>(footer, "Summary");
            _actions = TransformExtensions.Find<QuateRel.Game.UI.VehicleEditorWindowViews.ActionsView>(footer, "Actions");
            // The actions view stays hidden until something is selected; InvalidateActionsView
            // swaps it in.
            Extensions.SetActive(_actions, false);
            _buyButton = TransformExtensions.Find<UnityEngine.UI.Button>(content, "BuyButton");
            _buyButton.onClick.AddListener(OnPrimaryButtonClick);
            _buyButtonGraphic = _buyButton.targetGraphic;
            _buyButtonText = TransformExtensions.Find<UnityEngine.UI.Text>(_buyButton.transform, "Text");
            _titleText = TransformExtensions.Find<UnityEngine.UI.Text>(content, "Body/TitleMask/Title");
            InitializeVehicleRenderer();
        }

        /// <summary>
        /// Runs derived cleanup first, then closes the picker, which Initialize created for this
        /// window.
        /// </summary>
        protected internal override void OnClose() {
            base.OnClose();
            Cleanup();
            VehicleUnitPicker.Close();
        }

        /// <summary>
        /// Runs onClosed immediately when no editor is open. Otherwise it runs after the open
        /// editor closes, which may need user confirmation; if the user cancels, it never runs.
        /// </summary>
        protected static void TryCloseOtherWindow(System.Action onClosed) {
            VehicleEditorWindow window = QuateRel.UI.UIManager.Current.FindWindow<VehicleEditorWindow>();
            if (window != null) {
                window._onClosed = onClosed;
                window.TryClose();
                return;
            }
            onClosed();
        }

        /// <summary>
        /// By default only CanBuy enables the primary button; derived windows may accept other
        /// states.
        /// </summary>
        protected virtual bool CanDoPrimaryAction(CanBuyState canBuyState) {
            return canBuyState == CanBuyState.CanBuy;
        }

        /// <summary>
        /// Charges the cached price as a negative amount to the vehicles budget and plays the coin
        /// sound only when the price is nonzero, then closes.
        /// </summary>
        protected void Complete() {
            if (_price != 0d) {
                Company.Current.AddMoney(-_price, BudgetItem.Vehicles, true);
                Manager<QuateRel.Audio.SoundManager>.Current.PlayOnce(new QuateRel.Audio.Sound { Clip = R.Audio.Raw.Coins }, default(UnityEngine.Vector3?));
            }
            Close();
        }

        /// <summary>
        /// CanBuy shows the format filled with the bold formatted price. The two failing states
        /// append " - " and the lowercased reason to the same text, so the price stays visible.
        /// NothingToBuy shows only its message.
        /// </summary>
        protected virtual string GetBuyButtonMessage(CanBuyState reason) {
            string GetBuyForText() {
                return string.Format((string)GetBuyForFormat(), "<b>" + UIFormat.Money.Format(_price) + "</b>");
            }
            switch (reason) {
                case CanBuyState.CanBuy:
                    return GetBuyForText();
                case CanBuyState.NothingToBuy:
                    return (string)S.NothingToBuy;
                case CanBuyState.NoPoweredUnits:
                    return GetBuyForText() + " - " + S.NoPoweredUnits.ToString().ToLower();
                case CanBuyState.NotEnoughMoney:
                    return GetBuyForText() + " - " + S.NotEnoughMoney.ToString().ToLower();
                default:
                    throw new System.ArgumentException();
            }
        }

        /// <summary>
        /// While the picker is visible this window is hidden, so the picker is brought forward
        /// instead.
        /// </summary>
        protected void Highlight() {
            if (VehicleUnitPicker.IsVisible) {
                VehicleUnitPicker.ShowOrHighlight();
                return;
            }
            ShowOrHighlight();
        }

        /// <summary>
        /// Vehicles other than trains or cars throw NotSupportedException from the helpers before
        /// any state is set. The picker is created first, so the InvalidateWindow call after Show
        /// can open it right away when the consist is empty.
        /// </summary>
        protected void Initialize(QuateRel.Tracks.Vehicle vehicle, QuateRel.Tracks.VehicleDepot depot) {
            bool allowFlip = GetAllowFlip(vehicle);
            System.Type vehicleRecipeType = GetVehicleRecipeType(vehicle);
            QuateRel.Game.UI.VehicleUnitPickerWindow picker = QuateRel.Game.UI.VehicleUnitPickerWindow.Create(vehicleRecipeType, depot, allowFlip);
            picker.Owner = this;
            // Hidden either restores this window or closes it; see OnVehicleUnitPickerHideAction.
            picker.Hidden += OnVehicleUnitPickerHideAction;
            VehicleUnitPicker = picker;
            Vehicle = vehicle;
            Depot = depot;
            AllowFlip = allowFlip;
            _titleText.text = vehicle.Name;
            _titleText.raycastTarget = true;
            // Makes the title clickable for renaming; edits write straight to vehicle.Name.
            QuateRel.UI.Tooltip.For(QuateRel.UI.Controls.WindowControlsHelper.MakeTextEditable(_titleText, () => vehicle.Name, x => vehicle.Name = x, null), (string)S.ClickToRename, default(float?));
            // Trains request a width of 900 and cars 0, which the clamp raises to MinWidth.
            InitializeVehicleRendererDimensions(GetRendererDimensions(vehicleRecipeType));
            _summary.Initialize(vehicle);
            _actions.Initialize(this);
            Show();
            InvalidateWindow();
        }

        /// <summary>
        /// Comparing with the nullable field makes a null _canBuyState count as changed for every
        /// state.
        /// </summary>
        protected virtual bool IsStateChanged(CanBuyState canBuyState) {
            return canBuyState != _canBuyState;
        }

        protected override void OnUpdate() {
            if (RequiresDepot && Depot == null) {
                Close();
            }
            // Converts the footer padding and scroll offset from pixels to the preview camera's
            // world units, so the camera follows the footer. Placing the camera at its horizontal
            // extent minus padding puts the left view edge at minus padding, so unit x 0 lines up
            // with the first footer view. Scrolling content left makes the offset negative and
            // moves the camera right.
            float paddingLeft = CameraExtensions.PixelsToWorld(_vehicleRenderer.Camera, _scrollViewContent.padding.left);
            float scrollOffset = CameraExtensions.PixelsToWorld(_vehicleRenderer.Camera, _scrollView.content.localPosition.x);
            // A y equal to orthographicSize puts the bottom of the view at the root's height. A z
            // of -10 keeps the camera in front of the units.
            _vehicleRenderer.transform.localPosition = new UnityEngine.Vector3(CameraExtensions.GetHorizontalExtent(_vehicleRenderer.Camera) - scrollOffset - paddingLeft, _vehicleRenderer.Camera.orthographicSize, -10f);
            InvalidateBuyButton();
            // Each arrow is shown only when the content is wider than the viewport and the scroll
            // is not already at that end.
            bool scrollable = _scrollView.viewport.rect.width < _scrollView.content.rect.width;
            Extensions.SetActive(_scrollControlsLeft.transform, scrollable && _scrollView.horizontalNormalizedPosition > 0f);
            Extensions.SetActive(_scrollControlsRight.transform, scrollable && _scrollView.horizontalNormalizedPosition < 1f);
        }

        /// <summary>
        /// Trains may be flipped, cars may not; any other vehicle type throws.
        /// </summary>
        private static bool GetAllowFlip(QuateRel.Tracks.Vehicle vehicle) {
            if (vehicle is QuateRel.Tracks.Rails.Train) {
                return true;
            }
            if (vehicle is QuateRel.Tracks.Roads.Car) {
                return false;
            }
            throw new System.NotSupportedException();
        }

        private static System.Type GetVehicleRecipeType(QuateRel.Tracks.Vehicle vehicle) {
            if (vehicle is QuateRel.Tracks.Rails.Train) {
                return typeof(QuateRel.Tracks.Rails.TrainRecipe);
            }
            if (vehicle is QuateRel.Tracks.Roads.Car) {
                return typeof(QuateRel.Tracks.Roads.CarRecipe);
            }
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Inserts the group before the last child and insets it from the left by the running
        /// offset plus padding. It starts with zero width, and SpawnVehicleUnitViews widens it as
        /// unit views are added.
        /// </summary>
        private QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitCheckboxGroup AddCheckboxGroup(float pixelOffset, QuateRel.Tracks.VehicleRecipeInstance recipeInstance) {
            QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitCheckboxGroup checkboxGroup = UnityEngine.Object.Instantiate(R.Game.UI.VehicleEditorWindow.VehicleUnitCheckboxGroup, _scrollView.content);
            TransformExtensions.SetAsSibling(checkboxGroup.transform, -2);
            checkboxGroup.GetComponent<UnityEngine.RectTransform>().SetInsetAndSizeFromParentEdge(UnityEngine.RectTransform.Edge.Left, pixelOffset + _scrollViewContent.padding.left, 0f);
            checkboxGroup.RecipeInstance = recipeInstance;
            return checkboxGroup;
        }

        /// <summary>
        /// Placed the same way as a checkbox group and starts with zero width, which grows as its
        /// units are spawned.
        /// </summary>
        private QuateRel.Game.UI.VehicleEditorWindowViews.VehicleEditorWindowSection AddSectionView(float pixelOffset, QuateRel.Tracks.VehicleRecipeSectionInstance section) {
            QuateRel.Game.UI.VehicleEditorWindowViews.VehicleEditorWindowSection sectionView = UnityEngine.Object.Instantiate(R.Game.UI.VehicleEditorWindow.VehicleEditorWindowSection, _scrollView.content);
            TransformExtensions.SetAsSibling(sectionView.transform, -2);
            sectionView.GetComponent<UnityEngine.RectTransform>().SetInsetAndSizeFromParentEdge(UnityEngine.RectTransform.Edge.Left, pixelOffset + _scrollViewContent.padding.left, 0f);
            sectionView.Section = section;
            SetupSectionControls(sectionView);
            return sectionView;
        }

        /// <summary>
        /// Adds the picked recipe at the end, rebuilds, then scrolls to show it.
        /// </summary>
        private void AddUnitToEndCallback(QuateRel.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowResult pickResult) {
            AddUnitsToVehicle(pickResult.Recipe, pickResult.Flipped, pickResult.Item, pickResult.LiveryName, null, null);
            Invalidate();
            // The scroll waits one frame, see ScrollToEndAnimated.
            StartCoroutine(ScrollToEndAnimated());
        }

        /// <summary>
        /// Calls the storage manager's BubbleUp with the storage for every unit asset in the
        /// recipe, then notifies the picker's primary view about the recipe.
        /// </summary>
        private void BubbleUpStorage(Storage storage, QuateRel.Tracks.VehicleRecipe recipe) {
            foreach (QuateRel.Tracks.VehicleRecipeSection section in recipe.Sections) {
                foreach (QuateRel.Tracks.VehicleRecipeSectionUnit sectionUnit in section.Units) {
                    LazyManager<StorageManager>.Current.BubbleUp(storage, sectionUnit.Unit.SharedData.AssetId);
                }
            }
            VehicleUnitPicker.PrimaryView.OnBubbleUpStorage(recipe);
        }

        /// <summary>
        /// A zero or negative price never blocks buying. Power is checked before money, so an
        /// unpowered, unaffordable vehicle reports NoPoweredUnits.
        /// </summary>
        private CanBuyState GetCanBuyState() {
            if (Vehicle.Units.Count == 0) {
                return CanBuyState.NothingToBuy;
            }
            if (Vehicle.Power == 0f) {
                return CanBuyState.NoPoweredUnits;
            }
            if (_price > 0d && Company.Current.Money < _price) {
                return CanBuyState.NotEnoughMoney;
            }
            return CanBuyState.CanBuy;
        }

        /// <summary>
        /// Returns the rear coupling of the last unit, or null when there are no units.
        /// InvalidateWindow hides the add button when a non-empty vehicle's last unit has no rear
        /// coupling.
        /// </summary>
        private QuateRel.Tracks.VehicleCoupling GetLastUnitCoupling() {
            ImmutableList<QuateRel.Tracks.VehicleUnit> units = Vehicle.Units;
            if (units.Count == 0) {
                return null;
            }
            return units[units.Count - 1].Coupling2;
        }

        /// <summary>
        /// X is the requested preview width and y the height, both in pixels; the width is clamped
        /// later.
        /// </summary>
        private UnityEngine.Vector2Int GetRendererDimensions(System.Type vehicleRecipeType) {
            if (vehicleRecipeType == typeof(QuateRel.Tracks.Rails.TrainRecipe)) {
                return new UnityEngine.Vector2Int(900, 65);
            }
            if (vehicleRecipeType == typeof(QuateRel.Tracks.Roads.CarRecipe)) {
                return new UnityEngine.Vector2Int(0, 90);
            }
            throw new System.ArgumentException();
        }

        /// <summary>
        /// The rebuilt groups start unchecked, so the old selection is dropped. Each previously
        /// ticked group is snapped to checked and then animated to unchecked. Its change callback
        /// is detached meanwhile so these toggles do not touch _selection. Instances no longer in
        /// the consist have no group and are skipped.
        /// </summary>
        private void ImitateDeselectionAnimation() {
            System.Collections.Generic.List<QuateRel.Tracks.VehicleRecipeInstance> previousSelection = System.Linq.Enumerable.ToList(_selection);
            _selection.Clear();
            foreach (QuateRel.Tracks.VehicleRecipeInstance recipeInstance in previousSelection) {
                QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitCheckboxGroup checkboxGroup = System.Linq.Enumerable.FirstOrDefault(_checkboxGroups, x => x.RecipeInstance == recipeInstance);
                if (checkboxGroup == null) {
                    continue;
                }
                System.Action<bool> onCheckedValueChanged = checkboxGroup.OnCheckedValueChanged;
                checkboxGroup.OnCheckedValueChanged = null;
                checkboxGroup.SetInstantStateTransition(true);
                checkboxGroup.Checked = true;
                checkboxGroup.SetInstantStateTransition(false);
                checkboxGroup.Checked = false;
                checkboxGroup.OnCheckedValueChanged = onCheckedValueChanged;
            }
            Extensions.SetActive(_summary, true);
            Extensions.SetActive(_actions, false);
        }

        private void InitializeVehicleRenderer() {
            UnityEngine.Transform light = Manager<LightingManager>.Current.Light.transform;
            _root = new UnityEngine.GameObject("VehicleEditorWindowRendererRoot").transform;
            _root.localPosition = new UnityEngine.Vector3(0f, 1000f, 0f);
            // Turned to the scene light's yaw, so the light falls on the preview from the same
            // relative direction whatever the light's heading.
            _root.eulerAngles = new UnityEngine.Vector3(0f, light.eulerAngles.y, 0f);
            _unitsRoot = new UnityEngine.GameObject("Units").transform;
            _unitsRoot.SetParent(_root, false);
            _vehicleRenderer = new UnityEngine.GameObject("VehicleEditorWindowRendererCamera").AddComponent<VehicleEditorRenderer>();
            _vehicleRenderer.transform.SetParent(_root, false);
        }

        /// <summary>
        /// For example, a car's 0 on a 1920-pixel screen becomes 400. A train's 900 on a 1000-pixel
        /// screen becomes 800, and on a 500-pixel screen it becomes max(400, 300), which is 400.
        /// </summary>
        private void InitializeVehicleRendererDimensions(UnityEngine.Vector2Int rendererDimensions) {
            rendererDimensions.x = UnityEngine.Mathf.Clamp(rendererDimensions.x, MinWidth, UnityEngine.Mathf.Max(MinWidth, UnityEngine.Screen.width - 200));
            _body.preferredWidth = rendererDimensions.x;
            // The texture has a 24-bit depth buffer and the window image is sized to match it
            // exactly.
            UnityEngine.RenderTexture texture = new UnityEngine.RenderTexture(rendererDimensions.x, rendererDimensions.y, 24);
            _image.rectTransform.sizeDelta = new UnityEngine.Vector2(texture.width, texture.height);
            _image.texture = texture;
            _vehicleRenderer.TargetTexture = texture;
        }

        /// <summary>
        /// With a selection, every group is made always visible and the actions view replaces the
        /// summary. forceInstantStateTransition applies only to this visibility change and is reset
        /// right after.
        /// </summary>
        private void InvalidateActionsView(bool forceInstantStateTransition = false) {
            if (_selection.Count > 0) {
                foreach (QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView view in _vehicleUnitViews) {
                    view.CheckboxGroup.SetInstantStateTransition(forceInstantStateTransition);
                    view.CheckboxGroup.AlwaysVisible = true;
                    view.CheckboxGroup.SetInstantStateTransition(false);
                }
                Extensions.SetActive(_summary, false);
                Extensions.SetActive(_actions, true);
                _actions.Invalidate();
                return;
            }
            foreach (QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView view in _vehicleUnitViews) {
                view.CheckboxGroup.AlwaysVisible = false;
            }
            Extensions.SetActive(_summary, true);
            Extensions.SetActive(_actions, false);
        }

        /// <summary>
        /// Called every frame; the text and colors are rewritten only when the state differs from
        /// the one last painted.
        /// </summary>
        private void InvalidateBuyButton() {
            CanBuyState canBuyState = GetCanBuyState();
            if (!IsStateChanged(canBuyState)) {
                return;
            }
            _buyButtonText.text = GetBuyButtonMessage(canBuyState);
            InvalidateBuyButtonColors(canBuyState);
            _canBuyState = canBuyState;
        }

        private void InvalidateBuyButtonColors(CanBuyState canBuyState) {
            if (CanDoPrimaryAction(canBuyState)) {
                _buyButtonGraphic.color = QuateRel.UI.UIColors.PrimaryActionButton.Positive.Background;
                _buyButtonText.color = QuateRel.UI.UIColors.PrimaryActionButton.Positive.Foreground;
                _buyButton.interactable = true;
                return;
            }
            _buyButtonGraphic.color = QuateRel.UI.UIColors.PrimaryActionButton.Disabled.Background;
            _buyButtonText.color = QuateRel.UI.UIColors.PrimaryActionButton.Disabled.Foreground;
            _buyButton.interactable = false;
        }

        private void InvalidatePrice() {
            _price = GetPrice();
        }

        /// <summary>
        /// Spawns the preview and the views before recalculating the summary and price. It then
        /// clears _canBuyState so the next frame repaints the buy button with the new price. An
        /// empty consist opens the picker at once.
        /// </summary>
        private void InvalidateWindow() {
            SpawnVehicleUnits();
            SpawnVehicleUnitViews();
            _summary.Invalidate();
            InvalidatePrice();
            // The add button is shown when the vehicle is empty or its last unit has a rear
            // coupling to attach to.
            Extensions.SetActive(_addButton, Vehicle.Units.Count == 0 || GetLastUnitCoupling() != null);
            if (Vehicle.Consist.Items.Count == 0) {
                ShowVehicleUnitPicker();
            }
            _canBuyState = null;
        }

        /// <summary>
        /// Untick removes only the first match. The actions view is refreshed with animated
        /// transitions.
        /// </summary>
        private void OnCheckboxGroupValueChanged(bool value, QuateRel.Tracks.VehicleRecipeInstance recipeInstance) {
            if (value) {
                _selection.Add(recipeInstance);
            } else {
                _selection.Remove(recipeInstance);
            }
            InvalidateActionsView(false);
        }

        private void OnPrimaryButtonClick() {
            // Uses the state shown on the button, or computes it when nothing has been painted
            // yet.
            if (CanDoPrimaryAction(_canBuyState ?? GetCanBuyState())) {
                DoPrimaryAction();
                if (!ManuallyComplete) {
                    Complete();
                }
            }
        }

        /// <summary>
        /// With Shift held, the picked storage is applied to every other unit with storages that
        /// supports the same item, and the refit flag is copied to those units. A null storage is
        /// applied as null to all of them. The weights and summary are then recalculated.
        /// </summary>
        private void OnStoragePicked(QuateRel.Tracks.VehicleRecipeInstance recipeInstance, QuateRel.Tracks.VehicleUnit unit) {
            if (InputHelper.Shift) {
                foreach (QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView view in _vehicleUnitViews) {
                    QuateRel.Tracks.VehicleUnit otherUnit = view.VehicleUnit;
                    Storage storage;
                    if (otherUnit != unit && otherUnit.HasStorages() && TryGetStorageToSet(unit.Storage, otherUnit, out storage)) {
                        StorageHelper.Set(otherUnit, unit.Refitable, storage);
                        view.CapacityPickerButton.Invalidate();
                    }
                }
            }
            BubbleUpStorage(unit.Storage, recipeInstance.Original);
            Vehicle.RecalculateWeights();
            _summary.Invalidate();
        }

        /// <summary>
        /// If the picker hides while nothing has been added, the editor closes instead of
        /// reappearing.
        /// </summary>
        private void OnVehicleUnitPickerHideAction() {
            if (Vehicle.Consist.Items.Count == 0) {
                Close();
                return;
            }
            CanvasGroup.alpha = 1f;
            CanvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// Waiting one frame lets the layout take the new content width before jumping to the end.
        /// </summary>
        private System.Collections.IEnumerator ScrollToEndAnimated() {
            yield return null;
            _scrollView.horizontalNormalizedPosition = 1f;
        }

        /// <summary>
        /// Counts are enforced in whole repeats of the section's unit list. For example, with 2
        /// units per repeat and a MaxCount of 4, add stays enabled while the section has fewer than
        /// 8 units. The enabled state is set once, and each Invalidate rebuilds the section view.
        /// </summary>
        private void SetupSectionControls(QuateRel.Game.UI.VehicleEditorWindowViews.VehicleEditorWindowSection sectionView) {
            QuateRel.Tracks.VehicleRecipeSectionInstance section = sectionView.Section;
            sectionView.AddButton.interactable = section.Units.Count < section.Original.MaxCount * section.Original.Units.Length;
            sectionView.RemoveButton.interactable = section.Units.Count > section.Original.MinCount * section.Original.Units.Length;
            sectionView.AddButton.onClick.AddListener(() => {
                int unitCount = section.Units.Count;
                int unitsPerStep = section.Original.Units.Length;
                bool hasUnits = section.Units.Count > 0;
                for (int i = 0; i < unitsPerStep; i++) {
                    if (hasUnits) {
                        // Copies the last repeat, storage included, so the new repeat matches it.
                        // For example, with 6 units and 2 per step, units 4 and 5 are copied.
                        QuateRel.Tracks.VehicleUnit template = section.Units[unitCount - unitsPerStep + i];
                        section.Add(template, QuateRel.Tracks.VehicleUnit.CloneOptions.Storage);
                    } else {
                        // An empty section has no template, so units are cloned from the recipe
                        // with its flip and the instance's livery.
                        QuateRel.Tracks.VehicleRecipeSectionUnit sectionUnit = section.Original.Units[i];
                        QuateRel.Tracks.VehicleUnit unit = sectionUnit.Unit.Clone(QuateRel.Tracks.VehicleUnit.CloneOptions.Storage);
                        unit.Flipped = sectionUnit.Flipped;
                        unit.TrySetLivery(section.RecipeInstance.LiveryName);
                        section.AddUnitInstance(unit);
                    }
                }
                Invalidate();
            });
            sectionView.RemoveButton.onClick.AddListener(() => {
                // Pops one full repeat, the recipe's unit count per repeat.
                for (int i = 0; i < section.Original.Units.Length; i++) {
                    section.Pop();
                }
                Invalidate();
            });
        }

        private void ShowVehicleUnitPicker() {
            ShowVehicleUnitPicker(null, null, true, AddUnitToEndCallback);
        }

        /// <summary>
        /// Spawns a fresh copy of each unit's asset on the preview layer. Each copy is placed along
        /// x at the unit's offset plus its front coupling length, with a flag marking the first
        /// unit. The -90 yaw lays units along x, and flipped units get an extra 180. Materials are
        /// replaced through the tint cache.
        /// </summary>
        private void SpawnVehicleUnits() {
            for (int i = 0; i < Vehicle.Units.Count; i++) {
                QuateRel.Tracks.VehicleUnit unit = Vehicle.Units[i];
                QuateRel.Tracks.VehicleUnit instance = UnityEngine.Object.Instantiate(Manager<AssetLibrary>.Current.Get<QuateRel.Tracks.VehicleUnit>(unit.SharedData.AssetId), _unitsRoot);
                Extensions.SetLayerRecursively(instance.transform, Layer.PreviewRenderer);
                instance.transform.localPosition = new UnityEngine.Vector3(unit.Offset + unit.GetCoupling1Length(i == 0), 0f, 0f);
                instance.transform.localEulerAngles = new UnityEngine.Vector3(0f, -90 + (unit.Flipped ? 180 : 0), 0f);
                instance.SetLivery(unit.LiveryName);
                foreach (UnityEngine.Renderer renderer in instance.GetComponentsInChildren<UnityEngine.Renderer>()) {
                    renderer.sharedMaterial = LazyManager<TintMaterialCache>.Current.Get(renderer.sharedMaterial, default(UnityEngine.Color?), true);
                }
            }
        }

        /// <summary>
        /// pixelOffset accumulates unit widths in pixels, so each group and section view starts
        /// where the previous units ended. Widths come from world lengths through the preview
        /// camera, so the footer lines up with the preview.
        /// </summary>
        private void SpawnVehicleUnitViews() {
            _vehicleUnitViews.Clear();
            _checkboxGroups.Clear();
            float pixelOffset = 0f;
            for (int i = 0; i < Vehicle.Consist.Items.Count; i++) {
                QuateRel.Tracks.VehicleRecipeInstance recipeInstance = Vehicle.Consist.Items[i];
                bool flipped = recipeInstance.Flipped;
                int step = flipped ? -1 : 1;
                QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitCheckboxGroup checkboxGroup = AddCheckboxGroup(pixelOffset, recipeInstance);
                checkboxGroup.OnCheckedValueChanged = value => OnCheckboxGroupValueChanged(value, recipeInstance);
                _checkboxGroups.Add(checkboxGroup);
                // A flipped instance walks its sections in reverse. For example, with 3 sections j
                // runs 2, 1, 0.
                for (int j = flipped ? recipeInstance.Sections.Count - 1 : 0; j != (flipped ? -1 : recipeInstance.Sections.Count); j += step) {
                    QuateRel.Tracks.VehicleRecipeSectionInstance section = recipeInstance.Sections[j];
                    QuateRel.Game.UI.VehicleEditorWindowViews.VehicleEditorWindowSection sectionView = section.Original.Configurable ? AddSectionView(pixelOffset, section) : null;
                    if (sectionView != null) {
                        UnityEngine.Vector3 controlsPosition = sectionView.ControlsTransform.localPosition;
                        if (section.Units.Count > 0) {
                            // Centers the section controls over the section's first unit.
                            controlsPosition.x = CameraExtensions.WorldToPixels(_vehicleRenderer.Camera, section.Units[0].SharedData.Length) / 2f;
                        } else {
                            controlsPosition.x = 0f;
                        }
                        sectionView.ControlsTransform.localPosition = controlsPosition;
                    }
                    ImmutableList<QuateRel.Tracks.VehicleUnit> units = section.Units;
                    for (int k = 0; k < units.Count; k++) {
                        QuateRel.Tracks.VehicleUnit unit = units[k];
                        QuateRel.Game.UI.VehicleEditorWindowViews.VehicleUnitView unitView = UnityEngine.Object.Instantiate(R.Game.UI.VehicleEditorWindow.VehicleUnitView, _scrollView.content);
                        TransformExtensions.SetAsSibling(unitView.transform, -2);
                        unitView.Initialize(unit, ShowStoragePickers);
                        float width = CameraExtensions.WorldToPixels(_vehicleRenderer.Camera, unit.SharedData.Length);
                        unitView.GetComponent<UnityEngine.UI.LayoutElement>().preferredWidth = width;
                        // The handler captures the recipeInstance and unit declared in this
                        // iteration, so each view reports its own unit.
                        unitView.CapacityPickerButton.StoragePicked += (oldValue, newValue) => OnStoragePicked(recipeInstance, unit);
                        _vehicleUnitViews.Add(unitView);
                        if (sectionView != null) {
                            UnityEngine.RectTransform sectionTransform = sectionView.GetComponent<UnityEngine.RectTransform>();
                            sectionTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, sectionTransform.rect.width + width);
                        }
                        UnityEngine.RectTransform checkboxGroupTransform = checkboxGroup.GetComponent<UnityEngine.RectTransform>();
                        checkboxGroupTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, checkboxGroupTransform.rect.width + width);
                        checkboxGroup.Add(unitView.Checkbox);
                        unitView.CheckboxGroup = checkboxGroup;
                        pixelOffset += width;
                    }
                }
            }
            ImitateDeselectionAnimation();
        }

        /// <summary>
        /// A null storage succeeds with a null result, meaning the storage is cleared. Otherwise
        /// the target unit must have a storage for the same item, or the method returns false.
        /// </summary>
        private bool TryGetStorageToSet(Storage storage, QuateRel.Tracks.VehicleUnit unit, out Storage result) {
            if (storage == null) {
                result = null;
                return true;
            }
            if (LazyManager<StorageManager>.Current.TryGetStorage(unit.AssetId, storage.Item.AssetId, out result)) {
                return true;
            }
            result = null;
            return false;
        }
    }
}
