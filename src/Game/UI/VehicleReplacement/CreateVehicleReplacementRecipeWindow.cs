/*
 * Guides the user through building a vehicle replacement recipe in two steps inside one window.
 * ShowFor creates the centered window, and Initialize hides the parent window. Prepare then places
 * the replacee step, OnReplaceePicked swaps it for the routes step, and OnRoutesPicked hands the
 * result to an EditReplacementVehicleWindow. Closing, by any path, clears the stored consist and
 * shows the parent again.
 */
using System.Collections.Generic;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI.VehicleReplacement {
    public class CreateVehicleReplacementRecipeWindow : Window {
        private VehicleReplacementWindow _parentWindow;
        private CreateVehicleReplacementRecipeWindowPickReplaceeStep _pickReplaceeStep;
        private CreateVehicleReplacementRecipeWindowPickRoutesStep _pickRoutesStep;
        public VehicleConsist Replacee { get; private set; }
        public VehicleType VehicleType { get; private set; }

        public static void ShowFor(VehicleReplacementWindow parentWindow, VehicleType vehicleType) {
            CreateVehicleReplacementRecipeWindow window = UIManager.Current.CreateFrame<CreateVehicleReplacementRecipeWindow>(Anchoring.Center);
            window.Initialize(parentWindow, vehicleType);
            window.Show();
        }

        /// <summary>
        /// Must run before the window can close, since OnClose calls Show on the stored parent.
        /// </summary>
        public void Initialize(VehicleReplacementWindow parentWindow, VehicleType vehicleType) {
            _parentWindow = parentWindow;
            VehicleType = vehicleType;

            _parentWindow.Hide();
        }

        public void OnReplaceePicked(VehicleConsist replacee) {
            // Keeps a new consist built from the pick, so the Clear in OnClose acts on this object
            // and not on the one the step passed in.
            Replacee = new VehicleConsist(replacee, VehicleUnit.CloneOptions.Storage);
            _pickReplaceeStep.DestroyGameObject();
            _pickReplaceeStep = null;

            _pickRoutesStep = Instantiate(R.Game.UI.VehicleReplacementWindow.CreateVehicleReplacementRecipeWindowPickRoutesStep, Root);
            _pickRoutesStep.Initialize(this);
        }

        public void OnRoutesPicked(List<VehicleRoute> routes) {
            // Subscribing Close to the editor's Closed event means that ending the editor also
            // closes this hidden window, which in turn shows the parent again.
            EditReplacementVehicleWindow.ShowFor(Replacee, routes).Closed += Close;
            Hide();

            _pickRoutesStep.DestroyGameObject();
            _pickRoutesStep = null;
        }

        protected internal override void InitializeFrame() {
            base.InitializeFrame();
            Width = 400.0f;
        }

        protected internal override void OnClose() {
            base.OnClose();
            Replacee?.Clear();
            Replacee = null;

            _parentWindow.Show();
        }

        protected override void Prepare() {
            base.Prepare();

            _pickReplaceeStep = Instantiate(R.Game.UI.VehicleReplacementWindow.CreateVehicleReplacementRecipeWindowPickReplaceeStep, Root);
            _pickReplaceeStep.Initialize(this);
        }
    }
}
