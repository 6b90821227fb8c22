/*
 * Wafer type codes, with None as the default value (zero).
 */
namespace Torrozo.Core.Common
{
    public enum WaferType { None, P, M, M1, M2, SD, ED, XD, T };//T超薄硅片
}
