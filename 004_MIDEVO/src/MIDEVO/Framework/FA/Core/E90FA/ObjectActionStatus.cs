/*
 * Holds the result of an object action: a ServiceAcknowledge code paired with an error status,
 * returned through the out parameters of IE39.ObjectAction and ServiceCall. Its eight codes are
 * ordered differently from ObjectActionAcknowledgement, so never cast between the two.
 */
using MIDEVO.Framework.FA.Core.E39FA;
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    [Description(".")]
    public enum ServiceAcknowledge
    {
        Acknowledge_performed_successful,
        Service_does_not_exist,
        Cannot_perform_now,
        At_least_one_parameter_is_invalid,
        Service_will_be_performed_later_with_notification,
        Service_is_not_completed_or_prohibited,
        Not_used,
        Reserved
    }

 

    [Description(".")]
    public struct ObjectActionStatus
    {
        public ServiceAcknowledge serAck;
        public Status status;
    }
}
