using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// Interface for type owner object.
    /// </summary>
    [Description("Interface of containing object of the objects with the same typeID. One instance only for each Objtype.")]
    public interface ITypeOSS
    {
        /// <summary>
        /// Register function calls for services provided by this typeOSS.
        /// </summary>
        /// <param name="serviceCallList">Dictionary of services provided by the TypeOSS.</param>
        [Description("To register all the service calls (function entrances) for the type.")]
        void RegisterServiceCalls(ServiceCallList serviceCallList);

        /// <summary>
        /// Get object type.
        /// </summary>
        string objType { get; }

        /// <summary>
        /// Get a list of objects owned by the type.
        /// </summary>
        ThreadSafeDictionary<string, object> objectList { get; }

        /// <summary>
        /// Get a list of pseudo objects owned by the type.
        /// </summary>
        ThreadSafeDictionary<int, object> pseudoObjList { get; }

        /// <summary>
        /// Get all attribute names of the type.
        /// </summary>
        List<string> attrNameList { get; }

        /// <summary>
        /// Get all service names provided by the type.
        /// </summary>
        List<string> serviceNameList { get; }

        /// <summary>
        /// A request is made to delete an object
        /// </summary>
        [Description("A request is made to delete an object")]
        void ObjectDelete([Description("Manditory. string. The Object ID of the object to be deleted. ")] string objID,
                        [Description("Manditory. ObjStatus structure. Information concerning the success or failure of the request.")] ref ObjStatus objStatus);

        /// <summary>
        /// Incarnate a pseudo object to a real object by replacing object ID with its own object ID (replace handle with SessionID).
        /// </summary>
        [Description("Incarnate a pseudo object to a real object.")]
        void ObjectIncarnate(int handle, string objID);
}

}
