/*
 * Opens one window per dead vehicle destination location; ShowFor reuses an open window for the
 * same location instead of creating another. The window closes itself once the location is no
 * longer dead or the location manager removes it. The title renames the location when edited, and
 * the content object is filled only in Initialize, after InitializeFrame has created it.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class DeadLocationWindow : RichWindow
	{
		private DeadLocationWindowContent _content;

		public VehicleDestinationLocation Location
		{
			get;
			private set;
		}

		public static DeadLocationWindow ShowFor(VehicleDestinationLocation location)
		{
			// Matches windows by location reference, so there is at most one window per location.
			DeadLocationWindow deadLocationWindow = UIManager.Current.FindWindow<DeadLocationWindow>((DeadLocationWindow x) => x.Location == location);
			if (deadLocationWindow == null)
			{
				// Only a new window is initialized; an existing one is just shown or highlighted.
				deadLocationWindow = UIManager.Current.CreateWindow<DeadLocationWindow>(FitWindowStrategy.Tile);
				deadLocationWindow.Initialize(location);
			}
			deadLocationWindow.ShowOrHighlight();
			return deadLocationWindow;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			WindowControlsHelper.AddLocateButton(TitleElement.transform, Locate).transform.SetAsFirstSibling();
			HeaderBackground = UIColors.RichWindow.WarningHeaderBackground;
			TitleElement.color = Color.white;
			// Editing the title writes straight to Location.Name, and the title reads the name
			// back from it.
			WindowControlsHelper.MakeTextEditable(TitleElement, () => Location.Name, delegate(string s)
			{
				Location.Name = s;
			});
			Tooltip.For(TitleElement, S.ClickToRename);
			// Created empty here; Initialize supplies the location.
			_content = Instantiate(R.Game.UI.DeadLocationWindowContent, ContentContainer);
		}

		protected internal override void OnClose()
		{
			// Undoes the subscription made in Initialize and lets the content hide its vehicle
			// view.
			LazyManager<VehicleDestinationLocationManager>.Current.LocationRemoving -= OnLocationRemoving;
			_content.OnHide();
			base.OnClose();
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			// Checked on every update, so the window closes as soon as the location works again.
			if (!Location.IsDead)
			{
				Close();
			}
			else
			{
				_content.OnUpdate();
			}
		}

		private void Initialize(VehicleDestinationLocation location)
		{
			Location = location;
			Title = location.Name;
			_content.Initialize(location);
			_content.OnShow();
			// Lets the window close when its location is removed.
			LazyManager<VehicleDestinationLocationManager>.Current.LocationRemoving += OnLocationRemoving;
		}

		private void Locate()
		{
			GameCameraViewHelper.TryGoTo(Location, 70f);
		}

		private void OnLocationRemoving(VehicleDestinationLocation location)
		{
			if (location == Location)
			{
				Close();
			}
		}
	}
}
