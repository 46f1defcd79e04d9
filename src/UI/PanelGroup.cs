/*
 * Makes the Panels inside a horizontal or vertical layout group look like one joined shape. Every
 * LateUpdate it collects the active children in order. The first child's Panel gets the corners on
 * the leading end and the last child's the trailing end; children in between get none.
 * ExecuteAlways makes this run in the editor too, and any other LayoutGroup type throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI
{
	[RequireComponent(typeof(LayoutGroup))]
	[ExecuteAlways]
	public class PanelGroup : UIBehaviour
	{
		/// <summary>
		/// Reused buffer, filled and cleared within each Invalidate call.
		/// </summary>
		private readonly List<Transform> _activeChildren = new List<Transform>();

		private LayoutGroup _layoutGroup;

		private LayoutGroup LayoutGroup
		{
			get
			{
				if (_layoutGroup == null)
				{
					_layoutGroup = GetComponent<LayoutGroup>();
				}
				return _layoutGroup;
			}
		}

		private int GetAxis()
		{
			LayoutGroup layoutGroup = LayoutGroup;
			if (layoutGroup is HorizontalLayoutGroup)
			{
				return 0;
			}
			if (layoutGroup is VerticalLayoutGroup)
			{
				return 1;
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// Horizontal: the first child gets its left corners and the last its right corners.
		/// Vertical: the first gets its top corners and the last its bottom corners. A single child
		/// is both, so it gets all four.
		/// </summary>
		private PanelCorners GetEnabledCorners(int axis, bool isFirst, bool isLast)
		{
			PanelCorners panelCorners = PanelCorners.None;
			if (isFirst)
			{
				panelCorners |= ((axis == 0) ? (PanelCorners.TopLeft | PanelCorners.BottomLeft) : (PanelCorners.TopRight | PanelCorners.TopLeft));
			}
			if (isLast)
			{
				panelCorners |= ((axis == 0) ? (PanelCorners.TopRight | PanelCorners.BottomRight) : (PanelCorners.BottomLeft | PanelCorners.BottomRight));
			}
			return panelCorners;
		}

		private void Invalidate()
		{
			int axis = GetAxis();
			for (int i = 0; i < base.transform.childCount; i++)
			{
				Transform child = base.transform.GetChild(i);
				// Inactive children are skipped so their neighbours take the end roles; children
				// without a Panel still take a position.
				if (child.gameObject.activeSelf)
				{
					_activeChildren.Add(child);
				}
			}
			for (int j = 0; j < _activeChildren.Count; j++)
			{
				Panel component;
				if (_activeChildren[j].TryGetComponent<Panel>(out component))
				{
					component.EnabledCorners = GetEnabledCorners(axis, j == 0, j == _activeChildren.Count - 1);
				}
			}
			_activeChildren.Clear();
		}

		private void LateUpdate()
		{
			Invalidate();
		}
	}
}
