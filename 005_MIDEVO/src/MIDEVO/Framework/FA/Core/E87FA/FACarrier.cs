/*
 * Represents one carrier on a load port: it holds the carrier's attributes and owns three state
 * machines, for access, carrier ID and slot map, created for each carrier. Equipment and host
 * events such as an ID read, a slot map read, proceed, cancel and access start, stop or complete
 * become messages posted to those machines, and the status properties read the current state back
 * from them. An ID read also re-registers the carrier with FACarrierManager under the new ID. Host
 * attribute lists fill capacity, slot map, content map, substrate count and usage, and
 * ValidateContentMap checks a content map before keeping it.
 */
using System;
using System.Collections.Generic;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E39FA;
using FACore.E90FA;
using MIDEVO.Framework.FA.Core.FAControl;
using static FACore.E87FA.E87_CarrierIDStateMachine;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using FACore.E87FA;
using FAJobController = MIDEVO.Framework.FA.Core.FAControl.FAJobController;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// One content map entry, pairing a lot id with a substrate id; lists of these are built one
    /// entry per slot, in the order the host sent them, up to capacity.
    /// </summary>
    public struct ContentMap
    {
        public string LotID;
        public string SubstrateID;
        public ContentMap(string LID, string SID)
        {
            LotID = LID;
            SubstrateID = SID;
        }
    };

    public class FACarrier : OssBase, IFACarrier
    {
        /// <summary>
        /// Passed to each state machine, and also used for logging and for the equipment's slot map
        /// check in OnSlotmapRead.
        /// </summary>
        private FAJobController _controller;
        public E87_AccessStateMachine CarrierAccessingStateMachine { get { return m_accessStatemachine; } }

        public E87_SlotMapStateMachine SlotMapStateMachine { get { return m_slotMapStatemachine; } }
        public E87_CarrierIDStateMachine CarrierIDStateMachine { get { return m_carrierIDStatemachine; } }

        private E87_AccessStateMachine m_accessStatemachine;
        private E87_SlotMapStateMachine m_slotMapStatemachine;
        private E87_CarrierIDStateMachine m_carrierIDStatemachine;

        public IFALoadPort CurrentLoadPort { get; set; }

        /// <summary>
        /// All three machines are built before any is initialized, and they share one name made
        /// from the port's PortId, so port 2 gives "carrierOnLP2".
        /// </summary>
        public FACarrier(string carrierId, FAJobController controller, IFALoadPort lp = null) : base(carrierId)
        {
            CurrentLoadPort = lp;
            _controller = controller;
            m_accessStatemachine = new E87_AccessStateMachine($"carrierOnLP{CurrentLoadPort.PortId}", this, _controller);
            m_slotMapStatemachine = new E87_SlotMapStateMachine($"carrierOnLP{CurrentLoadPort.PortId}", this, _controller);
            m_carrierIDStatemachine = new E87_CarrierIDStateMachine($"carrierOnLP{CurrentLoadPort.PortId}", this, _controller);
            m_accessStatemachine.Initialize();
            m_slotMapStatemachine.Initialize();
            m_carrierIDStatemachine.Initialize();
        }
        /// <summary>
        /// Runs when the garbage collector finalizes the carrier and repeats Terminate's shutdown
        /// of the three machines.
        /// </summary>
        ~FACarrier()
        {
            // Cleanup
            m_carrierIDStatemachine.Terminate();
            m_slotMapStatemachine.Terminate();
            m_accessStatemachine.Terminate();
        }

        #region interface

        /// <summary>
        /// Reads and writes objID from OssBase directly; unlike OnCarrierIdRead, a plain set here
        /// does not re-register the carrier with FACarrierManager.
        /// </summary>
        public string CarrierID
        {
            get { return objID; }
            set { objID = value; }
        }

        public int Capacity { get; set; }
        public bool CarrierCancelled { get; set; }
        /// <summary>
        /// Both statuses are read live from their state machines, so they change only through
        /// messages posted to those machines.
        /// </summary>
        public CarrierIDStatus CarrierIdStatus { get { return m_carrierIDStatemachine.CarrierIDState; } }
        public SlotMapStatus SlotMapStatus { get { return m_slotMapStatemachine.CarrierSlotMapState; } }

        /// <summary>
        /// True only when the ID machine is in ID_VERIFICATION_OK and the slot map machine is in
        /// SLOT_MAP_VERIFICATION_OK at the same moment; any other state of either gives false.
        /// </summary>
        public bool IsAllVerificationOK
        {
            get
            {
                return CarrierIdStatus == CarrierIDStatus.ID_VERIFICATION_OK &&
                    SlotMapStatus == SlotMapStatus.SLOT_MAP_VERIFICATION_OK;
            }
        }

        public AccessStatus CarrierAccessingStatus { get { return m_accessStatemachine.CarrierAccessState; } }

        /// <summary>
        /// Stored form of the slot map, one digit per slot, which SlotMap converts to and from
        /// SlotSubstrateStatus.
        /// </summary>
        public string StrSlotMap { get; set; }

        /// <summary>
        /// Builds a new array on each read by parsing StrSlotMap one character at a time: 1 is
        /// EMPTY, 3 CORRECT_OCCUPIED, 4 DOUBLE_SLOTTED and 5 CROSS_SLOTED, and any other digit is
        /// UNDEFINED. For example "1335" gives EMPTY, CORRECT_OCCUPIED, CORRECT_OCCUPIED,
        /// CROSS_SLOTED, while a null or empty string gives an empty array.
        /// </summary>
        public SlotSubstrateStatus[] SlotMap
        {
            get
            {
                List<SlotSubstrateStatus> list = new List<SlotSubstrateStatus>();
                if (string.IsNullOrEmpty(StrSlotMap)) return list.ToArray();
                for (int i = 0; i < StrSlotMap.Length; i++)
                {
                    int s;
                    // A character that is not a digit fails TryParse, which leaves s at 0, so it
                    // falls through to UNDEFINED.
                    int.TryParse(StrSlotMap[i].ToString(), out s);
                    SlotSubstrateStatus param;
                    switch (s)
                    {
                        case 1:
                            param = SlotSubstrateStatus.EMPTY;
                            break;
                        case 5:
                            param = SlotSubstrateStatus.CROSS_SLOTED;
                            break;
                        case 4:
                            param = SlotSubstrateStatus.DOUBLE_SLOTTED;
                            break;
                        case 3:
                            param = SlotSubstrateStatus.CORRECT_OCCUPIED;
                            break;
                        default:
                            param = SlotSubstrateStatus.UNDEFINED;
                            break;
                    }
                    list.Add(param);
                }
                return list.ToArray();
            }
            set
            {
                // Writes the inverse digits, but UNDEFINED and any other status become "1", so an
                // UNDEFINED slot reads back as EMPTY.
                string strSlotmap = "";
                foreach (var status in value)
                {
                    switch (status)
                    {
                        case SlotSubstrateStatus.EMPTY:
                            strSlotmap += "1";
                            break;
                        case SlotSubstrateStatus.CORRECT_OCCUPIED:
                            strSlotmap += "3";
                            break;
                        case SlotSubstrateStatus.DOUBLE_SLOTTED:
                            strSlotmap += "4";
                            break;
                        case SlotSubstrateStatus.CROSS_SLOTED:
                            strSlotmap += "5";
                            break;
                        default:
                            strSlotmap += "1";
                            break;
                    }
                }
                StrSlotMap = strSlotmap;
            }
        }

        public int SubstrateCount { get; set; }
        public string Usage { get; set; }
        public IFALocation[] CarrierSubstrateLocations { get; set; }
        public IFASubstrate[] CarrierSubstrate { get; set; }
        public List<ContentMap> ContentMap { get; set; }
        public string LocationID { get; set; }

        public string CarrierType { get; set; }
        #endregion

        #region methods
        /// <summary>
        /// Each of the three access methods posts one message to the access state machine and
        /// returns what CheckToPostMessage returns; none of them touches other carrier state.
        /// </summary>
        public bool AccessCompleted()
        {
            return m_accessStatemachine.CheckToPostMessage((int)E87_AccessStateMachine.CarrierAccessingMsg.CarrierComplete);
        }
        public bool AccessStarted()
        {
            return m_accessStatemachine.CheckToPostMessage((int)E87_AccessStateMachine.CarrierAccessingMsg.StartAccessing);

        }

        public bool AccessStopped()
        {
            return m_accessStatemachine.CheckToPostMessage((int)E87_AccessStateMachine.CarrierAccessingMsg.CarrierStopped);
        }

        public bool OnCarrierIdRead(string carrierId)
        {
            // Drops any entry under the current ID before the ID changes, so after the add below
            // the manager lists this carrier only under carrierId. The ID message is then chosen
            // from the machine's state at that point: ID_NOT_READ selects
            // CarrierIDReadAndEquipmentVerifyOK, and every other state selects
            // CarrierIDReadButVerifyFail.
            if(FACarrierManager.Instance.GetCarrierByCarrierId(m_ObjID) != null)
                FACarrierManager.Instance.RemoveCarrierFromList(m_ObjID);
            m_ObjID = carrierId;
            FACarrierManager.Instance.AddCarrierToList(m_ObjID, this);
            // The ID read event is posted only after the manager lists the carrier under the new
            // ID: a carrier whose ID was expected (bound or notified) is verified by the read, any
            // other waits for the host.
            return m_carrierIDStatemachine.CheckToPostMessage((int)(CarrierIdStatus == CarrierIDStatus.ID_NOT_READ
                ? CarrierIDStateMsg.CarrierIDReadAndEquipmentVerifyOK : CarrierIDStateMsg.CarrierIDReadButVerifyFail));
        }

        /// <summary>
        /// The slot map is stored before the mapping message is posted, so the state machine sees the new map.
        /// A map the equipment does not accept waits for the host.
        /// </summary>
        public bool OnSlotmapRead(string slotmap)
        {
            StrSlotMap = slotmap;

            // SlotMap here is parsed from the string just stored, so the controller checks this
            // port's new map. A true result posts MappingCompleteAndEqpVerifyOK and a false result
            // posts MappingCompleteButEqpVerifyFail.
            return m_slotMapStatemachine.CheckToPostMessage((int)(_controller.InformVerifySlotMap(CurrentLoadPort.PortId, SlotMap)
                ? SlotMapStateMsg.MappingCompleteAndEqpVerifyOK : SlotMapStateMsg.MappingCompleteButEqpVerifyFail));
        }

        /// <summary>
        /// ProceedWithCarrier goes only to a machine in a state that waits for it. If both are posted, the
        /// slot map result overrides the ID result.
        /// </summary>
        public bool ProceedWithCarrier()
        {
            // ret stays false when neither machine is in a waiting state, so a false result can
            // also mean that nothing was posted.
            bool ret = false;
            // The ID machine also takes ProceedWithCarrier from ID_NOT_READ, so the message is
            // posted even before any ID has been read.
            if (CarrierIdStatus == CarrierIDStatus.ID_NOT_READ || CarrierIdStatus == CarrierIDStatus.ID_WAIT_FOR_HOST)
            {
                ret = m_carrierIDStatemachine.CheckToPostMessage((int)CarrierIDStateMsg.ProceedWithCarrier);
            }

            // The slot map machine is sent the message only from SLOT_MAP_WAIT_FOR_HOST.
            if (SlotMapStatus == SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
            {
                ret = m_slotMapStatemachine.CheckToPostMessage((int)SlotMapStateMsg.ProceedWithCarrier);
            }

            return ret;
        }

        public bool CancelCarrier()
        {
            // Both machines are always sent CancelCarrier, the ID machine first. The second
            // assignment overwrites ret, so the result reflects only the slot map machine's post.
            bool ret = false;
            ret = m_carrierIDStatemachine.CheckToPostMessage((int)CarrierIDStateMsg.CancelCarrier);
            ret = m_slotMapStatemachine.CheckToPostMessage((int)SlotMapStateMsg.CancelCarrier);
            return ret;
        }

        /// <summary>
        /// Stops the three machines with the ID machine first and the access machine last, the same
        /// order the finalizer uses.
        /// </summary>
        public void Terminate()
        {
            m_carrierIDStatemachine.Terminate();
            m_slotMapStatemachine.Terminate();
            m_accessStatemachine.Terminate();
        }

        /// <summary>
        /// Logs the update, then applies the entries in list order; entries whose AttributeID
        /// matches none of the CarrierATTRIBUTE cases below are ignored. The local capacity starts
        /// at 25 and changes only when a Capacity entry is met, so a Capacity entry placed after
        /// SlotMap or ContentMap has no effect on how those are read.
        /// </summary>
        public void UpdateCarrierAttrByService(ThreadSafeList<Properties> PropertyList)
        {
            _controller.PostLog("E87", "Update Carrier:" + CarrierID + " attributes");
            int capacity = 25;
            int subCount = 0;
            SlotSubstrateStatus[] slotmap = null;
            List<ContentMap> contentMap = null;
            string usage = "";

            foreach (var property in PropertyList)
            {
                switch (property.AttributeID.ToString())
                {
                    case CarrierATTRIBUTE.Capacity:
                        // AttributeData must convert to an int; Convert.ToInt32 throws otherwise,
                        // and the entries after it are not applied.
                        capacity = System.Convert.ToInt32(property.AttributeData);
                        Capacity = capacity;
                        break;
                    case CarrierATTRIBUTE.SlotMap:
                        // An existing map is never overwritten here.
                        if (SlotMap.Length == 0)
                        {
                            string strSlotMap = "";
                            var slotmapList = (List<object>)property.AttributeData;
                            // The list must hold at least capacity values; only the first capacity
                            // values are used, and a shorter list leaves the map unchanged.
                            if (slotmapList != null && slotmapList.Count >= capacity)
                            {
                                for (int i = 0; i < capacity; i++)
                                {
                                    
                                    // Each host value is lowered by one before it becomes a digit,
                                    // so with the getter's mapping host 2 becomes "1" (EMPTY) and
                                    // host 4 becomes "3" (CORRECT_OCCUPIED).
                                    strSlotMap += (System.Convert.ToInt32(slotmapList[i])-1).ToString();
                                }

                                StrSlotMap = strSlotMap;
                            }
                        }
                        break;
                    case CarrierATTRIBUTE.ContentMap:
                        // Acts only when no content map exists yet. Unlike ValidateContentMap, the
                        // list here must hold exactly capacity entries; otherwise ContentMap stays
                        // null.
                        if (ContentMap == null)
                        {
                            contentMap = new List<ContentMap>();
                            var cmList = (List<object>)property.AttributeData;
                            if (cmList != null && cmList.Count == capacity)
                            {
                                for (int i = 0; i < capacity; i++)
                                {
                                    // Lot id, Substrate id
                                    var cmInfo = (List<object>)cmList[i];
                                    // Elements 0 and 1 of each entry are stored as their ToString
                                    // text without trimming.
                                    contentMap.Add(new ContentMap()
                                    {
                                        LotID = cmInfo[0].ToString(),
                                        SubstrateID = cmInfo[1].ToString(),
                                    });
                                }
                                this.ContentMap = contentMap;
                            }
                        }
         
                        break;
                    case CarrierATTRIBUTE.SubstrateCount:
                        // SubstrateCount and Usage are stored as given, without reference to the
                        // slot map.
                        subCount = System.Convert.ToInt32(property.AttributeData);
                        SubstrateCount = subCount;
                        break;
                    case CarrierATTRIBUTE.Usage:
                        usage = property.AttributeData.ToString();
                        Usage = usage;
                        break;
                }
            }
        }
        public int AlarmCarrierDockUndock(OnOffState onOffState)
        {
            return 0;
        }

        public int AlarmCarrierMove(OnOffState onOffState)
        {
            return 0;
        }

        public int AlarmCarrierOpenClose(OnOffState onOffState)
        {
            return 0;
        }

        public int AlarmCarrierRemoval(OnOffState onOffState)
        {
            return 0;
        }

        public int AlarmInternalBufferCarrierMoveFailure(OnOffState onOffState)
        {
            return 0;
        }

        public int CarrierApproachingComplete()
        {
            return 0;
        }

        public int CarrierEject()
        {
            return 0;
        }

        public int CarrierIdVerify(DataStatus status, string id)
        {
           
            
            return 0;
        }

        public int CarrierMoveCompleted()
        {
            return 0;
        }

        public int CarrierMoveStarted(int destination)
        {
            return 0;
        }

        public int CarrierMoveStopped()
        {
            return 0;
        }

        public int ClampStateChanged(OnOffState clamped)
        {
            return 0;
        }

        public int DoorClosed()
        {
            return 0;
        }

        public int DoorOpened()
        {
            return 0;
        }

        public int RemoveCarrier()
        {
            return 0;
        }

        public int SlotMapVerify(DataStatus status, ref SlotSubstrateStatus[] slotmap, int capacity)
        {
            return 0;
        }

        internal void CreateContentMap(FACarrier carrierObj)
        {
           
        }

        /// <summary>
        /// Checks a ContentMap attribute and, when it passes, also stores it as ContentMap. Returns
        /// false when the list is shorter than capacity (Capacity if above 0, else 25), when an
        /// entry is null or has fewer than two elements, or when two slots carry the same substrate
        /// id. Returns true otherwise, including when no content map entry is present, ContentMap
        /// is already set or the data is null.
        /// </summary>
        public bool ValidateContentMap(ThreadSafeList<Properties> PropertyList)
        {
            bool retVal = true;
            Dictionary<string, int> waferIdSlotDict = new Dictionary<string, int>();
            int capacity = 25;
            if (Capacity > 0)
                capacity = Capacity;
            foreach (var property in PropertyList)
            {
                
                // The attribute id is matched case-insensitively here, while
                // UpdateCarrierAttrByService requires an exact match with ContentMap.
                if (property.AttributeID.ToString().ToLower()== "contentmap")
                {
                    if (ContentMap == null)
                    {
                        List<ContentMap> contentMap = new List<ContentMap>();
                        
                        
                        List<object> cmList = (List<object>)property.AttributeData;
                        
                        if (cmList != null)
                        {
                            // Entries beyond capacity are allowed and ignored. Because ContentMap
                            // is assigned only after the loop, any false return leaves it unset.
                            if (cmList.Count < capacity)
                            {
                                return false;
                            }
                            for (int i = 0; i < capacity; ++i)
                            {
                                var cmInfo = (List<object>)cmList[i];
                                if (cmInfo == null || cmInfo.Count < 2)
                                {
                                    return false;
                                }
                                // The trimmed id "*null*" marks a slot without a substrate id and,
                                // like an empty id, is kept out of the duplicate check. The stored
                                // SubstrateID keeps the trimmed text, including "*null*".
                                string waferID = cmInfo[1].ToString().Trim();

                                if (waferID == "*null*")
                                {
                                    waferID = null;
                                }

                                contentMap.Add(new ContentMap()
                                {
                                    LotID = cmInfo[0].ToString().Trim(),
                                    SubstrateID = cmInfo[1].ToString().Trim(),

                                });
                                
                                if (!string.IsNullOrEmpty(waferID))
                                {
                                    
                                    // The dictionary maps each id to the first slot that used it,
                                    // and a repeat fails at once: ids "W1" at slots 0 and 3 return
                                    // false while slot 3 is processed.
                                    if (waferIdSlotDict.ContainsKey(waferID))
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        waferIdSlotDict.Add(waferID, i);
                                    }
                                   
                                }
                            }
                            this.ContentMap = contentMap;
                        }

                    }
                }
            }
           
            return retVal;
        }

        public void CarrierLocationChange(string locationId)
        {
            LocationID = locationId;
        }

        #endregion interface
    }
}
