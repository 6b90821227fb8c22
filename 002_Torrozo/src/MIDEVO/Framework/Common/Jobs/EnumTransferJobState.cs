/*
 * A transfer job's progress states, and whether it loads or unloads.
 */
namespace MIDEVO.Framework.Common.Jobs
{
    public enum EnumTransferJobState
    {
        Created,
        Running,
        Completed,
    }

    public enum EnumTransferJobType
    {
        Load,
        Unload,
    }
}
