/*
 * Connects one load port's hardware to a set of E87 carrier-management state machines, turning
 * device callbacks and host commands into events posted to those machines. Up to two device
 * objects are resolved by module name, and most queries and commands try the first device, then
 * the second, then fall back to a default. Arrival, removal, ID-read, mapping and E84 hand-off
 * callbacks drive the transfer, ID, slot-map, access and association machines, while
 * ProceedWithCarrier, CarrierRecreate, CancelCarrier and CarrierRelease check those machines'
 * states before acting on the hardware. The machines exist only after Init, which the constructor
 * calls once the devices are wired.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;
using Torrozo.Core.Common;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.Device.Unit;
using Torrozo.Core.RT.DataCenter;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.Jobs;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.SubstrateTrackings;
using MIDEVO.Framework.FA.Core.E87FA;
using Torrozo.Core.RT.Device;
using Torrozo.Core.Util;
using Torrozo.Sorter.Common;

namespace FACore.E87FA
{
    public class CarrierOnLPObject : IE87CallBack, IE84Provider
    {
        /// <summary>
        /// Seven state machines, each created in Init with the name "LP{PortID}" and this object as
        /// owner; the Get*Status methods below read their current states back and cast them to the
        /// public enums.
        /// </summary>
        E87_LoadPortTransferStateMachine m_LPStateMachine;
        E87_AccessModeStataMachine m_LPAccessModeMachine;
        E87_LPAssociationStateMachine m_LPAssociationStateMachine;
        E87_LPReservationStateMachine m_LPReservationStateMachine;
        E87_AccessStateMachine m_accessStatemachine;
        E87_SlotMapStateMachine m_slotMapStatemachine;
        E87_CarrierIDStateMachine m_carrierIDStatemachine;

        /// <summary>
        /// Only EqpBased makes ProceedWithCarrier reject a carrier whose ID differs from the one
        /// the device reports; any other mode skips that comparison.
        /// </summary>
        public VerifyMode CarrierIDVerifyMode { get; set; } = VerifyMode.EqpBased;

        /// <summary>
        /// Both device references can be set at once; most members check m_loadportDevice first and
        /// return early, so it takes precedence wherever both are found.
        /// </summary>
        private LoadPort m_loadportDevice = null;
        private LoadPortBaseDevice m_loadportBaseDevice = null;

        /// <summary>
        /// Whether to issue a carrier ID read by itself after arrival or load: false whenever the
        /// LoadPort device exists, the base device's flag when only that exists, and true when
        /// neither was found.
        /// </summary>
        bool m_AutoReadID
        {
            get
            {
                if (m_loadportDevice != null) return false;
                if (m_loadportBaseDevice != null) return m_loadportBaseDevice.IsAutoReadCarrierID;
                return true;
            }
        }
        /// <summary>
        /// Reports the bypass flag of whichever device is found first; false with no device.
        /// </summary>
        public bool BypassCID
        {
            get
            {
                if (m_loadportDevice != null) return m_loadportDevice.IsBypassCarrierIDReader;
                if (m_loadportBaseDevice != null) return m_loadportBaseDevice.IsBypassCarrierIDReader;
                return false;
            }
        }

        public readonly int PortID;
        /// <summary>
        /// Resolves the devices by casting the port number to ModuleName and using its name as the
        /// device key, and registers this object as LPCallBack on each one found.
        /// </summary>
        public CarrierOnLPObject(int lpid)
        {
            PortID = lpid;
            m_loadportDevice = DEVICE.GetDevice<LoadPort>($"{(ModuleName)PortID}");
            if (m_loadportDevice != null) m_loadportDevice.LPCallBack = this;
            m_loadportBaseDevice = DEVICE.GetDevice<LoadPortBaseDevice>($"{(ModuleName)PortID}");
            if (m_loadportBaseDevice != null) m_loadportBaseDevice.LPCallBack = this;
            // Runs after the callbacks are registered, so the state machine fields stay null until
            // Init returns.
            Init();

        }

        /// <summary>
        /// Builds every machine first and only then initializes them in the same order, so each
        /// machine exists before any of them is initialized; it then registers four operator
        /// commands for this port.
        /// </summary>
        public void Init()
        {
            m_LPStateMachine = new E87_LoadPortTransferStateMachine($"LP{PortID}", this);
            m_LPAssociationStateMachine = new E87_LPAssociationStateMachine($"LP{PortID}", this);
            m_LPAccessModeMachine = new E87_AccessModeStataMachine($"LP{PortID}", this);
            m_LPReservationStateMachine = new E87_LPReservationStateMachine($"LP{PortID}", this);
            m_accessStatemachine = new E87_AccessStateMachine($"LP{PortID}", this);
            m_slotMapStatemachine = new E87_SlotMapStateMachine($"LP{PortID}", this);
            m_carrierIDStatemachine = new E87_CarrierIDStateMachine($"LP{PortID}", this);
            m_LPStateMachine.Initialize();
            m_LPAssociationStateMachine.Initialize();
            m_LPAccessModeMachine.Initialize();
            m_LPReservationStateMachine.Initialize();
            m_accessStatemachine.Initialize();
            m_slotMapStatemachine.Initialize();
            m_carrierIDStatemachine.Initialize();

            // SetManual and SetAMHS go through SetAccessMode, so the E84 busy check applies, but
            // the handlers return true even when that call refuses the change.
            OP.Subscribe($"{(ModuleName)PortID}.SetManual", (string cmd, object[] param) =>
            {
                SetAccessMode(false);
                return true;
            });
            OP.Subscribe($"{(ModuleName)PortID}.SetAMHS", (string cmd, object[] param) =>
            {
                SetAccessMode(true);
                return true;
            });
            // SetInService and SetOutService post the ready-to-load or out-of-service event to the
            // transfer machine.
            OP.Subscribe($"{(ModuleName)PortID}.SetInService", (string cmd, object[] param) =>
            {
                SetLPtransferInService(true);
                return true;
            });
            OP.Subscribe($"{(ModuleName)PortID}.SetOutService", (string cmd, object[] param) =>
            {
                SetLPtransferInService(false);
                return true;
            });
        }

        /// <summary>
        /// Converts the device's slot map string into a SECS list with one byte item per character,
        /// so its length follows the string's length.
        /// </summary>
        internal FabConnect.SecsGemInterface.Common.SECsDataItem GetE87SlotMap()
        {
            string retSlotMap = "";
            if (m_loadportDevice != null) retSlotMap = m_loadportDevice.SlotMap;
            // Unlike most members, the base device is read second here, so its result replaces the
            // LoadPort map when both devices exist.
            if (m_loadportBaseDevice != null) retSlotMap = m_loadportBaseDevice.CurrentSlotMapResult;

            FabConnect.SecsGemInterface.Common.SECsDataItem Item = new FabConnect.SecsGemInterface.Common.SECsDataItem(FabConnect.SecsGemInterface.Common.SECsFormat.List);
            // Characters map '0'→1, '1'→3, '2'→4, '3'→5 and anything else →0; for example "0120"
            // becomes the bytes 1, 3, 4, 1, and an empty string gives an empty list.
            foreach (char c in retSlotMap)
            {
                if (c == '0')
                {
                    Item.Add("Slot", 1, FabConnect.SecsGemInterface.Common.SECsFormat.Byte);
                }
                else if (c == '1')
                {
                    Item.Add("Slot", 3, FabConnect.SecsGemInterface.Common.SECsFormat.Byte);
                }
                else if (c == '2')
                {
                    Item.Add("Slot", 4, FabConnect.SecsGemInterface.Common.SECsFormat.Byte);
                }
                else if (c == '3')
                {
                    Item.Add("Slot", 5, FabConnect.SecsGemInterface.Common.SECsFormat.Byte);
                }
                else
                {
                    Item.Add("Slot", 0, FabConnect.SecsGemInterface.Common.SECsFormat.Byte);
                }
            }
            return Item;
        }






        /// <summary>
        /// Six plain flags that this class never sets, except for Reset clearing them.
        /// </summary>
        public bool IsFull { get; set; }
        public bool IsWaitUnload { get; set; }
        public bool IsUnloading { get; set; }
        public bool IsWaitMapping { get; set; }
        public bool IsWaitLoad { get; set; }
        public bool IsLoading { get; set; }
        /// <summary>
        /// Carrier type text from whichever device is found first; an empty string with no device.
        /// </summary>
        public string CarrierInfoType
        {
            get
            {
                if (m_loadportDevice != null) return m_loadportDevice.InfoPadCarrierType;
                if (m_loadportBaseDevice != null) return m_loadportBaseDevice.SpecCarrierType;
                return "";
            }
        }
        /// <summary>
        /// Sets all six flags above back to false.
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
        /// Always reports an installed ID reader, whatever the devices are.
        /// </summary>
        public bool IsCarrierIDInstalled()
        {
            return true;
        }
        /// <summary>
        /// For the LoadPort device both NoInit and Init count as not homed; for the base device
        /// only NO_INIT does. With no device this returns false.
        /// </summary>
        public bool IsHomed()
        {
            if (m_loadportDevice != null) return m_loadportDevice.State != DeviceState.NoInit && m_loadportDevice.State != DeviceState.Init;
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.CurrentState != LoadPortStateEnum.NO_INIT;
            return false;
        }
        /// <summary>
        /// The LoadPort device counts as empty only when both placement and presence are off, while
        /// the base device checks placement only. With no device the port is reported as not empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (m_loadportDevice != null) return !m_loadportDevice.IsPlacement && !m_loadportDevice.IsPresent;
            if (m_loadportBaseDevice != null) return !m_loadportBaseDevice.IsPlacement;
            return false;
        }
        public bool IsCarrierPlacement()
        {
            if (m_loadportDevice != null) return m_loadportDevice.IsPlacement;
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.IsPlacement;
            return false;
        }
        /// <summary>
        /// Returns the ID the device currently holds; CarrierRecreate and ProceedWithCarrier
        /// overwrite it through ProceedSetCarrierID.
        /// </summary>
        public string GetCarrierID()
        {
            if (m_loadportDevice != null) return m_loadportDevice.CarrierId;
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.CarrierId;
            return "";
        }
        /// <summary>
        /// Arrival callback: in Manual mode it starts the load in the transfer machine and, if
        /// auto-read applies, requests an ID read; in Auto mode the E84 callbacks do that instead.
        /// The access machine is reset in every mode.
        /// </summary>
        public void CarrierArrive()
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Manual)
            {
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.START_LOAD);
                if (m_AutoReadID) ReadCarrierID();
            }
            m_accessStatemachine.CheckToPostMessage((int)EV_E87CarrierAccessing.RESET, null);
        }
        /// <summary>
        /// The read result only advances the ID machine; the carrierID argument is not passed on.
        /// </summary>
        public void CarrierIDReadSuccess(string carrierID)
        {
            m_carrierIDStatemachine.CheckToPostMessage((int)EV_E87CarrierIDStatus.ID_READ);
        }
        public void CarrierIDReadFail()
        {
            m_carrierIDStatemachine.CheckToPostMessage((int)EV_E87CarrierIDStatus.ID_READ_FAILED);
        }
        public void LoadportError(string errorcode)
        {
        }
        /// <summary>
        /// Removal callback: in Manual mode it moves the transfer machine to ready-to-unload, waits
        /// for it to become blocked, then reports the carrier removed; in every mode the slot-map,
        /// ID, access and association machines are then reset.
        /// </summary>
        public void CarrerRemove(string carrierID)
        {
            if (m_LPAccessModeMachine.LPaccessmode == AccessMode.Manual)
            {
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.READY_TO_UNLOAD);

                // Polls up to 100 times at 10 ms, about one second, blocking the caller;
                // CARRIER_REMOVED is posted whether or not TRANSFER_BLOCKED was reached.
                int nUnloadWait = 0;
                while (GetTransferState() != LPTransferState.TRANSFER_BLOCKED && nUnloadWait < 100)
                {
                    Thread.Sleep(10);
                    nUnloadWait++;
                }
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.CARRIER_REMOVED);

            }
            m_slotMapStatemachine.CheckToPostMessage((int)EV_E87SlotMapStatus.IDLE, null);
            m_carrierIDStatemachine.CheckToPostMessage((int)EV_E87CarrierIDStatus.ID_NOT_READ);
            m_accessStatemachine.CheckToPostMessage((int)EV_E87CarrierAccessing.IN_NON_ACCESS);
            m_LPAssociationStateMachine.CheckToPostMessage((int)EV_E87LP_ASSOCIATION.RESET);
        }
        /// <summary>
        /// Host command to accept a carrier: the checks run in order and the first failing one sets
        /// reason and returns false. On success the host ID is written to the device, and the ID
        /// machine is moved to verification OK.
        /// </summary>
        public bool ProceedWithCarrier(string carrierID, FACarrier cobj, out string reason)
        {
            reason = "";
            if (!IsCarrierPlacement())
            {
                reason = "No foup arrived";
                return false;
            }
            // The transfer machine must be TRANSFER_BLOCKED, meaning the carrier is held on the
            // port waiting for a decision.
            if (!(GetTransferState() == LPTransferState.TRANSFER_BLOCKED))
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
            // When both ID and slot map are already verified there is nothing left to do, and the
            // call is refused with that text rather than treated as success.
            if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && GetSlotMapStatus() == SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
            {
                reason = "all State is verify OK";
                return false;
            }
            // In EqpBased mode the host ID must equal the device's ID; in other modes the device
            // ID is replaced below instead.
            if (carrierID != GetCarrierID() && CarrierIDVerifyMode == VerifyMode.EqpBased)
            {
                reason = "Carrier ID not match";
                return false;
            }
            if (m_loadportDevice != null)
            {
                if (m_loadportDevice.CarrierId != carrierID)
                    m_loadportDevice.ProceedSetCarrierID(carrierID);
                // ID status is read before ID_VERIFICATION_OK is posted at the end, so content-map
                // copying only happens on a call made after the ID was already verified, with the
                // slot map not yet verified.
                if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && m_loadportDevice.IsMapped)
                {
                    if (cobj.Content_Map != null && cobj.Content_Map.Count > 0)
                    {
                        var lswafer = WaferManager.Instance.GetWafers((ModuleName)PortID);
                        // Updates are bounded by both the host content map and the tracked slots;
                        // for example, with 25 map entries and 25 slots of which slots 3 and 7 are
                        // empty, 23 slots get a substrate and lot ID.
                        int slotCount = lswafer == null ? 0 : lswafer.Length;
                        for (var unLocation = 0; unLocation < cobj.Content_Map.Count && unLocation < slotCount; unLocation++)
                        {
                            // Empty slots are skipped, so host IDs are attached only to wafers the
                            // tracker already holds.
                            if (lswafer[unLocation].IsEmpty)
                                continue;

                            WaferManager.Instance.UpdateWaferId((ModuleName)PortID, unLocation, cobj.Content_Map[unLocation].SubstrateID);
                            WaferManager.Instance.UpdateWaferLotId((ModuleName)PortID, unLocation, cobj.Content_Map[unLocation].LotID);
                        }
                    }

                    // Posted only after copying, so the slot-map machine advances once the wafer
                    // IDs are in place.
                    m_slotMapStatemachine.CheckToPostMessage((int)EV_E87SlotMapStatus.WAITING_STABILIZE);
                }
            }
            // Not an else branch: when both devices exist, both get the ID and both may copy the
            // content map.
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.CarrierId != carrierID)
                    m_loadportBaseDevice.ProceedSetCarrierID(carrierID);
                if (GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK && m_loadportBaseDevice.IsMapped)
                {
                    if (cobj.Content_Map != null && cobj.Content_Map.Count > 0)
                    {
                        var lswafer = WaferManager.Instance.GetWafers((ModuleName)PortID);
                        int slotCount = lswafer == null ? 0 : lswafer.Length;
                        for (var unLocation = 0; unLocation < cobj.Content_Map.Count && unLocation < slotCount; unLocation++)
                        {
                            if (lswafer[unLocation].IsEmpty)
                                continue;

                            WaferManager.Instance.UpdateWaferId((ModuleName)PortID, unLocation, cobj.Content_Map[unLocation].SubstrateID);
                            WaferManager.Instance.UpdateWaferLotId((ModuleName)PortID, unLocation, cobj.Content_Map[unLocation].LotID);
                        }
                    }

                    m_slotMapStatemachine.CheckToPostMessage((int)EV_E87SlotMapStatus.WAITING_STABILIZE);
                }
            }
            // Reached on every success path, even when neither device exists.
            m_carrierIDStatemachine.CheckToPostMessage((int)EV_E87CarrierIDStatus.ID_VERIFICATION_OK);
            return true;
        }

        /// <summary>
        /// Host command to restart ID handling for a placed carrier; it is allowed only in
        /// READY_TO_LOAD, unlike ProceedWithCarrier, which needs TRANSFER_BLOCKED.
        /// </summary>
        public bool CarrierRecreate(string carrierID, out string reason)
        {
            reason = "";
            if (!IsCarrierPlacement())
            {
                reason = "No foup arrived";
                return false;
            }
            if (!(GetTransferState() == LPTransferState.READY_TO_LOAD))
            {
                reason = "Transfer State is " + GetTransferState().ToString();
                return false;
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
            // The ID and slot-map machines are set to their recreate state before the transfer
            // machine resumes, and a new ID read follows when auto-read applies.
            m_carrierIDStatemachine.CheckToPostMessage((int)EV_E87CarrierIDStatus.ID_RECREATE);
            m_slotMapStatemachine.CheckToPostMessage((int)EV_E87SlotMapStatus.RECREATE);
            m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.RESUME);
            if(m_AutoReadID) ReadCarrierID();
            return true;
        }

        /// <summary>
        /// Host command to reject the carrier: it is refused unless a carrier is placed, transfer
        /// is blocked and no access is in progress. It then terminates ID and slot-map verification
        /// and starts removing the carrier.
        /// </summary>
        public bool CancelCarrier(out string reason)
        {
            reason = "";
            if (!IsCarrierPlacement())
            {
                reason = "No foup arrived";
                return false;
            }
            if (!(GetTransferState() == LPTransferState.TRANSFER_BLOCKED ))
            {
                reason = "Transfer State is " + GetTransferState().ToString();
                return false;
            }
            if (GetAccessStatus() == CarrierAccessingStatus.IN_ACCESS)
            {
                reason = "Access State is " + GetAccessStatus().ToString();
                return false;
            }
            // The terminate events are posted before any hardware action, so they stay in effect
            // even if the base-device wait below fails.
            m_carrierIDStatemachine.CheckToPostMessage((int)EV_E87CarrierIDStatus.TERMINATE_CID);
            m_slotMapStatemachine.CheckToPostMessage((int)EV_E87SlotMapStatus.TERMINATE_SM);
            if (m_loadportDevice != null)
            {
                // Results of Unload and Unclamp are not checked on this path; when undocked,
                // UNLOADING is posted after the optional unclamp.
                if (m_loadportDevice.DockState == FoupDockState.Docked) m_loadportDevice.Unload(out reason);
                else
                {
                    if (m_loadportDevice.ClampState == FoupClampState.Clamped)
                        m_loadportDevice.Unclamp(out reason);
                    m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.UNLOADING);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                // Waits for the base device to be ready, polling every 100 ms; ERROR or
                // TRANSFERBLOCKED end the wait at once with a reason.
                int tcount = 0;
                while (!m_loadportBaseDevice.IsReady())
                {
                    if (m_loadportBaseDevice.CurrentState == LoadPortStateEnum.ERROR)
                    {
                        reason = "LPIsError";
                        return false;
                    }
                    if (m_loadportBaseDevice.CurrentState == LoadPortStateEnum.TRANSFERBLOCKED)
                    {
                        reason = "TransferBlock";
                        return false;
                    }
                    Thread.Sleep(100);
                    tcount++;
                    // The count is checked after each sleep, so the call gives up after 201 polls,
                    // about 20 seconds.
                    if (tcount > 200)
                    {
                        reason = "LPNotReady";
                        return false;
                    }
                }
                // A docked carrier returns the Unload result directly; otherwise the method ends
                // with true whatever Unclamp returned.
                if (m_loadportBaseDevice.DockState == FoupDockState.Docked)
                {
                    return m_loadportBaseDevice.Unload(out reason);
                }
                else
                {
                    if (m_loadportBaseDevice.ClampState == FoupClampState.Clamped)
                    {
                        m_loadportBaseDevice.Unclamp(out reason);
                    }
                    m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.UNLOADING);
                }
            }
            return true;
        }







        /// <summary>
        /// The three access calls only post events to the access machine; CancelCarrier and
        /// CarrierRelease refuse to act while it is IN_ACCESS.
        /// </summary>
        public void StartAccessingLP()
        {
            m_accessStatemachine.CheckToPostMessage((int)EV_E87CarrierAccessing.IN_ACCESS);
        }
        public void StopAccessingLP()
        {
            m_accessStatemachine.CheckToPostMessage((int)EV_E87CarrierAccessing.ACCESS_COMPLETE_NOT_TRANSFERRED);
        }
        public void CompleteAccessingLP()
        {
            m_accessStatemachine.CheckToPostMessage((int)EV_E87CarrierAccessing.ACCESS_COMPLETE);
        }

        /// <summary>
        /// Releases the carrier by undocking if docked, otherwise unclamping if clamped, and
        /// returns that operation's result. If neither applies on any device, it returns false with
        /// "LoadPort state unmatch".
        /// </summary>
        public bool CarrierRelease(out string reason)
        {
            reason = "";
            if (GetAccessStatus() == CarrierAccessingStatus.IN_ACCESS)
            {
                reason = "Access State is " + GetAccessStatus().ToString();
                return false;
            }
            if (m_loadportDevice != null)
            {
                // For the LoadPort device, if it is neither docked nor clamped, the code falls
                // through to the base-device check and then to the failure return.
                if (m_loadportDevice.DockState == FoupDockState.Docked) return m_loadportDevice.Unload(out reason);
                if (m_loadportDevice.ClampState == FoupClampState.Clamped) return m_loadportDevice.Unclamp(out reason);
            }
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.DockState == FoupDockState.Docked)
                {
                    return m_loadportBaseDevice.Unload(out reason);
                }
                else
                {
                    if (m_loadportBaseDevice.ClampState == FoupClampState.Clamped)
                        return m_loadportBaseDevice.Unclamp(out reason);
                }
            }
            reason = "LoadPort state unmatch";
            return false;
        }
        /// <summary>
        /// Mapping result callback: the slot-map machine is marked verified, unless the base device
        /// exists and reports no placement, in which case the call is ignored. The carrierID and
        /// slotmap arguments are not used.
        /// </summary>
        public void MappingComplete(string carrierID,  string slotmap)
        {
            if (m_loadportBaseDevice != null&&!m_loadportBaseDevice.IsPlacement ) return;

            m_slotMapStatemachine.CheckToPostMessage((int)EV_E87SlotMapStatus.VERIFICATION_OK);
        }

        /// <summary>
        /// Raw slot map string, with the LoadPort device taking precedence here, unlike
        /// GetE87SlotMap.
        /// </summary>
        public string GetSlotMap()
        {
            if (m_loadportDevice != null) return m_loadportDevice.SlotMap;
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.CurrentSlotMapResult;
            return "";
        }
        public LPTransferState GetTransferState()
        {
            return m_LPStateMachine.TransferState;
        }
        public LPAccessMode GetAccessMode()
        {
            return m_LPAccessModeMachine.LPaccessmode;
        }
        public LPReservedState GetReservedState()
        {
            return m_LPReservationStateMachine.CurrentReserveState;
        }
        public SlotMapStatus GetSlotMapStatus()
        {
            return (SlotMapStatus)m_slotMapStatemachine.CarrierSlotMapState;
        }
        public CarrierIDStatus GetCarrierIDStatus()
        {
            return (CarrierIDStatus)m_carrierIDStatemachine.CarrierIDState;
        }
        public CarrierAccessingStatus GetAccessStatus()
        {
            return (CarrierAccessingStatus)m_accessStatemachine.CarrierAccessState;
        }
        public LP_CAR_AssociationState GetAssociationStatus()
        {
            return (LP_CAR_AssociationState)m_LPAssociationStateMachine.LPCarrierAssocationState;
        }
        /// <summary>
        /// true requests Manual→Auto and false Auto→Manual, returning what the access-mode
        /// machine's CheckToPostMessage returns.
        /// </summary>
        public bool SetAccessMode(bool value)
        {
            if (m_loadportBaseDevice != null)
            {
                if (m_loadportBaseDevice.LPE84Callback != null)
                {
                    // While the base device's E84 hand-off is in any state other than Idle or NA,
                    // the change is refused and false is returned; without an E84 callback, no
                    // check is made.
                    if (m_loadportBaseDevice.LPE84Callback.GetCurrentE84State() != IOE84Passive.E84State.Idle  && m_loadportBaseDevice.LPE84Callback.GetCurrentE84State() != IOE84Passive.E84State.NA) return false;//check e84 work
                }
            }
            if (value) return m_LPAccessModeMachine.CheckToPostMessage((int)EV_E87AccessMode.MANUAL_TO_AUTO);
            else return m_LPAccessModeMachine.CheckToPostMessage((int)EV_E87AccessMode.AUTO_TO_MANUAL);
        }
        /// <summary>
        /// true posts ready-to-load and false posts out-of-service to the transfer machine.
        /// </summary>
        public void SetLPtransferInService(bool value)
        {
            if (value) m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.SET_2_READY_TO_LOAD);
            else m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.SET_2_OUT_OF_SERVICE);
        }

        /// <summary>
        /// Like every E84 callback in this class, this is ignored unless the access-mode machine is
        /// in Auto; Manual transfers are driven by CarrierArrive and CarrerRemove instead.
        /// </summary>
        public void OnE84HandoffStart(bool isload)
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto) return;

            if (isload)
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.START_LOAD);
            else
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.START_UNLOAD);
        }
        /// <summary>
        /// A completed load only triggers an ID read, which happens only if auto-read applies; a
        /// completed unload advances the transfer machine.
        /// </summary>
        public void OnE84HandoffComplete(bool isload)
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto) return;

            if (isload)
            {
                if(m_AutoReadID)
                    ReadCarrierID();
            }
            else
            {
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.UNLOAD_COMPLETE);
            }
        }
        public void E84LoadComplete()
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto) return;
            if (m_AutoReadID)
                ReadCarrierID();
        }
        public void E84LoadStart()
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto) return;

            m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.START_LOAD);
        }
        public void E84UnloadStart()
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto) return;

            m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.START_UNLOAD);
        }
        public void E84UnloadComplte()
        {
            if (m_LPAccessModeMachine.LPaccessmode != AccessMode.Auto) return;

            m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.UNLOAD_COMPLETE);
        }

        /// <summary>
        /// START_UNLOAD is posted only while the transfer machine is in READY_TO_LOAD; in any other
        /// state the call does nothing.
        /// </summary>
        public void LoadComplete()
        {
            if(m_LPStateMachine.TransferState == LPTransferState.READY_TO_LOAD)
                m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.START_UNLOAD);
        }
        /// <summary>
        /// Posts the undock-complete event unconditionally, leaving any state check to the transfer
        /// machine.
        /// </summary>
        public void UnloadComplete()
        {
            m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.UNDOCK_COMPLETE);
        }

        public void E84LoadError(string errorcode)
        {
        }
        public void E84UnloadError(string errorcode)
        {
        }
        public void E84Retry()
        {
        }
        /// <summary>
        /// Homing completion moves the transfer machine out of its initial state.
        /// </summary>
        public void OnLPHomed()
        {
            m_LPStateMachine.CheckToPostMessage((int)EV_E87LoadPortState.INIT_COMPLETE);
        }

        /// <summary>
        /// Reflects access mode on the hardware, with true meaning Auto: the LoadPort device gets
        /// its Auto and Manual lamps switched, and the base device is asked to change mode, with
        /// the reason discarded.
        /// </summary>
        public void SetLPAccessMode(bool accessmode)
        {
            if (m_loadportDevice != null)
            {
                if (accessmode)
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_Auto, IndicatorState.On);
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_Manual, IndicatorState.Off);
                }
                else
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_Auto, IndicatorState.Off);
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_Manual, IndicatorState.On);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                string reason;
                m_loadportBaseDevice.ChangeAccessMode(accessmode, out reason);
            }
        }
        /// <summary>
        /// Outside Auto mode the E84 signal is made unavailable and the method returns at once,
        /// which also skips the base device when the LoadPort device exists.
        /// </summary>
        public void SetE84RTUL(LPTransferState state)
        {
            string reason;
            if (m_loadportDevice != null)
            {
                if (GetAccessMode() != LPAccessMode.Auto)
                {
                    m_loadportDevice.SetE84Unavailable(out reason);
                    return;
                }
                // Both ready states make the signal available; any other state leaves the E84
                // signal as it was.
                if (state == LPTransferState.READY_TO_UNLOAD)
                {
                    m_loadportDevice.SetE84Available(out reason);
                }
                else if (state == LPTransferState.READY_TO_LOAD)
                {
                    m_loadportDevice.SetE84Available(out reason);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                if (GetAccessMode() != LPAccessMode.Auto)
                {
                    m_loadportBaseDevice.SetE84Unavailable(out reason);
                    return;
                }
                if (state == LPTransferState.READY_TO_UNLOAD)
                {
                    m_loadportBaseDevice.SetE84Available(out reason);
                }
                else if (state == LPTransferState.READY_TO_LOAD)
                {
                    m_loadportBaseDevice.SetE84Available(out reason);
                }
            }
        }
        /// <summary>
        /// The signal is available only when the avaible argument is true and the port is ready to
        /// load or unload; in every other case it is set unavailable.
        /// </summary>
        public void SetE84HandOff(bool avaible)
        {
            string reason;
            if (m_loadportDevice != null)
            {
                if (avaible && (GetTransferState() == LPTransferState.READY_TO_UNLOAD || GetTransferState() == LPTransferState.READY_TO_LOAD)) m_loadportDevice.SetE84Available(out reason);
                else m_loadportDevice.SetE84Unavailable(out reason);
            }
            if (m_loadportBaseDevice != null)
            {
                if (avaible && (GetTransferState() == LPTransferState.READY_TO_UNLOAD || GetTransferState() == LPTransferState.READY_TO_LOAD)) m_loadportBaseDevice.SetE84Available(out reason);
                else m_loadportBaseDevice.SetE84Unavailable(out reason);
            }
        }
        /// <summary>
        /// The right PIO lamp marks ready-to-unload and the left marks ready-to-load; any other
        /// state turns both off.
        /// </summary>
        public void SetLightRTLUL(LPTransferState state)
        {
            if (m_loadportDevice != null)
            {
                if (state == LPTransferState.READY_TO_UNLOAD)
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_PIO_Right, IndicatorState.On);
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_PIO_Left, IndicatorState.Off);
                }
                else if (state == LPTransferState.READY_TO_LOAD)
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_PIO_Right, IndicatorState.Off);
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_PIO_Left, IndicatorState.On);
                }
                else
                {
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_PIO_Right, IndicatorState.Off);
                    m_loadportDevice.SetIndicator(IndicatorType.Indicator_PIO_Left, IndicatorState.Off);
                }
            }
            if (m_loadportBaseDevice != null)
            {
                if (state == LPTransferState.READY_TO_UNLOAD)
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Indicator_PIO_Right, IndicatorState.On);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Indicator_PIO_Left, IndicatorState.Off);
                }
                else if (state == LPTransferState.READY_TO_LOAD)
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Indicator_PIO_Right, IndicatorState.Off);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Indicator_PIO_Left, IndicatorState.On);
                }
                else
                {
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Indicator_PIO_Right, IndicatorState.Off);
                    m_loadportBaseDevice.SetIndicator(IndicatorType.Indicator_PIO_Left, IndicatorState.Off);
                }
            }
        }
        /// <summary>
        /// Starts an ID read on whichever device is found first; the LoadPort reason text is
        /// discarded. Returns false with no device.
        /// </summary>
        public bool ReadCarrierID()
        {
            if (m_loadportDevice != null)
            {
                string reason;
                return m_loadportDevice.ReadRfId(out reason);
            }
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.ReadCarrierID();
            return false;
        }
        /// <summary>
        /// The LoadPort device ignores the page arguments and does a plain RFID read; only the base
        /// device uses them.
        /// </summary>
        public bool ReadCarrierID(int startpage, int length, out string reason)
        {
            reason = "";
            if (m_loadportDevice != null) return m_loadportDevice.ReadRfId(out reason);
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.ReadCarrierID(startpage, length);
            reason = "";
            return false;
        }
        /// <summary>
        /// Only the base device supports this lookup; with only the LoadPort device, it returns
        /// false with empty outputs.
        /// </summary>
        public bool GetCarrierID(int startpage, int length, string tagid, out string carrierId, out string reason)
        {
            reason = "";
            carrierId = "";
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.GetCarrierID(startpage, length, tagid, out carrierId);
            return false;
        }
        /// <summary>
        /// tagid is passed only to the base device; the LoadPort write uses the page arguments
        /// alone.
        /// </summary>
        public bool WriteCarrierID(string carrierid, int startpage, int length, string tagid, out string reason)
        {
            if (m_loadportDevice != null) return m_loadportDevice.WriteRfid(carrierid, startpage, length, out reason);
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.WriteCarrierID(carrierid, startpage, length, tagid, out reason);
            reason = "";
            return false;
        }
        public bool UnClamp(out string reason)
        {
            if (m_loadportDevice != null) return m_loadportDevice.Unclamp(out reason);
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.Unclamp(out reason);
            reason = "";
            return false;
        }
        /// <summary>
        /// The LoadPort device loads directly, while the base device first waits for readiness with
        /// the same 100 ms polling and about 20-second limit as CancelCarrier.
        /// </summary>
        public bool Load(out string reason)
        {
            if (m_loadportDevice != null) return m_loadportDevice.FALoad(out reason);
            if (m_loadportBaseDevice != null)
            {
                int tcount = 0;
                while (!m_loadportBaseDevice.IsReady())
                {
                    if (m_loadportBaseDevice.CurrentState == LoadPortStateEnum.ERROR)
                    {
                        reason = "LPIsError";
                        return false;
                    }
                    if (m_loadportBaseDevice.CurrentState == LoadPortStateEnum.TRANSFERBLOCKED)
                    {
                        reason = "TransferBlock";
                        return false;
                    }
                    Thread.Sleep(100);
                    tcount++;
                    if (tcount > 200)
                    {
                        reason = "LPNotReady";
                        return false;
                    }
                }
                return m_loadportBaseDevice.Load(out reason);
            }
            reason = "";
            return false;
        }
        /// <summary>
        /// Unloads on the first device found; with no device it returns false and an empty reason.
        /// </summary>
        public bool Unload(out string reason)
        {
            if (m_loadportDevice != null) return m_loadportDevice.Unload(out reason);
            if (m_loadportBaseDevice != null) return m_loadportBaseDevice.Unload(out reason);
            reason = "";
            return false;
        }

    }
}
