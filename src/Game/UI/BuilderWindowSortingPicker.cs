/*
 * Popup for choosing a builder-window sort type and order. For attaches or reuses a picker target
 * component on the target object and registers a setup delegate with it. InitializeFrame creates
 * the content inside the popup. The setup delegate then initializes that content with the
 * available types, the getter for the current selection, and the callback that receives the
 * choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class BuilderWindowSortingPicker : Popup
	{
		private BuilderWindowSortingPickerContent _content;

		public static BuilderWindowSortingPickerTarget For(Component target, PickerBehavior behavior, BuilderWindowSortingType availableBuilderWindowSortingTypes, Func<(BuilderWindowSortingType, BuilderWindowSortingOrder)> selectedSortingPredicate, Action<BuilderWindowSortingType, BuilderWindowSortingOrder> callback)
		{
			// GetOrAddComponent makes repeated calls on the same object reuse one target, whose
			// behavior and setup are set again.
			BuilderWindowSortingPickerTarget orAddComponent = target.gameObject.GetOrAddComponent<BuilderWindowSortingPickerTarget>();
			orAddComponent.Behavior = behavior;
			orAddComponent.Setup(delegate(BuilderWindowSortingPicker picker)
			{
				picker._content.Initialize(picker, availableBuilderWindowSortingTypes, selectedSortingPredicate, callback);
			});
			return orAddComponent;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			// The popup gets a clear background, so only the instantiated content is visible.
			base.Interactable = true;
			base.Background = Color.clear;
			_content = UnityEngine.Object.Instantiate(R.Game.UI.BuilderWindow.BuilderWindowSortingPickerContent, base.ContentContainer);
		}

		protected override void Prepare()
		{
			// Shows a clear overlay for this popup before the base preparation runs.
			Overlay.ShowFor(this, Color.clear, true);
			base.Prepare();
		}
	}
}
