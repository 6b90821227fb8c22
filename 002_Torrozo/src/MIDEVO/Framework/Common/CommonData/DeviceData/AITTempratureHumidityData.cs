using System;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData.DeviceData
{
    /// <summary>
    /// A temperature and humidity controller's data as a derived controller publishes it under
    /// Module.Name.DeviceData; the base names no member of it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITTempratureHumidityData
    {
    }
}
