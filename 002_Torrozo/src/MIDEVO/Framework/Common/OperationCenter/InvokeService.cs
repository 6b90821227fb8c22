using Torrozo.Core.RT.OperationCenter;

namespace MIDEVO.Framework.Common.OperationCenter
{
    /// <summary>
    /// The RT's side of IInvokeService: each call goes to OP.DoOperation.
    /// </summary>
    public class InvokeService : IInvokeService
    {
        public void DoOperation(string operationName, params object[] args)
        {
            OP.DoOperation(operationName, args);
        }
    }
}
