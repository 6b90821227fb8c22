/*
 * Database states Close, Open and Error, pinned explicitly to 0, 1 and 2.
 */
namespace Torrozo.Core.RT.DBCore
{
    public enum DataBaseStatus
    {
        Close = 0,
        Open = 1,
        Error = 2
    }
}
