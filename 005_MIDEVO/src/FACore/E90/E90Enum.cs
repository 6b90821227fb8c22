using System.ComponentModel;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;

namespace FACore.E90
{
    public enum SubstLocMsg
    {
        // (ODO,  X.1.1.1, Overhead Host-Initiated MoveToLocation)
        // Substrate move into subst object
        SubstMoveIn,

        // Substrate move out subst object
        SubstMoveOut,
    }

    // 
    // Summary:
    //     Indicates the transport state of the substrate.
    // 
    [Description("Indicates the transport state of the substrate.")]
    public enum SubstState
    {
        // SubstrateDeparted()引起的 AT_SOURCE=0,
        AT_SOURCE,

        // SubstrateArrived(destination) 引起的 AT_WORK = 1,
        AT_WORK,

        // SubstrateArrived(destination)引起的 AT_DESTINATION = 2,
        AT_DESTINATION,

        /// <summary>
        /// Extinction and NO_STATE follow the three transport states as 3 and 4. Because AT_SOURCE
        /// is 0, an unset SubstState reads as AT_SOURCE, not NO_STATE.
        /// </summary>
        Extinction,

        NO_STATE
    }

    // 
    // Summary:
    //     Inidicates the process state of the substrate.
    // 
    [Description("Inidicates the process state of the substrate.")]
    public enum SubstProcState
    {
        //SubstrateProcStateChanged() NEEDS_PROCESSING = 0,
        NEEDS_PROCESSING,
        //SubstrateProcStateChanged() IN_PROCESS = 1,
        IN_PROCESS,
        //SubstrateProcStateChanged() PROCESSED = 2,
        PROCESSED,
        //SubstrateProcStateChanged() ABORTED = 3,
        ABORTED,
        //SubstrateProcStateChanged() STOPPED = 4,
        STOPPED,
        //SubstrateProcStateChanged() REJECTED = 5
        REJECTED,
        /// <summary>
        /// LOST has no value note, but by position it is 6. That keeps SKIPPED at 7 and
        /// PROCESSING_COMPLETE at 8 as noted, and inserting a member before them breaks those
        /// numbers.
        /// </summary>
        LOST,
        //SubstrateProcStateChanged() SKIPPED = 7,
        SKIPPED,
        //SubstrateProcStateChanged() PROCESSING_COMPLETE = 8,
        PROCESSING_COMPLETE,

        /// <summary>
        /// Extinction is 9 and NO_STATE is 10. An unset SubstProcState reads as NEEDS_PROCESSING,
        /// since that member is 0.
        /// </summary>
        Extinction,

        NO_STATE,
    }

    /// <summary>
    /// Messages map to process states by name, not by number. ProcessStart is 0 while IN_PROCESS is
    /// 1, and RequestReProcess has no matching state.
    /// </summary>
    public enum SubstProcMsg
    {
        // For E90 substrate processing events

        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'In Process'.
        ProcessStart,

        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'Processed'.
        ProcessCompleted,

        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'Aborted'.
        ProcessAborted,

        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'Stopped'.
        ProcessStopped,
        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'Rejected'.
        ProcessRejected,

        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'Lost'.
        SubstLost,

        //
        // Summary:
        //     The ECS indicates that the state of the process has changed to 'Skipped'.
        ProcessSkipped,

        // RequestReProcess
        RequestReProcess
    }

    public enum SubstTransportMsg
    {
        // For SubstTransport event from PTM if E90 used in equipment or ECS if E90 used in Factory Overhead Host.

        // The Substrate has been moved to a location within the equipment.
        MoveToLocInEqp,

        // The Substrate is moving back to its source location.
        ReturnToSource,

        // The Substrate is moving to its destination.
        MoveToDestination,

        // The Substrate has been deleted.
        SubstrateDeleted,
    }

    // 
    // Summary:
    //     Inidicates the process state of the substrate.
    // 
    [Description("Inidicates the process state of the substrate.")]
    public enum SubstIDStatus
    {
        // 
        // Summary:
        //     The substrate ID is not verified.
        //
        NOT_CONFIRMED = 0,
        
        // Summary:
        //     equipment is waitin for the host to instruct it to proceed with the Substrate or
        //     to cancel the Substrate. Usually set to this state from the Substrate object read
        //     operation if unable to verify the ID.
        //
        WAITING_FOR_HOST = 1,

        // 
        // Summary:
        //     Substrate ID verified.
        //
        CONFIRMED = 2, 

        // 
        // Summary:
        //     Substrate ID verification failed.
        // 
        CONFIRMATION_FAILED = 3, 
        /// <summary>
        /// NO_STATE is 4, so the default value 0 is NOT_CONFIRMED.
        /// </summary>
        NO_STATE = 4, 
    }


    // 
    // Summary:
    //     Inidicates the state of the substrate location dynamic behavior model.
    // 
    [Description("Inidicates the state of the substrate location dynamic behavior model.")]
    public enum SubstLocState
    {
        // 
        // Summary:
        //     No Substrate is present in the SubstLoc.
        UNOCCUPIED, // = 0,

        // 
        // Summary:
        //     An Substrate is present in the SubstLoc.
        OCCUPIED,   // = 1,

        /// <summary>
        /// NoState is 2, and the default is UNOCCUPIED, which reports an empty location.
        /// </summary>
        NoState
    }

    /// <summary>
    /// Values are implicit, 0 to 4 in order, so CancelSubstrate is 4.
    /// </summary>
    public enum SubstReadingMsg
    {
        // X.3.1 Equipment Initiated Un-Transferable Substrate Removal
        SubstReadAndMatch,

        SubstReadNoMatch,

        SubstReadFail,

        // X.3.4 Equipment Initiated Transferable Substrate Addition
        ProceedWithSubstrate,

        CancelSubstrate
    }

}

namespace FACore.E90FA
{
    // 
    // Summary:
    //     Indicates how the substrate is used, such as 'product' 'test' and 'filler'.
    [Description("Indicates how the substrate is used, such as 'product' 'test' and 'filler'.")]
    public enum SubstUsage
    {
        /// <summary>
        /// PRODUCT is 0 and is therefore the default usage.
        /// </summary>
        PRODUCT,    //  For production wafer.
        TEST,       // For test..etc.
        FILLER,     // 
        OTHER,	    // For other meaning not described above.
    }

    // 
    // Summary:
    //     An enumeration indicating the type of substrate.
    [Description("Indicates the type of substrate.")]
    public enum SubstType
    {
        /// <summary>
        /// WAFER is 0 and is therefore the default type.
        /// </summary>
        WAFER,
        FLAT_PANEL,
        CD,
        MASK
    }

    /// <summary>
    /// Its state comes from FACore.E90.SubstLocState, because inside this namespace the short name
    /// E90 resolves to FACore.E90.
    /// </summary>
    [Description("Represents a 300mm Substrate Location.")]
    public interface ISubstrateLocation : MIDEVO.Framework.FA.Core.E39FA.IObject
    {
        // Summary:
        //     Name of the Substrate which has its final destination at this substrate location.
        [Description("Name of the Substrate which has its final destination at this substrate location.")]
        string Reserved { get; }

        // Summary:
        //     Gets the Substrate relevant to the location.
        [Description("Gets the Substrate relevant to the location.")]
        string SubstID { get; }

        // Summary:
        //     Gets the substrate location state.
        [Description("Gets the substrate location state.")]
        E90.SubstLocState SubstLocState { get; }
    }
}
