/*
 * Gives callers of the shared AlarmClient instance one IAlarmDefineService, built as an
 * AlarmServiceClient on the first read of Service and reused afterwards.
 */
using System.ServiceModel;
using Torrozo.Core.Util;

namespace MIDEVO.Framework.Common.Alarms
{
    public class AlarmClient : Singleton<AlarmClient>
    {
        private IAlarmDefineService _service;

        public IAlarmDefineService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = new AlarmServiceClient();
                }
                return _service;
            }
        }
    }
}
