/*
 * Represents one object instance that supervisors attach to, update and detach through a token
 * handshake, and that can itself supervise other objects. It is built either with its real ID or
 * with only a handle, in which case TypeOSS.ObjectIncarnate assigns the ID later. Attach issues a
 * nonzero token from a counter shared by all instances; AttachSetAttr and Detach succeed only when
 * the ID and the current token both match. A supervisor attaches a target found through Root and
 * keeps it in OwnedObjList under that token, and ObjectAction forwards to the handler registered
 * for the action in the shared TypeObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;

using MIDEVO.Framework.FA.Core;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// The TypeObject passed in is shared, not copied, so action handlers registered on it later
    /// are seen by this object.
    /// </summary>
    [Description("Interface of object. It is accessed by only for each Objtype.")]
    public class ObjectOSS : IObject
    {
		/// <summary>
		/// Set only by the handle constructor; objects built with an ID keep 0.
		/// </summary>
		private         int m_handle;
		protected       string          m_ObjID        ;
		protected       TypeObject      m_TypeObj      ;
		protected       AttrSettingList m_attrSettingList;
		/// <summary>
		/// Zero means not attached; Attach only succeeds at zero and Reattach only when nonzero.
		/// </summary>
		protected       uint            m_AttachToken   ;
        protected       ThreadSafeDictionary<uint, string> m_OpOnGoingList     ;
        /// <summary>
        /// Children this object supervises, keyed by the attach token each child issued, so the
        /// token can be passed back to the child's Detach.
        /// </summary>
        protected ThreadSafeDictionary<uint,           object>    m_OwnedObjList;
        /// <summary>
        /// Shared across all instances; the first handle given out is 1, the next 2, and so on.
        /// </summary>
        private static        int hCount              = 1;
        /// <summary>
        /// Shared token counter; it is incremented before use, so the first token issued is 1 and 0
        /// stays free to mean not attached.
        /// </summary>
        protected static        uint m_SysToken         = 0;
        /// <summary>
        /// Taken around the increment and read of m_SysToken in Attach and Reattach, and shared by
        /// all instances.
        /// </summary>
        protected static       Mutex m_mutex = new Mutex();
        public int handle { get{return m_handle;} }
        /// <summary>
        /// Write-once: the setter only stores a value while the ID is still null, so a later
        /// assignment is ignored. Dispose sets the ID to an empty string, which likewise cannot be
        /// overwritten afterwards.
        /// </summary>
        public string objID { get{return m_ObjID;} set { if (m_ObjID == null) { m_ObjID = value; } } }
        public AttrSettingList attrSettingList { get { return m_attrSettingList; } set { m_attrSettingList = value; } }
        public ThreadSafeDictionary<uint, object> OwnedObjList { get { return m_OwnedObjList; } }
        /// <summary>
        /// Scans the owned children for the first whose ID equals objID and returns it, writing its
        /// attach token into token; when none matches it returns null and leaves token as the
        /// caller passed it.
        /// </summary>
        public ObjectOSS GetSupervisedObjectToken(string objID, ref uint token)
        {
            ObjectOSS ret = null;
            if (m_OwnedObjList.Count > 0)
            {
                foreach (var childObj in m_OwnedObjList)
                {
                    if (((ObjectOSS)(childObj.Value)).m_ObjID == objID)
                    {
                        ret = (ObjectOSS)(childObj.Value);
                        token = childObj.Key;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The ID is stored before Init runs; Init then builds the attribute list with ObjType, and
        /// ObjID is added after that, so the list ends up holding both.
        /// </summary>
        public ObjectOSS(string ID, TypeObject typeObj)
        {
            objID = ID;
            Init(typeObj);
            m_attrSettingList.Add(ATTRIBUTE.ObjID, ID);
        }
        /// <summary>
        /// Takes the next value of the shared handle counter and leaves the ID null, so that
        /// ObjectIncarnate can still set it through the write-once objID setter.
        /// </summary>
        public ObjectOSS(out int handle, TypeObject typeObj)
        {
            m_handle = hCount++;
            handle = m_handle;
            Init(typeObj);
        }
		/// <summary>
		/// Creates fresh per-instance collections and seeds the attribute list with the type name;
		/// both constructors call it before touching m_attrSettingList.
		/// </summary>
		private void Init(TypeObject  typeObj)
		{
			m_TypeObj        = typeObj;
			m_AttachToken    = 0;
			m_attrSettingList =	new AttrSettingList();
            m_attrSettingList.Add(ATTRIBUTE.ObjType, m_TypeObj.objType);
			m_OwnedObjList   = new ThreadSafeDictionary<uint,object>();
			m_OpOnGoingList  = new ThreadSafeDictionary<uint,string>();
        }

        /// <summary>
        /// Clears the attributes and sets the ID to an empty string, so later Attach, Detach and
        /// similar calls no longer match a non-empty object specifier.
        /// </summary>
        public virtual void Dispose()
        {
            m_attrSettingList.Clear();
            m_ObjID = "";
        }

        /// <summary>
        /// On success the object holds a new token and returns it; on failure attachToken stays 0
        /// and ack is FAILURE. Only attribute keys the object already has are updated from the
        /// caller's list; other keys are ignored.
        /// </summary>
        [Description("A supervisor requests an object to attach itself to the supervisor")] 
        public virtual void Attach
        (
            [Description( "Manditory. string. Specifier of server object to be attached." ) ]                                                                     string objSpec, 
            [Description( "Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied." )]          out uint attachToken, 
            [Description( "Optional. attrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different." )]        ref AttrSettingList attrSettingList,
            [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested operation. " )]        out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
			objStatus.ack = OBJACK.SUCCESS;
            attachToken=0;
            // Fails if objSpec names another object or if some supervisor already holds a token,
            // so an attached object must be detached before it can be attached again.
            if (objSpec == m_ObjID && m_AttachToken == 0)
            {
                // Example: with the shared counter at 4, this call raises it to 5 and both
                // m_AttachToken and attachToken become 5.
                m_mutex.WaitOne(5000, false);
                m_SysToken++;
                m_AttachToken = m_SysToken;
                attachToken    = m_AttachToken;
                m_mutex.ReleaseMutex();
				if(attrSettingList != null)
				{
					foreach(var attrSet in attrSettingList)
					{
                        if(m_attrSettingList.ContainsKey(attrSet.Key))m_attrSettingList[attrSet.Key] = attrSet.Value;
					}
				}
            }
            else
            {
                objStatus.ack = OBJACK.FAILURE;
            }

        }

        /// <summary>
        /// Updates only attributes the object already has, and only for a caller presenting the
        /// current token; a token issued before a Reattach no longer matches.
        /// </summary>
        [Description( "A supervisor requests to set one or more attributes of an attached object" )] 
        public virtual void AttachSetAttr 
        (  [Description( "Manditory. string. Specifier of server object to be attached." ) ] string objSpec, 
           [Description( "Manditory. unsigned integer. Attach token." )] uint attachToken, 
           [Description( "Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different." ) ] ref AttrSettingList attrSettingList,
           [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested operation. " ) ] out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
			objStatus.ack = OBJACK.SUCCESS;
            if (objSpec == m_ObjID && attachToken == m_AttachToken)
            {

				if(attrSettingList != null)
				{
					foreach(var attrSet in attrSettingList)
					{
                        if(m_attrSettingList.ContainsKey(attrSet.Key))m_attrSettingList[attrSet.Key] = attrSet.Value;
					}
				}
            }
            else
            {
                objStatus.ack = OBJACK.FAILURE;
            }
        }

        /// <summary>
        /// Asks this object, acting as supervisor, to attach the object named targetSpec. The
        /// search walks every registered type in Root and uses the first one whose object list has
        /// that ID; the target's own Attach then decides the result.
        /// </summary>
        [Description( "A request is made to a supervisor to attach another object to the supervisor" )] 
		public virtual void AttachSupervisedObject 
        (  [Description( "Manditory. string. The object specifier for the supervisor." ) ] string objSpec, 
           [Description( "Manditory. unsigned integer. The object specifier of the object to attach." )] string targetSpec, 
           [Description( "Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different." ) ] ref AttrSettingList attrSettingList,
           [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested operation. " ) ] out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
            // Starts as FAILURE so a wrong supervisor ID or a target found in no type is reported
            // as failure; a found target's Attach overwrites it.
            objStatus.ack = OBJACK.FAILURE;
            if (objSpec == m_ObjID)
            {
				uint token;
				Root root = Root.Instance;
				foreach(TypeOSS typeObj in root.TypeList.Values)
				{
					if(typeObj.objectList.ContainsKey(targetSpec))
					{
						var targetObj = (ObjectOSS)typeObj.objectList[targetSpec];
						// targetSpec is passed as the target's objSpec so the target's own ID
						// check passes; the caller's attribute list goes to the target.
						targetObj.Attach(targetSpec, out token, ref attrSettingList, out objStatus);
						// Only a successful attach is recorded, keyed by the token the target
						// issued; that token is what DetachSupervisedObject later passes back.
						if(objStatus.ack == OBJACK.SUCCESS)m_OwnedObjList.Add(token, targetObj);
						break;
					}
				}
            }
        }


        /// <summary>
        /// Resets the token to 0 so the object can be attached again, after merging the caller's
        /// settings into existing attributes; a wrong ID or token leaves the attachment unchanged.
        /// </summary>
        [Description( "A supervisor requests an object to detach itself from the supervisor" ) ] 
        public virtual void Detach 
        (  [Description( "Manditory. string. The specifier of the attached object " ) ] string objSpec, 
           [Description( "Manditory. unsigned integer. Attach token." ) ] uint attachToken, 
           [Description( "Optional. AttrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different." ) ] ref AttrSettingList attrSettingList,
           [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested operation. " ) ] out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.SUCCESS;
			
			if(objSpec == m_ObjID && attachToken == m_AttachToken)
			{
                m_AttachToken = 0;
				if(attrSettingList != null)
				{
					foreach(var attrSet in attrSettingList)
					{
                        if(m_attrSettingList.ContainsKey(attrSet.Key))m_attrSettingList[attrSet.Key] = attrSet.Value;
					}
				}
			}
            else
            {
                objStatus.ack = OBJACK.FAILURE;
            }
        }

        /// <summary>
        /// Finds the first owned child whose ID equals targetSpec, detaches it with the token it
        /// was stored under and removes it from OwnedObjList. If no child matches, ack stays
        /// FAILURE.
        /// </summary>
        [Description( "A request is made to a supervisor to detach a specified attached object" )] 
        public virtual void DetachSupervisedObject 
        (  [Description( "Manditory. string. The object specifier for the supervisor."                                                           )]    string objSpec, 
           [Description( "Manditory. unsigned integer. The object specifier of the object to be detached."                                                          )]  string targetSpec, 
           [Description( "Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different." )]  ref AttrSettingList attrSettingList,
           [Description( "reserved, reserved. ObjStatus structure. Information concerning the result of the requested operation."  )] out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.FAILURE;
			uint key = 0;
			if(objSpec==m_ObjID)
			{
				foreach (var childObj in m_OwnedObjList)
				{
					IObject obj = (IObject)(childObj.Value);
					if (obj.objID == targetSpec)
					{
						key = childObj.Key;
						 ((ObjectOSS)m_OwnedObjList[key]).Detach(targetSpec, key, ref attrSettingList, out objStatus);
						 // The entry is removed whatever the child's Detach reported, and
						 // objStatus carries that Detach result back to the caller.
						 m_OwnedObjList.Remove(key);
						 break;
					}
				}
			}
            else
            {
                objStatus.ack = OBJACK.FAILURE;
            }
        }

        /// <summary>
        /// Replaces an existing attachment's token with a fresh one from the shared counter, so the
        /// previous holder's token stops matching AttachSetAttr and Detach. It fails for an object
        /// that is not currently attached.
        /// </summary>
        [Description( "A supervisor requests an object to reattach to itself to the new supervisor" )] 
        public virtual void Reattach 
        (  [Description( "Manditory. string. Specifier of server object to be attached." ) ] string objSpec, 
           [Description( "Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied." ) ] out uint attachToken, 
           [Description( "Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different." ) ] ref AttrSettingList attrSettingList,
           [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested action." )] out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.SUCCESS;
            attachToken=0;
            if (objSpec == m_ObjID && m_AttachToken != 0)
            {
                m_mutex.WaitOne(5000, false);
                m_SysToken++;
                m_AttachToken = m_SysToken;
                attachToken    = m_AttachToken;
                m_mutex.ReleaseMutex();
				if(attrSettingList != null)
				{
					foreach(var attrSet in attrSettingList)
					{
                        if(m_attrSettingList.ContainsKey(attrSet.Key))m_attrSettingList[attrSet.Key] = attrSet.Value;
					}
				}
            }
            else
            {
                objStatus.ack = OBJACK.FAILURE;
            }

        }


#region "[Object Action and Notifications]"
        /// <summary>
        /// Dispatches by action name: the handler registered for objectAction in the type's service
        /// call list fills every output.
        /// </summary>
        [Description( "A request for an object to perform an action" )] 
        public virtual void ObjectAction 
        ( [Description( "Optional. string. The object specifier of the target object or owner of the target object." )]                                               string objSpec, 
          [Description( "Manditory. unsigned integer. Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise." )]                            uint operationID,
          [Description( "Manditory. string. Specific action requested." ) ]                                                                                          string objectAction    , 
          [Description( "Optional. ObjectActionParameterRequestList Dictionary. A list of name/value pair arguments providing additional information about the request." )]         ObjectActionParameterRequestList objectActionParameterRequestList  , 
          [Description( "Optional. ObjectActionParameterResultList Dictionary. A list of name value pair arguments providing additional information about the reply." )]      out ObjectActionParameterResultList objectActionParameterResultList , 
          [Description( "Manditory. unsigned integer. Set to non-zero if and only if additional completion reports will be sent. " )]                                   out uint objectLinklD, 
          [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested action." )] out ObjectActionStatus objectActionStatus
        )
        {
            // An unregistered action name, or no handler table, is answered as an action that
            // does not exist.
            if (m_TypeObj.serviceCallList == null || !m_TypeObj.serviceCallList.ContainsKey(objectAction))
            {
                objectActionParameterResultList = null;
                objectLinklD = 0;
                objectActionStatus = new ObjectActionStatus { actAck = ObjectActionAcknowledgement.NonExist };
                return;
            }
            // The arguments are passed through unchanged, including objSpec, which this method
            // does not compare with the object's ID.
            m_TypeObj.serviceCallList[objectAction](objSpec, operationID, objectAction, objectActionParameterRequestList, out objectActionParameterResultList, out objectLinklD, out objectActionStatus);
        }
#endregion


    }

}
