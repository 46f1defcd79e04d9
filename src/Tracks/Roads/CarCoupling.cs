/*
 * A car coupling that adds a Height value to the base vehicle coupling.
 */
namespace QuateRel.Tracks.Roads
{
    public class CarCoupling : VehicleCoupling
    {
        #region Public properties (incl. getters/setters)

        public float Height { get; set; }

        #endregion
    }
}
