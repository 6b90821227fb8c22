/*
 * Declares the data shapes for process jobs: milestones, command and operation names, material and
 * recipe specifications, start and acknowledge flags, and two separate job-state enumerations.
 * Nothing here has behaviour; other code fills these structs and switches on these enums. Several
 * enums name the same commands or states in different orders, so any conversion between them has
 * to go by name, not by numeric value.
 */
using System;
using FabConnect.SecsGemInterface; 
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E90FA;
using MIDEVO.Framework.FA.Core.CommonTypes;
using System.ComponentModel;


namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// Members carry no explicit values, so PR_Job_Setup is 0 and PR_Job_Waiting_for_Start is 4;
    /// reordering them changes any stored or cast number.
    /// </summary>
    [Description("Process job milestone.")]
    public enum PRJobMilestone
    { 
        PR_Job_Setup,
        PR_Job_Processing,
        PR_Job_Processing_Complete,
        PR_Job_Complete,
        PR_Job_Waiting_for_Start
    }

    [Description("Parameter supporting a command type.")]
    public struct CmdParameter
    {
        public string CmdParmName;
        public Object CmdParmValue;
    }

    /// <summary>
    /// Which fields are meaningful depends on the job's material type: CarrierID with Slots for
    /// carrier material, SubstrateID for substrate material. A default instance of this struct has
    /// all three fields null.
    /// </summary>
    [Description("Identifier of the material being processed")]
    public struct PRMtlName 
    {
        [Description("The ID of the carrier if PRMtlType is Carrier.")]
        public string CarrierID;

        [Description("The slots in the carrier that contain material to process if PRMtlType is Carrier.")]
        public int[] Slots;

        [Description("The IDs of the Substrates if PRMtlType is Substrate.")]
        public string[] SubstrateID; 
    }

    [Description("Indication of recipe specification type, whether tuning is applied and which method is used.")]
    public enum PRRecipeMethod
    {
        /// <summary>
        /// Numbering starts at 1, so a zero-initialized PRRecipe holds recipeMethod 0, which
        /// matches neither member.
        /// </summary>
        Recipe_only=1,
        Recipe_with_VariableTuning=2
    }

    /// <summary>
    /// Names the same commands as the first six PJOperation members, but in another order: STOP is
    /// 1 here while PJOperation value 1 is CANCEL, so map between them by name.
    /// </summary>
    public enum PRCmdName
    {
        ABORT,
        STOP,
        CANCEL,
        PAUSE,
        RESUME,
        STARTPROCESS,
    }

    public enum PJOperation
    { 
        ABORT,
        CANCEL,
        PAUSE,
        RESUME,
        START_PROCESS,
        STOP,
        CREATEENH,
        DUPLICATE_CREATE,
        MULTI_CREATE,
        DEQUEUE,
        PR_GETALLJOBS,
        PR_GETSPACE,
        PR_SET_RECIPE_VARIABLE,
        PR_SET_START_METHOD,
    }

    [Description("Identifies the type of material being processed.")]
    public enum PRMtlType 
    {
            /// <summary>
            /// Explicit codes run from 1 to 14; carrier is 13 and substrate is 14, the two material
            /// types that PRMtlName's fields refer to.
            /// </summary>
            wafers=1,
            cassette=2,				 
            die_or_chips=3,			 
            boats=4,				 
            ingots=5,				 
            Stripframes=6,		 
            lots=7,			 
            magazines=8,			 
            packages=9,			 
            plates=10,			 
            tubes=11,	
            waterframes=12,
            carrier=13,
            substrate=14
    }

    public enum MtlType
    {
        CARRIER,
        WAFER
    }

    [Description("Defines the order by which material in the process jobs material list will be processed.")]
    public enum PRMtrlOrder 
    {
        ARRIVAL,
        OPTIMIZE,
        LIST
    }
 
    [Description("Specification of the process job recipe.")]
    public struct PRRecipe
    {
        [Description("Indication of recipe specification type, whether tuning is applied and which method is used.")]
        public PRRecipeMethod recipeMethod;

        [Description("The process job recipe identifier shall be unique within the domain of the processing agent.")]
        public string recID;

        [Description("Parameters required depend on the recipe method selected.")]
        public RecipeVariable[] recVar;
    }

    public enum ProcessRecipeMethod
    {
        RECIEP,
        RECIPE_WITH_VAR_TUNING
    }

    [Description("Variables supporting a recipe method.")]
    public struct RecipeVariable
    {
        public string RecipeVarName;
        public SECsDataItem RecipeVarValue;
    }
    
    [Description("Indicates that the processing resource start processing immediately when ready.")]
    public enum PRProcessStart 
    {
        Manual_Start,
        Automatic_Start
    }

    [Description("Indicates whether the activity was successful.")]
    public enum PRAck
    {
        Successful,
        Unsuccessful,
        Later
    }

    public enum PRErrorCode 
    {
        Successful,
        Fail,
    }

    /// <summary>
    /// Shares its name with E39FA.Status. Inside this namespace the name Status binds to this type,
    /// because members of the enclosing namespace take precedence over types brought in by using
    /// directives.
    /// </summary>
    [Description("Reports any errors found.")]
    public struct Status
    {
        public ErrorCode errorCode;
        public string errorText;
    }

    [Description("A struct of job specification.")]
    public struct PRJobMultiSpec
    {
         public string  PRJobID;
         public PRMtlType PRMaterialsType;
         public PRMtlName[] PRMtlName;
         public PRRecipe PRRec;
         public bool PRStartMethod;
         public int[] PRPauseEvent; 
    }

    /// <summary>
    /// The default value is QUEUED (0), whereas ProcessJobState defaults to NONE; the two enums
    /// also order their shared states differently.
    /// </summary>
    [Description("A unique state of the process job according to the process job state model.")]
    public enum PRJobState
    {
        QUEUED,
        SETTING_UP,
        WAITING_FOR_START,
        PROCESSING,
        PROCESS_COMPLETE,
        RESERVED,
        PAUSING,
        PAUSED,
        STOPPING,
        ABORTING,
        STOPPED,
        ABORTED,
        EXECUTING,
        NO_STATE,
        RESUMED,
    }

    public enum ProcessJobState
    { 
        NONE,
        POOLED,
        SETTING_UP,
        WAITING_FOR_START,
        PROCESSING,
        PROCESS_COMPLETE,
        STOPPING,
        PAUSING,
        PAUSED,
        ABORTING,
        ABORTED,
        STOPPED,
    }



}
