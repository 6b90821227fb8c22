/*
 * Numbers the leak check scopes, from the chamber alone up to chamber, gas line and FAC.
 */
namespace VenusCommon
{
    public enum LeakCheckMode
    {
        ChamberOnly = 0,
        ChamberAndGasLine = 1,
        ChamberAndGasLineAndFAC = 2
    }

}
