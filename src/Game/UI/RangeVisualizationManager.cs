/*
 * Shows a building's range as an outline by writing global shader properties. There is only one
 * set of these properties, so each Draw replaces the previous outline and Clear hides it. The
 * building overload turns world position and size into a rectangle and stroke width, then calls
 * the vector overload.
 */
using System;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Game.UI {
  public class RangeVisualizationManager : LazyManager<RangeVisualizationManager> {
    private static readonly int _storageBuildingFillColorPropertyId = Shader.PropertyToID("_StorageBuildingFillColor");

    private static readonly int _storageBuildingFillPropertyId = Shader.PropertyToID("_StorageBuildingFill");

    private static readonly int _storageBuildingPropertyId = Shader.PropertyToID("_StorageBuilding");

    private static readonly int _storageBuildingStrokeColorPropertyId = Shader.PropertyToID("_StorageBuildingStrokeColor");

    private static readonly int _storageBuildingStrokePropertyId = Shader.PropertyToID("_StorageBuildingStroke");

    public void Clear() {
      // Zeroing the rectangle and both widths hides the outline; the colors are left as they are.
      Shader.SetGlobalVector(_storageBuildingPropertyId, default);
      Shader.SetGlobalFloat(_storageBuildingFillPropertyId, 0);
      Shader.SetGlobalFloat(_storageBuildingStrokePropertyId, 0);
    }

    public void Draw(Vector2 origin, Vector2 extents, float range, Color color) {
      Shader.SetGlobalVector(_storageBuildingPropertyId, new Vector4(origin.x, origin.y, extents.x, extents.y));
      // Fill width is always 0 here, so only a stroke as wide as range is drawn, and the fill and
      // stroke share one color.
      Shader.SetGlobalFloat(_storageBuildingFillPropertyId, 0);
      Shader.SetGlobalFloat(_storageBuildingStrokePropertyId, range);
      Shader.SetGlobalColor(_storageBuildingFillColorPropertyId, color);
      Shader.SetGlobalColor(_storageBuildingStrokeColorPropertyId, color);
    }

    public void Draw(StorageNetworkBuilding building) {
      if (building is null) throw new ArgumentNullException(nameof(building));

      // A building with no range returns without clearing, so any earlier outline stays visible.
      if (building.Range <= 0) {
        return;
      }

      // The world x and z form the 2D plane; a building 4 wide and 2 deep gives extents (2, 1).
      var origin = new Vector2(building.transform.position.x, building.transform.position.z);
      var extents = new Vector2(building.Size.X / 2f, building.Size.Z / 2f);
      // Half a unit is added to the range, so range 3 draws a 3.5 stroke, in the company color at
      // 16% alpha.
      Draw(origin, extents, building.Range + 0.5f, Company.Current.Color.WithAlpha(0.16f));
    }

    /// <summary>
    /// Clearing on deinitialize keeps the outline from lingering after the manager goes away.
    /// </summary>
    protected override void OnDeinitialize() => Clear();
  }
}
