namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// Values are implicit from 0, so NO_State is the default.
    /// </summary>
    public enum CarrierIDStatus
    {
        NO_State,
        ID_NOT_READ,
        ID_WAIT_FOR_HOST,
        ID_VERIFICATION_OK,
        ID_VERIFICATION_FAIL,
    };

    /// <summary>
    /// No_state is 0 and is the default. Manual is 1 and Auto is 2.
    /// </summary>
    public enum AccessMode
    {
        No_state,
        Manual, Auto
    }
    public enum CarrierVerifyModeEnum
    {
        HostBased,
        EquipmentBased,
    }

    public enum CarrierHoldControl
    {
        EquipRelease,
        HostRelease
    }

    /// <summary>
    /// Acknowledgement of request.
    /// </summary>
    [System.ComponentModel.Description("Acknowledgement of request.")]
    public enum CMAcknowledge
    {
        Acknowledge_command_has_been_performed,
        Invalid_command,
        Cannot_perform_now,
        Invalid_data_or_argument,
        Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event,
        Rejected_invalid_state,
        Performed_with_error,
    }

    /// <summary>
    /// Indicates the outcome of a Carrier ID read or a Slot Map read within the equipment.
    /// </summary>
    [System.ComponentModel.Description("Indicates the outcome of a Carrier ID read or a Slot Map read within the equipment.")]
    public enum DataStatus
    {
        /// <summary>
        /// NotAvailable
        /// </summary>
        NotAvailable,
        /// <summary>
        /// Read success
        /// </summary>
        ReadOk,
        /// <summary>
        /// Read fail
        /// </summary>
        ReadFailed,
    }
}
