/*
 * Three chuck states per wafer; Init has value 0 and is therefore the enum default.
 */
namespace Torrozo.Core.Common
{
    // 每一个Wafer的卡盘状态
    public enum EnumWaferChuckStatus
    {
        Init,
        Chucked,
        Dechucked,
    }
}
