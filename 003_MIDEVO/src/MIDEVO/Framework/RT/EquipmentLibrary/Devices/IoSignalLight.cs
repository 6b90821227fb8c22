/*
 * Drives one digital output as a tower signal light that can be on, off or flashing. SetValue
 * stores the requested status and writes the output directly for On and Off, while Flash only arms
 * a countdown that later periodic Monitor calls work through. Reset clears the countdown and
 * switches the output off, and Terminate drops the output accessor.
 */
using System.Threading;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.IOCore;
using MIDEVO.Framework.Common.Device.Bases;

namespace MIDEVO.Framework.RT.EquipmentLibrary.Devices
{
    public class IoSignalLight : BaseDevice, IDevice
    {
        public DOAccessor doLight;
        public LightType lightType;
        private TowerLightStatus _action;
        private int _count = 0;
        public IoSignalLight()
        {

        }

        public bool Initialize()
        {

            return true;
        }

        public TowerLightStatus GetAciton()
        {
            return _action;
        }

        public bool GetValue()
        {
            return doLight != null && doLight.Value;
        }

        public void SetValue(TowerLightStatus action)
        {
            // This check reads the previous action, so asking for Flash while already flashing
            // does not restart the countdown, and only Single lights get the three-step budget.
            if(_action != TowerLightStatus.Flash && lightType == LightType.Single)
            {
                _count = 3;
            }
            _action = action;
            switch (_action)
            {
                case TowerLightStatus.On:
                    _count = 0;
                    doLight.Value = true;
                    break;
                case TowerLightStatus.Off:
                    _count = 0;
                    doLight.Value = false;
                    break;
                case TowerLightStatus.Flash:
                    break;
            }
        }

        public void Monitor()
        {
            if (_action == TowerLightStatus.Flash)
            {
                // Worked example, starting from a count of 3 with the output off: successive calls
                // toggle it on, then off, then on. The count then reaches 0, so the output is
                // forced off and the status becomes Off.
                if (_count > 0)
                {
                    doLight.Value = !doLight.Value;
                    _count--;

                    if (_count == 0)
                    {
                        doLight.Value = false;
                        _action = TowerLightStatus.Off;
                    }
                }
            }
        }

        public void Reset()
        {
            _count = 0;
            _action = TowerLightStatus.Off;
            doLight.Value = false;
        }

        public void Terminate()
        {
            doLight = null;
        }
    }
}
