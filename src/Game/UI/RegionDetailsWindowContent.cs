/*
 * Fills a region details window from a Region and drives its unlock button. Initialize must run
 * first, because it stores the window and region that every other method reads. It sets the
 * localized headers and picks the header texts by mode. It then spawns one resource item per
 * deposit, one city item per city and one demand item per demanded item, hiding any block that
 * comes out empty. Update re-evaluates the button every frame. Unlock either starts a coroutine
 * that pays, unlocks the region and reopens the window, or just closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Deposits;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class RegionDetailsWindowContent : MonoBehaviour
	{
		public Text HeaderTitle;
		public Text HeaderText1;
		public Text HeaderText2;
		public Text AreaText;
		public Text ClimateText;
		public Transform ResourcesBlock;
		public Transform ResourcesContainer;
		public Transform CitiesContainer;
		public Transform DemandsBlock;
		public Transform DemandsContainer;
		public Button UnlockButton;
		public Graphic UnlockButtonGraphic;
		public Text UnlockButtonText;

		private RegionDetailsWindow _window;
		private Region _region;
		/// <summary>
		/// Set when the unlock coroutine starts and not cleared afterwards; while it is true, the
		/// button stays disabled with the exploring label.
		/// </summary>
		private bool _unlocking;

		public void Initialize(RegionDetailsWindow window, Region region, RegionDetailsWindow.RegionDetailsWindowMode mode)
		{
			transform.Find<Text>("Body/Column/Demands/Header").text = S.Demands.ToUpper();
			transform.Find<Text>("Body/Column/Resources/Header").text = S.Resources.ToUpper();
			transform.Find<Text>("Body/Column/Cities/Header").text = S.Cities.ToUpper();
			transform.Find<Text>("Body/Column/Climate/Header").text = S.Biome.ToUpper();
			transform.Find<Text>("Body/Column/Area/Header").text = S.Area.ToUpper();

			// Welcome shows both intro texts, DetailsLocked keeps only the first, and any other
			// mode hides both and leaves just the title.
			switch (mode)
			{
				case RegionDetailsWindow.RegionDetailsWindowMode.Welcome:
					HeaderTitle.text = string.Format(S.WelcomeToRegion, "<b>" + region.Name + "</b>").ToUpper();
					HeaderText1.text = S.RegionDetailsWindowWelcomeText1;
					HeaderText2.text = string.Format(S.RegionDetailsWindowWelcomeText2, "<b>" + Company.Current.Name + "</b>");
					break;
				case RegionDetailsWindow.RegionDetailsWindowMode.DetailsLocked:
					HeaderTitle.text = string.Format(S.RegionName, "<b>" + region.Name + "</b>").ToUpper();
					HeaderText1.text = S.RegionDetailsWindowText;
					HeaderText2.SetActive(false);
					break;
				default:
					HeaderTitle.text = string.Format(S.RegionName, "<b>" + region.Name + "</b>").ToUpper();
					HeaderText1.SetActive(false);
					HeaderText2.SetActive(false);
					break;
			}

			// Each area entry counts as 5 by 5, so a region with 40 entries reports 40 × 25 = 1000
			// before formatting.
			float area = region.Area.Count * 5f * 5f;
			AreaText.text = UIFormat.Units.FormatArea(area, true) + " " + UIFormat.Units.AreaUnits;

			var biome = region.Biome;
			ClimateText.text = biome.DisplayName.ToUpper();
			var hsv = new HSV(biome.CoverColor);
			// Brightness is capped at 0.7, so a biome colour with V 0.9 is drawn at V 0.7 with hue
			// and saturation unchanged.
			hsv.V = Mathf.Min(hsv.V, 0.7f);
			ClimateText.color = hsv;

			if (region.Deposits.Count > 0)
			{
				for (int i = 0; i < region.Deposits.Count; i++)
				{
					var deposit = region.Deposits[i];
					var resourceItem = Instantiate(R.Game.UI.RegionDetailsWindow.RegionDetailsWindowResourceItem, ResourcesContainer);
					// Resource, city and demand items are clickable in every mode except
					// DetailsLocked.
					resourceItem.Initalize(deposit, mode != RegionDetailsWindow.RegionDetailsWindowMode.DetailsLocked);
				}
			}
			else
			{
				ResourcesBlock.SetActive(false);
			}

			// Demands from all cities go into one list, so the same item demanded by several
			// cities can become a single entry.
			var demand = new List<CityDemand>();
			for (int i = 0; i < region.Cities.Count; i++)
			{
				var city = region.Cities[i];
				var cityItem = Instantiate(R.Game.UI.RegionDetailsWindow.RegionDetailsWindowCityItem, CitiesContainer);
				cityItem.Initalize(city, mode != RegionDetailsWindow.RegionDetailsWindowMode.DetailsLocked);
				for (int j = 0; j < city.Demands.Count; j++)
				{
					demand.Add(city.Demands[j]);
				}
			}

			if (demand.Count > 0)
			{
				// Grouping is by Item: if two cities each demand the same item, the group holds
				// both demands and the item shows a count of 2.
				var groups = demand.GroupBy(x => x.Item);

				foreach (var group in groups)
				{
					var demandItem = Instantiate(R.Game.UI.RegionDetailsWindow.RegionDetailsWindowDemandItem, DemandsContainer);
					demandItem.Initalize(group.ToList(), group.Count(), mode != RegionDetailsWindow.RegionDetailsWindowMode.DetailsLocked);
				}
			}
			else
			{
				DemandsBlock.SetActive(false);
			}

			// Stored last; Unlock, Close, Update and the coroutine all depend on these being set.
			_window = window;
			_region = region;
		}

		public void Unlock()
		{
			// Only a Visible region with enough money starts the purchase; otherwise the button
			// acts as a dismiss, matching the GotIt label shown for regions that are not visible.
			if (_region.State == RegionState.Visible && this.HasMoney())
			{
				CoroutineRunner.Run(this.StartUnlock());
			}
			else
			{
				_window.Close();
			}
		}

		public void Close()
		{
			_window.Close();
		}

		private IEnumerator StartUnlock()
		{
			// Money is taken first, and _unlocking is raised right after so that the next Update
			// disables the button.
			Company.Current.AddMoney(-_region.Price, BudgetItem.Other, true);
			_unlocking = true;
			var message = OverlayMessage.ShowAtScreenCenter(S.PleaseWait, 0f);
			// Waits 0.15 s of unscaled time after showing the message, so the wait elapses even
			// when game time is scaled or paused; only then is camera input turned off and the
			// region unlocked.
			yield return new WaitForSecondsRealtime(0.15f);
			GameCameraView.Current.AllowInput = false;
			Manager<RegionManager>.Current.UnlockRegion(_region);
			Manager<RegionManager>.Current.GenerateChunks();
			message.Close();
			// One frame passes after the message closes; then camera input returns and the window
			// is reopened through ShowUnique for the now unlocked region.
			yield return null;
			GameCameraView.Current.AllowInput = true;
			_window.Close();
			RegionDetailsWindow.ShowUnique(_region);
		}

		public void Update()
		{
			this.InvalidateUnlockButton();
		}

		/// <summary>
		/// The checks run in order: unlocking, then purchasable, then not visible; a region that is
		/// visible but too costly falls through to the disabled state with the not-enough-money
		/// note.
		/// </summary>
		private void InvalidateUnlockButton()
		{
			if (_unlocking)
			{
				UnlockButton.interactable = false;
				UnlockButtonGraphic.color = UIColors.PrimaryActionButton.Disabled.Background;
				UnlockButtonText.color = UIColors.PrimaryActionButton.Disabled.Foreground;
				UnlockButtonText.text = S.Exploring;
				return;
			}
			bool isVisible = _region.State == RegionState.Visible;
			bool hasMoney = this.HasMoney();
			if (isVisible && hasMoney)
			{
				UnlockButton.interactable = true;
				UnlockButtonGraphic.color = UIColors.PrimaryActionButton.Positive.Background;
				UnlockButtonText.color = UIColors.PrimaryActionButton.Positive.Foreground;
				UnlockButtonText.text = string.Format(S.UnlockFor, "<b>" + UIFormat.Money.Format(_region.Price) + "</b>");
				return;
			}
			if (!isVisible)
			{
				UnlockButton.interactable = true;
				UnlockButtonGraphic.color = Company.Current.Color;
				UnlockButtonText.color = Company.Current.ContrastColor;
				UnlockButtonText.text = S.GotIt;
				return;
			}
			UnlockButton.interactable = false;
			UnlockButtonGraphic.color = UIColors.PrimaryActionButton.Disabled.Background;
			UnlockButtonText.color = UIColors.PrimaryActionButton.Disabled.Foreground;
			UnlockButtonText.text = string.Format(S.UnlockFor, "<b>" + UIFormat.Money.Format(_region.Price) + "</b>") + " - " + S.NotEnoughMoney.ToString().ToLower();
		}

		private bool HasMoney()
		{
			// Equal money counts as enough: with a price of 500 and exactly 500 money, this
			// returns true.
			return Company.Current.Money >= _region.Price;
		}
	}
}
