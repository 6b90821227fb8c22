using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E90FA;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// Indicates an E39 Attribute
    /// </summary>
    [Description("Indicates an E39 Attribute")]
    public interface IE39Attribute
    {
        /// <summary>
        /// The attribute's name.
        /// </summary>
        [Description("The attribute's name.")]
        string Name { get; }
        
        /// <summary>
        /// The attribute's value.
        /// </summary>
        [Description("The attribute's value.")]
        Object Value { get; }
    }
    
    /// <summary>
    /// Error information.
    /// </summary>
    [Description("Error information.")]
    public struct Status
    {
        /// <summary>
        /// Error code of the failure; pairs with ErrorText. This is the E39 Status, distinct from
        /// the E40 Status struct of the same name, so the namespace decides which one a file sees.
        /// </summary>
        public ErrorCode ErrorCode;
        
        /// <summary>
        /// Human-readable text for ErrorCode; may be null or empty when there is no error to
        /// describe.
        /// </summary>
        public string ErrorText;
    }
    
    /// <summary>
    /// Object type identifiers for the service layer. Members have no explicit values, so their
    /// numbers follow declaration order; inserting a member shifts every later value.
    /// </summary>
    public enum ObjectType
    {
        Carrier, 
        Substrate, 
        ControlJob, 
        ProcessJob, 
        SubstrateLocation, 
        PerformanceTrackingModule, 
        Port,
        CarrierLoc,
        BatchLoc,
        Partition,
        Global
    }
    
    /// <summary>	
    /// Interface of each individual object.
    /// </summary>
    [Description("Interface of each individual object.")]
    public interface IObject
    {
        /// <summary>
        /// Lets the owning type container release the object; it is declared on the interface so
        /// callers can dispose through IObject.
        /// </summary>
        void Dispose();

	    /// <summary>
	    /// Current attribute settings of this object, as returned by attribute queries and updated
	    /// by set requests.
	    /// </summary>
	    AttrSettingList attrSettingList { get; }

        /// <summary>
        /// Object ID used as the key into the owning ITypeOSS objectList.
        /// </summary>
        string objID { get; }

        /// <summary>
        /// Integer handle; pseudo objects are keyed by this value in ITypeOSS pseudoObjList until
        /// ObjectIncarnate gives them a string objID.
        /// </summary>
        int handle { get; }
    }
    
    /// <summary>	
    /// Interface of containing object of the objects with the same typeID. One instance only for each Objtype.
    /// </summary>
    [Description("Interface of containing object of the objects with the same typeID. One instance only for each Objtype.")]
    public interface ITypeOSS
    {
        /// <summary>
        /// To register all the service calls (function entrances) for the type.
        /// </summary>
        [Description("To register all the service calls (function entrances) for the type.")]
        void RegisterServiceCalls(ServiceCallList serviceCallList);

        /// <summary>
        /// Type identifier string this container serves; one container exists per type.
        /// </summary>
        string objType { get; }

        /// <summary>
        /// Live objects keyed by objID. The dictionary is thread safe because services and
        /// callbacks may touch it from different threads.
        /// </summary>
        ThreadSafeDictionary<string, Object> objectList { get; }
        
        /// <summary>
        /// Objects that have a handle but no objID yet, keyed by handle; ObjectIncarnate moves one
        /// of them to objectList under the given objID.
        /// </summary>
        ThreadSafeDictionary<int, Object> pseudoObjList { get; }
        
        /// <summary>
        /// Attribute names reported by GetAttrName for this type.
        /// </summary>
        List<string> attrNameList { get; }

        /// <summary>
        /// Service names reported by GetServiceNames for this type; they should match the calls
        /// added in RegisterServiceCalls.
        /// </summary>
        List<string> serviceNameList { get; }
        
        /// <summary>
        /// A request is made to delete an object
        /// </summary>
        /// <param name="objID">Manditory. string. The Object ID of the object to be deleted. </param>
        /// <param name="objStatus">Manditory. ObjStatus structure. Information concerning the success or failure of the request.</param>
        [Description("A request is made to delete an object")]
        void ObjectDelete(
            [Description("Manditory. string. The Object ID of the object to be deleted. ")] string objID,
            [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")]ref ObjStatus objStatus);
        
        /// <summary>
        /// Incarnate a pseudo object to a real object.
        /// </summary>
        [Description("Incarnate a pseudo object to a real object.")]
        void ObjectIncarnate(int handle, string objID);
    }
    
    /// <summary>
    /// Signature that every per-type action handler registered in a ServiceCallList must match. It
    /// mirrors IE39.ObjectAction so a request can be passed straight through to the handler. A
    /// non-zero objectLinkID promises a later ObjectActionCompletion for the same operationID.
    /// </summary>
    public delegate void ServiceCall(
        [Description("Optional. string. The object specifier of the target object or owner of the target object.")] string objSpec,
        [Description("Manditory. unsigned integer. Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise.")] uint operationID,
        [Description("Manditory. string. Specific action requested.")] string objectAction,
        [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name/value pair arguments providing additional information about the request.")] ObjectActionParameterRequestList objectActionParameterRequestList,
        [Description("Optional. ObjectActionParameterResultList Dictionary. A list of name value pair arguments providing additional information about the reply.")]out ObjectActionParameterResultList objectActionParameterResultList,
        [Description("Manditory. unsigned integer. Set to non-zero if and only if additional completion reports will be sent. ")]out uint objectLinklD,
        [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjectActionStatus objectActionStatus);
    
    /// <summary>
    /// Status of action request.
    /// </summary>
    [Description("Status of action request.")]
    public enum ObjectActionAcknowledgement
    {
        /// <summary>
        /// Action was performed successfully.
        /// </summary>
        [Description("Action was performed successfully.")]
        OK,
        
        /// <summary>
        /// Action does not exist.
        /// </summary>
        [Description("Action does not exist.")]
        NonExist,
        
        /// <summary>
        /// Cannot perform now - try later 
        /// </summary>
        [Description("Cannot perform now - try later ")]
        TryLater,
        
        /// <summary>
        ///  Action will be performed and notification sent later. 
        /// </summary>
        [Description("Action will be performed and notification sent later. ")]
        ExecuteLater,
        
        /// <summary>
        /// Action is prohibited.
        /// </summary>
        [Description("Action is prohibited.")]
        Denied,
        
        /// <summary>
        /// Target object unknown.
        /// </summary>
        [Description("Target object unknown.")]
        ObjUnknown
    }
    
    /// <summary>
    /// Callback raised by the object services to report attribute changes upward.
    /// </summary>
    public interface IE39Callbacks
    {
        /// <summary>
        /// Inform that an attribute of the object has been changed.
        /// </summary>
        [Description("Inform that an attribute of the object has been changed.")]
        int InformAttrChange(ObjectType objectType, ref IE39Attribute[] newValues);
    }

    /// <summary>
    /// Interface of E39 Object Services. Each interface function is the implementation of one of the object services stated in the SEMI E39.
    /// </summary>
    public interface IE39
    {
        /// <summary>
        /// Registers a per-type container and adds it to TypeList. Typed as object, so the caller
        /// must pass something the implementation accepts as a type container.
        /// </summary>
        object RegisterType(object aType);
        
        /// <summary>
        /// Registered type containers keyed by type name; service requests that name a type are
        /// looked up here.
        /// </summary>
        ThreadSafeDictionary<string, Object> TypeList { get; }
        
        /// <summary>
        /// Get names of attributes of objects owned by the service provider
        /// </summary>
        [Description("Get names of attributes of objects owned by the service provider")]
        void GetAttrName(
            [Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Mandatory. string Array. The typeID of the target object owned by the service provider. aType may use wild characters.")] List<string> objTypeList,
            [Description("Mandatory. AttrName Array. The names of the attributes of each of the target object(s).")] out AttrNameSettingList attrNameSettingList,
            [Description("Mandatory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// Get types for objects owned by the service provider
        /// </summary>
        [Description("Get types for objects owned by the service provider")]
        void GetType(
            [Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Manditory. String Array. The attributes resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")] out List<string> objTypeList,
            [Description("Manditory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// A request to an object owner for a list of services supported by its owned objects
        /// </summary>
        [Description("A request to an object owner for a list of services supported by its owned objects")]
        void GetServiceNames(
            [Description("Optional. The object specifier of the owner object.")] string objSpec,
            [Description("Mandatory. string Array. A list of object typeID values")]ref List<string> objTypeList,
            [Description("Mandatory. ObjectServiceList Array. List of structures of the form aType. (list of) service names.")]out ObjectServiceList objServiceList,
            [Description("Mandatory. Information concerning the result of the requested action.")] out ObjStatus objStatus);

        /// <summary>
        /// A request is made to create an object
        /// </summary>
        [Description("A request is made to create an object")]
        void Create(
            [Description("Manditory. string. In the request, the object specifier of agent providing the object create service. In the response, the object specifier of the new instance.")] ref string objSpec,
            [Description("Manditory. string. The typeID of the target object.")] string objType,
            [Description("Optional. AttrSettingList Dictionary. Initial attribute settings. Conditions for inclusion of an attribute are object-specific in both request and response. ")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// A request is made to delete an object
        /// </summary>
        [Description("A request is made to delete an object")]
        void Delete(
            [Description("Manditory. string. The object specifier of the object to be deleted. ")] string objSpec,
            [Description("Optional. AttrSettingList Dictionary. Conditions for inclusion of an attribute are object-specific both request and response. ")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// Get values of specified attributes based on attribute filters.
        /// </summary>
        [Description("Get values of specified attributes based on attribute filters.")]
        void GetAttr(
            [Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Manditory. The typeID of the target object.")] string objType,
            [Description("Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")] List<string> objIDList,
            [Description("Optional. AttrFilter Array. An attribute anFilter to be applied to the target object. If both AttrFilter and objID are omitted, attributes are requested for all instances of the target object typeID.")] ArrayList attrFilterList,
            [Description("Optional. AttrNameList (String Array). The name of a desired attribute. If the name is aType, and if aType (above) is omitted, then the object typeID of all subordinate objects is requested. If omitted, then all public attributes of the target object are requested.")] List<string> attrNameList,
            [Description("Manditory. ObjSettingList Array. Attributes that match the specified characteristics, per qualifying object instance. Setting value may not be valid if corresponding ObjStatus shows a failure.")] out ObjSettingList objSettingList,
            [Description("Manditory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// Set values of specified attributes based on attribute filters
        /// </summary>
        [Description("Set values of specified attributes based on attribute filters")]
        void SetAttr(
            [Description("Optional. The object specifier, used to specify the owner of the target object.")] string objSpec,
            [Description("Manditory. The typeID of the target object.")] string objType,
            [Description("Optional. String Array. The identifier of the target object. If present, identifiers are treated as a pre-anFilter of the form objID = <identifier>, where the individual identifiers are joined with logical ORs.")] List<string> objIDList,
            [Description("Manditory. AttrSetting Array. An attribute's name and desired value.")] AttrSettingList attrSettingList,
            [Description("Manditory. ObjSettingList Array. The attributes' resulting values. Requested setting value(s) may have not changed if corresponding ObjStatus shows a failure.")] out ObjSettingList objSettingList,
            [Description("Manditory. Information concerning the success or failure of the request.")] out ObjStatus objStatus);

        /// <summary>
        /// A request to an object for the service parameters supported for specified services
        /// </summary>
        [Description("A request to an object for the service parameters supported for specified services")]
        void GetServiceParameters(
            [Description("Optional. string. The object specifier, The object specifier of the owner object.")] string objSpec,
            [Description("Manditory. string. The typeID of object referenced.")] string objType,
            [Description("Manditory. string array. A list of service names.")] List<string> serviceNameList,
            [Description("Optional. ServiceParameterDefList Dictionary. List of structures that contain a service name with a list of parameter names.")] out ServiceParameterDefList serviceParameterDefList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjStatus objStatus);

        /// <summary>
        /// A supervisor requests an object to attach itself to the supervisor
        /// </summary>
        [Description("A supervisor requests an object to attach itself to the supervisor")]
        void Attach(
            [Description("Manditory. string. Specifier of server object to be attached.")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.")] out uint attachToken,
            [Description("Optional. attrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// A supervisor requests to set one or more attributes of an attached object
        /// </summary>
        [Description("A supervisor requests to set one or more attributes of an attached object")]
        void AttachSetAttr(
            [Description("Manditory. string. Specifier of server object to be attached.")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token.")] uint attachToken,
            [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// A request is made to a supervisor to attach another object to the supervisor
        /// </summary>
        [Description("A request is made to a supervisor to attach another object to the supervisor")]
        void AttachSupervisedObject(
            [Description("Manditory. string. The object specifier for the supervisor.")] string objSpec,
            [Description("Manditory. unsigned integer. The object specifier of the object to attach.")] string targetSpec,
            [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// A supervisor requests an object to detach itself from the supervisor
        /// </summary>
        [Description("A supervisor requests an object to detach itself from the supervisor")]
        void Detach(
            [Description("Manditory. string. The specifier of the attached object ")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token.")] uint attachToken,
            [Description("Optional. AttrSettingList Dictionary. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested operation. ")] out ObjStatus objStatus);

        /// <summary>
        /// A request is made to a supervisor to detach a specified attached object
        /// </summary>
        [Description("A request is made to a supervisor to detach a specified attached object")]
        void DetachSupervisedObject(
            [Description("Manditory. string. The object specifier for the supervisor.")] string objSpec,
            [Description("Manditory. unsigned integer. The object specifier of the object to be detached.")] string targetSpec,
            [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
            [Description("reserved, reserved. ObjStatus structure. Information concerning the result of the requested operation.")] out ObjStatus objStatus);

        /// <summary>
        /// A supervisor requests an object to reattach to itself to the new supervisor
        /// </summary>
        [Description("A supervisor requests an object to reattach to itself to the new supervisor")]
        void Reattach(
            [Description("Manditory. string. Specifier of server object to be attached.")] string objSpec,
            [Description("Manditory. unsigned integer. Attach token. A value of zero shall be used if and only if the request to attach is denied.")] out uint attachToken,
            [Description("Optional. AttrSetting Array. Settings for specific attributes. Object-dependent. Attributes in the list sent in the request and the response may be different.")] ref AttrSettingList attrSettingList,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjStatus objStatus);

        /// <summary>
        /// A request for an object to perform an action
        /// </summary>
        [Description("A request for an object to perform an action")]
        void ObjectAction(
            [Description("Optional. string. The object specifier of the target object or owner of the target object.")] string objSpec,
            [Description("Manditory. unsigned integer. Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise.")] uint operationID,
            [Description("Manditory. string. Specific action requested.")] string objectAction,
            [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name/value pair arguments providing additional information about the request.")] ObjectActionParameterRequestList objectActionParameterRequestList,
            [Description("Optional. ObjectActionParameterResultList Dictionary. A list of name value pair arguments providing additional information about the reply.")] out ObjectActionParameterResultList objectActionParameterResultList,
            [Description("Manditory. unsigned integer. Set to non-zero if and only if additional completion reports will be sent. ")]out uint objectLinklD,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the requested action.")] out ObjectActionStatus objectActionStatus);

        /// <summary>
	    /// Notification that a delayed action has been completed, successfully or unsuccessfully
	    /// </summary>
        [Description("Notification that a delayed action has been completed, successfully or unsuccessfully")]
        void ObjectActionCompletion(
            [Description("Manditory. unsigned integer. Operation identifier. Set to the same value as in the original request. ")] uint operationID,
            [Description("Manditory. ObjStatus structure. Information concerning the result of the service completion.")] ObjectActionStatus operationActionStatus,
            [Description("Optional. ObjectActionParameterRequestList Dictionary. A list of name value pair arguments providing additional information about the reply. ")] ObjectActionParameterResultList objectActionParameterResultList,
            [Description("Manditory. Binary. Indicates whether the report has been received with no errors.")] out uint objectActionReportStatus);
    }
}
