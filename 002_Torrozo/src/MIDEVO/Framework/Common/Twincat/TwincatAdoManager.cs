/*
 * Owns one ADS connection to a PLC runtime plus the handles used to write, read and receive change
 * notifications for named PLC variables. Callers queue names with SubscribeOutput, SubscribeInput
 * and Subscribe, pass the address to Initialize, and then call Start. Handles and notifications
 * are created only inside the connection-state handler when the client reports Connected, and they
 * are rebuilt on each such event. Notification items share one AdsStream sized at Start, each item
 * at its own offset, and their decoded values go to the registered callbacks. WriteValue,
 * ReadValue and WriteStruct look up a handle by full variable name and refuse while disconnected.
 */
using Torrozo.Core.RT.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TwinCAT.Ads;

namespace MIDEVO.Framework.Common.Twincat
{
    public class TwincatAdoManager
    {
        #region Member
        private TcAdsClient _adsClient;
        /// <summary>
        /// A single buffer for every notification item, sized in Start to the sum of the lengths in
        /// _ioLengthDic; _reader decodes from it.
        /// </summary>
        private AdsStream _adsStream;
        private BinaryReader _reader;
        /// <summary>
        /// Set true only after handles and notifications were built on a Connected event; every
        /// read and write checks it.
        /// </summary>
        private bool _isConnected = false;

        /// <summary>
        /// Enumeration order of this dictionary also fixes each item's byte offset in _adsStream,
        /// assigned in SubscribeNotification.
        /// </summary>
        private ConcurrentDictionary<string, int> _ioLengthDic = new ConcurrentDictionary<string, int>(); // All subscribe module variable and length
        /// <summary>
        /// Bags allow duplicates; a repeated name just recreates its handle and overwrites the map
        /// entry in CreateWriteHandle.
        /// </summary>
        private ConcurrentBag<string> _outputBag = new ConcurrentBag<string>(); // the module variable which need to send to PLC
        private ConcurrentBag<string> _inputBag = new ConcurrentBag<string>(); // the module variable which need to read from PLC
        private string _ipAddress = "";
        /// <summary>
        /// Port used until Initialize supplies one.
        /// </summary>
        private int _port = 851;
        /// <summary>
        /// Rebuilt on each Connected event; the notification handler uses it to map the handle in
        /// an event back to a name.
        /// </summary>
        private Dictionary<int, string> _notificationHandleNameDic = new Dictionary<int, string>(); // the notification handle and module variable name
        private Dictionary<string, OnUpdateModuleVariableValue> _moduleVariableActionDic = new Dictionary<string, OnUpdateModuleVariableValue>(); // the subscribe module and OnUpdateModuleVariableValue action
        /// <summary>
        /// Keys are full PLC names such as MAIN.Mod1.Temp.SV; WriteValue and WriteStruct need an
        /// exact match.
        /// </summary>
        private Dictionary<string, int> _writeNameHandleDic = new Dictionary<string, int>(); // the xml write name and handle
        private Dictionary<string, int> _readNameHandleDic = new Dictionary<string, int>(); // the xml read name and handle

        #endregion

        #region Method

        /// <summary>
        /// Register the module variable attribute notification
        /// </summary>
        /// <param name="itemName">subscribe module variable name</param>
        /// <param name="itemLength">The module variable length</param>
        /// <param name="onUpdateModuleVariableValue">The callback function</param>
        public void Subscribe(string itemName, int itemLength, OnUpdateModuleVariableValue onUpdateModuleVariableValue)
        {
            // Subscribing a name again replaces its length and callback; this has to happen before
            // Start, because the stream size is fixed there.
            _ioLengthDic[itemName] = itemLength;
            _moduleVariableActionDic[itemName] = onUpdateModuleVariableValue;
        }

        public void SubscribeOutput(string itemName)
        {
            _outputBag.Add(itemName);
        }

        public void SubscribeInput(string itemName)
        {
            _inputBag.Add(itemName);
        }

        /// <summary>
        /// Only stores the target; nothing connects until Start.
        /// </summary>
        public void Initialize(string ipAddress, int port)
        {
            _ipAddress = ipAddress;
            _port = port;
        }

        /// <summary>
        /// Total bytes of all notification items, e.g. one 1-byte and one 4-byte item give 5.
        /// </summary>
        private int GetAllSize()
        {
            int size = 0;
            foreach (string name in _ioLengthDic.Keys)
            {
                size += _ioLengthDic[name];
            }
            return size;
        }

