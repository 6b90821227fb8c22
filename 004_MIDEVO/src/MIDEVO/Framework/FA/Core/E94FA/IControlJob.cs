using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E40FA;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// An enumeration defining how process jobs of a control job are to be managed.
    /// </summary>
    public enum ProcessOrderMgmtType : int
    {
        /// <summary>
        /// Process jobs shall be processed in the order in which they start processing.
        /// </summary>
        Arrival = 1,
        /// <summary>
        /// Process jobs shall be processed in best known order (minimize processing time).
        /// </summary>
        Optimize = 2,
        /// <summary>
        /// Process jobs shall be processed in the order outlined in the Process Control Spec.
        /// </summary>
        List = 3,
    };

    /// <summary>
    /// Process order management values.
    /// </summary>
    public enum ProcessOrderManagement : int
    {
        /// <summary>
        /// Values match ProcessOrderMgmtType one for one (1, 2, 3), so a cast between the two enums
        /// keeps the meaning; renumbering either one breaks that.
        /// </summary>
        ARRIVAL = 1,
        OPTIMIZE = 2,
        LIST = 3,
    }

    /// <summary>
    /// Process Job Status List entry definition.
    /// </summary>
    [DescriptionAttribute("Process Job Status List entry definition.")]
    public struct PRJobStatusList
    {
        /// <summary>
        /// The Process Job ObjID for entry.
        /// </summary>
        [DescriptionAttribute("The Process Job ObjID for entry.")]
        public string PRJobID;
        /// <summary>
        /// The Process Job State for entry.
        /// </summary>
        [DescriptionAttribute("The Process Job State for entry.")]
        public PRJobState PRState;
    }

    /// <summary>
    /// Output rule for a material status.
    /// </summary>
    public struct OutputRule
    {
        /// <summary>
        /// Typed long while MtrlOutByStatus.MaterialStatus is int, so matching the two needs a
        /// conversion.
        /// </summary>
        public long MaterialStatus;
        /// <summary>
        /// Untyped, so a consumer must know the runtime type it expects for a given status before
        /// casting.
        /// </summary>
        public object RuleValue;
    }

    /// <summary>
    /// Interface definition that represents a structure in the ProcessingCtrlSpec.
    /// </summary>
    [DescriptionAttribute("Interface definition that represents a structure in the ProcessingCtrlSpec.")]
    public struct ProcessCtrl
    {
        /// <summary>
        /// Gets the process job ID.
        /// </summary>
        [DescriptionAttribute("Gets the process job ID.")]
        public string PRJobID;
        /// <summary>
        /// Gets the control rules.
        /// </summary>
        [DescriptionAttribute("Gets the control rules.")]
        public ControlRule[] ControlRules;
        /// <summary>
        /// Gets the output rules.
        /// </summary>
        [DescriptionAttribute("Gets the output rules.")]
        public OutputRule[] OutputRules;
    }

    /// <summary>
    /// Specifies Carrier Substrate Locations where processed materialwill be placed based in Material Status.
    /// </summary>
    [DescriptionAttribute("Specifies Carrier Substrate Locations where processed materialwill be placed based in Material Status.")]
    public struct MtrlOutByStatus
    {
        /// <summary>
        /// Carrier that receives substrates whose Material Status equals MaterialStatus below.
        /// </summary>
        public string CarrierID;
        /// <summary>
        /// Gets the Material Status of substrate.
        /// </summary>
        [DescriptionAttribute("Gets the Material Status of substrate.")]
        public int MaterialStatus;
        /// <summary>
        /// Slots in CarrierID for this status; nothing here ties the length or range to the
        /// carrier's slot count.
        /// </summary>
        public int[] Slots;
    }

    /// <summary>
    /// Maps material from source to destination after processing.
    /// </summary>
    [DescriptionAttribute("Maps material from source to destination after processing.")]
    public struct MtrlOutSpec
    {
        /// <summary>
        /// Destination side of the map; DestinationSlots is read against SourceSlots position by
        /// position.
        /// </summary>
        public string DestinationCarrierID;
        /// <summary>
        /// Same length as SourceSlots is expected, since entry i of one pairs with entry i of the
        /// other; the struct does not enforce it.
        /// </summary>
        public int[] DestinationSlots;
        /// <summary>
        /// An empty or null source carrier is not rejected here, so consumers must check it.
        /// </summary>
        public string SourceCarrierID;
        /// <summary>
        /// As an array field in a struct, copying an MtrlOutSpec shares this array, so changing a
        /// copy's slots changes the original.
        /// </summary>
        public int[] SourceSlots;
    }

    /// <summary> Interface definition representing a Control Job. </summary>
    [DescriptionAttribute("Interface definition representing a Control Job.")]
    public interface IControlJob : IObject
    {
        /// <summary>
        /// Gets a value indicating if the control job can start automatically.
        /// </summary>
        [DescriptionAttribute("Gets a value indicating if the control job can start automatically.")]
        bool StartMethod
        {
            // True means the job may start without a host start command; false means it waits for
            // one.
            get;
        }

        /// <summary>
        /// Gets the current state of the control job.
        /// </summary>
        [DescriptionAttribute("Gets the current state of the control job.")]
        CtrlJobState State
        {
            get;
        }

        /// <summary>
        /// Gets the queue state enable of the control job.
        /// </summary>
        [DescriptionAttribute("Gets the queue state enable of the control job.")]
        bool QueueEnable
        {
            get;
        }

        /// <summary>
        /// Gets a list of carrierID for material that will be used by the control job.
        /// </summary>
        [DescriptionAttribute("Gets a list of carrierID for material that will be used by the control job.")]
        List<string> CarrierInputSpec
        {
            // Holds only carrier IDs, not slots; slot selection comes from the process jobs.
            get;
        }

        /// <summary>
        /// Defines the method for process job initiation.
        /// </summary>
        [DescriptionAttribute("Defines the method for process job initiation.")]
        ProcessOrderMgmtType ProcessOrderManagement
        {
            // Chooses how the process jobs in ProcessingCtrlSpec are ordered for execution.
            get;
        }

        /// <summary>
        /// Defines the process jobs and rules for running each process job that will be run within this control job.
        /// </summary>
        [DescriptionAttribute("Defines the process jobs and rules for running each process job that will be run within this control job.")]
        List<ProcessCtrl> ProcessingCtrlSpec
        {
            // Under List ordering, the position of each entry sets the run order, so reordering
            // the list changes execution.
            get;
        }

        /// <summary>
        /// Gets the source to detination material map after processing.
        /// </summary>
        [DescriptionAttribute("Gets the source to detination material map after processing.")]
        List<MtrlOutSpec> MtrlOutSpec
        {
            get;
        }

        /// <summary>
        /// Gets the carrier substrate locations for each Material Status.
        /// </summary>
        [DescriptionAttribute("Gets the carrier substrate locations for each Material Status.")]
        List<MtrlOutByStatus> MtrlOutByStatus
        {
            get;
        }

        /// <summary>
        /// Gets the data collection plan to be used during execution of control job.
        /// </summary>
        [DescriptionAttribute("Gets the data collection plan to be used during execution of control job.")]
        string DataCollectionPlan
        {
            get;
        }

        /// <summary>
        /// A list of Events that will cause this Job to pause.
        /// </summary>
        [DescriptionAttribute("A list of Events that will cause this Job to pause.")]
        List<int> PauseEvent
        {
            // Event IDs held as ints; an empty list means no event pauses the job.
            get;
        }

        /// <summary>
        /// Gets any process jobs in the active state.
        /// </summary>
        [DescriptionAttribute("Gets any process jobs in the active state.")]
        List<E40ProcessJob> CurrentPrJob
        {
            // Returns job objects, while CurrentPRJob returns IDs; the names differ only in letter
            // case.
            get;
        }

        /// <summary>
        /// Gets any process jobs ID in the active state.
        /// </summary>
        [DescriptionAttribute("Gets any process jobs ID in the active state.")]
        List<string> CurrentPRJob
        {
            // Both members should describe the same active set, so keep them in step.
            get;
        }

        /// <summary>
        /// Defines all the process jobs and their states which are associated with this Control Job.
        /// </summary>
        [DescriptionAttribute("Defines all the process jobs and their states which are associated with this Control Job.")]
        List<PRJobStatusList> PRJobStatusList
        {
            // One entry per associated process job; PRJobStatusList is a struct, so editing an
            // item fetched from the list changes only the copy.
            get;
        }
    }
}
