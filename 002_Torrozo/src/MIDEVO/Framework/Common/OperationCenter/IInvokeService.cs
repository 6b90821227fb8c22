using System.ServiceModel;

namespace MIDEVO.Framework.Common.OperationCenter
{
    /// <summary>
    /// The operator's way into the RT: invokes an operation by name with its arguments.
    /// </summary>
    [ServiceContract]
    public interface IInvokeService
    {
        [OperationContract]
        void DoOperation(string operationName, params object[] args);
    }
}
