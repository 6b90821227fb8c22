/*
 * Represents one load port for an E87 carrier-management interface. It owns four per-port state
 * machines (transfer, access mode, association and reservation), which Init builds and
 * initializes, and it holds the carrier now on the port. Host requests such as bind, carrier
 * notification, recreate, cancel, release and carrier-out are checked against the current carrier,
 * the controller's lookup of carriers on load ports, and the transfer or access state. Each
 * request is answered through a CMStatus that carries an acknowledge code and, for some
 * rejections, error entries. Equipment-side events (E84 handoff start and complete, carrier
 * arrival and removal) become messages posted to the state machines. Init also publishes the
 * port's states as data values named LP{PortId}.* and registers four operation commands that
 * change access mode and service state.
 */
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.FAControl;
using System;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.OperationCenter;
using FACore.Util;
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.Common.Equipment;
using Torrozo.Core.RT.DataCenter;

namespace FACore.E87FA
{
    /// <summary>
    /// Each instance is tied to one PortId. Every data name, command name and state machine name
    /// built in Init is derived from that number.
    /// </summary>
    public class FaLoadPort : IFALoadPort
    {
        #region Singleton

        public bool IsDefaultInservice { get; set; } = true;

        public FaLoadPort(int portId, FAJobController controller)
        {
            // PortId and _controller must be assigned before Init runs. Init passes both to each
            // state machine and uses PortId in every data and command name.
            PortId = portId;
            _controller = controller;
            Init();
        }
        #endregion

        #region Property

        /// <summary>
        /// This is the controller given at construction, used for release, carrier-out and carrier
        /// ID read and write. Duplicate-ID checks in BindCarrier, CarrierRecreate and
        /// CarrierNotification go through Singleton&lt;FAJobController&gt;.Instance instead of this
        /// field.
        /// </summary>
        private FAJobController _controller;

        FACarrier m_CurrentCarrier;

        private E87_LoadPortTransferStateMachine m_LPTransferStateMachine;
        private E87_AccessModeStateMachine m_LPAccessModeMachine;
        private E87_LPAssociationStateMachine m_LPAssociationStateMachine;
        private E87_LPReservationStateMachine m_LPReservationStateMachine;

        public FACarrier CurrentCarrier
        {
            get => m_CurrentCarrier;
            // Assigning a carrier also points its CurrentLoadPort back at this port. Assigning
            // null only clears the field and leaves the previous carrier's CurrentLoadPort as it
            // was.
            set
            {
                m_CurrentCarrier = value;
                if (m_CurrentCarrier != null)
                {
                    m_CurrentCarrier.CurrentLoadPort = this;
                }

            }
        }

        public bool IsBypassCID { get; set; }



        /// <summary>
        /// Only InformCarrierArrived (sets) and InformCarrierRemoved (clears) change this flag, and
        /// IsCarrierPlacement reports it as is. No state machine state feeds it.
        /// </summary>
        private bool IsPlaced { get; set; }


        public int CurrentCapacity { get; set; }
        /// <summary>
        /// access 自动
        /// </summary>
        public bool IsDefaultAccessAuto { get; set; }


        public bool IsReadyToUnload { get; set; }
        public bool bBindScenario { get; set; }

        internal void InformLoadStart()
        {
        }

        public SlotMapStatus[] CurrentSlotMap { get; set; }

        internal void InformLoadComplete()
        {
        }

        public int PortId { get; set; }

        internal void InformUnloadStart()
        {
        }

        internal void InformUnloadComplete()
        {
        }

        public E87_LoadPortTransferStateMachine LoadPortTransferStateMachine => m_LPTransferStateMachine;
        public E87_AccessModeStateMachine LPAccessModeMachine => m_LPAccessModeMachine;
        public E87_LPAssociationStateMachine LPAssociationStateMachine => m_LPAssociationStateMachine;
        public E87_LPReservationStateMachine LPReservationStateMachine => m_LPReservationStateMachine;

        /// <summary>
        /// These three getters cast the state enums to int, so callers receive the numeric codes of
        /// LPTransferState, AccessMode and LPReservationState rather than their names.
        /// </summary>
        public int GetTransferState()
        {
            return (int)LoadPortTransferStateMachine.TransferState;
        }
        public int GetAccessMode()
        {
            return (int)LPAccessModeMachine.LPaccessmode;
        }
        public int GetReservedState()
        {
            return (int)LPReservationStateMachine.CurrentReserveState;
        }

