using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// If overflow happened (the <see cref="Target"/>'s preferred width is exceeding the <see cref="Mask"/>'s width) then
	/// the <see cref="Mask"/> becomes enabled, otherwise it becomes disabled (it is an optimization).
	/// </summary>
	[DefaultExecutionOrder(ExecutionOrder)]
	[ExecuteAlways]
	public class OverflowClipper : MonoBehaviour
	{
		/// <summary>
		/// Runs after default-order scripts, so it reads widths they changed this frame.
		/// </summary>
		public const int ExecutionOrder = 20;

		[SerializeField]
		private RectMask2D _mask;

		// UI.ILayoutElement can't be [SerializeField]
		[SerializeField]
		private Component _target;

		public bool IsOverflowing { get; private set; }

		public RectMask2D Mask
		{
			get => _mask;
			set => _mask = value;
		}

		public ILayoutElement Target
		{
			get => _target as ILayoutElement;
			set => _target = value as Component;
		}

		public void Initialize(ILayoutElement target, RectMask2D mask)
		{
			Mask = mask ?? throw new ArgumentNullException(nameof(mask));
			Target = target ?? throw new ArgumentNullException(nameof(target));
		}

		protected virtual void LateUpdate()
		{
			// Any missing or wrong-typed reference leaves the mask untouched and reports no
			// overflow.
			if (_target is not ILayoutElement || _mask == null)
			{
				IsOverflowing = false;
				return;
			}

			// The mask is only worth its cost while the text is wider than the visible area; equal
			// widths count as fitting.
			_mask.enabled = IsOverflowing =
				((ILayoutElement)_target).preferredWidth > _mask.rectTransform.rect.width;
		}

		/// <summary>
		/// Drops a component that does not implement the layout interface, so LateUpdate never
		/// casts a foreign type.
		/// </summary>
		protected virtual void OnValidate()
		{
			if (_target is not ILayoutElement)
				_target = null;
		}

		/// <summary>
		/// Editor defaults: the layout element on this object and a mask on the direct parent, or
		/// none at top level.
		/// </summary>
		protected virtual void Reset()
		{
			_target = GetComponent<ILayoutElement>() as Component;
			_mask = transform.parent != null ?
				transform.parent.GetComponent<RectMask2D>() :
				null;
		}
	}
}
