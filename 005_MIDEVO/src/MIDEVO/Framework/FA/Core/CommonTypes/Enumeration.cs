/*
 * Defines the shared result, acknowledgement and state codes as plain enums. Most members are
 * numbered implicitly from 0 in declaration order, so a member's position is its numeric value and
 * reordering changes it. A few enums pin values and leave gaps, so casting an integer that falls
 * in a gap gives an unnamed value that Enum.IsDefined rejects. Every enum here has a member worth
 * 0, which is what default(T) and an unassigned field read as.
 */
namespace MIDEVO.Framework.FA.Core.CommonTypes
{
    public enum ACK10
    {
        Accepted_for_display,
        Message_will_not_be_displayed,
        Terminal_not_available
    }

    public enum ACKC5
    {
        Accepted,
        /// <summary>
        /// Values 1 to 63 have no name; Argument_Invalid is pinned to 64 and Format_Invalid to 65.
        /// </summary>
        Argument_Invalid = 64,
        Format_Invalid = 65
    }

    public enum ACKC7
    {
        Accepted,
        Permission_not_granted,
        Length_error,
        Matrix_overflow,
        PPID_not_found,
        Mode_unsupported,
        Command_will_be_performed_with_completion_signaled_later,
        PM_Disconnect,
        RT_error,
        /// <summary>
        /// Accepted through RT_error take 0 to 8 implicitly, so 9 to 63 stay unnamed; the pinned 64
        /// and 65 equal ACKC5's members of the same names.
        /// </summary>
        Argument_Invalid = 64,
        Format_Invalid = 65
    }

    /// <summary>
    /// Members 0 to 10 run in the same order as ErrorCode's block from 300, so adding 300 gives the
    /// member in the same position, e.g. Tunning_GasType_OutOfBound is 8 and
    /// APC_Tunning_GasType_OutOfBound is 308; APCTunRetCode_Initialization, at 11, has no
    /// counterpart there.
    /// </summary>
    public enum APCTunRetCode
    {
        PJStatus_Validate_Fail,
        PJStatus_Validate_Pass,
        PJPara_StepTime_Invalid,
        PJPara_Pressure_Invalid,
        PJPara_GasFlow_Invalid,
        PJPara_RFPower_Invalid,
        Tunning_ChamberID_Invalid,
        Tunning_ProcessJobID_Invalid,
        Tunning_GasType_OutOfBound,
        Tunning_RFType_OutOfBound,
        Tunning_ParaContent_Invalid,
        APCTunRetCode_Initialization
    }

    public enum CAACK
    {
        Acknowledge_Command_has_been_performed,
        Invalid_command,
        Can_not_perform_now,
        Invalid_data_or_argument,
        Acknowledge_request_will_be_performed_with_completion_signaled_later,
        Rejected_Invalid_state,
        Command_performed_with_errors
    }

    /// <summary>
    /// Control Job select result coding
    /// </summary>
    public enum CJSelectionState : int
    {
        /// <summary>
        /// Values are pinned, so they stay 0, 1 and 2 even if the members are reordered.
        /// </summary>
        ACCEPTED = 0,
        DEFERRED = 1,
        REJECTED = 2
    };


    /// <summary>
    /// Numbered in blocks: 0 to 50 without gaps, then 64, 207, 300 to 310 and 32768 to 32784, with
    /// each explicit value restarting the implicit count.
    /// </summary>
    public enum ErrorCode
    {
        No_error,
        Unknown_object_in_Object_Specifier,
        Unknown_target_object_type,
        Unknown_object_instance,
        Unknown_attribute_name,
        Read_only_attribute_access_denied,
        Unknown_object_type,
        Invalid_attribute_value,
        Syntax_error,
        Verification_error,
        Validation_error,
        Object_identifier_in_use,
        Parameters_improperly_specified,
        Insufficient_parameters_specified,
        Unsupported_option_requested,
        Busy,
        Not_available_for_processing,
        Command_not_valid_for_current_state,
        No_material_altered,
        Material_partially_processed,
        All_material_processed,
        Recipe_specification_related_error,
        Failed_during_processing,
        Failed_while_not_processing,
        Failed_due_to_lack_of_material,
        Job_aborted,
        Job_stopped,
        Job_cancelled,
        Cannot_change_selected_recipe,
        Unknown_event,
        Duplicate_report_ID,
        Unknown_data_report,
        Data_report_not_linked,
        Unknown_trace_report,
        Duplicate_trace_ID,
        Too_many_data_reports,
        Sample_period_out_of_range,
        Group_size_to_large,
        Recovery_action_currently_invalid,
        Busy_with_another_recovery_currently_unable_to_perform_the_recovery,
        No_active_recovery_action,
        Exception_recovery_failed,
        Exception_recovery_aborted,
        Invalid_table_element,
        Unknown_table_element,
        Cannot_delete_predefined,
        Invalid_token,
        Invalid_parameter,
        Load_port_does_not_exist,
        Load_port_already_in_use,
        /// <summary>
        /// Load_port_already_in_use is 49 implicitly, so the pinned 50 continues the run; a member
        /// inserted above would also get 50, and C# accepts that duplicate silently, making both
        /// names one value.
        /// </summary>
        Missing_Carrier = 50,
        Linked_Empty_Slot_On_PJCreate = 64,
        Missing_Process_Job = 207,
        /// <summary>
        /// The members after this one count on from 301 to 310, ending with
        /// APC_Tunning_ParaContent_Invalid.
        /// </summary>
        APC_Tunning_ProcessJobState_Invalid = 300,
        APC_Tunning_ProcessJobState_Pass,     
        APC_Tunning_StepTime_Invalid,        
        APC_Tunning_Pressure_Invalid,         
        APC_Tunning_GasFlow_Invalid,          
        APC_Tunning_RFPower_Invalid,          
        APC_Tunning_ChamberID_Invalid,        
        APC_Tunning_ProcessJobID_Invalid,     
        APC_Tunning_GasType_OutOfBound,        
        APC_Tunning_RFType_OutOfBound,         
        APC_Tunning_ParaContent_Invalid,
        /// <summary>
        /// The sixteen members that follow count up from 32769 to 32784, e.g. Invalid_command is
        /// 32771; the underlying type is int, so none of them overflows.
        /// </summary>
        Action_will_be_performed_at_earliest_opportunity = 32768,
        Action_can_not_be_performed_now,
        Action_failed_due_to_errors,
        Invalid_command,
        Client_Already_Connected,
        Duplicate_ClientID,
        Invalid_ClientType,
        IncompatibleVersions,
        Unrecognized_ClientID,
        Failed_Completed_Unsuccessfully,
        Failed_Unsafe_External_intervention_required,
        Sensor_Detected_Obstacle,
        Material_Not_Sent,
        Material_Not_Received,
        Material_Lost,
        Hardware_Failure,
        Transfer_Cancelled
    }

