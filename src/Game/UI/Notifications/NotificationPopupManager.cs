/*
 * Queues notifications as they are pushed and shows them one at a time as popups. Each push also
 * flags a sound, played once in the next late update however many arrived. Update takes the next
 * queued notification only while no popup is showing and gives it a 10-second lifetime. The
 * popup's Closed event clears _popup, which lets the next one through.
 */
using System.Collections.Generic;
using QuateRel.Audio;
using QuateRel.Notifications;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationPopupManager : Manager<NotificationPopupManager>
	{
		private List<Notification> _queue = new List<Notification>();

		private bool _playSoundPending;
		private NotificationPopup _popup;

		public void Clear(bool immidiately)
		{
			_queue.Clear();

			if (_popup != null)
			{
				if (immidiately)
				{
					_popup.CloseImmediately();
				}
				else
				{
					_popup.Close();
				}
			}
		}
		protected override void OnInitialize()
		{
			Manager<NotificationManager>.Current.NotificationPushed += OnNotificationPushed;
		}
		protected override void OnLateUpdate()
		{
			if (_playSoundPending)
			{
				Manager<SoundManager>.Current.PlayOnce(new Sound
				{
					Clip = R.Audio.Raw.Notification
				});

				_playSoundPending = false;
			}
		}
		protected override void OnUpdate()
		{
			if (_popup == null)
			{
				var notification = _queue.PopOrDefault();

				if (notification != null)
				{
					Push(notification, 10);
				}
			}
		}

		private void OnNotificationPushed(Notification notification)
		{
			_queue.Add(notification);
			_playSoundPending = true;
		}
		private void Push(Notification notification, float lifetime)
		{
			// While the log is open, the notification already popped from the queue is dropped,
			// not re-queued.
			if (GameUI.Current.NotificationLog.IsOpen)
			{
				return;
			}

			if (_popup != null)
			{
				_popup.Close();
			}

			var popup = NotificationPopup.CreateFor(notification, lifetime);
			popup.Closed += () => _popup = null;
			popup.Show();

			_popup = popup;
		}
	}
}
