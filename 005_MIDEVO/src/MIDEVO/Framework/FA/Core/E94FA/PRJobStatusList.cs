namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;
    using MIDEVO.Framework.FA.Core.E40FA;

    /// <summary>
    /// Defines an individual entry in the PRJobStatusList.
    /// </summary>
    [Description("Process Job Status List entry definition.")]
    public struct PRJobStatusList
    {
        /// <summary>
        /// Gets the process job id.
        /// </summary>
        [Description("The Process Job ObjID for entry.")]
        public string PRJobID;

        /// <summary>
        /// Gets the state of the process job.
        /// </summary>
        [Description("The Process Job State for entry.")]
        public PRJobState PRState;
    }
}
