/*
 * Draws a dashed screen-space line between two storage network nodes and refreshes it on every
 * late update. For creates the object, sets it up and registers it with the indicator manager on
 * the connections layer. UpdateLine projects both nodes to screen points and hides the line unless
 * both have non-negative z. It colors the line from the appearance and from whether the manager
 * has the connection enabled. Non-default lines also get a button that toggles that flag, and each
 * end fades on its own when its node lies beyond the camera's far clip plane.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class ConnectionIndicator : Indicator
	{
		public enum Appearance
		{
			Default = 0,
			SourceToTarget = 1,
			TargetToSource = 2
		}

		private readonly Color DefaultColor = (Color)ColorHelper.FromHexString("aaaaaa");

		private Appearance _appearance;

		private bool _bidirectional;

		private Line _line;

		private IStorageNetworkNode _sourceNode;

		private IStorageNetworkNode _targetNode;

		private float _sourceOpacity = 1f;

		private float _targetOpacity = 1f;

		public override float Depth => 0f;

		public override bool IsActive => true;

		public static ConnectionIndicator For(IStorageNetworkNode sourceNode, IStorageNetworkNode targetNode, Appearance appearance, bool bidirectional)
		{
			if (sourceNode == null)
			{
				throw new ArgumentNullException("sourceNode");
			}
			if (targetNode == null)
			{
				throw new ArgumentNullException("targetNode");
			}
			ConnectionIndicator connectionIndicator = new GameObject("ConnectionIndicator", new Type[1] { typeof(RectTransform) }).AddComponent<ConnectionIndicator>();
			// A pivot of zero puts the RectTransform's origin at its lower-left corner.
			connectionIndicator.GetComponent<RectTransform>().pivot = Vector2.zero;
			connectionIndicator.Initialize(sourceNode, targetNode, appearance, bidirectional);
			Manager<IndicatorManager>.Current.AddIndicator(connectionIndicator, Manager<IndicatorHelper>.Current.ConnectionsLayer);
			connectionIndicator.transform.Stretch();
			return connectionIndicator;
		}

		internal override void OnLateUpdate()
		{
			UpdateLine();
		}

		private static Vector3 GetPoint(IStorageNetworkNode node)
		{
			// Every node passed in must also implement the visualization interface, or this cast
			// throws InvalidCastException.
			StorageNetworking.IStorageNetworkVisualizationNode visualizationNode = (StorageNetworking.IStorageNetworkVisualizationNode)node;
			// The screen offset is divided by the UI scale before it is added to the projected
			// position, so with scale 2 an offset of (10, 0) moves the point by 5.
			return UIManager.Current.WorldToScreenPoint(visualizationNode.WorldPosition) + (Vector3)visualizationNode.ScreenOffset / UIManager.Current.Scale;
		}

		private Color GetColor()
		{
			// Directional lines take the current company color darkened in HSV value, by 0.2 for
			// source-to-target and by 0.4 for target-to-source, so the two directions look
			// different; default lines use a fixed gray.
			return _appearance switch
			{
				Appearance.Default => DefaultColor, 
				Appearance.SourceToTarget => ReduceValue(Company.Current.Color, 0.2f), 
				Appearance.TargetToSource => ReduceValue(Company.Current.Color, 0.4f), 
				_ => throw new System.ComponentModel.InvalidEnumArgumentException(), 
			};
		}

		private float GetOpacity(IStorageNetworkNode node, float opacity)
		{
			Camera camera = CameraController.Current.Camera;
			Vector3 worldPosition = ((StorageNetworking.IStorageNetworkVisualizationNode)node).WorldPosition;
			// Squared distances are compared to avoid a square root: a node 30 units away with a
			// far plane of 50 gives 900 < 2500, so its target opacity is 1.
			float sqrMagnitude = (camera.transform.position - worldPosition).sqrMagnitude;
			float farClipPlaneSqr = camera.farClipPlane * camera.farClipPlane;
			int targetOpacity = ((sqrMagnitude < farClipPlaneSqr) ? 1 : 0);
			float fadeDuration = 0.2f;
			// The step is 5 per second, so a full fade from 1 to 0 takes 0.2 seconds of unscaled
			// time, independent of Time.timeScale.
			return Mathf.MoveTowards(opacity, targetOpacity, 1f / fadeDuration * Time.unscaledDeltaTime);
		}

		private void Initialize(IStorageNetworkNode sourceNode, IStorageNetworkNode targetNode, Appearance appearance, bool bidirectional)
		{
			_sourceNode = sourceNode;
			_targetNode = targetNode;
			_bidirectional = bidirectional;
			_appearance = appearance;
			_line = SpawnLine();
		}

		private Color ReduceSaturation(Color color, float amount)
		{
			HSV hsv = new HSV(color);
			// Subtracting at most the current amount clamps at zero: a saturation of 0.3 reduced
			// by 0.4 becomes 0, not -0.1.
			hsv.S -= Mathf.Min(hsv.S, amount);
			return (Color)hsv;
		}

		private Color ReduceValue(Color color, float amount)
		{
			HSV hsv = new HSV(color);
			hsv.V -= Mathf.Min(hsv.V, amount);
			return (Color)hsv;
		}

		private Line SpawnLine()
		{
			Line line = this.gameObject.AddComponent<Line>();
			line.Width = 2f;
			line.Texture = R.Textures.DashedLine;
			line.TextureStretch = 0.2f;
			// Only directional lines are clickable; default lines turn raycastTarget off so clicks
			// pass through them.
			if (_appearance != Appearance.Default)
			{
				ButtonEx buttonEx = this.gameObject.AddComponent<ButtonEx>();
				// Instant transitions are on only while the colors are set, so the initial colors
				// apply without a transition.
				buttonEx.ForceInstantStateTransition = true;
				ButtonHelper.Setup(buttonEx);
				buttonEx.SetColors(Color.white, (Color?)(Color)ColorHelper.FromHexString("cccccc"), (Color?)(Color)ColorHelper.FromHexString("b2b2b2"));
				buttonEx.ForceInstantStateTransition = false;
				buttonEx.onClick.AddListener(delegate
				{
					// Each click flips the manager's enabled flag for this source and target pair,
					// and the next UpdateLine shows the change through saturation and animation
					// speed.
					LazyManager<StorageNetworkManager>.Current.SetIsEnabled(_sourceNode, _targetNode, !LazyManager<StorageNetworkManager>.Current.GetIsEnabled(_sourceNode, _targetNode));
				});
			}
			else
			{
				line.raycastTarget = false;
			}
			return line;
		}

		private void UpdateLine()
		{
			Vector3 sourcePoint = GetPoint(_sourceNode);
			Vector3 targetPoint = GetPoint(_targetNode);
			bool visible = sourcePoint.z >= 0f && targetPoint.z >= 0f;
			_line.enabled = visible;
			if (visible)
			{
				bool isEnabled = LazyManager<StorageNetworkManager>.Current.GetIsEnabled(_sourceNode, _targetNode);
				Color color = GetColor();
				if (!isEnabled)
				{
					// A disabled connection loses 0.4 saturation and its dash animation stops at
					// speed 0.
					color = ReduceSaturation(color, 0.4f);
				}
				_line.AnimationSpeed = (isEnabled ? 1 : 0);
				if (_bidirectional)
				{
					// Both ends shift 3 units along Right() of the normalized source-to-target
					// direction, so a line built for the reverse pair gets its offset from the
					// opposite direction.
					Vector2 offset = ((Vector2)(targetPoint - sourcePoint)).normalized.Right();
					sourcePoint += (Vector3)offset * 3f;
					targetPoint += (Vector3)offset * 3f;
				}
				// Opacities are kept in fields so that each frame continues the fade from the
				// previous frame's value.
				_sourceOpacity = GetOpacity(_sourceNode, _sourceOpacity);
				_targetOpacity = GetOpacity(_targetNode, _targetOpacity);
				_line.Point1 = new LinePoint(sourcePoint, color.WithAlpha(_sourceOpacity));
				_line.Point2 = new LinePoint(targetPoint, color.WithAlpha(_targetOpacity));
			}
		}
	}
}
