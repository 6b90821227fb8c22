/*
 * Declares plain data carriers with public fields and no behaviour: name/value pairs for substrate
 * attributes and action parameter results, a location history record whose times are held as
 * strings, an action status that pairs a ServiceAcknowledge code with a status type from the E39FA
 * namespace, and enums for batch location occupancy and service acknowledgement.
 */
namespace E90
{
    using System;
    using System.ComponentModel;

    public struct SubstrateObjectAttribute
    {
        public string AttributeName;
        public object AttributeValue;
    }

    [Description("History of location visited.")]
    public struct SubstHistory
    {
        public string SubstLocID;
        public string TimeIn;
        public string TimeOut;
    }

    [Description(".")]
    public struct ObjectActionStatus
    {
        public ServiceAcknowledge serAck;
        public MIDEVO.Framework.FA.Core.E39FA.Status status;
    }
    public struct SubObjectActionParameterResult
    {
        public string ParaResultName;
        public object ParaResultValue;
    }

    /**************************************************************************
     * Enum                                                                   *
     *************************************************************************/
    [Description("Inidicates the state of the batch location dynamic behavior model.")]
    public enum BatchLocState
    {
        UNOCCUPIED,
        OCCUPIED,
    }

    [Description(".")]
    public enum ServiceAcknowledge
    {
        /// <summary>
        /// No member has an explicit value, so they number from zero in declaration order:
        /// Acknowledge_performed_successful is 0 and Reserved is 7.
        /// </summary>
        Acknowledge_performed_successful,
        Service_does_not_exist,
        Cannot_perform_now,
        At_least_one_parameter_is_invalid,
        Service_will_be_performed_later_with_notification,
        Service_is_not_completed_or_prohibited,
        Not_used,
        Reserved
    }
 }
