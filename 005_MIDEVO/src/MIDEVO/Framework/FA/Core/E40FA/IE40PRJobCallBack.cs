using System.ComponentModel;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// These are callbacks from the framework into the process module, which owns the process job
    /// and substrate objects.
    /// </summary>
    public interface IE40PRJobCallBack
    {
        /// <summary>
        /// Inform the PM  that a process job will be created.
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        [Description("Inform: a Process Job will created.")]
        PRJobCreatState InformPRJobCreate(IE40ProcessJob job, ref APCTunRetCode[] tuningResult);

        /// <summary>
        /// Inform the PM  that a process job state will be changed.
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        [Description("Inform: a Process Job Object will be deleted.")]
        int InformPRJobStateChange(IE40ProcessJob job, PRJobState state);

        /// <summary>
        /// PRJob behavior: PerformPreConditioning
        /// </summary>
        /// <returns></returns>
        bool PerformPreConditioning(IE40ProcessJob pjob);

        /// <summary>
        /// PRJob behavior: InformProcessStart
        /// </summary>
        /// <returns></returns>
        bool InformProcessStart(IE40ProcessJob pjob);

        /// <summary>
        /// PRJob behavior: PerformPostConditioning
        /// </summary>
        /// <returns></returns>
        bool PerformPostConditioning(IE40ProcessJob pjob);

        /// <summary>
        /// PRJob behavior: PerformTerminate
        /// </summary>
        /// <returns></returns>
        bool PerformTerminate(IE40ProcessJob pjob);
    }
}
