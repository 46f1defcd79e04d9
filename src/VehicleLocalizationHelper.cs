/*
 * Picks the localized text for depot actions and vehicle totals by vehicle type. Car gets the
 * garage wording, and trucks for the total; Train gets the depot wording, and trains for the
 * total. Any other type throws ArgumentOutOfRangeException, so a new VehicleType needs a case in
 * each of the five methods.
 */
using System;
using QuateRel.Tracks;

namespace QuateRel
{
  public static class VehicleLocalizationHelper
  {
    public static DisplayString GetCancelReleasingFromDepotString(VehicleType vehicleType)
    {
      switch (vehicleType)
      {
        case VehicleType.Car:
          return S.CancelReleasingFromGarage;
        case VehicleType.Train:
          return S.CancelReleasingFromDepot;
        default:
          throw new ArgumentOutOfRangeException(nameof(vehicleType));
      }
    }

    public static DisplayString GetCancelSendingToDepotString(VehicleType vehicleType)
    {
      switch (vehicleType)
      {
        case VehicleType.Car:
          return S.CancelSendingToGarage;
        case VehicleType.Train:
          return S.CancelSendingToDepot;
        default:
          throw new ArgumentOutOfRangeException(nameof(vehicleType));
      }
    }

    public static DisplayString GetReleaseFromDepotString(VehicleType vehicleType)
    {
      switch (vehicleType)
      {
        case VehicleType.Car:
          return S.ReleaseFromGarage;
        case VehicleType.Train:
          return S.ReleaseFromDepot;
        default:
          throw new ArgumentOutOfRangeException(nameof(vehicleType));
      }
    }

    public static DisplayString GetSendToDepotString(VehicleType vehicleType)
    {
      switch (vehicleType)
      {
        case VehicleType.Car:
          return S.SendToGarage;
        case VehicleType.Train:
          return S.SendToDepot;
        default:
          throw new ArgumentOutOfRangeException(nameof(vehicleType));
      }
    }

    public static DisplayString GetVehiclesTotalString(VehicleType vehicleType)
    {
      switch (vehicleType)
      {
        case VehicleType.Car:
          // Both totals texts are returned as they are, with no count filled in here.
          return S.NTrucksTotal;
        case VehicleType.Train:
          return S.NTrainsTotal;
        default:
          throw new ArgumentOutOfRangeException(nameof(vehicleType));
      }
    }
  }
}
