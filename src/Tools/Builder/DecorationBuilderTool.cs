/*
 * Builder tool for decorations that adds a free rotation angle and scale on top of the normal
 * building rotation. Both values are kept per asset id in a settings object that
 * ToolSettingsManager returns for this tool type. While held, the hotkeys step rotation by 15
 * degrees and scale by 0.1, and a reset key restores 0 and 1. Each change updates the hotkey
 * caption and the ghost. Activate fetches the settings before anything reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game.UI;

namespace QuateRel.Tools.Builder;

public class DecorationBuilderTool : BuilderTool
{
	/// <summary>
	/// Per-asset store of rotation angle and scale. Reading an unknown asset stores the default and
	/// returns it.
	/// </summary>
	protected class DecorationBuilderToolSettings
	{
		public const float DefaultRotationAngle = 0f;

		public const float DefaultScale = 1f;

		private readonly Dictionary<int, float> _assetToRotationAngle = new Dictionary<int, float>();

		private readonly Dictionary<int, float> _assetToScale = new Dictionary<int, float>();

		public float GetCustomRotationAngle(Building asset)
		{
			if (!_assetToRotationAngle.TryGetValue(asset.AssetId, out var value))
			{
				_assetToRotationAngle[asset.AssetId] = value = 0f;
			}
			return value;
		}

		public float GetCustomScale(Building asset)
		{
			if (!_assetToScale.TryGetValue(asset.AssetId, out var value))
			{
				_assetToScale[asset.AssetId] = value = 1f;
			}
			return value;
		}

		public bool HasCustomTransform(Building asset)
		{
			// True when either value differs from its default. The reset hotkey is only active in
			// that case.
			if (GetCustomRotationAngle(asset) == 0f)
			{
				return GetCustomScale(asset) != 1f;
			}
			return true;
		}

		public void SetCustomRotationAngle(Building asset, float value)
		{
			_assetToRotationAngle[asset.AssetId] = NormalizeAngle(value);
		}

		public void SetCustomScale(Building asset, float value)
		{
			// Scale stays between 0.1 and 3. For example, 3 + 0.1 is clamped back to 3.
			_assetToScale[asset.AssetId] = Mathf.Clamp(value, 0.1f, 3f);
		}

		private float NormalizeAngle(float angle)
		{
			// Wraps the angle into [-179.9, 180.1). For example, 195 gives floor(374.9 / 360) = 1,
			// so 195 - 360 = -165.
			return angle - 360f * Mathf.Floor((angle + 179.9f) / 360f);
		}
	}

	private HotkeyPanelItem _customRotationHotkey;

	private HotkeyPanelItem _customScaleHotkey;

	private HotkeyPanelItem _resetCustomTransformHotkey;

	private DecorationBuilderToolSettings _toolSettings;

	public float CustomRotation
	{
		get
		{
			return _toolSettings.GetCustomRotationAngle(Ghost);
		}
		set
		{
			_toolSettings.SetCustomRotationAngle(Ghost, value);
			// Reads the stored value back, so the caption and the ghost show the normalized angle.
			// For example, stepping 180 by 15 shows -165.
			_customRotationHotkey.SetCaption(S.DecorationBuilderToolRotation.Format((object)(CustomRotation.ToString("f0") + "°")));
			Ghost.CustomRotationAngle = CustomRotation;
		}
	}

	public float CustomScale
	{
		get
		{
			return _toolSettings.GetCustomScale(Ghost);
		}
		set
		{
			_toolSettings.SetCustomScale(Ghost, value);
			// The caption and the ghost use the clamped value read back, not the raw input.
			_customScaleHotkey.SetCaption(S.DecorationBuilderToolScale.Format((object)(CustomScale.ToString("f1") + "x")));
			Ghost.CustomScale = CustomScale;
		}
	}

	protected new DecorationRecipe Recipe
	{
		get
		{
			return (DecorationRecipe)base.Recipe;
		}
		set
		{
			base.Recipe = value;
		}
	}

	public DecorationBuilderTool(DecorationRecipe recipe)
		: base(recipe)
	{
	}

	public override void Activate()
	{
		// Settings are fetched before base.Activate, because the properties and CreateGhost read
		// _toolSettings.
		_toolSettings = LazyManager<ToolSettingsManager>.Current.GetOrCreate<DecorationBuilderToolSettings>(GetType());
		base.Activate();
	}

	protected override void CreateGhost(BuildingRotation rotation)
	{
		base.CreateGhost(rotation);
		// Goes through the setters, so the new ghost and the captions receive the values stored
		// for this asset.
		CustomRotation = _toolSettings.GetCustomRotationAngle(Ghost);
		CustomScale = _toolSettings.GetCustomScale(Ghost);
	}

	protected override void ProcessHotkeys()
	{
		base.ProcessHotkeys();
		// These are hold checks, so the value changes on every call while the key is held.
		if (ToolHelper.IsHotkeyHold(Manager<Settings>.Current.IncreaseCustomRotationKey))
		{
			CustomRotation += 15f;
		}
		if (ToolHelper.IsHotkeyHold(Manager<Settings>.Current.DecreaseCustomRotationKey))
		{
			CustomRotation -= 15f;
		}
		if (ToolHelper.IsHotkeyHold(Manager<Settings>.Current.IncreaseCustomScaleKey))
		{
			CustomScale += 0.1f;
		}
		if (ToolHelper.IsHotkeyHold(Manager<Settings>.Current.DecreaseCustomScaleKey))
		{
			CustomScale -= 0.1f;
		}
		// Reset needs a key press, not a hold, and only works while the asset has a custom
		// transform.
		if (ToolHelper.IsHotkeyActive(_resetCustomTransformHotkey, _toolSettings.HasCustomTransform(Ghost)) && ToolHelper.IsHotkeyDown(Manager<Settings>.Current.ResetCustomTransformKey))
		{
			CustomRotation = 0f;
			CustomScale = 1f;
		}
	}

	protected override void SetupHotkeyPanel()
	{
		base.SetupHotkeyPanel();
		// The rotation and scale captions start empty and are filled in by the property setters.
		_customRotationHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.DecreaseCustomRotationKey).AddKey(Manager<Settings>.Current.IncreaseCustomRotationKey);
		_customScaleHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.DecreaseCustomScaleKey).AddKey(Manager<Settings>.Current.IncreaseCustomScaleKey);
		_resetCustomTransformHotkey = LazyManager<HotkeyPanel>.Current.Add((string)S.DecorationBuilderToolReset).AddKey(Manager<Settings>.Current.ResetCustomTransformKey);
	}
}
