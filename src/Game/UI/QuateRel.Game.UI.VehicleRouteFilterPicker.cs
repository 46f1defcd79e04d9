using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	// Token: 0x02000502 RID: 1282
	public class VehicleRouteFilterPickerTarget : PickerTarget<VehicleRouteFilterPicker>
	{}
}
