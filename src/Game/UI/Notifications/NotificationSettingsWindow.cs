/*
 * A toggleable settings window for notifications, 500 wide and anchored top center 40 units down.
 * Toggle closes the existing instance if there is one and otherwise creates and shows a new one,
 * so it never opens a second copy. InitializeFrame adds a rounded background stretched behind the
 * content, then two dropdowns and two toggles. These read and write NotificationSettings directly
 * through getter and setter lambdas.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationSettingsWindow : Window
	{
		public static void Toggle()
		{
			var existingWindow = UIManager.Current.FindWindow<NotificationSettingsWindow>();

			if (existingWindow != null)
			{
				existingWindow.Close();
			}
			else
			{
				var frame = UIManager.Current.CreateFrame<NotificationSettingsWindow>(Anchoring.TopCenter, new Vector2(0, 40));
				frame.Show();
			}
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			Width = 500;

			// Set from the game UI's own priority, so the window ranks exactly one above it.
			Priority = GameUI.Current.Priority + 1;

			var backgroundObject = LayoutHelper.AddUIChild(Root, "Background");
			var backgroundPanel = backgroundObject.AddComponent<Panel>();
			backgroundPanel.color = UIColors.Solid.ContentBackground;
			backgroundPanel.CornersType = PanelCornerType.Round10;

			// MakeIgnoreLayout and an ignoreLayout LayoutElement together keep the vertical layout
			// group set up below from positioning the background, so Stretch can size it to the
			// whole root.
			backgroundObject.transform.MakeIgnoreLayout();
			backgroundObject.AddComponent<LayoutElement>().ignoreLayout = true;
			backgroundObject.transform.Stretch();

			Root.MakeLayoutGroup(LayoutHelper.Orientation.Vertical, new RectOffset(20, 20, 14, 14));

			var sc = new SettingsControl(Root);

			sc.AddDropdown(S.DemandWarningsLevel, null,
				() => LazyManager<NotificationSettings>.Current.DemandWarnings,
				value => LazyManager<NotificationSettings>.Current.DemandWarnings = value);

			sc.AddToggle(S.DemandOversuppliedWarnings, null,
				() => LazyManager<NotificationSettings>.Current.DemandOversuppliedWarnings,
				value => LazyManager<NotificationSettings>.Current.DemandOversuppliedWarnings = value);

			sc.AddDropdown(S.VehicleUnprofitableWarningsFrequency, null,
				() => LazyManager<NotificationSettings>.Current.VehicleUnprofitableWarningsFrequency,
				value => LazyManager<NotificationSettings>.Current.VehicleUnprofitableWarningsFrequency = value);
			
			sc.AddToggle(S.ExcessiveWearWarnings, null,
				() => LazyManager<NotificationSettings>.Current.ExcessiveWearWarnings,
				value => LazyManager<NotificationSettings>.Current.ExcessiveWearWarnings = value);
		}
		protected override void Prepare()
		{
			base.Prepare();
			Overlay.ShowFor(this, true);
		}
	}
}
