/*
 * Defines the parameter-name constants for E39 object services and, through Names, a table that
 * maps each service name to the parameter names it takes, in order. The other types are data
 * holders for those parameters: attribute filters and settings, action request and result lists,
 * status records and a name/value attribute. Attribute settings use the lock-guarded dictionary
 * from ConcurrentCollections, while the action parameter and lookup lists are plain Dictionary
 * subclasses with no locking.
 */
namespace MIDEVO.Framework.FA.Core.E39FA
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using MIDEVO.Framework.FA.Core.ConcurrentCollections;

    public class SERVICEPARAMETER
    {
        public const string AttrData = "AttrSetting AttrSettingListAttrData";
        public const string AttrFilter = "AttrFilter";
        public const string AttrName = "AttrName";
        public const string AttrReln = "AttrReln";
        public const string AttrSetting = "AttrSetting";
        public const string ErrorCode = "ErrorCode";
        public const string ErrorText = "ErrorText";
        public const string ObjAck = "ObjAck";
        public const string ObjectAction = "ObjectAction";
        public const string ObjectActionAcknowledgement = "ObjectActionAcknowledgement";
        public const string ObjectActionParameterRequest = "ObjectActionParameterRequest";
        public const string ObjectActionParameterResult = "ObjectActionParameterResult";
        public const string ObjectActionReportStatus = "ObjectActionReportStatus";
        public const string ObjectActionStatus = "ObjectActionStatus";
        public const string ObjectLinklD = "ObjectLinklD";
        public const string ObjectServiceList = "ObjectServiceList";
        public const string ObjID = "ObjID";
        public const string ObjSetting = "ObjSetting";
        public const string ObjSpec = "ObjSpec";
        public const string ObjStatus = "ObjStatus";
        public const string ObjType = "ObjType";
        public const string OperationID = "OperationID";
        public const string ServiceName = "ServiceName";
        public const string ServiceParameterDef = "ServiceParameterDef";
        public const string ServiceParameterName = "ServiceParameterName";
        public const string ServiceParameterValue = "ServiceParameterValue";
        public const string Status = "Status";

        /// <summary>
        /// Builds a new table on every read, so callers may change the returned lists without
        /// affecting later reads; the property is virtual, so a subclass can supply another table.
        /// "GetAttr", for example, maps to ObjSpec, ObjType, ObjID, AttrFilter and AttrName in that
        /// order. Each service name may appear only once, because Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        public virtual ServiceParameterDefList Names
        {
            get
            {
                ServiceParameterDefList defs = new ServiceParameterDefList();
                defs.Add("GetAttr", new List<string> { ObjSpec, ObjType, ObjID, SERVICEPARAMETER.AttrFilter, AttrName });
                defs.Add("SetAttr", new List<string> { ObjSpec, ObjType, ObjID, AttrSetting });
                defs.Add("GetType", new List<string> { ObjSpec });
                defs.Add("GetAttrName", new List<string> { ObjSpec, ObjType });
                defs.Add("Create", new List<string> { ObjSpec, ObjType, AttrSetting });
                defs.Add("Attach", new List<string> { ObjSpec, AttrSetting });
                defs.Add("AttachSetAttr", new List<string> { ObjSpec, AttrSetting });
                defs.Add("Detach", new List<string> { ObjSpec, AttrSetting });
                defs.Add("Reattach", new List<string> { ObjSpec, AttrSetting });
                defs.Add("AttachSupervisedObject", new List<string> { ObjSpec, AttrSetting });
                defs.Add("DetachSupervisedObject", new List<string> { ObjSpec, AttrSetting });
                // This service is keyed by the ObjectAction constant and also lists that same name
                // among its own parameters.
                defs.Add(ObjectAction, new List<string> { OperationID, ObjSpec, ObjectAction, ObjectActionParameterRequest });
                defs.Add("GetServiceNames", new List<string> { ObjSpec, ObjType });
                defs.Add("GetServiceParameters", new List<string> { ObjSpec, ObjType, ObjID, ServiceName });
                defs.Add("ObjectActionCompletion", new List<string> { OperationID, SERVICEPARAMETER.ObjectActionStatus, ObjectActionParameterResult });
                return defs;
            }
        }
    }

    [Description("Attribute anFilter.")]
    public class AttrFilter
    {
        public string attrName;
        public object AttrData;
        /// <summary>
        /// Defaults to AttrReln.EqualTo when the caller does not set a relation.
        /// </summary>
        public AttrReln relation = AttrReln.EqualTo;
    }

    /// <summary>
    /// Inherits the dictionary's locking and its Add rule: a second Add for the same attribute name
    /// keeps the first value, so use the indexer or Merge to change a setting.
    /// </summary>
    [Description("The name and value of an attribute.")]
    public class AttrSettingList : ThreadSafeDictionary<string, object>
    {
    }

    /// <summary>
    /// A plain Dictionary with no lock, so access from several threads needs outside locking, and
    /// Add throws ArgumentException for a duplicate name.
    /// </summary>
    [Description("Structure composed of a name and a value for a given object parameter used in the request.")]
    public class ObjectActionParameterRequestList : Dictionary<string, object>
    {
    }

    /// <summary>
    /// Derives from the request list, so a result list can be passed wherever a request list is
    /// expected.
    /// </summary>
    [Description("Structure composed of a name and a value for a given object parameter used in the result.")]
    public class ObjectActionParameterResultList : ObjectActionParameterRequestList
    {
    }

    [Description("Result of the action request.")]
    public class ObjectActionStatus
    {
        public ObjectActionAcknowledgement actAck;
        public Status Status = default(Status);
    }

    [Description("Specified the services supported by a given object typeID.")]
    public class ObjectServiceList : Dictionary<string, List<string>>
    {
    }

    /// <summary>
    /// The outer map from string to settings has no lock, while each AttrSettingList inside it
    /// guards its own entries.
    /// </summary>
    [Description("Attribute values for an object instance.")]
    public class ObjSettingList : Dictionary<string, AttrSettingList>
    {
    }

    [Description("List of Attribute names of ObjectOSS Type list.")]
    public class AttrNameSettingList : Dictionary<string, List<string>>
    {
    }

    [Description("Information concerning the success or failure of the operation.")]
    public class ObjStatus
    {
        public MIDEVO.Framework.FA.Core.CommonTypes.OBJACK ack;
        /// <summary>
        /// Starts as an empty list, so it is not null unless a caller assigns null.
        /// </summary>
        public List<Status> statusList = new List<Status>();
    }

    [Description("A dictionary of the namesof all parameters that are used for a service.")]
    public class ServiceParameterDefList : Dictionary<string, List<string>>
    {
    }

    [Description("A ServiceCallList of a service name and a list of the parameter names that are supported by an object typeID.")]
    public class ServiceCallList : Dictionary<string, ServiceCall>
    {
    }

    /// <summary>
    /// Name starts as an empty string and Value as null until set; both properties simply read and
    /// write their backing fields.
    /// </summary>
    public class E39Attribute : IE39Attribute
    {
        private string name = "";
        private object oValue = null;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public object Value
        {
            get { return oValue; }
            set { oValue = value; }
        }
    }
}
