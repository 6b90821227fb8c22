/*
 * Models a substrate location and a substrate as objects whose state changes go through state
 * machines instead of being set directly. Each FALocation owns one substrate-location machine, and
 * each FASubstrate owns a processing machine and a transport machine. These machines are built and
 * initialized in the constructor and terminated in Dispose before the base object is released.
 * Public Subst... methods turn a call into a message code and hand it, with any arguments, to
 * CheckToPostMessage, returning that call's bool. Many properties live in the inherited attribute
 * list under string keys, and their setters also report the key and value through
 * Root.Instance.AttrChangeCallBack; plain-field properties do not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.FAControl;
using FACore.E90;
using E90;
using FACore.Log;

namespace FACore.E90FA
{
    /// <summary>
    /// Tracks one location that can hold a substrate. Its location state is read from the owned
    /// machine, while the ID and flag properties are plain values that this class does not keep in
    /// step with that state.
    /// </summary>
    public class FALocation : ObjectOSS, IFALocation
    {
        private string m_Reserved;
        /// <summary>
        /// Only handed on to the state machine; the location makes no other use of it.
        /// </summary>
        private FAJobController _controller;
        private E90_SubstLocationStateMachine m_SubstLocStateMachine;

        /// <summary>
        /// IsSubstPresent, ReservedSubstID, SlotNumber and the other auto-properties send no change
        /// notification, and nothing in this class updates them except LocationID in the
        /// constructor and CurrentSubstID in SubstMoveIn.
        /// </summary>
        public bool IsSubstPresent { get; set; }

        public string LocationID { get; set; }
        public string ReservedSubstID { get; set; }
        public string CurrentSubstID { get; set; }
        public int SlotNumber { get; set; }
        /// <summary>
        /// Has no setter here; it reports whatever state the owned machine currently holds.
        /// </summary>
        public SubstLocState CurrentSubstLocState
        {
            get { return m_SubstLocStateMachine.CurrentLocState; }
        }

        public FALocation(string ID, TypeObject type, FAJobController controller)
            : base(ID, type)
        {
            _controller = controller;
            LocationID = ID;
            // The machine gets this location, the controller and an empty name, and is initialized
            // here so it is set up before SubstMoveIn or SubstMoveOut can post to it.
            m_SubstLocStateMachine = new E90_SubstLocationStateMachine(this, _controller, "");
            m_SubstLocStateMachine.Initialize();
        }

        /// <summary>
        /// Returns null for a key that was never set, so a string property built on it returns null
        /// instead of throwing.
        /// </summary>
        protected object GetMemberAttr(string key)
        {
            if (m_attrSettingList.ContainsKey(key))
                return m_attrSettingList[key];

            return null;
        }

        /// <summary>
        /// Checks for the key first so Add runs only for a new key, and later sets overwrite the
        /// stored value instead of adding a second entry.
        /// </summary>
        protected void SetMemberAttr(string key, object attrValue)
        {
            if (m_attrSettingList.ContainsKey(key))
                m_attrSettingList[key] = attrValue;
            else
                m_attrSettingList.Add(key, attrValue);
        }
        
        /// <summary>
        /// Backed by its own field and separate from ReservedSubstID; setting it sends no
        /// attribute-change notification.
        /// </summary>
        public string Reserved
        {
            get { return m_Reserved; }
            set { m_Reserved = value; }
        }
        
        /// <summary>
        /// Each set stores the value under the key and passes that key and value to
        /// Root.Instance.AttrChangeCallBack, even when the value is unchanged; the callback
        /// receives no reference to this object.
        /// </summary>
        public string SubstID
        {
            get
            {
                return (string)GetMemberAttr("SubstLocSubstID");
            }
            set
            {
                SetMemberAttr("SubstLocSubstID", value);
                Root.Instance.AttrChangeCallBack("SubstLocSubstID", value);
            }
        }
        public string SubstLocID
        {
            get
            {
                return (string)GetMemberAttr("SubstLocSubstID");
            }
            set
            {
                SetMemberAttr("SubstLocSubstID", value);
                Root.Instance.AttrChangeCallBack("SubstLocSubstID", value);
            }
        }
        public E90_SubstLocationStateMachine SubstLocStateMachine
        {
            get { return m_SubstLocStateMachine; }
        }

        /// <summary>
        /// CurrentSubstID is assigned before posting and keeps the new ID even when
        /// CheckToPostMessage returns false; with the default argument it becomes an empty string.
        /// </summary>
        public bool SubstMoveIn(string substId = "")
        {
            CurrentSubstID = substId;
            return m_SubstLocStateMachine.CheckToPostMessage((int)SubstLocMsg.SubstMoveIn, new object[] { substId });
        }

        /// <summary>
        /// Unlike SubstMoveIn, this leaves CurrentSubstID as it was.
        /// </summary>
        public bool SubstMoveOut(string substId = "")
        {
            return m_SubstLocStateMachine.CheckToPostMessage((int)SubstLocMsg.SubstMoveOut, new object[] { substId });
        }

        /// <summary>
        /// Terminates the state machine first, then lets the base object dispose itself.
        /// </summary>
        public override void Dispose()
        {
            m_SubstLocStateMachine.Terminate();

            base.Dispose();
        }
    }

    /// <summary>
    /// Represents one substrate. Transport calls post only to the transport machine and process
    /// calls only to the processing machine, and no method here posts to both.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FASubstrate : ObjectOSS, IFASubstrate  
    {
        protected static IE90Callbacks m_SubstrCallBack = null;
        private FAJobController _controller;

        private int m_CurrentSlot;
        private string m_ProcessJob;
        private string m_CurrentCarrier;
        private string m_CurrentLocation;
        private int m_CurrentLoadPortID;

        /// <summary>
        /// Port and slot numbers are plain fields exposed without notification, unlike the
        /// attribute-backed SubstSource and SubstDestination strings.
        /// </summary>
        private int m_substSourcePortID;
        private int m_substSourceSlotNumber;
        private int m_substDestinationSlotNumber;
        private int m_substDestinationPortID;
        private int m_substMtrlStatus;

        /// <summary>
        /// Both machines are created and initialized in the constructor and terminated in Dispose;
        /// nothing here replaces them afterwards.
        /// </summary>
        private E90_ProcessStateMachine m_SubstProcessingStateMachine;
        private E90_TransportStateMachine m_SubstTransportStateMachine;

        public E90_TransportStateMachine SubstTransportStateMachine
        {
            get { return m_SubstTransportStateMachine; }
        }

        public E90_ProcessStateMachine SubstProcessingStateMachine
        {
            get { return m_SubstProcessingStateMachine; }
        }
        
        /// <summary>
        /// If "SubstType" has never been set, GetMemberAttr returns null and unboxing it to the
        /// enum throws NullReferenceException; the same holds for SubstUsage, SubstProcState and
        /// SubstState.
        /// </summary>
        public SubstType SubstType
        {
            get
            {
                return (SubstType)GetMemberAttr("SubstType");
            }
            set
            {
                SetMemberAttr("SubstType", value);
                Root.Instance.AttrChangeCallBack("SubstType", value);
            }
        }

        public SubstUsage SubstUsage
        {
            get
            {
                return (SubstUsage)GetMemberAttr("SubstUsage");
            }
            set
            {
                SetMemberAttr("SubstUsage", value);
                Root.Instance.AttrChangeCallBack("SubstUsage", value);
            }
        }

        public string AcquiredID
        {
            get
            {
                return (string)GetMemberAttr("AcquiredID");
            }
            set
            {
                SetMemberAttr("AcquiredID", value);
                Root.Instance.AttrChangeCallBack("AcquiredID", value);
            }
        }

        public string LotID
        {
            get
            {
                return (string)GetMemberAttr("LotID");
            }
            set
            {
                SetMemberAttr("LotID", value);
                Root.Instance.AttrChangeCallBack("LotID", value);
            }
        }

        protected object GetMemberAttr(string key)
        {
            if (m_attrSettingList.ContainsKey(key))
                return m_attrSettingList[key];

            return null;
        }

        protected void SetMemberAttr(string key, object attrValue)
        {
            if (m_attrSettingList.ContainsKey(key))
                m_attrSettingList[key] = attrValue;
            else
                m_attrSettingList.Add(key, attrValue);
        }

        public string SubstDestination
        {
            get
            {
                return (string)GetMemberAttr("SubstDestination");
            }
            set
            {
                SetMemberAttr("SubstDestination", value);
                Root.Instance.AttrChangeCallBack("SubstDestination", value);
            }
        }

        public int SubstDestinationPortID
        {
            get
            {
                return m_substDestinationPortID;
            }
            set
            { 
                m_substDestinationPortID = value; 
            }
        }
        /// <summary>
        /// The getter returns the stored list object itself, so adding entries to it changes the
        /// stored history without passing through the setter or triggering the change callback.
        /// </summary>
        public List<SubstHistory> SubstHistory
        {
            get
            {
                return (List<SubstHistory>)GetMemberAttr("SubstHistory");
            }
            set
            {
                SetMemberAttr("SubstHistory", value);
                Root.Instance.AttrChangeCallBack("SubstHistory", value);
            }
        }

        /// <summary>
        /// Written by SubstMoveToLocInEqp, SubstReturnToSource and SubstMoveToDestination before
        /// they post, so it holds the requested location even if the post is refused.
        /// </summary>
        public string SubstLocID
        {
            get
            {
                return (string)GetMemberAttr("SubstLocID");
            }
            set
            {
                SetMemberAttr("SubstLocID", value);
                Root.Instance.AttrChangeCallBack("SubstLocID", value);
            }
        }

        public SubstProcState SubstProcState
        {
            get
            {
                return (SubstProcState)GetMemberAttr("SubstProcState");
            }
            set
            {
                SetMemberAttr("SubstProcState", value);
                Root.Instance.AttrChangeCallBack("SubstProcState", value);
            }
        }

        public string SubstSource
        {
            get
            {
                return (string)GetMemberAttr("SubstSource");
            }
            set
            {
                SetMemberAttr("SubstSource", value);
                Root.Instance.AttrChangeCallBack("SubstSource", value);
            }
        }

        public int SubstSourcePortID
        {
            get
            {
                return m_substSourcePortID;
            }
            set
            {
                m_substSourcePortID = value; 
            }
        }

        public int SubstDestinationSlotNumber
        {
            get
            {
                return m_substDestinationSlotNumber;
            }
            set
            {
                m_substDestinationSlotNumber = value ; 
            }
        }

        public int SubstSourceSlotNumber
        {
            get
            {
                return m_substSourceSlotNumber;
            }
            set
            {
                m_substSourceSlotNumber = value; 
            }
        }

        public SubstState SubstState
        {
            get
            {
                return (SubstState)GetMemberAttr("SubstState");
            }
            set
            {
                SetMemberAttr("SubstState", value);
                Root.Instance.AttrChangeCallBack("SubstState", value);
            }
        }

        /// <summary>
        /// Carrier, slot, process job and load port are plain fields with no change callback.
        /// </summary>
        public string CurrentCarrier
        {
            get { return m_CurrentCarrier; }
            set { m_CurrentCarrier = value; }
        }

        public int CurrentSlot
        {
            get { return m_CurrentSlot; }
            set { m_CurrentSlot = value; }
        }

        public string ProcessJob
        {
            get { return m_ProcessJob; }
            set { m_ProcessJob = value; }
        }

        public int CurrentLoadPortID
        {
            get { return m_CurrentLoadPortID; }
            set { m_CurrentLoadPortID = value; }
        }

        public string SubstrateID
        {
            get { return objID; }
            set { m_ObjID = value; }
        }

        public FASubstrate(string ID, TypeObject type, FAJobController controller)
            : base(ID, type)
        {
            _controller = controller;

            // Machine names append a suffix to the ID, so ID "W1" yields "W1ProcessMachine" and
            // "W1TransferPortMachine". Neither machine is initialized until both have been
            // constructed.
            m_SubstProcessingStateMachine = new E90_ProcessStateMachine(this, _controller, ID + "ProcessMachine");
            m_SubstTransportStateMachine = new E90_TransportStateMachine(this, _controller, ID + "TransferPortMachine");
            m_SubstProcessingStateMachine.Initialize();
            m_SubstTransportStateMachine.Initialize();
        }

        /// <summary>
        /// Stores the location, then posts MoveToLocInEqp with the location ID as its single
        /// argument and returns CheckToPostMessage's result.
        /// </summary>
        public bool SubstMoveToLocInEqp(string locationId)
        {
            SubstLocID = locationId;
            return m_SubstTransportStateMachine.CheckToPostMessage((int)SubstTransportMsg.MoveToLocInEqp, new object[] { locationId });
        }

        public bool SubstReturnToSource(string locationId)   
        {
            // Like SubstMoveToLocInEqp, this method and the next store the location first;
            // SubstDeleted leaves SubstLocID unchanged.
            SubstLocID = locationId;
            return m_SubstTransportStateMachine.CheckToPostMessage((int)SubstTransportMsg.ReturnToSource, new object[] { locationId });
        }

        public bool SubstMoveToDestination(string locationId)  
        {
            SubstLocID = locationId;
            return m_SubstTransportStateMachine.CheckToPostMessage((int)SubstTransportMsg.MoveToDestination, new object[] { locationId });
        }

        public bool SubstDeleted(string locationId)  
        {
            return m_SubstTransportStateMachine.CheckToPostMessage((int)SubstTransportMsg.SubstrateDeleted, new object[] { locationId });
        }

        //process
        public bool SubstProcessStart()  
        {
            // Process messages carry no arguments, unlike the transport messages above, which pass
            // the location ID.
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.ProcessStart);
        }

        public bool SubstProcessComplete()  
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.ProcessCompleted);
        }

        public bool SubstProceeAborted()  
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.ProcessAborted);
        }

        public bool SubstProcessStopped() 
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.ProcessStopped);
        }

        public bool SubstProcessRejected() 
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.ProcessRejected);
        }

        /// <summary>
        /// Posted to the processing machine, not the transport machine, so it does not change the
        /// transport state directly.
        /// </summary>
        public bool SubstLost() 
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.SubstLost);
        }

        public bool SubstProcessSkipped()
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.ProcessSkipped);
        }

        public bool SubstRequestReProcess()
        {
            return m_SubstProcessingStateMachine.CheckToPostMessage((int)SubstProcMsg.RequestReProcess);
        }

        /// <summary>
        /// Terminates the processing machine, then the transport machine, before the base object is
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            m_SubstProcessingStateMachine.Terminate();
            m_SubstTransportStateMachine.Terminate();

            base.Dispose();
        }

      
        /// <summary>
        /// Reachable only through an IFASubstrate reference; it returns 0 without touching either
        /// state machine.
        /// </summary>
        int IFASubstrate.SubstrateMoveCompleted()
        {
            return 0;
        }

        /// <summary>
        /// This and the remaining IFASubstrate members below throw NotSupportedException, so moves
        /// and process changes reach the state machines only through the public Subst... methods
        /// above.
        /// </summary>
        int IFASubstrate.SubstrateMoveDone(ISubstrateLocation sourLocation, ISubstrateLocation destLocatioin, SubstState finalState)
        {
            throw new NotSupportedException();
        }

        void IFASubstrate.TrySubstrateMoveDone(ISubstrateLocation sourLocation, ISubstrateLocation destLocatioin, SubstState finalState, bool tryCJExe)
        {
            throw new NotSupportedException();
        }

        int IFASubstrate.SubstrateMoveStarted(ISubstrateLocation destination)
        {
            throw new NotSupportedException();
        }

        int IFASubstrate.SubstrateMoveStarted(ISubstrateLocation destination, bool finalLocation)
        {
            throw new NotSupportedException();
        }

        int IFASubstrate.SubstrateMoveStarted(ISubstrateLocation destination, SubstState finalState)
        {
            throw new NotSupportedException();
        }

        int IFASubstrate.SubstrateMoveStopped()
        {
            throw new NotSupportedException();
        }

        int IFASubstrate.SubstrateProcessStateChanged(SubstProcState substProcState)
        {
            throw new NotSupportedException();
        }

        int IFASubstrate.SubstrateDeparted(FailedReason failedreason)
        {
            throw new NotSupportedException();
        }
    }
}
