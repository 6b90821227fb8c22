namespace MIDEVO.Framework.FA.Core.E87FA
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using MIDEVO.Framework.FA.Core.ConcurrentCollections;
    using MIDEVO.Framework.FA.Core.E39FA;

    /// <summary>
    /// The interface describing the standard carrier behavior..
    /// </summary>
    public interface IFACarrier : IObject
    {
        /// <summary>
        /// Gets the maximum number of substrates (i.e. slots) a carrier is designed to hold.
        /// </summary>
        [Description("Maximum number of substrates a carrier can hold.")]
        int Capacity { get; }

        /// <summary>
        /// Gets the current carrier access status.
        /// </summary>
        [Description("Gets the current carrier access status.")]
        FACore.E87FA.AccessStatus CarrierAccessingStatus { get; }

        /// <summary>
        /// Gets a value indicating if the carrier has been cancelled.
        /// </summary>
        [Description("Gets a value indicating if the carrier has been cancelled.")]
        bool CarrierCancelled { get; set; }

        /// <summary>
        /// Gets the current carrier ID verification status.
        /// </summary>
        [Description("Gets the current carrier ID verification status.")]
        CarrierIDStatus CarrierIdStatus { get; }

        /// <summary>
        /// Gets the Substrate Locations within the Carrier.
        /// </summary>
        [Description("Gets the Substrate Locations within the Carrier.")]
        FACore.E90FA.IFALocation[] CarrierSubstrateLocations { get; }

        /// <summary>
        /// Gets the Substrate within the Carrier.
        /// </summary>
        [Description("Gets the Substrate within the Carrier.")]
        FACore.E90FA.IFASubstrate[] CarrierSubstrate { get; }

        /// <summary>
        /// Gets the carrier's content map.
        /// </summary>
        [Description("Gets the carrier's content map.")]
        List<ContentMap> ContentMap { get; }

        /// <summary>
        /// Gets the current loadport or null if a carrier is not at a loadport.
        /// </summary>
        [Description("Gets the current loadport or null if a carrier is not at a loadport.")]
        FACore.E87FA.IFALoadPort CurrentLoadPort { get; set; }

        /// <summary>
        /// Gets the identifier of last location the carrier passed.
        /// This would most likely be a CassetteStageLocationID.
        /// Once the carrier is removed this will reference the LocationID.
        /// </summary>
        [Description("Gets the identifier of current location.")]
        string LocationID { get; }

        /// <summary>
        /// Gets the carrier's slot map.
        /// </summary>
        [Description("Gets the carrier's slot map.")]
        SlotSubstrateStatus[] SlotMap { get; }

        /// <summary>
        /// Gets the current state of slot map verification.
        /// </summary>
        [Description("Gets the current state of slot map verification.")]
        FACore.E87FA.SlotMapStatus SlotMapStatus { get; }

        /// <summary>
        /// Gets the number of substrates currently in the carrier.
        /// </summary>
        [Description("Gets the number of substrates currently in the carrier.")]
        int SubstrateCount { get; }

        /// <summary>
        /// Gets the type of material contained in the carrier.
        /// </summary>
        [Description("Gets the type of material contained in the carrier.")]
        string Usage { get; }

        /// <summary>
        ///  Gets the carrier id.
        /// </summary>
        [Description("Gets the carrier id.")]
        string CarrierID { get; }

        /// <summary>
        /// Gets or sets the CarrierType of a carrier.
        /// </summary>
        string CarrierType { get; set; }

        /// <summary>
        /// Gets the state machine of E87 Carrier Accessing Statue State Model.
        /// </summary>
        [Description("The state machine of E87 Carrier Accessing Statue State Model.")]
        FACore.E87FA.E87_AccessStateMachine CarrierAccessingStateMachine { get; }

        /// <summary>
        /// Gets the state machine of E87 Carrier ID Statue State Model.
        /// </summary>
        [Description("The state machine of E87 Carrier ID Statue State Model.")]
        FACore.E87FA.E87_CarrierIDStateMachine CarrierIDStateMachine { get; }

        /// <summary>
        /// Gets the state machine of E87 Carrier Slot Map Status State Model.
        /// </summary>
        [Description("The state machine of E87 Carrier Slot Map Status State Model.")]
        FACore.E87FA.E87_SlotMapStateMachine SlotMapStateMachine { get; }

        /// <summary>
        /// Event report -- Indicates that it has finished accessing wafers from the Carrier.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates that it has finished accessing wafers from the Carrier.")]
        bool AccessCompleted();

        /// <summary>
        /// Event report -- Indicates that it has begun accessing wafers from the Carrier.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates that it has begun accessing wafers from the Carrier.")]
        bool AccessStarted();

        /// <summary>
        /// Event report -- Indicates that it has finished accessing wafers from the Carrier, but
        /// processing was aborted.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates that it has finished accessing wafers from the Carrier, but processing was aborted.")]
        bool AccessStopped();

        /// <summary>
        /// Alarm report -- Indicates an error in the Carrier docking or undocking.
        /// </summary>
        /// <param name="onOffState">The On/Off state of the alarm.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates an error in the Carrier docking or undocking.")]
        int AlarmCarrierDockUndock(CommonTypes.OnOffState onOffState);

        /// <summary>
        /// Alarm report -- The Equipment has detected a mechanical failure during a Carrier move.
        /// </summary>
        /// <param name="onOffState">The On/Off state of the alarm.</param>
        /// <returns>int</returns>
        [Description("The Equipment has detected a mechanical failure during a Carrier move.")]
        int AlarmCarrierMove(CommonTypes.OnOffState onOffState);

        /// <summary>
        /// Alarm report -- Indicates an error in the Carrier opening or closing operation.
        /// </summary>
        /// <param name="onOffState">The On/Off state of the alarm.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates an error in the Carrier opening or closing operation.")]
        int AlarmCarrierOpenClose(CommonTypes.OnOffState onOffState);

        /// <summary>
        /// Alarm report -- Indicates an error with the removal of a Carrier.
        /// </summary>
        /// <param name="onOffState">The On/Off state of the alarm.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates an error with the removal of a Carrier.")]
        int AlarmCarrierRemoval(CommonTypes.OnOffState onOffState);

        /// <summary>
        /// Alarm report -- Indicates an error during the carrier move to or from an internal buffer locations.
        /// </summary>
        /// <param name="onOffState">The On/Off state of the alarm.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates an error during the carrier move to or from an internal buffer locations.")]
        int AlarmInternalBufferCarrierMoveFailure(CommonTypes.OnOffState onOffState);

        /// <summary>
        /// Event report -- Indicates the Carrier is about to complete processing.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates the Carrier is about to complete processing.")]
        int CarrierApproachingComplete();

        /// <summary>
        /// Event report -- Indicates that a Carrier will be ejected.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates that a Carrier will be ejected.")]
        int CarrierEject();

        /// <summary>
        /// Event report -- States the CarrierID as derived from the physical carrier.
        /// </summary>
        /// <param name="status">Status of the action.</param>
        /// <param name="id">The Carrier ID of the physical carrier.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("States the CarrierID as derived from the physical carrier.")]
        int CarrierIdVerify(DataStatus status, string id);

        /// <summary>
        /// Event report -- Indicates the Carrier move is complete.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates the Carrier move is complete.")]
        int CarrierMoveCompleted();

        /// <summary>
        /// Event report -- Indicates the Carrier is in motion.
        /// </summary>
        /// <param name="destination">The destination location of the carrier.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates the Carrier is in motion.")]
        int CarrierMoveStarted(int destination);

        /// <summary>
        /// Event report -- Indicates the Carrier move has failed.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates the Carrier move has failed.")]
        int CarrierMoveStopped();

        /// <summary>
        /// Used to indicate the clamping state of a specific carrier.
        /// </summary>
        /// <param name="clamped">The clamped state.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Used to indicate the clamping state of a specific carrier.")]
        int ClampStateChanged(CommonTypes.OnOffState clamped);

        /// <summary>
        /// Event report -- Indicates that the Carrier door has been closed.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates that the Carrier door has been closed.")]
        int DoorClosed();

        /// <summary>
        /// Event report -- Indicates that the Carrier door has been opened.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates that the Carrier door has been opened.")]
        int DoorOpened();

        /// <summary>
        /// Event report -- Removes any reference to the specified carrier within Foundation FA. It should only be used
        /// after a manual, non-standard removal of a carrier from the equipment.
        /// </summary>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Removes any reference to the specified carrier within Foundation FA. It should only be used after a manual, non-standard removal of a carrier from the equipment.")]
        int RemoveCarrier();

        /// <summary>
        /// Event report -- Indicates the actual Slot Map for the Carrier and then requests verification.
        /// </summary>
        /// <param name="status">Status of the action.</param>
        /// <param name="slotmap">The list of statuses of the slots.</param>
        /// <param name="capacity">The capacity of the carrier.</param>
        /// <returns>
        /// Returns true is successful otherwise returns false.
        /// </returns>
        [Description("Indicates the actual Slot Map for the Carrier and then requests verification.")]
        int SlotMapVerify(DataStatus status, ref SlotSubstrateStatus[] slotmap, int capacity);

        /// <summary>
        /// Updates the carrier's property list when carrier operation services use the properties list.
        /// </summary>
        /// <param name="PropertyList">A list of attributes for the specified carrier.</param>
        void UpdateCarrierAttrByService(ThreadSafeList<Properties> PropertyList);
    }
}
