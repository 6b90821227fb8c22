using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FabConnect.SecsGemInterface.GemModel;
using FACore.E87FA;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E94FA;
using Torrozo.Common.Util;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;

namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// The equipment side of FA: events and logs go to EV and LOG, host commands to the
    /// equipment's operations, equipment constants to the settings (the constant's name is the
    /// setting's), status variables to the published data (the variable's name is the data key),
    /// recipes come from the recipe folder (Recipes\name.rcp), and what the scheduler or the load
    /// ports do goes to their operations (System.*, LP1.*, LP2.*, WaferRobot.MapWafer). As the
    /// user of the E39 root it is told of attribute changes (logged).
    /// </summary>
    public class FAEquipment : IEquipmentCallBack, IE39Callbacks
    {
        private string _terminalMessage = "";

        public FAEquipment()
        {
            DATA.Subscribe("System", "RecvMsgFromHost", () => _terminalMessage);
        }

        public int MaxPRJobSpace
        {
            get { return SC.GetValue("FA.MaxPRJobSpace", 10); }
        }

        public int MaxCtrJobSpace
        {
            get { return SC.GetValue("FA.MaxCtrJobSpace", 10); }
        }

        public bool PostEvent(string eventName, string eventText)
        {
            EV.PostInfoLog(eventName, eventText);
            return true;
        }

        public bool PostLog(string module, string logText)
        {
            LOG.Info($"[{module}] {logText}");
            return true;
        }

        /// <summary>
        /// The host's remote commands: CREATE-JOB (its parameters become the job's), START and
        /// STOP/ABORT (JobId), ONLINE/OFFLINE (ModuleID), CREATEWAFER/DELETEWAFER (ModuleID,
        /// SlotID). An unknown command is refused as invalid, a missing parameter as invalid data,
        /// and an operation the equipment refuses as cannot perform now.
        /// </summary>
        public bool ExcuteCommand(string command, ThreadSafeList<Properties> properties, out RcmdStatus status)
        {
            status = new RcmdStatus { ack = RcmdAcknowledge.Ok_All_Normal, statusList = new List<RcmdErrorStatus>() };
            var parameters = new Dictionary<string, object>();
            foreach (Properties property in properties)
                parameters[property.AttributeID] = property.AttributeData;

            string[] needed;
            switch (command.ToUpper())
            {
                case "CREATE-JOB":
                case "START":
                    needed = new[] { "JobId" };
                    break;
                case "STOP":
                case "ABORT":
                    needed = new string[0];
                    break;
                case "ONLINE":
                case "OFFLINE":
                    needed = new[] { "ModuleID" };
                    break;
                case "CREATEWAFER":
                case "DELETEWAFER":
                    needed = new[] { "ModuleID", "SlotID" };
                    break;
                default:
                    status.ack = RcmdAcknowledge.Invalid_command;
                    PostLog("FA", $"Remote command {command} is unknown");
                    return false;
            }
            foreach (string name in needed.Where(n => !parameters.ContainsKey(n)))
            {
                status.ack = RcmdAcknowledge.Invalid_data_or_argument;
                status.statusList.Add(new RcmdErrorStatus { errorCode = RcmdErrorCode.Missing_Parameter, errorText = name });
            }
            if (status.ack != RcmdAcknowledge.Ok_All_Normal)
                return false;

            bool done;
            switch (command.ToUpper())
            {
                case "CREATE-JOB":
                    done = OP.DoOperation("System.CreateJob", parameters);
                    break;
                case "START":
                    done = OP.DoOperation("System.StartJob", parameters["JobId"]);
                    break;
                case "ONLINE":
                    done = OP.DoOperation(parameters["ModuleID"] + ".SetOnline");
                    break;
                case "OFFLINE":
                    done = OP.DoOperation(parameters["ModuleID"] + ".SetOffline");
                    break;
                case "CREATEWAFER":
                    done = OP.DoOperation("CreateWafer", parameters["ModuleID"], Convert.ToInt32(parameters["SlotID"]));
                    break;
                case "DELETEWAFER":
                    done = OP.DoOperation("DeleteWafer", parameters["ModuleID"], Convert.ToInt32(parameters["SlotID"]));
                    break;
                default: // STOP, ABORT
                    done = OP.DoOperation("System.Abort");
                    break;
            }
            if (!done)
                status.ack = RcmdAcknowledge.Cannot_perform_now;
            PostLog("FA", $"Remote command {command} {string.Join(",", parameters.Select(p => p.Key + "=" + p.Value))}: {status.ack}");
            return done;
        }

        /// <summary>
        /// The recipe files (*.rcp) under the recipe folder, named by their path there without the
        /// extension, e.g. Furnace\Process\Demo.
        /// </summary>
        public string[] GetRecipeList()
        {
            string dir = PathManager.GetRecipeDir();
            return Directory.GetFiles(dir, "*.rcp", SearchOption.AllDirectories)
                .Select(f => f.Substring(dir.Length, f.Length - dir.Length - 4).Replace('/', '\\')).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// The recipe file's text; null when there is none.
        /// </summary>
        public string GetRecipeBody(string recipename)
        {
            string file = RecipeFile(recipename);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        public bool DeleteRecipes(string[] recipenames)
        {
            bool deleted = true;
            foreach (string file in recipenames.Select(RecipeFile))
            {
                if (File.Exists(file))
                    File.Delete(file);
                else
                    deleted = false;
            }
            return deleted;
        }

        public bool IsAllowedToChangeRemote()
        {
            return true;
        }

        public void InformCommunicationStateChange(CommunicationState state)
        {
            PostLog("FA", "Communication state " + state);
        }

        public void InformControlStateChange(ControlState state)
        {
            PostLog("FA", "Control state " + state);
        }

        /// <summary>
        /// The setting's value; empty for a constant that is no setting.
        /// </summary>
        public object GetECValue(string ecname)
        {
            return SC.GetStringValue(ecname) ?? "";
        }

        /// <summary>
        /// False for a constant that is no setting or a value not of its type.
        /// </summary>
        public bool SetECValue(string ecName, object ecValue)
        {
            return SC.SetItemValueFromString(ecName, ecValue.ToString());
        }

        /// <summary>
        /// The published value; empty when nothing is published under the name.
        /// </summary>
        public object GetSVValue(string svname)
        {
            return DATA.Poll(svname) ?? "";
        }

        /// <summary>
        /// Shown to the operator as an event and published as System.RecvMsgFromHost.
        /// </summary>
        public void OnReceivedTerminalMessage(List<string> msg)
        {
            _terminalMessage = string.Join(Environment.NewLine, msg);
            EV.PostInfoLog("FA", "Message from host: " + _terminalMessage);
        }

        #region Process and control jobs

        /// <summary>
        /// A job is accepted when its recipe is in the recipe folder.
        /// </summary>
        public PRJobCreatState InformPRJobCreate(IE40ProcessJob job, ref APCTunRetCode[] tuningResult)
        {
            if (job.RecID == null || !File.Exists(RecipeFile(job.RecID)))
            {
                PostLog("E40", $"Process job {job.objID}: recipe {job.RecID} not found");
                return PRJobCreatState.LOAD_RECIPE_FAIL;
            }
            return PRJobCreatState.SUCCESS;
        }

        public int InformPRJobStateChange(IE40ProcessJob job, PRJobState state)
        {
            PostLog("E40", $"Process job {job.objID} {state}");
            return 0;
        }

        public bool PerformPreConditioning(IE40ProcessJob pjob)
        {
            PostLog("E40", $"Process job {pjob.objID} set up");
            return true;
        }

        /// <summary>
        /// Hands the job to the scheduler: the recipe for each selected slot of the carrier's
        /// load port, then the start.
        /// </summary>
        public bool InformProcessStart(IE40ProcessJob pjob)
        {
            PRMtlName material = pjob.PRMtlNameList != null && pjob.PRMtlNameList.Length > 0 ? pjob.PRMtlNameList[0] : default(PRMtlName);
            string module = Singleton<CarrierManager>.Instance.GetLocationByCarrierId(material.CarrierID ?? "") ?? "";
            int[] slots = material.Slots ?? new int[0];
            var job = new Dictionary<string, object>
            {
                { "JobId", pjob.objID },
                { "Module", module },
                { "SlotSequence", Enumerable.Range(1, 25).Select(s => slots.Contains(s) ? pjob.RecID : "").ToArray() },
                { "LotId", "" },
                { "AutoStart", true },
            };
            return OP.DoOperation("System.CreateJob", job) && OP.DoOperation("System.StartJob", pjob.objID);
        }

        public bool PerformPostConditioning(IE40ProcessJob pjob)
        {
            PostLog("E40", $"Process job {pjob.objID} processed");
            return true;
        }

        public bool PerformTerminate(IE40ProcessJob pjob)
        {
            PostLog("E40", $"Process job {pjob.objID} terminated");
            return true;
        }

        public void InformTargetCarrierArrived(IE40ProcessJob pjob)
        {
            PostLog("E40", $"Process job {pjob.objID}: material arrived");
        }

        public int InformCtrlJobCreate(IE94ControlJob job)
        {
            PostLog("E94", $"Control job {job.objID} created");
            return 0;
        }

        public void InformCtrlJobStateChange(IE94ControlJob job, CtrlJobState state)
        {
            PostLog("E94", $"Control job {job.objID} {state}");
        }

        public void InformCtrlJobHOQ(IE94ControlJob job)
        {
            PostLog("E94", $"Control job {job.objID} to the head of the queue");
        }

        public void InformCtrlJobInQueued(LinkedList<string> jobs)
        {
            PostLog("E94", "Queued control jobs: " + string.Join(",", jobs));
        }

        #endregion

        #region Load ports

        /// <summary>
        /// The content map's substrate and lot IDs go to the wafers of the port's slots.
        /// </summary>
        public bool SetContentMap(int portId, ContentMap[] cmaps)
        {
            for (int slot = 0; slot < cmaps.Length; slot++)
            {
                Singleton<WaferManager>.Instance.UpdateWaferId((ModuleName)portId, slot, cmaps[slot].SubstrateID);
                Singleton<WaferManager>.Instance.UpdateWaferLotId((ModuleName)portId, slot, cmaps[slot].LotID);
            }
            return true;
        }

        public bool SetCarrierID(int portId, string carrierId)
        {
            Singleton<CarrierManager>.Instance.UpdateCarrierId(((ModuleName)portId).ToString(), carrierId);
            return true;
        }

        public bool SetCarrierUsage(int portId, string usage)
        {
            PostLog("E87", $"{(ModuleName)portId} carrier usage {usage}");
            return true;
        }

        /// <summary>
        /// A slot map is acceptable when each slot is empty or correctly occupied.
        /// </summary>
        public bool VerifySlotMap(int portId, SlotSubstrateStatus[] slotmap)
        {
            return slotmap.All(s => s == SlotSubstrateStatus.EMPTY || s == SlotSubstrateStatus.CORRECT_OCCUPIED);
        }

        /// <summary>
        /// True when the port's slots hold that many wafers.
        /// </summary>
        public bool VerifySubstrateCount(int portId, int count)
        {
            return Singleton<WaferManager>.Instance.GetWafers((ModuleName)portId).Count(w => !w.IsEmpty) == count;
        }

        public bool ReleaseCarrier(int portId)
        {
            return OP.DoOperation($"{(ModuleName)portId}.ReleaseCarrier");
        }

        public bool CarrierOutByID(string id, int portid)
        {
            return OP.DoOperation($"{(ModuleName)portid}.CarrierOut", id);
        }

        public bool ProceedToGetSlotMap(int portId, string carrierId)
        {
            return OP.DoOperation("WaferRobot.MapWafer", ((ModuleName)portId).ToString());
        }

        /// <summary>
        /// The port reads the tag and publishes what it read as LPn.CarrierID.
        /// </summary>
        public bool ReadCarrierID(int portId, out string carrierId, out string reason, int startPage = 0, int length = 16)
        {
            bool read = OP.DoOperation($"{(ModuleName)portId}.ReadCarrierID", startPage, length);
            carrierId = read ? (string)DATA.Poll($"{(ModuleName)portId}.CarrierID") : "";
            reason = read ? "" : "Carrier ID read failed";
            return read;
        }

        public bool WriteCarrierID(int portId, string carrierId, out string reason, int startPage = 0, int length = 16)
        {
            bool written = OP.DoOperation($"{(ModuleName)portId}.WriteCarrierID", carrierId, startPage, length);
            reason = written ? "" : "Carrier ID write failed";
            return written;
        }

        public bool InformAccessModeChanged(int portId, bool isauto)
        {
            PostLog("E87", $"{(ModuleName)portId} access mode {(isauto ? "Auto" : "Manual")}");
            return true;
        }

        public bool InformTransferStateChanged(int portId, LPTransferState state)
        {
            PostLog("E87", $"{(ModuleName)portId} transfer state {state}");
            return true;
        }

        public bool InformCarrierAccessStateChange(int portId, string carrierId, AccessStatus state)
        {
            PostLog("E87", $"{(ModuleName)portId} carrier {carrierId} access {state}");
            return true;
        }

        public bool InformCarrierIDStateChange(int portId, string carrierId, string carrierType, CarrierIDStatus state)
        {
            PostLog("E87", $"{(ModuleName)portId} carrier {carrierId} ({carrierType}) ID {state}");
            return true;
        }

        public bool InformCarrierSlotMapStateChange(int portId, string carrierId, SlotMapStatus state)
        {
            PostLog("E87", $"{(ModuleName)portId} carrier {carrierId} slot map {state}");
            return true;
        }

        #endregion

        /// <summary>
        /// An attribute of an E39 object (a substrate or location) changed: logged.
        /// </summary>
        public int InformAttrChange(ObjectType objectType, ref IE39Attribute[] newValues)
        {
            foreach (IE39Attribute attribute in newValues)
                PostLog("E39", $"{objectType} {attribute.Name} = {attribute.Value}");
            return 0;
        }

        private static string RecipeFile(string recipeName)
        {
            return Path.Combine(PathManager.GetRecipeDir(), recipeName.Replace('\\', Path.DirectorySeparatorChar) + ".rcp");
        }
    }
}
