// Stand-in for the temperature and humidity controller driver, the concrete TempratureHumidityBase
// that no file holds: the base publishes the controller's values; this stand-in has no controller
// to read them from, so they keep their initial values.
using System.Xml;
using MIDEVO.Framework.Common.Device.Bases;

namespace Stubs.Devices
{
    /// <summary>
    /// A temperature and humidity controller as TempratureHumidityBase publishes it.
    /// </summary>
    public class TempratureHumidityStandIn : TempratureHumidityBase
    {
        public TempratureHumidityStandIn(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
        }
    }
}