        /// <summary>
        /// When the value change
        /// </summary>
        private void AdsClient_AdsNotification(object sender, AdsNotificationEventArgs e)
        {
            try
            {
                // Handles from an earlier connection are gone from the map after a reconnect, so
                // events for them are ignored.
                if (_notificationHandleNameDic.ContainsKey(e.NotificationHandle))
                {
                    var itemName = _notificationHandleNameDic[e.NotificationHandle];
                    if (!_ioLengthDic.ContainsKey(itemName))
                    {
                        LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { $"{itemName} not in twincat io list" });
                        return;
                    }
                    // The registered length selects the decoding: 1 byte is read as bool, 4 bytes
                    // as float, and any other length as a raw byte array of that size.
                    int length = _ioLengthDic[itemName];
                    // Moves to this item's slot, the offset it was given in SubscribeNotification,
                    // before the read through _reader.
                    e.DataStream.Position = e.Offset;
                    if (length == 1)
                    {
                        bool value = _reader.ReadBoolean();
                        // Items with a length but no callback are read and then dropped.
                        if (_moduleVariableActionDic.ContainsKey(itemName))
                        {
                            _moduleVariableActionDic[itemName](itemName, value);
                        }
                    }
                    else if (length == 4)
                    {
                        float value = _reader.ReadSingle();
                        if (_moduleVariableActionDic.ContainsKey(itemName))
                        {
                            _moduleVariableActionDic[itemName](itemName, value);
                        }
                    }
                    else
                    {
                        byte[] value = new byte[length];
                        _reader.Read(value, 0, value.Length);
                        if (_moduleVariableActionDic.ContainsKey(itemName))
                        {
                            _moduleVariableActionDic[itemName](itemName, value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while decoding or inside a callback are logged here and never propagate
                // back to the ADS client.
                LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { ex.Message });
            }
        }

        private void AdsClient_ConnectionStateChanged(object sender, TwinCAT.ConnectionStateChangedEventArgs e)
        {
            if (e.NewState == TwinCAT.ConnectionState.Connected)
            {
                try
                {
                    // An exception from ReadState skips all handle creation and leaves the manager
                    // marked disconnected.
                    _adsClient.ReadState();
                    // Per-item failures in these three steps are logged inside them and do not
                    // stop the other items, so _isConnected can become true while some names still
                    // lack handles.
                    CreateWriteHandle();
                    CreateReadHandle();
                    SubscribeNotification();
                    _isConnected = true;
                }
                catch (Exception )
                {
                    _isConnected = false;
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { string.Format("Twincat connect{0}:{1} error", _ipAddress, _port) });
                }
            }    
            else
            {
                // Any other state marks the manager disconnected, so reads and writes fail fast;
                // the handle maps are left as they are until the next Connected event.
                _isConnected = false;
                LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { string.Format("Twincat connect{0}:{1} error", _ipAddress, _port) });
            }
        }

        public void Start()
        {
            // A new client is created on each call; the handlers are attached before Connect so
            // the Connected transition reaches AdsClient_ConnectionStateChanged.
            _adsClient = new TcAdsClient();
            _adsClient.ConnectionStateChanged += AdsClient_ConnectionStateChanged;
            _adsClient.AdsNotification += AdsClient_AdsNotification;
            // The stream size is taken at this point, so items subscribed later do not fit in it.
            _adsStream = new AdsStream(GetAllSize());
            _reader = new BinaryReader(_adsStream);

            try
            {
                // A failed connect is only logged; nothing here retries it.
                _adsClient.Connect(_ipAddress, _port);
            }
            catch
            {
                LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { string.Format("Twincat connect{0}:{1} error", _ipAddress, _port) });
            }
        }