        /// <summary>
        /// The result depends only on the inform calls that set or clear IsPlaced, not on
        /// CurrentCarrier. A bound carrier with no arrival reported still reads as not placed.
        /// </summary>
        public bool IsCarrierPlacement()
        {
            return IsPlaced;
        }

        public void E84Error(string errorcode)
        {
        }

        public void Init()
        {
            // All four machines get the same name, for example "LP2" for PortId 2, together with
            // this port object and the controller.
            m_LPTransferStateMachine = new E87_LoadPortTransferStateMachine(string.Format("LP{0}", PortId), this, _controller);
            m_LPAssociationStateMachine = new E87_LPAssociationStateMachine(string.Format("LP{0}", PortId), this, _controller);
            m_LPAccessModeMachine = new E87_AccessModeStateMachine(string.Format("LP{0}", PortId), this, _controller);
            m_LPReservationStateMachine = new E87_LPReservationStateMachine(string.Format("LP{0}", PortId), this, _controller);

            // Each machine is initialized only after all four are constructed, and before any data
            // provider or command below can query or drive it.
            m_LPTransferStateMachine.Initialize();
            m_LPAssociationStateMachine.Initialize();
            m_LPAccessModeMachine.Initialize();
            m_LPReservationStateMachine.Initialize();

            // The three string values are subscribed every time, each reading the live state
            // through a Current* property. For port 1, LP1.AccessMode yields the enum member's
            // name.
            DATA.Subscribe(string.Format("LP{0}.AccessMode", PortId), () => this.CurrentAccessMode.ToString());
            DATA.Subscribe(string.Format("LP{0}.TransferState", PortId), () => this.CurrentTransferState.ToString());
            DATA.Subscribe(string.Format("LP{0}.ReserveState", PortId), () => this.CurrentReserveState.ToString());

            // Each value from here on is subscribed only when polling its name returns null, so an
            // existing provider under that name is kept rather than replaced.
            if (DATA.Poll(string.Format("LP{0}.intAccessMode", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.intAccessMode", PortId), () => { return (int)this.CurrentAccessMode; });

            if (DATA.Poll(string.Format("LP{0}.intTransferState",PortId)) == null)
            DATA.Subscribe(string.Format("LP{0}.intTransferState", PortId), () => { return (int)this.CurrentTransferState; });

            if (DATA.Poll(string.Format("LP{0}.intReserveState", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.intReserveState", PortId), () => { return (int)this.CurrentReserveState; });

            // With no carrier on the port, the int value falls back to SlotMapStatus.NO_STATE. The
            // access status and carrier ID status pairs below follow the same pattern with their
            // own NO_STATE members.
            if (DATA.Poll(string.Format("LP{0}.intSlotMapStatus", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.intSlotMapStatus", PortId), () => { return (int)(CurrentCarrier == null ? SlotMapStatus.NO_STATE : CurrentCarrier.SlotMapStateMachine.CarrierSlotMapState); });

            if (DATA.Poll(string.Format("LP{0}.SlotMapStatus",PortId)) == null)
            DATA.Subscribe(string.Format("LP{0}.SlotMapStatus",PortId), () => CurrentCarrier == null ? "Uknown" : CurrentCarrier.SlotMapStateMachine.CarrierSlotMapState.ToString());

            if (DATA.Poll(string.Format("LP{0}.intAccessStatus", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.intAccessStatus", PortId), () => { return (int)(CurrentCarrier == null ? AccessStatus.NO_STATE : CurrentCarrier.CarrierAccessingStateMachine.CarrierAccessState); });

            if (DATA.Poll(string.Format("LP{0}.AccessStatus", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.AccessStatus", PortId), () => CurrentCarrier == null ? "Uknown" : CurrentCarrier.CarrierAccessingStateMachine.CarrierAccessState.ToString());

            if (DATA.Poll(string.Format("LP{0}.intCarrierIDStatus", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.intCarrierIDStatus", PortId), () => { return (int)(CurrentCarrier == null ? CarrierIDStatus.NO_State : CurrentCarrier.CarrierIDStateMachine.CarrierIDState); });

            if (DATA.Poll(string.Format("LP{0}.CarrierIDStatus", PortId)) == null)
                DATA.Subscribe(string.Format("LP{0}.CarrierIDStatus", PortId), () => CurrentCarrier == null ? "Uknown" : CurrentCarrier.CarrierIDStateMachine.CarrierIDState.ToString());

            // Command names come from casting PortId to ModuleName, so each name is that enum
            // member's text followed by the suffix. Each handler ignores its arguments, discards
            // the reason and returns true even when the mode change is refused.
            OP.Subscribe(string.Format("{0}.SetManual", (ModuleName)PortId), (string cmd, object[] args) =>
            {
                string reason = "";
                SetAccessMode(AccessMode.Manual, out reason);
                return true;
            });
            OP.Subscribe(string.Format("{0}.SetAMHS", (ModuleName)PortId), (string cmd, object[] args) =>
            {
                string reason = "";
                SetAccessMode(AccessMode.Auto, out reason);
                return true;
            });
            // The service commands go through SetLPtransferInService, which posts the change
            // message without checking the current transfer state.
            OP.Subscribe(string.Format("{0}.SetInService", (ModuleName)PortId), (string cmd, object[] args) =>
            {
                string reason = "";
                SetLPtransferInService(ServiceStatus.IN_SERVICE, out reason);
                return true;
            });
            OP.Subscribe(string.Format("{0}.SetOutService", (ModuleName)PortId), (string cmd, object[] args) =>
            {
                string reason = "";
                SetLPtransferInService(ServiceStatus.OUT_OF_SERVICE, out reason);
                return true;
            });
        }

        /// <summary>
        /// This is an empty string, not null, when no carrier is on the port.
        /// </summary>
        public string CurrentCarrierID => CurrentCarrier != null ? CurrentCarrier.CarrierID : "";
        /// <summary>
        /// Assigned by BindCarrier before the carrier object is created.
        /// </summary>
        public string ReservedCarrierID { get; set; }
        public void Reset()
        {
        }
        #endregion

        #region FABOS Inform

        public bool InformTransferBlock()
        {
            // The result is whether the transfer machine accepted InserviceGoTransferBlock.
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.InserviceGoTransferBlock);
        }

        /// <summary>
        /// Posts In_TR only when the port is IN_SERVICE, then polls at most 10 times at 100 ms,
        /// so it waits about 1 s for TRANSFER_READY. If the state never arrives, the method still
        /// goes on and returns true.
        /// </summary>
        public bool InformTransferReady(bool isCarrierOn, string carrierID = "")
        {
            if (m_LPTransferStateMachine.TransferState == LPTransferState.IN_SERVICE)
            {
                m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.In_TR);
                int nCount = 0;
                while (m_LPTransferStateMachine.TransferState != LPTransferState.TRANSFER_READY && nCount < 10)
                {
                    System.Threading.Thread.Sleep(100);
                    nCount++;
                }
            }
            // These checks are separate ifs that each read the live state. A transition caused by
            // the post in one block can therefore make a later check true in the same call.
            if (m_LPTransferStateMachine.TransferState == LPTransferState.TRANSFER_READY)
            {
                if (isCarrierOn)
                    m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.TransferReadyWithCarrierOn);
                else
                    m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.TransferReadyWithCarrierOff);
            }
            if (m_LPTransferStateMachine.TransferState == LPTransferState.TRANSFER_BLOCKED)
            {
                // The carrier ID is passed to READY_TO_UNLOAD only from TRANSFER_BLOCKED.
                if (isCarrierOn)
                    m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.TransferReadyWithCarrierOn, carrierID);
                else
                    m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierRemoved);
            }

            return true;
        }

        /// <summary>
        /// This posts the same message as InformCarrierStartAccept and OnE84HandoffStart with a
        /// load, and it returns the machine's acceptance.
        /// </summary>
        public bool InformE84LoadStart()
        {
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.StartAcceptCarrier);
        }

        /// <summary>
        /// This posts only the transfer message. Unlike InformCarrierArrived, it leaves the
        /// reservation machine and IsPlaced untouched.
        /// </summary>
        public bool InformE84LoadComplete()
        {
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierArrived);
        }

        public bool InformCarrierStartAccept()
        {
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.StartAcceptCarrier);
        }

        public bool InformCarrierArrived()
        {
            // The placed flag is set even if the state machine rejects CarrierArrived. A
            // reservation ends with the arrival.
            m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierArrived);
            m_LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.CarrierArrived);
            IsPlaced = true;
            return true;
        }

        /// <summary>
        /// The 100 ms pause gives the machine time to handle the first CarrierArrived before the
        /// second is posted.
        /// </summary>
        public bool InformInternalCarrierArrived()
        {
            // The result is true whether or not either post is accepted.
            m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierArrived);
            System.Threading.Thread.Sleep(100);
            m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierArrived);

            return true;
        }

        public bool InformCarrierRemoved(bool isNeedTrigMsg)
        {
            if (isNeedTrigMsg)
            {
                // StartRemoveCarrier is posted only from READY_TO_UNLOAD. CarrierRemoved and the
                // association CarrierRemoved message are posted in every case.
                if (CurrentTransferState == LPTransferState.READY_TO_UNLOAD)
                {
                    m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.StartRemoveCarrier);
                }
                // The pause is taken even when StartRemoveCarrier was skipped, so with
                // isNeedTrigMsg this method always blocks the caller for about 100 ms.
                System.Threading.Thread.Sleep(100);
                m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierRemoved);
                m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CarrierRemoved);
            }
            // IsPlaced is cleared even when isNeedTrigMsg is false. A caller can therefore update
            // placement without driving any state machine.
            IsPlaced = false;
            return true;
        }

        /// <summary>
        /// This pair matches the E84 load pair: StartRemoveCarrier and then CarrierRemoved, each
        /// returning the transfer machine's acceptance.
        /// </summary>
        public bool InformE84UnloadStart()
        {
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.StartRemoveCarrier);
        }

        public bool InformE84UnloadComplete()
        {
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierRemoved);
        }

