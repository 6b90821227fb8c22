/*
 * Ties one load port, chosen by its port number, to seven E87 state machines, and serves as that
 * port's load-port callback and E84 provider. Device events (carrier arrived or removed, ID read,
 * mapping done, E84 handoff) become messages posted to the machines. Host commands (proceed,
 * recreate, cancel, release) first check the machines' states and then act on the device. Up to
 * three device references can be bound: a T given through SetAnyInheritILoadPortDevice, and a
 * LoadPort and a LoadPortBaseDevice looked up in the constructor. Queries mostly answer from the
 * first bound one in that order, while indicator, E84 and cancel steps act on each bound one. The
 * constructor runs Init, which every event handler relies on, because they all dereference the
 * machines.
 */
using Torrozo.Core.Common;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Unit;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.Semi.SEMI_E39;

namespace FACore.E87FA
{
    /// <summary>
    /// The T constraint means every member called on any_LoadPortDevice comes from ILoadPort, and
    /// any_LoadPortDevice can be null-checked like the two concrete references.
    /// </summary>
    public class CarrierOnLPObject<T> : IE84Provider, IE87CallBack where T: class, ILoadPort
    {
        /// <summary>
        /// All seven machines are created in Init with the name "LP" plus PortID and with this
        /// object as their callback, so they stay null until Init has run.
        /// </summary>
        E87_LoadPortTransferStateMachine<T> m_LPStateMachine;
        E87_AccessModeStateMachine<T> m_LPAccessModeMachine;
        E87_LPAssociationStateMachine<T> m_LPAssociationStateMachine;
        E87_LPReservationStateMachine<T> m_LPReservationStateMachine;
        E87_AccessStateMachine<T> m_accessStatemachine;
        E87_SlotMapStateMachine<T> m_slotMapStatemachine;
        E87_CarrierIDStateMachine<T> m_carrierIDStatemachine;
        /// <summary>
        /// Set only by SetAnyInheritILoadPortDevice. When it is set, the chains below answer from
        /// it first, and it clears the other two references.
        /// </summary>
        T any_LoadPortDevice = null;
        LoadPort m_loadportDevice;
        LoadPortBaseDevice m_loadportBaseDevice;
        public readonly int PortID;
        /// <summary>
        /// Whether a carrier ID is read automatically after a load. A bound LoadPort never does
        /// this, whatever its settings; the ILoadPort or base device decides for itself.
        /// </summary>
        private bool m_AutoReadID
        {
            get
            {
                if (any_LoadPortDevice != null)
                    return any_LoadPortDevice.IsAutoReadCarrierID;
                if (m_loadportDevice != null)
                    return false;
                if (m_loadportBaseDevice != null)
                    return m_loadportBaseDevice.IsAutoReadCarrierID;
                return true; // for FOUPRobot's Kawasaki robot with internal cid
            }
        }
        /// <summary>
        /// Whether the carrier ID reader is bypassed. With no device bound this is false.
        /// </summary>
        public bool BypassCID
        {
            get
            {
                if (any_LoadPortDevice != null)
                    return any_LoadPortDevice.IsBypassCarrierIDReader;
                if (m_loadportDevice != null)
                    return m_loadportDevice.IsBypassCarrierIDReader;
                if (m_loadportBaseDevice != null)
                    return m_loadportBaseDevice.IsBypassCarrierIDReader;
                return false;
            }
        }
        /// <summary>
        /// Makes the given device the only one bound. Clearing the other two references keeps every
        /// fallback chain and per-device block below acting on this device alone. A null argument
        /// throws at the LPCallBack assignment.
        /// </summary>
        public void SetAnyInheritILoadPortDevice(T anyloadportDevice)
        {
            any_LoadPortDevice = anyloadportDevice;
            any_LoadPortDevice.LPCallBack = this;
            m_loadportDevice = null;
            m_loadportBaseDevice = null;
        }

        /// <summary>
        /// Both lookups use the same name: the text of the ModuleName member whose value equals
        /// lpid. Either, both or neither may be found, and each one found gets this object as its
        /// callback before the machines exist.
        /// </summary>
        public CarrierOnLPObject(int lpid)
        {
            PortID = lpid;
            m_loadportDevice = DEVICE.GetDevice<LoadPort>(((ModuleName)PortID).ToString());
            if (m_loadportDevice != null)
                m_loadportDevice.LPCallBack = this;
            m_loadportBaseDevice = DEVICE.GetDevice<LoadPortBaseDevice>(((ModuleName)PortID).ToString());
            if (m_loadportBaseDevice != null)
                m_loadportBaseDevice.LPCallBack = this;
            Init();
        }

