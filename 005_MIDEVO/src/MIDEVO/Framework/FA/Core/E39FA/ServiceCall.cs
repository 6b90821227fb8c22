using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// delegate method for each service request
    /// </summary>
    /// <param name="objSpec">The object specifier of the target object or owner of the target object.</param>
    /// <param name="operationID">Operation identifier. Used where the service user may send multiple requests to link subsequent events to the original requests. May be zero otherwise.</param>
    /// <param name="objectAction">Specific action requested.</param>
    /// <param name="objectActionParameterRequestList">Optional. A list of name/value pair arguments providing additional information about the request.</param>
    /// <param name="objectActionParameterResultList">Optional. A list of name value pair arguments providing additional information about the reply.</param>
    /// <param name="objectLinklD">Set to non-zero if and only if additional completion reports will be sent. </param>
    /// <param name="objectActionStatus">Information concerning the result of the requested action.</param>
    public delegate void ServiceCall( [Description("Optional. string. The object specifier of the target object or owner of the target object.")] 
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
                                      out ObjectActionStatus objectActionStatus);
}
