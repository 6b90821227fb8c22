/*
 * Declares the equipment-side operations the host service invokes: status variable reads, a
 * generic command entry, fixed run commands, carrier and load port actions, recipe queries, and
 * lookups of process jobs, control jobs and load ports. Every bool-returning method also hands
 * back a reason string through an out parameter.
 */
using System.Collections.Generic;
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E94FA;

namespace MIDEVO.Framework.FA.Core.FAInterface
{
    /// <summary> Interface definition of the equipment side called by the host service. </summary>
    public interface IHostCallBack
    {
        string GetSvidValue(string svName);

        /// <summary>
        /// Counterpart of GetSvidValue that returns a SECsDataItem rather than a plain string.
        /// </summary>
        SECsDataItem GetListSvidValue(string svName);

        bool ExecuteFACommand(string command, object[] paras, out string reason);

        bool Start(out string reason);

        bool Pause(out string reason);

        bool Resume(out string reason);

        bool Abort(out string reason);

        bool HostStartTransfer(SortHostCommand cmd, out string reason);

        bool LotComplete(string lotId, out string reason);

        bool ReadCarrierID(int portId, int startpage, int length, out string reason);

        bool WriteCarrierID(int portId, string rfid, int startpage, int length, out string reason);

        bool Unclamp(int portId, out string reason);

        bool Load(int portId, out string reason);

        bool Unload(int portId, out string reason);

        bool ScanSlot(int portId, out string reason);

        bool PPSelect(string recipeId, out string reason);

        bool CarrierHandle(string strAction, int portID, FACarrier carobj, out string reason);

        string[] GetRecipeList(string param);

        string GetRecipeBody(string param, string recipename);

        /// <summary>
        /// These three getters return dictionaries keyed by string, holding the process jobs, the
        /// control jobs and the load port carrier objects respectively.
        /// </summary>
        Dictionary<string, E40ProcessJob> GetFAProcessJobs();

        Dictionary<string, E94ControlJob> GetFAControlJobs();

        Dictionary<string, global::FACore.E87FA.CarrierOnLPObject<MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase.ILoadPort>> GetFALoadPorts();
    }
}
