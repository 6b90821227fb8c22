/*
 * Declares the WCF contract that fetches every alarm table in one call, and AlarmServiceClient,
 * which forwards GetAlarmTables through ServiceClientWrapper's Invoke under the two names its
 * constructor passes to the base.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torrozo.Core.WCF;

namespace MIDEVO.Framework.Common.Alarms
{
    /// <summary>
    /// The RT's alarm tables: each table's alarm definitions by Id.
    /// </summary>
    [ServiceContract]
    public interface IAlarmDefineService
    {
        [OperationContract]
        Dictionary<int, Dictionary<int, AlarmDefine>> GetAlarmTables();
    }

    public class AlarmServiceClient : ServiceClientWrapper<IAlarmDefineService>, IAlarmDefineService
    {
        public AlarmServiceClient()
            : base("Client_IAlarmDefineService", "AlarmDefineService")
        {
        }

        public Dictionary<int, Dictionary<int, AlarmDefine>> GetAlarmTables()
        {
            // Stays null, and null is returned, if Invoke does not run the delegate.
            Dictionary<int, Dictionary<int, AlarmDefine>> result = null;
            Invoke(svc => result = svc.GetAlarmTables());
            return result;
        }
    }
}
