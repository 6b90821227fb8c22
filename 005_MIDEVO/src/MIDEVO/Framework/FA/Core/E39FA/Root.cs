using System;
using System.Collections.Generic;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// Registry for all object types and the objects they own. Requests are routed by object type,
    /// or by object ID when only an ID is given. Attribute changes are reported to the host object
    /// stored as theUser.
    /// </summary>
    public class Root : IE39
    {
        // The instance to maintain the singleton
        [Description("The instance to maintain the singleton")]
        static private Root m_instance = null;

        // The user of the Foundation FA
        [Description("The user of the Foundation FA")]
        static private object m_user;

        private ThreadSafeDictionary<string, Object> m_TypeList;
        private List<string> m_ObjTypeNameList;

        /// <summary>
        /// Used by Instance. It creates the empty type dictionary and the name list that every
        /// lookup below depends on.
        /// </summary>
        protected Root()
        {
            m_TypeList = new ThreadSafeDictionary<string, Object>();
            m_ObjTypeNameList = new List<string>();
        }

        /// <summary>
        /// Constructor. Stores the user of the Root.
        /// </summary>
        public Root(object theUser)
            : this()
        {
            // m_user is static, so every Root shares it and the most recently constructed Root
            // decides which host theUser returns. The type collections are created by the
            // protected constructor.
            m_user = theUser;
        }

        /// <summary>
        /// Gets the singleton instance of Root
        /// </summary>
        public static Root Instance
        {
            get
            {
                // The singleton is created lazily on first access, through the protected
                // constructor.
                if (m_instance == null)
                    m_instance = new Root();

                return m_instance;
            }
        }

        /// <summary>
        /// To get the User who instantiated this Root class.
        /// </summary>
        static public object theUser
        {
            get
            {
                return m_user;
            }
        }

        /// <summary>
        /// To register a type to the Root. Do not allow duplication of a type.
        /// </summary>
        [Description("To register a type to the Root. Do not allow duplication of a type.")]
        public object RegisterType(object aType)
        {
            // aType must be a TypeOSS or this cast throws InvalidCastException. Types are keyed by
            // objType.
            TypeOSS newType = (TypeOSS)aType;
            // A duplicate objType keeps the first registration, and that already registered
            // instance is returned. Callers should use the return value rather than the object
            // they passed in.
            if (m_TypeList.ContainsKey(newType.objType))
                aType = m_TypeList[newType.objType];
            else
            {
                // The name list and the dictionary are updated together, so the name list matches
                // the dictionary keys and keeps registration order. Both membership checks
                // elsewhere (m_ObjTypeNameList.Contains and m_TypeList.ContainsKey) rely on this.
                m_ObjTypeNameList.Add(newType.objType);
                m_TypeList.Add(newType.objType, aType);
            }

            return aType;
        }

        public ThreadSafeDictionary<string, Object> TypeList
        {
            get
            {
                return m_TypeList;
            }
        }

        public Object GetObject(string objID)
        {
            Object objResult = null;
            // Every registered type is searched in dictionary enumeration order, and the first
            // type that owns objID wins. Returns null when no type owns the ID.
            foreach (ITypeOSS type in TypeList.Values)
            {
                if (type.objectList.ContainsKey(objID))
                {
                    objResult = type.objectList[objID];
                    break;
                }
            }
            return objResult;
        }

        /// <summary>
        /// Get names of attributes of objects owned by the service provider
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. The object specifier, used to specify the owner of the target object.</param>
        /// <param name="objTypeList" dir="in" byrefarray="F">Mandatory. string Array. The typeID of the target object owned by the service provider. aType may use wild characters.</param>
        /// <param name="attrNameSettingList" dir="inout" byrefarray="F">Mandatory. AttrNameSetting Dictionary. The names of the attributes of each of the target object(s).</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Mandatory. Information concerning the success or failure of the request.</param>
        [Description("Get names of attributes of objects owned by the service provider")]
        public void GetAttrName([Description("Optional. The object specifier, used to specify the owner of the target object.")]
                                            string objSpec,
                                        [Description("Mandatory. string Array. The typeID of the target object owned by the service provider. aType may use wild characters.")]
                                            List<string> objTypeList,
                                        [Description("Mandatory. AttrName Array. The names of the attributes of each of the target object(s).")]
                                            out AttrNameSettingList attrNameSettingList,
                                        [Description("Mandatory. Information concerning the success or failure of the request.")]
                                            out ObjStatus objStatus)
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.SUCCESS;

            attrNameSettingList = new AttrNameSettingList();

            // An empty type list means "all registered types". Every type's attribute names are
            // returned with SUCCESS.
            if(objTypeList.Count == 0)
            {
                foreach (string objtype in m_TypeList.Keys)
                {
                    attrNameSettingList.Add(objtype, ((TypeOSS)m_TypeList[objtype]).attrNameList);                    
                }
            }
            else
            {
                foreach (string objtype in objTypeList)
                {
                    // An unknown type adds a failure entry and sets ack to FAILURE, but the loop
                    // goes on. Known types listed alongside it are still returned.
                    if (m_ObjTypeNameList.Contains(objtype))
                    {
                        attrNameSettingList.Add(objtype, ((TypeOSS)m_TypeList[objtype]).attrNameList);
                    }
                    else
                        GetObjStatus(objSpec, "GetAttrName", ErrorCode.Unknown_target_object_type, ref objStatus);
                }
            }
        }


        /// <summary>
        /// Get types for objects owned by the service provider
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. The object specifier, used to specify the owner of the target object.</param>
        /// <param name="objTypeList" dir="out" byrefarray="F">Manditory. String Array. The attributes resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. Information concerning the success or failure of the request.</param>
        [Description("Get types for objects owned by the service provider")]
        public void GetType([Description("Optional. The object specifier, used to specify the owner of the target object.")]
                                        string objSpec,
                                    [Description("Manditory. String Array. The attributes resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")]
                                        out List<string> objTypeList,
                                    [Description("Manditory. Information concerning the success or failure of the request.")]
                                        out ObjStatus objStatus)
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.SUCCESS;

            // The internal name list itself is handed out, not a copy. Changes the caller makes to
            // it change the registry's name list.
            objTypeList = m_ObjTypeNameList;
        }

        /// <summary>
        /// A request to an object owner for a list of services supported by its owned objects
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. The object specifier of the owner object.</param>
        /// <param name="objTypeList" dir="inout" byrefarray="T">Mandatory. string Array. A list of object typeID values</param>
        /// <param name="objServiceList" dir="out" byrefarray="T">Mandatory. ObjectServiceList Array. List of structures of the form aType. (list of) service names.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Mandatory. Information concerning the result of the requested action.</param>
        [Description("A request to an object owner for a list of services supported by its owned objects")]
        public void GetServiceNames([Description("Optional. The object specifier of the owner object.")]
                                                string objSpec,
                                            [Description("Mandatory. string Array. A list of object typeID values")]
                                                ref List<string> objTypeList,
                                            [Description("Mandatory. ObjectServiceList Array. List of structures of the form aType. (list of) service names.")]
                                                out ObjectServiceList objServiceList,
                                            [Description("Mandatory. Information concerning the result of the requested action.")]
                                                out ObjStatus objStatus)
        {
            objStatus = new ObjStatus();
            objStatus.ack = OBJACK.SUCCESS;

            objServiceList = new ObjectServiceList();

            // Unlike GetAttrName, an empty type list here is reported as an unknown-type failure
            // rather than meaning "all types".
            if (objTypeList.Count == 0)
                GetObjStatus(objSpec, "GetServiceNames", ErrorCode.Unknown_target_object_type, ref objStatus);
            else
            {
                foreach (string objtype in objTypeList)
                {
                    if (m_ObjTypeNameList.Contains(objtype))
                    {
                        objServiceList.Add(objtype, ((TypeOSS)m_TypeList[objtype]).serviceNameList);                        
                    }
                    else
                        GetObjStatus(objSpec, "GetServiceNames", ErrorCode.Unknown_target_object_type, ref objStatus);
                }
            }
        }

        /// <summary>
        /// A request is made to create an object
        /// </summary>
        /// <param name="objSpec" dir="inout" optional="F">Manditory. string. In the request, the object specifier of agent providing the object create service. In the response, the object specifier of the new instance.</param>
        /// <param name="objType" dir="in" optional="T">Manditory. string. The typeID of the target object.</param>
        /// <param name="attrSettingList" dir="inout" byrefarray="T">Optional. AttrSetting Dictionary. Initial attribute settings. Conditions for inclusion of an attribute are object-specific in both request and response. </param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the success or failure of the request.</param>
        [Description("A request is made to create an object")]
        public void Create([Description("Manditory. string. In the request, the object specifier of agent providing the object create service. In the response, the object specifier of the new instance.")]
                                       ref string objSpec,
                                   [Description("Manditory. string. The typeID of the target object.")]
                                       string objType,
                                   [Description("Optional. AttrSettingList Dictionary. Initial attribute settings. Conditions for inclusion of an attribute are object-specific in both request and response. ")]
                                       ref AttrSettingList attrSettingList,
                                   [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")]
                                       out ObjStatus objStatus)
        {
            objStatus = new ObjStatus();
            // Starts as FAILURE, and only the creation path sets SUCCESS. A missing "ObjID"
            // setting or an unregistered objType leaves FAILURE with no entry in statusList.
            objStatus.ack = OBJACK.FAILURE;

            if (attrSettingList.ContainsKey("ObjID")
                && m_TypeList.ContainsKey(objType))
            {
                // The "ObjID" setting must hold a string, or this cast throws.
                String objID = (string)attrSettingList["ObjID"];

                TypeOSS theType = (TypeOSS)m_TypeList[objType];

                // Object IDs must be unique within their type. A duplicate is rejected without
                // calling ObjectCreate. The check is per type only, so the same ID under another
                // type is not detected here.
                if (((TypeOSS)m_TypeList[objType]).objectList.ContainsKey(objID))
                    objStatus.ack = OBJACK.FAILURE;
                else
                {
                    // SUCCESS is set before ObjectCreate, so any failure ack it reports is kept.
                    objStatus.ack = OBJACK.SUCCESS;
                    theType.ObjectCreate(objID, ref attrSettingList, ref objStatus);
                    // In the response, objSpec carries the new object's ID.
                    if (objStatus.ack == OBJACK.SUCCESS)
                        objSpec = objID;
                }
            }
        }


        /// <summary>
        /// A request is made to delete an object
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. The object specifier of the object to be deleted. </param>
        /// <param name="attrSettingList" dir="inout" byrefarray="T">Optional. AttrSetting Dictionary. Conditions for inclusion of an attribute are object-specific both request and response. </param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the success or failure of the request.</param>
        [Description("A request is made to delete an object")]
        public void Delete([Description("Manditory. string. The object specifier of the object to be deleted. ")]
                                       string objSpec,
                                   [Description("Optional. AttrSettingList Dictionary. Conditions for inclusion of an attribute are object-specific both request and response. ")]
                                       ref AttrSettingList attrSettingList,
                                   [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")]
                                       out ObjStatus objStatus)
        {
            objStatus = new ObjStatus();
            // Defaults to SUCCESS. When no type owns objSpec, nothing is deleted and SUCCESS is
            // still returned. Only ObjectDelete can change the status.
            objStatus.ack = OBJACK.SUCCESS;

            foreach (TypeOSS type in m_TypeList.Values)
            {
                // The first type owning the ID handles the delete, matching the search order of
                // GetObject.
                if (type.objectList.ContainsKey(objSpec))
                {
                    type.ObjectDelete(objSpec, ref objStatus);
                    break;
                }
            }
        }


        /// <summary>
        /// Get values of specified attributes based on attribute filters.
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. The object specifier, used to specify the owner of the target object.</param>
        /// <param name="objType" dir="in" optional="F">Manditory. The typeID of the target object.</param>
        /// <param name="objIDList" dir="in" optional="T" byrefarray="T">Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.</param>
        /// <param name="attrFilterList" dir="in" optional="T" byrefarray="T">Optional. AttrFilter Array. An attribute anFilter to be applied to the target object. If both AttrFilter and objID are omitted, attributes are requested for all instances of the target object typeID.</param>
        /// <param name="attrNameList" dir="in" optional="T">Optional. AttrNameList (String Array). The name of a desired attribute. If the name is aType, and if aType (above) is omitted, then the object typeID of all subordinate objects is requested. If omitted, then all public attributes of the target object are requested.</param>
        /// <param name="objSettingList" dir="out" byrefarray="T">Manditory. ObjSettingList Array. Attributes that match the specified characteristics, per qualifying object instance. Setting value may not be valid if corresponding ObjStatus shows a failure.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. Information concerning the success or failure of the request.</param>
        [Description("Get values of specified attributes based on attribute filters.")]
        public void GetAttr([Description("Optional. The object specifier, used to specify the owner of the target object.")]
                                        string objSpec,
                                    [Description("Manditory. The typeID of the target object.")]
                                        string objType,
                                    [Description("Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")]
                                        List<string> objIDList,
                                    [Description("Optional. AttrFilter Array. An attribute anFilter to be applied to the target object. If both AttrFilter and objID are omitted, attributes are requested for all instances of the target object typeID.")]
                                        System.Collections.ArrayList attrFilterList,
                                    [Description("Optional. AttrNameList (String Array). The name of a desired attribute. If the name is aType, and if aType (above) is omitted, then the object typeID of all subordinate objects is requested. If omitted, then all public attributes of the target object are requested.")]
                                        List<string> attrNameList,
                                    [Description("Manditory. ObjSettingList Array. Attributes that match the specified characteristics, per qualifying object instance. Setting value may not be valid if corresponding ObjStatus shows a failure.")]
                                        out ObjSettingList objSettingList,
                                    [Description("Manditory. Information concerning the success or failure of the request.")]
                                        out ObjStatus objStatus)
        {
            // Known types delegate the whole request, including building the settings and the
            // status, to the TypeOSS instance.
            if (TypeList.ContainsKey(objType))
                ((TypeOSS)TypeList[objType]).GetAttr(objSpec, objType, objIDList, attrFilterList, attrNameList, out objSettingList, out objStatus);
            else
            {
                objSettingList = new ObjSettingList();
                objStatus = new ObjStatus();
                objStatus.ack = OBJACK.FAILURE;

                // An unknown type yields FAILURE with one Unknown_object_type entry and an empty
                // settings list.
                Status sts = new Status();
                sts.ErrorCode = ErrorCode.Unknown_object_type;
                sts.ErrorText = "Unknown object type";
                objStatus.statusList.Add(sts);

            }
        }


        /// <summary>
        /// Set values of specified attributes based on attribute filters
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. The object specifier, used to specify the owner of the target object.</param>
        /// <param name="objType" dir="in" optional="F">Manditory. The typeID of the target object.</param>
        /// <param name="objIDList" dir="in" optional="T">Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.</param>
        /// <param name="attrSettingList" dir="in" optional="F" byrefarray="F">Manditory. AttrSetting Array. An attribute's name and desired value.</param>
        /// <param name="objSettingList" dir="out" byrefarray="T">Manditory. ObjSettingList Array. The attributes' resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. Information concerning the success or failure of the request.</param>
        [Description("Set values of specified attributes based on attribute filters")]
        public void SetAttr(
                  [Description("Optional. The object specifier, used to specify the owner of the target object.")]
                      string objSpec,
                  [Description("Manditory. The typeID of the target object.")]
                      string objType,
                  [Description("Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")]
                      List<string> objIDList,
                  [Description("Manditory. AttrSetting Array. An attribute's name and desired value.")]
                      AttrSettingList attrSettingList,
                  [Description("Manditory. ObjSettingList Array. The attributes' resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")]
                      out ObjSettingList objSettingList,
                  [Description("Manditory. Information concerning the success or failure of the request.")]
                      out ObjStatus objStatus)
        {
            if (TypeList.ContainsKey(objType))
                ((TypeOSS)TypeList[objType]).SetAttr(objSpec, objType, objIDList, attrSettingList, out objSettingList, out objStatus);
            else
            {
                // An unknown type returns a freshly constructed status with no entries added and
                // an empty settings list.
                objSettingList = new ObjSettingList();
                objStatus = new ObjStatus();
            }
        }

        /// <summary>
        /// A request to an object for the service parameters supported for specified services
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. string. The object specifier, The object specifier of the owner object.</param>
        /// <param name="objType" dir="in" optional="F">Manditory. string. The typeID of object referenced.</param>
        /// <param name="serviceNameList" dir="in" optional="F" byrefarray="T">Manditory. string array. A list of service names.</param>
        /// <param name="serviceParameterDefList" dir="out" byrefarray="T">Optional. ServiceParameterDefList Dictionary. List of structures that contain a service name with a list of parameter names.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested action.</param>
        [Description("A request to an object for the service parameters supported for specified services")]
        public void GetServiceParameters([Description("Optional. string. The object specifier, The object specifier of the owner object.")]
                                        string objSpec,
                                    [Description("Manditory. string. The typeID of object referenced.")]
                                        string objType,
                                    [Description("Manditory. string array. A list of service names.")]
                                        List<string> serviceNameList,
                                    [Description("Optional. ServiceParameterDefList Dictionary. List of structures that contain a service name with a list of parameter names.")]
                                        out ServiceParameterDefList serviceParameterDefList,
                                    [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")]
                                        out ObjStatus objStatus)
        {
            if (TypeList.ContainsKey(objType))
                ((TypeOSS)TypeList[objType]).GetServiceParameters(objSpec, objType, serviceNameList, out serviceParameterDefList, out objStatus);
            else
            {
                // An unknown type returns a freshly constructed status with no entries added and
                // an empty definition list.
                serviceParameterDefList = new ServiceParameterDefList();
                objStatus = new ObjStatus();
            }
        }


        /// <summary>
        /// A supervisor requests an object to attach itself to the supervisor
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. Specifier of server object to be attached.</param>
        /// <param name="attachToken" dir="out" byrefarray="F">Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.</param>
        /// <param name="attrSettingList" dir="inout" byrefarray="T">Optional. attrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested operation. </param>
        [Description("A supervisor requests an object to attach itself to the supervisor")]
        public void Attach([Description("Manditory. string. Specifier of server object to be attached.")]
                                      string objSpec,
                                   [Description("Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.")]
                                      out uint attachToken,
                                   [Description("Optional. attrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")]
                                      ref AttrSettingList attrSettingList,
                                   [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")]
                                      out ObjStatus objStatus)
        {
            // The object is resolved by ID across all types. An ID that no type owns makes
            // GetObject return null, and a FAILURE status with a zero token is returned. The found
            // object must be an ObjectOSS, or the cast throws.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            if (theObject == null)
            {
                attachToken = 0;
                objStatus = new ObjStatus();
                GetObjStatus(objSpec, "Attach", ErrorCode.Unknown_object_type, ref objStatus);
                return;
            }
            theObject.Attach(objSpec, out attachToken, ref attrSettingList, out objStatus);
        }


        /// <summary>
        /// A supervisor requests to set one or more attributes of an attached object
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. Specifier of server object to be attached.</param>
        /// <param name="attachToken" dir="in" optional="F">Manditory. unsigned integer. Attach token.</param>
        /// <param name="attrSettingList" dir="inout" optional="T" byrefarray="T">Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested operation. </param>
        [Description("A supervisor requests to set one or more attributes of an attached object")]
        public void AttachSetAttr([Description("Manditory. string. Specifier of server object to be attached.")]
                                               string objSpec,
                                          [Description("Manditory. unsigned integer. Attach token.")]
                                               uint attachToken,
                                          [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")]
                                               ref AttrSettingList attrSettingList,
                                          [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")]
                                               out ObjStatus objStatus)
        {
            // Resolves the object the same way as Attach. An unknown ID throws instead of
            // returning a status.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            theObject.AttachSetAttr(objSpec, attachToken, ref attrSettingList, out objStatus);
        }


        /// <summary>
        /// A request is made to a supervisor to attach another object to the supervisor
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. The object specifier for the supervisor.</param>
        /// <param name="targetSpec" dir="in" optional="F">Manditory. unsigned integer. The object specifier of the object to attach.</param>
        /// <param name="attrSettingList" dir="inout" optional="T" byrefarray="T">Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested operation. </param>
        [Description("A request is made to a supervisor to attach another object to the supervisor")]
        public void AttachSupervisedObject([Description("Manditory. string. The object specifier for the supervisor.")]
                                                        string objSpec,
                                                   [Description("Manditory. unsigned integer. The object specifier of the object to attach.")]
                                                        string targetSpec,
                                                   [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")]
                                                        ref AttrSettingList attrSettingList,
                                                   [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")]
                                                        out ObjStatus objStatus)
        {
            // objSpec names the supervisor, and it is resolved the same way as Attach. targetSpec
            // is passed through unresolved.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            theObject.AttachSupervisedObject(objSpec, targetSpec, ref attrSettingList, out objStatus);
        }


        /// <summary>
        /// A supervisor requests an object to detach itself from the supervisor
        /// The specified object is requested to detach itself from the supervisor.
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. The specifier of the attached object </param>
        /// <param name="attachToken" dir="in" optional="F">Manditory. unsigned integer. Attach token.</param>
        /// <param name="attrSettingList" dir="inout" optional="T" byrefarray="T">Optional. AttrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested operation. </param>
        [Description("A supervisor requests an object to detach itself from the supervisor")]
        public void Detach([Description("Manditory. string. The specifier of the attached object ")]
                                        string objSpec,
                                   [Description("Manditory. unsigned integer. Attach token.")]
                                        uint attachToken,
                                   [Description("Optional. AttrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")]
                                        ref AttrSettingList attrSettingList,
                                   [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")]
                                        out ObjStatus objStatus)
        {
            // Resolves the object the same way as Attach. An unknown ID returns a FAILURE
            // status.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            if (theObject == null)
            {
                objStatus = new ObjStatus();
                GetObjStatus(objSpec, "Detach", ErrorCode.Unknown_object_type, ref objStatus);
                return;
            }
            theObject.Detach(objSpec, attachToken, ref attrSettingList, out objStatus);
        }


        /// <summary>
        /// A request is made to a supervisor to detach a specified attached object
        /// This service can be used to request a supervisor to detach a specified attached object.
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. The object specifier for the supervisor.</param>
        /// <param name="targetSpec" dir="in" optional="F">Manditory. unsigned integer. The object specifier of the object to be detached.</param>
        /// <param name="attrSettingList" dir="inout" optional="T" byrefarray="T">Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. Information concerning the result of the requested operation.</param>
        [Description("A request is made to a supervisor to detach a specified attached object")]
        public void DetachSupervisedObject([Description("Manditory. string. The object specifier for the supervisor.")]
                                                       string objSpec,
                                                   [Description("Manditory. unsigned integer. The object specifier of the object to be detached.")]
                                                       string targetSpec,
                                                   [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")]
                                                       ref AttrSettingList attrSettingList,
                                                   [Description("reserved, reserved. ObjStatus structure. Information concerning the result of the requested operation.")]
                                                       out ObjStatus objStatus)
        {
            // objSpec names the supervisor, and it is resolved the same way as Attach. targetSpec
            // is passed through unresolved.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            theObject.DetachSupervisedObject(objSpec, targetSpec, ref attrSettingList, out objStatus);
        }



        /// <summary>
        /// A supervisor requests an object to reattach to itself to the new supervisor
        /// </summary>
        /// <param name="objSpec" dir="in" optional="F">Manditory. string. Specifier of server object to be attached.</param>
        /// <param name="attachToken" dir="out" byrefarray="F">Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.</param>
        /// <param name="attrSettingList" dir="inout" optional="T" byrefarray="T">Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.</param>
        /// <param name="objStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested action.</param>
        [Description("A supervisor requests an object to reattach to itself to the new supervisor")]
        public void Reattach([Description("Manditory. string. Specifier of server object to be attached.")]
                                          string objSpec,
                                     [Description("Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.")]
                                          out uint attachToken,
                                     [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")]
                                          ref AttrSettingList attrSettingList,
                                     [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")]
                                          out ObjStatus objStatus)
        {
            // Resolves the object the same way as Attach. An unknown ID returns a FAILURE
            // status with a zero token.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            if (theObject == null)
            {
                attachToken = 0;
                objStatus = new ObjStatus();
                GetObjStatus(objSpec, "Reattach", ErrorCode.Unknown_object_type, ref objStatus);
                return;
            }
            theObject.Reattach(objSpec, out attachToken, ref attrSettingList, out objStatus);
        }


        /// <summary>
        /// A request for an object to perform an action
        /// </summary>
        /// <param name="objSpec" dir="in" optional="T">Optional. string. The object specifier of the target object or owner of the target object.</param>
        /// <param name="operationID" dir="in" optional="F">Manditory. unsigned integer. Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise.</param>
        /// <param name="objectAction" dir="in" optional="F">Manditory. string. Specific action requested.</param>
        /// <param name="objectActionParameterRequestList" dir="in" optional="T">Optional. ObjectActionParameterRequestList Dictionary. A list of name/value pair arguments providing additional information about the request.</param>
        /// <param name="objectActionParameterResultList" dir="out" byrefarray="T">Optional. ObjectActionParameterResultList Dictionary. A list of name value pair arguments providing additional information about the reply.</param>
        /// <param name="objectLinklD" dir="out" optional="F">Manditory. unsigned integer. Set to non-zero if and only if additional completion reports will be sent. </param>
        /// <param name="objectActionStatus" dir="out" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the requested action.</param>
        [Description("A request for an object to perform an action")]
        public void ObjectAction([Description("Optional. string. The object specifier of the target object or owner of the target object.")]
                                             string objSpec,
                                         [Description("Manditory. unsigned integer. Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise.")]
                                             uint operationID,
                                         [Description("Manditory. string. Specific action requested.")]
                                             string objectAction,
                                         [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name/value pair arguments providing additional information about the request.")]
                                             ObjectActionParameterRequestList objectActionParameterRequestList,
                                         [Description("Optional. ObjectActionParameterResultList Dictionary. A list of name value pair arguments providing additional information about the reply.")]
                                             out ObjectActionParameterResultList objectActionParameterResultList,
                                         [Description("Manditory. unsigned integer. Set to non-zero if and only if additional completion reports will be sent. ")]
                                             out uint objectLinklD,
                                         [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")]
                                             out ObjectActionStatus objectActionStatus)
        {
            // Although objSpec is documented as optional, it is used here to find the object. An
            // unknown or absent ID throws instead of returning a status.
            ObjectOSS theObject = (ObjectOSS)GetObject(objSpec);
            theObject.ObjectAction(objSpec, operationID, objectAction, objectActionParameterRequestList,
                                   out objectActionParameterResultList, out objectLinklD, out objectActionStatus);
        }

        /// <summary>
        /// Notification that a delayed action has been completed, successfully or unsuccessfully
        /// </summary>
        /// <param name="operationID" dir="in" optional="F">Manditory. unsigned integer. Operation identifier. Set to the same value as in the original request. </param>
        /// <param name="operationActionStatus" dir="in" byrefarray="F">Manditory. ObjStatus structure. Information concerning the result of the service completion.</param>
        /// <param name="objectActionParameterResultList" dir="out" byrefarray="T">Optional. ObjectActionParameterRequestList Dictionary. A list of name value pair arguments providing additional information about the reply. </param>
        /// <param name="objectActionReportStatus" dir="out" optional="F">Manditory. Binary. Indicates whether the report has been received with no errors.</param>
        [Description("Notification that a delayed action has been completed, successfully or unsuccessfully")]
        public void ObjectActionCompletion([Description("Manditory. unsigned integer. Operation identifier. Set to the same value as in the original request. ")]
                                                       uint operationID,
                                                   [Description("Manditory. ObjStatus structure. Information concerning the result of the service completion.")]
                                                       ObjectActionStatus operationActionStatus,
                                                   [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name value pair arguments providing additional information about the reply. ")]
                                                       ObjectActionParameterResultList objectActionParameterResultList,
                                                   [Description("Manditory. Binary. Indicates whether the report has been received with no errors.")]
                                                       out uint objectActionReportStatus)
        {
            // Always reports 0 and does nothing else with the completion.
            objectActionReportStatus = 0;
        }

        public int AttrChangeCallBack(string name, object value)
        {
            // The host object stored as theUser must implement IE39Callbacks, or this cast throws.
            IE39Callbacks theCallBack = (IE39Callbacks)theUser;

            // Each call reports exactly one attribute, wrapped in a one-element array.
            E39Attribute[] paramList = new E39Attribute[1];
            paramList[0] = new E39Attribute();
            paramList[0].Name = name;
            paramList[0].Value = value;

            IE39Attribute[] attrList;
            int status;

            attrList = paramList;
            // The change is always reported under ObjectType.ProcessJob, whichever object changed.
            // The host's return value is passed back unchanged.
            status = theCallBack.InformAttrChange(ObjectType.ProcessJob, ref attrList);

            return status;
        }

        /// <summary>
        /// Appends one status entry for errorCode and marks the whole request FAILURE. objID and
        /// FunctionName do not appear in the entry.
        /// </summary>
        public void GetObjStatus(string objID, string FunctionName, MIDEVO.Framework.FA.Core.CommonTypes.ErrorCode errorCode, ref ObjStatus objStatus)
        {
            Status sts = new Status();
            sts.ErrorCode = errorCode;
            // The text is the enum name with underscores turned into spaces. For example,
            // Unknown_target_object_type becomes "Unknown target object type".
            sts.ErrorText = errorCode.ToString().Replace('_', ' ');
            objStatus.statusList.Add(sts);

            // A single call forces the overall ack to FAILURE, even if other items in the same
            // request succeeded.
            objStatus.ack = OBJACK.FAILURE;
        }
    }
}
