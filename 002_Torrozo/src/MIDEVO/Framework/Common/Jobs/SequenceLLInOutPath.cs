/*
 * Five in/out pairings, named by entry letter then exit letter, valued 0 to 4.
 */
namespace MIDEVO.Framework.Common.Jobs
{
    public enum SequenceLLInOutPath
    {
        AInBOut,
        BInAOut,
        DInDOut,
        AInAOut,
        BInBOut
    }
}
