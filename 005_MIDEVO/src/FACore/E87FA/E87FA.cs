using System;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E87FA;
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.FA.Core.FAInterface;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E40FA;

namespace FACore.E87FA
{
    /// <summary>
    /// One member per load-port callback. Access mode uses two members here, while
    /// IEquipmentCallBack reports both through InformAccessModeChanged with a bool.
    /// </summary>
    public enum LoadPortCallBackEventEnum
    {
        CancelReservationAtPort,
        SetContentMap,
        SetCarrierID,
        SetCarrierUsage,
        ReleaseCarrier,
        ProceedToGetSlotMap,
        ReadCarrierID,
        WriteCarrierID,
        InformAccessModeAuto,
        InformAccessModeManual,
        InformTransferStateChange
    }

    /// <summary>
    /// Implementers must also satisfy IFACallBack, IE40PRJobCallBack and IE94CtrJobCallBack, so one
    /// class serves all four callback sets. The optional defaults on ReadCarrierID and
    /// WriteCarrierID (page 0, length 16) are taken from the static type at each call site. A call
    /// through an implementing class may therefore use that class's own defaults instead.
    /// </summary>
    public interface IEquipmentCallBack: IFACallBack, IE40PRJobCallBack, MIDEVO.Framework.FA.Core.E94FA.IE94CtrJobCallBack
    {
        // Alias name:PIO.SetMapData
        bool SetContentMap(int portId, ContentMap[] cmaps);

        // Alias name:PIO.SetCarrierID
        bool SetCarrierID(int portId, string carrierId);

        // Alias name:PIO.SetCarrierUsage
        bool SetCarrierUsage(int portId, string usage);

        //
        // Summary:
        //     The user is provided the opportunity to verify the slot map that was read; i.e.
        //     to determine if the contents of the carrier are acceptable to the tool.
        //
        // Parameters:
        //   portId:
        //     The load port where the subject carrier is located.
        //
        //   slotmap:
        //     The status of each slot of the subject carrier.
        //
        // Returns:
        //     true:resualt is ok else NG;.
        //
        bool VerifySlotMap(int portId, SlotSubstrateStatus[] slotmap);

        // Alias name:PIO.VerifySubstrateCount
        bool VerifySubstrateCount(int portId, int count);

        // Alias name:PIO.ReleaseCarrier.
        bool ReleaseCarrier(int portId);

        /// <summary>
        /// Unlike the other members, this one takes the carrier ID first and the port second.
        /// </summary>
        bool CarrierOutByID(string id, int portid);

        // Alias name:PIO.ProceedToGetSlotMap
        bool ProceedToGetSlotMap(int portId, string carrierId);

        // Alias name:PIO.ReadCarrierID
        bool ReadCarrierID(int portId, out string carrierId, out string reason, int startPage = 0, int length = 16);

        // Alias name:PIO.WriteCarrierID
        bool WriteCarrierID(int portId, string carrierId, out string reason, int startPage = 0, int length = 16);

        // Alias name:PIO.InformAccessModeAuto or .InformAccessModeManual
        bool InformAccessModeChanged(int portId, bool isauto);

        // Alias name:PIO.InformTransferStateChange
        bool InformTransferStateChanged(int portId, LPTransferState state);

        // The ECS indicates that the access state of a carrier has changed.
        bool InformCarrierAccessStateChange(int portId, string carrierId, AccessStatus state);

        /// <summary>
        /// This is the only state callback that also passes a carrier type string.
        /// </summary>
        bool InformCarrierIDStateChange(int portId, string carrierId, string carrierType, CarrierIDStatus state);

        bool InformCarrierSlotMapStateChange(int portId, string carrierId, SlotMapStatus state);
    }

    /// <summary>
    /// Load-port contract. Every On... method and the setters below return a reason through an out
    /// parameter. An implementation must assign it on every path, including success.
    /// </summary>
    public interface IFALoadPort
    {
        SlotMapStatus[] CurrentSlotMap { get; }
        int PortId { get; }
        bool IsBypassCID { get; }

        // purpose in FA_LoadPortStateMachine.cs to control LPTransferState and LPAccessMode
        int GetTransferState();
        /// <summary>
        /// Access mode and reserved state are returned as int, not as enums, so callers convert
        /// them.
        /// </summary>
        int GetAccessMode();
        int GetReservedState();
        bool IsCarrierPlacement();

        void E84Error(string errorcode);      
        // For E84, an E84 error must be communicated to the SECS/GEM process by OffLine mechanism.

        #region 通过E84来控制LPTransferState

        bool OnMappingComplete(string _slotmap, out string reason);     // E84_LPStateMachine.vshape.SlotMapFinish();

        bool OnCarrierIDReadSuccess(string carrierId, out string reason);   // E84_LPStateMachine.E84_CARRIER_ID_READ_SUCCEED;

        bool OnCarrierIDReadFail(out string reason);        // E84_LPStateMachine.E84_CARRIER_ID_READ_FAIL;

        bool OnUnloadComplete(out string reason);       // E84_LPStateMachine.UnloadComplete();

        bool OnLoadComplete(out string reason);     // E84_LPStateMachine.LoadComplete();

        bool OnCarrierArrived(out string reason);  // E84_LPStateMachine.vshape.CarrierPlace();

        bool OnCarrierRemoved(out string reason);   // E84_LPStateMachine.vshape.CarrierRemove();

        #region 通过E84的Hanloff过程来控制LPTransferState的变化
        /// <summary>
        /// The handoff start, complete and timeout calls share one flag for direction. tNo is a
        /// plain string, so nothing here restricts it to the five timers that have alarm
        /// identifiers.
        /// </summary>
        bool OnE84HandoffStart(bool isLoadorUnload, out string reason);

        bool OnE84HandoffComplete(bool isLoadorUnload, out string reason);

        bool OnE84HandoffTimeout(bool isLoadorUnload, string tNo, out string reason);
        #endregion
        #endregion

        #region 通过E87来控制LPTransferState


        // The user is provided the opportunity to vet the request before granting it.
        // LoadPort是否需要处于Ready才能进行手动/自动切换(Not IN_SERVICE)
        //   eg. TransferState = READY_TO_LOAD, UI can NOT change to Manual 
        //   eg. TransferState = OUT_OF_SERVICE, UI can Change to Manual, but no any impact
        // purpose is for Control which cautch it and change the property.
        // here change the property whether auto or manual;Control may or may not change it
        // if false; will send to AmHandler to set State to 'FAILED_TO_CHANGE_TO_AM or FAILED_TO_CHANGE_TO_MANUAL'
        bool SetAccessMode(bool isAuto, out string reason);


        // in E87 only this change within the LoadPort Object;One use case does not have this function ,that at the end of current substrate it go to this state 
        bool SetLPtransferInService(bool isInservice, out string reason);       // CHANGE_TO_IN	CHANGE_TO_OUT
        #endregion


    }

}
