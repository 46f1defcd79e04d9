/*
 * Notification action that opens its lab's window when a lab is set, or the tech tree otherwise.
 * The lab reference, which may be null, is saved and loaded with the notification.
 */
using QuateRel.Game.UI;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Researches
{
	public class ResearchNotificationAction : INotificationAction
	{
		public ResearchNotificationAction(Lab lab)
		{
			_lab = lab;
		}

		public ResearchNotificationAction()
		{
		}

		public void Act()
		{
			if (_lab != null)
			{
				BuildingUIManager.Current.ShowWindow(_lab, true);
			}
			else
			{
				TechTreeWindow.ShowUnique();
			}
		}

		public void Read(StateBinaryReader reader)
		{
			_lab = reader.ReadBuilding<Lab>();
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteBuilding(_lab);
		}

		private Lab _lab;
	}
}
