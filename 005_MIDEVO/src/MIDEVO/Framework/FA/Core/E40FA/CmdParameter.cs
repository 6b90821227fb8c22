/*
 * Pairs a command parameter name with an untyped value, so readers must cast CmdParmValue.
 */
namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// Command parameter
    /// </summary>
    [System.ComponentModel.Description("Parameter supporting a command type.")]
    public struct CmdParameter
    {
        public string CmdParmName;
        public object CmdParmValue;
    }
}