    public enum FailedReason
    {
        VERIFICATION_NEEDED,
        VERIFICATION_BY_EQUIP_UNSUCCESSFUL,
        READ_FAIL,
        IMPROPER_WAFERPOSITION,
        WRONG_PORT,
        REQEUEST,
        DUPLICATED,
        BREAKAGE,
        MAPPINGERROR
    }

    public enum GRANT6
    {
        Permission_granted,
        Busy,
        Not_interested
    }

    public enum OBJACK : int
    {
        /// <summary>
        /// SUCCESS is 0, so an unassigned OBJACK reads as success.
        /// </summary>
        SUCCESS = 0,
        FAILURE = 1
    };

    public enum OBJCMD
    {
        /// <summary>
        /// None is 0 and therefore the value of an unassigned OBJCMD.
        /// </summary>
        None = 0,
        Attach = 1,
        Detach = 2,
        Reattach = 3,
        SetAttr = 4,
    }


    [System.ComponentModel.Description("Indicates the On or Off state of an element of the equipment.")]
    public enum OnOffState
    {
        /// <summary>
        /// OffState is 0, so an unassigned OnOffState reads as off; Pulse is 2.
        /// </summary>
        OffState,
        OnState,
        Pulse
    }

    public enum PPGNT
    {
        OK,
        Already_Have,
        No_Space,
        Invalid_PPID,
        Busy_Try_Later,
        Will_Not_Accept
    }

    /// <summary>
    ///PRJOB creation context checked by equipment. 0 on success. Otherwise it means:
    /// </summary>
    public enum PRJobCreatState
    {
        /// <summary>
        /// Command Accepted
        /// </summary>
        SUCCESS = 0,
        /// <summary>
        /// At least one PPID is unknown to the equipment
        /// </summary>
        LOAD_RECIPE_FAIL = 1,
        /// <summary>
        /// At least out-of-range-bound tuning parameter
        /// </summary>
        APC_PARAMETERS_OVERBOUND = 3,
        /// <summary>
        /// At least one material cannot be processed, but possibly not all. Maybe due to missing material, SLOTNO and SLOTMAP are inconsistent or are not available
        /// </summary>
        SLOT_NOT_AVAILABLE = 4
    }

    public enum RSDA
    {
        OK,
        Denied_Busy_Try_Later,
        Denied_Spooled_Message_Not_Exist
    }

    public enum RSDC
    {
        Transmit_Spooled_Data,
        Purge_Spooled_Data
    }

    public enum RcmdErrorCode
    {
        /// <summary>
        /// No_error is 0 and the five error codes follow as 1 to 5 in declaration order.
        /// </summary>
        No_error,
        Invalid_Parameter_Name,                // Invalid Parameter Name
        Invalid_Parameter_Value,               // Invalid Parameter Value
        Invalid_Parameter_Format,              // Invalid Parameter Value, e.g. incorrect data type or range within datatype entry (e.g. 256 for U1)
        Missing_Parameter,                     // Missing Parameter (Value specified in RecipeName, VariableArg, etc.)
        Duplicate_Parameter,                   // Duplicate Parameter (Value specified in all 3 locations)
    }

    public enum TIAACK
    {
        Everything_correct,
        Too_many_SVIDs,
        No_more_traces_allowed,
        Invalid_period,
        Unknown_SVID_specified,
        Invalid_REPGSZ,
        /// <summary>
        /// Pinned to 63, which leaves 6 to 62 unnamed after Invalid_REPGSZ at 5.
        /// </summary>
        Equipment_specified_error = 63
    }
}
