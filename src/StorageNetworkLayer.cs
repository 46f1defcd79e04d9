/*
 * Flags with one bit per layer, from 0x2 to 0x200, so layers can be combined; Mine and Warehouse
 * together give 0x280.
 */
using System;

namespace QuateRel
{
    [Flags]
    public enum StorageNetworkLayer
    {
        None = 0,
        ConveyorInput = 0x2,
        ConveyorOutput = 0x4,
        Demand = 0x8,
        FreightStation = 0x10,
        House = 0x20,
        Lab = 0x40,
        Mine = 0x80,
        PassengerStation = 0x100,
        Warehouse = 0x200,
    }
}
