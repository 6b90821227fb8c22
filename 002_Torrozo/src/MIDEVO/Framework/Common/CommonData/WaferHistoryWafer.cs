namespace MIDEVO.Framework.Common.CommonData
{
    /// <summary>
    /// The wafer chosen in the wafer history, handed on when the menu changes.
    /// </summary>
    public class WaferHistoryWafer
    {
    }
}
