/*
 * Vehicle recipe whose vehicle type is fixed to cars.
 */
namespace QuateRel.Tracks.Roads
{
    public class CarRecipe : VehicleRecipe
    {
        public override VehicleType VehicleType => QuateRel.Tracks.VehicleType.Car;
    }
}
