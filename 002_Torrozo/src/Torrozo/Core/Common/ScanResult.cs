/*
 * Result values for a scan; the enum names are the only description.
 */
namespace Torrozo.Core.Common
{
    public enum ScanResult
    {
        Init,
        Fit,
        TypeClash,
        ActualExist,
        ActualNotExist,
    }
}
