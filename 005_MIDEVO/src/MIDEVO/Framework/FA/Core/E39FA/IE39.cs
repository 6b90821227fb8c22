/*
 * Declares the object services contract: a type registry reached through TypeList and
 * RegisterType, plus request methods that take inputs as plain parameters and return results
 * through out parameters. Every method except RegisterType, ObjectAction and
 * ObjectActionCompletion reports its outcome in an out ObjStatus. ObjectAction instead returns an
 * ObjectActionStatus and an objectLinklD, and ObjectActionCompletion carries the same operationID
 * so a delayed result can be matched to its request. According to their descriptions, Attach and
 * Reattach hand out the attachToken that AttachSetAttr and Detach take back, so those calls come
 * after an attach has been granted.
 */
using System.Collections;
using System.Collections.Generic;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    using System.ComponentModel;
    /// <summary>
    /// Parameter modes matter to implementers: out arguments must be assigned on every return path,
    /// failures included, while ref arguments must be definitely assigned by the caller and may be
    /// replaced. So Create, Delete and the attach and detach methods need a variable even for their
    /// optional AttrSettingList, which may hold null, and GetServiceNames may swap the caller's
    /// objTypeList. Create's objSpec goes in as the creating agent's specifier and comes back as
    /// the new instance's. GetType takes parameters, so in an implementing class it overloads
    /// object.GetType() rather than hiding it.
    /// </summary>
    public interface IE39
    {
        // Get all registered type
        ThreadSafeDictionary<string, object> TypeList { get; }

        /// <summary>
        /// Both the argument and the result are typed object, so callers cast the returned value;
        /// the signature does not tie it to TypeList's string keys, which each implementation
        /// chooses.
        /// </summary>
        object RegisterType(object aType);

        /// <summary>
        /// Retrieve the names of any attributes of objects owned by that particular service provider.
        /// </summary>
        /// <param name="objSpec">The object specifier, used to specify the owner of the target object.</param>
        /// <param name="objTypeList">The typeID of the target object owned by the service provider. aType may use wild characters.</param>
        /// <param name="attrNameSettingList">The names of the attributes of each of the target object(s).</param>
        /// <param name="objStatus">Information concerning the success or failure of the request.</param>
        [Description("Get names of attributes of objects owned by the service provider")]
        void GetAttrName([Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Mandatory. string Array. The typeID of the target object owned by the service provider. aType may use wild characters.")]List<string> objTypeList,
                 [Description("Mandatory. AttrName Array. The names of the attributes of each of the target object(s).")] out AttrNameSettingList attrNameSettingList,
            [Description("Mandatory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// GetType
        /// </summary>
        [Description("Get types for objects owned by the service provider")]
        void GetType([Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Manditory. String Array. The attributes resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")] out List<string> objTypeList,
                    [Description("Manditory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// GetServiceNames
        /// </summary>
        [Description("A request to an object owner for a list of services supported by its owned objects")]
        void GetServiceNames([Description("Optional. The object specifier of the owner object.")] string objSpec,
            [Description("Mandatory. string Array. A list of object typeID values")] ref List<string> objTypeList,
                [Description("Mandatory. ObjectServiceList Array. List of structures of the form aType. (list of) service names.")] out ObjectServiceList objServiceList,
            [Description("Mandatory. Information concerning the result of the requested action.")] out ObjStatus objStatus);

        /// <summary>
        /// A request is made to create an object
        /// </summary>
        [Description("A request is made to create an object")]
        void Create([Description("Manditory. string. In the request, the object specifier of agent providing the object create service. In the response, the object specifier of the new instance.")] ref string objSpec,
            [Description("Manditory. string. The typeID of the target object.")] string objType,
                [Description("Optional. AttrSettingList Dictionary. Initial attribute settings. Conditions for inclusion of an attribute are object-specific in both request and response. ")] ref AttrSettingList attrSettingList, 
                    [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// A request is made to delete an object
        /// </summary>
        [Description("A request is made to delete an object")]
        void Delete([Description("Manditory. string. The object specifier of the object to be deleted. ")] string objSpec,
            [Description("Optional. AttrSettingList Dictionary. Conditions for inclusion of an attribute are object-specific both request and response. ")] ref AttrSettingList attrSettingList,
                    [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// GetAttr
        /// </summary>
        [Description("Get values of specified attributes based on attribute filters.")]
        void GetAttr([Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Manditory. The typeID of the target object.")] string objType,
                [Description("Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")] List<string> objIDList,
                    [Description("Optional. AttrFilter Array. An attribute anFilter to be applied to the target object. If both AttrFilter and objID are omitted, attributes are requested for all instances of the target object typeID.")] ArrayList attrFilterList,
                      [Description("Optional. AttrNameList (String Array). The name of a desired attribute. If the name is aType, and if aType (above) is omitted, then the object typeID of all subordinate objects is requested. If omitted, then all public attributes of the target object are requested.")] List<string> attrNameList,
                          [Description("Manditory. ObjSettingList Array. Attributes that match the specified characteristics, per qualifying object instance. Setting value may not be valid if corresponding ObjStatus shows a failure.")] out ObjSettingList objSettingList,
                             [Description("Manditory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// SetAttr
        /// </summary>
        [Description("Set values of specified attributes based on attribute filters")]
        void SetAttr([Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Manditory. The typeID of the target object.")] string objType,
                [Description("Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")] List<string> objIDList,
                     [Description("Manditory. AttrSetting Array. An attribute's name and desired value.")] AttrSettingList attrSettingList,
                           [Description("Manditory. ObjSettingList Array. The attributes' resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")] out ObjSettingList objSettingList,
                             [Description("Manditory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// GetServiceParameters
        /// </summary>
        [Description("A request to an object for the service parameters supported for specified services")]
        void GetServiceParameters([Description("Optional. string. The object specifier, The object specifier of the owner object.")] string objSpec,
            [Description("Manditory. string. The typeID of object referenced.")] string objType,
                [Description("Manditory. string array. A list of service names.")] List<string> serviceNameList,
                     [Description("Optional. ServiceParameterDefList Dictionary. List of structures that contain a service name with a list of parameter names.")] out ServiceParameterDefList serviceParameterDefList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjStatus objStatus);

        /// <summary>
        /// Attach
        /// </summary>
        [Description("A supervisor requests an object to attach itself to the supervisor")]
        void Attach([Description("Manditory. string. Specifier of server object to be attached.")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.")] out uint attachToken,
                    [Description("Optional. attrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
                        [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// AttachSetAttr
        /// </summary>
        [Description("A supervisor requests to set one or more attributes of an attached object")]
        void AttachSetAttr([Description("Manditory. string. Specifier of server object to be attached.")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token.")] uint attachToken,
                [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
                      [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// AttachSupervisedObject
        /// </summary>
        [Description("A request is made to a supervisor to attach another object to the supervisor")]
        void AttachSupervisedObject([Description("Manditory. string. The object specifier for the supervisor.")] string objSpec,
            [Description("Manditory. unsigned integer. The object specifier of the object to attach.")] string targetSpec,
                [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
                      [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// Detach
        /// </summary>
        [Description("A supervisor requests an object to detach itself from the supervisor")]
        void Detach([Description("Manditory. string. The specifier of the attached object ")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token.")] uint attachToken,
                [Description("Optional. AttrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
                       [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// DetachSupervisedObject
        /// </summary>
        [Description("A request is made to a supervisor to detach a specified attached object")]
        void DetachSupervisedObject([Description("Manditory. string. The object specifier for the supervisor.")] string objSpec,
            [Description("Manditory. unsigned integer. The object specifier of the object to be detached.")] string targetSpec,
                [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
                     [Description("reserved, reserved. ObjStatus structure. Information concerning the result of the requested operation.")] out ObjStatus objStatus);

        /// <summary>
        /// Reattach
        /// </summary>
        [Description("A supervisor requests an object to reattach to itself to the new supervisor")]
        void Reattach([Description("Manditory. string. Specifier of server object to be attached.")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.")] out uint attachToken,
                   [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
                        [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjStatus objStatus);

        /// <summary>
        /// ObjectAction
        /// </summary>
        [Description("A request for an object to perform an action")]
        void ObjectAction([Description("Optional. string. The object specifier of the target object or owner of the target object.")] string objSpec,
            [Description("Manditory. unsigned integer. Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise.")] uint operationID,
                [Description("Manditory. string. Specific action requested.")] string objectAction,
                    [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name/value pair arguments providing additional information about the request.")] ObjectActionParameterRequestList objectActionParameterRequestList,
                       [Description("Optional. ObjectActionParameterResultList Dictionary. A list of name value pair arguments providing additional information about the reply.")] out ObjectActionParameterResultList objectActionParameterResultList,
                            [Description("Manditory. unsigned integer. Set to non-zero if and only if additional completion reports will be sent. ")] out uint objectLinklD,
                                [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjectActionStatus objectActionStatus);

        /// <summary>
        /// ObjectActionCompletion
        /// </summary>
        [Description("Notification that a delayed action has been completed, successfully or unsuccessfully")]
        void ObjectActionCompletion([Description("Manditory. unsigned integer. Operation identifier. Set to the same value as in the original request. ")] uint operationID,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the service completion.")] ObjectActionStatus operationActionStatus,
                   [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name value pair arguments providing additional information about the reply. ")] ObjectActionParameterResultList objectActionParameterResultList,
                     [Description("Manditory. Binary. Indicates whether the report has been received with no errors.")] out uint objectActionReportStatus);
    }
}
