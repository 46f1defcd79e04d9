/*
 * Hosts indicators in a non-interactable frame made at initialization, under layer children of
 * that frame ordered by priority. AddLayer gives a layer its own Canvas, an optional raycaster and
 * an indicator list, and must come before AddIndicator for that layer. Each update calls OnUpdate
 * on the indicators, and each late update calls OnLateUpdate and nudges the order by Depth; an
 * exception from one indicator is logged and the rest still run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class IndicatorManager : Manager<IndicatorManager>
	{
		public const int UILayer = 4;

		private readonly Dictionary<Transform, List<Indicator>> _indicators = new Dictionary<Transform, List<Indicator>>();
		private readonly Dictionary<Transform, int> _layerPriorities = new Dictionary<Transform, int>();
		private readonly List<Transform> _layers = new List<Transform>();

		private IndicatorManagerFrame _root;

		public void AddIndicator(Indicator indicator, Transform layer)
		{
			if (indicator == null)
			{
				throw new ArgumentNullException(nameof(indicator));
			}

			if (layer == null)
			{
				throw new ArgumentNullException(nameof(layer));
			}

			if (layer.parent != _root.transform)
			{
				throw new ArgumentException("Provided transform is not layer of this indicator manager.", nameof(layer));
			}

			if (indicator.transform.parent == layer)
			{
				throw new InvalidOperationException("Indicator already added.");
			}

			indicator.transform.SetParent(layer, false);

			var rectTransform = indicator.RectTransform;
			// Anchoring at the layer's bottom-left corner makes anchoredPosition an offset from
			// that corner.
			var pivot = new Vector2(0f, 0f);
			rectTransform.anchorMax = pivot;
			rectTransform.anchorMin = pivot;

			_indicators[layer].Add(indicator);
		}

		public Transform AddLayer(string name, int priority, bool interactable)
		{
			var layerGameObject = LayoutHelper.AddUIChild(_root.transform, name);
			var layerTransform = layerGameObject.transform;
			LayoutHelper.Stretch(layerTransform);
			layerGameObject.GetComponent<RectTransform>().pivot = default;
			layerGameObject.AddComponent<Canvas>();
			if (interactable)
			{
				layerGameObject.AddComponent<GraphicRaycaster>();
			}

			SetLayerSiblingIndex(layerTransform, priority);
			_layerPriorities.Add(layerTransform, priority);
			_indicators.Add(layerTransform, new List<Indicator>());
			_layers.Add(layerTransform);

			return layerTransform;
		}

		public void Hide()
		{
			_root.Hide();
		}

		public void RemoveIndicator(Indicator indicator)
		{
			if (indicator == null)
			{
				throw new ArgumentNullException(nameof(indicator));
			}

			// The layer is found from the indicator's parent, so an indicator must stay under its
			// layer until removed.
			var layer = indicator.transform.parent;
			var removed = _indicators[layer].Remove(indicator);
			if (!removed)
			{
				throw new InvalidOperationException("Indicator was not added or already removed.");
			}

			indicator.OnRemove();
			indicator.DestroyGameObject(false);
		}

		public void Show()
		{
			_root.Show();
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_root = UIManager.Current.CreateFrame<IndicatorManagerFrame>();
			_root.name = "Indicators";
			_root.Show();
		}

		protected override void OnLateUpdate()
		{
			if (!_root.gameObject.activeSelf)
			{
				return;
			}

			if (!UIManager.Current.CheckLayerMask(UILayer))
			{
				return;
			}

			foreach (var layer in _layers)
			{
				var indicators = _indicators[layer];
				var depth = 0f;
				var topIndex = -1;
				// One bubble pass per frame: each active indicator is compared with the previous
				// active one, and a deeper one moves ahead of it, using list indices as sibling
				// indices, so it draws first and sits behind. With all active, depths 1,3,2 become
				// 3,1,2 after one frame and 3,2,1 after the next.
				for (var i = 0; i < indicators.Count; i++)
				{
					var indicator = indicators[i];
					try
					{
						indicator.OnLateUpdate();

						if (DebugSettings.DisableIndicatorsSort)
						{
							continue;
						}

						if (!indicator.IsActive)
						{
							continue;
						}

						var currentDepth = indicator.Depth;
						if (topIndex > -1 && currentDepth > depth)
						{
							indicator.transform.SetSiblingIndex(topIndex);

							indicators[i] = indicators[topIndex];
							indicators[topIndex] = indicator;
						}

						topIndex = i;
						depth = currentDepth;
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				}
			}
		}

		protected override void OnUpdate()
		{
			foreach (var layer in _layers)
			{
				var indicators = _indicators[layer];

				// Iterates backwards so an indicator removing itself during OnUpdate does not
				// cause another to be skipped.
				for (var i = indicators.Count - 1; i >= 0; i--)
				{
					var indicator = indicators[i];
					try
					{
						indicator.OnUpdate();
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				}
			}
		}

		/// <summary>
		/// Scans children from last to first for the last one, other than this layer, whose
		/// priority is at most the new one, and places the layer right after it, or first if none
		/// matches. The index is adjusted because the layer is already a child. With A at 0 and B
		/// at 5, a new layer of priority 3 lands between them.
		/// </summary>
		private void SetLayerSiblingIndex(Transform transform, int priority)
		{
			var index = 0;
			for (var i = _root.transform.childCount - 1; i >= 0; i--)
			{
				var child = _root.transform.GetChild(i);
				if (child != transform && priority >= _layerPriorities[child])
				{
					index = transform.GetSiblingIndex() < i ? i : i + 1;
					break;
				}
			}

			transform.SetSiblingIndex(index);
		}

		private class IndicatorManagerFrame : Frame
		{
			protected internal override void InitializeFrame()
			{
				base.InitializeFrame();
				Interactable = false;
				Priority = -100;
				UILayer = IndicatorManager.UILayer;
			}

			/// <summary>
			/// Sorting order -1 draws the indicators beneath canvases left at the default order 0.
			/// </summary>
			protected override void OnShow()
			{
				Canvas.overrideSorting = true;
				Canvas.sortingOrder = -1;
			}
		}
	}
}
