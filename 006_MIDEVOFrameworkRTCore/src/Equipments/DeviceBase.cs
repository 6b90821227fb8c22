/*
 * Stores a device's name and the module it belongs to; both can change after construction.
 */
namespace MIDEVO.Framework.RT.Core.Equipments
{
    public class DeviceBase
    {
        public string Name { get; set; }
        public string Module { get; set; }

        /// <summary>
        /// Takes the module first and the name second.
        /// </summary>
        public DeviceBase(string module, string name)
        {
            Name = name;
            Module = module;
        }
    }
}
