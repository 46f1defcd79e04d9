/*
 * Shows a hint describing what is under the cursor. Rail signals are checked first, then vehicle
 * units, then buildings. The first match's name is shown with its owning company or city, plus a
 * count for stations and houses. When the cursor is over UI, or nothing is hit, the hint is hidden
 * and the cursor reset. In the debug extended mode, holding Shift also appends the asset's URI and
 * relative file path.
 */
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Tools
{
	public class InfoTool : ITool
    {
        #region IToolBehavior members

        public void Activate()
        {
        }

        public bool Deactivate(bool soft)
        {
            HideHint();
            return true;
        }

        public bool OnUpdate()
        {
            // Over UI, no world lookups are made.
            if (InputHelper.OverUI)
            {
                HideHint();
                return false;
            }

            // Checked first; when this returns a signal, units and buildings are not queried.
            var railSignal = ObjectRaycaster.Get<RailSignal>();
            if (railSignal != null)
            {
                ShowHint(railSignal.TypeDisplayName, railSignal.Connection.Track.Company, null, railSignal.SharedData.AssetId, GetPosition(railSignal.transform));
                return false;
            }

            var unit = ObjectRaycaster.Get<VehicleUnit>();
            if (unit != null)
            {
                var displayName = unit.SharedData.DisplayName.ToString();
                // Non-default liveries are appended in parentheses after the vehicle name.
                if (!unit.Livery.IsDefault)
                    displayName = $"{displayName} ({unit.Livery.DisplayName})";

                ShowHint(displayName, unit.Vehicle.Company, null, unit.SharedData.AssetId, GetPosition(unit.transform));
                return false;
            }

            var building = ObjectRaycaster.Get<Building>();
            if (building != null)
            {
                // The building's Root supplies the name, owner, city, asset and hint position.
                building = building.Root;
                ShowHint(building.DisplayName, building.Company, building.City, building.AssetId, building.HintPosition, GetExtendedInfo(building));
                return false;
            }

            HideHint();
            return false;
        }

        #endregion IToolBehavior members

        #region Utility methods

        private string GetExtendedInfo(Building building)
        {
            switch (building)
            {
                // The leading newline puts the count on its own line after the name and owner.
                case VehicleStation vehicleStation: return "\n" + string.Format(S.NPassengers, vehicleStation.PassengerCount);
                case House house:                   return "\n" + string.Format(S.NResidents, house.Population);
            }

            return null;
        }

        private Vector3 GetPosition(Transform transform)
        {
            var result = transform.position;
            var meshCollider = transform.GetComponent<MeshCollider>();
            // Places the hint 0.25 above the top of the mesh bounds, or 2 above the transform's
            // origin when there is no MeshCollider.
            if (meshCollider != null) result.y = meshCollider.bounds.max.y + 0.25f;
            else result.y += 2;
            return result;
        }

        private void HideHint()
        {
            LazyManager<ToolHintManager>.Current.Hide();
            Manager<CursorManager>.Current.SetCursor(Cursors.Default);
        }

        private void ShowHint(string displayName, Company company, City city, int assetId, Vector3 position, string extendedInfo = null)
        {
            var text = displayName;
            // The company takes precedence; the city is shown only when there is no company.
            if (company != null)
                text += "\n<color=#ffffff77>" + company.Name + "</color>";
            else if (city != null)
                text += "\n<color=#ffffff77>" + city.Name + "</color>";

            if (extendedInfo != null)
                text += extendedInfo;

            if (DebugSettings.ExtendedInfoToolMode && InputHelper.Shift)
            {
                var assetInfo = Manager<AssetLibrary>.Current.GetAssetInfo(assetId);
                text += "\n<color=#ff0000>" + assetInfo.Uri + "\n" + assetInfo.RelativeFilePath + "</color>";
            }

            LazyManager<ToolHintManager>.Current.Show(position, text);
            Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);
        }

        #endregion Utility methods
    }
}
