/*
 * Extends the Torrozo device contract with a settable module state and a way to list material
 * location names.
 */
namespace MIDEVO.Framework.RT.Core.Equipments
{
    public interface IModule : Torrozo.Core.RT.Device.IDevice
    {
        ModuleStateEnum ModuleState { get; set; }
        string[] GetMaterialLocationNames();
    }

    public enum ModuleStateEnum
    {
        /// <summary>
        /// Init is zero, so a state that was never set reads as Init.
        /// </summary>
        Init = 0,
        Idle,
        Busy,
        Error
    }

}
