/*
 * A recipe for vehicles of type Train.
 */
namespace QuateRel.Tracks.Rails
{
    public class TrainRecipe : VehicleRecipe
    {
        public override VehicleType VehicleType => VehicleType.Train;
    }
}