        public void Init()
        {
            // All seven machines are constructed before any Initialize call, so every machine
            // field is non-null by the time the first Initialize runs.
            m_LPStateMachine = new E87_LoadPortTransferStateMachine<T>(string.Format("LP{0}", PortID), this);
            m_LPAssociationStateMachine = new E87_LPAssociationStateMachine<T>(string.Format("LP{0}", PortID), this);
            m_LPAccessModeMachine = new E87_AccessModeStateMachine<T>(string.Format("LP{0}", PortID), this);
            m_LPReservationStateMachine = new E87_LPReservationStateMachine<T>(string.Format("LP{0}", PortID), this);

            m_accessStatemachine = new E87_AccessStateMachine<T>(string.Format("LP{0}", PortID), this);
            m_slotMapStatemachine = new E87_SlotMapStateMachine<T>(string.Format("LP{0}", PortID), this);
            m_carrierIDStatemachine = new E87_CarrierIDStateMachine<T>(string.Format("LP{0}", PortID), this);

            m_LPStateMachine.Initialize();
            m_LPAssociationStateMachine.Initialize();
            m_LPAccessModeMachine.Initialize();
            m_LPReservationStateMachine.Initialize();
            m_accessStatemachine.Initialize();
            m_slotMapStatemachine.Initialize();
            m_carrierIDStatemachine.Initialize();

            // Operator commands named after the port's ModuleName, for example "<port>.SetManual".
            // Each handler ignores cmd and param and returns true whatever the machine does with
            // the posted event.
            OP.Subscribe(string.Format("{0}.SetManual", (ModuleName)PortID)
                , (cmd, param) =>
                {
                    SetAccessMode(false);
                    return true;
                });
            OP.Subscribe(string.Format("{0}.SetAMHS", (ModuleName)PortID)
               , (cmd, param) =>
               {
                   SetAccessMode(true);
                   return true;
               });
            OP.Subscribe(string.Format("{0}.SetInService", (ModuleName)PortID)
              , (cmd, param) =>
              {
                  SetLPtransferInService(true);
                  return true;
              });
            OP.Subscribe(string.Format("{0}.SetOutService", (ModuleName)PortID)
              , (cmd, param) =>
              {
                  SetLPtransferInService(false);
                  return true;
              });

        }
        /// <summary>
        /// Plain flags with no link to the state machines. Reset clears all six.
        /// </summary>
        public bool IsFull { get; set; }
        public bool IsWaitUnload { get; set; }
        public bool IsUnloading { get; set; }
        public bool IsWaitMapping { get; set; }
        public bool IsWaitLoad { get; set; }
        public bool IsLoading { get; set; }
        /// <summary>
        /// The carrier type as the bound device reports it. The base device supplies
        /// SpecCarrierType instead of InfoPadCarrierType, and the result is "" when no device is
        /// bound.
        /// </summary>
        public string CarrierInfoType
        {
            get
            {
                if (any_LoadPortDevice != null)
                    return any_LoadPortDevice.InfoPadCarrierType;
                if (m_loadportDevice != null)
                    return m_loadportDevice.InfoPadCarrierType;
                if (m_loadportBaseDevice != null)
                    return m_loadportBaseDevice.SpecCarrierType;
                return "";
            }
        }
        /// <summary>
        /// Clears only the six flags. The state machines and the devices keep their current state.
        /// </summary>
        public void Reset()
        {
            IsFull = false;
            IsWaitUnload = false;
            IsWaitMapping = false;
            IsUnloading = false;
            IsWaitLoad = false;
            IsLoading = false;
        }
        /// <summary>
        /// Returns true in every case, without asking a device.
        /// </summary>
        public bool IsCarrierIDInstalled()
        {
            return true;
        }

        /// <summary>
        /// For ILoadPort and LoadPort devices, homed means the state is neither NotHomed nor
        /// Maintenance. The base device only has to be past NOTINITIALIZED. With no device bound
        /// the result is false.
        /// </summary>
        public bool IsHomed()
        { 
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.State != DeviceState.NotHomed && any_LoadPortDevice.State != DeviceState.Maintenance;
            if (m_loadportDevice != null)
                return m_loadportDevice.State != DeviceState.NotHomed && m_loadportDevice.State != DeviceState.Maintenance;
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.CurrentState != LoadPortStateEnum.NOTINITIALIZED;
            return false;
        }

        /// <summary>
        /// For ILoadPort and LoadPort, empty needs both the placement and the presence sensor off;
        /// the base device checks placement alone. No bound device gives false, so an unbound port
        /// never counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (any_LoadPortDevice != null)
                return !any_LoadPortDevice.IsPlacement && !any_LoadPortDevice.IsPresent;
            if (m_loadportDevice != null)
                return !m_loadportDevice.IsPlacement && !m_loadportDevice.IsPresent;
            if (m_loadportBaseDevice != null)
                return !m_loadportBaseDevice.IsPlacement;
            return false;
        }

