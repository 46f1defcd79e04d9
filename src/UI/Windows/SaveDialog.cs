/*
 * Asks for a save name and adds a cloud-sync toggle to the dialog content. ShowFor creates,
 * initialises and shows the dialog, then passes the dialog itself to the positive action so the
 * caller can read both the entered name and EnableCloudSync. The toggle starts from the CloudSync
 * setting and writes only to this dialog's property.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI.Windows
{
	public class SaveDialog : InputDialog
	{
		public bool EnableCloudSync { get; set; }

		public static SaveDialog ShowFor(string value, System.Action<SaveDialog> positiveAction)
		{
			SaveDialog dialog = UIManager.Current.CreateFrame<SaveDialog>(Anchoring.Center);
			// The lambda reads the captured dialog variable, which is already assigned when the
			// positive action fires.
			dialog.Initialize(S.SpecifySaveName, value, InputField.CharacterValidation.None, delegate
			{
				positiveAction(dialog);
			});
			dialog.Show();
			return dialog;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			HorizontalLayoutGroup horizontalLayoutGroup = LayoutHelper.AddUIChild(ContentContainer.transform, "CloudSyncBlock").AddComponent<HorizontalLayoutGroup>();
			horizontalLayoutGroup.spacing = 5f;
			// The negative left padding pulls the toggle 8 units left of the container's edge.
			horizontalLayoutGroup.padding.left = -8;
			horizontalLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
			horizontalLayoutGroup.childControlWidth = (horizontalLayoutGroup.childControlHeight = true);
			horizontalLayoutGroup.childForceExpandHeight = (horizontalLayoutGroup.childForceExpandWidth = false);
			ToggleSwitchGraphic graphic = UnityEngine.Object.Instantiate(R.UI.Controls.ToggleSwitch, horizontalLayoutGroup.transform);
			// Set before ToggleSwitch.For binds IsCloudSyncToggled, which returns this value.
			EnableCloudSync = Manager<Settings>.Current.CloudSync;
			ToggleSwitch.For(graphic, IsCloudSyncToggled, SetCloudSyncToggle);
			Text text = LayoutHelper.AddUIChild(horizontalLayoutGroup.transform, "Caption").AddComponent<Text>();
			text.color = Color.black;
			text.font = R.Fonts.OpenSans.OpenSansRegular;
			text.fontSize = 13;
			text.text = S.EnableCloudSync;
		}

		private bool IsCloudSyncToggled()
		{
			return EnableCloudSync;
		}

		private void SetCloudSyncToggle(bool value)
		{
			EnableCloudSync = value;
		}
	}
}
