/*
 * Describes a substrate as an E39 object: enums for its type, usage, processing state,
 * ID-verification status and transport state, a record of visited locations, and the ISubstrate
 * interface. ISubstrate exposes its current and planned locations as IDs, port numbers and slot
 * numbers. It receives movement and processing events through methods that take ISubstrateLocation
 * objects. A move is reported either in steps, with SubstrateMoveStarted followed by
 * SubstrateMoveCompleted or SubstrateMoveStopped, or in a single call through SubstrateMoveDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    [Description("Indicates the type of substrate.")]
    public enum SubstType
    { 
	    WAFER,
		FLAT_PANEL,
		CD,
		MASK 
    }

    [Description("Indicates how the substrate is used, such as 'product' 'test' and 'filler'.")]
    public enum SubstUsage
    {
        PRODUCT,
        TEST,
        FILLER
    }

    /// <summary>
    /// Name/value pair with an untyped value; the reader must know the runtime type expected for
    /// each AttributeName.
    /// </summary>
    public struct SubstrateObjectAttribute
    {
        public string AttributeName;
        public Object AttributeValue;
    }

    [Description("Inidicates the process state of the substrate.")]
    public enum SubstProcState
    {
        /// <summary>
        /// As member 0, NEEDS_PROCESSING is the default of an uninitialized SubstProcState field.
        /// </summary>
        NEEDS_PROCESSING,
        IN_PROCESS,
        PROCESSED,
        ABORTED,
        STOPPED,
        REJECTED,
        LOST,
        SKIPPED, 
        PROCESSING_COMPLETE, 
        /// <summary>
        /// Extinction and NO_STATE also appear in SubstState, but they are separate members of
        /// separate enums with different numeric values (9 and 10 here, 3 and 4 there).
        /// </summary>
        Extinction,
        NO_STATE,
    }

    [Description("Indicates the status of an Substrate ID verification.")]
    public enum SubstIDStatus
    { 
        NOT_CONFIRMED,
        WAITING_FOR_HOST,
        CONFIRMED,
        CONFIRMATION_FAILED
    }

    [Description("Indicates the transport state of the substrate.")]
    public enum SubstState
    { 
        AT_SOURCE,
		AT_WORK,
		AT_DESTINATION,
		Extinction,
		NO_STATE
    }

    
    /// <summary>
    /// TimeIn and TimeOut are plain strings, so the type enforces no date format; SubstLocID names
    /// the location visited.
    /// </summary>
    [Description("History of location visited.")]
    public struct SubstHistory
    {
        public string SubstLocID;
        public string TimeIn;
        public string TimeOut;
    }

    /// <summary>
    /// Inherits Dispose, attrSettingList, objID and handle from IObject, so every substrate can be
    /// addressed by ID and handle like other E39 objects.
    /// </summary>
    public interface ISubstrate : IObject
    {    
        [Description("Substrate ID verified.")]
        string AcquiredID { get; }

        [Description("Gets the lot associated with the substrate.")]
        string LotID { get; }

        [Description("Gets the destination location of the Substrate.")]
        string SubstDestination { get; }

        int SubstDestinationPortID { get; }

        [Description("Gets data on the substrate's previous locations.")]
        List<SubstHistory> SubstHistory { get; }

        [Description("Identifier for current equipment substrate location.")]
        string SubstLocID { get; }

        [Description("Gets the processing state of substrate.")]
        SubstProcState SubstProcState { get; }

        [Description("Gets the substrate's original location.")]
        string SubstSource { get; }

        int SubstSourcePortID { get; }

        int SubstSourceSlotNumber { get; }

        [Description("Gets the transport state of substrate.")]
        SubstState SubstState { get; }

        [Description("An enumeration indicating the type of substrate.")]
        SubstType SubstType { get; }

        [Description("An integer indicating how the Substrate is being used.")]
        SubstUsage SubstUsage { get; }

        /// <summary>
        /// According to its description, this is meaningful only while the substrate sits in a
        /// carrier substrate location; CurrentSlot likewise applies only when the substrate is in a
        /// carrier.
        /// </summary>
        [Description("Gets the Carrier when Substrate exists in Carrier Substrate Location")]
        string CurrentCarrier { get; }

        [Description("Gets the current location of a substrate.")]
        string CurrentLocation { get; }

        [Description("Gets the slot number where the substrate is located, if in a Carrier")]
        int CurrentSlot { get; }

        [Description("Gets the process job associated with the subject substrate.")]
        string ProcessJob { get; }

        [Description("Gets the current LoadPort of a substrate.")]
        int CurrentLoadPortID { get; }

        /// <summary>
        /// Takes no destination, unlike SubstrateMoveStarted and SubstrateMoveDone. Per the
        /// descriptions, it ends a move that SubstrateMoveStarted began, and SubstrateMoveStopped
        /// is the failure outcome.
        /// </summary>
        [Description("The ECS indicates that the movement of a Substrate has been completed successfully.")]
        int SubstrateMoveCompleted();

        /// <summary>
        /// Indicates a Substrate has started and finished a SubstLoc move to a new SubstLoc and explicitly indicates the substrate transport state.
        /// </summary>
        [Description("Indicates a Substrate has started and finished a SubstLoc move to a new SubstLoc and explicitly indicates the substrate transport state.")]
        int SubstrateMoveDone(ISubstrateLocation sourLocation, ISubstrateLocation destLocatioin, SubstState finalState);

        /// <summary>
        /// Try to indicate a Substrate has started and finished a SubstLoc move to a new SubstLoc and explicitly indicates the substrate transport state.
        /// </summary>
        [Description("Try to indicate a Substrate has started and finished a SubstLoc move to a new SubstLoc and explicitly indicates the substrate transport state.")]
        void TrySubstrateMoveDone(ISubstrateLocation sourLocation, ISubstrateLocation destLocatioin, SubstState finalState, bool tryCJExe);

        
        /// <summary>
        /// The ECS indicates that the movement of a Substrate has started.
        /// </summary>
        int SubstrateMoveStarted(ISubstrateLocation destination);

        /// <summary>
        ///  The ECS indicates that the movement of a Substrate has started, and whether it is the fianl movement..
        /// </summary>
        [Description("The ECS indicates that the movement of a Substrate has started.")]
        int SubstrateMoveStarted(ISubstrateLocation destination, bool finalLocation);

        /// <summary>
        /// The ECS indicates that the movement of a Substrate has started and explicitly indicates the substrate transport state.
        /// </summary>
        [Description("The ECS indicates that the movement of a substrate has started and explicitly indicates the substrate transport state.")]
        int SubstrateMoveStarted(ISubstrateLocation destination, SubstState finalState);

        /// <summary>
        /// Failure counterpart of SubstrateMoveCompleted; it takes no reason, unlike
        /// SubstrateDeparted, which takes a FailedReason.
        /// </summary>
        [Description("The ECS indicates that the movement of a Substrate has failed.")]
        int SubstrateMoveStopped();

        /// <summary>
        /// Accepts any SubstProcState, including NO_STATE and Extinction; the interface itself
        /// imposes no order of transitions.
        /// </summary>
        [Description("The ECS indicates that the state of the process has changed.")]
        int SubstrateProcessStateChanged(SubstProcState substProcState);

        /// <summary>
        /// Reports removal from the equipment and always requires a FailedReason argument, because
        /// the signature has no overload without one.
        /// </summary>
        [Description("The ECS indicates that the Substrate has been removed from the Equipment.")]
        int SubstrateDeparted(FailedReason failedreason);


    }
}