        /// <summary>
        /// Create the xml all variable handle
        /// </summary>
        private void CreateWriteHandle()
        {
            // Cleared first so a reconnect rebuilds the map from the bag rather than keeping
            // handles from the old connection.
            _writeNameHandleDic.Clear();
            foreach (string itemName in _outputBag)
            {
                try
                {
                    // A name the PLC does not know is logged and left out, so later writes to it
                    // report the variable as missing.
                    var handle = _adsClient.CreateVariableHandle(itemName);
                    _writeNameHandleDic[itemName] = handle;
                }
                catch
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat create variable handle " + itemName + " error" });
                }
            }
        }

        private void CreateReadHandle()
        {
            _readNameHandleDic.Clear();
            foreach (string itemName in _inputBag)
            {
                try
                {
                    var handle = _adsClient.CreateVariableHandle(itemName);
                    _readNameHandleDic[itemName] = handle;
                }
                catch
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat create variable handle " + itemName + " error" });
                }
            }
        }

        /// <summary>
        /// Register all variable notification
        /// </summary>
        private void SubscribeNotification()
        {
            _notificationHandleNameDic.Clear();
            // Offsets follow enumeration order; e.g. items of 1 and 4 bytes get offsets 0 and 1.
            var offset = 0;
            foreach (string name in _ioLengthDic.Keys)
            {
                int itemLength = _ioLengthDic[name];
                try
                {
                    // Registered in OnChange mode, so an event is raised when the value changes,
                    // with both timing arguments 0.
                    var handle = _adsClient.AddDeviceNotification(name, _adsStream, offset, itemLength, AdsTransMode.OnChange, 0, 0, null);
                    _notificationHandleNameDic[handle] = name;
                    // The offset advances only on success, so a failed item's slot goes to the
                    // next item and the unused bytes end up at the end of the stream.
                    offset += itemLength;
                }
                catch
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat add variable " + name + " error" });
                }
            }
        }

        public (bool isSuccess, int errorCode) WriteValue(string name, object value)
        {
            // The handle lookup comes before the connection check, so an unknown name returns
            // (false, 0) even while disconnected.
            if (_writeNameHandleDic.ContainsKey(name))
            {
                if (!_isConnected)
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat connected failed, write variable " + name + " error" });
                    // errorCode 0 is returned for success and for both refused cases; only an
                    // exception during the write gives 1.
                    return (false, 0);
                }
                try
                {
                    var handle = _writeNameHandleDic[name];
                    _adsClient.WriteAny(handle, value);
                    // An array's ToString is its type name, so this test detects byte[] values;
                    // zero bytes are stripped for the log, e.g. an 81-byte padded "abc" is logged
                    // as abc.
                    if (value.ToString() == typeof(byte[]).ToString())
                    {
                        var value1 = ((byte[])value).Where(b => b != 0).ToArray();
                        string text = Encoding.UTF8.GetString(value1);
                        LOG.Write(eEvent.DEBUG_TWINCAT, "System", new string[] { "Twincat write variable " + name + " value " + text });
                    }
                    else
                    {
                        LOG.Write(eEvent.DEBUG_TWINCAT, "System", new string[] { string.Format("Twincat write variable {0} value {1}", name, value) });
                    }

                    return (true, 0);
                }
                catch (Exception ex)
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat write variable " + name + " error " + ex.Message });
                    return (false, 1);
                }
            }
            else
            {
                LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat doesnot has " + name + " variable" });
                return (false, 0);
            }
        }

        public (bool isSuccess, object value) ReadValue(string name, Type type)
        {
            if (_readNameHandleDic.ContainsKey(name))
            {
                if (!_isConnected)
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat connected failed, read variable " + name + " error" });
                    return (false,null);
                }
                try
                {
                    var handle = _readNameHandleDic[name];
                    // ReadAny returns the value as the requested type; on any failure callers get
                    // (false, null).
                    return (true, _adsClient.ReadAny(handle, type));
                }
                catch (Exception ex)
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat read variable " + name + " error " + ex.Message });
                    return (false, null);
                }
            }
            else
            {
                LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat doesnot has " + name + " variable" });
                return (false, null);
            }
        }

        /// <summary>
        /// Write data
        /// </summary>
        /// <param name="name"> xmlPath + Fieldname </param>
        public (bool isSuccess, int errorCode) WriteStruct<T>(string name, T data)
        {
            // Uses the same handle lookup and result codes as WriteValue; the whole data value is
            // written in one call through the handle for name.
            if (_writeNameHandleDic.ContainsKey(name))
            {
                if (!_isConnected)
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat connected failed, write variable " + name + " error" });
                    return (false, 0);
                }
                try
                {
                    var handle = _writeNameHandleDic[name];
                    _adsClient.WriteAny(handle, data);
                    // data is logged through its ToString, which for a struct without an override
                    // is just its type name.
                    LOG.Write(eEvent.DEBUG_TWINCAT, "System", new string[] { string.Format("Twincat write variable {0} value {1}", name, data) });
                    return (true, 0);
                }
                catch (Exception ex)
                {
                    LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat write variable " + name + " error " + ex.Message });
                    return (false, 1);
                }
            }
            else
            {
                LOG.Write(eEvent.ERR_TWINCAT, "System", new string[] { "Twincat doesnot has " + name + " variable" });
                return (false, 0);
            }
        }
        #endregion

    }

}