        public bool InformCancelCarrier()
        {
            // Only the transfer machine is told about the cancel. The carrier object and the
            // association machine are not changed here.
            return m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CancelCarrier);
        }

        /// <summary>
        /// Rejected with invalid state if the controller already reports this ID on a load port, or
        /// if this port already holds a carrier. On success the reserved ID is recorded, the
        /// association and reservation messages are posted, and only then is the carrier object
        /// created (by the carrier manager, as the port's carrier to come), given the host's
        /// properties and its ID marked not read.
        /// </summary>
        public bool BindCarrier(string carrierId, ThreadSafeList<Properties> properties, out CMStatus Status)
        {
            // The status starts as the "performed later by an event" acknowledge and is
            // overwritten only on rejection. Both rejections below add no error entry to
            // statusList.
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;

            FACarrier c;
            if (Singleton<FAJobController>.Instance.GetCarrierOnLoadPort(carrierId, out c))
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                return false;
            }

            // The duplicate-ID check runs first, so an ID already on any load port is refused
            // before this port's occupancy is considered.
            if(this.CurrentCarrier != null)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                return false;
            }

            ReservedCarrierID = carrierId;
            m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.Bind);
            m_LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.Bind);

            // Assigning through the property makes the new carrier's CurrentLoadPort this port
            // before its attributes are set.
            CurrentCarrier = FACarrierManager.Instance.CarrierCreate(carrierId, PortId);
            CurrentCarrier.UpdateCarrierAttrByService(properties);
            CurrentCarrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.BindOrCarrierNorification);

            return true;
        }

        /// <summary>
        /// Rejected unless the port holds a carrier whose ID matches carrierId. The association and
        /// reservation the bind made are cancelled with the carrier.
        /// </summary>
        public bool CancelBind(string carrierId, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            // String != is an ordinal, case-sensitive comparison, so "ab" does not match a carrier
            // bound as "AB". This rejection adds no error entry.
            if (CurrentCarrier == null || CurrentCarrier.CarrierID != carrierId)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                return false;
            }

            m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CancelCarrier);
            m_LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.CancelBind);
            // Terminate runs before the field is cleared. Assigning null through the property does
            // not touch the carrier's back-reference.
            CurrentCarrier.Terminate();
            CurrentCarrier = null;
            return true;
        }

        /// <summary>
        /// Only the presence of a carrier is checked. The carrierID argument is not compared with
        /// the current carrier's ID.
        /// </summary>
        public bool OnCarrierIDReadSuccess(string carrierID, out string reason)
        {
            reason = "";
            if (CurrentCarrier == null)
            {
                reason = "Carrier is null";
                return false;
            }
            m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CarrierIDreadWithoutBind);
            return true;
        }

        /// <summary>
        /// Checks run in order: ID on another port, then no carrier here, then transfer state not
        /// READY_TO_UNLOAD. For example, an ID known on port 2 is refused by port 1 with
        /// Unknown_object_instance. An ID known on this same port, or not known at all, passes the
        /// first check.
        /// </summary>
        public bool CarrierRecreate(string carrierID, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            FACarrier c;
            if (Singleton<FAJobController>.Instance.GetCarrierOnLoadPort(carrierID, out c))
            {
                if(c.CurrentLoadPort.PortId != PortId)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus err_1 = new ErrorStatus();
                    err_1.errorCode = ErrorCode.Unknown_object_instance;
                    err_1.errorText = ErrorCode.Unknown_object_instance.ToString().Replace('_', ' ');
                    Status.statusList.Add(err_1);
                    return false;
                }
            }

            if (CurrentCarrier == null)
            {
                // An empty port answers Cannot_perform_now with Material_Not_Received, which
                // differs from the Rejected_invalid_state used for the other two failures.
                Status.ack = CMAcknowledge.Cannot_perform_now;
                ErrorStatus err_1 = new ErrorStatus();
                err_1.errorCode = ErrorCode.Material_Not_Received;
                err_1.errorText = ErrorCode.Material_Not_Received.ToString().Replace('_', ' ');
                Status.statusList.Add(err_1);
                return false;
            }
            if (CurrentTransferState != LPTransferState.READY_TO_UNLOAD)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Command_not_valid_for_current_state;
                err.errorText = ErrorCode.Command_not_valid_for_current_state.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }

            // The new carrier is built directly with this port and the controller, not through
            // FACarrierManager as in BindCarrier, and it replaces the previous carrier object held
            // in the field.
            CurrentCarrier = new FACarrier(carrierID, _controller, this);

            // The carrier is told its ID was read as carrierID, and only then is ReAssociate
            // posted to the association machine.
            CurrentCarrier.OnCarrierIdRead(carrierID);
            m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.ReAssociate);

            return true;
        }

        /// <summary>
        /// The status starts as performed now. Failures come in order: no carrier, ID mismatch,
        /// carrier IN_ACCESS, transfer state other than TRANSFER_BLOCKED. A null carrierId skips
        /// the ID comparison, so any carrier on the port can be cancelled.
        /// </summary>
        public bool CancelCarrierAtPort(out CMStatus Status, string carrierId = null)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            if (CurrentCarrier == null)
            {
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Parameters_improperly_specified;
                err.errorText = ErrorCode.Parameters_improperly_specified.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            if (carrierId != null && CurrentCarrier.CarrierID != carrierId)
            {
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Parameters_improperly_specified;
                err.errorText = ErrorCode.Parameters_improperly_specified.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }

            // A carrier being accessed is refused even when the transfer state would allow the
            // cancel.
            if (CurrentCarrier.CarrierAccessingStatus == AccessStatus.IN_ACCESS)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Action_can_not_be_performed_now;
                err.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            if (CurrentTransferState != LPTransferState.TRANSFER_BLOCKED)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Action_can_not_be_performed_now;
                err.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            // Only the carrier is told to cancel. No port state machine message is posted here.
            CurrentCarrier.CancelCarrier();
            return true;

        }

        /// <summary>
        /// A duplicate ID is answered with Invalid_command and Object_identifier_in_use. Unlike
        /// BindCarrier, this method posts no association or reservation message (the carrier's ID
        /// is marked not read as there), and the items argument is not read.
        /// </summary>
        public bool CarrierNotification(string carrierId, ThreadSafeList<Properties> properties, out CMStatus Status, SECsDataItem items)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;

            FACarrier c;
            if (Singleton<FAJobController>.Instance.GetCarrierOnLoadPort(carrierId, out c))
            {
                Status.ack = CMAcknowledge.Invalid_command;
                ErrorStatus err_1 = new ErrorStatus();
                err_1.errorCode = ErrorCode.Object_identifier_in_use;
                err_1.errorText = ErrorCode.Object_identifier_in_use.ToString().Replace('_', ' ');
                Status.statusList.Add(err_1);
                return false;
            }

            // An occupied port is refused with no error entry, unlike the duplicate-ID case above,
            // which adds Object_identifier_in_use.
            if (CurrentCarrier != null)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                return false;
            }

            CurrentCarrier = FACarrierManager.Instance.CarrierCreate(carrierId, PortId);
            CurrentCarrier.UpdateCarrierAttrByService(properties);
            CurrentCarrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.BindOrCarrierNorification);
            return true;
        }

        public bool CancelCarrierNotification(string carrierId, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            // Any mismatch or an empty port answers Unknown_object_instance. Unlike CancelBind, no
            // association or reservation message is posted before the carrier is terminated.
            if (CurrentCarrier == null || CurrentCarrier.CarrierID != carrierId)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Unknown_object_instance;
                err.errorText = ErrorCode.Unknown_object_instance.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            CurrentCarrier.Terminate();
            CurrentCarrier = null;

            return true;
        }

        public bool CarrierRelease(string carrierId, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            // A missing carrier and a mismatched ID both answer Invalid_data_or_argument with
            // Material_Not_Received.
            if (CurrentCarrier == null || CurrentCarrier.CarrierID != carrierId)
            {
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Material_Not_Received;
                err.errorText = ErrorCode.Material_Not_Received.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            if (CurrentCarrier.CarrierAccessingStatus == AccessStatus.IN_ACCESS)
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Command_not_valid_for_current_state;
                err.errorText = ErrorCode.Command_not_valid_for_current_state.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            // With a null _controller this step is skipped and the release is reported as
            // performed. When the controller refuses, the ack becomes Cannot_perform_now with an
            // error entry while the method still returns true, so callers must read Status.ack
            // rather than the return value.
            if(_controller != null && !_controller.InformReleaseCarrier(PortId))
            {
                Status.ack = CMAcknowledge.Cannot_perform_now;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Command_not_valid_for_current_state;
                err.errorText = ErrorCode.Command_not_valid_for_current_state.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return true;
            }
            Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            return true;
        }

        /// <summary>
        /// The portid argument is passed to the controller as given. It is not compared with this
        /// port's PortId and is not checked against CurrentCarrier.
        /// </summary>
        public bool Carrierout(string carrierId, int portid, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;

            if (!_controller.CarrierOutByID(carrierId, portid))
            {
                Status.ack = CMAcknowledge.Cannot_perform_now;
                ErrorStatus err = new ErrorStatus();
                err.errorCode = ErrorCode.Command_not_valid_for_current_state;
                err.errorText = ErrorCode.Command_not_valid_for_current_state.ToString().Replace('_', ' ');
                Status.statusList.Add(err);
                return false;
            }
            Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            return true;
        }

        /// <summary>
        /// These four properties read the state machines live on each call. Nothing is cached on
        /// the port.
        /// </summary>
        public LPTransferState CurrentTransferState
        {
            get { return m_LPTransferStateMachine.TransferState; }
        }

        public AccessMode CurrentAccessMode
        {
            get { return m_LPAccessModeMachine.LPaccessmode; }
        }

        public LPReservationState CurrentReserveState
        {
            get { return m_LPReservationStateMachine.CurrentReserveState; }
        }

        public LPAssociationState CurrentAssociationState
        {
            get { return m_LPAssociationStateMachine.CurrentCarrierAssocationState; }
        }

        /// <summary>
        /// A blocked transfer state refuses both modes with a reason. Any mode other than Auto or
        /// Manual returns false with an empty reason. Otherwise the result is whether the access
        /// mode machine accepted the message, which is posted as its int value.
        /// </summary>
        public bool SetAccessMode(AccessMode mode, out string reason)
        {
            reason = "";
            if (CurrentTransferState == LPTransferState.TRANSFER_BLOCKED)
            {
                reason = "Can't change when transfer block";
                return false;
            }
            if (mode == AccessMode.Auto)
                return m_LPAccessModeMachine.CheckToPostMessage((int)AccessModeMsg.GoAuto);
            else if (mode == AccessMode.Manual)
                return m_LPAccessModeMachine.CheckToPostMessage((int)AccessModeMsg.GoManual);
            else
                return false;
        }

        /// <summary>
        /// Every value other than IN_SERVICE posts ChangeServiceToOut. The method returns true and
        /// an empty reason whether or not the machine accepts the message.
        /// </summary>
        public bool SetLPtransferInService(ServiceStatus state, out string reason)
        {
            reason = "";
            if (state == ServiceStatus.IN_SERVICE)
                m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.ChangeServiceToIn);
            else
                m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.ChangeServiceToOut);
            return true;
        }

        /// <summary>
        /// The port ID is added and the paging arguments move to the end, in the order the
        /// controller's method takes them. The same holds for WriteCarrierID.
        /// </summary>
        public bool ReadCarrierID(int startpage, int length, out string carrierId, out string reason)
        {
            return _controller.InformReadCarrierID(PortId, out carrierId, out reason , startpage , length);
        }

        public bool WriteCarrierID(string carrierid, int startpage, int length, out string reason)
        {
            return _controller.InformWriteCarrierID(PortId, carrierid, out reason, startpage , length);
        }

        #endregion
        #region SemiControler Inform

        public bool OnMappingComplete(string _slotmap, out string reason)
        {
            reason = "";
            return true;
        }

        public bool OnCarrierIDReadFail(out string reason)
        {
            reason = "";
            return true;
        }

        public bool OnUnloadComplete(out string reason)
        {
            reason = "";
            return true;
        }

        public bool OnLoadComplete(out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// The association message is posted before the transfer message. Unlike
        /// InformCarrierArrived, this path leaves IsPlaced and the reservation machine unchanged.
        /// </summary>
        public bool OnCarrierArrived(out string reason)
        {
            reason = "";
            m_LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CarrierIDreadWithoutBind);
            m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierArrived);
            return true;
        }

        /// <summary>
        /// Only the carrier object is ended and cleared. No state machine message is posted and
        /// IsPlaced is not changed, and an empty port is accepted without error.
        /// </summary>
        public bool OnCarrierRemoved(out string reason)
        {
            if (CurrentCarrier != null)
            {
                CurrentCarrier.Terminate();
                CurrentCarrier = null;
            }

            reason = "";
            return true;
        }

        /// <summary>
        /// Manual access refuses with the reason "AccessManual" before any post. Here true means
        /// load (StartAcceptCarrier) and false means unload (StartRemoveCarrier). When the transfer
        /// machine refuses, the reason names its current state, for example
        /// "TransferStateInTRANSFER_BLOCKED".
        /// </summary>
        public bool OnE84HandoffStart(bool isLoadorUnload, out string reason)
        {
            reason = "";
            if (CurrentAccessMode == AccessMode.Manual)
            {
                reason = "AccessManual";
                return false;
            }
            bool result = true;
            if (isLoadorUnload)
                result = m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.StartAcceptCarrier);
            else
                result = m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.StartRemoveCarrier);
            if (!result)
            {
                reason = string.Format("TransferStateIn{0}", CurrentTransferState);
            }
            return result;
        }

        /// <summary>
        /// Same rules as handoff start, but posts CarrierArrived or CarrierRemoved.
        /// </summary>
        public bool OnE84HandoffComplete(bool isLoadorUnload, out string reason)
        {
            reason = "";
            if (CurrentAccessMode == AccessMode.Manual)
            {
                reason = "AccessManual";
                return false;
            }
            bool result = true;
            if (isLoadorUnload)
                result = m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierArrived);
            else
                result = m_LPTransferStateMachine.CheckToPostMessage(LPTransferStateMsg.CarrierRemoved);
            if (!result)
            {
                reason = string.Format("TransferStateIn{0}", CurrentTransferState);
            }
            return result;
        }

        public bool OnE84HandoffTimeout(bool isLoadorUnload, string tNo, out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// The operation command handlers registered in Init call the AccessMode and ServiceStatus
        /// overloads, not these bool overloads.
        /// </summary>
        public bool SetAccessMode(bool isAuto, out string reason)
        {
            reason = "";
            return true;
        }

        public bool SetLPtransferInService(bool isInservice, out string reason)
        {
            reason = "";
            return true;
        }
        #endregion

    }
}
