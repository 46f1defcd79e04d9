/*
 * Popup listing three depot behaviors for a depot task: always visit, visit if required and always
 * service. Pick positions the popup at the target's bottom-left corner, initializes it with the
 * task, and shows it above a clear overlay. Choosing an item applies the behavior through
 * RouteHelper.PropagateRootTaskAction and then closes the popup.
 */
using UnityEngine;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
	public class VehicleWindowScheduleTabDepotBehaviorPropertyPicker : ScrollablePopup {
		private VehicleDepotTask _task;

		public static VehicleWindowScheduleTabDepotBehaviorPropertyPicker Pick(RectTransform target, VehicleDepotTask task) {
			// Offset of -6 on x and +6 on y applied to the target's bottom-left corner point.
			var offset = new Vector3(-6, 6f);
			var position = UIManager.Current.RectTransformCornerToScreenPoint(target, RectTransformCorner.BottomLeft) + offset;
			var picker = UIManager.Current.CreateFrame<VehicleWindowScheduleTabDepotBehaviorPropertyPicker>(position);
			picker.Initialize(task);
			// The overlay uses a clear color and is shown before the popup itself.
			Overlay.ShowFor(picker, Color.clear);
			picker.Show();
			return picker;
		}

		private void Initialize(VehicleDepotTask task) {
			_task = task;
			Background = UIColors.Solid.HeroBackground;
			// Each item gets an icon, a name, a description, a flag saying whether it matches the
			// task's current behavior (used to highlight it), and a click callback.
			InstantiateItem().Initialize(
				FontIcon.FaSolid("\uF160"),
				S.VehicleWindowScheduleDepotBehaviorAlwaysVisit,
				S.VehicleWindowScheduleDepotBehaviorAlwaysVisitDescription,
				task.Behavior == VehicleDepotTaskBehavior.AlwaysVisit,
				() => WrapCallback(x => x.Behavior = VehicleDepotTaskBehavior.AlwaysVisit)
			);
			InstantiateItem().Initialize(
				FontIcon.FaSolid("\uF04E"),
				S.VehicleWindowScheduleDepotBehaviorIfRequired,
				S.VehicleWindowScheduleDepotBehaviorIfRequiredDescription,
				task.Behavior == VehicleDepotTaskBehavior.IfRequired,
				() => WrapCallback(x => x.Behavior = VehicleDepotTaskBehavior.IfRequired)
			);
			InstantiateItem().Initialize(
				FontIcon.FaSolid("\uF0AD"),
				S.VehicleWindowScheduleDepotBehaviorAlwaysService,
				S.VehicleWindowScheduleDepotBehaviorAlwaysServiceDescription,
				task.Behavior == VehicleDepotTaskBehavior.AlwaysService,
				() => WrapCallback(x => x.Behavior = VehicleDepotTaskBehavior.AlwaysService)
			);
		}

		private VehicleWindowScheduleTabDepotBehaviorPropertyPickerItem InstantiateItem() => Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.DepotBehaviorProperty.PickerItem, ContentContainer);

		/// <summary>
		/// The change is applied through PropagateRootTaskAction with the task, not set on _task
		/// directly, and the popup closes after every choice.
		/// </summary>
		private void WrapCallback(System.Action<VehicleDepotTask> callback) {
			RouteHelper.PropagateRootTaskAction(_task, callback);
			Close();
		}
	}
}
