/*
 * Connects the equipment to a SECS/GEM host through one GEM controller (_gem). Initialize loads
 * the model file, applies HSMS settings from system configuration, registers the controller
 * callbacks and starts two periodic jobs. Incoming primary messages are routed by a
 * stream/function key under the shared _locker to handlers that read the nested data items, call
 * the equipment callback (_equipment) or the FAJobController singleton, and reply on the request's
 * transaction ID. Outgoing events and alarms go into a bounded queue through NotifyEvent and
 * NotifyAlarm, and MonitorFaTask drains it by filling data variables and then sending a report or
 * setting an alarm. SvidTask copies status variable values from the equipment into the model, so
 * Initialize must run before any other member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Log;
using FabConnect.SecsGemInterface;
using FabConnect.SecsGemInterface.Common;
using FabConnect.SecsGemInterface.Common.ToolModel;
using FabConnect.SecsGemInterface.FabConnection;
using FabConnect.SecsGemInterface.FabConnection.Ports._4._1._0;
using FabConnect.SecsGemInterface.GemModel;
using MIDEVO.Framework.FA.Core.FAInterface;
using Torrozo.Core.RT.SCCore;
using EquipmentState = Torrozo.Core.Common.EquipmentState;
using MIDEVO.Framework.Common.ErrorHandler;
using MIDEVO.Framework.Common.Job;
using MIDEVO.Framework.Common.Equipment;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.RecipeCenter;
using System.Xml;
using System.Threading.Tasks;
using Torrozo.Core.Util;
using Torrozo.Core.Common;
using Torrozo.Common.Util;
using Torrozo.Core.Account;
using MIDEVO.Framework.FA.Core.E94FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.Common.Log;
using FACore.E87FA;
using MIDEVO.Framework.Common.FAServices.SecsDataAttribute;
using MIDEVO.Framework.Common.FAServices.StateMachine;
using Version = FabConnect.SecsGemInterface.Common.ToolModel.Version;


namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// Implements IFAHost around a single GEM controller. Most members need Initialize to have run
    /// first, because it sets _equipment, loads the model and creates the periodic jobs. Message
    /// handling, remote commands and the event drain all take _locker, so they never run at the
    /// same time.
    /// </summary>
    public class FAHost : IFAHost
    {
        /// <summary>
        /// Created together with the host object but not usable until Initialize has loaded the
        /// model file. Every state property below reads its value from this controller on each
        /// access.
        /// </summary>
        private readonly GEMController _gem = new GEMController();
        /// <summary>
        /// Communication, control and remote-switch states are returned as the text names of the
        /// controller's enum values, so callers compare them as strings.
        /// </summary>
        public string FaCommunicationState
        {
            get { return _gem.CommunicationState.ToString(); }
        }
        public string FaControlState
        {
            get { return _gem.ControlState.ToString(); }
        }
        public string FaControlSubState
        {
            get { return _gem.ControlRemoteSwitch.ToString(); }
        }
        /// <summary>
        /// Reads through the EquipmentController view of _gem. The spooling properties below use
        /// the same view for attribute reads.
        /// </summary>
        public bool IsConnected
        {
            get { return ((EquipmentController)_gem).IsConnected; }
        }
        /// <summary>
        /// Returns the numeric value of the spooling state enum, not its name.
        /// </summary>
        public int SpoolingState
        {
            get { return (int)_gem.SpoolingState; }
        }
        /// <summary>
        /// The spool counters and times are read by GEM variable name as status variable (SV)
        /// attributes and returned as the controller's text, without any parsing.
        /// </summary>
        public string SpoolingActual
        {
            get { return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolCountActual, AttributeType.SV);    }
        }
        public string SpoolingTotal
        {
            get { return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolCountTotal, AttributeType.SV); }

        }
        public string SpoolingFullTime
        {
            get { return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolFullTime, AttributeType.SV);   }
 
        }
        public string SpoolingStartTime
        {
            get { return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolStartTime, AttributeType.SV); }
        }
        /// <summary>
        /// Parses the SpoolEnabled equipment constant with Convert.ToBoolean. Only "True" or
        /// "False" in any letter case convert, any other text throws FormatException to the caller,
        /// and a null string gives false.
        /// </summary>
        public bool IsSpoolingEnable
        {
            get { return Convert.ToBoolean(((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolEnabled, AttributeType.ECV)); }
        }
        /// <summary>
        /// Equipment-side callback set by Initialize. Handlers use it for recipe lists and bodies,
        /// carrier tag access, carrier actions, control job lookup, status variable values and host
        /// remote commands.
        /// </summary>
        public IHostCallBack _equipment;
        /// <summary>
        /// Logical names of the equipment constants held by the controller itself. S2F13 and S2F15
        /// bypass system configuration for these names and only read or write the controller
        /// attribute.
        /// </summary>
        private HashSet<string> _systemBuildInEc = new HashSet<string>();
        /// <summary>
        /// Status variables that SynchronizeSVIDValue leaves alone, so the controller's own values
        /// for alarms, clock, control state, process state and spooling are not overwritten from
        /// the equipment side.
        /// </summary>
        private HashSet<string> _systemBuildInVariables = new HashSet<string>();
        /// <summary>
        /// Hand-off queue between NotifyEvent/NotifyAlarm, which enqueue from any thread, and
        /// MonitorFaTask, which dequeues on its periodic job. Its constructor argument bounds it to
        /// 3000 entries.
        /// </summary>
        private FixSizeQueue<FAEventItem> _lstEvent = new FixSizeQueue<FAEventItem>(3000);
        private PeriodicJob _faMonitorThread;
        private PeriodicJob _svidThread;
        /// <summary>
        /// Date pattern for SubstHistory TimeIn/TimeOut data variables, set in Initialize from the
        /// model clock format: 14 digits with a four-digit year for Numeric, otherwise 12 digits
        /// with a two-digit year.
        /// </summary>
        private string timeFormat;
        /// <summary>
        /// Order matters: callbacks are attached, the model is loaded, HSMS settings are overridden
        /// on the loaded model, ReInitialize runs, the built-in name sets are filled, event items
        /// are registered and only then are the periodic jobs created. Calling it a second time
        /// attaches every handler again.
        /// </summary>
        public void Initialize(IHostCallBack equipment, string modelFile)
        {
            _equipment = equipment;
            // Each incoming controller callback is routed to a private handler here. Remote
            // commands S2F41 and S2F49 come through their own events instead of PrimaryMessageIn.
            _gem.CommunicationStateChanged += OnCommunicationStateChanged;
            _gem.RemoteCommandS2F41In += _gem_RemoteCommandS2F41In;
            _gem.RemoteCommandS2F49In += _gem_RemoteCommandS2F49In;
            _gem.ControlStateChanged += _gem_ControlStateChanged;
            _gem.ShowTrialMessageBox = false;
            _gem.PrimaryMessageIn += _gem_PrimaryMessageIn;

            //读取模型文件和配置文件
            _gem.Initialize(modelFile, PathManager.GetLogDir());

            // configure parameter after initialize
            if (SC.ContainsItem("FA.LocalIpAddress"))
                _gem.EquipmentModel.GemConnection.HSMS.localIPAddress = SC.GetStringValue("FA.LocalIpAddress");
            // Each "FA." key replaces the model file's HSMS value only when the key exists in
            // system configuration. A missing key leaves the value from the model file as it is.
            if (SC.ContainsItem("FA.LocalPortNumber"))
                _gem.EquipmentModel.GemConnection.HSMS.localPortNumber = SC.GetValue<int>("FA.LocalPortNumber");
            if (SC.ContainsItem("FA.T3Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T3Timeout = SC.GetValue<int>("FA.T3Timeout");
            if (SC.ContainsItem("FA.T5Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T5Timeout = SC.GetValue<int>("FA.T5Timeout");
            if (SC.ContainsItem("FA.T6Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T6Timeout = SC.GetValue<int>("FA.T6Timeout");
            if (SC.ContainsItem("FA.T7Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T7Timeout = SC.GetValue<int>("FA.T7Timeout");
            if (SC.ContainsItem("FA.T8Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T8Timeout = SC.GetValue<int>("FA.T8Timeout");
            if (SC.ContainsItem("FA.LinkTestInterval"))
                _gem.EquipmentModel.GemConnection.HSMS.linktestInterval =
                    SC.GetValue<int>("FA.LinkTestInterval");

            // override sc settings with system sc
            if (SC.ContainsItem("System.FA.LocalIpAddress"))
                _gem.EquipmentModel.GemConnection.HSMS.localIPAddress = SC.GetStringValue("System.FA.LocalIpAddress");
            // The "System.FA." keys are applied after the "FA." keys, so when both exist the
            // system key wins. For example, FA.T3Timeout 45 and System.FA.T3Timeout 60 leave
            // T3Timeout at 60.
            if (SC.ContainsItem("System.FA.LocalPortNumber"))
                _gem.EquipmentModel.GemConnection.HSMS.localPortNumber = SC.GetValue<int>("System.FA.LocalPortNumber");
            if (SC.ContainsItem("System.FA.T3Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T3Timeout = SC.GetValue<int>("System.FA.T3Timeout");
            if (SC.ContainsItem("System.FA.T5Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T5Timeout = SC.GetValue<int>("System.FA.T5Timeout");
            if (SC.ContainsItem("System.FA.T6Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T6Timeout = SC.GetValue<int>("System.FA.T6Timeout");
            if (SC.ContainsItem("System.FA.T7Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T7Timeout = SC.GetValue<int>("System.FA.T7Timeout");
            if (SC.ContainsItem("System.FA.T8Timeout"))
                _gem.EquipmentModel.GemConnection.HSMS.T8Timeout = SC.GetValue<int>("System.FA.T8Timeout");
            if (SC.ContainsItem("System.FA.LinkTestInterval"))
                _gem.EquipmentModel.GemConnection.HSMS.linktestInterval = SC.GetValue<int>("System.FA.LinkTestInterval");

            // Called only after every HSMS override has been written into the model loaded by
            // Initialize.
            _gem.ReInitialize();

            // Chooses the SubstHistory time pattern once. A later change to the model's clock
            // format is not picked up until Initialize runs again.
            timeFormat = _gem.EquipmentModel.Clock.timeFormat == TimeFormatType.Numeric ? "yyyyMMddHHmmss" : "yyMMddHHmmss";

            // system built-in ec
            _systemBuildInEc = new HashSet<string>()
            {
                GEMVariables.EstablishCommunicationsTimeout ,
                GEMVariables.MaxSpoolTransmit,
                GEMVariables.OverWriteSpool ,
                GEMVariables.MaxSpoolCapacity,
                GEMVariables.SpoolEnabled,
                GEMVariables.TimeFormat
            };

            // HashSet.Add ignores names that are already present, so filling this set again leaves
            // one entry per name.
            _systemBuildInVariables.Add(GEMVariables.AlarmsEnabled);
            _systemBuildInVariables.Add(GEMVariables.AlarmsSet);
            _systemBuildInVariables.Add(GEMVariables.Clock);
            _systemBuildInVariables.Add(GEMVariables.ControlState);
            _systemBuildInVariables.Add(GEMVariables.EventsEnabled);
            _systemBuildInVariables.Add(GEMVariables.PPExecName);
            _systemBuildInVariables.Add(GEMVariables.PreviousProcessState);
            _systemBuildInVariables.Add(GEMVariables.ProcessState);
            _systemBuildInVariables.Add(GEMVariables.SpoolCountActual);
            _systemBuildInVariables.Add(GEMVariables.SpoolCountTotal);
            _systemBuildInVariables.Add(GEMVariables.SpoolFullTime);
            _systemBuildInVariables.Add(GEMVariables.SpoolStartTime);
            _systemBuildInVariables.Add(GEMVariables.SpoolState);
            _systemBuildInVariables.Add(GEMVariables.SpoolSubstate);

            // Starts the log cleaner built with argument 60. Terminate stops it.
            _logFabConnectCleaner.Run();
            _logFabConnectCleaner.Run();


            // subscribe event from event manager
            EV.Subscribe(new EventItem(FAEventConstants.EquipmentOFFLINE, FAEventConstants.EquipmentOFFLINE));
            // Registers each control-state and spooling event name with the event manager, using
            // the same text as both key and description.
            EV.Subscribe(new EventItem(FAEventConstants.ControlStateLOCAL, FAEventConstants.ControlStateLOCAL));
            EV.Subscribe(new EventItem(FAEventConstants.ControlStateREMOTE, FAEventConstants.ControlStateREMOTE));
            EV.Subscribe(new EventItem(FAEventConstants.EquipmentConstantChanged, FAEventConstants.EquipmentConstantChanged));
            EV.Subscribe(new EventItem(FAEventConstants.SpoolingActivated, FAEventConstants.SpoolingActivated));
            EV.Subscribe(new EventItem(FAEventConstants.SpoolingDeactivated, FAEventConstants.SpoolingDeactivated));
            EV.Subscribe(new EventItem(FAEventConstants.SpoolingFailed, FAEventConstants.SpoolingFailed));
            // The terminal-message item is dynamic text with format "{0}", so EV.Notify can pass
            // each host message as its argument.
            EV.Subscribe(new EventItem("Host", EventTerminalMessage, "{0}", EventLevel.Information, EventType.DynamicText));

            // Cached so SendEventToHost can build event reports without going through _gem each
            // time.
            ServiceManager = _gem.Services;

            // The monitor drains the event queue every 200 ms and the SVID job refreshes status
            // variables every 100 ms. Terminate stops the monitor.
            _faMonitorThread = new PeriodicJob(200, MonitorFaTask, "Monitor FA Thread", true, true);
            _svidThread = new PeriodicJob(100, SvidTask, "Sychronize SVID Thread", true, true);
            _lastSendMsgTime = DateTime.Now;
        }

        private const string EventControlModeChangeReport = "ControlMode_CHANGE_Report";
        /// <summary>
        /// Event name shared by the registration in Initialize and by both terminal-message notify
        /// hooks. Changing it in one place only would break delivery to subscribers.
        /// </summary>
        private const string EventTerminalMessage = "TerminalMessage";

        DateTime _lastSendMsgTime;
        FabConnect.SecsGemInterface.Application.MessageServices.MessageServiceManager ServiceManager;
        MIDEVO.Framework.Common.Log.LogCleaner _logFabConnectCleaner = new MIDEVO.Framework.Common.Log.LogCleaner(60);

        /// <summary>
        /// Builds the key "S" + stream + "F" + function; for example stream 16, function 11 gives
        /// "S16F11". The whole dispatch holds _locker, so no two handlers run together and none
        /// overlaps with remote commands or with a MonitorFaTask item. A key with no case gets no
        /// reply from here.
        /// </summary>
        private void _gem_PrimaryMessageIn(object sender, SECsPrimaryInEventArgs e)
        {
            lock(_locker)
            {
                // Stream and function are turned into text with ToString, so the keys below are
                // plain decimal numbers with no leading zeros.
                switch ("S" + e.Inputs.Stream.ToString() + "F" + e.Inputs.Function.ToString())
                {
                    case "S2F13":
                        Handle_S2F13(e);
                        break;
                    case "S2F15":
                        Handle_S2F15(e);
                        break;
                    case "S2F25":
                        Handle_S2F25(e);
                        break;
                    case "S10F3":
                        Handle_S10F3(e);
                        break;
                    case "S10F5":
                        Handle_S10F5(e);
                        break;
                    //E30
                    case "S7F17":
                        Handle_S7F17(e);
                        break;
                    case "S7F19":
                        Handle_S7F19(e);
                        break;
                    case "S7F5":
                        Handle_S7F5(e);
                        break;
                    case "S7F23":
                        Handle_S7F23(e);
                        break;
                    case "S7F25":
                        Handle_S7F25(e);
                        break;

					//E87
                    case "S3F17":
                        E87_Handle_cms(e);
                        break;
                    case "S3F19":
                        E87_CancelAllCarrier(e);
                        break;
                    case "S3F27":
                        E87_ChangeAccessModeList(e);
                        break;
                    case "S3F25":
                        E87_PortAction(e);
                        break;
					//e40
                    case "S16F5":
                        E40_Handle_PJCMD(e);
                        break;
                    case "S16F11":
                        E40_Handle_PRJobCreateEnh(e);
                        break;
                    case "S16F13":
                        E40_Handle_PRJobDuplicateCreate(e);
                        break;
                    case "S16F15":
                        E40_Handle_PRJobMultiCreate(e);
                        break;
                    case "S16F17":
                        E40_Handle_PRJobDequeue(e);
                        break;
                    case "S16F19":
                        E40_Handle_PRGetAllJobs(e);
                        break;
                    case "S16F21":
                        E40_Handle_PRGetSpace(e);
                        break;
                    case "S16F23":
                        E40_Handle_PRJobSetRecipeVariable(e);
                        break;
                    case "S16F25":
                        E40_Handle_PRJobSetStartMethod(e);
                        break;
					//e94
                    case "S16F27":
                        E94_Handle_CtrJobCMD(e);
                        break;
                    case "S14F9":
                        E94_Handle_CtrJobCreate(e);
                        break;
                    case "S14F1":
                        HandleS14F1_GetAttribute(e);
                        break;
                    case "S3F31":
                        HandleS3F31_WriteTag(e);
                        break;
                    case "S3F29":
                        HandleS3F29_ReadTag(e);
                        break;
                }
            }
        }


        #region E157
        /// <summary>
        /// Answers S14F1 with S14F2. The object type comes from item [0][1], object IDs from list
        /// [0][2] and attribute names from the first entry of [0][4]. Only the type "controljob"
        /// builds attribute data. Any exception is answered with S14F0.
        /// </summary>
        private void HandleS14F1_GetAttribute(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(14, 2);

                var strResult = string.Empty;
                LOG.Write("Handle_S14F1, Get Attribute");
                // Lowercased so that "ControlJob" and "CONTROLJOB" both match the case below.
                var objtype = e.Inputs.DataItem[0][1].ToString().ToLower();
                var ids = new List<string>();
                // Collects every requested object ID as text. An empty list here reaches
                // GetCJAttribute as an empty, non-null list, so no job is reported.
                for (int i = 0; i < e.Inputs.DataItem[0][2].Count; i++)
                {
                    ids.Add(e.Inputs.DataItem[0][2][i].ToString());
                }
                var attributes = new List<string>();
                // Attribute names are taken from [0][4][0] only. If that sublist holds two names,
                // exactly those two property names are checked and reported.
                for (int i = 0; i < e.Inputs.DataItem[0][4][0].Count; i++)
                {
                    attributes.Add(e.Inputs.DataItem[0][4][0][i].ToString());
                }

                // flg records that the object type was recognised. errorCode is set by
                // GetCJAttribute: 1 for an unknown job ID, 2 for an unknown attribute name.
                bool flg = false;
                int errorCode = 0;
                switch (objtype)
                {
                    case "controljob":
                        // Reply layout for a control job request: L[ L[per-job data], L[ L[ACK 0,
                        // L[]] ] ]. GetCJAttribute supplies the per-job list.
                        _messageReply.DataItem.AddList();
                        _messageReply.DataItem[0].AddList();
                        _messageReply.DataItem[0][0].Add(GetCJAttribute(ids, attributes, out errorCode));
                        _messageReply.DataItem[0].AddList();
                        _messageReply.DataItem[0][1].AddList();
                        _messageReply.DataItem[0][1][0].Add("ACK", 0, SECsFormat.Integer);
                        _messageReply.DataItem[0][1][0].AddList();

                        flg = true;
                        break;
                }

                // CAACK 1 is appended to the first reply item when the object type was not
                // recognised or when GetCJAttribute reported an error code.
                if (!flg || errorCode != 0)
                    _messageReply.DataItem[0].Add("CAACK", (byte)1, SECsFormat.U4);

                // Sending the reply with the request's transaction ID pairs it with the host's
                // S14F1.
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S14F1 exception:" + exp.Message);
                // Function 0 of the same stream is the reply built for any exception in this
                // handler.
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(14, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        /// <summary>
        /// Validates everything before building anything. If any requested ID is not a current
        /// control job it sets errorCode 1 and returns an empty list. If any attribute name is not
        /// a public property name of E94ControlJob (compared with exact case) it sets errorCode 2
        /// and returns an empty list. A null ID list means every current job.
        /// </summary>
        private SECsDataItem GetCJAttribute(List<string> ids, List<string> attributes, out int errorCode)
        {
            errorCode = 0;
            var list = new SECsDataItem();
            var cjs = _equipment.GetFAControlJobs();
            // Only property names are kept. They are used for validation here and as the filter in
            // ParseAttributeToSecsDataItem.
            var properties = typeof (E94ControlJob).GetProperties().Select(x => x.Name);
            // Any unknown ID fails the whole request. For example, ["CJ1","CJX"] with only CJ1
            // present returns an empty list with errorCode 1.
            if (ids != null)
            {
                foreach (var id in ids)
                {
                    if (!cjs.ContainsKey(id))
                    {
                        errorCode = 1;
                        return list;
                    }
                }
            }
            else
            {
                ids = new List<string>();
                ids.AddRange(cjs.Select(x => x.Key));
            }

            // A null attribute list skips this check, and ParseAttributeToSecsDataItem then
            // reports every non-null property.
            if (attributes != null)
            {
                foreach (var att in attributes)
                {
                    if (!properties.Contains(att))
                    {
                        errorCode = 2;
                        return list;
                    }
                }
            }

            // Each job adds exactly one list at index i, so list[i] always refers to the job just
            // added: L[CJName, L[attribute items]].
            for (var i = 0; i < ids.Count(); i++)
            {
                // The indexer cannot miss here, because every ID was checked against cjs above.
                var q = cjs[ids[i]];

                list.AddList();
                list[i].Add("CJName", q.ObjtID, SECsFormat.ASCII);
                list[i].AddList();
                list[i][1].Add(ParseAttributeToSecsDataItem(q, attributes));
            }

            return list;
        }
        #endregion

        #region E39
        /// <summary>
        /// Answers S3F29 with S3F30. It reads table id [0][0], key [0][1], variable [0][2] and
        /// value [0][3], then asks the equipment to read the carrier ID. The reply holds CAACK 0
        /// and REASON "ACK" whenever nothing throws; an exception is answered with S3F0.
        /// </summary>
        private void HandleS3F29_ReadTag(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController) _gem).Services.CustomMessage.CreateMessage(3, 30);

                var strResult = string.Empty;
                // Each field is read by fixed position, so a shorter request throws here and falls
                // to the S3F0 reply.
                var tableId = e.Inputs.DataItem[0][0].ToInt();
                var key = e.Inputs.DataItem[0][1].ToString();
                // The variable is converted through its text. "12" becomes 12, while text outside
                // -32768..32767 throws OverflowException and gets the S3F0 reply.
                var variable = Convert.ToInt16(e.Inputs.DataItem[0][2].ToString());
                var value = e.Inputs.DataItem[0][3].ToInt();
                // strResult receives the equipment's result text. The reply below is built the
                // same way whatever that text is.
                _equipment.ReadCarrierID(tableId, variable, value, out strResult);

                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("CAACK", (byte)0, SECsFormat.U4);
                _messageReply.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S3F31 exception:" + exp.Message);
                var _messageReply = ((EquipmentController) _gem).Services.CustomMessage.CreateMessage(3, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Answers S3F31 with S3F32. It reads the same four fields as the read-tag handler plus the
        /// carrier ID to write at [0][4], then calls WriteCarrierID. Success gives CAACK 0 with
        /// "ACK", and any exception gives S3F0.
        /// </summary>
        private void HandleS3F31_WriteTag(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 32);

                var strResult = string.Empty;
                var tableId = e.Inputs.DataItem[0][0].ToInt();
                var key = e.Inputs.DataItem[0][1].ToString();
                var variable = Convert.ToInt16(e.Inputs.DataItem[0][2].ToString());
                var value = e.Inputs.DataItem[0][3].ToInt();
                // The carrier ID is the fifth field, so a request with only four fields throws and
                // is answered with S3F0.
                var carrierId = e.Inputs.DataItem[0][4].ToString();
                _equipment.WriteCarrierID(tableId, carrierId, variable, value, out strResult);

                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("CAACK", (byte)0, SECsFormat.U4);
                _messageReply.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S3F31 exception:" + exp.Message);
                var _messageReply = ((EquipmentController) _gem).Services.CustomMessage.CreateMessage(3, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        #endregion

        #region E87
        private void E87_CancelAllCarrier(SECsPrimaryInEventArgs e)
        {
            
        }
        /// <summary>
        /// Answers S3F25 with S3F26. The action name is [0][0] and the port number [0][1]. Only
        /// "changeaccess" and "changeservicestatus" change anything; the other names fall through
        /// to CAACK 1. The port number is cast to ModuleName and that member's name selects the
        /// load port in FAJobController.FAloadports.
        /// </summary>
        private void E87_PortAction(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 26);

                var strResult = string.Empty;
                LOG.Write("Handle_S3F26, E87 Action: Port Action");

                // Action names are compared lowercased, so "ChangeAccess" and "CHANGEACCESS" are
                // the same request.
                var name = e.Inputs.DataItem[0][0].ToString();
                var portid = e.Inputs.DataItem[0][1].ToInt();
                var Changed = false;
                switch (name.ToLower())
                {
                    case "cancelreservationatport":
                        break;
                    case "changeaccess":
                        // The first parameter must be named "accessmode" in any case; otherwise
                        // the switch leaves Changed false and the reply is CAACK 1.
                        if (e.Inputs.DataItem[0][2][0][0].ToString().ToLower() != "accessmode") break;
                        // A value of 0 sets the access mode flag false, and any other number sets
                        // it true. For example, 1 and 2 both pass true.
                        if (e.Inputs.DataItem[0][2][0][1].ToInt() == 0)
                            Singleton<FAJobController>.Instance.FAloadports[((ModuleName) portid).ToString()].SetAccessMode(false);
                        else
                            Singleton<FAJobController>.Instance.FAloadports[((ModuleName) portid).ToString()].SetAccessMode(true);

                        Changed = true;
                        break;
                    case "changeservicestatus":
                        if (e.Inputs.DataItem[0][2][0][0].ToString().ToLower() != "servicestatus") break;
                        if (e.Inputs.DataItem[0][2][0][1].ToInt() == 0)
                            Singleton<FAJobController>.Instance.FAloadports[((ModuleName)portid).ToString()].SetLPtransferInService(false);
                        else
                            Singleton<FAJobController>.Instance.FAloadports[((ModuleName)portid).ToString()].SetLPtransferInService(true);
                        Changed = true;
                        break;
                    case "reserveatport":
                        break;
                    default:
                        break;
                }

                // CAACK 0 means one of the two supported actions was applied; CAACK 1 covers
                // unknown actions and wrong parameter names. REASON is always "ACK".
                _messageReply.DataItem.AddList();
                if (Changed)
                    _messageReply.DataItem[0].Add("CAACK", (byte)0, SECsFormat.U4);
                else
                    _messageReply.DataItem[0].Add("CAACK", (byte)1, SECsFormat.U4);

                _messageReply.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S14F9 exception:" + exp.Message);
                // Reached when an item is missing, a value does not convert or the load-port
                // lookup throws; the host receives S3F0.
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }

        }
        /// <summary>
        /// Answers S3F27 with S3F28. The mode is [0][0] and the port numbers are list [0][1]. Each
        /// port number is cast to ModuleName to find its load port, and the mode sets manual (0) or
        /// auto (1) access.
        /// </summary>
        private void E87_ChangeAccessModeList(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 28);

                var strResult = string.Empty;
                bool Changed = true;
                LOG.Write("Handle_S3F28, E87 Action: Change access list");

                // Only 0 and 1 are accepted as modes. Any other value clears Changed, so no port
                // is touched.
                var para = e.Inputs.DataItem[0][0].ToInt();
                if (para != 0 && para != 1)
                {
                   Changed = false;
                   strResult = "Manual=0,Auto=1,Valid Data Ether";
                }
               List<int> PortIDs = new List<int>();
                // Port numbers are all read before any port is changed, so a conversion error
                // leaves every port unchanged and ends in S3F0.
                for (int i = 0; i < e.Inputs.DataItem[0][1].Count; i++)
                {
                    int id = e.Inputs.DataItem[0][1][i].ToInt();
                    PortIDs.Add(id);
                }

                // Changed only decides whether ports are updated. The reply built below is the
                // same either way.
                if (Changed)
                {
                    for (int i = 0; i < PortIDs.Count; i++)
                    {
                        if (para == 0)
                        {
                            Singleton<FAJobController>.Instance.FAloadports[((ModuleName) PortIDs[i]).ToString()].SetAccessMode(false);
                        }
                        else if (para == 1)
                        {
                            Singleton<FAJobController>.Instance.FAloadports[((ModuleName) PortIDs[i]).ToString()].SetAccessMode(true);
                        }
                    }
                }

                // For example, mode 1 with ports [1,2] first sets auto access on the two load
                // ports named by ModuleName 1 and 2 and then sends this CAACK 0 reply.
                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("CAACK", (byte)0, SECsFormat.U4);
                _messageReply.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S3F27 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        #endregion

        #region E94
        /// <summary>
        /// Answers S14F9 with S14F10 in three outcomes: a parse failure gives OBJACK 1 with
        /// ERRORCODE 1, a refusal by CJCreate gives the job's attributes with OBJACK 1 and
        /// ERRORCODE 2, and success gives the attributes with OBJACK 0 and an empty error list. Any
        /// exception is answered with S14F0.
        /// </summary>
        private void E94_Handle_CtrJobCreate(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(14, 10);

                var strResult = string.Empty;
                LOG.Write("Handle_S14F9, E94 Action: Create Job");
                E94ControlJob cjob;
                // ParseControlJobObj always hands back a job object, even on failure, so cjob is
                // not null here. Its ObjtID is only filled if parsing got that far.
                if (!ParseControlJobObj(e, out cjob))
                {
                    // Parse-failure reply: L[OBJSPEC, L[], L[OBJACK 1, L[ L[ERRORCODE 1, ERRTEXT]
                    // ]]].
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("OBJSPEC", cjob.ObjtID, SECsFormat.ASCII);
                    _messageReply.DataItem[0].AddList(); 
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][2].Add("OBJACK", (byte)1, SECsFormat.U4);
                    _messageReply.DataItem[0][2].AddList();
                    _messageReply.DataItem[0][2][1].AddList();
                    _messageReply.DataItem[0][2][1][0].Add("ERRORCODE", (byte)1, SECsFormat.U4);
                    _messageReply.DataItem[0][2][1][0].Add("ERRTEXT", "CJ format error", SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                // The job is created only after the message has parsed completely. If creation
                // fails, the attributes are echoed back so the host can see what was refused.
                if (!Singleton<FAJobController>.Instance.CJCreate(cjob))
                {
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("OBJSPEC", cjob.ObjtID, SECsFormat.ASCII);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][0].Add("ATTRID", "CarrierInputSpec", SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][0].AddList();
                    // Every input carrier ID is listed under CarrierInputSpec in the order the
                    // host sent them.
                    foreach (var carrierinputspec in cjob.CarrierIputSpec)
                    {
                        _messageReply.DataItem[0][1][0][1].Add("CarrierID", carrierinputspec, SECsFormat.ASCII);
                    }
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][1].Add("ATTRID", "MtrlOutSpec", SECsFormat.ASCII);

                    for (int i = 0; i < cjob.MtrlOutSpec.Count; i++)
                    {
                        _messageReply.DataItem[0][1][1].AddList();
                        _messageReply.DataItem[0][1][1][i].AddList();
                        _messageReply.DataItem[0][1][1][i][0].Add("FromCarrier", cjob.MtrlOutSpec[i].sourceCarID, SECsFormat.ASCII);
                        _messageReply.DataItem[0][1][1][i][0].AddList();
                        foreach (var sourceslot in cjob.MtrlOutSpec[i].sourceSlots)
                            _messageReply.DataItem[0][1][1][i][0][1].Add("FromSlot", sourceslot, SECsFormat.U4);

                        _messageReply.DataItem[0][1][1][i].AddList();
                        _messageReply.DataItem[0][1][1][i][1].Add("ToCarrier", cjob.MtrlOutSpec[i].DestCarID, SECsFormat.ASCII);
                        _messageReply.DataItem[0][1][1][i][1].AddList();
                        foreach (var destslot in cjob.MtrlOutSpec[i].destSlots)
                            _messageReply.DataItem[0][1][1][i][1][1].Add("ToSlot", destslot, SECsFormat.U4);
                    }
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][2].Add("ATTRID", "ProcessOrderMgmt", SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][2].Add("ATTDATA", (int)cjob.ProcessingOrderMgmt, SECsFormat.U4);
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][3].Add("ATTRID", "StartMethod", SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][3].Add("ATTDATA", cjob.StartMethod, SECsFormat.U4);
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][4].Add("ATTRID", "ProcessingCtrlSpec", SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][4].AddList();
                    for (int i = 0; i < cjob.ProcessingCtrlSpec.Count; i++)
                    {
                        _messageReply.DataItem[0][1][4][1].AddList();
                        _messageReply.DataItem[0][1][4][1][i].Add("ProcessJobID", cjob.ProcessingCtrlSpec[i], SECsFormat.ASCII);
                        _messageReply.DataItem[0][1][4][1][i].AddList();
                    }
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][2].Add("OBJACK", (byte)1, SECsFormat.U4);
                    _messageReply.DataItem[0][2].AddList();
                    _messageReply.DataItem[0][2][1].AddList();
                    _messageReply.DataItem[0][2][1][0].Add("ERRORCODE", (byte)2, SECsFormat.U4);
                    _messageReply.DataItem[0][2][1][0].Add("ERRTEXT", "CJ create fail", SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                // Success layout: L[OBJSPEC, L[ L[CarrierInputSpec, L[ids]], L[MtrlOutSpec,
                // L[pairs]], L[ProcessOrderMgmt, n], L[StartMethod, flag], L[ProcessingCtrlSpec,
                // L[...]] ], L[OBJACK 0, L[]] ].
                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("OBJPEC", cjob.ObjtID, SECsFormat.ASCII);
                _messageReply.DataItem[0].AddList();
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][0].Add("ATTRID", "CarrierInputSpec", SECsFormat.ASCII);
                _messageReply.DataItem[0][1][0].AddList();
                // Carrier IDs appear in the order of cjob.CarrierIputSpec, which follows the
                // request.
                foreach (var carrierinputspec in cjob.CarrierIputSpec)
                {
                    _messageReply.DataItem[0][1][0][1].Add("CarrierID", carrierinputspec, SECsFormat.ASCII);
                }
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][1].Add("ATTRID", "MtrlOutSpec", SECsFormat.ASCII);
                _messageReply.DataItem[0][1][1].AddList();
                // Each material-out pair i becomes L[ L[FromCarrier, L[FromSlot...]], L[ToCarrier,
                // L[ToSlot...]] ] inside the list at [0][1][1][1]. A pair with no destination in
                // the request echoes its source carrier and slots, as ParseControlJobObj copied
                // them.
                for (int i = 0; i < cjob.MtrlOutSpec.Count; i++)
                {
                    _messageReply.DataItem[0][1][1][1].AddList();
                    _messageReply.DataItem[0][1][1][1][i].AddList();
                    _messageReply.DataItem[0][1][1][1][i][0].Add("FromCarrier", cjob.MtrlOutSpec[i].sourceCarID, SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][1][1][i][0].AddList();
                    foreach (var sourceslot in cjob.MtrlOutSpec[i].sourceSlots)
                        _messageReply.DataItem[0][1][1][1][i][0][1].Add("FromSlot", sourceslot, SECsFormat.U4);

                    _messageReply.DataItem[0][1][1][1][i].AddList();
                    _messageReply.DataItem[0][1][1][1][i][1].Add("ToCarrier", cjob.MtrlOutSpec[i].DestCarID, SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][1][1][i][1].AddList();
                    foreach (var destslot in cjob.MtrlOutSpec[i].destSlots)
                        _messageReply.DataItem[0][1][1][1][i][1][1].Add("ToSlot", destslot, SECsFormat.U4);
                }
                // The process order is sent as the integer value of the ProcessOrderManagement
                // enum.
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][2].Add("ATTRID", "ProcessOrderMgmt", SECsFormat.ASCII);
                _messageReply.DataItem[0][1][2].Add("ATTDATA", (int)cjob.ProcessingOrderMgmt, SECsFormat.U4);
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][3].Add("ATTRID", "StartMethod", SECsFormat.ASCII);
                _messageReply.DataItem[0][1][3].Add("ATTDATA", cjob.StartMethod, SECsFormat.U4);
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][4].Add("ATTRID", "ProcessingCtrlSpec", SECsFormat.ASCII);
                _messageReply.DataItem[0][1][4].AddList();
                // Each process job ID is sent with an empty list beside it, one entry per
                // ProcessingCtrlSpec element in order.
                for (int i = 0; i < cjob.ProcessingCtrlSpec.Count; i++)
                {
                    _messageReply.DataItem[0][1][4][1].AddList();
                    _messageReply.DataItem[0][1][4][1][i].Add("ProcessJobID", cjob.ProcessingCtrlSpec[i], SECsFormat.ASCII);
                    _messageReply.DataItem[0][1][4][1][i].AddList();
                }
                // OBJACK 0 with an empty error list marks the successful creation.
                _messageReply.DataItem[0].AddList();
                _messageReply.DataItem[0][2].Add("OBJACK", (byte)0, SECsFormat.U4);
                _messageReply.DataItem[0][2].AddList();
                _messageReply.DataItem[0][2][1].AddList();
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S14F9 exception:" + exp.Message);
                // Any exception in parsing, creation or reply building ends here with function 0
                // of stream 14.
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(14, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        /// <summary>
        /// Answers S16F27 with S16F28. The job ID is the first top-level item and the command code
        /// the second. An unknown job ID gets CAACK 1 without any call. Otherwise the command is
        /// passed to the matching FAJobController method and its result decides CAACK 0 or 1.
        /// </summary>
        private void E94_Handle_CtrJobCMD(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 28);

                var strResult = string.Empty;
                LOG.Write("Handle_S16F27, E40 Action: CJ Command");
                // Unlike the other handlers, this one reads top-level items [0] and [1] rather
                // than entries of a wrapping list.
                var cjid = e.Inputs.DataItem[0].ToString();
                // The integer is cast directly to CJOperation. A number with no named member
                // reaches the default case and gets CAACK 1.
                var cmd = (CJOperation)e.Inputs.DataItem[1].ToInt();

                // Only jobs returned by the equipment's control job table can be commanded.
                if (!_equipment.GetFAControlJobs().ContainsKey(cjid))
                {
                    LOG.Write("Handle_S16F6 Error JobID not Existed!");
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("CAACK", (byte)1, SECsFormat.U4);
                    _messageReply.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                var CheckCJ = new SerializableDictionary<string, object>();

                CheckCJ["CJID"] = cjid;

                bool changingState;
                switch (cmd)
                {
                    case CJOperation.ABORT:
                        changingState = Singleton<FAJobController>.Instance.CJAbort(cjid);
                        break;
                    case CJOperation.CANCEL:
                        changingState = Singleton<FAJobController>.Instance.CJCancelled(cjid);
                        break;
                    case CJOperation.DESELECT:
                        changingState = Singleton<FAJobController>.Instance.CJDeselect(cjid);
                        break;
                    // HOQ is acknowledged with success without calling FAJobController, so nothing
                    // changes for it.
                    case CJOperation.HOQ:
                        changingState = true;
                        break;
                    case CJOperation.PAUSE:
                        changingState = Singleton<FAJobController>.Instance.CJPause(cjid);
                        break;
                    case CJOperation.RESUME:
                        changingState = Singleton<FAJobController>.Instance.CJResume(cjid);
                        break;
                    case CJOperation.START:
                        changingState = Singleton<FAJobController>.Instance.CJStart(cjid);
                        break;
                    case CJOperation.STOP:
                        changingState = Singleton<FAJobController>.Instance.CJStop(cjid);
                        break;
                    default:
                        changingState = false;
                        break;
                }
                // Reply layout L[CAACK, REASON]. REASON is "ACK" for both results.
                _messageReply.DataItem.AddList();
                if (changingState)
                    _messageReply.DataItem[0].Add("CAACK", (byte)0, SECsFormat.U4);
                else
                    _messageReply.DataItem[0].Add("CAACK", (byte)1, SECsFormat.U4);

                _messageReply.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S14F9 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(14, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        #endregion

        #region E40
        /// <summary>
        /// Answers S16F5 with S16F6. The process job ID is [0][1] and the command name [0][2].
        /// START, PAUSE, STOP, ABORT and CANCEL are passed to FAJobController. RESUME and unknown
        /// names always answer CAACK 1.
        /// </summary>
        private void E40_Handle_PJCMD(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 6);

                var strResult = string.Empty;
                LOG.Write("Handle_S16F5, E94 Action: PJ Command");
                var pjid = e.Inputs.DataItem[0][1].ToString();
                // Upper-cased so "start" and "Start" both match "START".
                var cmd = e.Inputs.DataItem[0][2].ToString().ToUpper();

                bool ChangeOK = false;

                switch (cmd)
                {
                    case "START":
                        ChangeOK = Singleton<FAJobController>.Instance.PJStart(pjid);
                        break;
                    case "PAUSE":
                        ChangeOK =Singleton<FAJobController>.Instance.PJPauseing(pjid);
                        break;
                    // RESUME is answered as not done without calling FAJobController.
                    case "RESUME":
                        ChangeOK = false;
                        break;
                    case "STOP":
                        ChangeOK =Singleton<FAJobController>.Instance.PJStopping(pjid);
                        break;
                    case "ABORT":
                        ChangeOK =Singleton<FAJobController>.Instance.PJAbort(pjid);
                        break;
                    case "CANCEL":
                        ChangeOK =Singleton<FAJobController>.Instance.PJCancel(pjid);
                        break;
                    default:
                        ChangeOK = false;
                        break;
                }

                // Reply layout L[PRJOBID, L[CAACK, L[ERRORCODE 0, ERRTEXT ""]]]. The error entry
                // does not change with the result.
                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("PRJOBID", pjid, SECsFormat.ASCII);
                _messageReply.DataItem[0].AddList();
                if (ChangeOK)
                    _messageReply.DataItem[0][1].Add("CAACK", (byte)0, SECsFormat.U4);
                else
                    _messageReply.DataItem[0][1].Add("CAACK", (byte)1, SECsFormat.U4);

                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][1].Add("ERRORCODE", (byte)0, SECsFormat.U4);
                _messageReply.DataItem[0][1][1].Add("ERRTEXT", "", SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S14F9 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Answers S16F11 with S16F12. A message that does not parse gets PRJOBID "", ACKA false
        /// and ERRORCODE 1. A job that FAJobController refuses gets its ID, ACKA false, ERRORCODE 2
        /// and the controller's reason. An accepted job gets ACKA true with an empty error list.
        /// </summary>
        private void E40_Handle_PRJobCreateEnh(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 12);

                var strResult = string.Empty;
                LOG.Write("Handle_S16F11, E40 Action:");
                E40ProcessJob pjob;
                // Parsing needs the full layout described on ParseProcssJobObj. Any missing item
                // makes the parse fail here and not in PJEnhCreat.
                if (!ParseProcssJobObj(e, out pjob))
                {
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("PRJOBID", "", SECsFormat.ASCII);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].Add("ACKA", false, SECsFormat.Bool);
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][1].Add("ERRORCODE", (byte)1, SECsFormat.U4);
                    _messageReply.DataItem[0][1][1].Add("REASON", "PJ Format Error", SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                string reason;
                // reason is added after "PJ Create fail . ", so the host sees why the job
                // controller refused the job.
                if (!Singleton<FAJobController>.Instance.PJEnhCreat(pjob, out reason))
                {
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("PRJOBID", pjob.ObjtID, SECsFormat.ASCII);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].Add("ACKA", false, SECsFormat.Bool);
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][1].Add("ERRORCODE", (byte)2, SECsFormat.U4);
                    _messageReply.DataItem[0][1][1].Add("REASON", "PJ Create fail . " + reason, SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                }
                else
                {
                    // Success layout: L[PRJOBID, L[ACKA true, L[]]].
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("PRJOBID", pjob.ObjtID, SECsFormat.ASCII);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].Add("ACKA", true, SECsFormat.Bool);
                    _messageReply.DataItem[0][1].AddList();
                    _gem.SendReply(_messageReply, e.TransactionID);
                }
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S16F11 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        private void E40_Handle_PRJobDuplicateCreate(SECsPrimaryInEventArgs e)
        {

        }
        /// <summary>
        /// Answers S16F15 with S16F16. All jobs are parsed first. Each job is then created in
        /// order, and a failure does not stop the later ones. ACKA starts true and becomes false
        /// when any creation fails; errors are listed per job position.
        /// </summary>
        private void E40_Handle_PRJobMultiCreate(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 16);

                var strResult = string.Empty;
                LOG.Write("Handle_S16F15, E40 Action:");
                E40ProcessJob[] pjobs;
                // On failure pjobs is the empty array set in ParseMultiProcssJobObj's catch
                // branch.
                if (!ParseMultiProcssJobObj(e, out pjobs))
                {
                    for (int i = 0; i < pjobs.Length; i++)
                    {
                        _messageReply.DataItem.AddList();
                        _messageReply.DataItem[i].Add("PRJOBID", "", SECsFormat.ASCII);
                        _messageReply.DataItem[i].AddList();
                        _messageReply.DataItem[i][1].Add("ACKA", false, SECsFormat.Bool);
                        _messageReply.DataItem[i][1].AddList();
                        _messageReply.DataItem[i][1][1].Add("ERRORCODE", (byte)1, SECsFormat.U4);
                        _messageReply.DataItem[i][1][1].Add("REASON", "PJ Format Error", SECsFormat.ASCII);
                    }
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                // Success layout: L[ L[PRJOBID...], L[ACKA, L[ one error list per job ]] ].
                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].AddList();
                // Every parsed job ID is listed, whether or not its creation succeeds below.
                for (int j = 0; j < pjobs.Length; j++)
                {
                    
                    _messageReply.DataItem[0][0].Add("PRJOBID", pjobs[j].ObjtID, SECsFormat.ASCII);

                }
                _messageReply.DataItem[0].AddList();
                // Starts as true. The loop below changes this same item's value to false on any
                // failed creation.
                _messageReply.DataItem[0][1].Add("ACKA", true, SECsFormat.Bool);
                _messageReply.DataItem[0][1].AddList();

                // One error list is appended per job before its creation is tried, so index i
                // always matches job i. For example, with three jobs where only the second fails,
                // the errors are [ L[], L[ERRORCODE 2, REASON], L[] ] and ACKA is false.
                for (int i = 0; i < pjobs.Length; i++)
                {
                    _messageReply.DataItem[0][1][1].AddList();
                    string reason;
                    if (!Singleton<FAJobController>.Instance.PJEnhCreat(pjobs[i], out reason))
                    {
                        // Changes the value of the ACKA item already in the reply instead of
                        // adding a new one.
                        _messageReply.DataItem[0][1][0].Value = false;
                        _messageReply.DataItem[0][1][1][i].Add("ERRORCODE", (byte)2, SECsFormat.U4);
                        _messageReply.DataItem[0][1][1][i].Add("REASON", "PJ Create fail . " + reason, SECsFormat.ASCII);
                    }
                }
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S16F15 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Answers S16F17 with S16F18 without its own try/catch, so an exception propagates to
        /// _gem_PrimaryMessageIn, which releases _locker as it leaves. Each listed job is
        /// terminated in order and every ID that succeeds is echoed.
        /// </summary>
        private void E40_Handle_PRJobDequeue(SECsPrimaryInEventArgs e)
        {
            var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 18);
            _messageReply.DataItem.AddList();
            _messageReply.DataItem[0].AddList();
            _messageReply.DataItem[0].AddList();
            var strResult = string.Empty;
            LOG.Write("Handle_S16F17, Remove process jobs:");
            bool ChangeOK = false;
            // The request is a flat list of process job IDs at [0].
            for (int i = 0; i < e.Inputs.DataItem[0].Count; i++)
            {
                // ChangeOK is overwritten on each pass, so the ACK below reflects only the last
                // ID. For example, [A,B] where A succeeds and B fails echoes A but reports ACK
                // false with code 3.
                ChangeOK = Singleton<FAJobController>.Instance.PJTerminate(e.Inputs.DataItem[0][i].ToString());

                if(ChangeOK)
                    _messageReply.DataItem[0][0].Add("PJob", e.Inputs.DataItem[0][i].ToString(), SECsFormat.ASCII);
            }
          
            // With an empty request list the loop never runs and ChangeOK stays false, so the
            // reply is ACK false with code 3.
            if (ChangeOK)
            {
                _messageReply.DataItem[0][1].Add("ACK", true, SECsFormat.Bool);
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][1].Add("Code", 0, SECsFormat.Int4);
                _messageReply.DataItem[0][1][1].Add("Reason", "Success", SECsFormat.ASCII);
            }
            else
            {
                _messageReply.DataItem[0][1].Add("ACK", false, SECsFormat.Bool);
                _messageReply.DataItem[0][1].AddList();
                _messageReply.DataItem[0][1][1].Add("Code", 3, SECsFormat.Int4);
                _messageReply.DataItem[0][1][1].Add("Reason", "Unknown process job", SECsFormat.ASCII);
            }

            _gem.SendReply(_messageReply, e.TransactionID);
        }

        /// <summary>
        /// Answers S16F19 with S16F20: one L[PJID, PJ_State] per process job, with the state sent
        /// as its enum integer.
        /// </summary>
        private void E40_Handle_PRGetAllJobs(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 20);
                var strResult = string.Empty;
                // i counts the lists added so far, so DataItem[0][i] is always the list that was
                // just appended.
                int i = 0;
                _messageReply.DataItem.AddList();
                // Jobs are listed in the order the FAProcessJobs collection enumerates its values.
                foreach (var pjob in Singleton<FAJobController>.Instance.FAProcessJobs.Values)
                {
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][i].Add("PJID", pjob.ObjtID, SECsFormat.ASCII);
                    _messageReply.DataItem[0][i].Add("PJ_State", (int)pjob.PJstate, SECsFormat.Integer);
                    i++;
                }
                LOG.Write("Handle_S16F20, E94 Action: Get all jobs.");
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S16F19 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        /// <summary>
        /// Answers S16F21 with S16F22, giving how many more process jobs fit under a fixed limit of
        /// 10.
        /// </summary>
        private void E40_Handle_PRGetSpace(SECsPrimaryInEventArgs e)
        {
            try
            {
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 22);
                var strResult = string.Empty;

                // For example, 3 existing jobs give 7 and 12 existing jobs give -2.
                var space = 10 - Singleton<FAJobController>.Instance.FAProcessJobs.Values.Count;

                // Negative space is reported as 0, so the -2 above goes out as 0.
                _messageReply.DataItem.Add("PRJOBSPACE", space >= 0 ? space : 0, SECsFormat.Integer);

                LOG.Write("Handle_S16F21, E94 Action: Get space.");
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception exp)
            {
                LOG.Write("Handle_S16F21 exception:" + exp.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }
        private void E40_Handle_PRJobSetRecipeVariable(SECsPrimaryInEventArgs e)
        {

        }
        private void E40_Handle_PRJobSetStartMethod(SECsPrimaryInEventArgs e)
        {

        }
        #endregion

        #region E87 Functions
        /// <summary>
        /// Answers S3F17 with S3F18. The action name is [0][1]. ParseCarrierObj builds the carrier
        /// from the request, and the equipment carries out the action. A parse failure gives CAACK
        /// 1 and ERRCODE 1, an equipment refusal gives CAACK 2 with its reason, and success gives
        /// CAACK 0 with an empty list.
        /// </summary>
        private void E87_Handle_cms(SECsPrimaryInEventArgs e)
        {
            try
            {
                string strResult = string.Empty;

                LOG.Write("Handle_S3F17, E87 Action:");

                // The action text is passed to the equipment exactly as received, with no case
                // change.
                var action = e.Inputs.DataItem[0][1].ToString();
                int PortID;
                FACarrier carrierobj;
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 18);

                // ParseCarrierObj catches its own exceptions, so a malformed message reaches this
                // branch and not the S3F0 catch.
                if (!ParseCarrierObj(e, out PortID, out carrierobj))
                {
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("CAACK", (byte)1, SECsFormat.U1);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][0].Add("ERRCODE", (byte)1, SECsFormat.U4);
                    _messageReply.DataItem[0][1][0].Add("REASON", "Invalid command.", SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                // strResult carries the equipment's reason into the CAACK 2 reply.
                if (!_equipment.CarrierHandle(action, PortID, carrierobj, out strResult))
                {
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("CAACK", (byte)2, SECsFormat.U1);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1][0].Add("ERRCODE", (byte)2, SECsFormat.U4);
                    _messageReply.DataItem[0][1][0].Add("REASON", strResult, SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }
                // Success layout: L[CAACK 0, L[]].
                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("CAACK", (byte)0, SECsFormat.U1);
                _messageReply.DataItem[0].AddList();
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S3F17 exception:" + msg.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(3, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
         }
        /// <summary>
        /// Reads the carrier ID from [0][2], the port from [0][3] and the attribute pairs L[name,
        /// value] from list [0][4]. Names are matched exactly (case-sensitive), and unknown names
        /// are skipped. Any exception returns false, with PortID and carrierobj holding whatever
        /// had been filled in by then.
        /// </summary>
        private bool ParseCarrierObj(SECsPrimaryInEventArgs e, out int PortID, out FACarrier carrierobj)
        {
            bool ParseOK = false;

            PortID = 0;
            carrierobj = new FACarrier();
            string[] aAttrType = new[]{"ObjType","ObjID",
"Capacity", "CarrierAccessingStatus" , "CarrierIDStatus", "ContentMap",
"LocationID", "SlotMap", "SlotMapStatus",
"SubstrateCount", "Usage"};

            try
            {
                // The carrier ID always comes from this position. An "ObjID" attribute in the list
                // is ignored.
                carrierobj.ObjID = e.Inputs.DataItem[0][2].ToString();
                PortID = e.Inputs.DataItem[0][3].ToInt();

                // Attributes are applied in the order received, so a repeated name leaves the last
                // value.
                for (int i = 0; i < e.Inputs.DataItem[0][4].Count; i++)
                {
                    String attribte = e.Inputs.DataItem[0][4][i][0].ToString();
                    switch (attribte)
                    {
                        // The received ObjType value is not read. The object type is always set to
                        // "Carrier".
                        case ("ObjType"): carrierobj.ObjectType = "Carrier";
                            break;
                        case ("ObjID"):
                            break;
                        case ("Capacity"): carrierobj.Capacity = e.Inputs.DataItem[0][4][i][1].ToUInt();
                            break;
                        // Enum values are converted as unsigned, then int, then enum, with no
                        // range check, so an out-of-range number is kept as an unnamed enum value.
                        case ("CarrierAccessingStatus"): carrierobj.Carrier_ACCESS_Status = (CarrierAccessingStatus) (int) e.Inputs.DataItem[0][4][i][1].ToUInt();
                            break;
                        case ("CarrierIDStatus"): carrierobj.CarrierID_Satus = (CarrierIDStatus) (int) e.Inputs.DataItem[0][4][i][1].ToUInt();
                            break;
                        // Each content map entry is a pair L[first, second] passed in order to the
                        // ContentMap constructor. A repeated ContentMap attribute replaces the
                        // earlier entries.
                        case ("ContentMap") :
                            carrierobj.Content_Map.Clear();
                            for (int j = 0; j < e.Inputs.DataItem[0][4][i][1].Count; j++)
                                carrierobj.Content_Map.Add(new ContentMap(e.Inputs.DataItem[0][4][i][1][j][0].ToString(), e.Inputs.DataItem[0][4][i][1][j][1].ToString()));
                            break;
                        case ("LocationID"):
                            carrierobj.Location_ID = e.Inputs.DataItem[0][4][i][1].ToString();
                            break;
                        case ("SlotMap") :
                            // A new list replaces any earlier slot map. Each slot status is
                            // converted by number, in slot order.
                            carrierobj.SlotMap = new List<SlotSubstrateStatus>();
                            carrierobj.SlotMap.Clear();
                            for (var j = 0; j < e.Inputs.DataItem[0][4][i][1].Count; j++)
                                carrierobj.SlotMap.Add((SlotSubstrateStatus)(int)e.Inputs.DataItem[0][4][i][1][j].ToUInt());
                            break;
                        case ("SubstrateCount"):
                            carrierobj.Substrate_Count = e.Inputs.DataItem[0][4][i][1].ToUInt();
                            break;
                        case ("Usage"):
                            carrierobj.Usage = e.Inputs.DataItem[0][4][i][1].ToString();
                            break;
                    }
                }
                ParseOK = true;
            }
            catch
            {
                // Any indexing or conversion error in the attribute list lands here and returns
                // false.
                return ParseOK;
            }
            return ParseOK;
        }

        #endregion

        #region E40 Functions
        /// <summary>
        /// Expects [0][1] job ID, [0][2] material type, [0][3] list of L[carrier, L[slots]], [0][4]
        /// L[method, recipe ID, L[L[name, value]...]] and [0][5] process-start flag. Any exception
        /// returns false with a partly filled job.
        /// </summary>
        private bool ParseProcssJobObj(SECsPrimaryInEventArgs e, out E40ProcessJob PJobj)
        {
            bool ParseOK = false;
            PJobj = new E40ProcessJob();
            try
            {
                PJobj.ObjtID = e.Inputs.DataItem[0][1].ToString();
                // Only the text "D" selects CASSETTE; any other text, in any case, gives
                // MULTI_SUBSTRATE.
                PJobj.PRMtlType = (e.Inputs.DataItem[0][2].ToString() == "D") ? MtlType.CASSETTE : MtlType.MULTI_SUBSTRATE;//E41状态机需要知道是Cas或者Lot
                PJobj.ObjType = "ProcessJob";
                PJobj.PauseEvent = new List<int>();
                PJobj.PRMtlNameList = new List<ProcessMaterialName>();
                // Each material entry keeps its carrier ID and slot numbers in the order sent.
                for (int j = 0; j < e.Inputs.DataItem[0][3].Count; j++)
                {
                    var newMtrlname = new ProcessMaterialName();
                    newMtrlname.CarrierID = e.Inputs.DataItem[0][3][j][0].ToString();
                    newMtrlname.SlotID = new List<int>();
                    for (int k = 0; k < e.Inputs.DataItem[0][3][j][1].Count; k++)
                        (newMtrlname.SlotID).Add(e.Inputs.DataItem[0][3][j][1][k].ToInt());
                    PJobj.PRMtlNameList.Add(newMtrlname);
                }

                // Method value 2 selects InlineRecipe, and every other number gives
                // PreLoadedRecipe.
                PJobj.PRRecipeMethod = (e.Inputs.DataItem[0][4][0].ToUInt() == 2) ? ProcessRecipeMethod.InlineRecipe : ProcessRecipeMethod.PreLoadedRecipe;
                // Keeps the text after the last backslash and removes every ".seq" from it. For
                // example, "Seq\Lot\Recipe1.seq" becomes "Recipe1", and a name with no backslash
                // is kept whole.
                PJobj.RecID = e.Inputs.DataItem[0][4][1].ToString().Split('\\').Last().Replace(".seq", "");
                PJobj.RecVariableList = new Dictionary<string, object>();
                // A repeated variable name keeps its first value. Values are stored as the
                // received data items, not converted.
                for (int j = 0; j < e.Inputs.DataItem[0][4][2].Count; j++)
                {
                    if (!PJobj.RecVariableList.ContainsKey(e.Inputs.DataItem[0][4][2][j][0].ToString()))
                        PJobj.RecVariableList.Add(e.Inputs.DataItem[0][4][2][j][0].ToString(), e.Inputs.DataItem[0][4][2][j][1]);
                }
                // CreateTime is the local time at which parsing succeeded.
                PJobj.PRProcessStart = e.Inputs.DataItem[0][5].ToBoolean();
                PJobj.CreateTime = DateTime.Now;
                ParseOK = true;
            }
            catch
            {
                return ParseOK;
            }
            return ParseOK;
        }

        /// <summary>
        /// Parses every job in list [0][1], where each entry is L[ID, material type, materials,
        /// recipe spec, start flag]. Any exception in any job discards them all, sets an empty
        /// array and returns false, so no job is created from a partly valid message.
        /// </summary>
        private bool ParseMultiProcssJobObj(SECsPrimaryInEventArgs e, out E40ProcessJob[] PJobjs)
        {
            bool ParseOK = true;

            try
            {
                // The array is sized before parsing, so a failure part way through never returns a
                // half-filled array.
                PJobjs = new E40ProcessJob[e.Inputs.DataItem[0][1].Count];
                for (int i = 0; i < e.Inputs.DataItem[0][1].Count; i++)
                {
                    E40ProcessJob PJobj = new E40ProcessJob();
                    // IDs are trimmed here, unlike in the single-job parser, so " PJ1 " becomes
                    // "PJ1".
                    PJobj.ObjtID = e.Inputs.DataItem[0][1][i][0].ToString().Trim();
                    PJobj.PRMtlType = (e.Inputs.DataItem[0][1][i][1].ToString() == "D") ? MtlType.CASSETTE : MtlType.MULTI_SUBSTRATE;//E41状态机需要知道是Cas或者Lot
                    PJobj.ObjType = "ProcessJob";
                    PJobj.PauseEvent = new List<int>();
                    PJobj.PRMtlNameList = new List<ProcessMaterialName>();
                    for (int j = 0; j < e.Inputs.DataItem[0][1][i][2].Count; j++)
                    {
                        var newMtrlname = new ProcessMaterialName();
                        newMtrlname.CarrierID = e.Inputs.DataItem[0][1][i][2][j][0].ToString();
                        newMtrlname.SlotID = new List<int>();
                        for (int k = 0; k < e.Inputs.DataItem[0][1][i][2][j][1].Count; k++)
                            (newMtrlname.SlotID).Add(e.Inputs.DataItem[0][1][i][2][j][1][k].ToInt());
                        PJobj.PRMtlNameList.Add(newMtrlname);
                    }

                    PJobj.PRRecipeMethod = (e.Inputs.DataItem[0][1][i][3][0].ToUInt() == 2)
                        ? ProcessRecipeMethod.InlineRecipe
                        : ProcessRecipeMethod.PreLoadedRecipe;
                    PJobj.RecID = e.Inputs.DataItem[0][1][i][3][1].ToString().Split('\\').Last().Replace(".seq", "");
                    PJobj.RecVariableList = new Dictionary<string, object>();
                    for (int j = 0; j < e.Inputs.DataItem[0][1][i][3][2].Count; j++)
                    {
                        // Empty variable entries are skipped instead of failing the parse.
                        if (e.Inputs.DataItem[0][1][i][3][2].Count == 0 || e.Inputs.DataItem[0][1][i][3][2][j].Count == 0)
                            continue;
                        // Only "Tran_Mode" and the two laser-mark names are kept; any other recipe
                        // variable is dropped. A repeated kept name makes Dictionary.Add throw,
                        // which fails the whole message.
                        if (e.Inputs.DataItem[0][1][i][3][2][j][0].ToString() == "Tran_Mode")
                            PJobj.RecVariableList.Add(e.Inputs.DataItem[0][1][i][3][2][j][0].ToString(),
                                e.Inputs.DataItem[0][1][i][3][2][j][1]);//Tran_Mode

                        // Laser-mark values are lists, stored as List<string> of each element's
                        // text. For example, LM01 with three items gives three strings.
                        if (e.Inputs.DataItem[0][1][i][3][2][j][0].ToString() == "LM01" || e.Inputs.DataItem[0][1][i][3][2][j][0].ToString() == "LM02")//Laser Marking
                        {
                            List<string> templist = new List<string>();
                            for (int k = 0; k < e.Inputs.DataItem[0][1][i][3][2][j][1].Count; k++)
                                templist.Add(e.Inputs.DataItem[0][1][i][3][2][j][1][k].ToString());
                            PJobj.RecVariableList.Add(e.Inputs.DataItem[0][1][i][3][2][j][0].ToString(),templist);
                        }
                    }
                    PJobj.PRProcessStart = e.Inputs.DataItem[0][1][i][4].ToBoolean();
                    PJobj.CreateTime = DateTime.Now;
                    PJobjs[i] = PJobj;
                }
            }
            catch
            {
                // Replaces any partly built array with an empty one, which the multi-create
                // handler then uses to build its format-error reply.
                PJobjs = new E40ProcessJob[0];
                return false;
            }
            return ParseOK;
        }


        #endregion

        #region E94 Functions

        /// <summary>
        /// Requires [0][1] to be "ControlJob" and [0][2] to be a list of L[name, value] attributes.
        /// It records where ObjID, CarrierInputSpec, MtrlOutSpec, ProcessOrderMgmt, StartMethod and
        /// ProcessingCtrlSpec appear, checks that those names fill positions 0 to 5, and then reads
        /// each value from its recorded position.
        /// </summary>
        private bool ParseControlJobObj(SECsPrimaryInEventArgs e , out E94ControlJob CJobj)
        {
            var ParseOK = false;
            CJobj = new E94ControlJob();
            CJobj.CreateTime = DateTime.Now;
            try
            {
                // Exact text match is needed; "controljob" in lower case is rejected.
                if (e.Inputs.DataItem[0][1].ToString() != "ControlJob") return false;
                var ObjIDIndex = 0;
                var CarrierInputSpecIndex = 0;
                var MtrlOutSpecIndex = 0;
                var ProcessOrderIndex = 0;
                var StartMethodIndex = 0;
                var ProcessingCtrlSpecIndex = 0;
                // A recorded index stays 0 when its name is absent. For a repeated name, the last
                // position wins.
                for (var i = 0; i < e.Inputs.DataItem[0][2].Count; i++)
                {
                    switch (e.Inputs.DataItem[0][2][i][0].ToString())
                    {
                        case "ObjID":
                            ObjIDIndex = i;
                            break;
                        case "CarrierInputSpec":
                            CarrierInputSpecIndex = i;
                            break;
                        case "MtrlOutSpec":
                            MtrlOutSpecIndex = i;
                            break;
                        case "ProcessOrderMgmt":
                            ProcessOrderIndex = i;
                            break;
                        case "StartMethod":
                            StartMethodIndex = i;
                            break;
                        case "ProcessingCtrlSpec":
                            ProcessingCtrlSpecIndex = i;
                            break;
                    }
                }

                // Each position 0 to 5 must be claimed by a recorded index. For example, six
                // attributes in any order, each named once, pass. If one name is missing, its
                // index defaults to 0 and some position is left unclaimed, so the parse returns
                // false. Entries past position 5 are not checked.
                for (var i = 0; i < 6; i++)
                {
                    if (ObjIDIndex == i) continue;
                    if (CarrierInputSpecIndex == i) continue;
                    if (MtrlOutSpecIndex == i) continue;
                    if (ProcessOrderIndex == i) continue;
                    if (StartMethodIndex == i) continue;
                    if (ProcessingCtrlSpecIndex == i) continue;
                    return false;
                }

                // ObjType is copied from the request, which the check above has already fixed as
                // "ControlJob".
                CJobj.ObjType = e.Inputs.DataItem[0][1].ToString();
                // The control job ID is trimmed, so " CJ1 " becomes "CJ1".
                CJobj.ObjtID = e.Inputs.DataItem[0][2][ObjIDIndex][1].ToString().Trim();
                CJobj.CarrierIputSpec = new List<string>();
                for (var i = 0; i < e.Inputs.DataItem[0][2][CarrierInputSpecIndex][1].Count; i++)
                    CJobj.CarrierIputSpec.Add(e.Inputs.DataItem[0][2][CarrierInputSpecIndex][1][i].ToString());

                CJobj.MtrlOutSpec = new List<MtrlOutSpecPair>();
                // Each entry is L[ L[source carrier, L[slots]], optional L[destination carrier,
                // L[slots]] ]. Source slots are read in order.
                for (var i = 0; i < e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1].Count; i++)
                {
                    var MtrlOutspec = new MtrlOutSpecPair();
                    MtrlOutspec.sourceCarID = e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i][0][0].ToString();
                    // When an entry has no destination pair, the destination carrier is the source
                    // carrier.
                    if (e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i].Count > 1)
                    {
                        MtrlOutspec.DestCarID = e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i][1][0].ToString();//Actually , this key is Null in most of the semi paper
                    }
                    else
                    {
                        MtrlOutspec.DestCarID = MtrlOutspec.sourceCarID;
                    }
                    MtrlOutspec.sourceSlots = new List<int>();
                    MtrlOutspec.destSlots = new List<int>();
                    for (var j = 0; j < e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i][0][1].Count; j++)
                        MtrlOutspec.sourceSlots.Add(e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i][0][1][j].ToInt());
                    if (e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i].Count > 1)
                    {
                        for (var j = 0; j < e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i][1][1].Count; j++)
                            MtrlOutspec.destSlots.Add(e.Inputs.DataItem[0][2][MtrlOutSpecIndex][1][i][1][1][j].ToInt());
                    }
                    else
                    {
                        // Without a destination pair, destSlots is the same list object as
                        // sourceSlots, so a later change to one is seen through the other.
                        MtrlOutspec.destSlots = MtrlOutspec.sourceSlots;
                    }
                    CJobj.MtrlOutSpec.Add(MtrlOutspec);
                }
                // The order value is cast straight to ProcessOrderManagement and StartMethod is
                // read as a boolean, with no range check on either.
                CJobj.ProcessingOrderMgmt = (ProcessOrderManagement)e.Inputs.DataItem[0][2][ProcessOrderIndex][1].ToInt();
                // StartMethod is read as a boolean and stored as is.
                CJobj.StartMethod = e.Inputs.DataItem[0][2][StartMethodIndex][1].ToBoolean();
                CJobj.ProcessingCtrlSpec = new List<string>();
                // Only the first element of each ProcessingCtrlSpec entry, the process job ID, is
                // kept; the rest of the entry is ignored.
                for (var i = 0; i < e.Inputs.DataItem[0][2][ProcessingCtrlSpecIndex][1].Count; i++)
                {
                    CJobj.ProcessingCtrlSpec.Add(e.Inputs.DataItem[0][2][ProcessingCtrlSpecIndex][1][i][0].ToString());
                }
                CJobj.CreateTime = DateTime.Now;
                ParseOK = true;
            }

            catch
            {
                return ParseOK;
            }

            return ParseOK;
        }
        /// <summary>
        /// Builds a nested list of control job attributes: the ID, input carriers, material-out
        /// pairs, order management, start method and process job IDs. Any exception while building
        /// returns null.
        /// </summary>
        private SECsDataItem ParseControlJobToSecsItem(E94ControlJob CJobj)
        {
            try
            {
                var parsed = new SECsDataItem();
                parsed.AddList();
                parsed[0].AddList();
                parsed[0][0].Add("ObjName", "ObjID", SECsFormat.ASCII);
                parsed[0][0].Add("CJID", CJobj.ObjtID, SECsFormat.ASCII);
                parsed[0].AddList();
                parsed[0][1].Add("ObjName", "CarrierInputSpec ", SECsFormat.ASCII);
                parsed[0][1].AddList();
                foreach (var carrierinputspec in CJobj.CarrierIputSpec)
                {
                    parsed[0][1][0].Add("CarrierInputName", carrierinputspec, SECsFormat.ASCII);
                }
                parsed[0].AddList();
                parsed[0][2].Add("MtrlOutSpec", "MtrlOutSpec", SECsFormat.ASCII);
                parsed[0][2].AddList();
                foreach (var moSpec in CJobj.MtrlOutSpec)
                {
                    var list = new SECsDataItem();
                    list.AddList();
                    list[0].AddList();
                    list[0][0].Add("CarrierID", moSpec.sourceCarID, SECsFormat.ASCII);
                    list[0].AddList();
                    list[0][1].AddList();
                    foreach (var slot in moSpec.sourceSlots)
                    {
                        list[0][1][0].Add("Slot", slot, SECsFormat.Integer);
                    }

                    list.AddList();
                    list[1].AddList();
                    list[1][0].Add("CarrierID", moSpec.DestCarID, SECsFormat.ASCII);
                    list[1].AddList();
                    list[1][1].AddList();
                    foreach (var slot in moSpec.destSlots)
                    {
                        list[1][1][0].Add("Slot", slot, SECsFormat.Integer);
                    }

                    parsed.Add(list);
                }
                parsed[0].AddList();
                parsed[0][3].Add("OrderManage","ProcessOrderMgmt");
                parsed[0][3].Add("OrderManagement", (int)CJobj.ProcessingOrderMgmt, SECsFormat.Integer);

                parsed[0].AddList();
                parsed[0][4].Add("AttributeName", "StartMethod");
                parsed[0][4].Add("AttributeValue", CJobj.StartMethod, SECsFormat.Bool);
                parsed[0].AddList();
                parsed[0][5].Add("AttributeName", "ProcessingCtrlSpec");
                parsed[0][5].AddList();
                foreach (var ProcessingCtrl in CJobj.ProcessingCtrlSpec)
                {
                    parsed[0][5][0].Add("AttributeValue", ProcessingCtrl, SECsFormat.ASCII);
                }

                return parsed;
            }
            catch (Exception)
            {
                // A null result means the job could not be turned into a data item, for example
                // because one of its lists was null.
                return null;
            }
            
        }
        #endregion

        #region E30 Functions
        /// <summary>
        /// Answers S7F5 with S7F6. The request is either L[directory, PPID] or a bare PPID. The
        /// PPID must appear in the equipment's recipe list for that directory (an empty directory
        /// for the bare form), otherwise the host gets S7F0. The reply is L[PPID, PPBODY] with the
        /// body as ASCII text.
        /// </summary>
        private void Handle_S7F5(SECsPrimaryInEventArgs e)
        {
            try
            {
                string strResult = string.Empty;
                LOG.Write("Handle_S7F5, Request the transmission of the process program body");
                string ppid, body;
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 6);

                // Checking the format tells the two request shapes apart; only the list form
                // carries a directory.
                if (e.Inputs.DataItem[0] != null && e.Inputs.DataItem[0].Format == SECsFormat.List)
                {
                    var directory = e.Inputs.DataItem[0][0].ToString();
                    ppid = e.Inputs.DataItem[0][1].ToString();
                    // The membership check is exact string comparison against the list returned
                    // for the same directory.
                    if (!GetRecipeList(directory).Contains(ppid))
                    {
                        LOG.Write("Handle_S7F5 exception:Recipe doesn't exist!");
                        _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                        _gem.SendReply(_messageReply, e.TransactionID);
                        return;
                    }
                    body = GetRecipeBody(directory, ppid);
                }
                else
                {
                    // The bare form uses the equipment's default listing, the empty string, both
                    // for the check and for the body.
                    ppid = e.Inputs.DataItem[0].ToString();
                    if (!GetRecipeList("").Contains(ppid))
                    {
                        LOG.Write("Handle_S7F5 exception:Recipe doesn't exist!");
                        _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                        _gem.SendReply(_messageReply, e.TransactionID);
                        return;
                    }
                    body = GetRecipeBody("", ppid);
                }

                _messageReply.DataItem.AddList();
                _messageReply.DataItem[0].Add("PPID", ppid, SECsFormat.ASCII);
                _messageReply.DataItem[0].Add("PPBODY", body, SECsFormat.ASCII);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S7F5 exception:" + msg.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        private string GetRecipeBody(string param, string recipename)
        {
            return _equipment.GetRecipeBody(param, recipename);
        }

        /// <summary>
        /// Answers S7F17 with S7F18. Only the first PPID of the request list is handled. It must be
        /// in the default recipe list; if so it is deleted by the recipe file manager, and ACKC7
        /// reports OK or NotFound.
        /// </summary>
        private void Handle_S7F17(SECsPrimaryInEventArgs e)
        {
            try
            {
                string strResult = string.Empty;

                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 18);
                LOG.Write("Delete Recipe：Handle_S7F17, delete equipment process program directory");

                // Further PPIDs in the request list are not read.
                var ppid = e.Inputs.DataItem[0][0].ToString();
                var recipelists = GetRecipeList("");
                if (!recipelists.Contains(ppid))
                {
                    // A PPID missing from the default listing is refused before any delete is
                    // tried.
                    _messageReply.DataItem.Add("ACKC7", (byte)GemPPAck.NotFound, SECsFormat.Binary);
                    _gem.SendReply(_messageReply, e.TransactionID);
                    return;
                }

                // A delete that returns false is also reported as NotFound.
                bool result = Singleton<RecipeFileManager>.Instance.DeleteSequence(ppid);

                if (result)
                {
                    _messageReply.DataItem.Add("ACKC7", (byte)GemPPAck.OK, SECsFormat.Binary);
                }
                else
                {
                    _messageReply.DataItem.Add("ACKC7", (byte)GemPPAck.NotFound, SECsFormat.Binary);
                }
                
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S7F17 exception:" + msg.ToString());
                var _messageReply = ((EquipmentController) _gem).Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Answers S7F19 with S7F20, listing the PPIDs for an optional directory given as the first
        /// element of a request list, or for the default listing when there is none.
        /// </summary>
        private void Handle_S7F19(SECsPrimaryInEventArgs e)
        {
            try
            {
                string strResult = string.Empty;
                LOG.Write("Handle_S7F19, Request the transmission of the current equipment process program directory");

                string[] recipelists;
                // A request that is not a list, or has no first element, falls back to the default
                // listing.
                if (e.Inputs.DataItem[0] != null && e.Inputs.DataItem[0].Format == SECsFormat.List && e.Inputs.DataItem[0][0] != null)
                {
                    recipelists = GetRecipeList(e.Inputs.DataItem[0][0].ToString());
                }
                else
                {
                    recipelists = GetRecipeList("");
                }

                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 20);
                _messageReply.DataItem.AddList();

                // One PPID item per recipe name, in the order returned by the equipment.
                for (int i = 0; i < recipelists.Length; i++)
                {
                    _messageReply.DataItem[0].Add("PPID", recipelists[i], SECsFormat.ASCII);
                }

                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S7F19 exception:" + msg.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        private string[] GetRecipeList(string param = "")
        {
            return _equipment.GetRecipeList(param);
        }

        /// <summary>
        /// Answers S7F23 with S7F24 by saving a sequence from the host. The sequence ID is the text
        /// of [0][0] before its first backslash. The steps come from list [0][3], each as L[x,
        /// L[L[name, value]...]], and are passed to SetFormattedSequence. ACKC7 is 0 on success and
        /// 5 on failure.
        /// </summary>
        private void Handle_S7F23(SECsPrimaryInEventArgs e)
        {
            try
            {
                LOG.Write("Handle_S7F23, send a particular process program from the other");
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 24);

                string tablemode;

                Dictionary<string, Dictionary<string,string>> param = new Dictionary<string, Dictionary<string, string>>();

                // Only temp[0] is used. For example, "SeqA\Lot" saves as "SeqA", and text with no
                // backslash is used whole.
                string[] temp = ((e.Inputs.DataItem[0][0].Value).ToString()).Split('\\');
                
                // Steps are keyed "0", "1", ... by their position in the request, and the first
                // element of each step entry is not read.
                for (int i = 0; i < e.Inputs.DataItem[0][3].Count; i++)
                {
                    Dictionary<string,string> recipeName=new Dictionary<string, string>();
                    for (int j = 0; j < e.Inputs.DataItem[0][3][i][1].Count; j++)
                    {
                        // Indexer assignment means a repeated parameter name in one step keeps the
                        // last value instead of throwing.
                        recipeName[e.Inputs.DataItem[0][3][i][1][j][0].ToString()]=e.Inputs.DataItem[0][3][i][1][j][1].ToString();
                    }
                    // Each step is stored under its position number as text.
                    param[i.ToString()]=recipeName;
                }
                
                // Returns 0 after a successful save and 5 otherwise. A failure also posts an FA
                // warning.
                var responseCode = SetFormattedSequence(temp[0], param, out tablemode);
                if (responseCode != 0)
                {
                    EV.PostWarningLog("FA", string.Format("Create {0} failed, {1}", e.Inputs.DataItem[0][0].Value, tablemode));
                }

                // The return value goes out unchanged as the ACKC7 byte.
                _messageReply.DataItem.Add("ACKC7", responseCode, SECsFormat.U1);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S7F23 exception:" + msg.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Answers S7F25 with S7F26 as a table. L[type, PPID] with type "SEQUENCE" sends a header
        /// row (code 50) and one row per step numbered from 5000. Any other type sends a header row
        /// (code 20), a column-name row (2000) and one value row per recipe step from 2001. A bare
        /// PPID must exist in the default list and is sent as one code-129 item. A missing body
        /// gets S7F0.
        /// </summary>
        private void Handle_S7F25(SECsPrimaryInEventArgs e)
        {
            try
            {
                string tablemode="";
                LOG.Write("Handle_S7F25, request a particular process program from the other");

                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 26);
                string ppid;
                List<SECsDataItem> recipelists = new List<SECsDataItem>();
                SECsDataItem tableHeader = new SECsDataItem();
                SECsDataItem tableError = new SECsDataItem();

                //if recipeType is RECIPE, ppid is the recipe list; else SEQUENCE, ppid is the sequence list
                if (e.Inputs.DataItem[0] != null && e.Inputs.DataItem[0].Format == SECsFormat.List)
                {
                    // The type is compared upper-cased, so "sequence" is treated the same as
                    // "SEQUENCE".
                    var recipeType = e.Inputs.DataItem[0][0].ToString();
                    ppid = e.Inputs.DataItem[0][1].ToString();
                    if (recipeType.ToUpper() == "SEQUENCE")
                    {
                        tableHeader.Add("CCODE", 50, SECsFormat.U2);
                        // The header is added before the body is checked. If the body is missing
                        // the reply is replaced by S7F0 below, so the header is never sent.
                        tableHeader.Add(GetFormattedSequenceHeader(recipeType, ppid, out tablemode));
                        recipelists.Add(tableHeader);

                        // Fetched separately from the header call, so the body is read from the
                        // equipment a second time.
                        var body = _equipment.GetRecipeBody(recipeType, ppid);
                        if (string.IsNullOrEmpty(body))
                        {
                            tablemode = "Can't find " + ppid + " in sequence list";
                            // A missing body is answered with S7F0, as for an unknown PPID.
                            LOG.Write("Handle_S7F25 exception:" + tablemode);
                            _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                            _gem.SendReply(_messageReply, e.TransactionID);
                            return;
                        }
                        XmlDocument xmlBody = new XmlDocument();
                        xmlBody.LoadXml(body);

                        // Step rows are numbered from 5000 up. For example, three
                        // TableSequenceData steps give codes 5000, 5001 and 5002.
                        int code = 5000;
                        foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableSequenceData/Step"))
                        {
                            var tableStep = new SECsDataItem();

                            // Each row is the code followed by one L[Name, Value] per step
                            // attribute, in document order.
                            tableStep.Add("CCODE", code, SECsFormat.U2);

                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                var stepDetails = new SECsDataItem();
                                stepDetails.Add("Name", attr.Name, SECsFormat.ASCII);
                                stepDetails.Add("Value", attr.Value, SECsFormat.ASCII);
                                tableStep.Add(stepDetails);
                            }

                            recipelists.Add(tableStep);
                            code++;
                        }
                    }
                    else
                    {
                        // Recipe requests use header code 20, against 50 for sequences.
                        tableHeader.Add("CCODE", 20, SECsFormat.U2);
                        tableHeader.Add(GetFormattedRecipeHeader(recipeType, ppid, out tablemode));
                        recipelists.Add(tableHeader);
                        var body = _equipment.GetRecipeBody(recipeType, ppid);
                        if (string.IsNullOrEmpty(body))
                        {
                            tablemode = "Can't find " + ppid + " in recipe list";
                            LOG.Write("Handle_S7F25 exception:" + tablemode);
                            _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                            _gem.SendReply(_messageReply, e.TransactionID);
                            return;
                        }

                        XmlDocument xmlBody = new XmlDocument();
                        xmlBody.LoadXml(body);

                        // The recipe table starts at 2000 for the column-name row. Value rows
                        // follow, so three steps give codes 2000, 2001, 2002 and 2003.
                        int code = 2000;
                        foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                        {
                            SECsDataItem tableStepName;

                            // Column names are built only from the first step: its own attributes,
                            // then "Warning-" and "Alarm-" prefixed names from its Warning and
                            // Alarm children. Later value rows match these columns only when every
                            // step has the same attributes in the same order.
                            if (code == 2000)
                            {
                                var tableStepAttr = new SECsDataItem();
                                tableStepAttr.Add("CCODE", code, SECsFormat.U2);
                                var tableNullAttrName = new SECsDataItem();
                                foreach (XmlAttribute attr in node.Attributes)
                                {
                                    tableNullAttrName.Add("Name", attr.Name, SECsFormat.ASCII);
                                }

                                // Only direct Warning children of the step are read, because
                                // SelectNodes with a bare name is relative to the step node.
                                foreach (XmlNode node_W in node.SelectNodes("Warning"))
                                {
                                    foreach (XmlAttribute attr in node_W.Attributes)
                                    {
                                        tableNullAttrName.Add("Name", "Warning-" + attr.Name, SECsFormat.ASCII);
                                    }
                                }

                                foreach (XmlNode node_A in node.SelectNodes("Alarm"))
                                {
                                    foreach (XmlAttribute attr in node_A.Attributes)
                                    {
                                        tableNullAttrName.Add("Name", "Alarm-" + attr.Name, SECsFormat.ASCII);
                                    }
                                }

                                tableStepAttr.Add(tableNullAttrName);
                                recipelists.Add(tableStepAttr);
                                code++;
                            }

                            // Each step's value row holds its attribute values, then its Warning
                            // values, then its Alarm values, in that order, so they line up with
                            // the column-name row.
                            tableStepName = new SECsDataItem();

                            tableStepName.Add("CCODE", code, SECsFormat.U2);
                            var tableStepValue = new SECsDataItem();
                            // Only values are sent here; names appear once in the 2000 row.
                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                tableStepValue.Add("Value", attr.Value, SECsFormat.ASCII);
                            }
                            foreach (XmlNode node_W in node.SelectNodes("Warning"))
                            {
                                foreach (XmlAttribute attr in node_W.Attributes)
                                {
                                    tableStepValue.Add("Value", attr.Value, SECsFormat.ASCII);
                                }
                            }
                            foreach (XmlNode node_A in node.SelectNodes("Alarm"))
                            {
                                foreach (XmlAttribute attr in node_A.Attributes)
                                {
                                    tableStepValue.Add("Value", attr.Value, SECsFormat.ASCII);
                                }
                            }
                            tableStepName.Add(tableStepValue);
                            recipelists.Add(tableStepName);
                            code++;
                        }
                    }
                }
                else
                {
                    // A bare PPID is read as text and must be in the default recipe list.
                    ppid = e.Inputs.DataItem[0].ToString();
                    if (!GetRecipeList("").Contains(ppid))
                    {
                        LOG.Write("Handle_S7F25 exception:Recipe doesn't exist!");
                        _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                        _gem.SendReply(_messageReply, e.TransactionID);
                        return;
                    }
                    // GetFormattedSequence reads from the "SEQUENCE" listing, whichever kind the
                    // PPID names.
                    tableError.Add("CCODE", 129, SECsFormat.U2);
                    tableError.Add(GetFormattedSequence("SEQUENCE", ppid, out tablemode));
                    recipelists.Add(tableError);

                }

                // Reply layout: L[PPID, MDLN, SOFTREV, L[table rows]], with model name and
                // software revision taken from the equipment model.
                _messageReply.DataItem.AddList();
                if (recipelists.Count > 0)
                {
                    _messageReply.DataItem[0].Add("PPID", ppid, SECsFormat.ASCII);
                    _messageReply.DataItem[0].Add("MDLN", _gem.EquipmentModel.Nameable.model, SECsFormat.ASCII);
                    _messageReply.DataItem[0].Add("SOFTREV", _gem.EquipmentModel.Nameable.softwareRev, SECsFormat.ASCII);
                    // Each collected row is appended in order under the fourth element.
                    _messageReply.DataItem[0].AddList();
                    for (var i = 0; i < recipelists.Count; i++)
                    {
                        _messageReply.DataItem[0][3].Add(recipelists[i]);
                    }
                }
                else
                {
                    EV.PostWarningLog("FA", "Request " + ppid + " failed, " + tablemode);
                }

                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S7F25 exception:" + msg.Message);
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Writes a sequence document and saves it through the recipe file manager. Each outer key
        /// of param becomes one Step element with its entries as attributes. Returns 0 if the save
        /// succeeds and 5 otherwise; reason is always set to "".
        /// </summary>
        public int SetFormattedSequence(string recipeId, Dictionary<string, Dictionary<string,string>> param, out string reason)
        {
            reason = "";
            // CreationTime and LastRevisionTime are DateTime.Now in the current culture's default
            // text form.
            string head =
                $"<?xml version=\"1.0\" encoding=\"utf - 8\"?><Torrozo><TableSequenceData CreatedBy=\"Host\" CreationTime=\"{DateTime.Now}\" LastRevisedBy=\"Host\" LastRevisionTime=\"{DateTime.Now}\" Description=\"\" >";
            string body = string.Empty;
            string tail = "</TableSequenceData></Torrozo>";

            // Steps are written in the order the outer dictionary enumerates its keys.
            foreach (var k in param.Keys)
            {
                string step = "<Step";
                foreach (var k2 in param[k].Keys)
                {
                    // Names go through XmlConvert.EncodeName and values through
                    // SecurityElement.Escape, so "Tran Mode" becomes Tran_x0020_Mode and "a<b"
                    // becomes "a&lt;b". Neither can break the XML.
                    step += " " + XmlConvert.EncodeName(k2) + "=\"" + System.Security.SecurityElement.Escape(param[k][k2]) + "\" ";
                }
                step += " /> \n";
                body += step;
            }

            // The save call receives the sequence ID, the full document text and true.
            bool result =
                Singleton<RecipeFileManager>.Instance.SaveSequence(recipeId, head + body + tail, true);

            if (result)
            {
                return 0;
            }

            // 5 is the value that S7F23 returns to the host for a failed save.
            return 5;
        }

        /// <summary>
        /// Wraps the given fragments in a TableRecipeData document and saves it for the chamber and
        /// recipe ID. The fragments are joined as they are, with no escaping, so each must already
        /// be valid XML. Returns 0 on success and 5 otherwise.
        /// </summary>
        public int SetFormattedRecipe(string chamId, string recipeId, List<string> param, out string reason)
        {
            reason = "";
            string head =
                $"<?xml version=\"1.0\" encoding=\"utf - 8\"?><Torrozo><TableRecipeData CreatedBy=\"Host\" CreationTime=\"{DateTime.Now}\" LastRevisedBy=\"Host\" LastRevisionTime=\"{DateTime.Now}\" Description=\"\" >";
            string body = string.Empty;
            string tail = "</TableRecipeData></Torrozo>";

            // Fragments are concatenated in list order with no separator.
            for (int i = 0; i < param.Count; i++)
            {
                body += param[i];
            }

            // The save call receives the chamber ID, the recipe ID, the document text, false and
            // true.
            bool result =
                Singleton<RecipeFileManager>.Instance.SaveRecipe(chamId, recipeId, head + body + tail, false, true);
            
            if (result)
            {
                return 0;
            }

            return 5;
        }

        /// <summary>
        /// Returns one pair per attribute of the TableSequenceData element, each holding the
        /// attribute name and then its value. A missing or empty body returns an empty list with a
        /// reason, and text that is not XML throws from LoadXml.
        /// </summary>
        public SECsDataItem GetFormattedSequenceHeader(string param, string ppid, out string reason)
        {
            reason = "";
            var list = new SECsDataItem();

            var body = _equipment.GetRecipeBody(param, ppid);
            if (string.IsNullOrEmpty(body))
            {
                reason = "Can't find " + ppid + " in sequence list";
                return list;
            }
            XmlDocument xmlBody = new XmlDocument();
            xmlBody.LoadXml(body);

            // A document with no TableSequenceData element under the root produces an empty list.
            foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableSequenceData"))
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    var attrs = new SECsDataItem();
                    // Both items use the attribute name as their item name; the first carries the
                    // name and the second the value.
                    attrs.Add(attr.Name, attr.Name, SECsFormat.ASCII);
                    attrs.Add(attr.Name, attr.Value, SECsFormat.ASCII);
                    list.Add(attrs);
                }
            }
            return list;
        }

        /// <summary>
        /// Same as the sequence header but reads the TableRecipeData element, with a "recipe list"
        /// reason when the body is missing.
        /// </summary>
        public SECsDataItem GetFormattedRecipeHeader(string param, string ppid, out string reason)
        {
            reason = "";
            var list = new SECsDataItem();

            var body = _equipment.GetRecipeBody(param, ppid);
            if (string.IsNullOrEmpty(body))
            {
                reason = "Can't find " + ppid + " in recipe list";
                return list;
            }
            XmlDocument xmlBody = new XmlDocument();
            xmlBody.LoadXml(body);

            foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableRecipeData"))
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    var attrs = new SECsDataItem();
                    attrs.Add(attr.Name, attr.Name, SECsFormat.ASCII);
                    attrs.Add(attr.Name, attr.Value, SECsFormat.ASCII);
                    list.Add(attrs);
                }
            }
            return list;
        }

        /// <summary>
        /// Flattens a body into text items: each sequence step as its full XML, and each recipe
        /// step as "name:value;" pairs. Both paths are searched, so the output follows whichever
        /// table the document holds. A missing body returns an empty list with a reason.
        /// </summary>
        public SECsDataItem GetFormattedSequence(string param, string ppid, out string reason)
        {
            reason = "";
            var list = new SECsDataItem();

            var body = _equipment.GetRecipeBody(param, ppid);
            if (string.IsNullOrEmpty(body))
            {
                reason = "Can't find " + ppid + " in sequence list";
                return list;
            }
            XmlDocument xmlBody = new XmlDocument();
            xmlBody.LoadXml(body);

            // Each sequence step is sent whole as its OuterXml text, named by its element name
            // "Step".
            foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableSequenceData/Step"))
            {
                list.Add(node.Name, node.OuterXml, SECsFormat.ASCII);
            }

            // Recipe steps are found under Module elements, so steps outside a Module are not
            // listed.
            foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
            {
                var tableStepName = string.Empty;
                foreach (XmlAttribute attr in node.Attributes)
                {
                    // For example, attributes A="1" and B="2" give "A:1;B:2;".
                    tableStepName = tableStepName + attr.Name + ":" + attr.Value + ";";
                }

                list.Add(node.Name, tableStepName, SECsFormat.ASCII);
            }

            return list;
        }

        /// <summary>
        /// Returns one name/value pair per attribute of every recipe step, in document order, with
        /// no step boundaries kept. A missing body returns an empty list with a reason.
        /// </summary>
        public SECsDataItem GetFormattedRecipe(string param, string ppid, out string reason)
        {
            reason = "";
            var list = new SECsDataItem();

            var body = _equipment.GetRecipeBody(param, ppid);
            if (string.IsNullOrEmpty(body))
            {
                reason = "Can't find " + ppid + " in recipe list";
                return list;
            }
            XmlDocument xmlBody = new XmlDocument();
            xmlBody.LoadXml(body);

            foreach (XmlNode node in xmlBody.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    var attrs = new SECsDataItem();
                    attrs.Add(attr.Name, attr.Name, SECsFormat.ASCII);
                    attrs.Add(attr.Name, attr.Value, SECsFormat.ASCII);
                    list.Add(attrs);
                }
            }
            return list;
        }

        #endregion

        #region E30 Functions

        /// <summary>
        /// Answers S10F3 with S10F4. The text is found by item names "Ln" and "TEXT" and handed to
        /// the terminal-message hook. The acknowledge code is 0 when that works and 1 when anything
        /// throws.
        /// </summary>
        private void Handle_S10F3(SECsPrimaryInEventArgs e)
        {
            try
            {
                LOG.Write("Process host single terminal message");
                // Item lookup is by name, so the request must name its items "Ln" and "TEXT".
                var message = e.Inputs.DataItem["Ln"]["TEXT"].ToString();

                OnReceivedSingleTerminalMessage(message);
                // reply to host
                var messageEvents = ((EquipmentController)_gem).Services.TerminalDisplay.TerminalDisplayAcknowledge(0);//TerminalDisplay, 0 means accepted
                // Function is set to 4 so the acknowledge goes out as S10F4, the reply to S10F3.
                messageEvents.Function = 4;
                _gem.SendReply(messageEvents, e.TransactionID);//reply the message to the controller.
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S10F3 Exception: " + msg.Message);

                // Any exception, including a missing item, still answers the host, with code 1.
                var messageEvents = ((EquipmentController)_gem).Services.TerminalDisplay.TerminalDisplayAcknowledge(1);//TerminalDisplay, 1 means denied
                messageEvents.Function = 4;
                _gem.SendReply(messageEvents, e.TransactionID);//reply the message to the controller.
            }
        }

        /// <summary>
        /// Answers S10F5 with S10F6. Each text line in list [0][1] is passed to the multi-line
        /// hook, which sends one notify per line. Code 0 means accepted and 1 means an exception
        /// occurred.
        /// </summary>
        private void Handle_S10F5(SECsPrimaryInEventArgs e)
        {
            try
            {
                LOG.Write("Process host multiple terminal message");
                var messages = new List<string>();
                var message = string.Empty;

                for (int i = 0; i < e.Inputs.DataItem[0][1].Count; i++)
                {
                    // The cast needs each line's Value to be a string. Any other value throws
                    // InvalidCastException and the reply becomes code 1.
                    messages.Add((string) e.Inputs.DataItem[0][1][i].Value);
                }

                OnReceivedMultipleTerminalMessage(messages);
                // reply to host
                var messageEvents = ((EquipmentController)_gem).Services.TerminalDisplay.TerminalDisplayAcknowledge(0);//TerminalDisplay, 0 means accepted
                messageEvents.Function = 6;
                _gem.SendReply(messageEvents, e.TransactionID);//reply the message to the controller.
            }
            catch (Exception msg)
            {
                LOG.Write("Handle_S10F5 Exception: " + msg.Message);

                var messageEvents = ((EquipmentController)_gem).Services.TerminalDisplay.TerminalDisplayAcknowledge(1);//TerminalDisplay, 1 means denied
                messageEvents.Function = 6;
                _gem.SendReply(messageEvents, e.TransactionID);//reply the message to the controller.
            }
        }

        /// <summary>
        /// Answers S2F13 with S2F14. ECID numbers are mapped to logical names from the model.
        /// Built-in constants are read from the controller; the others are read from system
        /// configuration and written into the controller before being reported. An empty request
        /// reports every model constant in model order.
        /// </summary>
        void Handle_S2F13(SECsPrimaryInEventArgs e)
        {
            try
            {
                // A model with a repeated ECID makes Add throw, which ends in the S2F0 reply.
                var ids = new Dictionary<long, string>();
                foreach (ECID id in _gem.EquipmentModel.EquipmentConstants.ECIDCollection)
                {
                    ids.Add(id.id, id.logicalName);
                }

                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 14);
                _messageReply.DataItem.AddList();
                // Each requested ECID gives exactly one ECV, so reply positions match request
                // positions.
                if (e.Inputs.DataItem[0].Count != 0)
                {
                    for (var i = 0; i < e.Inputs.DataItem[0].Count; i++)
                    {
                        var ecid = e.Inputs.DataItem[0][i].ToInt64();
                        if (ids.ContainsKey(ecid))
                        {
                            var ecName = ids[ecid];
                            // Built-in constants are read from the controller itself and never
                            // from system configuration.
                            if (_systemBuildInEc.Contains(ecName))
                            {
                                var value = ((EquipmentController)_gem).GetAttribute(ecName, AttributeType.ECV);
                                LOG.Write($"Host requests ECID:{ecid}, ECName:{ecName}, Value:{value}");
                                _messageReply.DataItem[0].Add("ECV", value);
                            }
                            else
                            {
                                // The EC's logical name is used as the configuration key. A name
                                // missing from configuration returns null, ToString throws, and
                                // the whole request is answered with S2F0.
                                var value = GetECValue(ecName).ToString();
                                _gem.SetAttribute(ecName, AttributeType.ECV, value);
                                LOG.Write($"Host requests ECID:{ecid}, ECName:{ecName}, Value:{value}");
                                _messageReply.DataItem[0].Add("ECV", value);
                            }
                        }
                        else
                        {
                            // An ECID not in the model still takes a place in the reply, as an
                            // empty ECV.
                            LOG.Write($"Host requests ECID:{ecid}, Value:{""}");
                            _messageReply.DataItem[0].Add("ECV", "");
                        }
                    }
                }
                else // For all ECs
                {
                    // Walks the model's EC collection in its own order, with the same built-in
                    // split as above.
                    foreach (ECID id in _gem.EquipmentModel.EquipmentConstants.ECIDCollection)
                    {
                        if (_systemBuildInEc.Contains(id.logicalName))
                        {
                            var value = ((EquipmentController)_gem).GetAttribute(id.logicalName, AttributeType.ECV);
                            LOG.Write($"Host requests ECID:{id.id}, ECName:{id.logicalName}, Value:{value}");
                            _messageReply.DataItem[0].Add("ECV", value);
                        }
                        else
                        {
                            var value = GetECValue(id.logicalName).ToString();
                            _gem.SetAttribute(id.logicalName, AttributeType.ECV, value);
                            LOG.Write($"Host requests ECID:{id.id}, ECName:{id.logicalName}, Value:{value}");
                            _messageReply.DataItem[0].Add("ECV", value);
                        }
                    }
                }

                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write($"Handle_S2F13 Exception: {msg.Message}");
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Handles S2F15. Each L[ECID, value] pair with a known ECID is applied: non-built-in
        /// constants go to system configuration first, and every known constant is then set on the
        /// controller. Unknown ECIDs are skipped. Pairs applied before an exception stay applied,
        /// and the acknowledge is then sent with code 1.
        /// </summary>
        void Handle_S2F15(SECsPrimaryInEventArgs e)
        {
            try
            {
                LOG.Write("Handle_S2F15, Equipment Constant Send");

                Dictionary<long, string> ids = new Dictionary<long, string>();
                foreach (ECID id in _gem.EquipmentModel.EquipmentConstants.ECIDCollection)
                {
                    ids.Add(id.id, id.logicalName);
                }

                // Pairs are applied one by one in request order, with no check of the whole
                // request first.
                for (var i = 0; i < e.Inputs.DataItem[0].Count; i++)
                {
                    var ecid = e.Inputs.DataItem[0][i][0].ToInt64();
                    var ecvalue = e.Inputs.DataItem[0][i][1].ToString();
                    if (ids.ContainsKey(ecid))
                    {
                        var ecName = ids[ecid];
                        // SetECValue changes configuration only when the key already exists; a
                        // missing key is skipped.
                        if (!_systemBuildInEc.Contains(ecName))
                        {
                            SetECValue(ecName, ecvalue);
                        }
                        // The controller attribute is set even when configuration had no matching
                        // key.
                        _gem.SetAttribute(ecName, AttributeType.ECV, ecvalue);
                    }
                }

                // After every pair has been handled, the default equipment constant acknowledge
                // goes to the host.
                var _messageReply = ((EquipmentController)_gem).Services.ControlDiagnostic.NewEquipmentConstantAcknowledge();
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write($"Handle_S2F15 Exception: {msg.Message}");
                // Code 1 tells the host the request was not fully applied.
                var _messageReply = ((EquipmentController)_gem).Services.ControlDiagnostic.NewEquipmentConstantAcknowledge(1);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Answers S2F25 with S2F26 by sending the text of the first item back in binary format.
        /// </summary>
        void Handle_S2F25(SECsPrimaryInEventArgs e)
        {
            try
            {
                LOG.Write("Handle_S2F25, Diagnostic loopback feedback");
                var result = e.Inputs.DataItem[0].ToString();
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 26);
                // The loopback is echoed through ToString, so the reply carries that text form and
                // not the raw bytes.
                _messageReply.DataItem.Add("Echoes", result, SECsFormat.Binary);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
            catch (Exception msg)
            {
                LOG.Write($"Handle_S2F25 Exception: {msg.Message}");
                var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 0);
                _gem.SendReply(_messageReply, e.TransactionID);
            }
        }

        /// <summary>
        /// Virtual hook for a single terminal line. By default it notifies subscribers of the
        /// terminal-message event with the line as text.
        /// </summary>
        protected virtual void OnReceivedSingleTerminalMessage(string terminalMessage)
        {
            // notify soft-view to receive the the host message
            EV.Notify("Host", EventTerminalMessage, terminalMessage);
        }

        /// <summary>
        /// Virtual hook for multi-line terminal messages. By default it sends one notify per line,
        /// in order.
        /// </summary>
        protected virtual void OnReceivedMultipleTerminalMessage(List<string> terminalMessage)
        {
            // notify soft-view to receive the the host message
            foreach (var m in terminalMessage)
            {
                EV.Notify("Host", EventTerminalMessage, m);
            }
        }

        /// <summary>
        /// Looks up an EC's logical name as a system configuration key and returns its value, or
        /// null when the key does not exist.
        /// </summary>
        protected object GetECValue(string ecName)
        {
            if (!SC.ContainsItem(ecName)) return null;

            var config = SC.GetConfigItem(ecName);
            return config.Value;
        }

        /// <summary>
        /// Writes the value as text through system configuration, which does the conversion. A
        /// missing key is ignored without error.
        /// </summary>
        protected void SetECValue(string ecName, string ecValue)
        {
            if (SC.ContainsItem(ecName))
                SC.SetItemValueFromString(ecName, ecValue);
        }

        /// <summary>
        /// Sends a terminal message to the host without blocking the caller. While disconnected, or
        /// in WaitCRA, WaitDelay or NotCommunicating, it posts an FA warning and sends nothing.
        /// </summary>
        public void SendTerminalMessageToHost(string message)
        {
            // Being connected is not enough; the communication state must also have moved past
            // these three states.
            if (!_gem.IsConnected ||
                _gem.CommunicationState == CommunicationState.WaitCRA ||
                _gem.CommunicationState == CommunicationState.WaitDelay ||
                _gem.CommunicationState == CommunicationState.NotCommunicating)
            {
                EV.PostWarningLog("FA", "Host not connected, send terminal message failed.");
                return;
            }

            LOG.Write("Send terminal message to host:" + message);
            // The send runs on a thread-pool task, so an exception there is not seen by the
            // caller.
            Task.Factory.StartNew(() =>
            {
                // send single line message
                var messageEvents = ((EquipmentController)_gem).Services.TerminalDisplay.TerminalRequest(message);
                _gem.Send(messageEvents);
            });
        }

        /// <summary>
        /// Maps command names from the equipment side to controller calls and spooling changes.
        /// Unknown names are ignored. FASendTerminalMessage needs exactly one argument.
        /// </summary>
        public void Invoke(string method, params object[] args)
        {
            switch (method)
            {
                case "FALocal":
                    _gem.SetLocal();
                    break;
                case "FAEnable":
                    _gem.SetEnable();
                    break;
                case "FAOnline":
                    _gem.SetOnline();
                    break;
                case "FARemote":
                    _gem.SetRemote();
                    break;
                case "FADisable":
                    _gem.SetDisable();
                    break;
                case "FAOffline":
                    _gem.SetOffline();
                    break;
                case "FAEnableSpooling":
                    SetEnableSpooling();
                    break;
                case "FADisableSpooling":
                    SetDisableSpooling();
                    break;
                case "FASendTerminalMessage":
                    // For example, args ["Hello"] sends "Hello"; no arguments or two arguments
                    // only log a line.
                    if (args != null && args.Length == 1)
                        SendTerminalMessageToHost(args[0].ToString());
                    else
                    {
                        LOG.Write("FASendTerminalMessage should has 1 message parameter");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Set when communication reaches Communicating and a default remote substate is
        /// configured. It is cleared after the first switch to remote.
        /// </summary>
        bool _needchangetoremote = false;
        /// <summary>
        /// Last control state logged, so repeated callbacks with the same state log nothing.
        /// </summary>
        ControlState _preControlState = ControlState.OffLine;
        /// <summary>
        /// Logs each real control-state change. When the state reports OnlineLocal while
        /// _needchangetoremote is set, it asks for remote once and clears the flag, so a later
        /// manual switch to local is not undone.
        /// </summary>
        private void _gem_ControlStateChanged(object sender, SECsEventArgs e)
        {
            // Comparing with the stored state filters out callbacks that did not change anything.
            if (_preControlState != _gem.ControlState)
            {
                LOG.Write($"Control mode changed from {_preControlState} to {_gem.ControlState}");
                _preControlState = _gem.ControlState;
            }

            // The request to go remote waits until the controller reports OnlineLocal, after
            // OnCommunicationStateChanged has asked for online.
            if (_gem.ControlState == ControlState.OnlineLocal && _needchangetoremote)
            {
                _gem.SetRemote();
                _needchangetoremote = false;
            }
        }

        /// <summary>
        /// Shared by primary message dispatch, both remote-command handlers and each MonitorFaTask
        /// item, so none of these overlap.
        /// </summary>
        object _locker = new object();
        /// <summary>
        /// Answers S2F41 with S2F42 under _locker. GOREMOTE and GOLOCAL switch the control state
        /// directly. Any other command is passed to the equipment with its parameter values. HCACK
        /// 0 means done, 2 means refused (with a reason in CPVALUE) and 3 means an exception. Every
        /// path returns true.
        /// </summary>
        private bool _gem_RemoteCommandS2F41In(SECsTransaction trans)
        {
            lock(_locker)
            {
                try
                {
                    bool bAck = true;
                    string strReason = string.Empty;

                    var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 42);

                    // The command name is upper-cased both for the switch and for the name passed
                    // to the equipment.
                    var remoteCmd = trans.Primary.DataItem[0][0].ToString().ToUpper();
                    object[] param = new object[] { };
                    switch (remoteCmd)
                    {
                        // These two commands are answered HCACK 0 as soon as the switch is
                        // requested.
                        case "GOREMOTE":
                            _gem.SetRemote();
                            break;
                        case "GOLOCAL":
                            _gem.SetLocal();
                            break;
                        default:
                            // Parameters are L[name, value] pairs. Only the values are passed,
                            // converted by SECsDataItem2ObjectParam, in request order; the names
                            // are dropped.
                            var args = new object[trans.Primary.DataItem[0][1].Count];
                            for (int i = 0; i < trans.Primary.DataItem[0][1].Count; i++)
                                args[i] = SECsDataItem2ObjectParam(trans.Primary.DataItem[0][1][i][1]);

                            // strReason comes from the equipment and is sent back as CPVALUE when
                            // the command is refused.
                            bAck = _equipment.ExecuteFACommand(remoteCmd, args, out strReason);
                            // An empty or blank reason is replaced so the host always gets some
                            // text with HCACK 2.
                            if (!bAck && string.IsNullOrEmpty(strReason.Trim()))
                            {
                                strReason = "Command is not supported.";
                            }
                            break;
                    }

                    // Reply layout: L[HCACK] on success, L[HCACK 2, CPVALUE reason] on refusal.
                    _messageReply.DataItem.AddList();
                    if (bAck)
                    {
                        _messageReply.DataItem[0].Add("HCACK", (byte)0, SECsFormat.Binary);
                    }
                    else
                    {
                        _messageReply.DataItem[0].Add("HCACK", (byte)2, SECsFormat.Binary);
                        _messageReply.DataItem[0].Add("CPVALUE", strReason, SECsFormat.ASCII);
                    }
                    _gem.SendReply(_messageReply, trans.Id);
                }
                catch (Exception ex)
                {
                    LOG.Write($"Handle_S2F41 Exception: {ex.Message}");
                    // The exception reply carries HCACK 3 and the exception message.
                    var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 42);
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("HCACK", (byte)3, SECsFormat.Binary);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1].Add("CPVALUE", ex.Message, SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, trans.Id);
                }
                // True is returned whether the command succeeded, was refused or threw.
                return true;
            }
        }

        /// <summary>
        /// Answers S2F49 with S2F50 under _locker. The command name is [0][2] and its parameters
        /// list [0][3]. START-TRANSFER is checked against a fixed parameter order and passed as one
        /// SortHostCommand, and PP-SELECT passes its parameter values. Any other name is answered
        /// HCACK 0 without any action.
        /// </summary>
        private bool _gem_RemoteCommandS2F49In(SECsTransaction trans)
        {
            lock (_locker)
            {
                try
                {
                    bool bAck = true;
                    string strReason = string.Empty;

                    var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 50);

                    // Compared upper-cased below, while PP-SELECT and START-TRANSFER are passed to
                    // the equipment with fixed upper-case names.
                    var remoteCmd = trans.Primary.DataItem[0][2].ToString();
                    object[] param = new object[] { };
                    // The parameter list positions are fixed for START-TRANSFER; a parameter sent
                    // in another position fails the name checks.
                    switch (remoteCmd.ToUpper())
                    {
                        // Positions 0 to 4 must be named exactly RECIPE_NAME, CAR_ID, SRC_PORT_ID,
                        // SOURCE_SLOT and DEST_PORT_ID, otherwise the reply is HCACK 2 with a
                        // format reason.
                        case "START-TRANSFER":
                            //Remote Recipe Name "RECIPE_NAME" , Carrier ID "CAR_ID" , Source Port ID "SRC_PORT_ID" , 
                            //Source Slot "SOURCE_SLOT" , Destination Port ID "DEST_PORT_ID" , LaserMark1 "LASERMARK1", LaserMark2 "LASERMARK2"
                            if (trans.Primary.DataItem[0][3][0][0].ToString() != "RECIPE_NAME" ||  //String type
                                trans.Primary.DataItem[0][3][1][0].ToString() != "CAR_ID" ||            //String type
                                trans.Primary.DataItem[0][3][2][0].ToString() != "SRC_PORT_ID" ||      //Int type
                                trans.Primary.DataItem[0][3][3][0].ToString() != "SOURCE_SLOT" ||          //Int type
                                trans.Primary.DataItem[0][3][4][0].ToString() != "DEST_PORT_ID")           //Int type
                            {
                                bAck = false;
                                strReason = "START-TRANSFER Command format is not correct.";
                                break;
                            }
                            // Values are stored as text, so numeric port IDs and slots become
                            // strings.
                            SortHostCommand _cmd = new SortHostCommand();
                            _cmd.REMOTE_RECIPE_NAME = trans.Primary.DataItem[0][3][0][1].ToString();
                            _cmd.CAR_ID = trans.Primary.DataItem[0][3][1][1].ToString();
                            _cmd.SRC_PORT_ID = trans.Primary.DataItem[0][3][2][1].ToString();
                            // ALIGN_ANGLE is taken only when it is at position 5 with exactly that
                            // name.
                            if (trans.Primary.DataItem[0][3].Count > 5 && trans.Primary.DataItem[0][3][5][0].ToString() == "ALIGN_ANGLE")
                            {
                                _cmd.ALIGN_ANGLE = trans.Primary.DataItem[0][3][5][1].ToString();
                            }
                            var tmpSrcSlot = new List<string>();
                            var tmpDestSlot = new List<string>();
                            var tmpLaserMark1 = new List<string>();
                            var tmpLaserMark2 = new List<string>();
                            // The number of source slots sets how many entries every per-slot
                            // array gets.
                            int totalCount = trans.Primary.DataItem[0][3][3][1].Count;
                            // A destination list shorter than the source list is refused. A longer
                            // one is cut to the source length.
                            if (trans.Primary.DataItem[0][3][4][1].Count < totalCount)
                            {
                                bAck = false;
                                strReason = "START-TRANSFER Command format is not correct.";
                                break;
                            }
                                
                            // For example, SOURCE_SLOT [1,2] and DEST_PORT_ID [3,4] with five
                            // parameters give SRC_SLOT ["1","2"], DEST_PORT_ID ["3","4"],
                            // LASERMARK1 ["",""] and LASERMARK2 ["",""].
                            for (var d = 0; d < totalCount; d++)
                            {
                                tmpSrcSlot.Add(trans.Primary.DataItem[0][3][3][1][d].ToString());
                                tmpDestSlot.Add(trans.Primary.DataItem[0][3][4][1][d].ToString());
                                // When more than five parameters exist, element d of the value at
                                // position 5 goes into LASERMARK1, and position 6 likewise into
                                // LASERMARK2. Missing positions give empty strings, so all four
                                // arrays have the same length.
                                if (trans.Primary.DataItem[0][3].Count > 5)
                                    tmpLaserMark1.Add(trans.Primary.DataItem[0][3][5][1][d].ToString());
                                else
                                    tmpLaserMark1.Add("");
                                if (trans.Primary.DataItem[0][3].Count > 6)
                                    tmpLaserMark2.Add(trans.Primary.DataItem[0][3][6][1][d].ToString());
                                else
                                    tmpLaserMark2.Add("");

                            }
                            // DEST_PORT_ID is filled from the per-slot destination list read
                            // above.
                            _cmd.SRC_SLOT = tmpSrcSlot.ToArray();
                            _cmd.DEST_PORT_ID = tmpDestSlot.ToArray();
                            _cmd.LASERMARK1 = tmpLaserMark1.ToArray();
                            _cmd.LASERMARK2 = tmpLaserMark2.ToArray();
                            bAck = _equipment.ExecuteFACommand("START-TRANSFER", new object[] { _cmd }, out strReason);
                            break;

                        // Like the S2F41 default, only parameter values are passed, converted by
                        // format, in request order.
                        case "PP-SELECT":
                            param = new object[trans.Primary.DataItem[0][3].Count];
                            for (int i = 0; i < trans.Primary.DataItem[0][3].Count; i++)
                                param[i] = SECsDataItem2ObjectParam(trans.Primary.DataItem[0][3][i][1]);

                            bAck = _equipment.ExecuteFACommand("PP-SELECT", param, out strReason);
                            break;
                        // Any other command leaves bAck true, so it is answered HCACK 0 without
                        // being carried out.
                        default:
                            break;

                    }

                    // Same reply layout as S2F42: L[HCACK] or L[HCACK 2, CPVALUE].
                    _messageReply.DataItem.AddList();
                    if (bAck)
                    {
                        _messageReply.DataItem[0].Add("HCACK", (byte)0, SECsFormat.Binary);
                    }
                    else
                    {
                        _messageReply.DataItem[0].Add("HCACK", (byte)2, SECsFormat.Binary);
                        _messageReply.DataItem[0].Add("CPVALUE", strReason, SECsFormat.ASCII);
                     }
                    _gem.SendReply(_messageReply, trans.Id);
                }
                catch (Exception ex)
                {
                    // The exception reply has the same HCACK 3 form as in the S2F41 handler.
                    var _messageReply = ((EquipmentController)_gem).Services.CustomMessage.CreateMessage(2, 50);
                    _messageReply.DataItem.AddList();
                    _messageReply.DataItem[0].Add("HCACK", (byte)3, SECsFormat.Binary);
                    _messageReply.DataItem[0].AddList();
                    _messageReply.DataItem[0][1].AddList();
                    _messageReply.DataItem[0][1].Add("CPVALUE", ex.Message, SECsFormat.ASCII);
                    _gem.SendReply(_messageReply, trans.Id);
                }
                // True is returned on every path, as in the S2F41 handler.
                return true;
            }
        }

        /// <summary>
        /// Stops the event monitor job and the log cleaner.
        /// </summary>
        public void Terminate()
        {
            _faMonitorThread.Stop();
            _logFabConnectCleaner.Stop();
        }

        public void Enable()
        {
            _gem.SetEnable();
        }

        public void Disable()
        {
            _gem.SetDisable();
        }

        /// <summary>
        /// Queues an event report only while Communicating and only when the controller lists the
        /// event as enabled; otherwise it returns without a trace. The dictionaries are stored by
        /// reference, so the caller's changes before MonitorFaTask dequeues the item are sent as
        /// well.
        /// </summary>
        public void NotifyEvent(string eventName, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            // Events raised while not communicating are dropped here, not queued for later.
            if (_gem.CommunicationState != CommunicationState.Communicating) return;

            // The enabled list is fetched on each call, so enabling an event on the host takes
            // effect on the next notify.
            ArrayList lstEvent = _gem.GetAllEnabledEvents();
            if (lstEvent.Contains(eventName))
            {
                // Values are only queued here; MonitorFaTask writes the data variables and sends
                // the report.
                _lstEvent.Enqueue(new FAEventItem()
                {
                    dvid = dvid,
                    objDvid = objDvid,
                    EventName = eventName,
                    IsAlarm = false
                });
            }
        }

        /// <summary>
        /// Same as NotifyEvent but checks the enabled alarm list and marks the item as an alarm, so
        /// MonitorFaTask sets the alarm instead of sending an event report.
        /// </summary>
        public void NotifyAlarm(string alarmName, Dictionary<string, string> dvid, Dictionary<string, object> objDvid)
        {
            if (_gem.CommunicationState != CommunicationState.Communicating) return;

            ArrayList lstEvent = _gem.GetAllEnabledAlarms();
            if (lstEvent.Contains(alarmName))
            {
                _lstEvent.Enqueue(new FAEventItem()
                {
                    dvid = dvid,
                    objDvid = objDvid,
                    EventName = alarmName,
                    IsAlarm = true
                });
            }
        }

        /// <summary>
        /// Clears every enabled alarm that is currently set. Alarms that are not enabled are left
        /// as they are.
        /// </summary>
        public void ClearAlarm()
        {
            var lstEvent = _gem.GetAllEnabledAlarms();
            foreach (string alarm in lstEvent)
            {
                if (_gem.IsAlarmSet(alarm))
                {
                    _gem.ClearAlarm(alarm);
                }
            }
        }

        /// <summary>
        /// Clears one alarm only if it is set and is also in the enabled alarm list.
        /// </summary>
        public void ClearAlarm(string alarmName)
        {
            if (!_gem.IsAlarmSet(alarmName))
                return;

            // The name must match an enabled alarm exactly; a set alarm that is not enabled stays
            // set.
            var lstEvent = _gem.GetAllEnabledAlarms();
            foreach (string alarm in lstEvent)
            {
                if (alarmName == alarm && _gem.IsAlarmSet(alarm))
                {
                    _gem.ClearAlarm(alarm);
                }
            }
        }

        /// <summary>
        /// The control-state switch runs on a thread-pool task, so the caller does not wait for the
        /// controller.
        /// </summary>
        public void SetLocalControl()
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetLocal();
            });
        }

        public void SetRemoteControl()
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetRemote();
            });
        }

        /// <summary>
        /// Spooling is turned on or off by writing the SpoolEnabled equipment constant as the text
        /// "true" or "false" on a thread-pool task.
        /// </summary>
        public void SetEnableSpooling()
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetAttribute(GEMVariables.SpoolEnabled, AttributeType.ECV, "true");
            });
        }

        public void SetDisableSpooling()
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetAttribute(GEMVariables.SpoolEnabled, AttributeType.ECV, "false");
            });
        }

        /// <summary>
        /// Periodic body for status variable sync. Any exception is written to Trace, and it always
        /// returns true.
        /// </summary>
        public bool SvidTask()
        {
            try
            {
                SynchronizeSVIDValue();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            return true;
        }

        /// <summary>
        /// Drains every queued item on each tick, taking _locker per item so incoming messages can
        /// run between items. An item dequeued while not Communicating is discarded. For each item
        /// it applies an optional new alarm description, writes data variables, sets the event name
        /// and operator variables, then sets the alarm or sends the event. An exception ends this
        /// pass and leaves later items for the next tick.
        /// </summary>
        public bool MonitorFaTask()
        {
            FAEventItem faEventItem;
            try
            {
                // The loop runs until the queue is empty, so a burst is sent in one tick rather
                // than one item per tick.
                while (_lstEvent.TryDequeue(out faEventItem))
                {
                    // The lock is held for one item at a time, including the 600 ms pause inside
                    // SendEventToHost.
                    lock (_locker)
                    {
                        // The item is already dequeued, so skipping it here drops it for good.
                        if (_gem.CommunicationState != CommunicationState.Communicating)
                            continue;

                        // A "NewDescription" entry on an alarm replaces that alarm's description
                        // in the model before it is set.
                        if (faEventItem.IsAlarm
                            && faEventItem.dvid != null
                            && faEventItem.dvid.ContainsKey("NewDescription"))
                        {
                            //If you want to change a name of the alarm, you should to use " _gem.SetAlarm(FAAlarmConstant.E116_WARNING, true);" to delete your txt which is written before
                            _gem.EquipmentModel.Alarms.ALIDCollection[faEventItem.EventName].description =faEventItem.dvid["NewDescription"];
                        }

                        // Text values are written first, then object values, so an object value
                        // with the same name overwrites the text one.
                        if (faEventItem.dvid != null)
                        {
                            foreach (var kp in faEventItem.dvid)
                            {
                                SetDVIDValue(kp.Key, kp.Value);
                            }
                        }

                        // These go through the object overload of SetDVIDValue, which handles
                        // list-type data variables.
                        if (faEventItem.objDvid != null)
                        {
                            foreach (KeyValuePair<string, object> kp in faEventItem.objDvid)
                            {
                                SetDVIDValue(kp.Key, kp.Value);
                            }
                        }

                        // Both event-name data variables receive the same name, whichever of them
                        // the model defines.
                        SetDVIDValue(FAEventConstants.EVENT_NAME, faEventItem.EventName);
                        SetDVIDValue(FAEventConstants.EventName, faEventItem.EventName);

                        // Only the first logged-in account is reported as operator. With no logins
                        // the operator variable keeps its previous value.
                        List<Account> logins = AccountManager.GetLoginUserList();
                        if (logins.Count > 0)
                        {
                            SetDVIDValue(FAEventConstants.OPERATR_ID, logins[0].AccountId);
                        }

                        // Alarms are set through SetAlarm, which returns at once; events are sent
                        // inline.
                        if (faEventItem.IsAlarm)
                        {
                            SetAlarm(faEventItem.EventName);
                        }
                        else
                        {
                            // Each event send includes a 600 ms pause, so five queued events hold
                            // this loop, and each item's lock, for about 3 seconds in total.
                            SendEventToHost(faEventItem.EventName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            return true;
        }

        /// <summary>
        /// On reaching Communicating, it asks the controller for online when the default control
        /// state is configured as "Online". It also arms the remote switch flag when the default
        /// substate is "Remote". Every change is logged.
        /// </summary>
        private void OnCommunicationStateChanged(object sender, SECsEventArgs e)
        {
            // Nothing is done for other states, so losing communication does not change the
            // control state here.
            if (_gem.CommunicationState == CommunicationState.Communicating)
            {
                //SC.ContainsItem for custom module ods
                if (SC.ContainsItem("System.FA.DefaultControlState") && SC.GetStringValue("System.FA.DefaultControlState") == "Online")
                    _gem.SetOnline();
                else if(SC.ContainsItem("FA.DefaultControlState") && SC.GetStringValue("FA.DefaultControlState") == "Online")
                    _gem.SetOnline();

                // Only the flag is set here; the remote request itself waits for the OnlineLocal
                // callback in _gem_ControlStateChanged.
                if (SC.ContainsItem("System.FA.DefaultControlSubState") && SC.GetStringValue("System.FA.DefaultControlSubState") == "Remote")
                     _needchangetoremote = true;
                else if (SC.ContainsItem("FA.DefaultControlSubState") && SC.GetStringValue("FA.DefaultControlSubState") == "Remote")
                    _needchangetoremote = true;
            }
            // Logged for every communication state change, not only for Communicating.
            LOG.Write("Communication state change to " + _gem.CommunicationState.ToString());
        }
        /// <summary>
        /// Copies equipment values into every model status variable except the built-in ones. List
        /// types take a list from the equipment. Other types take text, where empty text keeps the
        /// old value and booleans are normalized. An exception stops the rest of the pass.
        /// </summary>
        private void SynchronizeSVIDValue()
        {
            try
            {
                foreach (SVID svid in _gem.EquipmentModel.StatusVariables.SVIDCollection)
                {
                    // Built-in variables are left to the controller, so they are never overwritten
                    // from the equipment.
                    if (svid == null || _systemBuildInVariables.Contains(svid.logicalName))
                        continue;

                    // List-type variables are replaced with whatever list the equipment returns.
                    if (svid.valueType == SECSFormats.LIST)
                    {
                        var list = _equipment.GetListSvidValue(svid.logicalName);
                        _gem.SetListAttribute(svid.logicalName, AttributeType.SV, list);
                    }
                    else
                    {
                        string svidValue = _equipment.GetSvidValue(svid.logicalName);
                        // Empty or null text leaves the controller's previous value in place.
                        if (!string.IsNullOrEmpty(svidValue))
                        {
                            // Boolean variables are normalized: "0" or "false" become "False" and
                            // any other text becomes "True".
                            if (svid.valueType == SECSFormats.BOOLEAN)
                                svidValue = ConvertToBoolean(svidValue).ToString();

                            _gem.SetAttribute(svid.logicalName, AttributeType.SV, svidValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The try wraps the whole loop, so one failing variable stops the rest of this
                // pass until the next tick.
                LOG.Write("Synchronize FA Model Data exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Writes one data variable from an object. It returns false for a null value or a name the
        /// model lacks. List-type variables are built according to their name. Boolean variables
        /// are normalized, and everything else is written as text. Exceptions are logged and still
        /// return true.
        /// </summary>
        private bool SetDVIDValue(string localName, object value)
        {
            try
            {
                // A null value leaves the variable unchanged and returns false.
                if (value == null)
                    return false;

                // Both checks run before any work, so unknown names cost only this lookup.
                if (_gem.EquipmentModel == null ||
                    !_gem.EquipmentModel.DataVariables.DVIDCollection.IsExistLogicalName(localName))
                    return false;

                // Scans the model's data variables for the first matching logical name to find its
                // value type.
                foreach (VariableType vt in _gem.EquipmentModel.DataVariables.DVIDCollection)
                {
                    if (vt.logicalName == localName)
                    {
                        // List-type variables are built from the value as a data item list and
                        // return without reaching the text write below.
                        if (vt.valueType == SECSFormats.LIST)
                        {
                            SECsDataItem list = new SECsDataItem();
                            // RecVariableList expects Dictionary<string, object>. A SECsDataItem
                            // value becomes L[Param name, item]; any other value is converted by
                            // reflection and its key is not sent.
                            if (localName == GEMVariables.RecVariableList)
                            {
                                var dic = (Dictionary<string, object>)value;
                                foreach (var pair in dic)
                                {
                                    SECsDataItem item = new SECsDataItem();
                                    if (pair.Value is SECsDataItem)
                                    {
                                        item.Add("Param", pair.Key);
                                        item.Add(pair.Value as SECsDataItem);
                                        list.Add(item);
                                    }
                                    else
                                    {
                                        list.Add(ConvertToSecsDataItem(pair.Value));
                                    }
                                }
                            }
                            else if (localName == GEMVariables.SubstHistory)
                            {
                                // SubstHistory expects a SubstHistory array. Any other type throws
                                // InvalidCastException, which is caught and logged.
                                var substHistories = (SubstHistory[])value;
                                foreach (var substHistory in substHistories)
                                {
                                    SECsDataItem secsDataItem = new SECsDataItem();
                                    // Slot numbers are sent one-based. For example, location "LP1"
                                    // with SlotNO 0 becomes "LP1_1".
                                    secsDataItem.Add("Location", string.Format("{0}_{1}", substHistory.locationID, substHistory.SlotNO + 1));

                                    secsDataItem.Add("TimeIn", substHistory.AccessTimeIn.ToString(timeFormat));
                                    secsDataItem.Add("TimeOut", substHistory.AccessTimeOut.ToString(timeFormat));

                                    list.Add(secsDataItem);
                                }
                            }
                            else if (localName == GEMVariables.LotIdList)
                            {
                                // LotIdList expects a string array, and each null lot ID is sent
                                // as an empty string.
                                var lotIDList = (string[]) value;
                                LOG.Write("_lotidlist");
                                foreach (var lotID in lotIDList)
                                {
                                    list.Add("LotID", lotID ?? "", SECsFormat.ASCII);
                                }
                            }
                            else
                            {
                                // A ready-made data item is stored as it is.
                                var item = value as SECsDataItem;
                                if (item != null)
                                {
                                    _gem.SetListAttribute(localName, AttributeType.DV, item);
                                    return true;
                                }
                                // Other enumerables have each element converted by reflection, in
                                // order.
                                var valueList = value as IEnumerable;
                                if (valueList != null)
                                {
                                    SECsDataItem listDv = new SECsDataItem();
                                    foreach (var v in valueList)
                                    {
                                        listDv.Add(ConvertToSecsDataItem(v));
                                    }
                                    _gem.SetListAttribute(localName, AttributeType.DV, listDv);
                                    return true;
                                }
                                // Any other object is converted by reflection. A null conversion
                                // result leaves the variable unchanged.
                                var value2List = ConvertToSecsDataItem(value);
                                if (value2List != null)
                                    _gem.SetListAttribute(localName, AttributeType.DV, value2List);
                                return true;
                            }
                            _gem.SetListAttribute(localName, AttributeType.DV, list);
                            return true;
                        }
                        // Boolean data variables are normalized with the same "0"/"false" rule as
                        // status variables.
                        if (vt.valueType == SECSFormats.BOOLEAN)
                        {
                            value = ConvertToBoolean(Convert.ToString(value)).ToString();
                        }
                        break;
                    }
                }

                // Non-list values are stored as their Convert.ToString text.
                _gem.SetAttribute(localName, AttributeType.DV, Convert.ToString(value));
            }
            catch (Exception ex)
            {
                // The value is not null here because of the check above, so this log line itself
                // does not throw.
                LOG.Write("Exception when set DVID " + localName + "," + value.ToString());
                LOG.Write(ex);
            }
            return true;
        }

        /// <summary>
        /// Text overload used when the value's static type is string. It has the same null,
        /// unknown-name and boolean rules, but no list handling and no try/catch, so an exception
        /// goes to the caller; in MonitorFaTask that ends the current drain pass.
        /// </summary>
        private bool SetDVIDValue(string localName, string value)
        {
            if (value == null)
                return false;

            if (_gem.EquipmentModel == null ||
                !_gem.EquipmentModel.DataVariables.DVIDCollection.IsExistLogicalName(localName))
                return false;

            foreach (VariableType vt in _gem.EquipmentModel.DataVariables.DVIDCollection)
            {
                if (vt.logicalName == localName)
                {
                    if (vt.valueType == SECSFormats.BOOLEAN)
                    {
                        value = ConvertToBoolean(value).ToString();
                    }
                    break;
                }
            }

            _gem.SetAttribute(localName, AttributeType.DV, value);

            return true;
        }

        /// <summary>
        /// Converts by numeric value between the two processing-state enums and does nothing until
        /// the controller reports it is initialized.
        /// </summary>
        public void SetProcessState(FAProcessingState value)
        {
            int v = (int)value;
            // A state set before initialization is dropped, not kept for later.
            if (_gem.IsInitialized)
                _gem.ProcessingState = (ProcessingState)v;
        }

        /// <summary>
        /// Replaces a list data variable with one item per string, using the string as both item
        /// name and value. It returns false only for null data or an unknown name.
        /// </summary>
        public bool SetListDVIDValue(string localName, List<string> dvData)
        {
            if (dvData == null)
                return false;

            if (_gem.EquipmentModel == null ||
                !_gem.EquipmentModel.DataVariables.DVIDCollection.IsExistLogicalName(localName))
                return false;

            foreach (VariableType vt in _gem.EquipmentModel.DataVariables.DVIDCollection)
            {
                if (vt.logicalName == localName)
                {
                    SECsDataItem list = new SECsDataItem();
                    foreach (var data in dvData)
                    {
                        // For example, ["A","B"] becomes two items named "A" and "B" with the same
                        // values.
                        list.Add(data, data);
                    }
                    _gem.SetListAttribute(vt.logicalName, AttributeType.DV, list);
                    break;
                }

            }

            return true;
        }

        /// <summary>
        /// Only "0" and "false" in any case count as false. Every other text, including "" and
        /// "no", is true, and null throws NullReferenceException from ToLower.
        /// </summary>
        private bool ConvertToBoolean(string value)
        {
            if (value == "0" || value.ToLower() == "false")
                return false;

            return true;
        }

        /// <summary>
        /// Builds a data item list by reflection from public properties marked with
        /// SecsDataElementAttribute or SecsDataRootAttribute. Element properties give named text
        /// items, named by the attribute or the property. Root properties are converted recursively
        /// into nested lists. A null object returns null.
        /// </summary>
        private SECsDataItem ConvertToSecsDataItem(object obj)
        {
            if (obj == null)
                return null;

            var list = new SECsDataItem();

            Type objType = obj.GetType();
            foreach (PropertyInfo propertyInfo in objType.GetProperties())
            {
                // Unmarked properties are skipped, so only attributed members reach the host.
                var anyAttributes = propertyInfo.GetCustomAttributes(typeof(SecsDataElementAttribute), true);
                if (anyAttributes.Length > 0)
                {
                    var attr = anyAttributes[0] as SecsDataElementAttribute;
                    if (attr != null)
                    {
                        var value = propertyInfo.GetValue(obj);
                        if (value == null)
                        {
                            // A null property value is still added, under its name with a null
                            // value, so item positions stay stable.
                            list.Add(string.IsNullOrEmpty(attr.Name) ? propertyInfo.Name : attr.Name, null);
                            continue;
                        }

                        var valueType = value.GetType();
                        // Strings and primitive types are sent as text. Enums and DateTime are
                        // neither, so they are sent only if they are enumerable.
                        if (valueType == typeof(string) || valueType.IsPrimitive)
                        {
                            list.Add(string.IsNullOrEmpty(attr.Name) ? propertyInfo.Name : attr.Name, value.ToString());
                        }
                        else if (value is IEnumerable)
                        {
                            // Each element of a collection becomes a text item under the
                            // property's name, collected in one nested list.
                            var valueTypeList = new SECsDataItem();
                            var valueList = value as IEnumerable;
                            foreach (var v in valueList)
                            {
                                valueTypeList.Add(string.IsNullOrEmpty(attr.Name) ? propertyInfo.Name : attr.Name,
                                    v.ToString());
                            }
                            list.Add(valueTypeList);
                        }
                    }
                }

                // A root-marked property is converted recursively and added as one nested item.
                anyAttributes = propertyInfo.GetCustomAttributes(typeof (SecsDataRootAttribute), true);
                if (anyAttributes.Length > 0)
                {
                    var attr = anyAttributes[0] as SecsDataRootAttribute;
                    if (attr != null)
                    {
                        list.Add(ConvertToSecsDataItem(propertyInfo.GetValue(obj)));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Builds L[ATTRID, ATTRDATA] items from public properties, limited to requestAttributes
        /// when a list is given. Null values are skipped. Strings, primitives, enums and DateTime
        /// are sent as text. Collections give an ATTRID item followed by a list of their elements,
        /// and other types are skipped. A null object returns null.
        /// </summary>
        private SECsDataItem ParseAttributeToSecsDataItem(object obj, List<string> requestAttributes = null)
        {
            if (obj == null)
                return null;

            var list = new SECsDataItem();

            Type objType = obj.GetType();

            foreach (PropertyInfo propertyInfo in objType.GetProperties())
            {
                // Names are matched exactly against requestAttributes. An empty list filters out
                // every property.
                if (requestAttributes != null && !requestAttributes.Contains(propertyInfo.Name))
                {
                    continue;
                }

                var value = propertyInfo.GetValue(obj);
                if (value == null)
                {
                    continue;
                }
                var valueType = value.GetType();
                // Enums and DateTime go through ToString here, so an enum is sent by its member
                // name, not its number.
                if (valueType == typeof(string) || valueType.IsPrimitive || valueType.IsEnum || valueType == typeof(DateTime))
                {
                    var item = new SECsDataItem();
                    item.Add("ATTRID", propertyInfo.Name);
                    item.Add("ATTRDATA", value.ToString());
                    list.Add(item);
                }
                else if (value is IEnumerable)
                {
                    // A collection adds two sibling items, the ATTRID and then its values list,
                    // rather than one pair.
                    list.Add("ATTRID", propertyInfo.Name);
                    var valueTypeList = new SECsDataItem();
                    var valueList = value as IEnumerable;
                    foreach (var v in valueList)
                    {
                        var t = v.GetType();
                        if (t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(DateTime))
                        {
                            valueTypeList.Add("ATTRDATA", v.ToString());
                        }
                        else
                        {
                            // Complex elements are converted recursively with no attribute filter,
                            // so all their non-null public properties are sent.
                            valueTypeList.Add(ParseAttributeToSecsDataItem(v));
                        }
                    }
                    list.Add(valueTypeList);
                }
            }
            return list;
        }

        /// <summary>
        /// Turns a host parameter into a CLR value for equipment commands: ASCII gives a string,
        /// Bool a bool, every integer format an int, both float formats a float, and a list a
        /// string array of its elements' text.
        /// </summary>
        private object SECsDataItem2ObjectParam(SECsDataItem SECsData)
        {
            object param = null;
            switch (SECsData.Format)
            {
                case SECsFormat.ASCII:
                    param = SECsData.ToString();
                    break;
                case SECsFormat.Bool:
                    param = SECsData.ToBoolean();
                    break;
                case SECsFormat.Integer:
                case SECsFormat.Int2:
                case SECsFormat.Int4:
                case SECsFormat.Int8:
                case SECsFormat.U1:
                case SECsFormat.U2:
                case SECsFormat.U4:
                case SECsFormat.U8:
                    // Signed and unsigned formats of every width all become int through ToInt.
                    param = SECsData.ToInt();
                    break;
                case SECsFormat.FPSingle:
                case SECsFormat.FPDouble:
                    // Double-precision values are also returned as float.
                    param = SECsData.ToSingle();
                    break;
                case SECsFormat.List:
                    // For example, a list holding "A" and "B" becomes string[] { "A", "B" }.
                    string[] args = new string[SECsData.Count];
                    for (int j = 0; j < SECsData.Count; j++)
                    {
                        args[j] = SECsData.Items(j).ToString();
                    }

                    param = args;
                    break;
            }

            // Formats without a case, such as Binary, return null.
            return param;
        }


        /// <summary>
        /// Builds an event report by name through the cached service manager and sends it, then
        /// waits 600 ms on the calling thread. It does nothing when the model is null, and
        /// exceptions are only logged.
        /// </summary>
        private void SendEventToHost(string eventName)
        {
            try
            {
                if (_gem.EquipmentModel != null)
                {
                    SECsMessage evnt = ServiceManager.DataCollection.EventReportSend(eventName);
                    _gem.Send(evnt);
                    LOG.Write("Event: " + eventName + " is sent");
                    // The pause runs on MonitorFaTask's thread while it holds _locker, so message
                    // handling waits too.
                    System.Threading.Thread.Sleep(600);
                }
            }
            catch (Exception ex)
            {
                LOG.Write("SendEvent Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the alarm on a thread-pool task and returns at once. Two alarms set quickly one
        /// after another may reach the controller in either order.
        /// </summary>
        public void SetAlarm(string alarmTag)
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetAlarm(alarmTag);
            });
        }
        #endregion
    }
}