        /// <summary>
        /// The placement sensor of the first bound device; false with none bound.
        /// ProceedWithCarrier, CarrierRecreate and CancelCarrier all start from this check.
        /// </summary>
        public bool IsCarrierPlacement()
        {
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.IsPlacement;
            if (m_loadportDevice != null)
                return m_loadportDevice.IsPlacement;
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.IsPlacement;
            return false;
        }
        /// <summary>
        /// The carrier ID held by the first bound device, or "" when none is bound.
        /// </summary>
        public string GetCarrierID()
        {
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.CarrierId;
            if (m_loadportDevice != null)
                return m_loadportDevice.CarrierId;
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.CarrierId;
            return "";
        }
        /// <summary>
        /// In Manual mode the transfer machine gets LoadStart here, and the ID is read when
        /// auto-read is on. In Auto mode those steps come from the E84 handoff callbacks instead.
        /// The access machine is told of the arrival in both modes.
        /// </summary>
        public void CarrierArrive()
        {
            //send to AccessStatus
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Manual)
            {
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.LoadStart);
                if(m_AutoReadID)
                    ReadCarrierID();
            }
                
            m_accessStatemachine.CheckToPostMessage(E87_AccessStateMachine<T>.AccessEvnet.CarrierArrived, null);
        }

        /// <summary>
        /// The carrierID argument is not passed on; the ID machine only receives the success event.
        /// </summary>
        public void CarrierIDReadSuccess(string carrierID)
        {
            //send to cid statemachine
            m_carrierIDStatemachine.CheckToPostMessage(E87_CarrierIDStateMachine<T>.CarrierIDEvnet.ReadingSuccess);
        }
        /// <summary>
        /// Posts ReadingFail to the ID machine. The machine's state then shows up in
        /// GetCarrierIDStatus.
        /// </summary>
        public void CarrierIDReadFail()
        {
            //send to cid statemachine
            m_carrierIDStatemachine.CheckToPostMessage(E87_CarrierIDStateMachine<T>.CarrierIDEvnet.ReadingFail);
        }

        /// <summary>
        /// Takes no action.
        /// </summary>
        public void LoadportError(string errorcode)
        {
        }

        /// <summary>
        /// The transfer machine hears of the removal only in Manual mode. The slot map and ID are
        /// cleared, and the access and association machines are updated, in both modes. The
        /// carrierID argument is not used.
        /// </summary>
        public void CarrerRemove(string carrierID)
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Manual)
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.CarrierRemoved);
            m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.ClearMap, null);
            m_carrierIDStatemachine.CheckToPostMessage(E87_CarrierIDStateMachine<T>.CarrierIDEvnet.ClearID);
            m_accessStatemachine.CheckToPostMessage(E87_AccessStateMachine<T>.AccessEvnet.CarrierRemoved);
            m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine<T>.AssociationEvent.CarrierOut);
        }
        /// <summary>
        /// Checks run in this order, and the first one that fails sets reason and returns false. An
        /// example is a carrier in place, transfer WaitingForHost, ID ID_VERIFICATION_OK and slot
        /// map SLOT_MAP_VERIFICATION_OK. That carrier is refused with "all State is verify OK",
        /// because nothing is left to verify.
        /// </summary>
        public bool ProceedWithCarrier(string carrierID, FACarrier cobj, out string reason)
        {
            reason = "";
            if(!IsCarrierPlacement())
            {
                 reason = "No foup arrived";
                return false;
            }
            if (GetTransferState() != LPTransferState.WaitingForHost)
            {
                reason = "Transfer State is " + GetTransferState().ToString();
                return false;
            }
            if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_FAIL)
            {
                reason = "CarrierID State is " + GetCarrierIDStatus().ToString();
                return false;
            }
            if (GetSlotMapStatus() == SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL)
            {
                reason = "Slotmap State is " + GetSlotMapStatus().ToString();
                return false;
            }
            if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && GetSlotMapStatus() == SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
            {
                reason = "all State is verify OK";
                return false;
            }
            // The ID check here reads the machine before ID_Verification_OK is posted at the end.
            // So the host slot map is applied in this call only when the carrier ID was already
            // verified by an earlier call.
            if (any_LoadPortDevice != null)
            {
                if (any_LoadPortDevice.CarrierId != carrierID)
                    any_LoadPortDevice.ProceedSetCarrierID(carrierID);
                if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && any_LoadPortDevice.IsMapped)
                {
                    //Get FA slotmap
                    if (cobj.Content_Map != null && cobj.Content_Map.Count > 0)
                    {
                        WaferInfo[] wafers = Singleton<WaferManager>.Instance.GetWafers((ModuleName)PortID);
                        // The loop stops at the shorter of the host content map and the port's
                        // wafer array. For example, 13 host entries against 25 wafers update slots
                        // 0 to 12 only. Slot i of the host map goes to slot i of the port, and a
                        // null wafer array runs no iteration.
                        for (int i = 0; wafers != null && i < cobj.Content_Map.Count && i < wafers.Length; i++)
                        {
                            // Host entries for slots the port sees as empty are dropped, not
                            // written.
                            if (wafers[i].IsEmpty)
                                continue;
                            Singleton<WaferManager>.Instance.UpdateWaferId((ModuleName)PortID, i, cobj.Content_Map[i].SubstrateID);
                            Singleton<WaferManager>.Instance.UpdateWaferLotId((ModuleName)PortID, i, cobj.Content_Map[i].LotID);
                        }
                    }
                    m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.MapVerificationOK);
                }
            }
            // The same ID and slot-map steps, run for a bound LoadPort.
            if (m_loadportDevice != null)
            {
                if (m_loadportDevice.CarrierId != carrierID)
                    m_loadportDevice.ProceedSetCarrierID(carrierID);
                if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && m_loadportDevice.IsMapped)
                {
                    //Get FA slotmap
                    if (cobj.Content_Map != null && cobj.Content_Map.Count > 0)
                    {
                        WaferInfo[] wafers = Singleton<WaferManager>.Instance.GetWafers((ModuleName)PortID);
                        for (int i = 0; wafers != null && i < cobj.Content_Map.Count && i < wafers.Length; i++)
                        {
                            if (wafers[i].IsEmpty)
                                continue;
                            Singleton<WaferManager>.Instance.UpdateWaferId((ModuleName)PortID, i, cobj.Content_Map[i].SubstrateID);
                            Singleton<WaferManager>.Instance.UpdateWaferLotId((ModuleName)PortID, i, cobj.Content_Map[i].LotID);
                        }
                    }
                    m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.MapVerificationOK);
                }
            }
            // The same steps again for a bound base device. Each bound device sets its own carrier
            // ID.
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.CarrierId != carrierID)
                    m_loadportBaseDevice.ProceedSetCarrierID(carrierID);
                if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && m_loadportBaseDevice.IsMapped)
                {
                    //Get FA slotmap
                    if (cobj.Content_Map != null && cobj.Content_Map.Count > 0)
                    {
                        WaferInfo[] wafers = Singleton<WaferManager>.Instance.GetWafers((ModuleName)PortID);
                        for (int i = 0; wafers != null && i < cobj.Content_Map.Count && i < wafers.Length; i++)
                        {
                            if (wafers[i].IsEmpty)
                                continue;
                            Singleton<WaferManager>.Instance.UpdateWaferId((ModuleName)PortID, i, cobj.Content_Map[i].SubstrateID);
                            Singleton<WaferManager>.Instance.UpdateWaferLotId((ModuleName)PortID, i, cobj.Content_Map[i].LotID);
                        }
                    }
                    m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.MapVerificationOK);
                }
            }
            // Posted once all checks pass, even when no device is bound.
            m_carrierIDStatemachine.CheckToPostMessage(E87_CarrierIDStateMachine<T>.CarrierIDEvnet.ID_Verification_OK);
            return true;
        }
        /// <summary>
        /// Accepted only for a placed carrier in ReadyToUnload. The ID is pushed to each bound
        /// device, then the ID, slot map and transfer machines each receive their recreate event. A
        /// fresh ID read follows when auto-read is on.
        /// </summary>
        public bool CarrierRecreate(string carrierID, out string reason)
        {
            reason = "";
            if (!IsCarrierPlacement())
            {
                reason = "No foup arrived";
                return false;
            }
            if (GetTransferState() != LPTransferState.ReadyToUnload)
            {
                reason = "Transfer State is " + GetTransferState().ToString();
                return false;
            }
            if (any_LoadPortDevice != null)
            {
                if (any_LoadPortDevice.CarrierId != carrierID)
                    any_LoadPortDevice.ProceedSetCarrierID(carrierID);
            }
            if (m_loadportDevice != null)
            {
                if (m_loadportDevice.CarrierId != carrierID)
                    m_loadportDevice.ProceedSetCarrierID(carrierID);

            }
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.CarrierId != carrierID)
                    m_loadportBaseDevice.ProceedSetCarrierID(carrierID);

            }
            m_carrierIDStatemachine.CheckToPostMessage(E87_CarrierIDStateMachine<T>.CarrierIDEvnet.Host_ReCreate);
            m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.Remapping);
            m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.Recreate);
            if (m_AutoReadID)
                ReadCarrierID();
            return true;
        }

        /// <summary>
        /// Requires WaitingForHost and no access in progress. The ID and slot map machines are
        /// cancelled before any device is touched. The results of FAUnload and Unclamp are not
        /// returned: once the checks pass the method returns true, and reason holds whatever the
        /// last device call wrote.
        /// </summary>
        public bool CancelCarrier(out string reason)
        {
            reason = "";
            if (!IsCarrierPlacement())
            {
                reason = "No foup arrived";
                return false;
            }
            if (GetTransferState() != LPTransferState.WaitingForHost)
            {
                reason = "Transfer State is " + GetTransferState().ToString();
                return false;
            }
            if (GetAccessStatus() == CarrierAccessingStatus.IN_ACCESS)
            {
                reason = "Access State is " + GetAccessStatus().ToString();
                return false;
            }
            m_carrierIDStatemachine.CheckToPostMessage(E87_CarrierIDStateMachine<T>.CarrierIDEvnet.Host_Cancel);
            m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.Recancel);
            if (any_LoadPortDevice != null)
            {
                // A docked carrier is unloaded, and the transfer machine gets no Recancel here. An
                // undocked one is unclamped if clamped, and then the transfer machine gets
                // Recancel.
                if (any_LoadPortDevice.DockState == FoupDockState.Docked)
                    any_LoadPortDevice.FAUnload(out reason);
                else
                {
                    if (any_LoadPortDevice.ClampState == FoupClampState.Clamped)
                        any_LoadPortDevice.Unclamp(out reason);
                    m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.Recancel);
                }
            }
            if (m_loadportDevice != null)
            {
                if (m_loadportDevice.DockState == FoupDockState.Docked)
                    m_loadportDevice.FAUnload(out reason);
                else
                {
                    if (m_loadportDevice.ClampState == FoupClampState.Clamped)
                        m_loadportDevice.Unclamp(out reason);
                    m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.Recancel);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.DockState == FoupDockState.Docked)
                    m_loadportBaseDevice.FAUnload(out reason);
                else
                {
                    if (m_loadportBaseDevice.ClampState == FoupClampState.Clamped)
                        m_loadportBaseDevice.Unclamp(out reason);
                    m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.Recancel);
                }
            }
            return true;
        }
        /// <summary>
        /// Posts BeginToAccessing. GetAccessStatus then reports IN_ACCESS, which blocks
        /// CancelCarrier and CarrierRelease.
        /// </summary>
        public void StartAccessingLP()
        {
            m_accessStatemachine.CheckToPostMessage(E87_AccessStateMachine<T>.AccessEvnet.BeginToAccessing);
        }

        /// <summary>
        /// Posts StopAccessing to the access machine.
        /// </summary>
        public void StopAccessingLP()
        {
            m_accessStatemachine.CheckToPostMessage(E87_AccessStateMachine<T>.AccessEvnet.StopAccessing);
        }
        /// <summary>
        /// Posts AccessComplete to the access machine.
        /// </summary>
        public void CompleteAccessingLP()
        {
            m_accessStatemachine.CheckToPostMessage(E87_AccessStateMachine<T>.AccessEvnet.AccessComplete);
        }
        /// <summary>
        /// Unlike the other host commands, this has no placement or transfer-state check, only the
        /// access check. The first bound device that is docked is unloaded, or else it is unclamped
        /// if clamped, and that call's result is returned. A device that is neither docked nor
        /// clamped falls through to the next one, and finally to "LoadPort state unmatch".
        /// </summary>
        public bool CarrierRelease(out string reason)
        {
            reason = "";
            if (GetAccessStatus() == CarrierAccessingStatus.IN_ACCESS)
            {
                reason = "Access State is " + GetAccessStatus().ToString();
                return false;
            }
            if (any_LoadPortDevice != null)
            {
                if (any_LoadPortDevice.DockState == FoupDockState.Docked)
                    return any_LoadPortDevice.FAUnload(out reason);
                if (any_LoadPortDevice.ClampState == FoupClampState.Clamped)
                    return any_LoadPortDevice.Unclamp(out reason);
            }
            if (m_loadportDevice != null)
            {
                if (m_loadportDevice.DockState == FoupDockState.Docked)
                    return m_loadportDevice.FAUnload(out reason);
                if (m_loadportDevice.ClampState == FoupClampState.Clamped)
                    return m_loadportDevice.Unclamp(out reason);
            }
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.DockState == FoupDockState.Docked)
                    return m_loadportBaseDevice.FAUnload(out reason);
                if (m_loadportBaseDevice.ClampState == FoupClampState.Clamped)
                    return m_loadportBaseDevice.Unclamp(out reason);
            }
            reason = "LoadPort state unmatch";
            return false;
        }

        /// <summary>
        /// Neither argument is forwarded; the slot map machine only gets the mapping-complete
        /// event.
        /// </summary>
        public void MappingComplete(string carrierID, string slotmap)
        {
            m_slotMapStatemachine.CheckToPostMessage(E87_SlotMapStateMachine<T>.SlotStateEvent.Read_DataMappingComplete_OK);
        }

        /// <summary>
        /// Takes no action.
        /// </summary>
        public void LoadComplete()
        {
        }

        /// <summary>
        /// Posts Unloaded to the transfer machine.
        /// </summary>
        public void UnloadComplete()
        {
            m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.Unloaded);
        }
        /// <summary>
        /// The raw slot map string of the first bound device, or "" when none is bound.
        /// </summary>
        public string GetSlotMap()
        {
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.SlotMap;
            if (m_loadportDevice != null)
                return m_loadportDevice.SlotMap;
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.SlotMap;
            return "";
        }
        /// <summary>
        /// The current transfer state, which ProceedWithCarrier, CarrierRecreate, CancelCarrier and
        /// SetE84HandOff compare against.
        /// </summary>
        public LPTransferState GetTransferState()
        {
            return m_LPStateMachine.TransferState;
        }
        /// <summary>
        /// The access mode as LPAccessMode. SetE84RTUL uses this getter, while other members read
        /// LPaccessmode directly against AccessMode.
        /// </summary>
        public LPAccessMode GetAccessMode()
        {
            return m_LPAccessModeMachine.LPaccessmode;
        }
        /// <summary>
        /// The reservation machine's current state, passed through unchanged.
        /// </summary>
        public LPReservedState GetReservedState()
        {
            return m_LPReservationStateMachine.CurrentReserveState;
        }
        /// <summary>
        /// The cast keeps the machine's state number, so each state must have the same number in
        /// SlotMapStatus. The three getters below rely on the same kind of match.
        /// </summary>
        public SlotMapStatus GetSlotMapStatus()
        {
            return (SlotMapStatus)(m_slotMapStatemachine.CarrierSlotMapState);
        }
        /// <summary>
        /// The ID machine's state as CarrierIDStatus. ProceedWithCarrier compares it to
        /// ID_VERIFICATION_OK and ID_VERIFICATION_FAIL.
        /// </summary>
        public CarrierIDStatus GetCarrierIDStatus()
        {
            return (CarrierIDStatus)(m_carrierIDStatemachine.CarrierIDState);
        }
        /// <summary>
        /// The access machine's state as CarrierAccessingStatus, checked for IN_ACCESS by
        /// CancelCarrier and CarrierRelease.
        /// </summary>
        public CarrierAccessingStatus GetAccessStatus()
        {
            return (CarrierAccessingStatus)(m_accessStatemachine.CarrierAccessState);
        }
        /// <summary>
        /// The association machine's state as LP_CAR_AssociationState.
        /// </summary>
        public LP_CAR_AssociationState GetAssociationStatus()
        {
            return (LP_CAR_AssociationState)(m_LPAssociationStateMachine.LPCarrierAssocationState);
        }
        /// <summary>
        /// true posts MoveINToAuto and false posts MoveINToManual. The result is true whether or
        /// not the machine takes the event.
        /// </summary>
        public bool SetAccessMode(bool value)
        {
            if (value)
                m_LPAccessModeMachine.CheckToPostMessage(E87_AccessModeStateMachine<T>.AccessEvent.MoveINToAuto);
            else
                m_LPAccessModeMachine.CheckToPostMessage(E87_AccessModeStateMachine<T>.AccessEvent.MoveINToManual);
            return true;
        }
        /// <summary>
        /// true posts UTLInService and false posts UTLOutOfService to the transfer machine.
        /// </summary>
        public void SetLPtransferInService(bool value)
        {
            if(value)
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.UTLInService);
            else
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.UTLOutOfService);
        }

        
        /// <summary>
        /// Load handoffs post LoadStart and unload handoffs post UnloadStart.
        /// </summary>
        public void OnE84HandoffStart(bool isload)
        {
            //set to "working" from "ready to load"
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto)
                return;
            if (isload)
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.LoadStart);
            else
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.UnloadStart);
        }
        /// <summary>
        /// Ignored unless the port is in Auto mode. A finished load posts no transfer event and
        /// only starts an ID read when auto-read is on. A finished unload posts UnloadComplete.
        /// </summary>
        public void OnE84HandoffComplete(bool isload)
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto)
                return;
            if (isload)
            {
                if(m_AutoReadID)
                    ReadCarrierID();
            }
            else
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.UnloadComplete);
        }

        /// <summary>
        /// Same as the load branch of OnE84HandoffComplete: in Auto mode it only triggers the auto
        /// ID read.
        /// </summary>
        public void E84LoadComplete()
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Auto)
            {
                if (m_AutoReadID)
                    ReadCarrierID();
            }
               
        }

        /// <summary>
        /// In Auto mode, posts LoadStart, as OnE84HandoffStart does for a load.
        /// </summary>
        public void E84LoadStart()
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Auto)
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.LoadStart);
        }

        /// <summary>
        /// In Auto mode, posts UnloadStart.
        /// </summary>
        public void E84UnloadStart()
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Auto)
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.UnloadStart);
        }

        /// <summary>
        /// In Auto mode, posts UnloadComplete, as the unload branch of OnE84HandoffComplete does.
        /// </summary>
        public void E84UnloadComplte()
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Auto)
                m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.UnloadComplete);
        }
        /// <summary>
        /// Takes no action.
        /// </summary>
        public void E84LoadError(string errorcode)
        {
        }

        /// <summary>
        /// Takes no action.
        /// </summary>
        public void E84UnloadError(string errorcode)
        {
        }

        /// <summary>
        /// Takes no action.
        /// </summary>
        public void E84Retry()
        {
        }

        /// <summary>
        /// Posts H2Op to the transfer machine once the port reports homed.
        /// </summary>
        public void OnLPHomed()
        {
            m_LPStateMachine.CheckToPostMessage(E87_LoadPortTransferStateMachine<T>.TransferEvent.H2Op);
        }

        /// <summary>
        /// true lights Auto and turns Manual off, and false does the reverse, on each bound device.
        /// </summary>
        public void SetLightAccessMode(bool accessmode)
        {
            if (any_LoadPortDevice != null)
            {
                if (accessmode)
                {
                    any_LoadPortDevice.SetIndicator(IndicatorType.Auto, IndicatorState.On);
                    any_LoadPortDevice.SetIndicator(IndicatorType.Manual, IndicatorState.OFF);
                }
                else
                {
                    any_LoadPortDevice.SetIndicator(IndicatorType.Auto, IndicatorState.OFF);
                    any_LoadPortDevice.SetIndicator(IndicatorType.Manual, IndicatorState.On);
                }
            }
            if (m_loadportDevice != null)
            {
                if (accessmode)
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Auto, IndicatorState.On);
                    m_loadportDevice.SetIndicator(IndicatorType.Manual, IndicatorState.OFF);
                }
                else
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Auto, IndicatorState.OFF);
                    m_loadportDevice.SetIndicator(IndicatorType.Manual, IndicatorState.On);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                if (accessmode)
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Auto, IndicatorState.On);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Manual, IndicatorState.OFF);
                }
                else
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Auto, IndicatorState.OFF);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Manual, IndicatorState.On);
                }
            }
        }

        /// <summary>
        /// Outside Auto mode each bound device is set E84-unavailable. In Auto mode, ReadyToLoad
        /// and ReadyToUnload set it available, and any other state leaves the E84 signal as it was.
        /// </summary>
        public void SetE84RTUL(LPTransferState state)
        {
            string reason;
            if (any_LoadPortDevice != null)
            {
                if (GetAccessMode() != LPAccessMode.Auto)
                    any_LoadPortDevice.SetE84Unavailable(out reason);
                else
                {
                    if (state == LPTransferState.ReadyToLoad)
                        any_LoadPortDevice.SetE84Available(out reason);
                    else if (state == LPTransferState.ReadyToUnload)
                        any_LoadPortDevice.SetE84Available(out reason);
                }
            }
            if (m_loadportDevice != null)
            {
                if (GetAccessMode() != LPAccessMode.Auto)
                    m_loadportDevice.SetE84Unavailable(out reason);
                else
                {
                    if (state == LPTransferState.ReadyToLoad)
                        m_loadportDevice.SetE84Available(out reason);
                    else if (state == LPTransferState.ReadyToUnload)
                        m_loadportDevice.SetE84Available(out reason);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                if (GetAccessMode() != LPAccessMode.Auto)
                    m_loadportBaseDevice.SetE84Unavailable(out reason);
                else
                {
                    if (state == LPTransferState.ReadyToLoad)
                        m_loadportBaseDevice.SetE84Available(out reason);
                    else if (state == LPTransferState.ReadyToUnload)
                        m_loadportBaseDevice.SetE84Available(out reason);
                }
            }
        }
        
        /// <summary>
        /// The state checked is the transfer machine's own, not a parameter. Available needs
        /// avaible true and ReadyToLoad or ReadyToUnload; every other case sets unavailable, so
        /// unlike SetE84RTUL one of the two calls is always made.
        /// </summary>
        public void SetE84HandOff(bool avaible)
        {
            string reason;
            if (any_LoadPortDevice != null)
            {
                if (avaible && (GetTransferState() == LPTransferState.ReadyToLoad || GetTransferState() == LPTransferState.ReadyToUnload))
                    any_LoadPortDevice.SetE84Available(out reason);
                else
                    any_LoadPortDevice.SetE84Unavailable(out reason);
            }
            if (m_loadportDevice != null)
            {
                if (avaible && (GetTransferState() == LPTransferState.ReadyToLoad || GetTransferState() == LPTransferState.ReadyToUnload))
                    m_loadportDevice.SetE84Available(out reason);
                else
                    m_loadportDevice.SetE84Unavailable(out reason);
            }
            if (m_loadportBaseDevice != null)
            {
                if (avaible && (GetTransferState() == LPTransferState.ReadyToLoad || GetTransferState() == LPTransferState.ReadyToUnload))
                    m_loadportBaseDevice.SetE84Available(out reason);
                else
                    m_loadportBaseDevice.SetE84Unavailable(out reason);
            }
        }

        /// <summary>
        /// ReadyToLoad lights only ReadyForLoad, and ReadyToUnload lights only ReadyForUnload. Any
        /// other state turns both off, on each bound device.
        /// </summary>
        public void SetLightRTLUL(LPTransferState state)
        {
            if (any_LoadPortDevice != null)
            {
                if (state == LPTransferState.ReadyToLoad)
                {
                    any_LoadPortDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.On);
                    any_LoadPortDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.OFF);
                }
                else if (state == LPTransferState.ReadyToUnload)
                {
                    any_LoadPortDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.OFF);
                    any_LoadPortDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.On);
                }
                else
                {
                    any_LoadPortDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.OFF);
                    any_LoadPortDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.OFF);
                }
            }
            if (m_loadportDevice != null)
            {
                if (state == LPTransferState.ReadyToLoad)
                {
                    m_loadportDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.On);
                    m_loadportDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.OFF);
                }
                else if (state == LPTransferState.ReadyToUnload)
                {
                    m_loadportDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.OFF);
                    m_loadportDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.On);
                }
                else
                {
                    m_loadportDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.OFF);
                    m_loadportDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.OFF);
                }
            }
            if (m_loadportBaseDevice != null)
            {

                if (state == LPTransferState.ReadyToLoad)
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.On);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.OFF);
                }
                else if (state == LPTransferState.ReadyToUnload)
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.OFF);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.On);
                }
                else
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.ReadyForLoad, IndicatorState.OFF);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.ReadyForUnload, IndicatorState.OFF);
                }
            }
        }
        /// <summary>
        /// Asks only the first bound device to read, and discards the reason. False when none is
        /// bound.
        /// </summary>
        public bool ReadCarrierID()
        {
            string reason;
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.ReadRfId(out reason);
            if (m_loadportDevice != null)
                return m_loadportDevice.ReadRfId(out reason);
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.ReadCarrierID();
            return false;
        }
        /// <summary>
        /// startpage and length reach only the base device. The ILoadPort and LoadPort reads ignore
        /// them.
        /// </summary>
        public bool ReadCarrierID(int startpage,int length, out string reason)
        {
            reason = "";
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.ReadRfId(out reason);
            if (m_loadportDevice != null)
                return m_loadportDevice.ReadRfId(out reason);
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.ReadCarrierID(startpage, length);
            reason = "";
            return false;
        }
        /// <summary>
        /// The base device's write returns no reason, so reason stays "" on that path.
        /// </summary>
        public bool WriteRFID(string carrierid, int startpage, int length, out string reason)
        {
            reason = "";
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.WriteRfid(carrierid, startpage, length,ref reason);
            if (m_loadportDevice != null)
                return m_loadportDevice.WriteRfid(carrierid, startpage, length, ref reason);
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.WriteCarrierID(carrierid, startpage, length);
            return false;
        }

        /// <summary>
        /// Unclamps the first bound device; with none bound it returns false with an empty reason.
        /// </summary>
        public bool UnClamp(out string reason)
        {
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.Unclamp(out reason);
            if (m_loadportDevice != null)
                return m_loadportDevice.Unclamp(out reason);
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.Unclamp(out reason);
            reason = "";
            return false;
        }

        /// <summary>
        /// For the base device, a door-closing load is used only when the setting
        /// "LoadPort.&lt;port&gt;.CloseDoorWhenIdle" exists and is true. A missing setting counts
        /// as false. Its load calls take reason by ref, which is why reason is set to "" first.
        /// </summary>
        public bool Load(out string reason)
        {
            reason = "";
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.FALoad(out reason);
            if (m_loadportDevice != null)
                return m_loadportDevice.FALoad(out reason);
            if (m_loadportBaseDevice != null)
                if(SC.ContainsItem(string.Format("LoadPort.{0}.CloseDoorWhenIdle", (ModuleName)PortID)) &&
                    SC.GetValue<bool>(string.Format("LoadPort.{0}.CloseDoorWhenIdle", (ModuleName)PortID)))
                    return m_loadportBaseDevice.LoadWithCloseDoor(ref reason);
                else
                    return m_loadportBaseDevice.FALoad(ref reason);
            reason = "";
            return false;
        }

        /// <summary>
        /// Unloads the first bound device; with none bound it returns false with an empty reason.
        /// </summary>
        public bool Unload(out string reason)
        {
            if (any_LoadPortDevice != null)
                return any_LoadPortDevice.FAUnload(out reason);
            if (m_loadportDevice != null)
                return m_loadportDevice.FAUnload(out reason);
            if (m_loadportBaseDevice != null)
                return m_loadportBaseDevice.FAUnload(out reason);
            reason = "";
            return false;
        }

        /// <summary>
        /// Later assignments win, so the ILoadPort map comes first, then the base device's
        /// CurrentSlotMapResult, then the LoadPort map. The base device's SlotMap is not used here.
        /// </summary>
        internal SECsDataItem GetE87SlotMap()
        {
            string slotmap = "";
            if (m_loadportDevice != null)
                slotmap = m_loadportDevice.SlotMap;
            if (m_loadportBaseDevice != null)
                slotmap = m_loadportBaseDevice.CurrentSlotMapResult;
            if (any_LoadPortDevice != null)
                slotmap = any_LoadPortDevice.SlotMap;
            SECsDataItem E87SlotMap = new SECsDataItem(SECsFormat.List);
            // One U1 item named "Slot" per character: '0' becomes 1, '1' becomes 3, '2' becomes 4,
            // '3' becomes 5, and anything else 0. For example "0110" gives [1, 3, 3, 1], and an
            // empty map gives an empty list.
            foreach (var s in slotmap)
            {
                if (s == '0')
                {
                    E87SlotMap.Add("Slot", 1, SECsFormat.U1);
                }
                else if (s == '1')
                {
                    E87SlotMap.Add("Slot", 3, SECsFormat.U1);
                }
                else if (s == '2')
                {
                    E87SlotMap.Add("Slot", 4, SECsFormat.U1);
                }
                else if (s == '3')
                {
                    E87SlotMap.Add("Slot", 5, SECsFormat.U1);
                }
                else
                {
                    E87SlotMap.Add("Slot", 0, SECsFormat.U1);
                }
            }
            return E87SlotMap;
        }
    }
}
