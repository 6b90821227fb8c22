namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using MIDEVO.Framework.FA.Core.E39FA;
    using MIDEVO.Framework.FA.Core.E40FA;

    /// <summary>
    /// Interface definition representing a Control Job.
    /// </summary>
    [Description("Interface definition representing a Control Job.")]
    public interface IE94ControlJob : IObject
    {
        /// <summary>
        /// Gets a list of carrierID for material that will be used by the control job.
        /// </summary>
        [Description("Gets a list of carrierID for material that will be used by the control job.")]
        List<string> CarrierInputSpec { get; }

        /// <summary>
        /// Gets any process jobs in the active state.
        /// </summary>
        [Description("Gets any process jobs in the active state.")]
        List<IE40ProcessJob> CurrentPrJob { get; }

        /// <summary>
        /// Gets any process jobs ID in the active state.
        /// </summary>
        [Description("Gets any process jobs ID in the active state.")]
        List<string> CurrentPRJob { get; }

        /// <summary>
        /// Gets the data collection plan to be used during execution of control job.
        /// </summary>
        [Description("Gets the data collection plan to be used during execution of control job.")]
        string DataCollectionPlan { get; }

        /// <summary>
        /// Gets the carrier substrate locations for each Material Status.
        /// Optional.List of the location for the processed materials after processing.Index MtrlOutSpec定义mapping表 
        /// </summary>
        [Description("Gets the carrier substrate locations for each Material Status.")]
        List<MtrlOutByStatus> MtrlOutByStatus { get; }

        /// <summary>
        /// Gets the source to detination material map after processing.
        /// </summary>
        [Description("Gets the source to detination material map after processing.")]
        List<MtrlOutSpec> MtrlOutSpec { get; }

        /// <summary>
        /// Gets the list of Events that will cause this Job to pause.
        /// Optional.A list of Events that will cause this Job to pause
        /// </summary>
        [Description("A list of Events that will cause this Job to pause.")]
        List<int> PauseEvent { get; }

        /// <summary>
        /// Gets the process jobs and their states which are associated with this Control Job.
        /// </summary>
        [Description("Defines all the process jobs and their states which are associated with this Control Job.")]
        List<PRJobStatusList> PRJobStatusList { get; }

        /// <summary>
        /// Gets the control jobs selected to run.Defines the process jobs and rules for running each process job that will be run within this control job.
        /// </summary>
        [Description("Defines the process jobs and rules for running each process job that will be run within this control job.")]
        List<ProcessCtrl> ProcessingCtrlSpec { get; }

        /// <summary>
        /// Gets the process order management style.Defines the method for process job initiation.
        /// </summary>
        [Description("Defines the method for process job initiation.")]
        ProcessOrderMgmtType ProcessOrderManagement { get; }

        /// <summary>
        /// Gets a value indicating if the control job can start automatically.
        /// Defines the way the Control Job will be advanced.
        /// </summary>
        [Description("Gets a value indicating if the control job can start automatically.")]
        bool StartMethod { get; }

        /// <summary>
        /// Gets the current state of the control job.
        /// </summary>
        [Description("Gets the current state of the control job.")]
        CtrlJobState State { get; }

        /// <summary>
        /// Gets the queue state enable of the control job.
        /// </summary>
        [Description("Gets the queue state enable of the control job.")]
        bool QueueEnable { get; }
    }
}
