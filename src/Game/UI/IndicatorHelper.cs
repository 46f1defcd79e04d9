/*
 * Creates the game's indicator layers on the indicator manager at startup and exposes each one as
 * a property, ordered by the priority numbers given. Interactive layers can be made tool-aware:
 * their raycaster and a disabled, semi-transparent canvas group are cached. When the UI tool
 * changes, every cached layer is toggled, so while a tool is active those layers fade and stop
 * catching clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class IndicatorHelper : Manager<IndicatorHelper>
  {
    /// <summary>
    /// One entry per tool-aware layer. Layers created with ToolAwareFlags.None are never added.
    /// </summary>
    private readonly List<IndicatorHelper.LayerComponentCache> _toolAwareLayers = new List<IndicatorHelper.LayerComponentCache>();

    public Transform ConnectionsLayer { get; private set; }

    public Transform DebugLayer { get; private set; }

    public Transform DemandsLayer { get; private set; }

    public Transform DevicesLayer { get; private set; }

    public Transform FloatingHintsLayer { get; private set; }

    public Transform HandlesLayer { get; private set; }

    public Transform InteractiveDevicesLayer { get; private set; }

    public Transform InteractiveWarningsLayer { get; private set; }

    public Transform LabelsLayer { get; private set; }

    public Transform StoragesAndDevicesLayer { get; private set; }

    public Transform WarningsLayer { get; private set; }

    protected override void OnInitialize()
    {
      ConnectionsLayer = AddInteractiveLayer("Connections", -5, ToolAwareFlags.None);
      LabelsLayer = AddInteractiveLayer("Labels", 0, ToolAwareFlags.DisableRaycast | ToolAwareFlags.MakeSemitransparent);
      StoragesAndDevicesLayer = AddLayer("Storages", 10);
      DevicesLayer = AddLayer("Devices", 15);
      InteractiveDevicesLayer = AddInteractiveLayer("InteractiveDevices", 16, ToolAwareFlags.DisableRaycast | ToolAwareFlags.MakeSemitransparent);
      DemandsLayer = AddInteractiveLayer("Demands", 20, ToolAwareFlags.None);
      WarningsLayer = AddLayer("Warnings", 40);
      InteractiveWarningsLayer = AddInteractiveLayer("InteractiveWarnings", 41, ToolAwareFlags.None);
      HandlesLayer = AddLayer("Handles", 50);
      FloatingHintsLayer = AddLayer("FloatingHints", 75);
      DebugLayer = AddLayer("Debug", 100);
      UIManager.Current.ToolChanged += new System.Action<ITool>(OnToolChanged);
    }

    private Transform AddInteractiveLayer(string name, int priority, ToolAwareFlags flags)
    {
      // Passes true where AddLayer passes false, and only layers made here can become tool-aware.
      Transform layer = IndicatorManager.Current.AddLayer(name, priority, true);
      MakeToolAware(layer, flags);
      return layer;
    }

    private Transform AddLayer(string name, int priority) => IndicatorManager.Current.AddLayer(name, priority, false);

    private void MakeToolAware(Transform layer, ToolAwareFlags flags)
    {
      if (flags == ToolAwareFlags.None)
        return;
      IndicatorHelper.LayerComponentCache layerComponentCache = new IndicatorHelper.LayerComponentCache();
      if (flags.HasFlag(ToolAwareFlags.DisableRaycast))
        layerComponentCache.GraphicRaycaster = layer.GetComponent<GraphicRaycaster>();
      if (flags.HasFlag(ToolAwareFlags.MakeSemitransparent))
      {
        layerComponentCache.CanvasGroup = layer.gameObject.AddComponent<CanvasGroup>();
        // Ignoring parent groups keeps the 0.6 alpha from being multiplied by a canvas group above
        // the layer. The group starts disabled, so the layer stays opaque until a tool is picked.
        layerComponentCache.CanvasGroup.ignoreParentGroups = true;
        layerComponentCache.CanvasGroup.alpha = 0.6f;
        layerComponentCache.CanvasGroup.enabled = false;
      }
      this._toolAwareLayers.Add(layerComponentCache);
    }

    private void OnToolChanged(ITool tool)
    {
      // A null tool means no tool is active. Example: the Labels layer has both flags, so picking
      // a tool enables its canvas group (alpha 0.6) and disables its raycaster, and clearing the
      // tool reverses both.
      bool flag = tool == null;
      foreach (IndicatorHelper.LayerComponentCache toolAwareLayer in this._toolAwareLayers)
      {
        if ((Object) toolAwareLayer.CanvasGroup != (Object) null)
          toolAwareLayer.CanvasGroup.enabled = !flag;
        if ((Object) toolAwareLayer.GraphicRaycaster != (Object) null)
          toolAwareLayer.GraphicRaycaster.enabled = flag;
      }
    }

    /// <summary>
    /// Bit flags combined with |, so a layer can both drop raycasts and fade.
    /// </summary>
    [System.Flags]
    private enum ToolAwareFlags
    {
      None = 0,
      DisableRaycast = 1,
      MakeSemitransparent = 2,
    }

    private class LayerComponentCache
    {
      public CanvasGroup CanvasGroup { get; set; }

      public GraphicRaycaster GraphicRaycaster { get; set; }
    }
  }
}
