/*
 * Lists the object kinds, numbered implicitly from Carrier as 0 through Global as 10.
 */
namespace MIDEVO.Framework.FA.Core.E39FA
{
    public enum ObjectType
    {
        Carrier,
        Substrate,
        ControlJob,
        ProcessJob,
        SubstrateLocation,
        PerformanceTrackingModule,
        Port,
        CarrierLoc,
        BatchLoc,
        Partition,
        Global
    }
}
