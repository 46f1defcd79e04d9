/*
 * Frame on UI layer 8 that, during frame initialization, spawns and initializes the ride-vehicle
 * controls content.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
	public class RideYourVehicleUI : global::QuateRel.UI.Frame
	{
		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			UILayer = 8;
			Instantiate(R.Game.UI.RideYourVehicleUI.RideYourVehicleUIContent, transform).Initialize();
		}
	}
}
