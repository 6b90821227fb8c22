/*
 * Declares job control callbacks: creating process and control jobs, registering and posting
 * events or alarms, running commands and reading recipes. AssignControlJob receives its process
 * jobs as a list of strings.
 */
using System.Collections.Generic;
using MIDEVO.Framework.FA.Core.E40FA;

namespace MIDEVO.Framework.FA.Core.FAInterface
{
    /// <summary> Interface definition of job control callbacks. </summary>
    public interface IJobControlCallBack
    {
        bool AssignProcessJob(ProcessMaterialName matrial, string recipe, ProcessRecipeMethod method, Dictionary<string, object> RecVariableList, string pjid);

        bool AssignControlJob(string cjID, string module, List<string> pjList);

        bool RegisterEvent(bool isAlarm, string eventname, string eventcontext);

        bool PostEvent(bool isAlarm, string eventname, Dictionary<string, string> dvid, Dictionary<string, object> objdvid);

        /// <summary>
        /// Same shape as IHostCallBack.ExecuteFACommand: a bool result plus a reason string through
        /// the out parameter.
        /// </summary>
        bool ExcuteCommand(string command, object[] paras, out string reason);

        string[] GetRecipeList(string param);

        string GetRecipeBody(string param, string recipename);
    }
}
