/*
 * A scrollable log of all notifications that opens and closes with an animation. Open rebuilds the
 * content from the notification manager's list and inserts one new-messages separator before the
 * first unread entry. It then scrolls to the end and subscribes to NotificationPushed, so later
 * notifications are appended live. Close marks everything read, unsubscribes, and deactivates the
 * object once the hide animation ends. It returns early if the log is already closed, so Escape
 * and the close-all-windows key can both call it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Notifications;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationLog : MonoBehaviour, IInputHandler
	{
		public CanvasGroup CanvasGroup;
		public Transform Content;
		public ScrollRect ScrollView;
		public Button SettingsButton;

		/// <summary>
		/// Tracks whether Content already holds a separator, so a notification pushed while the log
		/// is open adds one only if none exists yet.
		/// </summary>
		private bool _hasSeparator;

		public bool IsOpen { get; private set; }

		public void Awake()
		{
			Tooltip.For(SettingsButton, S.NotificationSettings);
		}
		public void Close()
		{
			if (!IsOpen)
			{
				return;
			}

			Manager<NotificationManager>.Current.MarkAllRead();

			IsOpen = false;

			Manager<NotificationManager>.Current.NotificationPushed -= OnNotificationPushed;

			StartCoroutine(StartClose());
		}
		/// <summary>
		/// Consumes Escape only while the log is open; otherwise it returns false so other handlers
		/// can take the key.
		/// </summary>
		public bool HandleInput(HotkeyValue hotkeyValue)
		{
			if (hotkeyValue.Code == KeyCode.Escape && IsOpen)
			{
				Close();
				return true;
			}

			return false;
		}
		public void Open()
		{
			IsOpen = true;

			gameObject.SetActive(true);

			Content.Clear();

			_hasSeparator = false;

			transform.Find<Text>("Header/Title").text = S.Notifications.ToUpper();


			var hasSeparator = false;
			var notifications = Manager<NotificationManager>.Current.GetAll();

			for (int i = 0; i < notifications.Count; i++)
			{
				var notification = notifications[i];

				if (!hasSeparator && notification.Unread)
				{
					AddSeparator();

					hasSeparator = true;
				}

				AddItem(notification);
			}

			ScrollView.ScrollToEnd();

			Manager<NotificationManager>.Current.NotificationPushed += OnNotificationPushed;

			StartCoroutine(Animations.AnimateWindowShowHide(AnimateShowHideDirection.Show, AnimateShowHideStartBehavior.FromStart, CanvasGroup, transform));
		}
		public void ToggleSettingsWindow()
		{
			NotificationSettingsWindow.Toggle();
		}

		private NotificationLogItem AddItem(Notification notification)
		{
			var item = Instantiate(R.Game.UI.Notifications.NotificationLogItem, Content);

			item.Initialize(notification);

			return item;
		}
		private void AddSeparator()
		{
			var separator = Instantiate(R.Game.UI.Notifications.NotificationLogSeperator, Content);

			var text = separator.transform.Find<Text>("TextContainer/Text");

			text.text = S.NewMessages.ToUpper();
			_hasSeparator = true;
		}
		private void OnNotificationPushed(Notification notification)
		{
			if (!_hasSeparator)
			{
				AddSeparator();
			}

			AddItem(notification);

			// Scrolls now and again on the next frame through the coroutine, after the newly
			// instantiated item has gone through another frame.
			StartCoroutine(StartScrollToEnd());

			ScrollView.ScrollToEnd();
		}
		private IEnumerator StartClose()
		{
			yield return Animations.AnimateWindowShowHide(AnimateShowHideDirection.Hide, AnimateShowHideStartBehavior.FromStart, CanvasGroup, transform);
			gameObject.SetActive(false);
		}
		private IEnumerator StartScrollToEnd()
		{
			yield return null;
			ScrollView.ScrollToEnd();
		}
		private void Update()
		{
			if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CloseAllWindowsKey))
			{
				Close();
			}
		}
	}
}
