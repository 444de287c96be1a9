/*
 * Byte vehicle kinds in steps of 8, from Sedan 8 to Other 88, leaving the low three bits zero.
 */
namespace Welritec.WE.Common.Enums
{
    public enum VehicleTypes : byte
    {
        Unknown = 0,
        Sedan = 8,
        SUV = 16,
        Pickup = 24,
        Vagon = 32,
        Truck = 40,
        MotorCycle = 48,
        Rickshaw = 56,
        VAN = 64,
        Bus = 72,
        Ambulance = 80,
        Other = 88
    }
}
