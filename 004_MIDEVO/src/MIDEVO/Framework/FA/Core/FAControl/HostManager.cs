/*
 * Forwards process job milestone notices to a shared FAJobController and exposes its control job
 * and process job tables as static members. Until _controller is assigned, notices are dropped
 * without error and both table properties return null.
 */
namespace MIDEVO.Framework.FA.Core.FAControl
{
    using System.Collections.Generic;
    using MIDEVO.Framework.FA.Core.E40FA;
    using MIDEVO.Framework.FA.Core.E90FA;
    using MIDEVO.Framework.FA.Core.E94FA;

    public static class HostManager
    {
        /// <summary>
        /// Public and writable from anywhere, with no locking; each later call reads whatever
        /// controller is assigned at that moment.
        /// </summary>
        public static FAJobController _controller;

        public static void NotifyPRJobMileStone(E40ProcessJob pJob, PRJobMileStoneEnum mstone)
        {
            if (_controller != null)
                _controller.NotifyPRJobMileStone(pJob, mstone);
        }
        public static Dictionary<string, E94ControlJob> FAControlJobs
        {
            get
            {
                if (_controller != null)
                    return _controller.FAControlJobs;
                return null;
            }
        }
        public static Dictionary<string, E40ProcessJob> FAProcessJobs
        {
            get
            {
                if (_controller != null)
                    return _controller.FAProcessJobs;
                return null;
            }
        }
    }
}
