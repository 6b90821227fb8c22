using System;
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.CommonTypes
{
    /// <summary>
    /// [ACK10] Acknowledge Code 10
    /// </summary>
    public enum ACK10
    {
        /// <summary>
        /// Accepted for display.
        /// </summary>
        Accepted_for_display = 0,
        /// <summary>
        /// Message will not be displayed.
        /// </summary>
        Message_will_not_be_displayed = 1,
        /// <summary>
        /// Terminal not available.
        /// </summary>
        Terminal_not_available = 2,
    }

    /// <summary>
    /// [ACKC5] Acknowledge Code 5
    /// </summary>
    public enum ACKC5
    {
        /// <summary>
        /// Accepted.
        /// </summary>
        Accepted = 0,
        /// <summary>
        /// Argument Invalid.
        /// </summary>
        Argument_Invalid = 0x40,
        /// <summary>
        /// Format_Invalid.
        /// </summary>
        Format_Invalid = 0x41,
    }

    /// <summary>
    /// [ACKC7] Acknowledge Code 7
    /// </summary>
    public enum ACKC7
    {
        /// <summary>
        /// Accepted.
        /// </summary>
        Accepted = 0,
        /// <summary>
        /// Permission not granted.
        /// </summary>
        Permission_not_granted = 1,
        /// <summary>
        /// Length error.
        /// </summary>
        Length_error = 2,
        /// <summary>
        /// Matrix overflow.
        /// </summary>
        Matrix_overflow = 3,
        /// <summary>
        /// PPID not found.
        /// </summary>
        PPID_not_found = 4,
        /// <summary>
        /// Mode unsupported.
        /// </summary>
        Mode_unsupported = 5,
        /// <summary>
        /// Command will be performed with completion signaled later.
        /// </summary>
        Command_will_be_performed_with_completion_signaled_later = 6,
        /// <summary>
        /// PM Disconnect
        /// </summary>
        PM_Disconnect = 7,
        /// <summary>
        /// RT error
        /// </summary>
        RT_error = 8,
        /// <summary>
        /// Argument Invalid.
        /// </summary>
        Argument_Invalid = 0x40,
        /// <summary>
        /// Format_Invalid.
        /// </summary>
        Format_Invalid = 0x41,
    }

    /// <summary>
    /// [Tunning Return Code]
    /// This enum is defined for return code of the Tunning Execution APC.
    /// </summary>
    public enum APCTunRetCode
    {
        /// <summary>
        /// ProcessJobStatus Validation: Fail.
        /// </summary>
        PJStatus_Validate_Fail = 0,
        /// <summary>
        /// ProcessJobStatus Validation: pass.
        /// </summary>
        PJStatus_Validate_Pass = 1,
        /// <summary>
        /// ProcessJob Parameter: Step Time.
        /// </summary>
        PJPara_StepTime_Invalid = 2,
        /// <summary>
        /// ProcessJob Parameter: Pressure.
        /// </summary>
        PJPara_Pressure_Invalid = 3,
        /// <summary>
        /// ProcessJob Parameter: Gas Flow.
        /// </summary>
        PJPara_GasFlow_Invalid = 4,
        /// <summary>
        /// ProcessJob Parameter: RF Power.
        /// </summary>
        PJPara_RFPower_Invalid = 5,
        /// <summary>
        /// Tunning Parameter: Chamber ID.
        /// </summary>
        Tunning_ChamberID_Invalid = 6,
        /// <summary>
        /// Tunning Parameter: Process Job
        /// </summary>
        Tunning_ProcessJobID_Invalid = 7,
        /// <summary>
        /// Tunning Parameter: Gas Type, out of boundary.
        /// </summary>
        Tunning_GasType_OutOfBound = 8,
        /// <summary>
        /// Tunning Parameter: RF Type, out of boundary.
        /// </summary>
        Tunning_RFType_OutOfBound = 9,
        /// <summary>
        /// Tunning Parameter: Content.
        /// </summary>
        Tunning_ParaContent_Invalid = 10,
        /// <summary>
        /// Tunning Return Code.
        /// </summary>
        APCTunRetCode_Initialization = 11,
    }

    /// <summary>
    /// [CAACK] Command Acknowledge Response
    /// </summary>
    public enum CAACK
    {
        /// <summary>
        /// Acknowledge, command performed.
        /// </summary>
        Acknowledge_Command_has_been_performed = 0x00,
        /// <summary>
        /// Invalid command.
        /// </summary>
        Invalid_command = 0x01,
        /// <summary>
        /// Cannot perform now.
        /// </summary>
        Can_not_perform_now = 0x02,
        /// <summary>
        /// Invalid data or argument.
        /// </summary>
        Invalid_data_or_argument = 0x03,
        /// <summary>
        /// Acknowledge, request will be performed with completion signaled later.
        /// </summary>
        Acknowledge_request_will_be_performed_with_completion_signaled_later = 0x04,
        /// <summary>
        /// Rejected, Invalid State
        /// </summary>
        Rejected_Invalid_state = 0x05,
        /// <summary>
        /// Command performed with errors
        /// </summary>
        Command_performed_with_errors = 0x06,
    }

    /// <summary>
    /// [CJSelectionState] Control Job Selection State
    /// </summary>
    public enum CJSelectionState
    {
        /// <summary>
        /// Control job has been selected and can be scheduled.
        /// </summary>
        ACCEPTED = 0,
        /// <summary>
        /// Control job has not been selected and cannot be scheduled since a higher priority control job has been selected. 
        /// The state of this control job remains QUEUED.
        /// </summary>
        DEFERRED,
        /// <summary>
        /// Control job has not been selected and cannot be scheduled since a higher priority control job has been selected and 
        /// the actual start time of that control job may overlap the start or start/complete time of this control job.
        /// The state of this control job changes to the STOPPED state.
        /// </summary>
        REJECTED,
    }

    /// <summary>
    /// [ErrorCode] Error Code
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// No error.
        /// </summary>
        No_error = 0,
        /// <summary>
        /// Unknown object(s) specified in an ObjSpecs list member.
        /// </summary>
        Unknown_object_in_Object_Specifier = 1,
        /// <summary>
        /// Unknown target object type.
        /// </summary>
        Unknown_target_object_type = 2,
        /// <summary>
        /// Unknown object instance.
        /// </summary>
        Unknown_object_instance = 3,
        /// <summary>
        /// Unknown attribute name.
        /// </summary>
        Unknown_attribute_name = 4,
        /// <summary>
        /// Read-only attribute access denied.
        /// </summary>
        Read_only_attribute_access_denied = 5,
        /// <summary>
        /// Unknown object type.
        /// </summary>
        Unknown_object_type = 6,
        /// <summary>
        /// Invalid attribute value.
        /// </summary>
        Invalid_attribute_value = 7,
        /// <summary>
        /// Syntax error in object qualifier.
        /// </summary>
        Syntax_error = 8,
        /// <summary>
        /// Verification error in object qualifier.
        /// </summary>
        Verification_error = 9,
        /// <summary>
        /// Validation error in object qualifier.
        /// </summary>
        Validation_error = 10,
        /// <summary>
        /// Object identifier in use.
        /// </summary>
        Object_identifier_in_use = 11,
        /// <summary>
        /// Parameters improperly specified.
        /// </summary>
        Parameters_improperly_specified = 12,
        /// <summary>
        /// Insufficient parameters specified.
        /// </summary>
        Insufficient_parameters_specified = 13,
        /// <summary>
        /// Unsupported option requested.
        /// </summary>
        Unsupported_option_requested = 14,
        /// <summary>
        /// Busy.
        /// </summary>
        Busy = 15,
        /// <summary>
        /// Not available for processing.
        /// </summary>
        Not_available_for_processing = 16,
        /// <summary>
        /// Command not valid for current state.
        /// </summary>
        Command_not_valid_for_current_state = 17,
        /// <summary>
        /// No material altered.
        /// </summary>
        No_material_altered = 18,
        /// <summary>
        /// Material partially processed.
        /// </summary>
        Material_partially_processed = 19,
        /// <summary>
        /// All material processed.
        /// </summary>
        All_material_processed = 20,
        /// <summary>
        /// Recipe specification related error.
        /// </summary>
        Recipe_specification_related_error = 21,
        /// <summary>
        /// Failed during processing.
        /// </summary>
        Failed_during_processing = 22,
        /// <summary>
        /// Failed while not processing.
        /// </summary>
        Failed_while_not_processing = 23,
        /// <summary>
        /// Failed due to lack of material.
        /// </summary>
        Failed_due_to_lack_of_material = 24,
        /// <summary>
        /// Job aborted.
        /// </summary>
        Job_aborted = 25,
        /// <summary>
        /// Job stopped.
        /// </summary>
        Job_stopped = 26,
        /// <summary>
        /// Job cancelled.
        /// </summary>
        Job_cancelled = 27,
        /// <summary>
        /// Cannot change selected recipe.
        /// </summary>
        Cannot_change_selected_recipe = 28,
        /// <summary>
        /// Unknown event.
        /// </summary>
        Unknown_event = 29,
        /// <summary>
        /// Duplicate report ID.
        /// </summary>
        Duplicate_report_ID = 30,
        /// <summary>
        /// Unknown data report.
        /// </summary>
        Unknown_data_report = 31,
        /// <summary>
        /// Data report not linked.
        /// </summary>
        Data_report_not_linked = 32,
        /// <summary>
        /// Unknown trace report.
        /// </summary>
        Unknown_trace_report = 33,
        /// <summary>
        /// Duplicate trace ID.
        /// </summary>
        Duplicate_trace_ID = 34,
        /// <summary>
        /// Too many data reports.
        /// </summary>
        Too_many_data_reports = 35,
        /// <summary>
        /// Sample period out of range.
        /// </summary>
        Sample_period_out_of_range = 36,
        /// <summary>
        /// Group size too large.
        /// </summary>
        Group_size_to_large = 37,
        /// <summary>
        /// Recovery action currently invalid.
        /// </summary>
        Recovery_action_currently_invalid = 38,
        /// <summary>
        ///  Busy with another recovery, currently unable to perform the recovery.
        /// </summary>
        Busy_with_another_recovery_currently_unable_to_perform_the_recovery = 39,
        /// <summary>
        /// No active recovery action.
        /// </summary>
        No_active_recovery_action = 40,
        /// <summary>
        /// Exception recovery failed.
        /// </summary>
        Exception_recovery_failed = 41,
        /// <summary>
        ///  Exception recovery aborted.
        /// </summary>
        Exception_recovery_aborted = 42,
        /// <summary>
        /// Invalid table element.
        /// </summary>
        Invalid_table_element = 43,
        /// <summary>
        /// Unknown table element.
        /// </summary>
        Unknown_table_element = 44,
        /// <summary>
        /// Cannot delete pre-defined (template) job or control job.
        /// </summary>
        Cannot_delete_predefined = 45,
        /// <summary>
        /// Invalid token.
        /// </summary>
        Invalid_token = 46,
        /// <summary>
        /// Invalid Parameter.
        /// </summary>
        Invalid_parameter = 47,
        /// <summary>
        /// Load port does not exist
        /// </summary>
        Load_port_does_not_exist = 48,
        /// <summary>
        /// Load port already in use
        /// </summary>
        Load_port_already_in_use = 49,
        /// <summary>
        /// Missing Carrier
        /// </summary>
        Missing_Carrier = 50,
        /// <summary>
        /// Linked Empty Slot On PJCreate
        /// </summary>
        Linked_Empty_Slot_On_PJCreate = 0x40,
        /// <summary>
        /// Missing Process Job
        /// </summary>
        Missing_Process_Job = 0xCF,
        /// <summary>
        /// [APCTunning] ProcessJob State Invalid.
        /// </summary>
        APC_Tunning_ProcessJobState_Invalid = 300,
        /// <summary>
        /// [APCTunning] ProcessJob State pass.
        /// </summary>
        APC_Tunning_ProcessJobState_Pass = 301,
        /// <summary>
        /// [APCTunning] ProcessJob Step Time Invalid.
        /// </summary>
        APC_Tunning_StepTime_Invalid = 302,
        /// <summary>
        /// [APCTunning] ProcessJob Pressure Invalid.
        /// </summary>
        APC_Tunning_Pressure_Invalid = 303,
        /// <summary>
        /// [APCTunning] ProcessJob Gas Flow Invalid.
        /// </summary>
        APC_Tunning_GasFlow_Invalid = 304,
        /// <summary>
        /// [APCTunning] ProcessJob RF Power Invalid.
        /// </summary>
        APC_Tunning_RFPower_Invalid = 305,
        /// <summary>
        /// [APCTunning] Chamber ID Invalid.
        /// </summary>
        APC_Tunning_ChamberID_Invalid = 306,
        /// <summary>
        /// [APCTunning] ProcessJob ID Invalid.
        /// </summary>
        APC_Tunning_ProcessJobID_Invalid = 307,
        /// <summary>
        /// [APCTunning] Gas Type out of bound invalid.
        /// </summary>
        APC_Tunning_GasType_OutOfBound = 308,
        /// <summary>
        /// [APCTunning] RF Type out of bound invalid.
        /// </summary>
        APC_Tunning_RFType_OutOfBound = 309,
        /// <summary>
        /// [APCTunning] Tunning Parameter content invalid.
        /// </summary>
        APC_Tunning_ParaContent_Invalid = 310,

        /// <summary>
        /// Action will be performed at earliest opportunity.
        /// </summary>
        Action_will_be_performed_at_earliest_opportunity = 0x8000,
        /// <summary>
        /// Action cannot be performed now.
        /// </summary>
        Action_can_not_be_performed_now = 0x8001,
        /// <summary>
        /// Action failed due to errors detected in a related action.
        /// </summary>
        Action_failed_due_to_errors = 0x8002,
        /// <summary>
        /// Invalid command specified.
        /// </summary>
        Invalid_command = 0x8003,
        /// <summary>
        /// Client already connected.
        /// </summary>
        Client_Already_Connected = 32772,
        /// <summary>
        /// Duplicate ClientID.
        /// </summary>
        Duplicate_ClientID = 32773,
        /// <summary>
        /// Invalid ClientType.
        /// </summary>
        Invalid_ClientType = 32774,
        /// <summary>
        /// IncompatibleVersions.
        /// </summary>
        IncompatibleVersions = 32775,
        /// <summary>
        /// Unrecognized ClientID.
        /// </summary>
        Unrecognized_ClientID = 32776,

        /// <summary>
        /// These continue the decimal sequence after 32776 (0x8008), one number each, up to 32784.
        /// Every value in this enum must stay unique, or two names share a code.
        /// </summary>
        Failed_Completed_Unsuccessfully = 32777,
        Failed_Unsafe_External_intervention_required = 32778,
        Sensor_Detected_Obstacle = 32779,
        Material_Not_Sent = 32780,
        Material_Not_Received = 32781,
        Material_Lost = 32782,
        Hardware_Failure = 32783,
        Transfer_Cancelled = 32784,
    }

    /// <summary>
    /// [FailedReason] Failed Reason
    /// </summary>
    public enum FailedReason
    {
        /// <summary>
        /// The implicit values run 0 to 4. The explicit 5 continues that sequence, so DUPLICATED,
        /// BREAKAGE and MAPPINGERROR become 6, 7 and 8.
        /// </summary>
        VERIFICATION_NEEDED = 0,
        VERIFICATION_BY_EQUIP_UNSUCCESSFUL,
        READ_FAIL,
        IMPROPER_WAFERPOSITION,
        WRONG_PORT,
        /// <summary>
        /// Changing this 5 shifts the implicit values of the three members after it.
        /// </summary>
        REQEUEST = 5,
        DUPLICATED,
        BREAKAGE,
        MAPPINGERROR
    }

    /// <summary>
    /// [GRANT6] Grant Code 6
    /// </summary>
    public enum GRANT6
    {
        /// <summary>
        /// Permission granted.
        /// </summary>
        Permission_granted = 0,
        /// <summary>
        ///  Busy.
        /// </summary>
        Busy = 1,
        /// <summary>
        /// Not interested.
        /// </summary>
        Not_interested,
    }

    /// <summary>
    /// [OBJACK] Object Acknowledge
    /// </summary>
    public enum OBJACK
    {
        /// <summary>
        /// SUCCESS is 0, so a default OBJACK reads as success.
        /// </summary>
        SUCCESS = 0,
        FAILURE = 1
    }

    /// <summary>
    /// [OBJCMD] Object Command
    /// </summary>
    public enum OBJCMD
    {
        /// <summary>
        /// None is 0, so a default OBJCMD means no command.
        /// </summary>
        None = 0,
        Attach = 1,
        Detach = 2,
        Reattach = 3,
        SetAttr = 4,
    }

    /// <summary>
    /// The Description text is attached metadata that can be read by reflection. It does not change
    /// the numeric values.
    /// </summary>
    [Description("Indicates the On or Off state of an element of the equipment.")]
    public enum OnOffState
    {
        /// <summary>
        /// Pulse is 2, so code that treats any nonzero value as "on" also counts Pulse as on.
        /// </summary>
        OffState = 0,
        OnState = 1,
        Pulse = 2,
    }

    /// <summary>
    /// [PPGNT] PP Grant Code
    /// </summary>
    public enum PPGNT
    {
        /// <summary>
        /// OK is 0, so the default value means granted.
        /// </summary>
        OK = 0,
        Already_Have = 1,
        No_Space = 2,
        Invalid_PPID = 3,
        Busy_Try_Later = 4,
        Will_Not_Accept = 5,
    }

    /// <summary>
    /// [PRJobCreatState] PRJobCreat State
    /// </summary>
    public enum PRJobCreatState
    {
        /// <summary>
        /// No member has the value 2. Casting 2 gives a value that Enum.IsDefined reports as
        /// undefined.
        /// </summary>
        SUCCESS = 0,
        LOAD_RECIPE_FAIL = 1,
        APC_PARAMETERS_OVERBOUND = 3,
        SLOT_NOT_AVAILABLE = 4
    }

    /// <summary>
    /// [RSDA] Return Spooled Data Acknowledge
    /// </summary>
    public enum RSDA
    {
        /// <summary>
        /// OK is 0, so the default value is success.
        /// </summary>
        OK = 0,
        Denied_Busy_Try_Later = 1,
        Denied_Spooled_Message_Not_Exist = 2
    }

    /// <summary>
    /// [RSDC] Return Spooled Data mode Code
    /// </summary>
    public enum RSDC
    {
        /// <summary>
        /// Only 0 and 1 are defined. Any other value, cast in, matches neither member.
        /// </summary>
        Transmit_Spooled_Data = 0,
        Purge_Spooled_Data = 1
    }

    /// <summary>
    /// [TIAACK] Acknowledge to TIAReq.
    /// </summary>
    public enum TIAACK
    {
        /// <summary>
        /// Zero is the only success value. Every nonzero value is a rejection reason.
        /// </summary>
        Everything_correct = 0,
        Too_many_SVIDs = 1,
        No_more_traces_allowed = 2,
        Invalid_period = 3,
        Unknown_SVID_specified = 4,
        Invalid_REPGSZ = 5,
        /// <summary>
        /// 0x3f is 63 in decimal, which leaves 6 to 62 unused.
        /// </summary>
        Equipment_specified_error = 0x3f
    }
}
