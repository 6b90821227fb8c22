using System;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    [System.ComponentModel.Description("Defines the order by which material in the process jobs material list will be processed.")]
    public enum PRMtrlOrder
    {
        /// <summary>
        /// Values are implicit from 0.
        /// </summary>
        ARRIVAL,
        OPTIMIZE,
        LIST
    }

    [System.ComponentModel.Description("Specification of the process job recipe.")]
    public struct PRRecipe
    {
        /// <summary>
        /// Indication of recipe specification type, whether tuning is applied and which method is used.
        /// </summary>
        [System.ComponentModel.Description("Indication of recipe specification type, whether tuning is applied and which method is used.")]
        public PRRecipeMethod recipeMethod;

        /// <summary>
        /// The process job recipe identifier shall be unique within the domain of the processing agent.
        /// </summary>
        [System.ComponentModel.Description("The process job recipe identifier shall be unique within the domain of the processing agent.")]
        public string recID;

        /// <summary>
        /// Parameters required depend on the recipe method selected.
        /// </summary>
        [System.ComponentModel.Description("Parameters required depend on the recipe method selected.")]
        public RecipeVariable[] recVar;
    }

    /// <summary>
    /// Process job milestone.
    /// </summary>
    [System.ComponentModel.Description("Process job milestone.")]
    public enum PRJobMilestone
    {
        PR_Job_Setup,
        PR_Job_Processing,
        PR_Job_Processing_Complete,
        PR_Job_Complete,
        /// <summary>
        /// PR_Job_Waiting_for_Start is last, out of lifecycle order, so do not compare milestones
        /// by number.
        /// </summary>
        PR_Job_Waiting_for_Start
    }

    /// <summary>
    /// Indicates that the processing resource start processing immediately when ready.
    /// </summary>
    [System.ComponentModel.Description("Indicates that the processing resource start processing immediately when ready.")]
    public enum PRProcessStart
    {
        Manual_Start,
        Automatic_Start
    }

    /// <summary>
    /// A unique state of the process job according to the process job state model.
    /// </summary>
    [System.ComponentModel.Description("A unique state of the process job according to the process job state model.")]
    public enum PRJobState
    {
        /// <summary>
        /// Values are implicit from 0, so QUEUED is the default. The order does not follow the
        /// lifecycle: EXECUTING, NO_STATE and RESUMED come after the terminal states, so ordinal
        /// comparisons such as state &gt;= STOPPED do not mean "finished".
        /// </summary>
        QUEUED,              // The job is queued. The job has been created and is waiting to be set up.
        SETTING_UP,          // The job is in setup. 
        WAITING_FOR_START,   // The job is waiting to be started
        PROCESSING,          // The job is performing its processing.
        PROCESS_COMPLETE,    // The job has completed its processing but has not completed its cleanup yet.  
        /// <summary>
        /// RESERVED holds slot 5 so that the members after it keep their values.
        /// </summary>
        RESERVED,
        PAUSING,             // The job is being paused.
        PAUSED,              // The job is paused.
        STOPPING,            // The job is being stopped.
        ABORTING,            // The job is being aborted.
        STOPPED,             // The job is stopped.  No further activity is occuring.
        ABORTED,             // The job is aborted.  
        EXECUTING,  
        NO_STATE,             //  No state to report
        RESUMED,
    }

    /// <summary>
    /// A struct of job specification.
    /// </summary>
    [System.ComponentModel.Description("A struct of job specification.")]
    public struct PRJobMultiSpec
    {
        public string PRJobID;
        
        public PRMtlType PRMaterialsType;
        
        public PRMtlName[] PRMtlName;

        public PRRecipe PRRec;

        /// <summary>
        /// Start mode is a bool here, while the PRProcessStart enum also exists. The mapping from
        /// true and false to Manual_Start or Automatic_Start is not fixed by this struct.
        /// </summary>
        public bool PRStartMethod;

        public int[] PRPauseEvent;
    }

    /// <summary>
    /// Identifier of the material being processed
    /// </summary>
    [System.ComponentModel.Description("Identifier of the material being processed")]
    public struct PRMtlName
    {
        /// <summary>
        /// The ID of the carrier if PRMtlType is Carrier.
        /// </summary>
        [System.ComponentModel.Description("The ID of the carrier if PRMtlType is Carrier.")]
        public string CarrierID;

        /// <summary>
        /// The slots in the carrier that contain material to process if PRMtlType is Carrier.
        /// </summary>
        [System.ComponentModel.Description("The slots in the carrier that contain material to process if PRMtlType is Carrier.")]
         public int[] Slots;

        /// <summary>
        /// The IDs of the Substrates if PRMtlType is Substrate.
        /// </summary>
         [System.ComponentModel.Description("The IDs of the Substrates if PRMtlType is Substrate.")]
         public string[] SubstrateID;

        /// <summary>
        /// The Index of the carrier if PRMtlType is Carrier.
        /// </summary>
         [System.ComponentModel.Description("The Index of the carrier if PRMtlType is Carrier.")]
         public int Index;   
    }

    /// <summary>
    /// Variables supporting a recipe method.
    /// </summary>
    [System.ComponentModel.Description("Variables supporting a recipe method.")]
    public struct RecipeVariable
    {
        public string RecipeVarName;

        /// <summary>
        /// The value is carried as a SECS data item, so its format is preserved when it is sent.
        /// </summary>
        public FabConnect.SecsGemInterface.Common.SECsDataItem RecipeVarValue;
    }

    [System.ComponentModel.Description("Indication of recipe specification type, whether tuning is applied and which method is used.")]
    public enum PRRecipeMethod
    {
        /// <summary>
        /// There is no member with value 0, so a default PRRecipeMethod holds an unnamed value.
        /// </summary>
        Recipe_only = 1,
        Recipe_with_VariableTuning = 2,
    }

    [System.ComponentModel.Description("Identifies the type of material being processed.")]
    public enum PRMtlType
    {
        /// <summary>
        /// Numbering starts at 1, so a default PRMtlType of 0 has no name.
        /// </summary>
        wafers = 1,
        cassette = 2,
        die_or_chips = 3,
        boats = 4,
        ingots = 5,
        Stripframes = 6,
        lots = 7,
        magazines = 8,
        packages = 9,
        plates = 10,
        tubes = 11,
        waterframes = 12,

        /// <summary>
        /// carrier and substrate are given values after 12 and select which PRMtlName fields apply.
        /// </summary>
        carrier = 13,
        substrate = 14
    }

    public enum PRCmdName
    {
        /// <summary>
        /// Values are implicit from 0, so ABORT is the default.
        /// </summary>
        ABORT,
        STOP,
        CANCEL,
        PAUSE,
        RESUME,
        STARTPROCESS
    }

    [System.ComponentModel.Description("Indicates whether the activity was successful.")]
    public enum PRAck
    {
        Successful,
        Unsuccessful,
        Later
    }

    public enum PRErrorCode
    {
        Successful,
        Fail
    }
}
