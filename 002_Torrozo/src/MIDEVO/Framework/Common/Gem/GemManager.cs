/*
 * Bridges the equipment's runtime data and operations to a SECS/GEM host through one Kxware
 * Equipment object. Initialize first publishes the GEM state to the data center and registers
 * front-end operations, then builds the Equipment from Gem.exml, wires its alarm, event, message
 * and remote-command callbacks, and enables GEM in online-local mode. Host remote commands are
 * screened by connection and control state, checked against polled runtime status, and turned into
 * operations such as job creation, start, abort, module online or offline, and carrier mapping.
 * Callbacks append to bounded text logs and lists that the front end reads through subscriptions,
 * and a periodic job copies recorded data values into GEM data variables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using Torrozo.Common.Util;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Routine;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.Util;
using Kxware.Common;
using Kxware.ToolAutomation;
using SciChart.Core.Extensions;
using Torrozo.Core.Common;
using Kxware.ToolAutomation.Capabilities;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.Alarms;
using Kxware.Connectivity.Remoting;
using log4net;
using Kxware.Automation.Secs;

namespace MIDEVO.Framework.Common.Gem
{
    /// <summary>
    /// Reached as a process-wide singleton, so the subscriptions, operation handlers and Equipment
    /// callbacks registered by Initialize all close over this one instance and share its fields.
    /// </summary>
    public class GemManager : Singleton<GemManager>
    {
        /// <summary>
        /// Stays null when Initialize returns early because Gem.Enable is false, or when setup
        /// throws; members that use the null-conditional operator then yield null or do nothing.
        /// </summary>
        private Kxware.ToolAutomation.Equipment _equipment = null;
        private PeriodicJob _monitorJob;
        /// <summary>
        /// Holds the job ID generated by a CREATE-JOB that has no CarrierID parameter, so a later
        /// START without a JobID parameter can start that same job; it stays empty until such a job
        /// is created.
        /// </summary>
        private string JobID = "";

        /// <summary>
        /// Tray names whose coating values are stored in GEM variables named after them; it is
        /// assigned only in Initialize after the Equipment is built, and UpdateCoating and
        /// GrowCoating reject any tray name not in it.
        /// </summary>
        public List<string> CoatingNameList;

        /// <summary>
        /// Set by PP-SELECT to the host PPID with the "Sequence\" prefix and ".seq" suffix removed,
        /// then reused as the single sequence of a CREATE-JOB that carries no CarrierID.
        /// </summary>
        public string PPIDNoExtension { get; set; }
        #region 生产相关参数

        /// <summary>
        /// The six per-cassette values are written by a CREATE-JOB for CassAL or CassAR and
        /// published under GEM.* keys so they can be reported back to the host.
        /// </summary>
        public string PPID_CassAL { get; set; }
        public string PPID_CassAR { get; set; }
        public string LotID_CassAL { get; set; }
        public string LotID_CassAR { get; set; }
        public string SelectSlotID_CassAL { get; set; }
        public string SelectSlotID_CassAR { get; set; }

        /// <summary>
        /// Set by PP-SELECT together with PPIDNoExtension and used as the lot of a CREATE-JOB
        /// without CarrierID.
        /// </summary>
        public string LotID { get; set; }
        /// <summary>
        /// Polled from the data center on every read, so two reads inside one command can see
        /// different values; the remote-command checks compare it with "AutoIdle" and
        /// "AutoRunning".
        /// </summary>
        private string RtStatus => DATA.Poll("Rt.Status").ToString();

        /// <summary>
        /// Each of these flags polls its key afresh and parses the text with bool.Parse, which
        /// throws on anything other than true or false in any letter case; inside
        /// OnReceivedRemoteCommand such an exception ends in a CantDoNow reply.
        /// </summary>
        private bool SystemIsOnline => bool.Parse(DATA.Poll("System.IsOnline").ToString());
        private bool LoadLockIsOnline => bool.Parse(DATA.Poll("LoadLock.IsOnline").ToString());
        private bool CassALIsOnline => bool.Parse(DATA.Poll("CassAL.IsOnline").ToString());
        private bool CassARIsOnline => bool.Parse(DATA.Poll("CassAR.IsOnline").ToString());
        private bool CassBLIsOnline => bool.Parse(DATA.Poll("CassBL.IsOnline").ToString());

        #endregion
        #region 前端需要的参数

        /// <summary>
        /// GEM实例    
        /// </summary>
        public Kxware.ToolAutomation.Equipment Equipment => _equipment;
        /// <summary>
        /// 连接状态
        /// </summary>
        public string CommunicationState => _equipment?.GetCommunicationState().ToString();
        /// <summary>
        /// 控制模式
        /// </summary>
        public string ControlMode => _equipment?.GetControlState().ToString();
        /// <summary>
        /// Sequence Recipe文件内容
        /// </summary>
        public string SequenceRecipeContent { get; set; }
        /// <summary>
        /// Sequence Recipe文件名列表
        /// </summary>
        public List<string> SequenceRecipeNameList => _equipment?.GetRecipeList(_equipment?.MasterConnectionName);
        /// <summary>
        /// 变量列表
        /// </summary>
        public List<Kxware.Connectivity.Remoting.VariableData> VariableList => _equipment?.GetVariables()?.Select(p => new Kxware.Connectivity.Remoting.VariableData()
        {
            ConnectionName = p.ConnectionName,
            SmlValue = p.GetSecsValue().ToSML(SmlFormat.OneLine),
            Default = p.Default?.ToString(),
            Description = p.Description,
            HostVisible = p.HostVisible,
            Id = p.Id,
            IsCommonVariable = p.IsCommonVariable,
            LimitEventName = p.LimitEvent?.Name,
            Name = p.Name,
            Max = p.Max?.ToString(),
            Min = p.Min?.ToString(),
            Persistent = p.Persistent,
            Unit = p.Unit,
            VariableType = p.VariableType
        }).ToList();
        /// <summary>
        /// Host收到的最新消息
        /// </summary>
        public string RecvMsgFromHost { get; set; }
        /// <summary>
        /// 事件列表
        /// </summary>
        public List<Kxware.Connectivity.Remoting.EventData> EventList => _equipment?.GetEvents()?.Select(p => new Kxware.Connectivity.Remoting.EventData()
        {
            EventName = p.Name,
            EventId = p.Id,
            Description = p.Description
        }).ToList();
        /// <summary>
        /// 事件信息列表(包括触发时间、事件名、关联数据)
        /// </summary>
        public List<string> EventInfoList { get; set; } = new List<string>();
        /// <summary>
        /// 报警列表
        /// </summary>
        public List<Kxware.Connectivity.Remoting.AlarmData> AlarmList => _equipment?.GetAlarms()?.Select(p => new Kxware.Connectivity.Remoting.AlarmData()
        {
            Name = p.Name,
            AlarmID = p.ALID,
            ALCD = p.ALCD,
            AlarmText = p.ALTX,
            Description = p.Description
        }).ToList();
        /// <summary>
        /// 报警信息列表(包括ID和报警0000)
        /// </summary>
        public List<string> AlarmInfoList { get; set; } = new List<string>();
        /// <summary>
        /// 程序日志
        /// </summary>
        public string ProgramLog { get; set; }
        /// <summary>
        /// SECS通讯日志
        /// </summary>
        public string SecsLog { get; set; }
        #endregion
        /// <summary>
        /// Call once at startup; the order of steps inside matters, as the comments below describe.
        /// </summary>
        public void Initialize()
        {
            // Any exception in setup is logged and swallowed, so the singleton may be left with
            // subscriptions but no Equipment, or with a partly wired Equipment.
            try
            {
                // Each subscription stores a getter rather than a value, so the data center reads
                // the current field or property each time; the list getters re-project the
                // Equipment's variables, events and alarms on every read.
                DATA.Subscribe("GEM.CommunicationState", () => CommunicationState, SubscriptionAttribute.FLAG.SaveDB);                   //连接状态
                DATA.Subscribe("GEM.ControlMode", () => ControlMode, SubscriptionAttribute.FLAG.SaveDB);                                //控制模式
                DATA.Subscribe("GEM.VariableList", () => VariableList, SubscriptionAttribute.FLAG.SaveDB);                              //变量列表
                DATA.Subscribe("GEM.EventList", () => EventList, SubscriptionAttribute.FLAG.SaveDB);                                    //事件列表
                DATA.Subscribe("GEM.EventInfoList", () => EventInfoList, SubscriptionAttribute.FLAG.SaveDB);                            //事件信息列表
                DATA.Subscribe("GEM.AlarmList", () => AlarmList, SubscriptionAttribute.FLAG.SaveDB);                                    //报警列表
                DATA.Subscribe("GEM.AlarmInfoList", () => AlarmInfoList, SubscriptionAttribute.FLAG.SaveDB);                            //报警信息列表
                DATA.Subscribe("GEM.SequenceRecipeNameList", () => SequenceRecipeNameList, SubscriptionAttribute.FLAG.SaveDB);          //Sequence Recipe文件名列表
                DATA.Subscribe("GEM.SequenceRecipeContent", () => SequenceRecipeContent, SubscriptionAttribute.FLAG.SaveDB);            //Sequence Recipe文件内容
                DATA.Subscribe("GEM.RecvMsgFromHost", () => RecvMsgFromHost, SubscriptionAttribute.FLAG.SaveDB);                        //接收来自HOST的最新消息
                DATA.Subscribe("GEM.ProgramLog", () => ProgramLog, SubscriptionAttribute.FLAG.SaveDB);                                  //程序日志
                DATA.Subscribe("GEM.SecsLog", () => SecsLog, SubscriptionAttribute.FLAG.SaveDB);                                        //SECS通讯日志
                DATA.Subscribe("GEM.PPID", () => PPIDNoExtension, SubscriptionAttribute.FLAG.SaveDB);                                  //回写给HOST的PPID
                DATA.Subscribe("GEM.LotID", () => LotID, SubscriptionAttribute.FLAG.SaveDB);                                            //回写给HOST的LotID
                DATA.Subscribe("GEM.PPID_CassAL", () => PPID_CassAL, SubscriptionAttribute.FLAG.SaveDB);
                DATA.Subscribe("GEM.LotID_CassAL", () => LotID_CassAL, SubscriptionAttribute.FLAG.SaveDB);
                DATA.Subscribe("GEM.PPID_CassAR", () => PPID_CassAR, SubscriptionAttribute.FLAG.SaveDB);
                DATA.Subscribe("GEM.LotID_CassAR", () => LotID_CassAR, SubscriptionAttribute.FLAG.SaveDB);
                DATA.Subscribe("GEM.SelectSlotID_CassAL", () => SelectSlotID_CassAL, SubscriptionAttribute.FLAG.SaveDB);
                DATA.Subscribe("GEM.SelectSlotID_CassAR", () => SelectSlotID_CassAR, SubscriptionAttribute.FLAG.SaveDB);

                // Operations are registered before the Gem.Enable check, so the front end's
                // commands and keys exist even when GEM is switched off and _equipment stays null.
                OP.Subscribe("GEM_SetSoftwareVersion", (string cmd, object[] args) =>
                {
                    return SetSoftwareVersion((string)args[0]);     //设置软件版本
                });

                OP.Subscribe("GEM_SetEnable", (string cmd, object[] args) =>
                {
                    return SetEnable((bool)args[0]);                //设置Gem开关
                });
                OP.Subscribe("GEM_SetControlMode", (string cmd, object[] args) =>
                {
                    return SetControlMode(args[0].ToString());      //本地/通讯模式
                });
                OP.Subscribe("GEM_SelectSequenceRecipeChanged", (string cmd, object[] args) =>
                {
                    return SelectSequenceRecipeChanged(args[0].ToString());     //Sequence Recipe改变
                });
                OP.Subscribe("GEM_TerminalMessageConfirm", (string cmd, object[] args) =>
                {
                    return TerminalMessageConfirm();                             //确认信息来自HOST
                });
                OP.Subscribe("GEM_SendMessageToHost", (string cmd, object[] args) =>
                {
                    return SendMessageToHost(args[0].ToString());                //向HOST发送信息
                });
                OP.Subscribe("GEM_ClearProgramLog", (string cmd, object[] args) =>
                {
                    return ClearProgramLog();                                   //清空程序日志
                });
                OP.Subscribe("GEM_ClearSecsLog", (string cmd, object[] args) =>
                {
                    return ClearSecsLog();                                      //清空通讯日志
                });
                OP.Subscribe("GEM_ClearAllAlarm", (string cmd, object[] args) =>
                {
                    return ClearAllAlarm();                                     //清除整机报警
                });
                OP.Subscribe("GEM_ClearModuleAlarm", (string cmd, object[] args) =>
                {
                    return ClearModuleAlarm(args[0].ToString());                //清除单个模组报警
                });
                OP.Subscribe("GEM_PPChange",(string cmd,object[] args) =>
                {
                    return PPChange(args);                                      //配方切换事件
                });
                OP.Subscribe("GEM_UpdateCoating", (string cmd, object[] args) =>
                {
                    return UpdateCoating(args);                                 //更新托盘镀层厚度
                });
                OP.Subscribe("GEM_GrowCoating", (string cmd, object[] args) =>
                {
                    return GrowCoating(args);                                   //累加托盘镀层厚度
                });

                // With GEM disabled the method stops here: no Equipment, no coating list and no
                // monitor job are created.
                if (!SC.GetValue<bool>("Gem.Enable", false))
                {
                    return;
                }

                string equipmentName = SC.GetStringValue("System.EquipmentName");
                int equipNo = SC.GetValue<int>("System.EquipmentNo", 0);

                // The equipment model is loaded from Gem.exml in the config directory before any
                // SetValue call, since those calls write variables that the model defines.
                _equipment = new Kxware.ToolAutomation.Equipment("SicEquipment");

                _equipment.Initialize(PathManager.GetCfgDir() + "Gem.exml");
                _equipment.SetValue("MDLN", "Sic");                                 //控制器型号
                _equipment.SetValue("Manufacturer", "Talrolor");                   //制造商
                _equipment.SetValue("EqpModel", equipmentName);                     //机器型号 
                _equipment.SetValue("EqpSerialNum", equipNo.ToString());            //机器序列号
                _equipment.SetValue("PPDirectory", @".\Recipes");            //配方目录
                // Both sequence and recipe file extensions are listed, comma separated, so recipe
                // listing covers the two kinds of file in the Recipes directory.
                _equipment.SetValue("PPFileExtension", @"seq,rcp");                             //配方扩展名
                _equipment.SetValue("PPFormat", 1);                                //配方格式,0 for CXD, 1 for SML file

                // Callbacks are attached before GemEnable and OnlineLocal below, so alarms, events
                // and SECS traffic produced while the link comes up are already captured in the
                // logs.
                _equipment.AlarmSET += AlarmSET;
                _equipment.AlarmCLEAR += AlarmCLEAR;
                _equipment.TerminalMessageReceived += TerminalMessageReceived;      //Message From HOST
                // Every host command shares one handler, which dispatches on the command name; a
                // command string not registered here never reaches it.
                _equipment.RegisterRemoteCommandHandler("GO-LOCAL", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("GO-REMOTE", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("PP-SELECT", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("CREATE-JOB", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("START", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("ABORT", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("STOP", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("Online", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("Offline", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("CreateWafer", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("CreateTray", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("DeleteWafer", OnReceivedRemoteCommand);
                _equipment.RegisterRemoteCommandHandler("DeleteTray", OnReceivedRemoteCommand);

                _equipment.RegisterRemoteCommandHandler("Mapping", OnReceivedRemoteCommand);
                _equipment.EventTriggered += EventTriggered;                        //事件响应
                _equipment.DataMessageSent += DataMessageSent;
                _equipment.DataMessageReceived += DataMessageReceived;
                // Subscribes to the library's global log, so messages from any Kxware source, not
                // only this Equipment, can end up in ProgramLog.
                Kxware.Common.Log.NewMessage += Log_NewMessage;

                // Registers a custom handler for stream 7, function 7, replacing whatever reply
                // the library would give for that message on its own.
                _equipment.RegisterMessageHandler(7, 7, HandleS7F7);

                // Only host-visible equipment constants get the change callback, as those are the
                // values the host can download.
                var variables = _equipment.GetVariables().FindAll(p => p.HostVisible && p.VariableType == VariableType.EquipmentConstant);
                variables.ForEach(v =>
                {
                    v.AdvancedValueChanged += Variable_AdvancedValueChanged;
                });

                // GEM is enabled and then put online-local on the master connection, so host
                // remote commands are refused (CantDoNow) until the state becomes Remote through
                // GO-REMOTE or SetControlMode.
                _equipment.GemEnable();
                _equipment.OnlineLocal(_equipment.MasterConnectionName);

                // The coating list must exist before GetCoating and before any GEM_UpdateCoating
                // or GEM_GrowCoating call, since both look up tray names in it.
                CoatingNameList = new List<string>() { "A1", "A2", "A3", "A4", "A5", "A6", "A7", "A8", "B1", "B2", "B3", "B4", "B5", "B6", "B7", "B8" };
                GetCoating();

                // Started last, once the Equipment and its variables are ready, because each
                // Monitor pass writes data variables into the Equipment.
                _monitorJob = new PeriodicJob(1000, Monitor, "GEM_Monitor", true, true);
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Loads the latest stored coating values for each tray from the database into the GEM
        /// variables; a tray with no rows keeps its current values.
        /// </summary>
        public void GetCoating()
        {
            try
            {
                foreach (string trayName in CoatingNameList)
                {
                    // Single quotes in the tray name are doubled to follow SQL literal rules, and
                    // rows are sorted newest first so Rows[0] is the latest record for that tray.
                    string sql = "select * from tray_thickness_main where tray_number = '" + trayName.Replace("'", "''") + "' order by create_time desc";
                    DataSet dataSet = DB.ExecuteDataSet(sql);
                    if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count != 0)
                    {
                        // Both columns are parsed with double.Parse; a null or non-numeric value
                        // throws, is logged below, and stops the loop, so later trays in the list
                        // are not loaded.
                        double coatingThickness = double.Parse(dataSet.Tables[0].Rows[0]["tray_coating_thickness"].ToString());
                        double maxThickness = double.Parse(dataSet.Tables[0].Rows[0]["tray_max_thickness"].ToString());
                        UpdateCoating(new object[] { trayName, coatingThickness, maxThickness });
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Expects args as tray name, coating thickness and maximum thickness; for tray "A1" it
        /// writes variables "A1Coating" and "A1CoatingMax", and it returns false without writing
        /// for a name not in CoatingNameList.
        /// </summary>
        public bool UpdateCoating(params object[] args)
        {
            string trayName = args[0].ToString();
            object coating = args[1];
            object coatingMax = args[2];
            if (CoatingNameList.Contains(trayName))
            {
                _equipment?.SetValue(trayName + "Coating", coating);
                _equipment?.SetValue(trayName + "CoatingMax", coatingMax);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a growth value to a tray's stored coating: with "A1Coating" at 12.5 and args {
        /// "A1", 0.3 } the variable becomes 12.8; the maximum is left unchanged.
        /// </summary>
        public bool GrowCoating(params object[] args)
        {
            string trayName = args[0].ToString();
            // The growth is parsed from its string form, so any numeric type or numeric text is
            // accepted, while non-numeric input throws before the tray name is checked.
            double growth = double.Parse(args[1].ToString());
            if (CoatingNameList.Contains(trayName))
            {
                // The current value is read back through the Equipment and parsed as a double
                // before the sum is written.
                double current = double.Parse(_equipment.GetValue(trayName + "Coating", 0).ToString());
                _equipment?.SetValue(trayName + "Coating", current + growth);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called for host-visible equipment constants; it only tests whether the change came from
        /// the host.
        /// </summary>
        private void Variable_AdvancedValueChanged(Variable variable, SecsValue oldValue, SecsValue newValue, Kxware.ToolAutomation.enumSource source)
        {
            if (source == enumSource.Host)
            {
                //下载变量来自HOST
            }
        }

        /// <summary>
        /// Answers the host's stream 7, function 7 request with a two-item list holding an unsigned
        /// 4-byte 0 and a boolean true, sent on the master connection.
        /// </summary>
        private void HandleS7F7(DataMessage message)
        {
            // The cast assumes the message body is one ASCII item; any other body shape throws an
            // InvalidCastException.
            SecsAscii value = (SecsAscii)message.Body;

            string recipeName = value.GetValueAsString();
            Kxware.Common.Log.Info("GEM", "Received S7F7:\r\n" + message.ToSML());

            ReplyMessage replyS7F8 = new ReplyMessage(message);
            SecsList data = new SecsList();
            data.AddChild(new SecsU4(0));
            data.AddChild(new SecsBoolean(true));
            replyS7F8.Body = data;
            _equipment?.SendMessage(_equipment.MasterConnectionName, replyS7F8);
        }
        /// <summary>
        /// Reads a file name and file source from the first two items of a list body and replies
        /// with a binary 0; a body that is not a list with at least two items throws.
        /// </summary>
        private void HandleS7F65(DataMessage message)
        {
            SecsList value = (SecsList)message.Body;
            string fileName = value[0].GetValueAsString();
            string fileSource = value[1].GetValueAsString();

            ReplyMessage replyS7F66 = new ReplyMessage(message);
            replyS7F66.Body = new SecsBinary(0);
            _equipment.SendMessage(_equipment.MasterConnectionName, replyS7F66);
        }

        /// <summary>
        /// Builds a stream 99, function 1 message whose body is the text "SMIFReady" followed by an
        /// empty list and sends it on the master connection.
        /// </summary>
        private void SendCustomMessage()
        {
            DataMessage message = new DataMessage(99, 1, true);
            SecsList data = new SecsList();
            data.AddChild(new SecsAscii("SMIFReady"));
            data.AddChild(new SecsList());
            message.Body = data;
            _equipment.SendMessage(_equipment.MasterConnectionName, message);
        }

        /// <summary>
        /// The periodic job's callback: it returns true when the pass completes and false when an
        /// exception escapes SetXmlValue, after logging it to both the Kxware log and the program
        /// log.
        /// </summary>
        private bool Monitor()
        {
            try
            {
                //设置Xml中变量
                SetXmlValue();
                return true;
            }
            catch (Exception ex)
            {
                Kxware.Common.Log.Error(ex.Source, ex.Message, ex);
                LOG.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// For every GEM data variable whose name matches a key in the data manager's recorder
        /// list, invokes that key's getter and writes the result; variables of other types or with
        /// no matching key are left alone.
        /// </summary>
        private void SetXmlValue()
        {
            try
            {
                // The recorder list is fetched once per pass, so all variables in a pass are read
                // through the same dictionary.
                var xmlVarList = DataManager.Instance.GetDBRecorderList();
                foreach (var variable in _equipment.GetVariables())
                {
                    if (variable.VariableType == VariableType.DataVariable)
                    {
                        if (xmlVarList.ContainsKey(variable.Name))
                        {
                            // A getter that throws aborts the rest of this pass, but the exception
                            // is caught here, so Monitor still returns true and the next pass
                            // starts over.
                            _equipment?.SetValue(variable.Name, xmlVarList[variable.Name].Invoke());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
            }

        }

        /// <summary>
        /// Writes every recorded value of type bool, double, float, int, ushort, short, long or
        /// string to the GEM variable with the same key, skipping nulls and any other type.
        /// </summary>
        private void SetValue()
        {
            var varList = DataManager.Instance.GetDBRecorderList();
            foreach (var item in varList)
            {
                object value = item.Value.Invoke();
                if (value == null)
                {
                    continue;
                }
                // The exact runtime type is compared, so enums, decimals, bytes and other types
                // are skipped rather than converted.
                Type type = value.GetType();
                if (type == typeof(bool) ||
                    type == typeof(double) ||
                    type == typeof(float) ||
                    type == typeof(int) ||
                    type == typeof(ushort) ||
                    type == typeof(short) ||
                    type == typeof(long) ||
                    type == typeof(string))
                {
                    _equipment?.SetValue(item.Key, value);
                }
            }
        }

        /// <summary>
        /// Builds GEM data-variable definitions from the recorder list, keeping only non-null
        /// values of the same eight types accepted by SetValue.
        /// </summary>
        private IEnumerable<VariableDefinition> RegisteringVariables()
        {
            List<VariableDefinition> varList = new List<VariableDefinition>();
            int i = 0;
            var recorderList = DataManager.Instance.GetDBRecorderList();    //查询DB数据(MVariable)
            foreach (var item in recorderList)
            {
                object value = item.Value.Invoke();
                if (value == null)
                {
                    continue;
                }
                Type type = value.GetType();

                if (type == typeof(bool) ||
                    type == typeof(double) ||
                    type == typeof(float) ||
                    type == typeof(int) ||
                    type == typeof(ushort) ||
                    type == typeof(short) ||
                    type == typeof(long) ||
                    type == typeof(string))
                {
                    //MES数据
                    ValueFormat valueFormat = ValueFormat.Double;
                    // The format is picked from the value's current runtime type: bool maps to
                    // Boolean, int, long and short to Int64, ushort to UInt64, float to Single and
                    // string to Ascii.
                    if (type == typeof(bool))
                    {
                        valueFormat = ValueFormat.Boolean;
                    }
                    else if (type == typeof(int))
                    {
                        valueFormat = ValueFormat.Int64;
                    }
                    else if (type == typeof(long))
                    {
                        valueFormat = ValueFormat.Int64;
                    }
                    else if (type == typeof(short))
                    {
                        valueFormat = ValueFormat.Int64;
                    }
                    else if (type == typeof(ushort))
                    {
                        valueFormat = ValueFormat.UInt64;
                    }
                    else if (type == typeof(float))
                    {
                        valueFormat = ValueFormat.Single;
                    }
                    else if (type == typeof(double))
                    {
                        valueFormat = ValueFormat.Single;
                    }
                    else if (type == typeof(string))
                    {
                        valueFormat = ValueFormat.Ascii;
                    }
                    // IDs start at 1100000 and the counter advances only for accepted entries, so
                    // the third accepted recorder key gets 1100002 whatever entries were skipped
                    // before it.
                    varList.Add(new VariableDefinition(VariableType.DataVariable, valueFormat, (ulong)1100000 + (uint)i, item.Key, null, null, null, null, null, false, true, "", "*"));
                    i++;
                }
            }
            return varList;
        }

        /// <summary>
        /// Walks the recorder list only to advance a counter and returns the list it created.
        /// </summary>
        private IEnumerable<AlarmDefinition> RegisteringAlarms()
        {
            List<AlarmDefinition> alarmList = new List<AlarmDefinition>();
            int i = 0;
            var varList = DataManager.Instance.GetDBRecorderList();
            foreach (var item in varList)
            {
                i++;
            }


            return alarmList;
        }

        /// <summary>
        /// Records each alarm set on the master connection in AlarmInfoList with the local time,
        /// alarm ID and alarm text; alarms on other connections are ignored.
        /// </summary>
        private void AlarmSET(string equipmentName, string connectionName, ulong alarmID, string alarmName, string altx, AlarmCode alcd, string alarmDescription, string alarmAdditionalInformation, string setEvent, string clearEvent, DateTime occurredTime, Kxware.Common.VariableData[] associatedVariables, DataMessage alarmSecsMessage)
        {
            if (connectionName == _equipment.MasterConnectionName)
            {
                AlarmInfoList.Add(string.Format("{0} 【触发】 ID:{1} {2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), alarmID, altx));
                // Capped at 30 entries: adding the 31st removes the oldest, so the front end
                // always sees the latest 30 set or clear records.
                if (AlarmInfoList.Count > 30)
                {
                    AlarmInfoList.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// Same as AlarmSET but marks the record as a clear; both share the 30-entry list, so sets
        /// and clears stay in the order they arrived.
        /// </summary>
        private void AlarmCLEAR(string equipmentName, string connectionName, ulong alarmID, string alarmName, string altx, AlarmCode alcd, string alarmDescription, string alarmAdditionalInformation, string setEvent, string clearEvent, DateTime occurredTime, Kxware.Common.VariableData[] associatedVariables, DataMessage alarmSecsMessage)
        {
            if (connectionName == _equipment.MasterConnectionName)
            {
                AlarmInfoList.Add(string.Format("{0} 【清除】 ID:{1} {2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), alarmID, altx));
                if (AlarmInfoList.Count > 30)
                {
                    AlarmInfoList.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// Appends each message sent on the master connection to SecsLog as a timestamp with
        /// milliseconds, a direction tag and its SML text.
        /// </summary>
        private void DataMessageSent(string equipmentName, string connectionName, DateTime time, DataMessage message)
        {
            if (connectionName == _equipment.MasterConnectionName)
            {
                string msg = time.ToString("yyyy/MM/dd HH:mm:ss.fff") + " 【发送】\r\n" + message.ToSML() + "\r\n";

                SecsLog += msg;
                // Keeps only the last 3000 characters: with 3500 characters the Substring starts
                // at index 500, which can cut the oldest entry mid-line.
                if (SecsLog.Length > 3000)
                {
                    SecsLog = SecsLog.Substring(SecsLog.Length - 3000);
                }
            }
        }

        /// <summary>
        /// GEM日志
        /// </summary>
        /// <param name="loggingType"></param>
        /// <param name="customizedLogTypeName"></param>
        /// <param name="timeStamp"></param>
        /// <param name="processName"></param>
        /// <param name="threadID"></param>
        /// <param name="source"></param>
        /// <param name="message"></param>
        private void Log_NewMessage(LogType loggingType, string customizedLogTypeName, DateTime timeStamp, string processName, int threadID, string source, string message)
        {
            // Any exception while formatting is caught and logged, so a failure here does not
            // propagate back into the Kxware logger.
            try
            {
                // Log lines about sent or received SECS messages are dropped, as master-connection
                // traffic is kept in SecsLog by the data message callbacks.
                if (message.Contains("SECS MSG Recv") || message.Contains("SECS MSG Sent"))
                {
                    return;
                }
                ProgramLog += string.Format("{0} {1} 线程ID:{2} 内容:{3}\r\n", timeStamp.ToString("yyyy/MM/dd HH:mm:ss,fff"), source, threadID, message);
                // Trimmed the same way as SecsLog, to its last 3000 characters.
                if (ProgramLog.Length > 3000)
                {
                    ProgramLog = ProgramLog.Substring(ProgramLog.Length - 3000);
                }
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
            }

        }

        /// <summary>
        /// Mirror of DataMessageSent for messages received on the master connection, with its own
        /// tag and the same 3000-character trim; errors here are logged instead of thrown.
        /// </summary>
        private void DataMessageReceived(string equipmentName, string connectionName, DateTime time, DataMessage message)
        {
            try
            {
                if (connectionName == _equipment.MasterConnectionName)
                {
                    string msg = time.ToString("yyyy/MM/dd HH:mm:ss.fff") + " 【接受】\r\n" + message.ToSML() + "\r\n";

                    SecsLog += msg;
                    if (SecsLog.Length > 3000)
                    {
                        SecsLog = SecsLog.Substring(SecsLog.Length - 3000);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
            }

        }
        /// <summary>
        /// Adds one line per event on the master connection to EventInfoList, with the local time,
        /// event ID, event name and, when there are any, the associated variables.
        /// </summary>
        private void EventTriggered(string equipmentName, string connectionName, ulong eventID, string eventName, string eventDescription, Kxware.Common.VariableData[] associatedVariables, DataMessage eventSecsMessage)
        {
            try
            {
                if (connectionName == _equipment.MasterConnectionName)
                {
                    string associatedText = "";
                    // Associated variables are written as "name value" pairs in one-line SML
                    // joined by commas; an empty array leaves the text empty rather than printing
                    // a bare label.
                    if (associatedVariables.Length != 0)
                    {
                        associatedText = "关联数据：" + string.Join(",", associatedVariables.Select(p => p.Name + " " + p.Value.ToSML(SmlFormat.OneLine)));
                    }
                    string infoText = string.Format("{0} 编号:{1} 事件名:{2} {3}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), eventID, eventName, associatedText);
                    EventInfoList.Add(infoText);
                    // Capped at 30 entries like AlarmInfoList, dropping the oldest first.
                    if (EventInfoList.Count > 30)
                    {
                        EventInfoList.RemoveAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
            }

        }


        /// <summary>
        /// 处理Host下发命令
        /// </summary>
        /// <param name="connectionName"></param>
        /// <param name="objSpec"></param>
        /// <param name="remoteCommand"></param>
        /// <param name="remoteCommandParameters"></param>
        /// <returns></returns>
        private enumRemoteCommandAckCode OnReceivedRemoteCommand(string connectionName, string objSpec, string remoteCommand, List<RemoteCommandParameter> remoteCommandParameters)
        {
            // Any exception not handled inside a case, such as a missing parameter whose Find
            // returns null, falls to the outer catch and is answered with CantDoNow.
            try
            {
                Kxware.Common.Log.Info("GEM", "Received " + remoteCommand + " command.");

                // Commands arriving on any connection other than the master are refused before the
                // control state is checked.
                if (connectionName != _equipment.MasterConnectionName)
                {
                    return enumRemoteCommandAckCode.CantDoNow;
                }
                GEMControlStates controlMode = _equipment.GetControlState();
                // Outside Remote control state only GO-REMOTE is let through, compared in upper
                // case here, while the switch below matches command names exactly as written.
                if (controlMode != GEMControlStates.Remote && remoteCommand.ToUpper() != "GO-REMOTE")
                {
                    return enumRemoteCommandAckCode.CantDoNow;
                }

                // ParameterError is the reply when no case sets another value, which is the
                // default branch for a name the switch does not match.
                enumRemoteCommandAckCode result = enumRemoteCommandAckCode.ParameterError;
                switch (remoteCommand)
                {
                    case "GO-LOCAL":
                        if (controlMode == GEMControlStates.Remote)
                        {
                            _equipment.OnlineLocal(_equipment.MasterConnectionName);
                            result = enumRemoteCommandAckCode.Accepted;
                        }
                        else
                        {
                            result = enumRemoteCommandAckCode.AlreadyDone;
                        }
                        break;
                    case "GO-REMOTE":
                        if (controlMode == GEMControlStates.Remote)
                        {
                            result = enumRemoteCommandAckCode.AlreadyDone;
                        }
                        else
                        {
                            string locationOut;
                            bool isOperationSuccess = _equipment.OnlineRemote(_equipment.MasterConnectionName, out locationOut);
                            result = isOperationSuccess ? enumRemoteCommandAckCode.Accepted : enumRemoteCommandAckCode.CantDoNow;
                        }
                        break;
                    case "PP-SELECT":
                        try
                        {
                            // PP-SELECT is accepted only while the runtime reports AutoRunning or
                            // AutoIdle, and both PPID and LotID must be present.
                            if (RtStatus != "AutoRunning" && RtStatus != "AutoIdle")
                            {
                                Kxware.Common.Log.Warn("GEM", "Cannot perform 'PP-SELECT' command. Equipment State is not in AutoIdle or AutoRunning.");
                                result = enumRemoteCommandAckCode.CantDoNow;
                                break;
                            }
                            if (remoteCommandParameters.Find(p => p.CPNAME == "PPID") == null)
                            {
                                Kxware.Common.Log.Warn("GEM", "Cannot perform 'PP-SELECT' command. PPID is not specified.");
                                result = enumRemoteCommandAckCode.ParameterInvalid;
                                break;
                            }
                            if (remoteCommandParameters.Find(p => p.CPNAME == "LotID") == null)
                            {
                                Kxware.Common.Log.Warn("GEM", "Cannot perform 'PP-SELECT' command. LotID is not specified.");
                                result = enumRemoteCommandAckCode.ParameterInvalid;
                                break;
                            }
                            string ppID = remoteCommandParameters.Find(p => p.CPNAME == "PPID").CPVAL.GetValueAsString();
                            // Strips the folder prefix and extension from the host PPID:
                            // "Sequence\Main.seq" becomes "Main", and a PPID without them is kept
                            // as is.
                            PPIDNoExtension = ppID.Replace("Sequence\\", "").Replace(".seq", "");
                            LotID = remoteCommandParameters.Find(p => p.CPNAME == "LotID").CPVAL.GetValueAsString();
                            Kxware.Common.Log.Info("GEM", "Received 'PP-SELECT' command. PPID=" + ppID + ", LotID=" + LotID);
                            result = enumRemoteCommandAckCode.Accepted;
                        }
                        catch (Exception)
                        {
                            result = enumRemoteCommandAckCode.ParameterInvalid;
                        }
                        break;

                    // CREATE-JOB needs AutoRunning or AutoIdle status with both System and
                    // LoadLock online; the form of the job then depends on whether a CarrierID
                    // parameter is present.
                    case "CREATE-JOB":
                        //添加状态校验，执行动作失败，返回specific值CantDoNow
                        if (RtStatus != "AutoRunning" && RtStatus != "AutoIdle")
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'CREATE-JOB' command. Equipment State is not in AutoIdle or AutoRunning.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }
                        if (!SystemIsOnline)
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'CREATE-JOB' command. Equipment System is not online.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }
                        if (!LoadLockIsOnline)
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'CREATE-JOB' command. Equipment LoadLock is not online.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }

                        // With a CarrierID, the PPID, LotID, SelectSlotID and JobID parameters
                        // must also be present; a missing one makes Find return null and the
                        // command ends in CantDoNow through the outer catch.
                        if (remoteCommandParameters.Find(p => p.CPNAME == "CarrierID") != null)
                        {
                            string ppID = remoteCommandParameters.Find(p => p.CPNAME == "PPID").CPVAL.GetValueAsString();
                            string ppIDNoExtension = ppID.Replace("Sequence\\", "").Replace(".seq", "");
                            string lotID = remoteCommandParameters.Find(p => p.CPNAME == "LotID").CPVAL.GetValueAsString();
                            string carrierID = remoteCommandParameters.Find(p => p.CPNAME == "CarrierID").CPVAL.GetValueAsString();
                            string selectSlotID = remoteCommandParameters.Find(p => p.CPNAME == "SelectSlotID").CPVAL.GetValueAsString();
                            string jobID = remoteCommandParameters.Find(p => p.CPNAME == "JobID").CPVAL.GetValueAsString();
                            Kxware.Common.Log.Info("GEM", "Received 'CREATE-JOB' command. CarrierID=" + carrierID + ", PPID=" + ppID + ",LotID=" + lotID + ",SelectSlotID=" + selectSlotID);
                            // SelectSlotID must list exactly 25 comma-separated entries, one per
                            // slot; "1,0,1" alone is rejected with ParameterInvalid.
                            if (selectSlotID.Split(',').Count() != 25)
                            {
                                result = enumRemoteCommandAckCode.ParameterInvalid;
                                break;
                            }
                            List<string> ppIDList = new List<string>();
                            var slots = selectSlotID.Split(',');
                            // Each numeric entry becomes one SlotSequence element: "1" maps to the
                            // PPID and any other number to an empty string. A non-numeric entry
                            // also maps to an empty string, so every slot keeps its position.
                            slots.ForEachDo(slot =>
                            {
                                if (int.TryParse(slot, out int have))
                                {
                                    if (have == 1)
                                    {
                                        ppIDList.Add(ppIDNoExtension);
                                    }
                                    else
                                    {
                                        ppIDList.Add(string.Empty);
                                    }
                                }
                                else
                                {
                                    ppIDList.Add(string.Empty);
                                }
                            });
                            // Only CassAL and CassAR are accepted as carriers; each stores its own
                            // PPID, lot and slot selection for reporting before the job is created
                            // with AutoStart set.
                            if (carrierID == "CassAL")
                            {
                                PPID_CassAL = ppIDNoExtension;
                                LotID_CassAL = lotID;
                                SelectSlotID_CassAL = selectSlotID;
                                Dictionary<string, object> dictParam = new Dictionary<string, object>
                                {
                                    { "JobId", jobID},
                                    { "Module", carrierID },
                                    { "SlotSequence", ppIDList.ToArray() },
                                    { "LotId", lotID },
                                    { "AutoStart", true }
                                };
                                OP.DoOperation("System.CreateJob", dictParam);

                            }
                            else if (carrierID == "CassAR")
                            {
                                PPID_CassAR = ppIDNoExtension;
                                LotID_CassAR = lotID;
                                SelectSlotID_CassAR = selectSlotID;
                                Dictionary<string, object> dictParam = new Dictionary<string, object>
                                {
                                    { "JobId", jobID},
                                    { "Module", carrierID },
                                    { "SlotSequence", ppIDList.ToArray() },
                                    { "LotId", lotID },
                                    { "AutoStart", true }
                                };
                                OP.DoOperation("System.CreateJob", dictParam);

                            }
                            else
                            {
                                // An unknown carrier is rejected after the slot list is built but
                                // before any per-cassette property or job is touched.
                                result = enumRemoteCommandAckCode.ParameterInvalid;
                                break;
                            }
                        }
                        else
                        {
                            //兼容早期Fab版本Recipe格式，一个Cassette中相同片号的Wafer用同一个Sequence执行，如果没有PPID则默认使用PP-SELECT的PPID
                            JobID = "CJ_Remote_" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            Dictionary<string, object> dictParam = new Dictionary<string, object>
                {
                    { "JobId", JobID },
                    { "Module", "LoadLock" },
                    { "SlotSequence", new string[] { PPIDNoExtension }}, //1到25层都选择这个Sequence，到时候由这个模块判断
                    { "LotId", LotID },
                    { "AutoStart", true }
                };
                            // The single-element SlotSequence carries the PPID and lot last stored
                            // by PP-SELECT, which may be empty when no PP-SELECT has been
                            // accepted.
                            OP.DoOperation("System.CreateJob", dictParam);//CreateCJob
                        }

                        // Reached by both CREATE-JOB forms; OP.DoOperation is called without
                        // checking its result, so Accepted means the request was passed on.
                        result = enumRemoteCommandAckCode.Accepted;
                        break;

                    // START applies the same status, System and LoadLock checks as CREATE-JOB
                    // before starting a job.
                    case "START"://[98]
                        //添加状态校验，执行动作失败，返回specific值CantDoNow
                        if (RtStatus != "AutoRunning" && RtStatus != "AutoIdle")
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'STRAT' command. Equipment State is not in AutoIdle or AutoRunning.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }
                        if (!SystemIsOnline)
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'STRAT' command. Equipment System is not online.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }

                        if (!LoadLockIsOnline)
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'CREATE-JOB' command. Equipment LoadLock is not online.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }
                        string startJobID = string.Empty;
                        // A JobID parameter takes priority; without one the job remembered from
                        // the last CREATE-JOB without CarrierID is started, or an empty ID if
                        // there was none.
                        if (remoteCommandParameters.Find(p => p.CPNAME == "JobID") != null)
                        {
                            startJobID = remoteCommandParameters.Find(p => p.CPNAME == "JobID").CPVAL.GetValueAsString();
                        }
                        else
                        {
                            startJobID = JobID;
                        }
                        OP.DoOperation("System.StartJob", startJobID);
                        result = enumRemoteCommandAckCode.Accepted;
                        break;
                    // ABORT and STOP share one branch and both call System.Abort, and only while
                    // the runtime reports AutoRunning.
                    case "ABORT"://[19]
                    case "STOP":
                        //添加状态校验，执行动作失败，返回specific值CantDoNow
                        if (RtStatus != "AutoRunning")
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'ABORT' command. Equipment State is not in AutoRunning.");
                            result = enumRemoteCommandAckCode.CantDoNow;
                            break;
                        }
                        OP.DoOperation("System.Abort");
                        result = enumRemoteCommandAckCode.Accepted;

                        break;

                    // The operation name is built from the module: ModuleID "CassAL" calls
                    // "CassAL.SetOnline"; the module name is not checked here.
                    case "Online":
                        string moduleIDOnline = remoteCommandParameters.Find(p => p.CPNAME == "ModuleID").CPVAL.GetValueAsString();
                        OP.DoOperation(moduleIDOnline + ".SetOnline");

                        result = enumRemoteCommandAckCode.Accepted;

                        break;

                    // Same as Online but calls the module's SetOffline operation.
                    case "Offline":
                        string moduleIDOffline = remoteCommandParameters.Find(p => p.CPNAME == "ModuleID").CPVAL.GetValueAsString();
                        OP.DoOperation(moduleIDOffline + ".SetOffline");

                        result = enumRemoteCommandAckCode.Accepted;
                        break;

                    // The four wafer and tray cases each read ModuleID and SlotID and pass them to
                    // the operation of the same name; SlotID is read with GetValueAsInt and 0 as
                    // its argument.
                    case "CreateWafer":
                        string moduleNameW = remoteCommandParameters.Find(p => p.CPNAME == "ModuleID").CPVAL.GetValueAsString();
                        int slotNoW = remoteCommandParameters.Find(p => p.CPNAME == "SlotID").CPVAL.GetValueAsInt(0);
                        OP.DoOperation("CreateWafer", moduleNameW, slotNoW);

                        result = enumRemoteCommandAckCode.Accepted;
                        break;
                    case "CreateTray":
                        string moduleNameT = remoteCommandParameters.Find(p => p.CPNAME == "ModuleID").CPVAL.GetValueAsString();
                        int slotNoT = remoteCommandParameters.Find(p => p.CPNAME == "SlotID").CPVAL.GetValueAsInt(0);
                        OP.DoOperation("CreateTray", moduleNameT, slotNoT);

                        result = enumRemoteCommandAckCode.Accepted;
                        break;

                    case "DeleteWafer":
                        string moduleNameDW = remoteCommandParameters.Find(p => p.CPNAME == "ModuleID").CPVAL.GetValueAsString();
                        int slotNoDW = remoteCommandParameters.Find(p => p.CPNAME == "SlotID").CPVAL.GetValueAsInt(0);
                        OP.DoOperation("DeleteWafer", moduleNameDW, slotNoDW);

                        result = enumRemoteCommandAckCode.Accepted;
                        break;
                    case "DeleteTray":
                        string moduleNameDT = remoteCommandParameters.Find(p => p.CPNAME == "ModuleID").CPVAL.GetValueAsString();
                        int slotNoDT = remoteCommandParameters.Find(p => p.CPNAME == "SlotID").CPVAL.GetValueAsInt(0);
                        OP.DoOperation("DeleteTray", moduleNameDT, slotNoDT);

                        result = enumRemoteCommandAckCode.Accepted;
                        break;

                    // CassAL and CassAR are mapped by the wafer robot and CassBL by the tray
                    // robot; any other carrier is answered with ParameterInvalid.
                    case "Mapping":
                        string carrierMappingName = remoteCommandParameters.Find(p => p.CPNAME == "CarrierID").CPVAL.GetValueAsString();
                        if (carrierMappingName == "CassAL" || carrierMappingName == "CassAR" || carrierMappingName == "CassBL")
                        {
                            if (carrierMappingName == "CassAL" || carrierMappingName == "CassAR")
                            {
                                OP.DoOperation("WaferRobot.MapWafer", new object[] { carrierMappingName });
                            }
                            else if (carrierMappingName == "CassBL")
                            {
                                OP.DoOperation("TrayRobot.MapTray", new object[] { carrierMappingName });
                            }
                            result = enumRemoteCommandAckCode.Accepted;
                        }
                        else
                        {
                            Kxware.Common.Log.Warn("GEM", "Cannot perform 'Mapping' command. CarrierID Error");
                            result = enumRemoteCommandAckCode.ParameterInvalid;
                            break;
                        }
                        break;

                    default:
                        Kxware.Common.Log.Error("GEM", "Un-handled remote command: " + remoteCommand);
                        break;
                }
                return result;
            }
            catch (Exception)
            {
            }
            return enumRemoteCommandAckCode.CantDoNow;
        }
        #region 送给前端的Operation(响应来自前端的命令)

        /// <summary>
        /// Writes the front end's version text into the SOFTREV variable; like the other operation
        /// handlers it reports true without checking the library call.
        /// </summary>
        private bool SetSoftwareVersion(string softwareVersion)
        {
            _equipment.SetValue("SOFTREV", softwareVersion);
            return true;
        }

        /// <summary>
        /// Switches GEM communication on or off through the Equipment without changing the
        /// Gem.Enable setting read at startup.
        /// </summary>
        private bool SetEnable(bool enable)
        {
            if (enable)
            {
                _equipment.GemEnable();
            }
            else
            {
                _equipment.GemDisable();
            }
            return true;
        }

        /// <summary>
        /// Accepts "OnlineRemote", "OnlineLocal" or "Offline" for the master connection; any other
        /// text changes nothing and still returns true.
        /// </summary>
        private bool SetControlMode(string mode)
        {
            switch (mode)
            {
                case "OnlineRemote":
                    _equipment?.OnlineRemote(_equipment.MasterConnectionName);
                    break;
                case "OnlineLocal":
                    _equipment?.OnlineLocal(_equipment.MasterConnectionName);
                    break;
                case "Offline":
                    _equipment?.Offline(_equipment.MasterConnectionName);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sequence Recipe文件编辑
        /// </summary>
        /// <param name="sequenceRecipeName"></param>
        /// <returns></returns>
        private bool SelectSequenceRecipeChanged(string sequenceRecipeName)
        {
            if (!string.IsNullOrEmpty(sequenceRecipeName))
            {
                // The name is resolved against the full path of the Recipes directory, and any
                // name that resolves outside it, such as "..\x", returns false without reading a
                // file.
                string recipeDir = Path.GetFullPath(@".\Recipes\");
                string recipePath = Path.GetFullPath(Path.Combine(recipeDir, sequenceRecipeName));
                if (!recipePath.StartsWith(recipeDir, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                // The whole file is read into SequenceRecipeContent, which the front end reads
                // through its GEM.SequenceRecipeContent subscription; an empty name leaves the
                // content unchanged.
                SequenceRecipeContent = File.ReadAllText(recipePath);
            }
            return true;
        }

        /// <summary>
        /// 清空程序日志
        /// </summary>
        /// <returns></returns>
        private bool ClearProgramLog()
        {
            ProgramLog = "";
            return true;
        }
        /// <summary>
        /// 清空Secs日志
        /// </summary>
        /// <returns></returns>
        private bool ClearSecsLog()
        {
            SecsLog = "";
            return true;
        }
        /// <summary>
        /// 清空所有模块的报警
        /// </summary>
        /// <returns></returns>
        private bool ClearAllAlarm()
        {
            // Clears every active alarm, passing the alarm's additional info and setting a
            // variable named after the alarm plus "Info" to an empty string.
            foreach (var alarm in _equipment?.GetAlarms().Where(a => a.Active == true))
            {
                string infoName = alarm.Name + "Info";
                _equipment?.ClearAlarm(alarm.Name, alarm.AdditionalInfo, new string[] { infoName }, new object[] { "" });
            }
            return true;
        }
        /// <summary>
        /// 清空指定模块的报警
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        private bool ClearModuleAlarm(string module)
        {
            // Clears only active alarms named after the module plus "Alarm", so module "CassAL"
            // matches "CassALAlarm"; with no match nothing is cleared and true is still returned.
            foreach (var alarm in _equipment?.GetAlarms().Where(a => a.Name == module + "Alarm" && a.Active == true))
            {
                string infoName = alarm.Name + "Info";
                _equipment?.ClearAlarm(alarm.Name, alarm.AdditionalInfo, new string[] { infoName }, new object[] { "" });
            }
            return true;
        }
        /// <summary>
        /// 配方文件变化（切换或修改）,通知给上位机
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool PPChange(object[] args)
        {
            // Fires PPChange only when exactly two arguments arrive, as the recipe name and change
            // status; any other count is ignored but still reports true.
            if (args != null && args.Length == 2)
            {
                _equipment?.TriggerEvent("PPChange",
                    new[] { "PPChangeName", "PPChangeStatus" },
                    new[] { args[0], args[1] });
            }
            return true;
        }

        #endregion

        #region 消息交互

        /// <summary>
        /// Public wrapper for other code to raise a GEM event with optional variable names and
        /// values; it does nothing while _equipment is null.
        /// </summary>
        public void TriggerEvent(string eventName, string[] variableNames = null, object[] variableValues = null)
        {
            _equipment?.TriggerEvent(eventName, variableNames, variableValues);
        }

        /// <summary>
        /// Collects terminal text from the host into RecvMsgFromHost, one time and terminal ID
        /// prefix per message with its lines joined by line breaks, for the front end to display.
        /// </summary>
        private void TerminalMessageReceived(string equipmentName, string connectionName, int terminalID, List<string> texts)
        {
            RecvMsgFromHost += string.Format("{0} [{1}] {2}\r\n", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), terminalID, string.Join("\r\n", texts));

            // Trimmed to the last 3000 characters like the other text logs.
            if (RecvMsgFromHost.Length > 3000)
            {
                RecvMsgFromHost = RecvMsgFromHost.Substring(RecvMsgFromHost.Length - 3000);
            }
        }
        /// <summary>
        /// 收到来自Host确认的消息，触发MessageRecognition事件
        /// </summary>
        /// <returns></returns>
        private bool TerminalMessageConfirm()
        {
            _equipment?.TriggerEvent("MessageRecognition");
            return true;
        }
        /// <summary>
        /// 向Host发送消息
        /// </summary>
        /// <param name="sendMsg"></param>
        /// <returns></returns>
        private bool SendMessageToHost(string sendMsg)
        {
            // Sends the operator's text to the host as a terminal request with terminal ID 0 on
            // the master connection.
            _equipment?.TerminalRequest(_equipment.MasterConnectionName, 0, sendMsg);
            return true;
        }

        #endregion
        public void Terminate()
        {

        }
    }
}
