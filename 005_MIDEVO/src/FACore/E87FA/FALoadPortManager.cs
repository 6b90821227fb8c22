/*
 * Routes load-port calls by port number to FaLoadPort objects stored in the inherited m_ObjectList
 * under the number's string form. Instance lazily creates one shared manager, and InitPort has to
 * run before any port is found or ReleaseCarrier can reach the controller. Request methods start
 * from the performed status CheckPort builds and let Refuse turn it into a rejection when the port
 * or its reservation machine declines; Transition and Inform methods skip an unknown port without
 * any report.
 */
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E87FA
{
    /// <summary>
    /// The FA load ports, listed in objectList under their port number. A *Request method checks
    /// the port, carries out the host's request and answers with a CMStatus; the matching
    /// *Transition method only carries it out.
    /// </summary>
    public class FALoadPortManager : TypeOSS
    {
        private static FALoadPortManager m_instance;
        /// <summary>
        /// Set only by InitPort and used without a check by ReleaseCarrier.
        /// </summary>
        private FAJobController _controller;

        public static FALoadPortManager Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new FALoadPortManager();
                return m_instance;
            }
        }

        public FALoadPortManager()
        {
            m_TypeObj.objType = "LoadPort";
        }

        public void InitPort(int[] portNumbers, FAJobController controller)
        {
            _controller = controller;
            // The key is the number's string, e.g. port 2 under "2"; a repeated number replaces
            // the earlier port, and a later InitPort call adds or replaces without removing ports
            // it does not list.
            foreach (int port in portNumbers)
                m_ObjectList[port.ToString()] = new FaLoadPort(port, controller);
        }

        /// <summary>
        /// Null for a port number that is not an FA load port.
        /// </summary>
        public FaLoadPort GetLoadPort(int portId)
        {
            return m_ObjectList.TryGetValue(portId.ToString(), out object port) ? (FaLoadPort)port : null;
        }

        public void InformCarrierArrived(int portId)
        {
            GetLoadPort(portId)?.InformCarrierArrived();
        }

        public void InformCarrierRemoved(int portId, bool isNeedTrigMsg)
        {
            GetLoadPort(portId)?.InformCarrierRemoved(isNeedTrigMsg);
        }

        /// <summary>
        /// Asks the equipment to release the carrier on the port.
        /// </summary>
        public bool ReleaseCarrier(int portId)
        {
            // Passes portId straight to the controller without GetLoadPort, so it does not require
            // the port to be registered here.
            return _controller.InformReleaseCarrier(portId);
        }

        public bool CancelCarrierAtPort(int portId, out CMStatus status)
        {
            FaLoadPort port = GetLoadPort(portId);
            // A missing port returns false with the CheckPort status; otherwise the port's own
            // method assigns status.
            if (!CheckPort(port, out status))
                return false;
            return port.CancelCarrierAtPort(out status);
        }

        public void ChangeAccessRequest(AccessMode mode, int portId, out CMStatus status)
        {
            FaLoadPort port = GetLoadPort(portId);
            // The && short-circuits, so SetAccessMode runs only for an existing port; its reason
            // text is dropped and a refusal becomes Rejected_invalid_state with
            // Command_not_valid_for_current_state.
            if (CheckPort(port, out status) && !port.SetAccessMode(mode, out string reason))
                Refuse(status, ErrorCode.Command_not_valid_for_current_state);
        }

        /// <summary>
        /// Every port is changed that can be; the status holds an error for each that cannot.
        /// </summary>
        public void ChangeAccessRequest(AccessMode mode, int[] portIds, out CMStatus status)
        {
            status = new CMStatus();
            foreach (int portId in portIds)
            {
                ChangeAccessRequest(mode, portId, out CMStatus portStatus);
                // The ack is copied only from ports that were not performed, so the last failing
                // port decides it; e.g. port 1 missing then port 2 refusing gives
                // Rejected_invalid_state with both errors listed. An empty array leaves status as
                // newly constructed.
                if (portStatus.ack != CMAcknowledge.Acknowledge_command_has_been_performed)
                    status.ack = portStatus.ack;
                status.statusList.AddRange(portStatus.statusList);
            }
        }

        public void ChangeAccessTransition(AccessMode mode, int portId)
        {
            GetLoadPort(portId)?.SetAccessMode(mode, out string reason);
        }

        public void ChangeAccessTransition(AccessMode mode, int[] portIds)
        {
            foreach (int portId in portIds)
                ChangeAccessTransition(mode, portId);
        }

        public void ChangeServiceStatusRequest(int portId, ServiceStatus serviceStatus, out CMStatus status)
        {
            FaLoadPort port = GetLoadPort(portId);
            // The result of SetLPtransferInService is not checked, so an existing port always
            // answers with the performed status from CheckPort.
            if (CheckPort(port, out status))
                port.SetLPtransferInService(serviceStatus, out string reason);
        }

        public void ChangeServiceStatusTrans(int portId, ServiceStatus serviceStatus)
        {
            GetLoadPort(portId)?.SetLPtransferInService(serviceStatus, out string reason);
        }

        public void ReserveAtPortRequest(int portId, out CMStatus status)
        {
            FaLoadPort port = GetLoadPort(portId);
            // A false return from the reservation machine's CheckToPostMessage is reported as an
            // invalid-state refusal.
            if (CheckPort(port, out status) && !port.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.ReserveAtPort))
                Refuse(status, ErrorCode.Command_not_valid_for_current_state);
        }

        public void ReserveAtPortTransiton(int portId)
        {
            GetLoadPort(portId)?.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.ReserveAtPort);
        }

        public void CancelReservationAtPortRequest(int portId, out CMStatus status)
        {
            FaLoadPort port = GetLoadPort(portId);
            if (CheckPort(port, out status) && !port.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.CancelReservationAtPort))
                Refuse(status, ErrorCode.Command_not_valid_for_current_state);
        }

        public void CancelReservationAtPortTransition(int portId)
        {
            GetLoadPort(portId)?.LPReservationStateMachine.CheckToPostMessage(E87_LPReservationStateMachine.LPReservationStateMsg.CancelReservationAtPort);
        }

        /// <summary>
        /// A status of performed for an existing port; invalid argument (load port does not exist)
        /// otherwise.
        /// </summary>
        private static bool CheckPort(FaLoadPort port, out CMStatus status)
        {
            status = new CMStatus();
            status.ack = CMAcknowledge.Acknowledge_command_has_been_performed;
            if (port != null)
                return true;
            status.ack = CMAcknowledge.Invalid_data_or_argument;
            // The text is the enum name with underscores turned into spaces, e.g. "Load port does
            // not exist".
            status.statusList.Add(new ErrorStatus { errorCode = ErrorCode.Load_port_does_not_exist, errorText = ErrorCode.Load_port_does_not_exist.ToString().Replace('_', ' ') });
            return false;
        }

        private static void Refuse(CMStatus status, ErrorCode code)
        {
            // Overwrites whatever ack the status had and appends one error, keeping earlier
            // entries.
            status.ack = CMAcknowledge.Rejected_invalid_state;
            status.statusList.Add(new ErrorStatus { errorCode = code, errorText = code.ToString().Replace('_', ' ') });
        }
    }
}
