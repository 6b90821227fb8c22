/*
 * Declares three substrate-tracking contracts. IE90Callbacks supplies the context of the current
 * substrate (IDs, lot, slot, carrier, source and destination) and receives substrate, location and
 * carrier notifications. IFALocation describes one substrate location with move-in and move-out
 * calls. IFASubstrate exposes a substrate's attributes and the calls that report moves,
 * process-state changes and departure, and it carries separate transport and processing state
 * machines. Per the Description texts, a move is reported with SubstrateMoveStarted and then
 * closed by SubstrateMoveCompleted or SubstrateMoveStopped, or reported whole with
 * SubstrateMoveDone.
 */
using System.Collections.Generic;
using System.Linq;
using FabConnect.SecsGemInterface.Common;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace FACore.E90FA
{
    public interface IE90Callbacks
    {
        /// <summary>
        /// Ports and slots in these Current, Source and Destination properties are ints, while
        /// carriers, locations, lots and jobs are strings.
        /// </summary>
        SubstUsage CurrentSubstUsage { get; }
        SubstType CurrentSubstType { get; }
        string CurrentSubstrateID { get; }
        string CurrentLotID { get; }
        int CurrentSlot { get; }
        string CurrentProcessJob { get; }
        string CurrentCarrier { get; }
        string CurrentLocation { get; }
        int CurrentLoadPortID { get; }
        string SourceCarrier { get; }
        int SourcePortID { get; }
        int SourceSlotID { get; }
        string DestinationCarrier { get; }
        int DestinationPortID { get; }
        int DestinationSlotID { get; }
        int SubstMtrlStatus { get; }

        [Description("Inform: a Substrate updated")]
        int InformSubstrateUpdate(IFASubstrate subst);

        [Description("Inform: a Substrate process state updated")]
        int InformSubstrateProcStateUpdate(IFASubstrate subst);

        [Description("Inform: a Substrate transport state updated")]
        int InformSubstrateTransStateUpdate(IFASubstrate subst);

        [Description("Inform: a Substrate Location State changed")]
        int InformSubstLocStateChange(ISubstrateLocation substLoc);

        /// <summary>
        /// The handler receives the raw SECS message item msgRoot alongside the port object and
        /// capacity. This lets it read fields beyond the carrier ID.
        /// </summary>
        [Description("Request:  to approve a Bind or Notify request for a carrier.")]
        int InformCarrierBindOrNotify(E87FA.FaLoadPort lPObj, int capacity, string carrierID, SECsDataItem msgRoot);
        /// <summary>
        /// Cancel-bind answers with a CMAcknowledge, while bind/notify answers with an int.
        /// </summary>
        CMAcknowledge InformCancelBind(string carrierID, E87FA.FaLoadPort lPObj);

        void InformCancelCarrier(FACarrier carrierObj);
        void InformCancelCarrierNotification(string carrierID);

        void InformCarrierReCreate(E87FA.FaLoadPort lPObj);
        /// <summary>
        /// data is passed by ref, so the implementation can replace the caller's SECsDataItem. This
        /// gives read results a path back besides the CMAcknowledge return value.
        /// </summary>
        CMAcknowledge InformCarrierTagRead(FACarrier carrier, int locationNum, string carrierID, SECsDataItem seg, int dataSize, ref SECsDataItem data);
        CMAcknowledge InformCarrierTagWrite(FACarrier carrier, int locationNum, string carrierID, string v, string data);
    }

    public interface IFALocation
    {
        string LocationID { get; }
        string ReservedSubstID { get; }
        string CurrentSubstID { get; }
        int SlotNumber { get; }
        E90.SubstLocState CurrentSubstLocState { get; }
        bool IsSubstPresent { get; }

        bool SubstMoveIn(string substId = "");
        bool SubstMoveOut(string substId = "");
    }

    public interface IFASubstrate
    {
        [Description("Substrate ID verified.")]
        string AcquiredID { get; }

        [Description("Gets the lot associated with the substrate.")]
        string LotID { get; }

        [Description("Gets the destination location of the Substrate.")]
        string SubstDestination { get; }

        int SubstDestinationPortID { get; }

        /// <summary>
        /// global:: is required here. Inside FACore a bare E90 would resolve to the FACore.E90
        /// namespace first, so the root-level E90 namespace that holds SubstHistory has to be named
        /// from the global root.
        /// </summary>
        [Description("Gets data on the substrate's previous locations.")]
        List<global::E90.SubstHistory> SubstHistory { get; }

        [Description("Identifier for current equipment substrate location.")]
        string SubstLocID { get; }

        /// <summary>
        /// An unqualified E90 here resolves to FACore.E90, so these state types are the enums
        /// declared in that namespace.
        /// </summary>
        [Description("Gets the processing state of substrate.")]
        E90.SubstProcState SubstProcState { get; }

        [Description("Gets the substrate's original location.")]
        string SubstSource { get; }

        int SubstSourcePortID { get; }

        int SubstSourceSlotNumber { get; }

        [Description("Gets the transport state of substrate.")]
        E90.SubstState SubstState { get; }

        [Description("An enumeration indicating the type of substrate.")]
        SubstType SubstType { get; }

        [Description("An integer indicating how the Substrate is being used.")]
        SubstUsage SubstUsage { get; }

        [Description("Gets the Carrier when Substrate exists in Carrier Substrate Location")]
        string CurrentCarrier { get; }

        [Description("Gets the slot number where the substrate is located, if in a Carrier")]
        int CurrentSlot { get; }

        [Description("Gets the process job associated with the subject substrate.")]
        string ProcessJob { get; }

        [Description("Gets the current LoadPort of a substrate.")]
        int CurrentLoadPortID { get; }

        [Description("The ECS indicates that the movement of a Substrate has been completed successfully.")]
        int SubstrateMoveCompleted();

        /// <summary>
        /// Takes the source location, the destination location and the final transport state in one
        /// call, instead of the separate Started and Completed pair.
        /// </summary>
        [Description("Indicates a Substrate has started and finished a SubstLoc move to a new SubstLoc and explicitly indicates the substrate transport state.")]
        int SubstrateMoveDone(ISubstrateLocation sourLocation, ISubstrateLocation destLocatioin, E90.SubstState finalState);

        /// <summary>
        /// This void variant adds a tryCJExe flag and returns no status, so a caller can't learn
        /// from it whether the move was recorded.
        /// </summary>
        [Description("Try to indicate a Substrate has started and finished a SubstLoc move to a new SubstLoc and explicitly indicates the substrate transport state.")]
        void TrySubstrateMoveDone(ISubstrateLocation sourLocation, ISubstrateLocation destLocatioin, E90.SubstState finalState, bool tryCJExe);

        /// <summary>
        /// A one-argument call resolves to this overload. The two-argument forms add either a bool
        /// final-location flag or an explicit final SubstState.
        /// </summary>
        int SubstrateMoveStarted(ISubstrateLocation destination);

        [Description("The ECS indicates that the movement of a Substrate has started.")]
        int SubstrateMoveStarted(ISubstrateLocation destination, bool finalLocation);

        [Description("The ECS indicates that the movement of a substrate has started and explicitly indicates the substrate transport state.")]
        int SubstrateMoveStarted(ISubstrateLocation destination, E90.SubstState finalState);

        [Description("The ECS indicates that the movement of a Substrate has failed.")]
        int SubstrateMoveStopped();

        [Description("The ECS indicates that the state of the process has changed.")]
        int SubstrateProcessStateChanged(E90.SubstProcState substProcState);

        [Description("The ECS indicates that the Substrate has been removed from the Equipment.")]
        int SubstrateDeparted(FailedReason failedreason);

        /// <summary>
        /// Transport and processing progress are tracked by two separate state machines, matching
        /// the separate SubstState and SubstProcState properties.
        /// </summary>
        [Description("The state machine of E90 Transport Model.")]
        E90.E90_TransportStateMachine SubstTransportStateMachine { get; }

        [Description("The state machine of E90 Processing Model.")]
        E90.E90_ProcessStateMachine SubstProcessingStateMachine { get; }
    }
}
