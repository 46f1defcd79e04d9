/*
 * Lists nine budget categories; Other is 0 and therefore the default value.
 */
namespace QuateRel
{
    public enum BudgetItem
    {
        Other,
        Buildings,
        BuildingRunningCosts,
        Vehicles,
        VehicleRunningCosts,
        Trade,
        Research,
        LoanInterest,
        PassengerTransportation,
    }
}
