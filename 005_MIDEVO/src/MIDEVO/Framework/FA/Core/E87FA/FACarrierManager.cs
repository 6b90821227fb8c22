/*
 * Tracks the carriers at the load ports and answers the host's carrier-management services through
 * a single, lazily created shared manager. Most host requests come in pairs. The request method
 * checks the carrier and port and fills a CMStatus acknowledgement. A matching
 * Trigger...Transition method later posts messages to the port reservation and association state
 * machines and to the carrier ID and slot map state machines. Carriers known by ID are kept in
 * m_ObjectList, keyed by carrier ID, and per-port placeholder carriers are kept in
 * m_PseudoObjList, keyed by port number, until an ID read moves them across. Equipment callbacks
 * update these lists and raise CR_ARRIVE and CR_REMOVE events through FAJobController, while
 * port-level requests such as reservation, access mode and service status are passed straight to
 * FALoadPortManager.
 */
using FabConnect.SecsGemInterface.Common;
using Torrozo.Core.Common;
using FACore.E87FA;
using FACore.E90FA;
using FACore.Util;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.FAControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// The carrier registries used below (m_ObjectList, objectList, m_PseudoObjList, pseudoObjList)
    /// and m_TypeObj are not declared in this class and reach it through TypeOSS.
    /// </summary>
    public class FACarrierManager : TypeOSS, ICarrierService
    {
        /// <summary>
        /// User callback that receives the Inform... calls made by the request and transition
        /// methods. It is static and is not assigned in this class, so any path that calls through
        /// it throws while it is still null.
        /// </summary>
        protected static FACore.E90FA.IE90Callbacks m_User;
        public FACore.E87FA.IEquipmentCallBack CarrierManagerCallBack { get; set; }
        /// <summary>
        /// Job controller handed to every FACarrier built here and used to request slot map reads
        /// when a proceed is accepted. It is set by Initialize.
        /// </summary>
        private FAJobController _controller;
        /// <summary>
        /// Shared reply flag that lives across all requests. It is assigned only in CancelCarrier,
        /// from the result of FALoadPortManager.ReleaseCarrier. Bind, CancelBind,
        /// CancelCarrierNotification, CarrierNotification, CarrierRelease and the tag read and
        /// write requests read it to upgrade a 'completion signaled later' ack to 'command has been
        /// performed'. Once true, it stays true until a later release in CancelCarrier returns
        /// false.
        /// </summary>
        private static bool bReplyDone;
        /// <summary>
        /// Lazily creates the shared manager on the first read and returns the same object stored
        /// in m_instance on every later read.
        /// </summary>
        public static FACarrierManager Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new FACarrierManager();
                return m_instance;
            }
        }
        public CarrierVerifyModeEnum CarrierVerifyMode = CarrierVerifyModeEnum.HostBased;
        /// <summary>
        /// Tags the base type descriptor as "Carrier" and starts with an empty per-port pseudo
        /// carrier dictionary. Carriers known by ID go into the base registry instead.
        /// </summary>
        public FACarrierManager()
        {
            m_TypeObj.objType = "Carrier";
            m_PseudoObjList = new ThreadSafeDictionary<int, object>();
        }
        /// <summary>
        /// Must run before CarrierCreate, PsudoCarrierCreate or the port path of
        /// ProceedWithCarrier. Otherwise new carriers get a null controller, and the slot map
        /// request after a proceed dereferences null.
        /// </summary>
        public void Initialize(FAJobController controller)
        {
            _controller = controller;
        }
        
        #region Carrier Variables
        /// <summary>
        /// Only validates and changes no carrier state; the binding itself is done by
        /// TriggerBindTransition. An ID already in objectList is rejected as invalid state. An
        /// unknown port gives Invalid_data_or_argument with a Load_port_does_not_exist entry.
        /// Otherwise the ack stays 'completion later' unless bReplyDone is set, which turns it into
        /// 'performed' and flags the port as being in a bind scenario.
        /// </summary>
        public void Bind(int PortID, string CarrierID, ThreadSafeList<E87FA.Properties> PropertiesList, out CMStatus Status, SECsDataItem msgRoot)
        {
            Status = new CMStatus();
            // This is the default answer for a valid bind; each branch below only overrides it.
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            if (objectList.ContainsKey(CarrierID))
                Status.ack = CMAcknowledge.Rejected_invalid_state;
            else
            {
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);

                if (port == null)
                {
                    Status.ack = CMAcknowledge.Invalid_data_or_argument;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                    // The error text is the enum name with underscores turned into spaces. For
                    // example, Load_port_does_not_exist becomes "Load port does not exist". Every
                    // error entry in this class is built the same way.
                    errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                }
                else if (bReplyDone)
                {
                    Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
                    port.bBindScenario = true;
                }
            }
        }
        /// <summary>
        /// Creates the carrier first, which registers it as the port's pseudo carrier, and only
        /// then looks up the port. If the port is missing, nothing more happens, but the new
        /// carrier stays registered under that port number.
        /// </summary>
        public void TriggerBindTransition(int PortID, string CarrierID, ThreadSafeList<E87FA.Properties> PropertiesList, SECsDataItem msgRoot)
        {
            FACarrier carrier = CarrierCreate(CarrierID, PortID);
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);
            if (port != null)
            {
                // Host attributes are applied before the user callback, so the capacity passed to
                // InformCarrierBindOrNotify already reflects any Capacity property in the request.
                UpdateCarrierAttrByService(carrier, PropertiesList);
                m_User.InformCarrierBindOrNotify(port, carrier.Capacity, CarrierID, msgRoot);
                // The reservation machine is told about the Bind before the association machine,
                // and both receive the newly created carrier.
                port.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.Bind, carrier);
                port.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.Bind, carrier);
            }            
        }
        public void CancelAllCarrierOut(out CMStatus Status)
        {
            Status = new CMStatus();
        }
        /// <summary>
        /// Decides the ack in three cases. A carrier known by ID uses that carrier's current port,
        /// and InformCancelBind supplies the ack. An unknown ID with PortID above 0 is rejected if
        /// that port is not associated, and otherwise goes to InformCancelBind. Any other input is
        /// reported as an invalid argument.
        /// </summary>
        public void CancelBind(int PortID, string CarrierID, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                // The port comes from the carrier itself, so the PortID argument is ignored
                // whenever the carrier ID is known.
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(carrier.CurrentLoadPort.PortId);
                if (port == null)
                {
                    Status.ack = CMAcknowledge.Invalid_data_or_argument;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                    errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                // The ack comes from the user callback, so the callback decides whether the cancel
                // is accepted.
                Status.ack = m_User.InformCancelBind(CarrierID, port);
            }
            else if (PortID > 0)
            {
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);
                if (port == null)
                {
                    Status.ack = CMAcknowledge.Invalid_data_or_argument;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                    errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                // An unknown ID can still be cancelled through a port that holds an association. A
                // port that is not associated has nothing to cancel and is rejected.
                if (port.CurrentAssociationState == LPAssociationState.NOT_ASSOCAITED)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                }
                else
                {
                    Status.ack = m_User.InformCancelBind(CarrierID, port);
                }
            }
            else
            {
                //invalid portID
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);

                errorStatus.errorCode = ErrorCode.Unknown_object_instance;
                errorStatus.errorText = ErrorCode.Unknown_object_instance.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
            // Reached by every path that did not return early. When bReplyDone is true, this
            // replaces the rejected-state and invalid-argument acks set above as well as the
            // callback's answer.
            if (bReplyDone)
                Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
        }
        /// <summary>
        /// Carries out a cancel bind without any reply. It posts CancelBind to the reservation
        /// machine and CancelCarrier to the association machine, then runs CarrierSubstrateDelete
        /// for the carrier ID. Unknown IDs with no associated port, and missing ports, change
        /// nothing.
        /// </summary>
        public void TriggerCancelBindTransition(int PortID, string CarrierID)
        {
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(carrier.CurrentLoadPort.PortId);
                port.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.CancelBind, carrier);
                port.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CancelCarrier, carrier);
                CarrierSubstrateDelete(CarrierID);
            }
            else if (PortID > 0)
            {
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);
                if (port != null)
                {
                    if (port.CurrentAssociationState == LPAssociationState.ASSOCIATED)
                    {
                        // When the ID is unknown, the caller's ID is replaced by the port's
                        // current carrier, so the association that is cancelled is the one
                        // actually on the port. That carrier must also be present in m_ObjectList.
                        CarrierID = port.CurrentCarrier.objID;
                        FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];                        
                        port.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.CancelBind, carrier);
                        port.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CancelCarrier, carrier);
                        CarrierSubstrateDelete(CarrierID);
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the other requests, this one acts at once. After checking that the carrier
        /// exists, has not been accessed and has a port, it cancels the carrier. For ports 1 to 4
        /// it also tells the port and releases the carrier through FALoadPortManager. The default
        /// ack is already 'performed', so a failed release or another port number still answers
        /// 'performed'.
        /// </summary>
        public void CancelCarrier(int PortID, string CarrierID, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            FaLoadPort port;
            // Finds the carrier by scanning registered carriers for a matching objID rather than
            // by key lookup.
            var carrier = GetCarrierByCarrierId(CarrierID);
            if (carrier != null)
            {
                port = (FaLoadPort)carrier.CurrentLoadPort;
                // Any access status other than NOT_ACCESSED, such as CARRIER_COMPLETE or
                // CARRIER_STOPPED, rejects the cancel with Action_can_not_be_performed_now.
                if (carrier.CarrierAccessingStatus != AccessStatus.NOT_ACCESSED)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Action_can_not_be_performed_now;
                    errorStatus.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                else if(port == null)
                {
                    Status.ack = CMAcknowledge.Invalid_data_or_argument;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                    errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                else
                {
                    carrier.CancelCarrier();
                    // Port numbers are tested literally. Only ports 1 to 4 get InformCancelCarrier
                    // and the release; on other ports the carrier is cancelled but the port is not
                    // told.
                    if(port.PortId == 1 || port.PortId == 2 || port.PortId == 3 || port.PortId ==4 )
                    {
                    port.InformCancelCarrier();
                    // The release result becomes the shared bReplyDone flag. This is the only
                    // place it is set, so it also changes how later requests on any carrier are
                    // acknowledged.
                    bReplyDone = FALoadPortManager.Instance.ReleaseCarrier(port.PortId);
                    if (bReplyDone)
                        Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
                    }
                }
            }
            else
            {
                // An unknown carrier ID is answered as an invalid argument, but the error entry
                // carries Action_can_not_be_performed_now rather than Unknown_object_instance.
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Action_can_not_be_performed_now;
                errorStatus.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
        }
        /// <summary>
        /// Acts on whatever carrier the port holds at the moment, not on an ID. Only a carrier that
        /// has not been accessed is cancelled; a missing port, an empty port or an accessed carrier
        /// leaves everything unchanged.
        /// </summary>
        public void TriggerCancelCarrierAtPortTransition(int PortID)
        {
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);
            if (port != null)
            {
                FACarrier carrier = port.CurrentCarrier;
                if (carrier == null)
                    return;
                if (carrier.CarrierAccessingStatus == AccessStatus.NOT_ACCESSED)
                {
                    // Only one wait is released. The ID wait is checked first, so a carrier that
                    // waits on the host for both its ID and its slot map only has its ID machine
                    // told.
                    if (carrier.CarrierIdStatus == CarrierIDStatus.ID_WAIT_FOR_HOST)
                        carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CancelCarrier);
                    else if (carrier.SlotMapStatus == SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                        carrier.SlotMapStateMachine.CheckToPostMessage(SlotMapStateMsg.CancelCarrier);

                    // The carrier is flagged as cancelled before it is ejected, and the user
                    // callback is informed last.
                    carrier.CarrierCancelled = true;
                    carrier.CarrierEject();
                    m_User.InformCancelCarrier(carrier);
                }
            }
        }
        //5.5 Carrier Management
        public void CancelCarrierNotification(string CarrierID, out CMStatus Status)
        {
            // Accepted only for a known carrier that has no load port, that is, one that was
            // announced but is not yet at a port. A carrier already at a port is rejected with
            // Action_can_not_be_performed_now, and an unknown ID is rejected with
            // Unknown_object_instance. The ack becomes 'performed' only when bReplyDone is set.
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;

            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                if (carrier.CurrentLoadPort != null)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Action_can_not_be_performed_now;
                    errorStatus.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                else if (bReplyDone)
                    Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            }
            else
            {
                Status.ack = CMAcknowledge.Rejected_invalid_state;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Unknown_object_instance;
                errorStatus.errorText = ErrorCode.Unknown_object_instance.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
        }
        /// <summary>
        /// Informs the user callback first and then runs CarrierSubstrateDelete for the carrier ID.
        /// An unknown ID is ignored without calling the user.
        /// </summary>
        public void TriggerCancelCarrierNotificationTransition(string CarrierID)
        {
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];                
                m_User.InformCancelCarrierNotification(CarrierID);
                CarrierSubstrateDelete(CarrierID);
            }
        }
        public void CancelCarrierOut(string CarrierID, out CMStatus Status)
        {
            Status = new CMStatus();
        }

        /// <summary>
        /// The ack written here does not survive, because Status is passed on as an out argument
        /// and CancelReservationAtPortRequest must assign it again before returning.
        /// </summary>
        public void CancelReservationAtPort(int PortID, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            FALoadPortManager.Instance.CancelReservationAtPortRequest(PortID, out Status);
        }
        /// <summary>
        /// The request and the transition are both handled by FALoadPortManager; this manager does
        /// not track reservations itself.
        /// </summary>
        public void TriggerCancelReservationAtPortTrans(int PortID)
        {
            FALoadPortManager.Instance.CancelReservationAtPortTransition(PortID);
        }
        public void CarrierIn(string CarrierID, out CMStatus Status)
        {
            Status = new CMStatus();
        }
        /// <summary>
        /// Accepts a notification only for an ID that is not yet in objectList; a duplicate is
        /// answered as Invalid_command with Object_identifier_in_use. No carrier is created here,
        /// and the ack moves to 'performed' only when bReplyDone is set.
        /// </summary>
        public void CarrierNotification(string CarrierID, ThreadSafeList<E87FA.Properties> PropertiesList, out CMStatus Status, SECsDataItem msgRoot)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;

            if (objectList.ContainsKey(CarrierID))
            {
                Status.ack = CMAcknowledge.Invalid_command;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Object_identifier_in_use;
                errorStatus.errorText = ErrorCode.Object_identifier_in_use.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
            else
            {
                if (bReplyDone)
                    Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            }
        }
        public void CarrierOut(int PortID, string CarrierID, out CMStatus Status)
        {
            Status = new CMStatus();
        }
        /// <summary>
        /// Release is allowed only after the carrier has finished or been stopped. Any other access
        /// status is rejected with Command_not_valid_for_current_state, and an unknown ID gets
        /// Material_Not_Received. The eject itself happens in TriggerCarrierReleaseTransition.
        /// </summary>
        public void CarrierRelease(int PortID, string CarrierID, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                if (carrier.CarrierAccessingStatus == AccessStatus.CARRIER_COMPLETE //process done
                    || carrier.CarrierAccessingStatus == AccessStatus.CARRIER_STOPPED)//robot stopped with error
                {                    
                    if (bReplyDone)
                        Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
                }
                else
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Command_not_valid_for_current_state;
                    errorStatus.errorText = ErrorCode.Command_not_valid_for_current_state.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
            }
            else
            {
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Material_Not_Received;
                errorStatus.errorText = ErrorCode.Material_Not_Received.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
        }
        public void TriggerCarrierReleaseTransition(int PortID, string CarrierID)
        {
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];

                // The same two access states are checked again, because the status may have
                // changed between the request reply and this transition.
                if (carrier.CarrierAccessingStatus == AccessStatus.CARRIER_COMPLETE //process done
                  || carrier.CarrierAccessingStatus == AccessStatus.CARRIER_STOPPED)//robot stopped with error
                {
                    carrier.CarrierEject();
                }
            }
        }
        /// <summary>
        /// Accepts a recreate only for a known carrier whose current port is READY_TO_UNLOAD. It
        /// answers 'performed' directly, without looking at bReplyDone. An unknown ID gets
        /// Cannot_perform_now with Material_Not_Received.
        /// </summary>
        public void CarrierReCreate(string CarrierID, ThreadSafeList<E87FA.Properties> PropertiesList, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            if (objectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                // The port is taken from the carrier's current load port, so the carrier must
                // still be at a port for this check to run.
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(carrier.CurrentLoadPort.PortId);

                if (port.CurrentTransferState != LPTransferState.READY_TO_UNLOAD)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Command_not_valid_for_current_state;
                    errorStatus.errorText = ErrorCode.Command_not_valid_for_current_state.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                else
                {
                    Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
                }
            }
            else
            {
                Status.ack = CMAcknowledge.Cannot_perform_now;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Material_Not_Received;
                errorStatus.errorText = ErrorCode.Material_Not_Received.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
        }
        /// <summary>
        /// While the port is READY_TO_UNLOAD, drops the old carrier through CarrierLeft. With a
        /// non-empty property list, it then builds a fresh carrier under the same ID, applies the
        /// properties, re-associates the port and tells the new ID machine it was recreated. With
        /// an empty list, it only reports the carrier as removed to the association machine. The
        /// user callback is informed in both cases.
        /// </summary>
        public void TriggerCarrierReCreateTransition(string CarrierID, ThreadSafeList<E87FA.Properties> PropertiesList)
        {
            FACarrier carrier = GetCarrierByCarrierId(CarrierID);
            if (carrier != null)
            {
                FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(carrier.CurrentLoadPort.PortId);

                if (port.CurrentTransferState == LPTransferState.READY_TO_UNLOAD)
                {
                    // CarrierLeft runs before CarrierCreate, so the old carrier is handled while
                    // the port's pseudo entry still belongs to it. CarrierCreate then disposes and
                    // replaces that entry with the new carrier.
                    CarrierLeft(port.CurrentCarrier, port.PortId);

                    if (PropertiesList.Count > 0)
                    {
                        var newcarrier = CarrierCreate(CarrierID, port.PortId);
                        newcarrier.CurrentLoadPort = port;
                        UpdateCarrierAttrByService(newcarrier, PropertiesList);

                        port.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.ReAssociate, null);
                        newcarrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierRecreate);
                    }
                    else
                    {
                        port.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CarrierRemoved, null);
                    }
                    m_User.InformCarrierReCreate(port);
                }
            }
        }
        /// <summary>
        /// Maps the location name to a port number and rejects a missing port or an empty port.
        /// Otherwise it asks the user callback to read the tag, passing DataSeg as a single text
        /// item and the requested size. Data is filled only on the success path, and the callback's
        /// reply text is cut to DataSize characters when it is longer.
        /// </summary>
        public void CarrierTagReadData(string LocationID, string CarrierID, object DataSeg, int DataSize, ref string Data, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            SECsDataItem Reply = new SECsDataItem();
            SECsDataItem DataArr = new SECsDataItem();
            DataArr.Add("", DataSeg.ToString());

            // An unrecognised location gives 0, which is passed to GetLoadPort like any other port
            // number.
            int PortID = GetCarrierLocationPortID(LocationID);

            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);
            if (port == null)
            {
                Status.ack = CMAcknowledge.Invalid_data_or_argument;
                ErrorStatus errorStatus = new ErrorStatus();
                errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                Status.statusList.Add(errorStatus);
            }
            else if (port.CurrentCarrier == null)
                GetCMStatus(CarrierID, "CarrierTagReadData", CMAcknowledge.Invalid_data_or_argument, ErrorCode.Unknown_object_instance, ref Status);
            else
            {
                FACarrier carrier = port.CurrentCarrier;
                int portNum = GetCarrierLocationPortID(LocationID);
                Status.ack = m_User.InformCarrierTagRead(carrier, portNum, CarrierID, DataArr, DataSize, ref Reply);

                // The reply is cut only when it is longer than DataSize. With DataSize 8, a
                // 12-character reply becomes its first 8 characters, while an 8-character or
                // 5-character reply is returned whole. DataSize 0 always returns the whole reply.
                if (DataSize == 0 || Reply.Value.ToString().Length < (DataSize + 1))
                    Data = Reply.Value.ToString();// writing zero bytes is okay
                else
                    Data = Reply.Value.ToString().Substring(0, DataSize);

                // Only a 'completion later' answer is upgraded. An error ack returned by
                // InformCarrierTagRead is passed to the host unchanged.
                if (bReplyDone && Status.ack == CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event)
                    Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            }
        }
        /// <summary>
        /// Recognises only the exact strings LP1 to LP10, with case and zero padding significant.
        /// For example, "LP7" gives 7, while "lp7", "LP07" or "LP11" give 0. The LP-plus-number
        /// form matches the LocationID that CarrierCreate assigns.
        /// </summary>
        private int GetCarrierLocationPortID(string locationID)
        {
            switch (locationID)
            {
                case "LP1":
                    return 1;
                case "LP2":
                    return 2;
                case "LP3":
                    return 3;
                case "LP4":
                    return 4;
                case "LP5":
                    return 5;
                case "LP6":
                    return 6;
                case "LP7":
                    return 7;
                case "LP8":
                    return 8;
                case "LP9":
                    return 9;
                case "LP10":
                    return 10;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Follows the same checks as the tag read but reports both failures through GetCMStatus.
        /// Data is passed to the callback as given, with no check against DataSize, and only a
        /// 'completion later' ack is upgraded when bReplyDone is set.
        /// </summary>
        public void CarrierTagWriteData(string LocationID, string CarrierID, object DataSeg, int DataSize, string Data, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;

            int PortID = GetCarrierLocationPortID(LocationID);
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(PortID);

            if (port == null)
                GetCMStatus(CarrierID, "CarrierTagWriteData", CMAcknowledge.Invalid_data_or_argument, ErrorCode.Load_port_does_not_exist, ref Status);
            else if (port.CurrentCarrier == null)
                GetCMStatus(CarrierID, "CarrierTagWriteData", CMAcknowledge.Invalid_data_or_argument, ErrorCode.Unknown_object_instance, ref Status);
            else
            {
                FACarrier carrier = port.CurrentCarrier;
                int portNum = GetCarrierLocationPortID(LocationID);
                Status.ack = m_User.InformCarrierTagWrite(carrier, portNum, CarrierID, DataSeg.ToString(), Data);
                if (bReplyDone && Status.ack == CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event)
                    Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            }
        }
        /// <summary>
        /// Both overloads of the access-mode request and transition are passed to
        /// FALoadPortManager, which must assign Status because it is an out argument.
        /// </summary>
        public void ChangeAccess(AccessMode AccessMode, int[] PortList, out CMStatus Status)
        {
            FALoadPortManager.Instance.ChangeAccessRequest(AccessMode, PortList, out Status);
        }
        public void ChangeAccess(AccessMode AccessMode, int PortID, out CMStatus Status)
        {
            FALoadPortManager.Instance.ChangeAccessRequest(AccessMode, PortID, out Status);
        }
        public void TriggerChangeAccessTrans(AccessMode AccessMode, int[] PortList)
        {
            FALoadPortManager.Instance.ChangeAccessTransition(AccessMode, PortList);
        }
        public void TriggerChangeAccessTrans(AccessMode AccessMode, int PortID)
        {
            FALoadPortManager.Instance.ChangeAccessTransition(AccessMode, PortID);
        }
        public void ChangeServiceStatus(int PortID, ServiceStatus ServiceStatus, out CMStatus Status)
        {
            // This allocation is replaced, because ChangeServiceStatusRequest assigns its own
            // status to the out argument.
            Status = new CMStatus();
            FALoadPortManager.Instance.ChangeServiceStatusRequest(PortID, ServiceStatus, out Status);
        }
        public void TriggerChangeServiceStatusTrans(int PortID, ServiceStatus ServiceStatus)
        {
            FALoadPortManager.Instance.ChangeServiceStatusTrans(PortID, ServiceStatus);
        }
        /// <summary>
        /// Validates a proceed request for a carrier known by ID and advances no state machine. The
        /// port must exist, and the carrier must be waiting on the host for its ID or its slot map.
        /// A slot map wait also requires the host's SlotMap to match the map that was read. An
        /// unknown ID is answered with Material_Not_Received, or with Load_port_does_not_exist when
        /// the port is missing too.
        /// </summary>
        public void ProceedWithCarrier(int PortID, string CarrierID, ThreadSafeList<E87FA.Properties> PropertiesList, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event;
            FaLoadPort port;
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                port = FALoadPortManager.Instance.GetLoadPort(PortID);
                if (port == null)
                {
                    Status.ack = CMAcknowledge.Invalid_data_or_argument;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                    errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                }
                else if (carrier.CarrierIdStatus != CarrierIDStatus.ID_WAIT_FOR_HOST && carrier.SlotMapStatus != SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Action_can_not_be_performed_now;
                    errorStatus.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return;
                }
                else
                {
                    // The host map is compared only while the carrier waits on the host for its
                    // slot map and a map has already been read. A request without a SlotMap
                    // property leaves bSame true.
                    if (carrier.SlotMap != null && carrier.SlotMapStatus == SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                    {
                        bool bSame = true;
                        foreach (Properties i in PropertiesList)
                        {
                            if (i.AttributeID.ToString() == "SlotMap")
                            {
                                SlotSubstrateStatus[] SlotArr = carrier.SlotMap;
                                List<object> SlotList = (List<object>)i.AttributeData;
                                // The comparison runs over Capacity slots. With Capacity 25, a
                                // host list of 24 entries fails at slot index 24, and a host value
                                // that differs from the read status at any slot stops the loop
                                // there. With Capacity 0, the loop never runs and the maps count
                                // as matching.
                                for (int j = 0; j < carrier.Capacity; j++)
                                {
                                    if (SlotList == null || j >= SlotList.Count || j >= SlotArr.Length
                                        || Convert.ToInt32(SlotList[j]) != (int)SlotArr[j])
                                    {
                                        bSame = false;
                                        break;
                                    }
                                }
                                carrier.SlotMap = SlotArr;
                            }
                        }
                        if (!bSame)
                        {
                            Status.ack = CMAcknowledge.Invalid_data_or_argument;
                            ErrorStatus errorStatus = new ErrorStatus();
                            errorStatus.errorCode = ErrorCode.Parameters_improperly_specified;
                            errorStatus.errorText = ErrorCode.Parameters_improperly_specified.ToString().Replace('_', ' ');
                            Status.statusList.Add(errorStatus);
                            return;
                        }
                    }
                    if (!ValidateContentMap(carrier, PropertiesList))
                    {
                        Status.ack = CMAcknowledge.Invalid_data_or_argument;
                        ErrorStatus errorStatus = new ErrorStatus();
                        errorStatus.errorCode = ErrorCode.Object_identifier_in_use;
                        errorStatus.errorText = ErrorCode.Object_identifier_in_use.ToString().Replace('_', ' ');
                        Status.statusList.Add(errorStatus);
                    }
                    else
                        Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
                }
            }
            else
            {
                port = FALoadPortManager.Instance.GetLoadPort(PortID);
                if (port == null)
                {
                    Status.ack = CMAcknowledge.Invalid_data_or_argument;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Load_port_does_not_exist;
                    errorStatus.errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                }
                else
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Material_Not_Received;
                    errorStatus.errorText = ErrorCode.Material_Not_Received.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                }
            }
        }
        /// <summary>
        /// The reservation request is handled entirely by FALoadPortManager, which assigns Status
        /// through the out argument and so replaces the object created on the line above.
        /// </summary>
        public void ReserveAtPort(int PortID, out CMStatus Status)
        {
            Status = new CMStatus();           
            FALoadPortManager.Instance.ReserveAtPortRequest(PortID, out Status);                    
        }
        public void TriggerReserveAtPortTrans(int PortID)
        {
            FALoadPortManager.Instance.ReserveAtPortTransiton(PortID);           
        }
        /// <summary>
        /// Creates a carrier at the given load port and registers it as the port's pseudo carrier.
        /// </summary>
        public FACarrier CarrierCreate(string CarrierID, int portId)
        {
            // The port may be null here. The carrier is still built and registered under portId,
            // and later code reads its CurrentLoadPort.
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(portId);
            FACarrier carrier = new FACarrier(CarrierID, _controller, port);
            // Seeds default attribute settings: LocationID is LP followed by the port number, so
            // port 3 gives "LP3", with Capacity 25, SubstrateCount 0 and the rest null.
            carrier.attrSettingList = new AttrSettingList();
            carrier.attrSettingList.Add("CarrierIDStatus", null);
            carrier.attrSettingList.Add("CarrierAccessingStatus", null);
            carrier.attrSettingList.Add("ContentMap", null);
            carrier.attrSettingList.Add("LocationID", string.Format("LP{0}", portId));
            carrier.attrSettingList.Add("SlotMap", null);
            carrier.attrSettingList.Add("SlotMapStatus", null);
            carrier.attrSettingList.Add("SubstrateCount", 0);
            carrier.attrSettingList.Add("Capacity", 25);
            carrier.attrSettingList.Add("Usage", null);            
            carrier.LocationID = string.Format("LP{0}", portId);

            // Keeps at most one pseudo carrier per port. An earlier one is disposed and removed
            // before the new carrier is added, so the Add never meets a duplicate key. The new
            // carrier is not put into m_ObjectList here; InformCarrierIdUpdate moves it there once
            // an ID is read.
            if (m_PseudoObjList.ContainsKey(portId))
            {
                var pCarrier = (FACarrier)m_PseudoObjList[portId];
                pCarrier.Dispose();
                m_PseudoObjList.Remove(portId);
            }
            m_PseudoObjList.Add(portId, carrier);

            CarrierSubstrateLocCreate(carrier);
            return carrier;
        }

        /// <summary>
        /// Applies the carrier attributes supplied by the host service.
        /// </summary>
        private void UpdateCarrierAttrByService(FACarrier CarrierObj, ThreadSafeList<E87FA.Properties> PropertyList)
        {
            // Reads the properties in list order, so a Capacity property must come before SlotMap
            // or ContentMap for those maps to be sized by it; otherwise they are checked against
            // 25. Each map is applied only when the carrier has none yet and the host list has
            // exactly Capacity entries. For example, Capacity 13 followed by a 13-entry SlotMap is
            // stored, while a 25-entry SlotMap after Capacity 13 is ignored.
            List<object> obj, Para;
            int nCapacity = 25; int nSubstrateCount = 0;

            SlotSubstrateStatus[] SlotMap = null;
            List<ContentMap> ContentMap = null;
            string strUsage = "";

            foreach (Properties i in PropertyList)
            {
                switch (i.AttributeID.ToString())
                {
                    case "Capacity":
                        nCapacity = Convert.ToInt32(i.AttributeData);
                        CarrierObj.Capacity = nCapacity;
                        break;
                    case "SlotMap":
                        if (CarrierObj.SlotMap == null)
                        {
                            obj = (List<object>)i.AttributeData;
                            if ((obj != null) && (obj.Count == nCapacity))
                            {
                                SlotMap = new SlotSubstrateStatus[nCapacity];
                                for (int j = 0; j < nCapacity; j++)
                                    SlotMap[j] = (SlotSubstrateStatus)Convert.ToInt32(obj[j]);
                                CarrierObj.SlotMap = SlotMap;
                            }
                        }
                        break;
                    case "ContentMap":
                        if (CarrierObj.ContentMap == null)
                        {
                            ContentMap = new List<ContentMap>();
                            obj = (List<object>)i.AttributeData;
                            bool bGoodData = ((obj != null) && (obj.Count == nCapacity));
                            if (bGoodData)
                            {
                                for (int j = 0; j < nCapacity; j++)
                                {
                                    // Each ContentMap entry must itself be a list whose first item
                                    // is the lot ID and whose second is the substrate ID. An entry
                                    // with fewer than two items throws.
                                    Para = (List<object>)obj[j];
                                    var content = new ContentMap();
                                    content.LotID = Para[0].ToString();
                                    content.SubstrateID = Para[1].ToString();
                                    ContentMap.Add(content);
                                }
                                CarrierObj.ContentMap = ContentMap;
                            }
                        }
                        break;
                    // SubstrateCount and Usage are copied as sent, with no check against Capacity
                    // or the slot map.
                    case "SubstrateCount":
                        nSubstrateCount = Convert.ToInt32(i.AttributeData);
                        CarrierObj.SubstrateCount = nSubstrateCount;
                        break;
                    case "Usage":
                        strUsage = i.AttributeData.ToString();
                        CarrierObj.Usage = strUsage;
                        break;
                    default:
                        break;
                }
            }
        }

        private bool ValidateContentMap(FACarrier CarrierObj, ThreadSafeList<E87FA.Properties> PropertyList)
        {
            bool bCorrect = true;

            List<object> ObjList, Para;

            // Capacity falls back to 25 when the carrier reports 0 or less. For example, a carrier
            // with Capacity 13 expects a 13-entry ContentMap.
            int nCapacity = 25;
            if (CarrierObj.Capacity > 0)
                nCapacity = CarrierObj.Capacity;

            foreach (Properties i in PropertyList)
            {
                if (i.AttributeID.ToString().ToLower() == "contentmap")
                {
                    if (CarrierObj.ContentMap == null)
                    {
                        ObjList = (List<object>)i.AttributeData;
                        bool bGoodData = ((ObjList != null) && (ObjList.Count == nCapacity));
                        if (bGoodData)
                        {
                            for (int j = 0; j < nCapacity; j++)
                            {
                                Para = (List<object>)ObjList[j];
                                string strSubstrateID = Para[1].ToString().Trim();
                            }
                        }
                    }
                }
            }

            return bCorrect;
        }

        /// <summary>
        /// Creates a pseudo carrier instance for the given load port.
        /// </summary>
        /// <param name="LPObj"></param>
        /// <returns>FACarrier</returns>
        public FACarrier PsudoCarrierCreate(FaLoadPort LPObj)
        {
            // Registers a placeholder carrier with an empty ID under its port number, and returns
            // it so the caller can drive its ID state machine until a real ID is read.
            int nHandle = LPObj.PortId;
            string lpLocation = "";
            string locationID = "LP" + LPObj.PortId.ToString();
            FACarrier psudoCarrier = new FACarrier("", _controller, LPObj);

            psudoCarrier.attrSettingList.Add("LocationID", lpLocation);
            m_PseudoObjList.Add(nHandle, psudoCarrier);

            return psudoCarrier;
        }

        public void CarrierSubstrateCreate(FACarrier Carrier, SlotSubstrateStatus[] Map, List<ContentMap> ContentMap)
        {
            ISubstrateLocation[] slocs = new ISubstrateLocation[Map.Length];

            IFASubstrate[] substrates = new IFASubstrate[Map.Length];
            for (int i = 0; i < Map.Length; i++)
            {
                string substrateID = ContentMap[i].SubstrateID.Trim();
                string lotID = ContentMap[i].LotID;

                string carrierID = Carrier.objID;
                int portID = Carrier.CurrentLoadPort.PortId;
                if (Map[i] == SlotSubstrateStatus.CORRECT_OCCUPIED)
                {
                    if (substrateID.Length == 0)
                    {
                        substrateID = carrierID + (i + 1).ToString("d2");
                    }
                }
            }

            Carrier.CarrierSubstrate = substrates;
        }

        private void CarrierSubstrateLocCreate(FACarrier Carrier)
        {
            ISubstrateLocation[] slocs = new ISubstrateLocation[Carrier.Capacity];
            IFASubstrate[] substrates = new IFASubstrate[Carrier.Capacity];

            string currentCarrierID = Carrier.CarrierID;
        }

        private void CarrierSubstrateDelete(string CarrierID)
        {
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                IFALocation[] locs = carrier.CarrierSubstrateLocations;

                IFASubstrate[] substrates = carrier.CarrierSubstrate;
                if (substrates != null)
                {
                    foreach (IFASubstrate substrate in substrates)
                    {
                    }
                }
                if (locs != null)
                {
                    int num = 0;
                    for (; num < locs.Length; )
                    {
                        num++;
                    }
                }
            }
        }
        /// <summary>
        /// Under CarrierLftLock, first records the handle of the pseudo carrier whose port matches
        /// portid. A carrier registered by ID goes through CarrierSubstrateDelete. Only a carrier
        /// that is not registered causes the pseudo entry to be removed. The carrier argument must
        /// not be null.
        /// </summary>
        public void CarrierLeft(FACarrier carrier, int portid)
        {
            lock (CarrierLftLock)
            {
                int i = -1;
                FACarrier temCarrier;
                foreach (var item in m_PseudoObjList.ValuesCollection)
                {
                    temCarrier = (FACarrier)item;
                    if (temCarrier.CurrentLoadPort.PortId == portid)
                    {
                        // The key removed later is this carrier's handle, and the removal happens
                        // only if that handle is also a key in m_PseudoObjList.
                        i = temCarrier.handle;
                        break;
                    }
                }

                if (carrier.objID != null && m_ObjectList.ContainsKey(carrier.objID))
                {
                    CarrierSubstrateDelete(carrier.objID);
                }
                else
                {
                    if (i != -1 && m_PseudoObjList.ContainsKey(i))
                        m_PseudoObjList.Remove(i);
                }
            }
        }
        
        /// <summary>
        /// Shared helper for error replies. It sets the ack and appends one ErrorStatus whose text
        /// is the code name with spaces, so entries already in Status.statusList are kept.
        /// </summary>
        private void GetCMStatus(string objID, string FunctionName, CMAcknowledge ack, ErrorCode errorCode, ref CMStatus Status)
        {
            ErrorStatus errorStatus = new ErrorStatus();
            Status.ack =  ack;
            errorStatus.errorCode = errorCode;
            errorStatus.errorText = errorCode.ToString().Replace('_', ' ');
            Status.statusList.Add(errorStatus);
        }
        
        /// <summary>
        /// Adjusts SubstrateCount by one for a known carrier: a move out decrements it and a move
        /// in increments it. No bounds are applied, so a move out at 0 gives -1. Unknown IDs are
        /// ignored.
        /// </summary>
        public void _NoteSubstrateMove(string CarrierID, bool MoveOut)
        {
            if (m_ObjectList.ContainsKey(CarrierID))
            {
                FACarrier carrier = (FACarrier)m_ObjectList[CarrierID];
                if (MoveOut)
                    carrier.SubstrateCount = carrier.SubstrateCount - 1;
                else
                    carrier.SubstrateCount = carrier.SubstrateCount + 1;
            }
        }
        
        public void ResetCarrierVariables()
        {
        }
        #endregion

        #region Callback
        /// <summary>
        /// Under CarrierObjLock, handles an ID read result reported for the pseudo carrier stored
        /// under handle. NotAvailable and ReadFailed post the matching message to the carrier
        /// already associated with the port, or, if there is none, to the pseudo carrier. ReadOk
        /// verifies a known ID or builds a new carrier that fails verification. The return value is
        /// -1 on every path.
        /// </summary>
        public int NotifyCarrierIdVerify(int handle, DataStatus status, string id)
        {
            lock (CarrierObjLock)
            {
                int nVerify = -1;
                // handle must already be a key of m_PseudoObjList, and that pseudo carrier must
                // have a load port, because both are used at once without a check.
                var tempPsCarrier = (FACarrier)m_PseudoObjList[handle];
                FACarrier carrier;
                FaLoadPort LP = FALoadPortManager.Instance.GetLoadPort(tempPsCarrier.CurrentLoadPort.PortId);

                CMStatus Status = new CMStatus();
                switch (status)
                {
                    case DataStatus.NotAvailable:
                        if (LP.CurrentAssociationState == LPAssociationState.ASSOCIATED)
                        {
                            carrier = (FACarrier)m_ObjectList[LP.CurrentCarrier.objID.ToString()];
                            // The associated carrier takes over the location recorded on the
                            // pseudo carrier before its ID machine is told.
                            carrier.LocationID = tempPsCarrier.LocationID;
                            carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDNotAvailableNotBypassReadID);                            
                        }
                        else
                        {
                            tempPsCarrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDNotAvailableNotBypassReadID);
                        }

                        break;
                    case DataStatus.ReadFailed:
                        if (LP.CurrentAssociationState == LPAssociationState.ASSOCIATED)
                        {
                            carrier = (FACarrier)m_ObjectList[LP.CurrentCarrier.objID.ToString()];
                            carrier.LocationID = tempPsCarrier.LocationID;
                            carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDReadFail);
                        }
                        else
                        {
                            tempPsCarrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDReadFail);
                        }

                        break;
                    case DataStatus.ReadOk:
                        if (m_ObjectList.ContainsKey(id))
                        {                            
                            carrier = (FACarrier)m_ObjectList[id];
                            carrier.LocationID = tempPsCarrier.LocationID;

                            // A known carrier that is already associated with this same port is
                            // simply verified, with no association change.
                            if (LP.CurrentAssociationState == LPAssociationState.ASSOCIATED
                                && LP.CurrentCarrier.objID == id)
                            {
                                carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDReadAndEquipmentVerifyOK);
                                return nVerify;
                            }
                            else if (carrier.CarrierIdStatus != CarrierIDStatus.ID_NOT_READ)
                            {
                                return nVerify;
                            }
                            //If there is an associated Carrier on LP, it will affect further association, so this Carrier must be brought out
                            foreach (FaLoadPort port in FALoadPortManager.Instance.objectList.ValuesCollection)
                            {
                                if (port.CurrentAssociationState == LPAssociationState.ASSOCIATED && port.CurrentCarrier.objID == id)
                                    port.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CancelCarrier);
                            }

                            //if association request for Loaded state of LP, need to cancel Bind to proceed with next carrier
                            if (LP.CurrentAssociationState == LPAssociationState.ASSOCIATED)
                            {
                                // CancelBind runs InformCancelBind for the carrier bound to this
                                // port; the Status it produces is discarded. The port is then
                                // re-associated and the read carrier verified.
                                CancelBind(LP.PortId, LP.CurrentCarrier.objID, out Status);

                                LP.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.ReAssociate);

                                carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDReadAndEquipmentVerifyOK);
                                return nVerify;
                            }

                            // No association on this port: re-associate it directly and verify the
                            // known carrier.
                            LP.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.ReAssociate);

                            carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDReadAndEquipmentVerifyOK);
                            return nVerify;
                        }
                        // An ID that is not yet known gets a new carrier at this port.
                        // CarrierCreate registers it as the port's pseudo carrier, not in
                        // m_ObjectList, and it is driven to CarrierIDReadButVerifyFail after the
                        // port is told the ID was read without a bind.
                        carrier = CarrierCreate(id, LP.PortId);
                        carrier.CurrentLoadPort = LP;
                        carrier.LocationID = tempPsCarrier.LocationID;

                        //if association request for Loaded state of LP, need to cancel Bind to proceed with next carrier
                        if (LP.CurrentAssociationState == LPAssociationState.ASSOCIATED)
                        {
                            CancelBind(LP.PortId, LP.CurrentCarrier.objID, out Status);
                            LP.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CancelCarrier);
                        }

                        LP.LPAssociationStateMachine.CheckToPostMessage(E87_LPAssociationStateMachine.LPAssocationStateMsg.CarrierIDreadWithoutBind);                        
                        carrier.CarrierIDStateMachine.CheckToPostMessage(CarrierIDStateMsg.CarrierIDReadButVerifyFail);
                        break;
                }
                return nVerify;
            }
        }
        /// <summary>
        /// Records a carrier ID read at a port. With no FaLoadPort for that number, it only updates
        /// the existing carriers whose LocationID is LP plus the port number, so port 2 matches
        /// "LP2". Otherwise the port is told first, and then the port's pseudo carrier, or a newly
        /// created one, takes the ID and moves into m_ObjectList.
        /// </summary>
        public void InformCarrierIdUpdate(int port, string carrierId)
        {
            FaLoadPort loadport = FALoadPortManager.Instance.GetLoadPort(port);

            if (loadport == null)
            {
                // update the state of a previously created carrier at this location when no load port exists
                foreach(var obj in m_ObjectList.Values)
                {
                    if (((FACarrier)obj).LocationID == string.Format("LP{0}", port))
                    {
                        ((FACarrier)obj).OnCarrierIdRead(carrierId);
                    }
                }
                return; 
            }
            else
            {
                string strCID;
                loadport.OnCarrierIDReadSuccess(carrierId, out strCID);
            }
            if (pseudoObjList.ContainsKey(port))
            {
                var psCarrier = (FACarrier)pseudoObjList[port];
                psCarrier.OnCarrierIdRead(carrierId);
                // Removing any entry with this ID first means the next check always passes, so the
                // pseudo carrier replaces an earlier carrier with the same ID instead of the Add
                // failing.
                if (m_ObjectList.ContainsKey(carrierId))
                    m_ObjectList.Remove(carrierId);
                if (!m_ObjectList.ContainsKey(carrierId))
                {
                    m_ObjectList.Add(carrierId, psCarrier);
                    pseudoObjList.Remove(port);
                }
            }
            else
            {
                // Without a pseudo carrier, a new one is created for the port. It is moved to
                // m_ObjectList only if the ID is free; otherwise it stays in the pseudo list under
                // the port.
                var carrier = CarrierCreate(carrierId, port);
                carrier.OnCarrierIdRead(carrierId);
                if (!m_ObjectList.ContainsKey(carrierId))
                {
                    m_ObjectList.Add(carrierId, carrier);
                    pseudoObjList.Remove(port);
                }
            }
        }
        /// <summary>
        /// Taken only by NotifyCarrierIdVerify, so concurrent verify callbacks run one at a time.
        /// Being static, it is shared by every instance.
        /// </summary>
        private static object CarrierObjLock = new object();
        /// <summary>
        /// Taken only by CarrierLeft.
        /// </summary>
        private static object CarrierLftLock = new object();
        private static FACarrierManager m_instance = null;
        /// <summary>
        /// Scans registered carriers by their objID instead of the dictionary key, so it finds a
        /// carrier even if it is stored under another key. The first match wins, and null means
        /// none matched.
        /// </summary>
        public FACarrier GetCarrierByCarrierId(string carrierId)
        {
            foreach (var item in m_ObjectList.Values)
            {
                FACarrier carrier = (FACarrier)item;
                if (carrier.objID == carrierId)
                    return carrier;
            }
            return null;
        }
        /// <summary>
        /// Returns true whether or not the ID was present.
        /// </summary>
        public bool RemoveCarrierFromList(string carrierId)
        {
            if (m_ObjectList.ContainsKey(carrierId))
                m_ObjectList.Remove(carrierId);
            return true;
        }
        /// <summary>
        /// Replaces any existing entry for the ID by removing it and then adding the new carrier,
        /// so a duplicate ID never fails. The method always returns true.
        /// </summary>
        public bool AddCarrierToList(string carrierId, FACarrier carrier)
        {
            if (m_ObjectList.ContainsKey(carrierId))
                m_ObjectList.Remove(carrierId);
            m_ObjectList.Add(carrierId, carrier);
            return true;
        }

        /// <summary>
        /// Announces a carrier arrival. It reuses the carrier registered under the ID, otherwise
        /// the port's current carrier, otherwise a newly created pseudo carrier. It then makes that
        /// carrier the port's current carrier and raises CR_ARRIVE with the carrier's ID, port,
        /// location and type.
        /// </summary>
        public void InformCarrierCreate(int portId, string carrierId)
        {
            FACarrier carrier = Instance.GetCarrierByCarrierId(carrierId);
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(portId);
            if(carrier == null)
            {
                // A carrier bound or notified at the port arrives as that carrier.
                carrier = port?.CurrentCarrier ?? CarrierCreate(carrierId, portId);
            }
            if (port != null)
            {
                port.CurrentCarrier = carrier;
            }

            SerializableDictionary<string, object> evArgs = new SerializableDictionary<string, object>();
            evArgs = new SerializableDictionary<string, object>();
            evArgs["CarrierID"] = carrier.CarrierID;
            // The port number falls back to 0 when the carrier has no load port, for example one
            // created for a number with no FaLoadPort.
            evArgs["PortID"] = carrier.CurrentLoadPort != null ? carrier.CurrentLoadPort.PortId : 0;
            evArgs["LocationID"] = carrier.LocationID;
            evArgs["CarrierType"] = carrier.CarrierType;
            Singleton<FAJobController>.Instance.NotifyEvent("CR_ARRIVE", evArgs);
        }

        /// <summary>
        /// Prefers the carrier registered under the ID and falls back to the port's current
        /// carrier. If neither exists, carrier is null and the call below throws.
        /// </summary>
        internal void InformSlotMapRead(int portId, string slotMap, string carrierID)
        {
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(portId);
            FACarrier carrier = GetCarrierByCarrierId(carrierID) ?? port?.CurrentCarrier;

            carrier.OnSlotmapRead(slotMap);            
        }

        /// <summary>
        /// Acts only when the port exists and holds a carrier. It drops the port's pseudo entry and
        /// the registry entry under the current carrier ID, and raises CR_REMOVE. Only after that
        /// does it dispose the carrier and clear the port.
        /// </summary>
        internal void InformCarrierRemoved(int portId)
        {
            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(portId);
            if (port != null && port.CurrentCarrier != null)
            {
                if (pseudoObjList.ContainsKey(portId))
                {
                    pseudoObjList.Remove(portId);
                }
                if (m_ObjectList.ContainsKey(port.CurrentCarrierID))
                    m_ObjectList.Remove(port.CurrentCarrierID);

                //remove notification
                SerializableDictionary<string, object> evArgs = new SerializableDictionary<string, object>();
                // The event is built from port.CurrentCarrier, so it must be filled before the
                // carrier is disposed and the port's reference is cleared below.
                evArgs["CarrierID"] = port.CurrentCarrier.CarrierID;
                evArgs["PortID"] = port.CurrentCarrier.CurrentLoadPort != null ? port.CurrentCarrier.CurrentLoadPort.PortId : 0;
                evArgs["LocationID"] = port.CurrentCarrier.LocationID;
                evArgs["CarrierType"] = port.CurrentCarrier.CarrierType;
                Singleton<FAJobController>.Instance.NotifyEvent("CR_REMOVE", evArgs);


                //update port.
                port.CurrentCarrier.Dispose();
                port.CurrentCarrier = null;
            }
        }
        
        /// <summary>
        /// Returns true when the proceed is accepted. With a port, the port's current carrier takes
        /// the host attributes, adopts carrierID if it differs and proceeds. Without a port, a
        /// carrier known by ID goes through slot map and content map checks, copies content map IDs
        /// into the wafer records and proceeds. Otherwise the reply is Unknown_object_instance.
        /// </summary>
        public bool ProceedWithCarrier(string carrierID, int portId, ThreadSafeList<Properties> PropertiesList, out CMStatus Status)
        {
            Status = new CMStatus();
            Status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;

            FaLoadPort port = FALoadPortManager.Instance.GetLoadPort(portId);
            if (port != null)
            {
                if (port.CurrentCarrier == null)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Material_Not_Received;
                    errorStatus.errorText = ErrorCode.Material_Not_Received.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return false;
                }
                else
                {
                    // Three states allow proceeding here: ID_WAIT_FOR_HOST, SLOT_MAP_WAIT_FOR_HOST
                    // or SLOT_MAP_NOT_READ. A carrier in none of them is rejected.
                    if (port.CurrentCarrier.CarrierIdStatus != CarrierIDStatus.ID_WAIT_FOR_HOST && port.CurrentCarrier.SlotMapStatus != SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST && port.CurrentCarrier.SlotMapStatus != SlotMapStatus.SLOT_MAP_NOT_READ)
                    {
                        Status.ack = CMAcknowledge.Rejected_invalid_state;
                        ErrorStatus errorStatus = new ErrorStatus();
                        errorStatus.errorCode = ErrorCode.Action_can_not_be_performed_now;
                        errorStatus.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                        Status.statusList.Add(errorStatus);
                        return false;
                    }
                    else
                    {
                        port.CurrentCarrier.UpdateCarrierAttrByService(PropertiesList);
                        if (port.CurrentCarrier.CarrierID != carrierID)
                        {
                            // A host ID that differs from the one read is applied as an ID read,
                            // followed by a 100 ms pause before the ID status is examined.
                            port.CurrentCarrier.OnCarrierIdRead(carrierID);
                            Thread.Sleep(100);
                        }
                        // The ID wait is tested after any ID update. The slot map request goes to
                        // the controller only if the carrier was still waiting on the host for its
                        // ID.
                        if (port.CurrentCarrier.CarrierIdStatus == CarrierIDStatus.ID_WAIT_FOR_HOST)
                        {
                            port.CurrentCarrier.ProceedWithCarrier();
                            _controller.InformProceedToGetSlotMap(port.PortId, carrierID);
                        }
                        else
                            port.CurrentCarrier.ProceedWithCarrier();

                        return true;
                    }
                }
            }
            else if (m_ObjectList.ContainsKey(carrierID))
            {
                FACarrier carrier = GetCarrierByCarrierId(carrierID);
                // The same three states are accepted on the path without a port.
                if (carrier.CarrierIdStatus != CarrierIDStatus.ID_WAIT_FOR_HOST && carrier.SlotMapStatus != SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST && carrier.SlotMapStatus != SlotMapStatus.SLOT_MAP_NOT_READ)
                {
                    Status.ack = CMAcknowledge.Rejected_invalid_state;
                    ErrorStatus errorStatus = new ErrorStatus();
                    errorStatus.errorCode = ErrorCode.Action_can_not_be_performed_now;
                    errorStatus.errorText = ErrorCode.Action_can_not_be_performed_now.ToString().Replace('_', ' ');
                    Status.statusList.Add(errorStatus);
                    return false;
                }
                else
                {
                    if (carrier.SlotMap != null && carrier.SlotMapStatus == SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                    {
                        foreach (Properties i in PropertiesList)
                        {
                            if (i.AttributeID.ToString() == "SlotMap")
                            {
                                SlotSubstrateStatus[] SlotArr = carrier.SlotMap;
                                List<object> SlotList = (List<object>)i.AttributeData;
                                // Here the loop runs over the length of the read map rather than
                                // Capacity. For example, a 25-slot read map needs 25 matching host
                                // entries, and the first mismatch returns false at once.
                                for (int j = 0; j < carrier.SlotMap.Count(); j++)
                                {
                                    if (SlotList == null || j >= SlotList.Count
                                        || Convert.ToInt32(SlotList[j]) != (int)SlotArr[j])
                                    {
                                        Status.ack = CMAcknowledge.Invalid_data_or_argument;
                                        ErrorStatus errorStatus = new ErrorStatus();
                                        errorStatus.errorCode = ErrorCode.Parameters_improperly_specified;
                                        errorStatus.errorText = ErrorCode.Parameters_improperly_specified.ToString().Replace('_', ' ');
                                        Status.statusList.Add(errorStatus);
                                        return false;
                                    }
                                }
                                carrier.SlotMap = SlotArr;
                            }
                        }
                    }

                    if (!carrier.ValidateContentMap(PropertiesList))
                    {
                        Status.ack = CMAcknowledge.Invalid_data_or_argument;
                        ErrorStatus errorStatus = new ErrorStatus();
                        errorStatus.errorCode = ErrorCode.Object_identifier_in_use;
                        errorStatus.errorText = ErrorCode.Object_identifier_in_use.ToString().Replace('_', ' ');
                        Status.statusList.Add(errorStatus);
                        return false;
                    }
                    else
                    {                        
                        string currentSubstrateID;
                        // The carrier's location from CarrierManager, held in currentSubstrateID,
                        // selects the module whose wafer records are updated. A null location
                        // skips the update.
                        currentSubstrateID = Torrozo.Core.Util.Singleton<CarrierManager>.Instance.GetLocationByCarrierId(carrier.CarrierID);
                        if (currentSubstrateID != null)
                        {
                            WaferInfo[] allWafers = Torrozo.Core.Util.Singleton<WaferManager>.Instance.GetWafers(ModuleHelper.Converter(currentSubstrateID));
                            // Slots are walked by ContentMap index and empty wafers are skipped,
                            // so occupied slot i takes the lot and substrate IDs from ContentMap
                            // entry i. ContentMap must be non-null, and the wafer array must be at
                            // least as long.
                            for (int i = 0; i < carrier.ContentMap.Count; i++)
                            {
                                if (allWafers[i].IsEmpty)
                                    continue;
                                Torrozo.Core.Util.Singleton<WaferManager>.Instance.UpdateWaferId(ModuleHelper.Converter(currentSubstrateID),
                                    i, carrier.ContentMap[i].SubstrateID);
                                Torrozo.Core.Util.Singleton<WaferManager>.Instance.UpdateWaferLotId(ModuleHelper.Converter(currentSubstrateID),
                                    i, carrier.ContentMap[i].LotID);
                            }
                        }

                        if (carrier.CarrierIdStatus == CarrierIDStatus.ID_WAIT_FOR_HOST)
                        {
                            carrier.ProceedWithCarrier();
                            // This path requests the slot map through FACallBack, whereas the port
                            // path uses _controller.InformProceedToGetSlotMap.
                            Singleton<FAJobController>.Instance.FACallBack.ProceedToGetSlotMap(portId, carrierID);
                        }
                        else
                            carrier.ProceedWithCarrier();

                        return true;
                    }
                }
            }
            else
            {
                GetCMStatus(carrierID, "ProceedWithCarrier", CMAcknowledge.Invalid_data_or_argument, ErrorCode.Unknown_object_instance, ref Status);
                return false;
            }
        }


        /// <summary>
        /// Moves a known carrier to a new location as a remove-then-arrive pair. It raises
        /// CR_REMOVE with the old port and location, hands the carrier to the destination port if
        /// that port exists, applies the location change, and raises CR_ARRIVE with the new
        /// location name. Unknown IDs are ignored.
        /// </summary>
        internal void InformCarrierInternalLocationChange(string carrierId, string locationName, int destPortId)
        {
            if (m_ObjectList.ContainsKey(carrierId) == false) return;
            FACarrier carrier = (FACarrier)m_ObjectList[carrierId];

            SerializableDictionary<string, object> evArgs = new SerializableDictionary<string, object>();
            evArgs["CarrierID"] = carrier.CarrierID;
            evArgs["PortID"] = carrier.CurrentLoadPort != null ? carrier.CurrentLoadPort.PortId : 0;
            evArgs["LocationID"] = carrier.LocationID;
            evArgs["CarrierType"] = carrier.CarrierType;
            Singleton<FAJobController>.Instance.NotifyEvent("CR_REMOVE", evArgs);

            FaLoadPort destPort = FALoadPortManager.Instance.GetLoadPort(destPortId);
            if (destPort != null)
            {
                destPort.CurrentCarrier = carrier;
            }

            carrier.CarrierLocationChange(locationName);

            evArgs = new SerializableDictionary<string, object>();
            evArgs["CarrierID"] = carrier.CarrierID;
            // The port number is read after CarrierLocationChange, so it reflects any port change
            // that call makes.
            evArgs["PortID"] = carrier.CurrentLoadPort != null ? carrier.CurrentLoadPort.PortId : 0;
            evArgs["LocationID"] = locationName;
            evArgs["CarrierType"] = carrier.CarrierType;
            Singleton<FAJobController>.Instance.NotifyEvent("CR_ARRIVE", evArgs);
        }
        #endregion
    }
}
