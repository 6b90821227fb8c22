// Stand-in for the temperature controller driver, the concrete TempSensorBase that no file holds:
// it reads each channel from a PLC analog input of its node (aiCH1, aiCH2, ...) where the real
// driver asks the controller, and passes each reading through the channel's TempDataFilter (its
// filtered value read back as the filter publishes it). With System.IsSimulatorMode on,
// TempSensorBase simulates the readings itself and does not call it.
using System.Linq;
using System.Xml;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;

namespace Stubs.Devices
{
    /// <summary>
    /// A temperature sensor whose channels are PLC analog inputs, each filtered as the FilterType
    /// setting of its scBasePath says.
    /// </summary>
    public class TempSensorStandIn : TempSensorBase
    {
        private readonly AIAccessor[] _aiChannels;
        private TempDataFilter[] _filters;

        public TempSensorStandIn(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
            _aiChannels = Enumerable.Range(1, MaxChannels).Select(ch => ParseAiNode($"aiCH{ch}", node, ioModule)).ToArray();
        }

        protected override bool HandleInitialize()
        {
            int pollInterval = SC.SafeGetValue($"{ScBasePath}.PollInterval", 100);
            _filters = Enumerable.Range(1, MaxChannels).Select(ch => new TempDataFilter(Module, $"{Name}CH{ch}", pollInterval, MinimalTemp, ScBasePath)).ToArray();
            bool ret = true;
            foreach (var filter in _filters)
                ret &= filter.Initialize(out _);
            return ret;
        }

        protected override double[] HandleReadTemp()
        {
            var temps = new double[MaxChannels];
            for (int i = 0; i < MaxChannels; i++)
            {
                _filters[i].Update(_aiChannels[i].FloatValue);
                temps[i] = (double)DATA.Poll($"{Module}.Temp.Filter.{_filters[i].SensorName}.Filtered");
            }
            return temps;
        }
    }
}
