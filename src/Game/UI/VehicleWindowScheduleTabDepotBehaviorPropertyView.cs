/*
 * Compact view of a depot task's behavior in the schedule tab. Outside edit mode, Initialize
 * returns false for the Default behavior so the view is skipped. Otherwise it shows an icon and
 * uppercase text for the behavior, or a faded icon with no text for Default. In edit mode the
 * button opens the behavior picker at this view, and outside edit mode the button is disabled.
 * Update keeps the icon in the company color while editing a non-default behavior.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI {
	public class VehicleWindowScheduleTabDepotBehaviorPropertyView : VehicleWindowScheduleTabRootTaskPropertyView<VehicleDepotTask> {
		private bool _editMode;
		private Text _icon;
		private VehicleDepotTask _task;
		private Text _text;

		public override bool Initialize(VehicleDepotTask task, bool editMode) {
			// A null task throws before anything else runs.
			_task = task ?? throw new ArgumentNullException(nameof(task));
			var behavior = task.Behavior;
			if (!editMode && behavior == VehicleDepotTaskBehavior.Default) {
				return false;
			}
			_editMode = editMode;
			_icon = transform.Find<Text>("Icon");
			_icon.SetFontIcon(GetIcon());
			_text = transform.Find<Text>("Text");
			if (behavior == VehicleDepotTaskBehavior.Default) {
				// Default is drawn as a half-transparent black icon with its text hidden.
				_icon.color = Color.black.WithAlpha(0.5f);
				_text.SetActive(false);
			}
			else {
				_text.text = GetText().ToUpper();
			}
			var button = GetComponent<ButtonEx>();
			button.onClick.AddListener(OnClick);
			if (editMode) {
				gameObject.AddComponent<ClickableDecorator>();
			}
			else {
				button.interactable = false;
			}
			// Attaches the custom-behavior tooltip text to this view.
			this.For(S.VehicleWindowScheduleCustomBehavior);
			return true;
		}

		private FontIcon GetIcon() {
			switch (_task.Behavior) {
				case VehicleDepotTaskBehavior.IfRequired:
					return FontIcon.FaSolid("\uF04E");
				case VehicleDepotTaskBehavior.AlwaysVisit:
					return FontIcon.FaSolid("\uF013");
				case VehicleDepotTaskBehavior.AlwaysService:
					return FontIcon.FaSolid("\uF0AD");
				default:
					throw new InvalidEnumArgumentException();
			}
		}

		private string GetText() {
			return _task.Behavior switch {
				VehicleDepotTaskBehavior.AlwaysService => S.VehicleWindowScheduleDepotBehaviorAlwaysService,
				VehicleDepotTaskBehavior.IfRequired => S.VehicleWindowScheduleDepotBehaviorIfRequired,
				_ => throw new InvalidEnumArgumentException()
			};
		}

		private void OnClick() {
			var picker = VehicleWindowScheduleTabDepotBehaviorPropertyPicker.Pick(GetComponent<RectTransform>(), _task);
			picker.Parent = GetComponentInParent<VehicleWindow>();
		}

		private void Update() {
			// Applied every frame, so the icon follows the company color, while Default keeps its
			// faded look.
			if (_editMode && _task.Behavior != VehicleDepotTaskBehavior.Default) {
				_icon.color = Company.Current.Color;
			}
		}
	}
}
