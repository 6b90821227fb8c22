/*
 * Seven job states in lifecycle order, with implicit values from Created as 0 to Completed as 6.
 */
namespace MIDEVO.Framework.Common.Jobs
{
    //Job state from JetCtrl
    public enum EnumJetCtrlJobState
    {
        Created,

        Quequed,

        PreJobClean,

        Processing,

        PostJobClean,

        Paused,

        Completed,
    }
}
