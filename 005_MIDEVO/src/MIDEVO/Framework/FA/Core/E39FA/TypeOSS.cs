/*
 * Holds all objects of one type together with the TypeObject they share, and serves the type-level
 * requests: create, delete, get and set attributes, and service parameter lookup. Objects live in
 * objectList keyed by ID; an object made with only a handle waits in pseudoObjList until
 * ObjectIncarnate moves it under its real ID. Init and RegisterServiceCalls fill the shared
 * TypeObject, which each object created here receives by reference, so handlers registered later
 * are visible to those objects. GetAttr chains selection by ID, projection by attribute name and
 * filtering through MatchParamterFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    [Description("Implementation of containing object of the objects with the same typeID. One instance only for each Objtype.")]
    public class TypeOSS : ITypeOSS
    {
		protected TypeObject             m_TypeObj         ;
		/// <summary>
		/// Keyed by object ID; GetAttr, SetAttr and ObjectDelete only reach objects stored here.
		/// </summary>
		protected ThreadSafeDictionary<string, object> m_ObjectList      ;
		protected ThreadSafeDictionary<int, object> m_PseudoObjList  ; // Key means handle, Not ObjID

		/// <summary>
		/// These read through to the shared TypeObject, so attrNameList and serviceNameList return
		/// null until Init has run.
		/// </summary>
		public ThreadSafeDictionary<string, object> objectList { get { return m_ObjectList; } }
		public ThreadSafeDictionary<int   , object> pseudoObjList { get { return m_PseudoObjList; } }
		public string                               objType { get { return m_TypeObj.objType; } }
		public List<string>                         attrNameList { get { return m_TypeObj.attrNameList; } }
		public List<string>                         serviceNameList { get { return m_TypeObj.serviceNameList; } }

		/// <summary>
		/// The TypeObject starts with all its fields null; Init and RegisterServiceCalls fill its
		/// lists, while its type name is set only through TypeObject.objType.
		/// </summary>
		public TypeOSS()
		{
			m_TypeObj       = new TypeObject();
			m_ObjectList    = new ThreadSafeDictionary<string, object>();
			m_PseudoObjList = new ThreadSafeDictionary<int, object>();
		}

        /// <summary>
        /// Forwards to the shared TypeObject, so every object already holding it sees the new
        /// lists.
        /// </summary>
        public void Init(List<string> attrNameList, List<string> serviceNameList,  ServiceParameterDefList serviceParameterDefList)
		{
			m_TypeObj.Init(attrNameList, serviceNameList, serviceParameterDefList);
		}

        /// <summary>
        /// Stores the handler table in the shared TypeObject, so it takes effect for objects
        /// created before as well as after this call.
        /// </summary>
        public void RegisterServiceCalls(ServiceCallList serviceCallList)
        {
			m_TypeObj.RegisterServiceCalls(serviceCallList);
        }

		/// <summary>
		/// Moves a handle-only object into objectList under objID, removes its handle entry, then
		/// gives it the ID and adds the ObjID attribute. An unknown handle does nothing. Setting
		/// the ID works because handle-built objects still have a null ID, which the write-once
		/// setter accepts.
		/// </summary>
		public void ObjectIncarnate(int handle, string objID)
		{
			if (m_PseudoObjList.ContainsKey(handle))
			{
				m_ObjectList.Add(objID, m_PseudoObjList[handle]);

				ObjectOSS obj = (ObjectOSS)m_ObjectList[objID];
				m_PseudoObjList.Remove(handle);

				obj.objID = objID; // change pseudo ID into real ID

				obj.attrSettingList.Add(ATTRIBUTE.ObjID, objID);
			}
		}

        /// <summary>
        /// Returns a new object with this type's TypeObject, or null with ack FAILURE when objID is
        /// already in objectList. The returned object is not added to objectList here.
        /// </summary>
        [Description("A request is made to create an object")] 
        public virtual object ObjectCreate 
        (   [Description(    "Manditory. string. The Object ID of the target object.")]                            string objID ,
            [Description(    "Optional. AttrSetting array. Initial attribute settings. Conditions for inclusion of an attribute are object-specific in both request and response. ")] ref AttrSettingList attrSettingList,
            [Description( "Manditory. ObjStatus structure. Information concerning the success or failure of the request.")]    ref ObjStatus objStatus
        )
        {
            objStatus.ack = OBJACK.SUCCESS;

			ObjectOSS newObj = null;
			if(m_ObjectList.ContainsKey(objID))        objStatus.ack = OBJACK.FAILURE;
			else
			{
				newObj = new ObjectOSS(objID,m_TypeObj);
				// The caller's settings are added to the attribute list the constructor built, which
				// holds ObjType and ObjID. If the caller's list is null, only those remain.
				if (attrSettingList != null)
					foreach (KeyValuePair<string, object> setting in attrSettingList)
						if (!newObj.attrSettingList.ContainsKey(setting.Key))
							newObj.attrSettingList.Add(setting.Key, setting.Value);
			}
            return newObj;
        }

        /// <summary>
        /// Fails with ack FAILURE only when objID is not in objectList.
        /// </summary>
        [Description( "A request is made to delete an object" )] 
        public virtual void ObjectDelete 
        (   [Description(    "Manditory. string. The Object ID of the object to be deleted. " ) ] string objID,
            [Description(    "Manditory. ObjStatus structure. Information concerning the success or failure of the request." ) ] ref ObjStatus objStatus
        )
        {
            objStatus.ack = OBJACK.SUCCESS;
			// Dispose clears the object's attributes and ID, and its entry is then removed from
			// m_ObjectList.
			if(m_ObjectList.ContainsKey(objID))  
			{
				IObject obj = (IObject)m_ObjectList[objID];
				obj.Dispose();
				m_ObjectList.Remove(objID);
			}
			else objStatus.ack = OBJACK.FAILURE;
        }

        /// <summary>
        /// Runs in three stages on the objects of this type: select by ID list (all objects when
        /// the list is null or empty), keep only requested attribute names, then keep only
        /// attributes passing any filter. A wrong objType returns an empty list with the status set
        /// through Root.
        /// </summary>
        [Description( "Get values of specified attributes based on attribute filters."  )] 
        public virtual void GetAttr 
        (  [Description(    "Optional. The object specifier, used to specify the owner of the target object." ) ] string objSpec,
           [Description(    "Manditory. The typeID of the target object." ) ] string objType,
           [Description(    "Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")   ] List<string> objIDList,
           [Description(    "Optional. AttrFilter Array. An attribute anFilter to be applied to the target object. If both AttrFilter and objID are omitted, attributes are requested for all instances of the target object typeID."      )]  ArrayList attrFilterList,
           [Description(    "Optional. String Array. The name of a desired attribute. If the name is aType, and if aType (above) is omitted, then the object typeID of all subordinate objects is requested. If omitted, then all public attributes of the target object are requested."    )]    List<string> attrNameList,
           [Description( "Manditory. ObjSettingList Array. Attributes that match the specified characteristics, per qualifying object instance. Setting value may not be valid if corresponding ObjStatus shows a failure.") ] out ObjSettingList objSettingList,
           [Description( "Manditory. Information concerning the success or failure of the request.")  ] out ObjStatus objStatus
        )
        {
			objStatus = new ObjStatus();
			objStatus.ack = OBJACK.SUCCESS;
			objSettingList   = new ObjSettingList();

			if(objType != m_TypeObj.objType) Root.Instance.GetObjStatus(objSpec, "GetAttr",ErrorCode.Unknown_target_object_type, ref objStatus);
			else
			{
				ObjSettingList tempObjSettingList = new ObjSettingList();
				// Unknown IDs update objStatus through Root but do not stop the loop; with IDs A
				// and X where only A exists, A's attributes are returned and the status records X.
				if(objIDList != null && objIDList.Count > 0)
				{
					foreach(var objID in objIDList)
					{
						if(m_ObjectList.ContainsKey(objID)) 
						{
							var obj = (IObject)m_ObjectList[objID];
							objSettingList.Add(objID, obj.attrSettingList);
						}
						else Root.Instance.GetObjStatus(objSpec, "GetAttr",ErrorCode.Unknown_object_instance, ref objStatus);
					}
				}
				else
				{
					foreach (var item in m_ObjectList)
					{
						var obj = (IObject) item.Value;
						objSettingList.Add(item.Key, obj.attrSettingList);
					}
				}

				// Example: names ObjType and Size against an object holding ObjID and ObjType keep
				// only ObjType; names the object lacks are skipped silently.
				if (attrNameList != null && attrNameList.Count > 0)
				{
					foreach (KeyValuePair<string, AttrSettingList> item in objSettingList)
					{
						AttrSettingList attrSettingList = new AttrSettingList();

						foreach (var attrName in attrNameList)
						{
							if (item.Value.ContainsKey(attrName))
							{
								attrSettingList.Add(attrName, item.Value[attrName]);
							}
						}
						tempObjSettingList.Add(item.Key, attrSettingList);
					}
					objSettingList = tempObjSettingList;
				}

				// Filters run after the name projection, so they only see attributes that survived
				// it; an object with no passing attribute stays in the result with an empty list.
				if (attrFilterList != null && attrFilterList.Count > 0)
				{
					tempObjSettingList = new ObjSettingList();

					foreach (KeyValuePair<string, AttrSettingList> item in objSettingList)
					{
						AttrSettingList attrSettingList = new AttrSettingList();

						foreach (KeyValuePair<string, object> attrSet in item.Value)
						{
							// An attribute is added once when any filter matches it.
							foreach (AttrFilter filter in attrFilterList)
							{
								if (MatchParamterFilter(filter, attrSet))
								{
									attrSettingList.Add(attrSet.Key, attrSet.Value);
									break;
								}
							}
						}
						tempObjSettingList.Add(item.Key, attrSettingList);
					}
					objSettingList = tempObjSettingList;
				}
			}
        }

        /// <summary>
        /// Without an ID list nothing is written and the current attributes of every object are
        /// returned; with one, each listed object gets every requested setting and unknown IDs set
        /// the status through Root.
        /// </summary>
        [Description( "Set values of specified attributes based on attribute filters"  )] 
        public virtual void SetAttr 
        (  [Description(    "Optional. The object specifier, used to specify the owner of the target object." ) ] string objSpec,
           [Description(    "Manditory. The typeID of the target object.") ] string objType,
           [Description(    "Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs." )] List<string> objIDList,
           [Description(    "Manditory. AttrSetting Array. An attribute's name and desired value." ) ] AttrSettingList attrSettingList,
           [Description( "Manditory. ObjSettingList Array. The attributes' resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")	] out ObjSettingList objSettingList,
           [Description( "Manditory. Information concerning the success or failure of the request.")	] out ObjStatus objStatus
        )
        {
			objStatus = new ObjStatus();
			objStatus.ack = OBJACK.SUCCESS;
			objSettingList = new ObjSettingList();

			if ( objType != m_TypeObj.objType ) Root.Instance.GetObjStatus(objSpec, "GetAttr",ErrorCode.Unknown_target_object_type, ref objStatus);
           	else
           	{
				if (objIDList == null || objIDList.Count == 0)
				{
					foreach (var item in m_ObjectList)
					{
						var obj = (IObject) item.Value;
						objSettingList.Add(item.Key, obj.attrSettingList);
					}
				}
				else
				{
					foreach (var objID in objIDList)
					{
						if (m_ObjectList.ContainsKey(objID))
						{
							// The requested settings are written to each known object and echoed
							// back.
							var obj = (IObject)m_ObjectList[objID];
							foreach (KeyValuePair<string, object> setting in attrSettingList)
								obj.attrSettingList[setting.Key] = setting.Value;
							objSettingList.Add(objID, attrSettingList);
						}
						else Root.Instance.GetObjStatus(objSpec, "GetAttr", ErrorCode.Unknown_object_instance, ref objStatus);
					}
				}
			}
        }

        /// <summary>
        /// Returns the parameter definitions of the requested services that the type defines; names
        /// it does not define are skipped without changing the status.
        /// </summary>
        [Description( "A request to an object for the service parameters supported for specified services" ) ] 
        public virtual void GetServiceParameters 
        (   [Description(    "Optional. string. The object specifier, The object specifier of the owner object."          ) ] string objSpec,
            [Description(    "Manditory. string. The typeID of object referenced."          ) ]                                   string objType,
            [Description(    "Manditory. string array. A list of service names."           ) ]                                   List<string> serviceNameList,
            [Description(    "Optional. ServiceParameterDefList Dictionary. List of structures that contain a service name with a list of parameter names." ) ]  out ServiceParameterDefList serviceParameterDefList,
            [Description( "Manditory. ObjStatus structure. Information concerning the result of the requested action."   ) ]    out ObjStatus objStatus
        )
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.SUCCESS;
            serviceParameterDefList = new ServiceParameterDefList();
            if(objType != m_TypeObj.objType) Root.Instance.GetObjStatus(objSpec, "GetAttr",ErrorCode.Unknown_target_object_type, ref objStatus);
           else
           {
               foreach(var serviceName in serviceNameList)
               {
                   if(m_TypeObj.serviceParameterDefList.ContainsKey(serviceName))serviceParameterDefList.Add(serviceName, m_TypeObj.serviceParameterDefList[serviceName]);
               }
           }
        }

		/// <summary>
		/// An attribute whose name differs from filter.attrName never matches. Each relation also
		/// checks the filter value's kind first: the ordering relations require a value type, and
		/// Present, Absent, Contained and NotContained require a string, otherwise the result is
		/// false; a relation not handled by the switch is false too.
		/// </summary>
		public bool MatchParamterFilter(AttrFilter filter, KeyValuePair<string, object> attrSetting)
		{
			bool retVal = false;
			if(attrSetting.Key == filter.attrName)
			{
				switch(filter.relation)
				{
				case AttrReln.EqualTo:
					// Values are compared with Equals, so boxed numbers of equal value are equal.
					if(object.Equals(filter.AttrData, attrSetting.Value))  retVal = true;
					break;
				case AttrReln.NotEqualTo:
					if(!object.Equals(filter.AttrData, attrSetting.Value))  retVal = true;
					break;
				case AttrReln.LessThan:
					// Both values are converted to double, so any numeric value type can be
					// compared.
					if(filter.AttrData.GetType().IsValueType)
						if(Convert.ToDouble(filter.AttrData) < Convert.ToDouble(attrSetting.Value))  retVal = true;
					break;
				case AttrReln.LessThanOrEqualTo:
					if(filter.AttrData.GetType().IsValueType)
						if(Convert.ToDouble(filter.AttrData) <= Convert.ToDouble(attrSetting.Value))  retVal = true;
					break;
				// The filter value is the left operand: for GreaterThan with filter 10 and
				// attribute 3, 10 > 3 gives true.
				case AttrReln.GreaterThan:
					if(filter.AttrData.GetType().IsValueType)
						if(Convert.ToDouble(filter.AttrData) > Convert.ToDouble(attrSetting.Value))  retVal = true;
					break;
				case AttrReln.GreaterThanorEqualTo:
					if(filter.AttrData.GetType().IsValueType)
						if(Convert.ToDouble(filter.AttrData) >= Convert.ToDouble(attrSetting.Value))  retVal = true;
					break;
				case AttrReln.Present:
					if(filter.AttrData.GetType() == typeof(string))
						if(attrSetting.Value != null)  retVal = true;
					break;
				case AttrReln.Absent:
					if(filter.AttrData.GetType() == typeof(string))
						if(attrSetting.Value == null)  retVal = true;
					break;
				// The attribute value's ToString is searched: attribute 1234 with filter "23"
				// matches because "1234" contains "23".
				case AttrReln.Contained:
					if(filter.AttrData.GetType() == typeof(string))
						if(attrSetting.Value != null && attrSetting.Value.ToString().Contains((string)filter.AttrData))  retVal = true;
					break;
				// Also true when the attribute value is null.
				case AttrReln.NotContained:					
					if(filter.AttrData.GetType() == typeof(string))
						if(!(attrSetting.Value != null && attrSetting.Value.ToString().Contains((string)filter.AttrData)))  retVal = true;
					break;
				}
			}
			else
			{
				retVal = false;
			}
			return retVal;
		}

    }
}
