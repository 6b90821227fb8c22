/*
 * Four recipe kinds with implicit values 0 to 3, PreLotClean being 0.
 */
namespace MIDEVO.Framework.Common.Jobs
{
    // Job Recipe Type
    public enum JobRecipeType
    {
        PreLotClean,

        Process,

        WTWClean,

        PostLotClean,
    }
}
