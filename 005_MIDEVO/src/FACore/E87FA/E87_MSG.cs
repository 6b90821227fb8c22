using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.FAInterface;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E40FA;


namespace FACore.E87FA
{
    // EquipmentCancelCarrierOut will generate a 'CarrierComplete' event;
    // after returning true - if the attempt to verify the contents of the substrate; 
    // the LoadPort will sets its LPTransferState to OUT_OF_SERVICE;
    // A subsequent EquipmentCancelCarrierOut will generate a 'CarrierStopped' event;
    public enum LPTransferState
    {       //                Notification      UnderlyingState       = Event
        /// <summary>
        /// Members take implicit values from 0 in order. No_state is 0, which is also the default
        /// of an unset field, and inserting a member shifts every value after it.
        /// </summary>
        No_state,
        OUT_OF_SERVICE,     // CHANGE_TO_OUT    IN_TR->OOS            = TransferBlocked       ChangeServiceToOut
        IN_SERVICE,         // CHANGE_TO_IN     OOS->IN_TR            = TransferReady         ChangeServiceToIn
        TRANSFER_READY,     // BIND             IN_TR->READY_FOR_LOAD = ReadyToLoad           TransferReadyWithCarrierOn
        READY_TO_LOAD,      // NOTIFY           READY_FOR_LOAD        = TransferComplete      StartAcceptCarrier
        READY_TO_UNLOAD,    // NOTIFY           TRANSFER_READY        = ReadyToUnload         CarrierInPlace
        TRANSFER_BLOCKED,   //                  READY_FOR_LOAD        = TransferReady         TransferReadyWithCarrierOff
    }

    //
    // Summary:
    //      This is used in version E87 Host-Initiated Substrate Removal
    //
    public enum LPAssociationState
    {
        /// <summary>
        /// Values are explicit, and NO_STATE is 0, which is also the default.
        /// </summary>
        NO_STATE = 0,
        NOT_ASSOCAITED=1,
        ASSOCIATED=2
    }

    // 
    // Summary:
    //     Indicates the state of the SlotMap.
    // remarks:vid 3018
    // 
    /*
     * Carrier Manager
     * 1. Valid until any change becomes known to the Carrier Manager via any mechanism.
     *      Installing the carrier, re-initialization of the carrier manager, etc., reset state to NOT_READ
     * 2. When substrate movement has been indicated into or out of the equipment via the SubstrateMoveStarted() function 
     *      and the state of the SubstLoc (variable ID: 2003) object is determined by the Carrier Manager to be incompatible 
     *      with the state of the SlotMap;
     *      slot mapping not done and a SubstrateDepart(SubstLoc) event has been reported, set the state of SlotMap to NOT_READ
     * 
     * 3. Set state of the SlotMap according to any error that has occurred in slot map verification.
     */
    public enum SlotMapStatus
    {
        /// <summary>
        /// Values are implicit. NO_STATE is 0 and is the default, SLOT_MAP_NOT_READ is 1, and the
        /// list runs up to SLOT_MAP_VERIFICATION_FAIL at 4.
        /// </summary>
        NO_STATE,
        // Mapping not been done. Cannot proceed to any "transfer"
        // !!!Notify(Bind) does not necessarily result in a specific SlotMap existing
        SLOT_MAP_NOT_READ,
        // Mapping is completed, but failed on Fab Host side.
        SLOT_MAP_WAIT_FOR_HOST,
        // Mapping has been verified OK. The carrier ready for processing.
        // Proceed to transfer substrate
        SLOT_MAP_VERIFICATION_OK,
        // Mapping has been verified NG. The carrier not ready for processing.
        // Can NOT proceed to transfer substrate
        SLOT_MAP_VERIFICATION_FAIL,
    }

    // 
    // Summary:
    //     Indicates the access state of the carrier.
    //
    public enum AccessStatus
    {
        /// <summary>
        /// Values are explicit, 0 to 4, so reordering the members keeps their numbers.
        /// </summary>
        NO_STATE = 0,
        NOT_ACCESSED = 1,
        IN_ACCESS = 2,
        CARRIER_COMPLETE = 3,
        CARRIER_STOPPED = 4
    }
    /// <summary>
    /// Values are implicit: GoManual is 0 and GoAuto is 1, so an unset value reads as GoManual.
    /// </summary>
    public enum AccessModeMsg
    {
        GoManual,
        GoAuto
    };

    /// <summary>
    /// CancelCarrier, CarrierArrived, CarrierRemoved and CarrierRecreate also appear in
    /// CarrierIDStateMsg, but the two are distinct types. A cast between them goes by number, not
    /// name. For example, CancelCarrier here is 10, and 10 cast to CarrierIDStateMsg is
    /// CarrierIDNotAvailableWithBypassReadID.
    /// </summary>
    public enum LPTransferStateMsg
    {
        //Change->Service->out,in; Control->transfer->Ready/block;
        ChangeServiceToIn,

        ChangeServiceToOut,

        InserviceGoTransferBlock,

        In_TR,

        //Change->Control->Transfer_Ready
        TransferReadyWithCarrierOn,

        //Change->Control->Transfer_Block
        TransferReadyWithCarrierOff,

        StartAcceptCarrier,

        CarrierArrived,

        StartRemoveCarrier,

        CarrierRemoved,

        //Bind Max num reach ; CancelCarrier ; in transfer state "Transfer Ready"
        CancelCarrier,
        CarrierRecreate,

    };

    public enum CarrierIDStateMsg
    {
        //X.2.1 Host-Initiated Carrier ID Verification
        BindOrCarrierNorification,

        //X.2.2 Equipment-Initiated Un-Transferable Carrier Removal (Verification OK)
        CarrierIDReadButVerifyFail,

        //X.2.3 Equipment-Initiated Un-Transferable Carrier Removal (Verification NG)
        ProceedWithCarrier,
        CancelCarrier,

        //X.2.4 Equipment-Initiated Transferable Carrier Addition
        CarrierIDReadAndEquipmentVerifyOK,
        CarrierIDReadFail,
        CarrierRemoved,
        CarrierArrived,
        CarrierRecreate,


        CarrierIDNotAvailableNotBypassReadID,
        CarrierIDNotAvailableWithBypassReadID,
    };

    /// <summary>
    /// The int underlying type is stated explicitly, though it is also the default. CancelCarrier
    /// here is 4, which differs from the same-named members in the other message enums.
    /// </summary>
    public enum SlotMapStateMsg:int
    {
        //X.5.2 Host-Initiated Slot Mapping Management
        MappingCompleteAndEqpVerifyOK,
        MappingFail,

        //X.5.5 Equipment-Initiated Un-Transferable Carrier Removal (Verification NG)
        MappingCompleteButEqpVerifyFail,
        ProceedWithCarrier,
        CancelCarrier,
    };
}
