namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// Defines the processing order with respect to materials.
    /// </summary>
    public enum ProcessOrderManagement
    {
        /// <summary>
        /// 1 means WIP substrates are processed starting with the first material to arrive.
        /// </summary>
        ARRIVAL = 1,

        /// <summary>
        /// 2 means material will be processing starting with the highest-priority material.
        /// Optimize (Optimal Cluster) - the equipment chooses from material that is matched with the active process jobs.
        /// </summary>
        OPTIMIZE,

        /// <summary>
        /// 3 means substrates are processed starting with the Material defined in this CJ, starting from the first one.
        /// </summary>
        LIST
    }

    /// <summary>
    /// Defines the method for process job initiation.
    /// </summary>
    public enum ProcessOrderMgmtType
    {
        /// <summary>
        /// Process jobs are initiated in order of material arrival.
        /// </summary>
        Arrival = 1,

        /// <summary>
        /// The equipment optimizes the order of process job initiation.
        /// </summary>
        Optimize = 2,

        /// <summary>
        /// Process jobs are initiated in the order of the list.
        /// </summary>
        List = 3
    }
}
