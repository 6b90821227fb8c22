/*
 * Plain data holder that pairs a light type with a tower status.
 */
using MIDEVO.Framework.Common.Device.Bases;

namespace MIDEVO.Framework.RT.EquipmentLibrary.Devices
{
    public class SignalLightParam
    {
        public LightType lightType;
        public TowerLightStatus action;
    }
}
