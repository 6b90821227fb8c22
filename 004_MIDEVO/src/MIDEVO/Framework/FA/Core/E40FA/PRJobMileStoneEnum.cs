/*
 * Five job milestones numbered 1 to 5, so default zero names none.
 */
namespace MIDEVO.Framework.FA.Core.E40FA
{
    public enum PRJobMileStoneEnum
    {
        JobSetup = 1,
        JobProcessing = 2,
        JobProcessingComplete = 3,
        JobComplete = 4,
        JobWaitForStart = 5
    }
}
