/*
 * Presents the equipment side of a SECS/GEM connection over a single GEMController. Initialize
 * wires the controller's events, applies HSMS settings from system configuration and starts a
 * periodic monitor. Incoming host primaries are routed by stream and function in
 * _gem_PrimaryMessageIn to handlers that parse the items, call the load port, carrier and job
 * managers or FACallBack, and reply through shared compile helpers. NotifyEvent and NotifyAlarm
 * queue equipment events and alarms, and MonitorFaTask sends them later, prunes finished jobs and
 * refreshes status variables. The _locker object serializes primary handling, remote commands and
 * event sends.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.SCCore;

using FACore.E87FA;
using FACore.Util;

using FabConnect.SecsGemInterface.Common;
using FabConnect.SecsGemInterface.Common.ToolModel;
using FabConnect.SecsGemInterface.Application;
using FabConnect.SecsGemInterface.GemModel;
using FabConnect.SecsGemInterface.Application.MessageServices;

using MIDEVO.Framework.Common.FAServices.SecsDataAttribute;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core;
using MIDEVO.Framework.FA.Core.FAInterface;

using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E94FA;

namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// Everything host-facing goes through _gem. Derived hosts can override the virtual
    /// job-creation, notify, invoke and terminal hooks to supply equipment behaviour while keeping
    /// the message parsing and reply building here.
    /// </summary>
    public class FAHost : IFAHost
    {
        /// <summary>
        /// Receives logs, recipe lookups, EC and SV reads and writes, terminal text and remote
        /// commands. Many handlers call it without a null check, so it has to be assigned before
        /// the host starts sending and before the monitor runs.
        /// </summary>
        public FACore.E87FA.IEquipmentCallBack FACallBack { get; set; }
        /// <summary>
        /// Returns the enum member name of the controller's communication state. The state and
        /// switch getters below only read _gem and never change it.
        /// </summary>
        public string FaCommunicationState
        {
            get
            {
                return _gem.CommunicationState.ToString();
            }
        }
        public string FaControlState
        {
            get
            {
                return _gem.ControlState.ToString();
            }
        }
        /// <summary>
        /// Reports the controller's remote/local switch by its enum member name.
        /// </summary>
        public string FaControlSubState
        {
            get
            {
                return _gem.ControlRemoteSwitch.ToString();
            }
        }
        /// <summary>
        /// This getter and the spool getters below cast _gem to EquipmentController to reach
        /// IsConnected and GetAttribute.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return ((EquipmentController)_gem).IsConnected;
            }
        }
        /// <summary>
        /// Exposes the spooling state as the underlying integer of its enum rather than as a name,
        /// unlike the communication and control getters above.
        /// </summary>
        public int SpoolingState
        {
            get
            {
                return (int)_gem.SpoolingState;
            }
        }
        /// <summary>
        /// Spool counters and times are read from the model as status-variable strings without any
        /// parsing, so callers receive whatever text the controller stores.
        /// </summary>
        public string SpoolingActual
        {
            get
            {
                return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolCountActual, AttributeType.SV);
            }
        }
        public string SpoolingTotal
        {
            get
            {
                return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolCountTotal, AttributeType.SV);
            }
        }
        public string SpoolingFullTime
        {
            get
            {
                return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolFullTime, AttributeType.SV);
            }
        }
        public string SpoolingStartTime
        {
            get
            {
                return ((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolStartTime, AttributeType.SV);
            }
        }
        /// <summary>
        /// The spool-enable EC text is parsed with Convert.ToBoolean, which accepts True or False
        /// in any letter case and throws FormatException for other text such as 1.
        /// </summary>
        public bool IsSpoolingEnable
        {
            get
            {
                return Convert.ToBoolean(((EquipmentController)_gem).GetAttribute(GEMVariables.SpoolEnabled, AttributeType.EC));
            }
        }


        /// <summary>
        /// Set when communication reaches Communicating while a Remote default is configured.
        /// _gem_ControlStateChanged consumes it by requesting remote once more and then clearing
        /// it, so the extra request happens at most once per connection.
        /// </summary>
        private bool _needchangetoremote = false;
        /// <summary>
        /// One controller per host. It is protected so derived hosts can use the same connection,
        /// and readonly so every handler keeps talking to the instance wired in Initialize.
        /// </summary>
        protected readonly GEMController _gem = new GEMController();
        /// <summary>
        /// Logical EC names served from the GEM model itself rather than through FACallBack, both
        /// for S2F13 reads and S2F15 writes. Initialize replaces this set with a fresh one before
        /// filling it.
        /// </summary>
        private HashSet<string> _systemBuildInEc = new HashSet<string>();

        /// <summary>
        /// SV logical names the controller maintains itself. SynchronizeSVIDValue skips these, so
        /// callback values are never written over them.
        /// </summary>
        private HashSet<string> _systemBuildInVariables = new HashSet<string>();
        /// <summary>
        /// Events and alarms waiting for MonitorFaTask, created with capacity 3000. Producers only
        /// enqueue, so NotifyEvent and NotifyAlarm return without waiting on the host link.
        /// </summary>
        private FixSizeQueue<FAEventItem> _lstEvent = new FixSizeQueue<FAEventItem>(3000);
        /// <summary>
        /// Last control state seen by _gem_ControlStateChanged, used so that logging happens only
        /// on an actual change. It starts at the enum's default value.
        /// </summary>
        private ControlState _preControlState = default(ControlState);
        /// <summary>
        /// Date-time pattern for SubstHistory times, chosen in Initialize from the model's clock
        /// format: a 14-character stamp with a four-digit year, or a 12-character stamp with a
        /// two-digit year.
        /// </summary>
        private string timeFormat;
        /// <summary>
        /// Shared by the primary-message dispatcher, both remote-command handlers and the send in
        /// SendEventToHost, so a host request is not handled while one of those sections is running
        /// on another thread.
        /// </summary>
        private object _locker = new object();
        /// <summary>
        /// Periodic job that calls MonitorFaTask. It is created at the end of Initialize and
        /// stopped in Terminate.
        /// </summary>
        private PeriodicJob _faMonitorThread;
        /// <summary>
        /// Service facade taken from _gem in Initialize. SendEventToHost uses it to build event
        /// reports, so it is null until Initialize has run.
        /// </summary>
        private MessageServiceManager ServiceManager;

        /// <summary>
        /// Backing stores for FAProcessJobs and FAControlJobs, keyed by job ID. MonitorFaTask
        /// removes finished entries from them on each pass.
        /// </summary>
        protected ThreadSafeDictionary<string, E40ProcessJob> m_ProcessJobList = new ThreadSafeDictionary<string, E40ProcessJob>();
        protected ThreadSafeDictionary<string, E94ControlJob> m_ControlJobList = new ThreadSafeDictionary<string, E94ControlJob>();
        /// <summary>
        /// These two locks guard only the getters and setters of the job-list properties, not the
        /// contents of the dictionaries they return.
        /// </summary>
        private object _lockerPJ = new object();
        private object _lockerCJ = new object();
        /// <summary>
        /// Control-job and process-job ID queues, handed out as the live lists through CTRLJOBQUEUE
        /// and PRJobQueue, so callers edit them in place.
        /// </summary>
        private LinkedList<string> CtrlJobQueue = new LinkedList<string>();
        private LinkedList<string> m_PrJobQueue = new LinkedList<string>();
        
        /// <summary>
        /// Must run once before the host can talk. Handlers are attached before _gem.Initialize so
        /// events raised from then on reach them, HSMS settings are edited on the loaded model, and
        /// the monitor job is created last, after every set and format it reads is filled.
        /// </summary>
        public void Initialize(string modelFile, Dictionary<string, object> paras = null)
        {
            _gem.CommunicationStateChanged += OnCommunicationStateChanged;
            _gem.RemoteCommandS2F41In += new Func<SECsTransaction, bool>(_gem_RemoteCommandS2F41In);
            _gem.RemoteCommandS2F49In += new Func<SECsTransaction, bool>(_gem_RemoteCommandS2F49In);
            _gem.ControlStateChanged += new SECsEventHandler(_gem_ControlStateChanged);

            _gem.ShowTrialMessageBox = false;
            _gem.PrimaryMessageIn += new SECsPrimaryInEventHandler(_gem_PrimaryMessageIn);
            _gem.AutoPPDataReply = true;
            // Loads the equipment model file and points the controller's logs to the application's
            // log directory. The HSMS overrides below edit the model loaded here.
            _gem.Initialize(modelFile, PathManager.GetLogDir());

            // Each HSMS setting is copied only when its key exists, so a missing key keeps the
            // value from the model file.
            if (SC.ContainsItem("FA.LocalIpAddress")) _gem.EquipmentModel.GemConnection.HSMS.localIPAddress = SC.GetStringValue("FA.LocalIpAddress");
            if (SC.ContainsItem("FA.LocalPortNumber")) _gem.EquipmentModel.GemConnection.HSMS.localPortNumber = SC.GetValue<int>("FA.LocalPortNumber");
            if (SC.ContainsItem("FA.T3Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T3Timeout = SC.GetValue<int>("FA.T3Timeout");
            if (SC.ContainsItem("FA.T5Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T5Timeout = SC.GetValue<int>("FA.T5Timeout");
            if (SC.ContainsItem("FA.T6Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T6Timeout = SC.GetValue<int>("FA.T6Timeout");
            if (SC.ContainsItem("FA.T7Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T7Timeout = SC.GetValue<int>("FA.T7Timeout");
            if (SC.ContainsItem("FA.T8Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T8Timeout = SC.GetValue<int>("FA.T8Timeout");
            if (SC.ContainsItem("FA.LinkTestInterval")) _gem.EquipmentModel.GemConnection.HSMS.linktestInterval = SC.GetValue<int>("FA.LinkTestInterval");
            // System.FA keys are applied after the FA keys, so when both exist the System.FA value
            // wins. For example FA.T3Timeout of 45 and System.FA.T3Timeout of 60 leave T3 at 60.
            if (SC.ContainsItem("System.FA.LocalIpAddress")) _gem.EquipmentModel.GemConnection.HSMS.localIPAddress = SC.GetStringValue("System.FA.LocalIpAddress");
            if (SC.ContainsItem("System.FA.LocalPortNumber")) _gem.EquipmentModel.GemConnection.HSMS.localPortNumber = SC.GetValue<int>("System.FA.LocalPortNumber");
            if (SC.ContainsItem("System.FA.T3Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T3Timeout = SC.GetValue<int>("System.FA.T3Timeout");
            if (SC.ContainsItem("System.FA.T5Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T5Timeout = SC.GetValue<int>("System.FA.T5Timeout");
            if (SC.ContainsItem("System.FA.T6Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T6Timeout = SC.GetValue<int>("System.FA.T6Timeout");
            if (SC.ContainsItem("System.FA.T7Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T7Timeout = SC.GetValue<int>("System.FA.T7Timeout");
            if (SC.ContainsItem("System.FA.T8Timeout")) _gem.EquipmentModel.GemConnection.HSMS.T8Timeout = SC.GetValue<int>("System.FA.T8Timeout");
            if (SC.ContainsItem("System.FA.LinkTestInterval")) _gem.EquipmentModel.GemConnection.HSMS.linktestInterval = SC.GetValue<int>("System.FA.LinkTestInterval");
            
            // Both keys must hold exactly Remote and Online, compared case-sensitively, before
            // remote control is requested ahead of reinitialization.
            bool defaultRemote = SC.ContainsItem("FA.DefaultControlSubState") && SC.GetStringValue("FA.DefaultControlSubState") == "Remote";
            bool defaultOnline = SC.ContainsItem("FA.DefaultControlState") && SC.GetStringValue("FA.DefaultControlState") == "Online";
            if (defaultRemote && defaultOnline)
            {
                _gem.SetRemote();
            }
            // ReInitialize runs after the HSMS edits above, and remote control is then requested
            // again whatever the configured defaults say.
            _gem.ReInitialize();
            _gem.SetRemote();

            // Format14 gives a 14-character stamp with a four-digit year first; any other clock
            // format gives a 12-character stamp with a two-digit year.
            timeFormat = (_gem.EquipmentModel.Clock.timeFormat == TimeFormatType.Format14) ? "yyyyMMddHHmmss" : "yyMMddHHmmss";

            // Logical names listed here are read and written through the GEM model directly in
            // S2F13 and S2F15; every other EC goes through FACallBack.
            _systemBuildInEc = new HashSet<string>();
            _systemBuildInEc.Add("EstablishCommunicationsTimeout");
            _systemBuildInEc.Add("MaxSpoolTransmit");
            _systemBuildInEc.Add("OverWriteSpool");
            _systemBuildInEc.Add("MaxSpoolCapacity");
            _systemBuildInEc.Add("SpoolEnabled");
            _systemBuildInEc.Add("TimeFormat");

            // Status variables the controller updates itself; SynchronizeSVIDValue leaves these
            // alone.
            _systemBuildInVariables.Add("AlarmsEnabled");
            _systemBuildInVariables.Add("AlarmsSet");
            _systemBuildInVariables.Add("Clock");
            _systemBuildInVariables.Add("ControlState");
            _systemBuildInVariables.Add("EventsEnabled");
            _systemBuildInVariables.Add("PPExecName");
            _systemBuildInVariables.Add("PreviousProcessState");
            _systemBuildInVariables.Add("ProcessState");
            _systemBuildInVariables.Add("SpoolCountActual");
            _systemBuildInVariables.Add("SpoolCountTotal");
            _systemBuildInVariables.Add("SpoolFullTime");
            _systemBuildInVariables.Add("SpoolStartTime");
            _systemBuildInVariables.Add("SpoolState");
            _systemBuildInVariables.Add("SpoolSubstate");

            ServiceManager = _gem.Services;
            // Creates the monitor with period argument 200 and MonitorFaTask as its body. From
            // here on queued events and alarms can be delivered.
            _faMonitorThread = new PeriodicJob(200, MonitorFaTask, "Monitor FA Thread", true, true);
        }

        /// <summary>
        /// Runs under _locker, so only one host primary is handled at a time and none overlaps a
        /// remote command or an event send. The key is S plus stream plus F plus function, so
        /// stream 16 function 11 becomes S16F11; anything not listed falls to default and gets no
        /// reply from this method.
        /// </summary>
        void _gem_PrimaryMessageIn(object sender, SECsPrimaryInEventArgs e)
        {
            lock (_locker)
            {
                string s = "S" + e.Inputs.Stream.ToString() + "F" + e.Inputs.Function.ToString();

                switch (s)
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
                        Handle_S10F3(e);//     process single line terminal operation
                        break;
                    case "S10F5":
                        Handle_S10F5(e);//     Process multiple lines of terminal operations sent by the host
                        break;

                    //S7
                    case "S7F19":
                        Handle_S7F19(e);//     Function list request
                        break;
                    case "S7F5":
                        Handle_S7F5(e);//     Request the body of the process program
                        break;
                    case "S7F1":
                        Handle_S7F1(e);//     Process program load inquire
                        break;
                    case "S7F25":
                        Handle_S7F25(e);//     Request the body of the particular process program from the other party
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

                    //E40
                    case "S16F5":
                        E40_Handle_PJCMD(e);//     Execute the process job command
                        break;

                    case "S16F11":
                        E40_Handle_PRJobCreateEnh(e);//     Create process job
                        break;

                    case "S16F13":
                        E40_Handle_PRJobDuplicateCreate(e);//     Repeating process job
                        break;

                    case "S16F15":
                        E40_Handle_PRJobMultiCreate(e);//     Create multiple process jobs
                        break;
                    case "S16F17":
                        E40_Handle_PRJobDequeue(e);//     Remove process job
                        break;
                    case "S16F19":
                        E40_Handle_PRGetAllJobs(e);//     Get all process jobs
                        break;
                    case "S16F21":
                        E40_Handle_PRGetSpace(e);//     Request process job queue space
                        break;
                    case "S16F23":
                        E40_Handle_PRJobSetRecipeVariable(e);//     Set process job process parameters
                        break;
                    case "S16F25":
                        E40_Handle_PRJobSetStartMethod(e);//     Set process job start method
                        break;

                    //E94
                    case "S16F27":
                        E94_Handle_CtrJobCMD(e);//    Control job command
                        break;

                    case "S14F9":
                        E94_Handle_CtrJobCreate(e);//    Create Control Job
                        break;

                    case "S14F1": //getAttribute
                        HandleS14F1_GetAttribute(e);//    Get object attribute
                        break;

                    case "S3F31":
                        HandleS3F31_WriteTag(e);
                        break;

                    case "S3F29":
                        HandleS3F29_ReadTag(e);
                        break;

                    default:
                        break;
                }
            }
        }

        #region Recipe Handle

        /// <summary>
        /// Answers every process-program load inquire with the same PPGNT item, without looking at
        /// the requested program or its length. The reply goes only when the host asked for one.
        /// </summary>
        private void Handle_S7F1(SECsPrimaryInEventArgs e)
        {
            try
            {
                string reason = string.Empty;
                FACallBack.PostLog("FA", "Handle_S7F1, Request the permission of the process program body");
                SECsMessage s7f2 = _gem.Services.CustomMessage.CreateMessage(7, 2);
                s7f2.DataItem.AddList();
                s7f2.DataItem[0].Add("PPGNT", "1", SECsFormat.ASCII);

                if (e.Inputs.NeedReply) _gem.SendReply(s7f2, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S7F5 exception:" + ex.Message);

                // On failure a stream-7 function-0 message is returned under the same transaction
                // ID, which closes the host's open transaction.
                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(7, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }

        #endregion

        #region E94ControlJob

        /// <summary>
        /// Answers S14F1 only for the ControlJob object type, listing every job in FAControlJobs
        /// together with its CarrierInputSpec attribute.
        /// </summary>
        private void HandleS14F1_GetAttribute(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s14f2 = _gem.Services.CustomMessage.CreateMessage(14, 2);

                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S14F1, Get Attribute");
                // The object type is the second element of the request list, lower-cased, so
                // ControlJob and controljob both match.
                string objType = e.Inputs.DataItem[0][1].ToString().ToLower();
                bool bHandled = false;
                switch (objType)
                {
                    case "controljob":
                        // Reply shape: an outer list whose first entry holds one list per control
                        // job and whose second entry holds the ACK item followed by an empty error
                        // list.
                        s14f2.DataItem.AddList();            //Outer List <L n=2>

                        s14f2.DataItem[0].AddList();         //<L n=2>
                        int i = 0;
                        // i indexes the per-job list just added, so it must advance once per job
                        // to keep each job's items under its own entry.
                        foreach (E94ControlJob objCj in FAControlJobs.Values)
                        {
                            s14f2.DataItem[0][0].AddList();//<L n=2>
                            s14f2.DataItem[0][0][i].Add("CJName", objCj.objID, SECsFormat.ASCII);

                            s14f2.DataItem[0][0][i].AddList();//<L n=2>

                            s14f2.DataItem[0][0][i][1].AddList();//<L n=2>

                            // Each job carries one attribute pair: the name CarrierInputSpec and a
                            // list with one ASCII value per carrier in the spec. A job with no
                            // carriers gets an empty value list.
                            s14f2.DataItem[0][0][i][1][0].Add("AttributeName", "CarrierInputSpec", SECsFormat.ASCII);//<A>
                            s14f2.DataItem[0][0][i][1][0].AddList();

                            foreach (string obj in objCj.CarrierInputSpec)
                            {
                                s14f2.DataItem[0][0][i][1][0][1].Add("AttributeValue", obj, SECsFormat.ASCII);//<A>
                            }
                            i++;
                        }

                        // Added after the loop, so the ACK block is always the second entry
                        // whatever the job count; with no control jobs the first entry is an empty
                        // list.
                        s14f2.DataItem[0].AddList();
                        s14f2.DataItem[0][1].AddList();
                        s14f2.DataItem[0][1][0].Add("ACK", 0, SECsFormat.Int1);
                        s14f2.DataItem[0][1][0].AddList();
                        bHandled = true;
                        break;
                    default:
                        break;
                }
                if (!bHandled)
                    s14f2.DataItem[0].Add("CAACK", 1, SECsFormat.UInt4);
                
                if (e.Inputs.NeedReply)
                    _gem.SendReply(s14f2, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S14F9 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(14, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }

        /// <summary>
        /// Reads a carrier ID tag at a load port. The reply is CAACK 0, REASON ACK and the read
        /// text, or CAACK 1 with the failure reason the load port returned.
        /// </summary>
        private void HandleS3F29_ReadTag(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s3f30 = _gem.Services.CustomMessage.CreateMessage(3, 30);

                string reason = string.Empty;
                // The port arrives as text such as LP2; LP is removed and the rest parsed as a
                // 16-bit integer, giving 2. Text that is still not numeric makes ToInt16 throw,
                // which ends in the stream-3 function-0 reply.
                int PortId = System.Convert.ToInt16(e.Inputs.DataItem[0][0].ToString().Replace("LP",""));
                string RogueCarrierID = e.Inputs.DataItem[0][1].ToString();
                int SensorNo = System.Convert.ToInt16(e.Inputs.DataItem[0][2].ToString());
                // Sensor number and read count come from the third and fourth elements and pass
                // straight to ReadCarrierID.
                int ReadCount = e.Inputs.DataItem[0][3].ToInt();

                s3f30.DataItem.AddList();
                string readid;
                // On a successful read the carrier ID read from the tag follows CAACK and the
                // reason.
                if (FALoadPortManager.Instance.GetLoadPort(PortId).ReadCarrierID(SensorNo, ReadCount, out readid, out reason))
                {
                    s3f30.DataItem[0].Add("CAACK", 0, SECsFormat.UInt4);
                    s3f30.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                    s3f30.DataItem[0].Add("DATA", readid ?? "", SECsFormat.ASCII);
                }
                else
                {
                    s3f30.DataItem[0].Add("CAACK", 1, SECsFormat.UInt4);
                    s3f30.DataItem[0].Add("REASON", reason, SECsFormat.ASCII);
                }                

                if (e.Inputs.NeedReply) _gem.SendReply(s3f30, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S3F29 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(3, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }

        /// <summary>
        /// Writes a carrier ID tag at a load port. The request has the same first four elements as
        /// S3F29, plus the ID to write as the fifth.
        /// </summary>
        private void HandleS3F31_WriteTag(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s3f32 = _gem.Services.CustomMessage.CreateMessage(3, 32);

                string reason = string.Empty;
                int PortId = System.Convert.ToInt16(e.Inputs.DataItem[0][0].ToString().Replace("LP", ""));
                string RogueCarrierID = e.Inputs.DataItem[0][1].ToString();
                int SensorNo = System.Convert.ToInt16(e.Inputs.DataItem[0][2].ToString());
                int ReadCount = e.Inputs.DataItem[0][3].ToInt();
                string WriteCarrierID = e.Inputs.DataItem[0][4].ToString();

                s3f32.DataItem.AddList();
                // CAACK 0 with REASON ACK on success, otherwise CAACK 1 with the load port's
                // reason. Unlike S3F29 no data item follows.
                if (FALoadPortManager.Instance.GetLoadPort(PortId).WriteCarrierID(WriteCarrierID, SensorNo, ReadCount, out reason))
                {
                    s3f32.DataItem[0].Add("CAACK", 0, SECsFormat.UInt4);
                    s3f32.DataItem[0].Add("REASON", "ACK", SECsFormat.ASCII);
                }
                else
                {
                    s3f32.DataItem[0].Add("CAACK", 1, SECsFormat.UInt4);
                    s3f32.DataItem[0].Add("REASON", reason, SECsFormat.ASCII);
                }
                if (e.Inputs.NeedReply) _gem.SendReply(s3f32, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S3F31 exception:" + ex.Message);
                
                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(3, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }

        #endregion
     

        #region  E87.cms handle

        private void E87_CancelAllCarrier(SECsPrimaryInEventArgs e)
        {
        }
        /// <summary>
        /// Handles S3F25 port actions. Only changeaccess and changeservicestatus act, and only when
        /// their first parameter carries the expected name; other operations keep the default
        /// CMStatus and still receive an S3F26 reply.
        /// </summary>
        private void E87_PortAction(SECsPrimaryInEventArgs e)
        {
            try
            {
                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S3F26, E87 Action: Port Action");
                string operation = e.Inputs.DataItem[0][0].ToString();
                int PortID = e.Inputs.DataItem[0][1].ToInt();
                bool bHandled = false;
                bool accMode;
                SECsMessage s3f26 = _gem.Services.CustomMessage.CreateMessage(3, 26);

                SECsDataItem dataItem = new SECsDataItem(SECsFormat.List);
                CMStatus status = new CMStatus();
                object dataReturn = null;
                // Operation names are compared lower-cased, so ChangeAccess and changeaccess
                // select the same case.
                switch (operation.ToLower())
                {
                    case "cancelreservationatport":
                        break;

                    case "changeaccess":
                        // The parameter list is read from the third element. Its first pair must
                        // be named accessmode, otherwise the switch exits and the default status
                        // is returned.
                        if (e.Inputs.DataItem[0][2][0][0].ToString().ToLower() != "accessmode") // handle only known options
                            break;

                        // Value 0 selects Manual and any other value selects Auto, so 2 is treated
                        // as Auto.
                        accMode = e.Inputs.DataItem[0][2][0][1].ToInt() == 0 ? false : true;
                        FALoadPortManager.Instance.ChangeAccessRequest(accMode ? AccessMode.Auto : AccessMode.Manual, PortID, out status);
                        break;

                    case "changeservicestatus":
                        if (e.Inputs.DataItem[0][2][0][0].ToString().ToLower() != "servicestatus") // handle only known options
                            break;
                        
                        // Value 0 takes the port out of service and any other value puts it in
                        // service.
                        accMode = e.Inputs.DataItem[0][2][0][1].ToInt() == 0 ? false : true;
                        FALoadPortManager.Instance.ChangeServiceStatusRequest(PortID, accMode ? ServiceStatus.IN_SERVICE : ServiceStatus.OUT_OF_SERVICE, out status);
                        break;

                    case "reserveatport":
                        break;
                    
                    default:
                        break;
                }

                // Only the ack and error list of status shape the reply; dataReturn stays null.
                dataItem = _CompileReturnItem(25, dataReturn, status);
                s3f26.DataItem.Add(dataItem);

                if (e.Inputs.NeedReply)
                    _gem.SendReply(s3f26, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S14F9 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(3, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }
        /// <summary>
        /// Handles S3F27: one access mode applied to a list of ports through a single load-port
        /// manager call.
        /// </summary>
        private void E87_ChangeAccessModeList(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s3f28 = _gem.Services.CustomMessage.CreateMessage(3, 28);

                SECsDataItem dataItem = new SECsDataItem(SECsFormat.List);
                CMStatus status = new CMStatus();
                object dataReturn = null;
                bool bHandled = true;

                FACallBack.PostLog("FA", "Handle_S3F28, E87 Action: Change access list");
                int operation = e.Inputs.DataItem[0][0].ToInt();
                // 0 means Manual and 1 means Auto. Anything else marks the request as invalid data
                // and skips the change, but the reply is still sent.
                switch (operation)
                {
                    case 0: // Manual
                    case 1: // Auto
                        break;
                    default:
                        bHandled = false;
                        status.ack = CMAcknowledge.Invalid_data_or_argument;
                        break;
                }

                List<int> accModeList = new List<int>();
                // Port IDs are collected even for an invalid mode, so a malformed port list still
                // throws and reaches the exception reply.
                for (int index = 0; index < e.Inputs.DataItem[0][1].Count; index++)
                {
                    int pid = e.Inputs.DataItem[0][1][index].ToInt();
                    accModeList.Add(pid);
                }

                // With a valid mode the manager's out status replaces the local one, so the reply
                // reflects the manager's result.
                if (bHandled)
                {
                    bool accModeAuto = operation == 1 ? true : false;
                    FALoadPortManager.Instance.ChangeAccessRequest((accModeAuto ? AccessMode.Auto : AccessMode.Manual), accModeList.ToArray(), out status);
                }

                dataItem = _CompileReturnItem(27, dataReturn, status);
                s3f28.DataItem.Add(dataItem);

                if (e.Inputs.NeedReply)
                    _gem.SendReply(s3f28, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S3F27 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(3, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }
        #endregion
        #region  E94 handle

        /// <summary>
        /// Handles S14F9 object creation. The request must be a three-element list, and a reply
        /// body is built only for the ControlJob type through the virtual CJCreate.
        /// </summary>
        private void E94_Handle_CtrJobCreate(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s14f10 = _gem.Services.CustomMessage.CreateMessage(14, 10);
                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S14F9, E94 Action: Create Job");
                SECsDataItem returnItem = new SECsDataItem();
                object dataReturn = null;
                string objSpec = null;
                List<string> carrierInputSpec = new List<string>();
                string objType = "";
                AttrSettingList remainingAttrs = new AttrSettingList();

                E94FA.Status status = new E94FA.Status();

                SECsDataItem dataItem = e.Inputs.DataItem[0];
                // A request without exactly three elements gets an S14F10 carrying an empty list.
                if (dataItem.Count != 3)
                {
                    returnItem = new SECsDataItem(SECsFormat.List);
                    s14f10.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s14f10, e.TransactionID);
                    return;
                }
                // Object spec and type are read only when sent as ASCII; a type in any other
                // format leaves objType empty, so no job is created.
                if (dataItem[0].Format == SECsFormat.ASCII)
                    objSpec = dataItem[0].ToString();//objSpec
                if (dataItem[1].Format == SECsFormat.ASCII)//objType
                {
                    string strType = dataItem[1].ToString();
                    // Type names match case-insensitively and map to one fixed spelling, for
                    // example CONTROLJOB to ControlJob.
                    switch (strType.ToLower())
                    {
                        case "processjob":
                            objType = "ProcessJob";
                            break;
                        case "controljob":
                            objType = "ControlJob";
                            break;
                        case "carrier":
                            objType = "Carrier";
                            break;
                        case "loadport":
                            objType = "LoadPort";
                            break;
                        case "carrierlocation":
                            objType = "CarrierLocation";
                            break;
                        case "substrate":
                            objType = "Substrate";
                            break;
                        case "substloc":
                            objType = "SubstLoc";
                            break;
                    }
                }
                // Each attribute entry is a name/value pair. The value item is kept unparsed, so
                // CJCreate can interpret it and AddValue can echo it back as sent.
                if (dataItem[2].Count > 0)
                {
                    for (int i = 0; i < dataItem[2].Count; i++)
                    {
                        remainingAttrs.Add(dataItem[2][i][0].ToString(), dataItem[2][i][1]);//RemainingAttributes
                    }
                }
                SECsDataItem returns = new SECsDataItem(SECsFormat.List);

                // Reply order for ControlJob: the string CJCreate returns, then the attribute
                // pairs, then the OBJACK block built from the status. Other types get an empty
                // list.
                if (objType == "ControlJob")
                {
                    returns.Add("OBJTYPE", CJCreate(remainingAttrs, out status), SECsFormat.ASCII);
                    AddValue(remainingAttrs, ref returns);
                    AddValue(status, ref returns);
                }
                else
                {
                }

                s14f10.DataItem.Add(returns);

                if (e.Inputs.NeedReply)
                    _gem.SendReply(s14f10, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("E94", "Handle_S14F9 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(14, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }
        /// <summary>
        /// Handles S16F27 control-job commands. Each check that fails replies with ACK false and
        /// one error and returns; the command runs only after the job ID, command and optional
        /// state parameter all validate.
        /// </summary>
        private void E94_Handle_CtrJobCMD(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s16f28 = _gem.Services.CustomMessage.CreateMessage(16, 28);
                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S16F27, E40 Action: CJ Command");
                SECsDataItem returnItem = new SECsDataItem();
                SECsDataItem dataItem = e.Inputs.DataItem[0];
                // The request must have job ID, command and parameter list; any other count is
                // reported as insufficient parameters.
                if (dataItem.Count != 3)
                {
                    ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Insufficient_parameters_specified);
                    returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                    s16f28.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f28, e.TransactionID); return;
                }
                string cjid = string.Empty;
                // A non-ASCII job ID is rejected before the lookup, and an ID missing from
                // FAControlJobs fails with the same error code.
                if (dataItem[0].Format == SECsFormat.ASCII)//CJID
                    cjid = dataItem[0].Value.ToString();
                else
                {
                    ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                    returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                    s16f28.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f28, e.TransactionID); return;
                }
                //judge existed
                if (!FAControlJobs.ContainsKey(cjid))
                {
                    ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                    returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                    s16f28.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f28, e.TransactionID); return;
                }
                int cjCMD; //CJCMD
                // The command must arrive as UInt1; its numeric value is then cast to CrtlJobCMD.
                if (dataItem[1].Format == SECsFormat.UInt1)
                    cjCMD = System.Convert.ToInt32(dataItem[1].Value);
                else
                {
                    ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                    returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                    s16f28.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f28, e.TransactionID); return;
                }
                CrtlJobCMD CJcmd = (CrtlJobCMD)cjCMD;
                // With no parameter the action stays REMOVEJOBS, which is used only by the
                // transition after a successful command.
                E94FA.Action pjNextState = E94FA.Action.REMOVEJOBS;
                bool foundChgState = false;
                // When present, the parameter list is read as a pair whose second entry is the
                // state value. Only 0 or 1 is accepted and cast to E94FA.Action; a non-UInt1 value
                // or any other number is rejected.
                if (dataItem[2].Count > 0)
                {
                    int nexState;
                    if (dataItem[2][1].Format == SECsFormat.UInt1)
                        nexState = System.Convert.ToInt32(dataItem[2][1].Value);//ChangeState
                    else
                    {
                        ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                        returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                        s16f28.DataItem.Add(returnItem);
                        if (e.Inputs.NeedReply) _gem.SendReply(s16f28, e.TransactionID); return;
                    }
                    if (nexState == 0 || nexState == 1)
                    {
                        //ChangeState
                        pjNextState = (E94FA.Action)(nexState);
                        foundChgState = true;
                    }
                    else //Wrong changestate
                    {
                        ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                        returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                        s16f28.DataItem.Add(returnItem);
                        if (e.Inputs.NeedReply) _gem.SendReply(s16f28, e.TransactionID); return;
                    }
                }
                E94FA.Status cjStatus = new E94FA.Status();

                // Cancel, stop and abort need the state parameter; start, pause, resume, deselect
                // and HOQ ignore it. An unknown command value leaves cjStatus at its defaults.
                switch (CJcmd) //switch CJCMD
                {
                    case CrtlJobCMD.CJStart:
                        FAControlJobs[cjid].CJStart(out cjStatus);
                        break;

                    case CrtlJobCMD.CJPause:
                        FAControlJobs[cjid].CJPause(out cjStatus);
                        break;

                    case CrtlJobCMD.CJResume:
                        FAControlJobs[cjid].CJResume(out cjStatus);
                        break;

                    case CrtlJobCMD.CJCancel:
                        if (!foundChgState) //not exist change state
                        {
                            ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                            returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                            if (e.Inputs.NeedReply) { s16f28.DataItem.Add(returnItem); _gem.SendReply(s16f28, e.TransactionID); }
                            return;
                        }
                        FAControlJobs[cjid].CJCancel(out cjStatus);
                        break;

                    case CrtlJobCMD.CJDeselect:
                        FAControlJobs[cjid].CJDeselect(out cjStatus);
                        break;

                    case CrtlJobCMD.CJStop:
                        if (!foundChgState) //not exist change state
                        {
                            ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                            returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                            if (e.Inputs.NeedReply)
                            { s16f28.DataItem.Add(returnItem); _gem.SendReply(s16f28, e.TransactionID); }
                            return;
                        }
                        FAControlJobs[cjid].CJStop(out cjStatus);
                        break;

                    case CrtlJobCMD.CJAbort:
                        if (!foundChgState) //not exist change state
                        {
                            ErrorInfo errInfo = _GetErrorInfo(ErrorCode.Parameters_improperly_specified);
                            returnItem = _CompileS16F28ReturnItem(OBJACK.FAILURE, errInfo);
                            if (e.Inputs.NeedReply) { s16f28.DataItem.Add(returnItem); _gem.SendReply(s16f28, e.TransactionID); }
                            return;
                        }
                        FAControlJobs[cjid].CJAbort(out cjStatus);
                        break;

                    case CrtlJobCMD.CJHOQ:
                        FAControlJobs[cjid].CJHOQ(out cjStatus);
                        break;

                    default:
                        break;
                }

                // The reply carries the job's own status; only its first error, if any, is
                // encoded.
                returnItem = _CompileS16F28ReturnItem(cjStatus);

                // The reply is handed to SendReply first; the job transition follows only when the
                // job reported SUCCESS, using the action from the parameter or REMOVEJOBS.
                if (e.Inputs.NeedReply)
                {
                    s16f28.DataItem.Add(returnItem);
                    _gem.SendReply(s16f28, e.TransactionID);
                }

                if (cjStatus.ackCode == OBJACK.SUCCESS)
                    FAControlJobs[cjid].TriggerCJCommandTransition(pjNextState, CJcmd);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("E94", "Handle_S14F9 exception:" + ex.Message);

                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                // This exception reply is sent whether or not a reply was requested.
                _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        #endregion
        #region E40 handle

        /// <summary>
        /// Handles S16F5 process-job commands against FAJobController's job list. The command word
        /// picks a Request method on the job; an unknown word or unknown job gives PRAck
        /// Unsuccessful with Unknown_object_instance.
        /// </summary>
        private void E40_Handle_PJCMD(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s16f6 = _gem.Services.CustomMessage.CreateMessage(16, 6);

                Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S16F5, E94 Action: PJ Command");
                SECsDataItem returnItem = new SECsDataItem();
                SECsDataItem dataItem = e.Inputs.DataItem[0];
                PRStatus status;

                // Four elements are required: job ID, object spec, command and parameter list.
                if (dataItem.Count != 4)
                {
                    _GetPRStatusForError(ErrorCode.Insufficient_parameters_specified, out status);
                    returnItem = _CompileReturnItem(6, "UnknownJob", status);
                    s16f6.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f6, e.TransactionID); return;
                }
                string prJobId = dataItem[0].Value.ToString();//<A>
                // The job is looked up by this second element, which must be ASCII and is echoed
                // back as the ReturnCode.
                string objSpec = "";                                    //<A>
                if (dataItem[1].Format == SECsFormat.ASCII)
                    objSpec = dataItem[1].Value.ToString();
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out status);
                    returnItem = _CompileReturnItem(12, objSpec, status);
                    s16f6.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f6, e.TransactionID); return;
                }
                PRCmdName PRCommand = PRCmdName.STARTPROCESS;                 //<A>
                string pjCommand = "";                                        //<A>
                if (dataItem[2].Format == SECsFormat.ASCII)
                    pjCommand = dataItem[2].Value.ToString();
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out status);
                    returnItem = _CompileReturnItem(12, objSpec, status);
                    s16f6.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f6, e.TransactionID); return;
                }
                bool bCmdHandled = false;
                // Command words match after upper-casing, so Start and START are the same; each
                // case acts only when objSpec names a known job.
                switch (pjCommand.ToUpper())
                {
                    case "START":
                        PRCommand = PRCmdName.STARTPROCESS;
                        if (Singleton<FAJobController>.Instance.FAProcessJobs.ContainsKey(objSpec))
                            bCmdHandled = Singleton<FAJobController>.Instance.FAProcessJobs[objSpec].RequestStart();
                        break;
                    case "STOP":
                        PRCommand = PRCmdName.STOP;
                        if (Singleton<FAJobController>.Instance.FAProcessJobs.ContainsKey(objSpec))
                            bCmdHandled = Singleton<FAJobController>.Instance.FAProcessJobs[objSpec].RequestStop();
                        break;
                    case "PAUSE":
                        PRCommand = PRCmdName.PAUSE;
                        if (Singleton<FAJobController>.Instance.FAProcessJobs.ContainsKey(objSpec))
                            bCmdHandled = Singleton<FAJobController>.Instance.FAProcessJobs[objSpec].RequestPause();
                        break;
                    case "RESUME":
                        PRCommand = PRCmdName.RESUME;
                        if (Singleton<FAJobController>.Instance.FAProcessJobs.ContainsKey(objSpec))
                            bCmdHandled = Singleton<FAJobController>.Instance.FAProcessJobs[objSpec].RequestResume();
                        break;
                    case "ABORT":
                        PRCommand = PRCmdName.ABORT;
                        if (Singleton<FAJobController>.Instance.FAProcessJobs.ContainsKey(objSpec))
                            bCmdHandled = Singleton<FAJobController>.Instance.FAProcessJobs[objSpec].RequestAbort();
                        break;
                    case "CANCEL":
                        PRCommand = PRCmdName.CANCEL;
                        if (Singleton<FAJobController>.Instance.FAProcessJobs.ContainsKey(objSpec))
                            bCmdHandled = Singleton<FAJobController>.Instance.FAProcessJobs[objSpec].RequestAbort();
                        break;
                }

                CmdParameter[] cmdParamList = new CmdParameter[dataItem[3].Count];
                if (dataItem[3].Count > 0)
                {
                    for (int index = 0; index < dataItem[3].Count; index++)
                    {
                        cmdParamList[index].CmdParmName = dataItem[3][index][0].Value.ToString();
                        cmdParamList[index].CmdParmValue = (dataItem[3][index][1].Value);
                    }
                }

                // A fresh status replaces any earlier one: success when the job's Request method
                // returned true, otherwise one Unknown_object_instance error.
                status = new PRStatus();
                if (bCmdHandled)
                    status.ack = PRAck.Successful;
                else
                {
                    status.ack = PRAck.Unsuccessful;
                    status.status.Add(new E40FA.Status()
                    {
                        errorCode = ErrorCode.Unknown_object_instance,
                        errorText = "Unknown_object_instance"
                    });
                }

                returnItem = _CompileReturnItem(6, objSpec, status);
                s16f6.DataItem.Add(returnItem);
                if (e.Inputs.NeedReply) _gem.SendReply(s16f6, e.TransactionID);
            }
            catch (Exception ex)
            {
                Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S14F9 exception:" + ex.Message);

                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        /// <summary>
        /// Handles S16F11 enhanced process-job creation. It validates a seven-element request item
        /// by item, builds material, recipe, start and pause data, and passes them to the virtual
        /// PRJobCreateEnh; any malformed item ends in an early S16F12 with one error and no job.
        /// </summary>
        private void E40_Handle_PRJobCreateEnh(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s16f12 = _gem.Services.CustomMessage.CreateMessage(16, 12);
                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S16F11, E40 action:create Process Job");
                PRStatus v_status = new PRStatus();
                SECsDataItem dataItem = e.Inputs.DataItem[0];
                SECsDataItem returnItem = new SECsDataItem();

                #region Analyze receive message

                // Seven elements: job ID, object spec, material type, material list, recipe, start
                // method and pause events.
                if (dataItem.Count != 7)
                {
                    _GetPRStatusForError(ErrorCode.Insufficient_parameters_specified, out v_status);
                    returnItem = _CompileReturnItem(12, "UnknownJob", v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID);
                    return;
                }
                string jobID = dataItem[0].Value.ToString();
                // objSpec is what PRJobCreateEnh receives as the job ID and what the reply returns
                // as ReturnCode.
                string objSpec = "";
                if (dataItem[1].Format == SECsFormat.ASCII)
                    objSpec = dataItem[1].Value.ToString();
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                    returnItem = _CompileReturnItem(12, "UnknownJob", v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID);
                    return;
                }

                PRMtlType PRMaterialType;
                // Material type must be in Binary format; its value is cast straight to PRMtlType.
                if (dataItem[2].Format == SECsFormat.Byte)
                {
                    PRMaterialType = (PRMtlType)Convert.ToInt32(dataItem[2].Value);
                }
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                    returnItem = _CompileReturnItem(12, objSpec, v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID);
                    return;
                }
                // One entry per material; for carriers each entry is a carrier ID followed by its
                // slot list.
                PRMtlName[] PRMtlNameList = new PRMtlName[dataItem[3].Count];
                if (dataItem[3].Count > 0)
                {
                    int i = 0;
                    if (PRMaterialType == PRMtlType.carrier)
                    {
                        for (int outIndex = 0; outIndex < dataItem[3].Count; outIndex++)
                        {
                            PRMtlNameList[i] = new PRMtlName();
                            PRMtlNameList[i].CarrierID = dataItem[3][outIndex][0].Value.ToString();
                            //the value of the slot, if no specified, means all slots of this carrier
                            if (dataItem[3][outIndex][1].Count == 0)
                            {
                                // An empty slot list expands to 25 entries, storing k + 1 for k
                                // from 0 to 24, which gives slots 1 through 25.
                                PRMtlNameList[i].Slots = new int[25];
                                for (int k = 0; k < 25; k++) PRMtlNameList[i].Slots[k] = k + 1;
                            }
                            else
                            {
                                // Listed slots are kept in the order sent, so a slot list of 3 and
                                // 5 gives Slots {3, 5}.
                                PRMtlNameList[i].Slots = new int[dataItem[3][outIndex][1].Count];
                                for (int k = 0; k < dataItem[3][outIndex][1].Count; k++)
                                {
                                    PRMtlNameList[i].Slots[k] = dataItem[3][outIndex][1][k].ToInt32();
                                }
                            }
                            i++;
                        }
                    }
                    else if (PRMaterialType == PRMtlType.substrate)
                    {
                        PRMtlNameList[i].SubstrateID = new string[dataItem[3].Count];
                        for (int outIndex = 0; outIndex < dataItem[3].Count; outIndex++)
                        {
                            PRMtlNameList[i].SubstrateID[outIndex] = dataItem[3][outIndex].ToString();
                        }
                    }
                }

                // The recipe item must hold exactly method, recipe ID and variable list, in that
                // order.
                if (dataItem[4].Count != 3)
                {
                    _GetPRStatusForError(ErrorCode.Insufficient_parameters_specified, out v_status);
                    returnItem = _CompileReturnItem(12, objSpec, v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID); return;
                }

                PRRecipe PRRec = new PRRecipe();
                PRRecipeMethod PRMethod;
                if (dataItem[4][0].Format == SECsFormat.UInt1)
                    PRMethod = (PRRecipeMethod)Convert.ToInt32(dataItem[4][0].Value);
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                    returnItem = _CompileReturnItem(12, objSpec, v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID); return;
                }

                string prRecID = "";
                if (dataItem[4][1].Format == SECsFormat.ASCII)
                    prRecID = dataItem[4][1].ToString();
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                    returnItem = _CompileReturnItem(12, objSpec, v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID); return;
                }
                PRRec.recID = prRecID;
                PRRec.recipeMethod = PRMethod;
                // Tuning variables are read only for Recipe_with_VariableTuning; other methods
                // leave recVar unset.
                if (PRMethod == PRRecipeMethod.Recipe_with_VariableTuning)
                {
                    RecipeVariable[] recVar = new RecipeVariable[dataItem[4][2].Count];//the tuning parameter of formula
                    if (dataItem[4][2].Count > 0)
                    {
                        int j = 0;
                        for (int i = 0; i < dataItem[4][2].Count; i++)
                        {
                            // Empty entries are skipped and j counts only filled ones. With three
                            // entries where the middle one is empty, recVar[0] and recVar[1] take
                            // the first and third, and recVar[2] keeps its default.
                            if (dataItem[4][2][i].Count > 0)
                            {
                                //#1 index
                                recVar[j].RecipeVarName = dataItem[4][2][i][0].ToString();//PRVariableName
                                //#2 value
                                recVar[j].RecipeVarValue = (dataItem[4][2][i][1]);
                                j++;
                            }
                        }
                    }
                    PRRec.recVar = recVar;
                }

                // Start method must be Boolean; the true preset stands only until the format check
                // passes.
                bool PRStartMethod = true;
                if (dataItem[5].Format == SECsFormat.Boolean)
                    PRStartMethod = Convert.ToBoolean(dataItem[5].Value);
                else
                {
                    _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                    returnItem = _CompileReturnItem(12, objSpec, v_status);
                    s16f12.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID); return;
                }

                // Pause event IDs are taken as integers in the order sent; an empty list gives an
                // empty array.
                int[] PRPauseEvent = new int[dataItem[6].Count];
                for (int i = 0; i < dataItem[6].Count; i++)
                {
                    PRPauseEvent[i] = Convert.ToInt32(dataItem[6][i].ToInt32());
                }
                #endregion

                // The creation result comes back through v_status, which decides the reply's ACKA
                // and error list.
                PRJobCreateEnh(objSpec, PRMaterialType, PRMtlNameList, PRRec, PRStartMethod, PRPauseEvent, out v_status);
                returnItem = _CompileReturnItem(12, objSpec, v_status);
                s16f12.DataItem.Add(returnItem);
                if (e.Inputs.NeedReply) _gem.SendReply(s16f12, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S16F11 exception:" + ex.Message);

                // The exception reply is sent even when no reply was requested.
                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        private void E40_Handle_PRJobDuplicateCreate(SECsPrimaryInEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S16F15 exception:" + ex.Message);

                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        /// <summary>
        /// Handles S16F15: the same per-job parsing as S16F11 over a list of job specs, followed by
        /// one PRJobMultiCreate call. A single malformed spec rejects the whole request before
        /// anything is created.
        /// </summary>
        private void E40_Handle_PRJobMultiCreate(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s16f16 = _gem.Services.CustomMessage.CreateMessage(16, 16);
                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S16F15, E40 Action: MultiCreate");
                PRStatus v_status = new PRStatus();
                ArrayList lstPRJobIDCreated = new ArrayList();
                SECsDataItem dataItem = e.Inputs.DataItem[0];
                SECsDataItem returnItem = new SECsDataItem();

                #region Analyze receive message

                // Two elements are required: a method item and the list of job specs. Each spec
                // must then have six elements.
                if (dataItem.Count != 2)
                {
                    _GetPRStatusForError(ErrorCode.Insufficient_parameters_specified, out v_status);
                    returnItem = _CompileReturnItem(12, "UnknownJob", v_status);
                    s16f16.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                    return;
                }
                string processMethod = dataItem[0].Value.ToString();
                // Fields are set in place on PRJobMultiSpecs[i], so a spec with an empty material
                // list keeps its PRMtlName field at its default.
                PRJobMultiSpec[] PRJobMultiSpecs = new PRJobMultiSpec[dataItem[1].Count];
                if (dataItem[1].Count > 0)
                {
                    for (int i = 0; i < dataItem[1].Count; i++)
                    {
                        SECsDataItem job = dataItem[1][i];

                        #region Judge

                        if (job.Count != 6)
                        {
                            _GetPRStatusForError(ErrorCode.Insufficient_parameters_specified, out v_status);
                            returnItem = _CompileReturnItem(12, "UnknownJob", v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }
                        //MultiSpec of PRJobID
                        string objSpec = "";
                        if (job[0].Format == SECsFormat.ASCII)
                            PRJobMultiSpecs[i].PRJobID = job[0].Value.ToString();
                        else
                        {
                            _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                            returnItem = _CompileReturnItem(12, "UnknownJob", v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }
                        //MultiSpec of PRMaterialType
                        PRMtlType PRMaterialType;
                        if (job[1].Format == SECsFormat.Byte)
                        {
                            PRMaterialType = (PRMtlType)Convert.ToInt32(job[1].Value);
                            PRJobMultiSpecs[i].PRMaterialsType = PRMaterialType;
                        }
                        else
                        {
                            _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                            returnItem = _CompileReturnItem(12, objSpec, v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }
                        //MultiSpec of PRMtlNameList
                        PRMtlName[] PRMtlNameList = new PRMtlName[job[2].Count];
                        if (job[2].Count > 0)
                        {
                            int k = 0;
                            if (PRMaterialType == PRMtlType.carrier)
                            {
                                for (int outIndex = 0; outIndex < job[2].Count; outIndex++)
                                {
                                    PRMtlNameList[k] = new PRMtlName();
                                    PRMtlNameList[k].CarrierID = job[2][outIndex][0].Value.ToString();
                                    // Index records the carrier's position within this spec's
                                    // material list, for example 0 for the first carrier.
                                    PRMtlNameList[k].Index = outIndex;
                                    //Like Create method, if not set Slots list, means all slots of this carrier
                                    if (job[2][outIndex][1].Count == 0)
                                    {
                                        PRMtlNameList[k].Slots = new int[25];
                                        for (int j = 0; j < 25; j++) PRMtlNameList[k].Slots[j] = j + 1;
                                    }
                                    else
                                    {
                                        PRMtlNameList[k].Slots = new int[job[2][outIndex][1].Count];
                                        for (int j = 0; j < job[2][outIndex][1].Count; j++)
                                        {
                                            PRMtlNameList[k].Slots[j] = job[2][outIndex][1][j].ToInt();
                                        }
                                    }
                                    k++;
                                }
                            }
                            else if (PRMaterialType == PRMtlType.substrate)
                            {
                                PRMtlNameList[k].SubstrateID = new string[job[2].Count];
                                for (int outIndex = 0; outIndex < job[2].Count; outIndex++)
                                {
                                    PRMtlNameList[k].SubstrateID[outIndex] = job[2][outIndex].ToString();
                                }
                            }
                            PRJobMultiSpecs[i].PRMtlName = PRMtlNameList;
                        }
                        //MultiSpec of PRRec
                        if (job[3].Count != 3)
                        {
                            _GetPRStatusForError(ErrorCode.Insufficient_parameters_specified, out v_status);
                            returnItem = _CompileReturnItem(12, objSpec, v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }
                        PRRecipe PRRec = new PRRecipe();
                        PRRecipeMethod PRMethod;
                        if (job[3][0].Format == SECsFormat.UInt1)
                            PRMethod = (PRRecipeMethod)Convert.ToInt32(job[3][0].Value);
                        else
                        {
                            _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                            returnItem = _CompileReturnItem(12, objSpec, v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }

                        string prRecID = "";
                        if (job[3][1].Format == SECsFormat.ASCII)
                            prRecID = job[3][1].ToString();
                        else
                        {
                            _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                            returnItem = _CompileReturnItem(12, objSpec, v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }
                        PRRec.recID = prRecID;
                        PRRec.recipeMethod = PRMethod;
                        if (PRMethod == PRRecipeMethod.Recipe_with_VariableTuning)
                        {
                            RecipeVariable[] recVar = new RecipeVariable[job[3][2].Count];//the tuning parameter of formula
                            if (job[3][2].Count > 0)
                            {
                                int j = 0;
                                for (int m = 0; m < job[3][2].Count; m++)
                                {
                                    if (job[3][2][m].Count > 0)
                                {
                                    //#1 index
                                    recVar[j].RecipeVarName = job[3][2][m][0].ToString();//PRVariableName
                                    //#2 value
                                    recVar[j].RecipeVarValue = (job[3][2][m][1]);
                                    j++;
                                    }
                                }
                            }
                            PRRec.recVar = recVar;
                        }
                        PRJobMultiSpecs[i].PRRec = PRRec;
                        //MultiSpec of PRStartMethod
                        bool PRStartMethod = true;
                        if (job[4].Format == SECsFormat.Boolean)
                            PRStartMethod = Convert.ToBoolean(job[4].Value);
                        else
                        {
                            _GetPRStatusForError(ErrorCode.Parameters_improperly_specified, out v_status);
                            returnItem = _CompileReturnItem(12, objSpec, v_status);
                            s16f16.DataItem.Add(returnItem);
                            if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
                            return;
                        }
                        PRJobMultiSpecs[i].PRStartMethod = PRStartMethod;
                        //MultiSpec of PRPauseEvent
                        int[] PRPauseEvent = new int[job[5].Count];
                        if (job[5].Count > 0)
                        {
                            for (int m = 0; m < job[5].Count; m++)
                            {
                                PRPauseEvent[m] = Convert.ToInt32(job[5][m].ToInt32());
                            }
                        }
                        PRJobMultiSpecs[i].PRPauseEvent = PRPauseEvent;
                        #endregion
                    }
                }
                #endregion

                // lstPRJobIDCreated is filled by PRJobMultiCreate and becomes the PRJOBID list of
                // the reply.
                PRJobMultiCreate(PRJobMultiSpecs, out lstPRJobIDCreated, out v_status);
                returnItem = _CompileReturnItem(14, lstPRJobIDCreated, v_status);
                s16f16.DataItem.Add(returnItem);
                if (e.Inputs.NeedReply) _gem.SendReply(s16f16, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S16F15 exception:" + ex.Message);

                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        /// <summary>
        /// Handles S16F17: dequeues each listed job ID through FAJobController, one call per ID.
        /// </summary>
        private void E40_Handle_PRJobDequeue(SECsPrimaryInEventArgs e)
        {
            // This handler has no try/catch of its own, so an exception propagates out of
            // _gem_PrimaryMessageIn. Its reply is sent whether or not one was requested.
            SECsMessage s16f18 = _gem.Services.CustomMessage.CreateMessage(16, 18);
            
            #region returnItem
            // Reply skeleton: an outer list holding the list of dequeued IDs and a status list
            // that is filled after the loop.
            s16f18.DataItem.AddList();
            //Data item(0)
            s16f18.DataItem[0].AddList();
            s16f18.DataItem[0].AddList();
            #endregion
            string reason = string.Empty;

            Torrozo.Core.RT.Log.LOG.Write("Handle_S16F17, Remove process jobs:");

            bool bSucess = false;
            // Each listed job ID is dequeued in turn. Only IDs that succeed are echoed back.
            for (int i = 0; i < e.Inputs.DataItem[0].Count; i++)// Enter the jobs to be cleared
            {
                // Each ID is wrapped in a one-element array because PRJobDequeue takes an array by
                // ref.
                string[] pjIds = { e.Inputs.DataItem[0][i].ToString() };
                Singleton<FAJobController>.Instance.PRJobDequeue(ref pjIds, out PRStatus dequeued);
                bSucess = dequeued.ack == PRAck.Successful;
                if (bSucess)
                    s16f18.DataItem[0][0].Add("PJob", e.Inputs.DataItem[0][i].ToString(), SECsFormat.ASCII);
            }

            // The status block reflects the outcome of the final ID only. An empty request list
            // leaves bSucess false and answers with code 3.
            if (bSucess)
            {
                s16f18.DataItem[0][1].Add("ACK", true, SECsFormat.Boolean);
                s16f18.DataItem[0][1].AddList();
                s16f18.DataItem[0][1][1].Add("Code", 0, SECsFormat.Int4);
                s16f18.DataItem[0][1][1].Add("Reason", "Success", SECsFormat.ASCII);
            }
            else
            {
                s16f18.DataItem[0][1].Add("ACK", false, SECsFormat.Boolean);
                s16f18.DataItem[0][1].AddList();
                s16f18.DataItem[0][1][1].Add("Code", 3, SECsFormat.Int4);
                s16f18.DataItem[0][1][1].Add("Reason", "Unknown process job", SECsFormat.ASCII);
            }
            _gem.SendReply(s16f18, e.TransactionID);
        }
        /// <summary>
        /// Handles S16F19: lists every process job with its ID and state, and replies whether or
        /// not a reply was requested.
        /// </summary>
        private void E40_Handle_PRGetAllJobs(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s16f20 = _gem.Services.CustomMessage.CreateMessage(16, 20);
                string reason = string.Empty;

                int i = 0;
                s16f20.DataItem.AddList();
                foreach (E40ProcessJob job in Singleton<FAJobController>.Instance.FAProcessJobs.Values)
                {
                    s16f20.DataItem[0].AddList();
                    s16f20.DataItem[0][i].Add("PJID", job.objID, SECsFormat.ASCII);
                    // State is sent as the numeric value of PRJobState in UInt1.
                    s16f20.DataItem[0][i].Add("PJ_State", (int)job.PRJobState, SECsFormat.UInt1);
                    i++;
                }

                FACore.Util.Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S16F20, E94 Action: Get all jobs.");
                _gem.SendReply(s16f20, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACore.Util.Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S16F19 exception:" + ex.Message);

                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        private void E40_Handle_PRGetSpace(SECsPrimaryInEventArgs e)
        {
            try
            {
                SECsMessage s16f22 = _gem.Services.CustomMessage.CreateMessage(16, 22);
                string reason = string.Empty;

                // Every entry counts, whatever its state; extinct jobs stop counting only after
                // MonitorFaTask removes them.
                int space = Singleton<FAJobController>.Instance.FAProcessJobs.Values.Count;
                // Space is counted against PRJobMaxSpace. With 10, 7 jobs give 3, and 12 jobs
                // give 0 because the value is clamped.
                int availableSpace = PRJobMaxSpace - space;
                s16f22.DataItem.Add("PRJOBSPACE", (availableSpace >= 0) ? availableSpace : 0, SECsFormat.UInt2);

                FACore.Util.Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S16F21, E94 Action: Get space.");
                _gem.SendReply(s16f22, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACore.Util.Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S16F21 exception:" + ex.Message);

                SECsMessage s16f0 = _gem.Services.CustomMessage.CreateMessage(16, 0);
                _gem.SendReply(s16f0, e.TransactionID);
            }
        }
        private void E40_Handle_PRJobSetRecipeVariable(SECsPrimaryInEventArgs e)
        {
        }
        private void E40_Handle_PRJobSetStartMethod(SECsPrimaryInEventArgs e)
        {
        }
        #endregion

        #region E87 E94 handle

        /// <summary>
        /// Handles S3F17 carrier actions. It validates a five-element request, collects the carrier
        /// properties, then dispatches on the action name to the load-port or carrier manager,
        /// whose out status fills the S3F18 reply.
        /// </summary>
        private void E87_Handle_cms(SECsPrimaryInEventArgs e)
        {
            try
            {
                Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S3F17, E87 Action:");

                SECsMessage s3f18 = _gem.Services.CustomMessage.CreateMessage(3, 18);
                SECsDataItem returnItem = new SECsDataItem(SECsFormat.List);
                CMStatus status = new CMStatus();

                object dataReturn = null;
                string operation;
                string carrierID = "UnknownCarrier";
                int loadPortID = 0;

                SECsDataItem dataItem = e.Inputs.DataItem[0];
                //analysis received data
                ThreadSafeList<Properties> properties = new ThreadSafeList<Properties>();
                // Five elements are required; the first is not read, the others are action name,
                // carrier ID, port ID and attribute list.
                if (dataItem.Count != 5)
                {
                    _GetCMStatusForError(ErrorCode.Insufficient_parameters_specified, out status);
                    returnItem = _CompileReturnItem(17, dataReturn, status);
                    s3f18.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s3f18, e.TransactionID);
                    return;
                }
                // Action and carrier must be ASCII and the port ID Binary, UInt1 or UInt4;
                // anything else is rejected before parsing.
                if (dataItem[1].Format != SECsFormat.ASCII || dataItem[2].Format != SECsFormat.ASCII
                    || (dataItem[3].Format != SECsFormat.Byte && dataItem[3].Format != SECsFormat.UInt1 && dataItem[3].Format != SECsFormat.UInt4))
                {
                    _GetCMStatusForError(ErrorCode.Parameters_improperly_specified, out status);
                    returnItem = _CompileReturnItem(17, dataReturn, status);
                    s3f18.DataItem.Add(returnItem);
                    if (e.Inputs.NeedReply) _gem.SendReply(s3f18, e.TransactionID);
                    return;
                }

                operation = dataItem[1].Value.ToString();//RCMD
                if (dataItem[2].Value != null)
                    carrierID = dataItem[2].Value.ToString();
                // Port ID stays 0 when the item has no value or its text is *null*.
                if (dataItem[3].Value != null && dataItem[3].Value.ToString() != "*null*")
                    loadPortID = System.Convert.ToInt32(dataItem[3].Value);
                // Each property becomes a Properties entry with the name as AttributeID and the
                // raw value as AttributeData.
                if (dataItem[4].Count > 0)
                {
                    for (int i = 0; i < dataItem[4].Count; i++)
                    {
                        Properties Item = new Properties();
                        Item.AttributeID = dataItem[4][i][0].ToString();//CPNAME
                        Item.AttributeData = (dataItem[4][i][1].Value);//CPVAL
                        // For a list value AttributeData ends up as datalist: an entry with
                        // children contributes a list of its first two children as data items, and
                        // a leaf contributes its raw value.
                        if (dataItem[4][i][1].Count > 0)
                        {
                            List<Object> datalist = new List<object>();
                            for (int j = 0; j < dataItem[4][i][1].Count; j++)
                            {
                                if (dataItem[4][i][1][j].Count > 0)
                                {
                                    List<Object> datalisttwo = new List<object>();
                                    datalisttwo.Add(dataItem[4][i][1][j][0]);
                                    datalisttwo.Add(dataItem[4][i][1][j][1]);
                                    datalist.Add(datalisttwo);
                                }
                                else
                                {
                                    datalist.Add(dataItem[4][i][1][j].Value);
                                }
                                Item.AttributeData = datalist;//CPVAL
                            }
                        }
                        properties.Add(Item);
                    }
                }

                bool handleMatch = false;
                // Action names are matched case-sensitively here, unlike the lower-cased S3F25
                // operations. An unknown name gets Invalid_command with
                // Parameters_improperly_specified.
                switch (operation)
                {

                    case "Bind"://Bind
                        FALoadPortManager.Instance.GetLoadPort(loadPortID).BindCarrier(carrierID, properties, out status);
                        break;

                    case "CancelBind":
                        handleMatch = FALoadPortManager.Instance.GetLoadPort(loadPortID).CancelBind(carrierID, out status);
                        break;

                    case "CancelCarrier":
                        FACarrierManager.Instance.CancelCarrier(loadPortID, carrierID, out status);
                        break;

                    case "CarrierOut":
                        handleMatch = FALoadPortManager.Instance.GetLoadPort(loadPortID).Carrierout(carrierID, loadPortID, out status);
                        break;

                    case "CancelCarrierAtPort":
                        handleMatch = FALoadPortManager.Instance.CancelCarrierAtPort(loadPortID, out status);
                        break;

                    case "CarrierNotification":
                        handleMatch = FALoadPortManager.Instance.GetLoadPort(loadPortID).CarrierNotification(carrierID, properties, out status, dataItem);
                        break;

                    case "CancelCarrierNotification":
                        handleMatch = FALoadPortManager.Instance.GetLoadPort(loadPortID).CancelCarrierNotification(carrierID, out status);
                        break;

                    case "CarrierRecreate":
                        handleMatch = FALoadPortManager.Instance.GetLoadPort(loadPortID).CarrierRecreate(carrierID, out status);
                        break;

                    case "CarrierRelease":
                        handleMatch = FALoadPortManager.Instance.GetLoadPort(loadPortID).CarrierRelease(carrierID, out status);
                        break;
                    case "ProceedWithCarrier":
                        handleMatch = FACarrierManager.Instance.ProceedWithCarrier(carrierID, loadPortID, properties, out status);
                        break;
                    default:
                        _GetCMStatusForError(ErrorCode.Parameters_improperly_specified, out status);
                        break;
                }
               
                // dataReturn stays null; only the status shapes the reply.
                returnItem = _CompileReturnItem(17, dataReturn, status);
                s3f18.DataItem.Add(returnItem);
                if (e.Inputs.NeedReply) _gem.SendReply(s3f18, e.TransactionID);
            }
            catch (Exception ex)
            {
                Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S3F17 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(3, 0);
                if (e.Inputs.NeedReply) _gem.SendReply(s, e.TransactionID);
            }
        }

        #endregion

        #region S7
        /// <summary>
        /// Handles S7F5: returns the named process program's body as ASCII text, or a stream-7
        /// function-0 message when FACallBack does not list the program.
        /// </summary>
        private void Handle_S7F5(SECsPrimaryInEventArgs e)
        {
            try
            {
                string reason = string.Empty;

                Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S7F5, Request the transmission of the process program body");


                string ppId = e.Inputs.DataItem[0].ToString();
                SECsMessage s7f6 = _gem.Services.CustomMessage.CreateMessage(7, 6);
                // The list lookup is an exact string match, so a program ID differing in letter
                // case is treated as missing.
                if (!FACallBack.GetRecipeList().Contains(ppId))
                {
                    Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S7F5 exception:Recipe doesn't exist!");
                    s7f6 = _gem.Services.CustomMessage.CreateMessage(7, 0);
                    if (e.Inputs.NeedReply) _gem.SendReply(s7f6, e.TransactionID);
                    return;
                }
                string ppBody = FACallBack.GetRecipeBody(ppId);
                s7f6.DataItem.AddList();
                s7f6.DataItem[0].Add("PPID", ppId, SECsFormat.ASCII);
                s7f6.DataItem[0].Add("PPBODY", ppBody, SECsFormat.ASCII);
                if (e.Inputs.NeedReply) _gem.SendReply(s7f6, e.TransactionID);
            }
            catch (Exception ex)
            {
                Singleton<FAJobController>.Instance.PostLog("FA", "Handle_S7F5 exception:" + ex.Message);

                // On exception the function-0 reply goes out even if none was requested.
                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(s, e.TransactionID);
            }
        }
        /// <summary>
        /// Handles S7F25 formatted process-program requests. A list request carries a prefix, the
        /// program ID and a selector; a plain item is just the ID. The reply is PPID, model name
        /// and software revision followed by the formatted sections.
        /// </summary>
        private void Handle_S7F25(SECsPrimaryInEventArgs e)//recipe info
        {
            try
            {
                string ppid = "";
                Torrozo.Core.RT.Log.LOG.Write("Handle_S7F25, request a particular process program from the other");
                SECsMessage s7f26 = _gem.Services.CustomMessage.CreateMessage(7, 26);

                #region get data

                string ppId;
                List<SECsDataItem> returnItem = new List<SECsDataItem>();
                SECsDataItem recipeStepHeader = new SECsDataItem(SECsFormat.List);
                SECsDataItem recipeItem = new SECsDataItem(SECsFormat.List);
                // List form: the third element selects which sections are sent.
                if (e.Inputs.DataItem[0] != null && e.Inputs.DataItem[0].Format == SECsFormat.List)
                {
                    //  recipe 
                    string prefix = e.Inputs.DataItem[0][0].ToString();
                    ppId = e.Inputs.DataItem[0][1].ToString();

                    if (!FACallBack.GetRecipeList().Contains(ppId))
                    {
                        Torrozo.Core.RT.Log.LOG.Write("Handle_S7F25 exception:Recipe doesn't exist!");
                        s7f26 = _gem.Services.CustomMessage.CreateMessage(7, 0);
                        _gem.SendReply(s7f26, e.TransactionID);
                        return;
                    }

                    // A list selector gets both the header (CCODE 3) and the step body (CCODE
                    // 131); a true Boolean gets only the header; anything else gets only the body.
                    if (e.Inputs.DataItem[0][2] != null && e.Inputs.DataItem[0][2].Format == SECsFormat.List)
                    {
                        recipeStepHeader.Add("CCODE", 3, SECsFormat.UInt2);
                        recipeStepHeader.Add(GetFormattedRecipeHeader(prefix, ppId, out ppid));
                        returnItem.Add(recipeStepHeader);

                        recipeItem.Add("CCODE", 131, SECsFormat.UInt2);
                        recipeItem.Add(GetFormattedRecipe(prefix, ppId, out ppid));
                        returnItem.Add(recipeItem);
                    }
                    else if (e.Inputs.DataItem[0][2] != null && e.Inputs.DataItem[0][2].ToBoolean())
                    {
                        recipeStepHeader.Add("CCODE", 3, SECsFormat.UInt2);
                        recipeStepHeader.Add(GetFormattedRecipeHeader(prefix, ppId, out ppid));
                        returnItem.Add(recipeStepHeader);
                    }
                    else
                    {
                        recipeItem.Add("CCODE", 131, SECsFormat.UInt2);
                        recipeItem.Add(GetFormattedRecipe(prefix, ppId, out ppid));
                        returnItem.Add(recipeItem);
                    }
                }
                else
                {
                    // Plain form: the whole item is the program ID, and the reply carries the
                    // result of GetFormattedSequence for it.
                    ppId = e.Inputs.DataItem[0].ToString();

                    if (!FACallBack.GetRecipeList().Contains(ppId))
                    {
                        Torrozo.Core.RT.Log.LOG.Write("Handle_S7F25 exception:Recipe doesn't exist!");
                        s7f26 = _gem.Services.CustomMessage.CreateMessage(7, 0);
                        _gem.SendReply(s7f26, e.TransactionID);
                        return;
                    }

                    recipeItem.Add("CCODE", 129, SECsFormat.UInt2);

                    recipeItem.Add(GetFormattedSequence("SEQUENCE", ppId, out ppid));
                    returnItem.Add(GetFormattedSequence("SEQUENCE", ppId, out ppid));
                }

                #endregion

                s7f26.DataItem.AddList();

                if (returnItem.Count > 0)
                {
                    s7f26.DataItem[0].Add("PPID", ppId, SECsFormat.ASCII);
                    s7f26.DataItem[0].Add("MDLN", _gem.EquipmentModel.Nameable.model, SECsFormat.ASCII);
                    s7f26.DataItem[0].Add("SOFTREV", _gem.EquipmentModel.Nameable.softwareRev, SECsFormat.ASCII);
                    for (int i = 0; i < returnItem.Count; i++)
                    {
                        s7f26.DataItem[0].Add(returnItem[i]);
                    }
                }
                else
                {
                    EV.PostWarningLog("FA", "Request " + ppId + " failed, " + ppid);
                }

                _gem.SendReply(s7f26, e.TransactionID);
            }
            catch (Exception ex)
            {
                Torrozo.Core.RT.Log.LOG.Write("Handle_S7F25 exception:" + ex.Message);

                SECsMessage s = _gem.Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(s, e.TransactionID);
            }
        }
        #region Format Header
        /// <summary>
        /// Turns each attribute of each sequence-table node into a list of two ASCII items, the
        /// attribute name and its value, so Name="A" becomes [Name, A]. An empty or missing body
        /// returns an empty list with reason set.
        /// </summary>
        public SECsDataItem GetFormattedSequenceHeader(string param, string ppid, out string reason)
        {
            reason = "";
            SECsDataItem result = new SECsDataItem(SECsFormat.List);

            string ppdata = FACallBack.GetRecipeBody(ppid);
            if (string.IsNullOrEmpty(ppdata))
            {
                reason = "Can't find " + ppid + " in sequence list";
                return result;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ppdata);

            foreach (XmlNode node in doc.SelectNodes("Torrozo/TableSequenceData"))
            {
                foreach (XmlAttribute att in node.Attributes)
                {
                    SECsDataItem recipeStepHeaderItem = new SECsDataItem(SECsFormat.List);
                    recipeStepHeaderItem.Add(att.Name, att.Name, SECsFormat.ASCII);
                    recipeStepHeaderItem.Add(att.Name, att.Value, SECsFormat.ASCII);

                    result.Add(recipeStepHeaderItem);
                }
            }

            return result;
        }

        #endregion

        #region Format Header
        /// <summary>
        /// Same shape as GetFormattedSequenceHeader, but read from the recipe-table nodes.
        /// </summary>
        public SECsDataItem GetFormattedRecipeHeader(string param, string ppid, out string reason)
        {
            reason = "";
            SECsDataItem result = new SECsDataItem(SECsFormat.List);

            string ppdata = FACallBack.GetRecipeBody(ppid);
            if (string.IsNullOrEmpty(ppdata))
            {
                reason = "Can't find " + ppid + " in recipe list";
                return result;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ppdata);

            foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData"))
            {
                foreach (XmlAttribute att in node.Attributes)
                {
                    SECsDataItem recipeStepHeaderItem = new SECsDataItem(SECsFormat.List);
                    recipeStepHeaderItem.Add(att.Name, att.Name, SECsFormat.ASCII);
                    recipeStepHeaderItem.Add(att.Name, att.Value, SECsFormat.ASCII);

                    result.Add(recipeStepHeaderItem);
                }
            }

            return result;
        }

        #endregion

        #region Format Sequence

        /// <summary>
        /// Formats a recipe or sequence body for S7F25. Bodies with no module or table steps return
        /// each sequence step as raw XML; otherwise a fragment of the program ID's path picks the
        /// layout and the first matching branch wins. Each branch sends a header row of attribute
        /// names under one CCODE, then value rows under consecutive CCODEs.
        /// </summary>
        public SECsDataItem GetFormattedSequence(string prefix, string ppid, out string reason)
        {
            reason = "";
            SECsDataItem result = new SECsDataItem(SECsFormat.List);
            SECsDataItem recipeStepItem = new SECsDataItem(SECsFormat.List);
            SECsDataItem recipeHeader = new SECsDataItem(SECsFormat.List);

            string ppdata = FACallBack.GetRecipeBody(ppid);
            bool hasModule = false;
            // A missing body returns an empty list with reason set. The XML is parsed only after
            // this check, so malformed XML throws to the caller.
            if (string.IsNullOrEmpty(ppdata))
            {
                reason = "Can't find " + ppid + " in sequence list";
                return result;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ppdata);

            // Either step location counts, so a recipe with only table steps still takes the
            // structured path.
            if (doc.SelectNodes("Torrozo/TableRecipeData/Module/Step").Count > 0 || doc.SelectNodes("Torrozo/TableRecipeData/Tables/Table/Step").Count > 0)
            {
                hasModule = true;
            }

            if (!hasModule)
            {
                foreach (XmlNode node in doc.SelectNodes("Torrozo/TableSequenceData/Step"))
                {
                    result.Add(node.Name, node.OuterXml, SECsFormat.ASCII);
                }

                return result;

            }
            else
            {
                // Job: header CCODE 9000 holds the attribute names of the first module step; each
                // step then gets 9001, 9002 and so on with its values.
                if (ppid.Contains("Furnace\\Job"))//Job
                {
                    //9000, Specification header.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        recipeStepItem.Add("CCODE", "9000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            value.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeStepItem.Add(value);
                        break;
                    }
                    //9001, Each module.
                    int indexCcode = 9001;
                    result.Add(recipeStepItem);
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            // Recipe references get a path prefix: ProcessRecipe value A is sent
                            // as Furnace\Process\A and LayoutRecipe value A as Furnace\Layout\A;
                            // other attributes go out as bare values.
                            if (att.Name.Contains("ProcessRecipe"))
                            {
                                param.Add("Furnace\\Process\\" + att.Value, "Furnace\\Process\\" + att.Value, SECsFormat.ASCII);
                            }
                            else if (att.Name.Contains("LayoutRecipe"))
                            {
                                param.Add("Furnace\\Process\\" + att.Value, "Furnace\\Layout\\" + att.Value, SECsFormat.ASCII);
                            }
                            else
                            {
                                param.Add(att.Value, att.Value, SECsFormat.ASCII);
                            }
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                }
                else if (ppid.Contains("Furnace\\Process"))//Process
                {
                    // Process: names of the first step under 1000, steps from 1001, names of the
                    // first config under 2000, configs from 2001.
                    int index = 1000;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        SingleModuleStepInfo.Add("CCODE", "1000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {

                            value.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        SingleModuleStepInfo.Add(value);
                        result.Add(SingleModuleStepInfo);
                        break;
                    }
                    index = 1001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", index.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        index++;
                        value.Add(param);
                        result.Add(value);
                    }
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        SingleModuleStepInfo.Add("CCODE", "2000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {

                            param.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        SingleModuleStepInfo.Add(param);
                        result.Add(SingleModuleStepInfo);
                        break;
                    }
                    index = 2001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", index.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        index++;
                        value.Add(param);
                        result.Add(value);
                    }
                }
                else if (ppid.Contains("Furnace\\Layout"))//Layout
                {
                    // Layout: each step sends two rows, names under index and values under index1.
                    // Both counters grow by Ln * 2 before use, so three steps give 8000/8001,
                    // 8002/8003 and 8006/8007.
                    int index = 8000;//左边Index
                    int index1 = 8001;//右边Index
                    int Ln = 0;//设置当前行数
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem param1 = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value1 = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", string.Format("{0}", (index = index + Ln * 2)), SECsFormat.ASCII);
                        value1.Add("CCODE", string.Format("{0}", (index1 = index1 + Ln * 2)), SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Name, att.Name, SECsFormat.ASCII);
                            param1.Add(att.Value, att.Value, SECsFormat.ASCII);
                        }
                        value.Add(param);
                        value1.Add(param1);
                        result.Add(value);
                        result.Add(value1);
                        Ln++;
                    }
                    // With two or more steps, Ln is stepped back one before the Config rows. The
                    // first Config row then adds (step count - 1)*2 to the index left by the last
                    // step. With three steps, (3 - 1)*2 = 4 is added to 8006, so it starts at 8010.
                    if (Ln > 1)
                        Ln--;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem param1 = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value1 = new SECsDataItem(SECsFormat.List);
                        // Config nodes with no attributes are skipped without advancing Ln or the
                        // counters.
                        if (node.Attributes.Count <= 0)
                            continue;
                        value.Add("CCODE", string.Format("{0}", (index = index + Ln * 2)), SECsFormat.ASCII);
                        value1.Add("CCODE", string.Format("{0}", (index1 = index1 + Ln * 2)), SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Name, att.Name, SECsFormat.ASCII);
                            param1.Add(att.Value, att.Value, SECsFormat.ASCII);
                        }
                        value.Add(param);
                        value1.Add(param1);
                        result.Add(value);
                        result.Add(value1);
                        Ln++;
                    }
                }
                else if (ppid.Contains("Furnace\\sub"))
                {
                    //AreaIndex 为范围划分起始
                    int AreaIndex = 300000;
                    // Sub tables: each table takes a block of 1000, the first at 301000. The block
                    // advances before the empty check, so a table with no steps still uses up its
                    // block and the next table starts 1000 higher.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Tables/Table"))
                    {
                        AreaIndex += 1000;
                        if (node.SelectNodes("Step").Count <= 0)////有多少个节点处理多少个
                            continue;
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        int index = AreaIndex;/////设置反射到设备的Index的位置
                        //设置Table节点属性值
                        foreach (XmlNode Stepnode in node.SelectNodes("Step"))
                        {
                            SECsDataItem param1 = new SECsDataItem(SECsFormat.List);
                            // The header row at the block's base holds the first step's attribute
                            // names; the loop breaks after that one step.
                            param.Add("CCODE", string.Format("{0}", index), SECsFormat.ASCII);
                            //设置最内层节点属性值
                            foreach (XmlAttribute att in Stepnode.Attributes)
                            {
                                param1.Add(att.Name, att.Name, SECsFormat.ASCII);
                            }
                            param.Add(param1);
                            break;
                        }
                        result.Add(param);
                        // Steps then number from base plus 1, so a second table with two steps
                        // gives 302000 for its header and 302001 and 302002 for its rows.
                        int indexCcode = index + 1;
                        foreach (XmlNode Stepnode in node.SelectNodes("Step"))//接下来设置table下step的内层的综合节点
                        {
                            SECsDataItem param1 = new SECsDataItem(SECsFormat.List);//循环
                            SECsDataItem param2 = new SECsDataItem(SECsFormat.List);
                            param2.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                            //设置最内层节点属性值
                            foreach (XmlAttribute att in Stepnode.Attributes)
                            {
                                param1.Add(att.Value, att.Value, SECsFormat.ASCII);
                            }
                            indexCcode++;
                            param2.Add(param1);
                            result.Add(param2);
                        }
                    }
                }
                else if (ppid.Contains("Furnace\\abort"))
                {
                    //AreaIndex 为范围划分起始
                    int AreaIndex = 400000;
                    // Abort tables follow the same scheme as sub tables, with blocks starting at
                    // 401000.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Tables/Table"))
                    {
                        AreaIndex += 1000;
                        if (node.SelectNodes("Step").Count <= 0)////有多少个节点处理多少个
                            continue;
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        int index = AreaIndex;/////设置反射到设备的Index的位置
                        //设置Table节点属性值
                        foreach (XmlNode Stepnode in node.SelectNodes("Step"))
                        {
                            SECsDataItem param1 = new SECsDataItem(SECsFormat.List);
                            param.Add("CCODE", string.Format("{0}", index), SECsFormat.ASCII);
                            //设置最内层节点属性值
                            foreach (XmlAttribute att in Stepnode.Attributes)
                            {
                                param1.Add(att.Name, att.Name, SECsFormat.ASCII);
                            }
                            param.Add(param1);
                            break;
                        }
                        result.Add(param);
                        int indexCcode = index + 1;
                        foreach (XmlNode Stepnode in node.SelectNodes("Step"))//接下来设置table下step的内层的综合节点
                        {
                            SECsDataItem param1 = new SECsDataItem(SECsFormat.List);//循环
                            SECsDataItem param2 = new SECsDataItem(SECsFormat.List);
                            param2.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                            //设置最内层节点属性值
                            foreach (XmlAttribute att in Stepnode.Attributes)
                            {
                                param1.Add(att.Value, att.Value, SECsFormat.ASCII);
                            }
                            indexCcode++;
                            param2.Add(param1);
                            result.Add(param2);
                        }
                    }
                }
                else if (ppid.Contains("Furnace\\alarm"))
                {
                    //AreaIndex 为范围划分起始
                    int AreaIndex = 500000;
                    // Alarm tables follow the same scheme, with blocks starting at 501000.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Tables/Table"))
                    {
                        AreaIndex += 1000;
                        if (node.SelectNodes("Step").Count <= 0)////有多少个节点处理多少个
                            continue;
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        int index = AreaIndex;/////设置反射到设备的Index的位置
                        //设置Table节点属性值
                        foreach (XmlNode Stepnode in node.SelectNodes("Step"))
                        {
                            SECsDataItem param1 = new SECsDataItem(SECsFormat.List);
                            param.Add("CCODE", string.Format("{0}", index), SECsFormat.ASCII);
                            //设置最内层节点属性值
                            foreach (XmlAttribute att in Stepnode.Attributes)
                            {
                                param1.Add(att.Name, att.Name, SECsFormat.ASCII);
                            }
                            param.Add(param1);
                            break;
                        }
                        result.Add(param);
                        int indexCcode = index + 1;
                        foreach (XmlNode Stepnode in node.SelectNodes("Step"))//接下来设置table下step的内层的综合节点
                        {
                            SECsDataItem param1 = new SECsDataItem(SECsFormat.List);//循环
                            SECsDataItem param2 = new SECsDataItem(SECsFormat.List);
                            param2.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                            //设置最内层节点属性值
                            foreach (XmlAttribute att in Stepnode.Attributes)
                            {
                                param1.Add(att.Value, att.Value, SECsFormat.ASCII);
                            }
                            indexCcode++;
                            param2.Add(param1);
                            result.Add(param2);
                        }
                    }
                }
                else if (ppid.Contains("Furnace\\reset"))
                {
                    //3000, Specification header.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        // Reset: one header item holds 3000 with the first step's names and 4000
                        // with the first config's names; steps then run from 3001 and configs from
                        // 4001.
                        recipeStepItem.Add("CCODE", "3000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            value.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeStepItem.Add(value);
                        break;
                    }
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        recipeStepItem.Add("CCODE", "4000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            value.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeStepItem.Add(value);
                        break;
                    }
                    result.Add(recipeStepItem);
                    //3001, Each module.
                    int indexCcode = 3001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                    indexCcode = 4001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                }
                else if (ppid.Contains("Furnace\\idle"))
                {
                    //5000, Specification header.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        // Idle: same as reset, with 5000 and 6000 as header codes and rows from
                        // 5001 and 6001.
                        recipeStepItem.Add("CCODE", "5000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            value.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeStepItem.Add(value);
                        break;
                    }
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        SECsDataItem SingleModuleStepInfo = new SECsDataItem(SECsFormat.List);
                        recipeStepItem.Add("CCODE", "6000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            value.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeStepItem.Add(value);
                        break;
                    }
                    result.Add(recipeStepItem);
                    //5001, Each module.
                    int indexCcode = 5001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                    indexCcode = 6001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Config"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        Regex regItem = new Regex("[A-Z]");
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                }
                else
                {
                    // Any other path: header 4000 gathers attribute names from the first module
                    // step and the first table step into one list; then table steps and module
                    // steps share one counter starting at 4001, table steps first.
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        recipeHeader.Add("CCODE", "4000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            recipeStepItem.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeHeader.Add(recipeStepItem);
                        break;
                    }
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Tables/Table/Step"))
                    {
                        recipeHeader.Add("CCODE", "4000", SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            recipeStepItem.Add(att.Name, att.Name, SECsFormat.ASCII);
                        }
                        recipeHeader.Add(recipeStepItem);
                        break;
                    }
                    result.Add(recipeHeader);
                    // With two table steps and one module step the rows are numbered 4001, 4002
                    // and 4003.
                    int indexCcode = 4001;
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Tables/Table/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                    foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
                    {
                        SECsDataItem param = new SECsDataItem(SECsFormat.List);
                        SECsDataItem value = new SECsDataItem(SECsFormat.List);
                        value.Add("CCODE", indexCcode.ToString(), SECsFormat.ASCII);
                        foreach (XmlAttribute att in node.Attributes)
                        {
                            param.Add(att.Value, att.Value, SECsFormat.ASCII);//StepNo 
                        }
                        indexCcode++;
                        value.Add(param);
                        result.Add(value);
                    }
                }

                return result;

            }
        }


        /// <summary>
        /// Packs each module step's attributes into one ASCII string of name:value; pairs named
        /// after the node, so a step with StepNo=1 and Time=60 becomes StepNo:1;Time:60;.
        /// </summary>
        public SECsDataItem GetFormattedRecipe(string param, string ppid, out string reason)
        {
            reason = "";
            SECsDataItem result = new SECsDataItem(SECsFormat.List);

            string ppdata = FACallBack.GetRecipeBody(ppid);
            if (string.IsNullOrEmpty(ppdata))
            {
                reason = "Can't find " + ppid + " in recipe list";
                return result;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ppdata);

            foreach (XmlNode node in doc.SelectNodes("Torrozo/TableRecipeData/Module/Step"))
            {
                string values = "";
                foreach (XmlAttribute att in node.Attributes)
                {
                    values += att.Name + ":" + att.Value + ";";
                }

                result.Add(node.Name, values, SECsFormat.ASCII);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Handles S7F19: lists every program ID FACallBack reports, one PPID item each, and
        /// replies whether or not a reply was requested.
        /// </summary>
        private void Handle_S7F19(SECsPrimaryInEventArgs e)
        {
            try
            {
                string reason = string.Empty;

                FACallBack.PostLog("FA", "Handle_S7F19, Request the transmission of the current equipment process program directory");

                string[] ppIds = FACallBack.GetRecipeList();
                SECsMessage s7f20 = _gem.Services.CustomMessage.CreateMessage(7, 20);
                s7f20.DataItem.AddList();
                for (int i = 0; i < ppIds.Length; i++)
                {
                    s7f20.DataItem[0].Add("PPID", ppIds[i], SECsFormat.ASCII);
                }
                _gem.SendReply(s7f20, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S7F19 exception:" + ex.Message);

                SECsMessage s7f0 = _gem.Services.CustomMessage.CreateMessage(7, 0);
                _gem.SendReply(s7f0, e.TransactionID);
            }
        }
        #endregion

        #region S10


        /// <summary>
        /// Handles S10F3: passes one line of host text to OnReceivedSingleTerminalMessage and
        /// acknowledges with 0, or with 1 when reading the text or the hook throws.
        /// </summary>
        private void Handle_S10F3(SECsPrimaryInEventArgs e)
        {
            try
            {
                FACallBack.PostLog("FA", "Process host single terminal message");
                // The text is found by the item names Ln and TEXT rather than by position.
                string strText = e.Inputs.DataItem["Ln"]["TEXT"].ToString();
                OnReceivedSingleTerminalMessage(strText);
                
                SECsMessage S10F4 = _gem.Services.TerminalDisplay.TerminalDisplayAcknowledge(0);
                // The acknowledge comes from the terminal service and is set to function 4 so it
                // pairs with the S10F3 primary.
                S10F4.Function = 4;
                _gem.SendReply(S10F4, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S10F3 Exception: " + ex.Message);

                SECsMessage S10F4 = _gem.Services.TerminalDisplay.TerminalDisplayAcknowledge(1);
                S10F4.Function = 4;
                _gem.SendReply(S10F4, e.TransactionID);
            }
        }


        /// <summary>
        /// Handles S10F5: collects every line of the second element into one list for
        /// OnReceivedMultipleTerminalMessage and acknowledges with function 6.
        /// </summary>
        private void Handle_S10F5(SECsPrimaryInEventArgs e)
        {
            try
            {
                FACallBack.PostLog("FA", "Process host multiple terminal message");
                List<string> strTexts = new List<string>();
                string strText = string.Empty;

                for (int i = 0; i < e.Inputs.DataItem[0][1].Count; i++)
                {
                    // Each line is cast to string; a non-string value throws and the host receives
                    // acknowledge 1.
                    strTexts.Add((string)e.Inputs.DataItem[0][1][i].Value);
                }

                OnReceivedMultipleTerminalMessage(strTexts);

                SECsMessage S10F6 = _gem.Services.TerminalDisplay.TerminalDisplayAcknowledge(0);
                S10F6.Function = 6;
                _gem.SendReply(S10F6, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "Handle_S10F5 Exception: " + ex.Message);

                SECsMessage S10F6 = _gem.Services.TerminalDisplay.TerminalDisplayAcknowledge(1);
                S10F6.Function = 6;
                _gem.SendReply(S10F6, e.TransactionID);
            }
        }
        #endregion
        #region S2
        /// <summary>
        /// Handles S2F13: returns one ECV per requested ECID, or one per model EC when the request
        /// list is empty. Built-in ECs come from the GEM model and the rest from FACallBack.
        /// </summary>
        private void Handle_S2F13(SECsPrimaryInEventArgs e)
        {
            try
            {
                Dictionary<long, string> dictECID = new Dictionary<long, string>();
                // Maps model EC IDs to logical names; a duplicate ID in the model throws in Add
                // and the host gets a stream-2 function-0 reply.
                foreach (ECID obj in _gem.EquipmentModel.EquipmentConstants.ECIDCollection)
                {
                    dictECID.Add(obj.id, obj.logicalName);
                }

                SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 14);
                item.DataItem.AddList();
                if (e.Inputs.DataItem[0].Count != 0)
                {

                    // Values are sent as strings in the order requested, and an unknown ID still
                    // gets an empty ECV, so positions line up with the request.
                    for (int j = 0; j < e.Inputs.DataItem[0].Count; j++)
                    {
                        long ecId = e.Inputs.DataItem[0][j].ToInt64();
                        if (dictECID.ContainsKey(ecId))
                        {
                            string logicalName = dictECID[ecId];
                            if (_systemBuildInEc.Contains(logicalName))
                            {
                                string ecValue = _gem.GetAttribute(logicalName, AttributeType.EC);
                                FACallBack.PostLog("FA", string.Format("Host requests ECID:{0}, ECName:{1}, Value:{2}", ecId, logicalName, ecValue));
                                item.DataItem[0].Add("ECV", ecValue);
                            }
                            else
                            {
                                string ecValue = GetECValue(logicalName).ToString();
                                FACallBack.PostLog("FA", string.Format("Host requests ECID:{0}, ECName:{1}, Value:{2}", ecId, logicalName, ecValue));
                                item.DataItem[0].Add("ECV", ecValue);
                            }
                        }
                        else
                        {
                            FACallBack.PostLog("FA", string.Format("Host requests ECID:{0}, Value:{1}", ecId, ""));
                            item.DataItem[0].Add("ECV", "");
                        }
                    }
                }
                else
                {
                    // Empty request: every EC in model order.
                    foreach (ECID obj in _gem.EquipmentModel.EquipmentConstants.ECIDCollection)
                    {
                        if (_systemBuildInEc.Contains(obj.logicalName))
                        {
                            string ecValue = _gem.GetAttribute(obj.logicalName, AttributeType.EC);
                            item.DataItem[0].Add("ECV", ecValue);
                            FACallBack.PostLog("FA", string.Format("Host requests ECID:{0}, ECName:{1}, Value:{2}", obj.id, obj.logicalName, ecValue));
                        }
                        else
                        {
                            string ecValue = GetECValue(obj.logicalName).ToString();

                            item.DataItem[0].Add("ECV", ecValue);
                            FACallBack.PostLog("FA", string.Format("Host requests ECID:{0}, ECName:{1}, Value:{2}", obj.id, obj.logicalName, ecValue));
                        }
                    }
                }

                _gem.SendReply(item, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", string.Format("Handle_S2F13 Exception: {0}", ex.Message));
                SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 0);
                _gem.SendReply(item, e.TransactionID);
            }
        }

        /// <summary>
        /// Handles S2F15: writes each ECID/value pair and acknowledges 0 when all succeed, 1 when
        /// some ID is unknown and 3 when the callback rejects a value; 3 is sent when both happen
        /// because it is assigned last.
        /// </summary>
        private void Handle_S2F15(SECsPrimaryInEventArgs e)
        {
            try
            {
                FACallBack.PostLog("FA", "Handle_S2F15, Equipment Constant Send");
                bool existEC = true;
                bool setECSuccess = true;
                Dictionary<long, string> dictECID = new Dictionary<long, string>();
                foreach (ECID obj in _gem.EquipmentModel.EquipmentConstants.ECIDCollection)
                {
                    dictECID.Add(obj.id, obj.logicalName);
                }

                for (int j = 0; j < e.Inputs.DataItem[0].Count; j++)
                {
                    long ecId = e.Inputs.DataItem[0][j][0].ToInt64();
                    SECsDataItem value = e.Inputs.DataItem[0][j][1];
                    if (dictECID.ContainsKey(ecId))
                    {
                        string logicalName = dictECID[ecId];
                        // Non-built-in ECs go to FACallBack first; whatever it returns, the value
                        // is then stored in the GEM model too, for built-in and other ECs alike.
                        // Unknown IDs are skipped while the remaining pairs are still applied.
                        if (!_systemBuildInEc.Contains(logicalName))
                        {
                            if (!SetECValue(logicalName, value))
                            {
                                setECSuccess = false;
                            }
                        }
                        _gem.SetAttribute(logicalName, AttributeType.EC, value.ToString());
                        continue;
                    }
                    existEC = false;
                }

                SECsMessage item = _gem.Services.ControlDiagnostic.NewEquipmentConstantAcknowledge(0);
                if (!existEC)
                {
                    item = _gem.Services.ControlDiagnostic.NewEquipmentConstantAcknowledge(1);
                }
                if (!setECSuccess)
                {
                    item = _gem.Services.ControlDiagnostic.NewEquipmentConstantAcknowledge(3);
                }


                if (e.Inputs.NeedReply)
                {
                    _gem.SendReply(item, e.TransactionID);
                }
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", string.Format("Handle_S2F15 Exception: {0}", ex.Message));
                // Any exception is reported with acknowledge 1.
                SECsMessage item = _gem.Services.ControlDiagnostic.NewEquipmentConstantAcknowledge(1);
                if (e.Inputs.NeedReply) _gem.SendReply(item, e.TransactionID);
            }
        }

        /// <summary>
        /// Handles S2F25: echoes the received loopback text back as a Binary item in S2F26.
        /// </summary>
        private void Handle_S2F25(SECsPrimaryInEventArgs e)
        {
            try
            {
                FACallBack.PostLog("FA", "Handle_S2F25, Diagnostic loopback feedabck");
                string loopback = e.Inputs.DataItem[0].ToString();
                SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 26);
                item.DataItem.Add("Echoes", loopback, SECsFormat.Byte);
                _gem.SendReply(item, e.TransactionID);
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", string.Format("Handle_S2F25 Exception: {0}", ex.Message));

                SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 0);
                _gem.SendReply(item, e.TransactionID);
            }
        }
        #endregion


        #region Handle methods


        /// <summary>
        /// Virtual hooks: the base versions forward host terminal text to FACallBack, wrapping a
        /// single line in a one-item list.
        /// </summary>
        protected virtual void OnReceivedSingleTerminalMessage(string terminalMessage)
        {
            FACallBack.OnReceivedTerminalMessage(new List<string>() { terminalMessage });
        }

        protected virtual void OnReceivedMultipleTerminalMessage(List<string> terminalMessage)
        {
            FACallBack.OnReceivedTerminalMessage(terminalMessage);
        }
        /// <summary>
        /// Thin wrappers over FACallBack used by the S2F13 and S2F15 handlers for non-built-in
        /// constants.
        /// </summary>
        protected object GetECValue(string ecName)
        {
            return FACallBack.GetECValue(ecName);
        }

        protected bool SetECValue(string ecName, SECsDataItem ecValue)
        {
            return FACallBack.SetECValue(ecName, ecValue);
        }

        /// <summary>
        /// Sends an S10F1 terminal message only when connected and not in the Disable, WaitDelay or
        /// WaitCr states; otherwise it only logs. The send runs on a separate Task, so the caller
        /// does not wait for the host.
        /// </summary>
        public void SendTerminalMessageToHost(string message)
        {
            if (!((EquipmentController)_gem).IsConnected || _gem.CommunicationState == CommunicationState.Disable || _gem.CommunicationState == CommunicationState.WaitDelay || _gem.CommunicationState == CommunicationState.WaitCr)
            {
                FACallBack.PostLog("FA", "Host not connected, send terminal message failed.");
                return;
            }
            FACallBack.PostLog("FA", "Send terminal message to host:" + message);
            Task.Factory.StartNew(() =>
            {
                SECsMessage s10f1 = _gem.Services.TerminalDisplay.TerminalRequest(message);
                _gem.Send(s10f1);
            });
        }
        #endregion


        /// <summary>
        /// Logs each actual control-state change and records it in _preControlState. When the state
        /// is Remote and a remote default was flagged on connection, SetRemote is called once more
        /// and the flag is cleared.
        /// </summary>
        void _gem_ControlStateChanged(object sender, SECsEventArgs e)
        {
            if (_preControlState != _gem.ControlState)
            {
                LOG.Write(string.Format("Control mode changed from {0} to {1}", _preControlState, _gem.ControlState));
                _preControlState = _gem.ControlState;
                if (_preControlState == ControlState.Offline && _gem.ControlState == ControlState.Offline)
                {
                    SerializableDictionary<string, object> dvid = new SerializableDictionary<string, object>();
                    dvid["ControlState"] = ControlState.Offline.ToString();
                    NotifyEvent("HOSTOFFLINE", dvid);
                }
            }
            if (_gem.ControlState == ControlState.Remote && _needchangetoremote)
            {
                _gem.SetRemote();
                _needchangetoremote = false;
            }
        }
        /// <summary>
        /// On reaching Communicating, a Remote default under System.FA.DefaultControlSubState, or
        /// failing that FA.DefaultControlSubState, sets _needchangetoremote. Every state change is
        /// logged.
        /// </summary>
        private void OnCommunicationStateChanged(object sender, SECsEventArgs e)
        {
            if(_gem.CommunicationState ==CommunicationState.Communicating)
            {
                if (SC.ContainsItem("System.FA.DefaultControlSubState") && SC.GetStringValue("System.FA.DefaultControlSubState") == "Remote")
                    _needchangetoremote = true;
                else if (SC.ContainsItem("FA.DefaultControlSubState") && SC.GetStringValue("FA.DefaultControlSubState") == "Remote")
                    _needchangetoremote = true;
            }
            LOG.Write("Communication state change to " + _gem.CommunicationState.ToString());
        }

        /// <summary>
        /// Invoke method from UI like invoke FAEnable
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        public virtual void Invoke(string method, params object[] args)
        {
            // UI entry point dispatching on method name; unknown names are ignored. Spooling
            // changes run on separate Tasks, while enable, online and control switches run on the
            // calling thread.
            switch (method)
            {
                case "FAEnable":
                    _gem.SetEnable();
                    break;
                case "FADisable":
                    _gem.SetDisable();
                    break;
                case "FAOnline":
                    _gem.SetOnline();
                    break;
                case "FAOffline":
                    _gem.SetOffline();
                    break;
                case "FALocal":
                    _gem.SetLocal();
                    break;
                case "FARemote":
                    _gem.SetRemote();
                    break;
                case "FAEnableSpooling":
                    SetEnableSpooling();
                    break;
                case "FADisableSpooling":
                    SetDisableSpooling();
                    break;
                case "FASendTerminalMessage":
                    // Requires exactly one argument, which is sent through ToString; any other
                    // count is only logged.
                    if (args != null && args.Length == 1)
                        SendTerminalMessageToHost(args[0].ToString());
                    else
                    {
                        FACallBack.PostLog("FA", "FASendTerminalMessage should has 1 message parameter");
                    }
                    break;
                default:
                    break;
            }
        }
        #region S2F41 and S2F49

        /// <summary>
        /// Handles S2F41 remote commands under _locker: the command name is upper-cased, each
        /// parameter pair becomes a Properties entry, and FACallBack.ExcuteCommand fills the status
        /// that is encoded into S2F42.
        /// </summary>
        private bool _gem_RemoteCommandS2F41In(SECsTransaction trans)
        {
            lock (_locker)
            {
                try
                {
                    SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 42);
                    string command = trans.Primary.DataItem[0][0].ToString().ToUpper();

                    ThreadSafeList<Properties> properties = new ThreadSafeList<Properties>();
                    for (int i = 0; i < trans.Primary.DataItem[0][1].Count; i++)
                    {
                        Properties prop = new Properties() { AttributeID = trans.Primary.DataItem[0][1][i][0].ToString(), AttributeData = trans.Primary.DataItem[0][1][i][1].Value };
                        properties.Add(prop);
                    }

                    // The Ok preset is discarded, because the callback's out parameter has to
                    // assign status before it returns.
                    RcmdStatus status = new RcmdStatus();
                    status.ack = RcmdAcknowledge.Ok_All_Normal;
                    FACallBack.ExcuteCommand(command, properties, out status);

                    SECsDataItem returnItem = new SECsDataItem();
                    // The reply body is AddValue's RcmdStatus form: the ack followed by a list of
                    // code and text errors.
                    AddValue(status, ref returnItem);
                    item.DataItem.Add(returnItem);
                    if (trans.NeedReply) _gem.SendReply(item, trans.Id);
                }
                catch (Exception ex)
                {
                    // On exception HCACK 3 is sent together with a parameter list holding the
                    // exception message.
                    FACallBack.PostLog("FA", string.Format("Handle_S2F41 Exception: {0}", ex.Message));

                    SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 42);
                    item.DataItem.AddList();
                    item.DataItem[0].Add("HCACK", 3, SECsFormat.Byte);
                    item.DataItem[0].AddList();
                    item.DataItem[0][1].AddList();
                    item.DataItem[0][1].Add("CPNAME", "Exception", SECsFormat.ASCII);
                    item.DataItem[0][1].Add("CPVALUE", ex.Message, SECsFormat.ASCII);
                    if (trans.NeedReply) _gem.SendReply(item, trans.Id);
                }
                return true;
            }
        }

        /// <summary>
        /// Handles S2F49 enhanced remote commands under _locker: the command is the third element
        /// and the parameters the fourth. HCACK is 0 when ExcuteCommand returns true and 2
        /// otherwise, the latter followed by a CPVALUE item.
        /// </summary>
        private bool _gem_RemoteCommandS2F49In(SECsTransaction trans)
        {
            lock (_locker)
            {
                try
                {
                    bool existEC = true;
                    string errMsg = string.Empty;
                    SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 50);
                    string command = trans.Primary.DataItem[0][2].ToString();

                    ThreadSafeList<Properties> properties = new ThreadSafeList<Properties>();
                    for (int i = 0; i < trans.Primary.DataItem[0][3].Count; i++)
                    {
                        Properties prop = new Properties() { AttributeID = trans.Primary.DataItem[0][3][i][0].ToString(), AttributeData = trans.Primary.DataItem[0][3][i][1].Value };
                        properties.Add(prop);
                    }

                    RcmdStatus status = new RcmdStatus();
                    status.ack = RcmdAcknowledge.Ok_All_Normal;

                    item.DataItem.AddList();
                    if (FACallBack.ExcuteCommand(command, properties, out status))
                    {
                        item.DataItem[0].Add("HCACK", 0, SECsFormat.Byte);
                    }
                    else
                    {
                        item.DataItem[0].Add("HCACK", 2, SECsFormat.Byte);
                        item.DataItem[0].Add("CPVALUE", errMsg, SECsFormat.ASCII);
                    }

                    if (trans.NeedReply) _gem.SendReply(item, trans.Id);
                }
                catch (Exception ex)
                {
                    // The exception reply is sent even when no reply was requested, with HCACK 3
                    // and the message text.
                    SECsMessage item = _gem.Services.CustomMessage.CreateMessage(2, 50);
                    item.DataItem.AddList();
                    item.DataItem[0].Add("HCACK", 3, SECsFormat.Byte);
                    item.DataItem[0].AddList();
                    item.DataItem[0][1].AddList();
                    item.DataItem[0][1].Add("CPVALUE", ex.Message, SECsFormat.ASCII);
                    _gem.SendReply(item, trans.Id);
                }
                return true;
            }
        }

        #endregion


        /// <summary>
        /// Stops the monitor; any exception is swallowed, including the one raised when Initialize
        /// never ran and the monitor was never created.
        /// </summary>
        public void Terminate()
        {
            try
            {
                _faMonitorThread.Stop();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Enable and Disable switch GEM communication on the caller's thread, unlike the
        /// Task-based control and spooling setters below.
        /// </summary>
        public void Enable()
        {
            _gem.SetEnable();
        }

        public void Disable()
        {
            _gem.SetDisable();
        }

        /// <summary>
        /// Filters before queuing: communication must be Communicating, control must not be Local
        /// or Offline unless the event is HOSTOFFLINE, and the name must be among the controller's
        /// enabled events. MonitorFaTask sends it later.
        /// </summary>
        public virtual void NotifyEvent(string eventName, Dictionary<string, object> objDvid)
        {
            //Communicating状态下才执行
            if (_gem.CommunicationState != CommunicationState.Communicating)
                return;
            //Local模式下停止消息提交
            if (_gem.ControlState == ControlState.Local || _gem.ControlState == ControlState.Offline)
            {
                if (eventName != "HOSTOFFLINE")
                {
                    return;
                }
            }
            //Remote模式下，Host命令先Disable且Host关联的CEID的情况下不会提交消息
            ArrayList lstCeid = _gem.GetAllEnabledEvents();
            if (!lstCeid.Contains(eventName))
                return;
            // The dictionary is stored as given, so changes the caller makes before the monitor
            // runs change what gets sent.
            _lstEvent.Enqueue(new FAEventItem() { objDvid = objDvid, EventName = eventName, IsAlarm = false });
        }

        /// <summary>
        /// Alarms skip the communication and enabled checks here; the monitor drops them when not
        /// Communicating, and SetAlarm logs names that are not enabled.
        /// </summary>
        public virtual void NotifyAlarm(string alarmName, Dictionary<string, object> objDvid)
        {
            if (_gem.ControlState == ControlState.Local || _gem.ControlState == ControlState.Offline)
                return;
            _lstEvent.Enqueue(new FAEventItem() { objDvid = objDvid, EventName = alarmName, IsAlarm = true });
        }

        /// <summary>
        /// Clears one alarm only if it is enabled and currently set.
        /// </summary>
        public void ClearAlarm(string alarmName)
        {
            ArrayList alarmList = _gem.GetAllEnabledAlarms();
            if (!alarmList.Contains(alarmName))
                return;

            if (_gem.IsAlarmSet(alarmName))
            {
                _gem.ClearAlarm(alarmName);
            }
        }

        /// <summary>
        /// Clears every enabled alarm that is currently set.
        /// </summary>
        public void ClearAlarm()
        {
            ArrayList alarmList = _gem.GetAllEnabledAlarms();
            foreach (string alarm in alarmList)
            {
                if (_gem.IsAlarmSet(alarm))
                {
                    _gem.ClearAlarm(alarm);
                }
            }
        }

        /// <summary>
        /// Control and spooling setters run on Tasks, so they return before the controller has
        /// changed state.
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


        public void SetEnableSpooling()
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetAttribute(GEMVariables.SpoolEnabled, AttributeType.EC, "true");
            });
        }

        public void SetDisableSpooling()
        {
            Task.Factory.StartNew(() =>
            {
                _gem.SetAttribute(GEMVariables.SpoolEnabled, AttributeType.EC, "false");
            });
        }

        /// <summary>
        /// Monitor body run by the periodic job: prunes finished jobs, sends queued items in order,
        /// then refreshes status variables. Exceptions are traced and swallowed, and the method
        /// returns true on every path.
        /// </summary>
        public bool MonitorFaTask()
        {
            try
            {
                // Finished jobs leave the job lists, so their queue space is free again: process
                // jobs once extinct, control jobs once completed or deleted with none of their
                // process jobs left in the list.
                foreach (E40ProcessJob pj in FAProcessJobs.Values.Where(j => j.PRJobState == PRJobState.NO_STATE))
                    FAProcessJobs.Remove(pj.objID);
                foreach (E94ControlJob cj in FAControlJobs.Values.Where(j => (j.State == CtrlJobState.Completed || j.State == CtrlJobState.Nostate) && j.CurrentPrJob.Count == 0))
                    FAControlJobs.Remove(cj.objID);
                FAEventItem item;
                // Items dequeued while not Communicating are discarded rather than put back.
                while (_lstEvent.TryDequeue(out item))
                {
                    if (_gem.CommunicationState != CommunicationState.Communicating)
                        continue;
                    if (item.objDvid != null)
                    {
                        foreach (var kvp in item.objDvid)
                        {
                            // Each DVID value is set before EVENT_NAME and before the report or
                            // alarm, so the report carries this item's data.
                            SetDVIDValue(kvp.Key, kvp.Value);
                        }
                    }
                    SetDVIDValue("EVENT_NAME", item.EventName);
                    if (item.IsAlarm)
                    {
                        SetAlarm(item.EventName);
                    }
                    else
                    {
                        // Status variables are refreshed just before each event report so the
                        // report carries current values; one more refresh runs after the queue is
                        // empty.
                        SynchronizeSVIDValue();
                        SendEventToHost(item.EventName);
                    }
                }
                SynchronizeSVIDValue();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
            return true;
        }

        /// <summary>
        /// Copies every non-built-in SV value from FACallBack into the model: list-typed values as
        /// data items, others as text with Boolean ones normalised. An exception stops the pass for
        /// the remaining SVs and is logged.
        /// </summary>
        private void SynchronizeSVIDValue()
        {
            try
            {
                foreach (SVID svobj in _gem.EquipmentModel.StatusVariables.SVIDCollection)
                {
                    if (svobj != null && !_systemBuildInVariables.Contains(svobj.logicalName))
                    {
                        if (svobj.valueType == SECSFormats.List)
                        {
                            SECsDataItem dataobj = (SECsDataItem)FACallBack.GetSVValue(svobj.logicalName);
                            _gem.SetListAttribute(svobj.logicalName, AttributeType.SV, dataobj);
                        }
                        else
                        {
                            string objValue = FACallBack.GetSVValue(svobj.logicalName).ToString();
                            // Empty text is skipped, so the model keeps the last value it had for
                            // that SV.
                            if (!string.IsNullOrEmpty(objValue))
                            {
                                if (svobj.valueType == SECSFormats.Boolean)
                                    objValue = ConvertToBoolean(objValue).ToString();
                                _gem.SetAttribute(svobj.logicalName, AttributeType.SV, objValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                FACallBack.PostLog("FA", "Synchronize FA Model Data exception:" + ex1.Message);
            }
        }

        /// <summary>
        /// Sets a data variable by logical name. Returns false for a null value or a name not in
        /// the model; list-typed DVs are built by name-specific rules and set as lists, and
        /// everything else is set as text.
        /// </summary>
        private bool SetDVIDValue(string localName, object value)
        {
            if (value == null)
                return false;
            if (_gem.EquipmentModel == null || !_gem.EquipmentModel.DataVariables.DVIDCollection.IsExistLogicalName(localName))
                return false;
            foreach (VariableType variable in _gem.EquipmentModel.DataVariables.DVIDCollection)
            {
                if (variable.logicalName == localName)
                {
                    if (variable.valueType == SECSFormats.List)
                    {
                        SECsDataItem item = new SECsDataItem(SECsFormat.List);

                        #region Modify


                        switch (localName)
                        {
                            case "LotIdList":
                                // Each case casts value to the type its producer is expected to
                                // pass; a different type throws InvalidCastException out of this
                                // method.
                                string[] lotid = (string[])value;
                                LOG.Write("_lotidlist");
                                foreach (string _lotid in lotid)
                                {
                                    item.Add("LotID", (_lotid ?? ""), SECsFormat.ASCII);
                                }
                                _gem.SetListAttribute(localName, AttributeType.DVVAL, item);
                                return true;
                            case "SlotMapList":
                                List<int> slotmap = (List<int>)value;
                                LOG.Write("_SlotMapList");
                                foreach (int _slotmap in slotmap)
                                {
                                    item.Add("SlotMapInt", string.Format("{0}", _slotmap), SECsFormat.UInt4);
                                }
                                _gem.SetListAttribute(localName, AttributeType.DVVAL, item);
                                return true;
                            // BoatSlotMapList and WaferIDList share one encoding: a list of
                            // strings, with null entries sent as empty text.
                            case "BoatSlotMapList":
                            case "WaferIDList":
                                List<string> wafers = (List<string>)value;
                                LOG.Write("_BoatSlotMapList");
                                foreach (string _boat in wafers)
                                {
                                    item.Add("BoatSlotMap", (_boat ?? ""), SECsFormat.ASCII);
                                }
                                _gem.SetListAttribute(localName, AttributeType.DVVAL, item);
                                return true;
                            case "SubstHistory":
                                Torrozo.Core.Common.SubstHistory[] substHistory = (Torrozo.Core.Common.SubstHistory[])value;
                                foreach (Torrozo.Core.Common.SubstHistory history in substHistory)
                                {
                                    SECsDataItem childItem = new SECsDataItem(SECsFormat.List);
                                    // Location joins locationID with a one-based slot, so SlotNO 0
                                    // at location PM1 becomes PM1_1; both times use timeFormat.
                                    childItem.Add("Location", string.Format("{0}_{1}", history.locationID, history.SlotNO + 1));
                                    childItem.Add("TimeIn", history.AccessTimeIn.ToString(timeFormat));
                                    childItem.Add("TimeOut", history.AccessTimeOut.ToString(timeFormat));
                                    item.Add(childItem);
                                }
                                _gem.SetListAttribute(localName, AttributeType.DVVAL, item);
                                return true;
                            // Any other list-typed DV must already hold a SECsDataItem.
                            default:
                                _gem.SetListAttribute(localName, AttributeType.DVVAL, (SECsDataItem)value);
                                return true;
                        }
                        #endregion
                    }
                    // Boolean DVs pass through ConvertToBoolean, so 0 becomes False and yes
                    // becomes True.
                    if (variable.valueType == SECSFormats.Boolean)
                    {
                        value = ConvertToBoolean(System.Convert.ToString(value)).ToString();
                    }
                    break;
                }
            }
            // Scalar values are written as text from Convert.ToString.
            _gem.SetAttribute(localName, AttributeType.DVVAL, System.Convert.ToString(value));
            return true;
        }
        /// <summary>
        /// Reflects over an object's public properties: SecsDataElement properties become one item
        /// (string or primitive) or a list of ToString values (enumerables), SecsDataRoot
        /// properties recurse into a nested list, and a null property adds a named null item.
        /// </summary>
        private SECsDataItem ConvertToSecsDataItem(object obj)
        {
            if (obj == null)
                return null;

            SECsDataItem item = new SECsDataItem(SECsFormat.List);

            System.Type objType = obj.GetType();
            foreach (System.Reflection.PropertyInfo property in objType.GetProperties())
            {
                object[] atts = property.GetCustomAttributes(typeof(SecsDataElementAttribute), true);
                if (atts.Length > 0)
                {
                    SecsDataElementAttribute att = atts[0] as SecsDataElementAttribute;
                    if (att != null)
                    {
                        object propertyValue = property.GetValue(obj);
                        if (propertyValue == null)
                        {
                            item.Add(string.IsNullOrEmpty(att.Name) ? property.Name : att.Name, null);
                            continue;
                        }
                        Type propertyType = propertyValue.GetType();
                        //<A[n]>, <B[n]>--string
                        if (propertyType == typeof(string) || propertyType.IsPrimitive)
                        {
                            item.Add(string.IsNullOrEmpty(att.Name) ? property.Name : att.Name, propertyValue.ToString());
                            continue;
                        }
                        //<L>
                        System.Collections.IEnumerable list = propertyValue as System.Collections.IEnumerable;
                        if (list != null)
                        {
                            SECsDataItem child = new SECsDataItem(SECsFormat.List);
                            foreach (object o in list)
                            {
                                child.Add(string.IsNullOrEmpty(att.Name) ? property.Name : att.Name, o.ToString());
                            }
                            item.Add(child);
                        }
                    }
                }

                object[] atts2 = property.GetCustomAttributes(typeof(SecsDataRootAttribute), true);
                if (atts2.Length > 0)
                {
                    SecsDataRootAttribute att = atts2[0] as SecsDataRootAttribute;
                    if (att != null)
                    {
                        item.Add(ConvertToSecsDataItem(property.GetValue(obj)));
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Only 0 and false in any letter case give false; any other text, including an empty
        /// string or no, gives true.
        /// </summary>
        private bool ConvertToBoolean(string value)
        {
            if (value == "0" || value.ToLower() == "false")
                return false;
            return true;
        }

        /// <summary>
        /// Sends one S6F11 for an enabled event. The send holds _locker and sleeps 50 ms before
        /// releasing it, so host primaries wait behind each report for at least that long.
        /// </summary>
        private void SendEventToHost(string eventName)
        {
            try
            {
                if (_gem.EquipmentModel != null)
                {
                    ArrayList lstCeid = _gem.GetAllEnabledEvents();

                    if (!lstCeid.Contains(eventName))
                        return;
                    SECsMessage s6f11 = ServiceManager.DataCollection.EventReportSend(eventName);
                    lock (_locker)
                    {
                        _gem.Send(s6f11);
                        Thread.Sleep(50);
                    }
                }
            }
            catch (Exception ex)
            {
                FACallBack.PostLog("FA", "SendEvent Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Sets an enabled alarm or logs the unknown name, logs the attempt either way, then sleeps
        /// 500 ms, which also delays the monitor loop when called from there.
        /// </summary>
        public void SetAlarm(string alarmTag)
        {
            ArrayList alarmList = _gem.GetAllEnabledAlarms();
            if (alarmList.Contains(alarmTag))
            {
                _gem.SetAlarm(alarmTag);
            }
            else
            {
                FACallBack.PostLog("FA", string.Format("sendAlarm failed,not find:{0}", alarmTag));
            }
            FACallBack.PostLog("FA", string.Format("FA3SetAlarm--{0}.", alarmTag));
            Thread.Sleep(500);
        }
        #region PR  Methods

        /// <summary>
        /// Builds an Unsuccessful PRStatus with one error whose text is the enum name with
        /// underscores turned into spaces, for example Parameters improperly specified.
        /// </summary>
        protected void _GetPRStatusForError(ErrorCode errCode, out PRStatus status)
        {
            status = new PRStatus();
            status.ack = PRAck.Unsuccessful;
            E40FA.Status estatus = new E40FA.Status();
            estatus.errorCode = errCode;
            estatus.errorText = errCode.ToString().Replace('_', ' ');
            status.status.Add(estatus);
        }

        /// <summary>
        /// Applies the same text rule as _GetPRStatusForError for E94 replies.
        /// </summary>
        private ErrorInfo _GetErrorInfo(ErrorCode errorCode)
        {
            return new ErrorInfo() { ErrorCode = errorCode, ErrorText = errorCode.ToString().Replace('_', ' ') };
        }

        /// <summary>
        /// Builds the E40 reply: a data list followed by [ACKA, error list]. Functions 4, 6 and 12
        /// put data as one ReturnCode string, 14 lists PRJOBIDs from an ArrayList, 16 and 26 list
        /// JobIds from an ArrayList, 18 lists JobIds from a string array, and other functions leave
        /// the data list empty. data must match the cast for its function or the cast throws.
        /// </summary>
        private SECsDataItem _CompileReturnItem(int function, object data, PRStatus status)
        {
            SECsDataItem retList = new SECsDataItem(SECsFormat.List);
            SECsDataItem ack, errorResult, returnItem, returnListItem;

            switch (function)
            {
                //<L[1] <A[1] ReturnCode >
                case 4:
                case 6:
                case 12:
                    retList.Add("ReturnCode", (string)data, SECsFormat.ASCII);
                    break;

                //<L[n] <A[n] PRJOBID >                      S16F15
                case 14:
                    ArrayList s15data = (ArrayList)data;
                    foreach (object tempstr in s15data)
                    {
                        retList.Add("PRJOBID", tempstr.ToString());
                    }
                    break;

                //<L[n] <A[n] JobId >                       S16F17
                case 16:
                case 26:
                    ArrayList s1726data = (ArrayList)data;
                    foreach (object tempstr in s1726data)
                    {
                        retList.Add("JobId", tempstr.ToString());
                    }
                    break;

                //<L[n] <A[n] JobId >                       S16F19
                case 18:
                    string[] s19data = (string[])data;
                    retList = new SECsDataItem(SECsFormat.List);
                    foreach (object tempstr in s19data)
                    {
                        retList.Add("JobId", tempstr.ToString());
                    }
                    break;

            }

            // ACKA is true only for PRAck.Successful.
            ack = new SECsDataItem(SECsFormat.Boolean);
            ack.Name = "ACKA";

            if (status.ack == PRAck.Successful)
                ack.Value = true;
            else
                ack.Value = false;

            //errorList
            SECsDataItem errorList = new SECsDataItem(SECsFormat.List);
            if (status.status != null)
            {
                foreach (E40FA.Status temp in status.status)
                {
                    SECsDataItem error = new SECsDataItem(SECsFormat.List);
                    error.Add("ERRCODE", temp.errorCode, SECsFormat.UInt4);
                    error.Add("ERRTEXT", temp.errorText, SECsFormat.ASCII);
                    errorList.Add(error);
                }
            }

            //errorResult
            errorResult = new SECsDataItem(SECsFormat.List);
            errorResult.Add(ack);
            errorResult.Add(errorList);

            //return Item
            returnItem = new SECsDataItem(SECsFormat.List);
            returnItem.Add(retList);
            returnItem.Add(errorResult);

            // Function 24 receives only the ACKA and error part, without the data list.
            if (function == 24)
                return errorResult;
            return returnItem;
        }

        /// <summary>
        /// Virtual creation hook for S16F11; the base only returns a new PRStatus, so the reply
        /// carries its default ack and no errors.
        /// </summary>
        public virtual void PRJobCreateEnh(string PRJobID, PRMtlType PRMaterialType, PRMtlName[] PRMtlNameList, PRRecipe PRRec, bool PRStartMethod, int[] PRPauseEvent, out PRStatus E40Status)
        {
            E40Status = new PRStatus();
        }

        public virtual void PRJobCreate(string PRJobID, PRMtlType PRMaterialType, PRMtlName[] PRMtlNameList, PRRecipe PRRec, bool PRStartMethod, out PRStatus E40Status)
        {
            E40Status = new PRStatus();
        }

        /// <summary>
        /// The base returns an empty ID list and a default status, so S16F16 lists no IDs.
        /// </summary>
        public virtual void PRJobMultiCreate(PRJobMultiSpec[] PRJobsSpec, out ArrayList PRJobID, out PRStatus Status)
        {
            PRJobID = new ArrayList();
            Status = new PRStatus();
        }
        #endregion

        #region E94
        /// <summary>
        /// The base returns an empty string as the first reply item and a default status.
        /// </summary>
        public virtual string CJCreate(AttrSettingList attrSettingList, out E94FA.Status Status)
        {
            Status = new E94FA.Status();
            return "";
        }
        #endregion
        #region Update Data Variables or Status Variables
        /// <summary>
        /// The lock covers only reading or replacing the reference; calls made on the returned
        /// dictionary run outside it.
        /// </summary>
        public ThreadSafeDictionary<string, E40ProcessJob> FAProcessJobs
        {
            get
            {
                lock (_lockerPJ)
                {
                    return m_ProcessJobList;
                }
            }
            set
            {
                lock (_lockerPJ)
                {
                    m_ProcessJobList = value;
                }
            }
        }

        public ThreadSafeDictionary<string, E94ControlJob> FAControlJobs
        {
            get
            {
                lock (_lockerCJ)
                {
                    return m_ControlJobList;
                }
            }
            set
            {
                lock (_lockerCJ)
                {
                    m_ControlJobList = value;
                }
            }
        }

        #region Max
        /// <summary>
        /// Queue limits are read from FACallBack each time they are used.
        /// </summary>
        public int PRJobMaxSpace { get => FACallBack.MaxPRJobSpace; }
        public int CtrJobMaxSpace { get => FACallBack.MaxCtrJobSpace; }
        #endregion

        #region Valid =maxJob -jobQueue

        /// <summary>
        /// Free slots are max minus current count, without clamping: a maximum of 10 with 12 jobs
        /// gives -2.
        /// </summary>
        protected int m_PRJobValidSpace { get => PRJobMaxSpace - FAProcessJobs.Count; }
        protected int m_CtrJobValidSpace { get => CtrJobMaxSpace - FAControlJobs.Count; }



        #endregion

        #endregion
        #region job queue
        /// <summary>
        /// Live lists are returned by reference, so callers' edits change the host's own queues.
        /// </summary>
        public LinkedList<string> CTRLJOBQUEUE { get => CtrlJobQueue; }
        public LinkedList<string> PRJobQueue { get => m_PrJobQueue; }



        /// <summary>
        /// Appends value to dataItem as one item shaped by its runtime type: status types become
        /// [ack, error list], AttrSettingList a list of name/value pairs, arrays a list, and
        /// scalars one item with a format picked from the TypeCode. value must not be null, because
        /// GetType is called on it first.
        /// </summary>
        public bool AddValue(object value, ref SECsDataItem dataItem)
        {
            bool isSuccess = true;
            SECsDataItem item = new SECsDataItem(SECsFormat.List);

            SECsFormat format = SECsFormat.Unknown;

            if (value.GetType() == typeof(E94FA.Status))
            {
                E94FA.Status objStatus = (E94FA.Status)value;
                SECsDataItem child = new SECsDataItem(SECsFormat.List);
                // E94 status: OBJACK as UInt1, then one [ErrCode, ErrText] list per error.
                child.Add("OBJACK", (uint)(int)objStatus.ackCode, SECsFormat.UInt1);
                child.AddList();
                for (int index = 0; index < objStatus.errorInfo.Count; index++)
                {
                    SECsDataItem child1 = new SECsDataItem(SECsFormat.List);
                    child1.Add("ErrCode", (uint)(int)objStatus.errorInfo[index].ErrorCode, SECsFormat.UInt4);
                    child1.Add("ErrText", objStatus.errorInfo[index].ErrorText, SECsFormat.ASCII);
                    child[1].Add(child1);
                }
                dataItem.Add(child);
                return true;
            }
            else if (value.GetType() == typeof(RcmdStatus))
            {
                RcmdStatus statusObj = (RcmdStatus)value;
                SECsDataItem child = new SECsDataItem(SECsFormat.List);
                child.Add("OBJACK", (uint)(int)statusObj.ack, SECsFormat.UInt1);
                child.AddList();
                // statusList may be null, in which case the error list stays empty.
                if (statusObj.statusList != null)
                {
                    for (int index = 0; index < statusObj.statusList.Count; index++)
                    {
                        SECsDataItem child1 = new SECsDataItem(SECsFormat.List);
                        child1.Add("ErrCode", (int)statusObj.statusList[index].errorCode, SECsFormat.UInt4);
                        child1.Add("ErrText", statusObj.statusList[index].errorText, SECsFormat.ASCII);
                        child[1].Add(child1);
                    }
                }
                dataItem.Add(child);
                return true;
            }
            else if (value.GetType() == typeof(AttrSettingList))
            {
                // Each attribute value must already be a SECsDataItem; it is added right after its
                // name.
                AttrSettingList attr = (AttrSettingList)value;
                foreach (string keyname in attr.Keys)
                {
                    SECsDataItem attrerror = new SECsDataItem(SECsFormat.List);
                    attrerror.Add("AttributeName", keyname, SECsFormat.ASCII);
                    attrerror.Add((SECsDataItem)attr[keyname]);//ErrorItem
                    item.Add(attrerror);
                }
                dataItem.Add(item);
                return true;
            }
            else
            {
                // Array elements are added under the name NewItem without an explicit format.
                if (value.GetType().IsArray) // Check if value's type is array
                {
                    item.Format = SECsFormat.List;
                    foreach (object item2 in (Array)value)
                    {
                        item.Add("NewItem", item2);
                    }
                }
                else
                {
                    switch (Type.GetTypeCode(value.GetType()))
                    {
                        case System.TypeCode.Boolean:
                            format = SECsFormat.Boolean;
                            break;
                        case System.TypeCode.Byte:
                            format = SECsFormat.UInt1;
                            break;
                        case System.TypeCode.Char:
                            format = SECsFormat.ASCII;
                            break;
                        case System.TypeCode.Double:
                            format = SECsFormat.Double;
                            break;
                        case System.TypeCode.Int16:
                            format = SECsFormat.Int2;
                            break;
                        case System.TypeCode.Int32:
                            // Enums backed by int are sent as UInt1, other ints as Int4.
                            if (value.GetType().IsEnum)
                                format = SECsFormat.UInt1;
                            else
                                format = SECsFormat.Int4;
                            break;
                        case System.TypeCode.Int64:
                            format = SECsFormat.Int8;
                            break;
                        case System.TypeCode.String:
                            format = SECsFormat.ASCII;
                            break;
                        case System.TypeCode.UInt16:
                            format = SECsFormat.UInt2;
                            break;
                        case System.TypeCode.UInt32:
                            format = SECsFormat.UInt4;
                            break;
                        case System.TypeCode.UInt64:
                            format = SECsFormat.UInt8;
                            break;
                        case System.TypeCode.SByte:
                            format = SECsFormat.Byte;
                            break;
                        case System.TypeCode.Single:
                            format = SECsFormat.Float;
                            break;
                        // Decimal and DateTime both get Int8, with the original object kept as the
                        // value.
                        case System.TypeCode.Decimal:
                            format = SECsFormat.Int8;
                            break;
                        case System.TypeCode.DateTime:
                            format = SECsFormat.Int8;
                            break;
                        case System.TypeCode.Object:
                            format = SECsFormat.List;
                            break;
                        default:
                            isSuccess = false;
                            break;
                    }

                    item.Format = format;
                    item.Value = value;
                }
                dataItem.Add(item);
                return true;
            }
        }

        /// <summary>
        /// E94 reply from an explicit ack and one error: an ACK boolean item, then ERRCODE as UInt1
        /// and ERRTEXT as ASCII.
        /// </summary>
        public SECsDataItem _CompileS16F28ReturnItem(OBJACK ackCode, ErrorInfo info)
        {
            SECsDataItem dataReturn = new SECsDataItem();
            if (ackCode == OBJACK.SUCCESS)
                dataReturn.Add("ACK", true);
            else dataReturn.Add("ACK", false);
            SECsDataItem errDataReturn = new SECsDataItem();
            errDataReturn.Add("ERRCODE", info.ErrorCode, SECsFormat.UInt1);
            errDataReturn.Add("ERRTEXT", info.ErrorText, SECsFormat.ASCII);

            SECsDataItem returnItem = new SECsDataItem();
            returnItem.Add(dataReturn);
            returnItem.Add(errDataReturn);
            return returnItem;
        }

        /// <summary>
        /// Builds the E94 reply from a job's status; only the first error is sent, with ERRCODE as
        /// UInt2, and with no errors the error part is an empty list.
        /// </summary>
        public SECsDataItem _CompileS16F28ReturnItem(E94FA.Status status)
        {
            SECsDataItem dataReturn = new SECsDataItem();
            if (status.ackCode == OBJACK.SUCCESS)
                dataReturn.Add("ACK", true);
            else dataReturn.Add("ACK", false);
            SECsDataItem errDataReturn = new SECsDataItem();
            if (status.errorInfo.Count > 0)
            {
                errDataReturn.Add("ERRCODE", status.errorInfo[0].ErrorCode, SECsFormat.UInt2);
                errDataReturn.Add("ERRTEXT", status.errorInfo[0].ErrorText);
            }
            else errDataReturn.Format = SECsFormat.List;

            SECsDataItem returnItem = new SECsDataItem();
            returnItem.Add(dataReturn);
            returnItem.Add(errDataReturn);
            return returnItem;
        }

        /// <summary>
        /// CM error status: ack Invalid_command plus one error carrying the readable enum text.
        /// </summary>
        private void _GetCMStatusForError(ErrorCode errCode, out CMStatus status)
        {
            status = new CMStatus();
            status.ack = CMAcknowledge.Invalid_command;
            ErrorStatus eStatus = new ErrorStatus();
            eStatus.errorCode = errCode;
            eStatus.errorText = errCode.ToString().Replace('_', ' ');
            status.statusList.Add(eStatus);
        }
        /// <summary>
        /// Builds the E87 reply as [ACK UInt1, error list]. Only functions 17, 25, 27, 29 and 31
        /// copy errors into the list; other functions send an empty list whatever the status holds.
        /// </summary>
        private SECsDataItem _CompileReturnItem(int function, object data, CMStatus status)
        {
            SECsDataItem retList = new SECsDataItem(SECsFormat.List);
            SECsDataItem ListStatus = new SECsDataItem(SECsFormat.List);

            switch (function)
            {
                //S3F18
                case 17:
                case 25:
                case 27:
                case 29:
                case 31:
                    // ERRCODE goes out as UInt4 of the enum's integer value.
                    if (status.statusList != null && status.statusList.Count > 0)
                    {
                        foreach (ErrorStatus temp in status.statusList)
                        {
                            SECsDataItem iStatus = new SECsDataItem(SECsFormat.List);
                            iStatus.Add("ERRCODE", Convert.ToInt32(temp.errorCode), SECsFormat.UInt4);
                            iStatus.Add("ERRTEXT", temp.errorText.ToString(), SECsFormat.ASCII);
                            ListStatus.Add(iStatus);
                        }
                    }
                    break;
                //S3F26
                case 26:
                    break;
                //S3F28
                case 28:
                    break;
                case 30:
                    break;
            }

            retList.Add("ACK", (int)status.ack, SECsFormat.UInt1);
            retList.Add(ListStatus);
            return retList;
        }
        #endregion
    }
}
