/*
 * Declares a module that can report whether it is ready for a transfer.
 */
namespace MIDEVO.Framework.RT.Core.Equipments
{
    public interface IDevicePm: IModule
    {
        bool IsTransferReady();
    }
}
