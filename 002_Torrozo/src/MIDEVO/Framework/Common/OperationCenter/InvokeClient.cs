/*
 * Sends the operator's named operations to the RT. InvokeClient creates one InvokeServiceClient on
 * the first read of Service and reuses it, and each DoOperation goes through the wrapper's Invoke.
 */
using Torrozo.Core.WCF;

namespace MIDEVO.Framework.Common.OperationCenter
{
    /// <summary>
    /// The operator's client of the RT's invoke service, used as Singleton&lt;InvokeClient&gt;.
    /// </summary>
    public class InvokeClient
    {
        private IInvokeService _service;

        public IInvokeService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = new InvokeServiceClient();
                }
                return _service;
            }
        }
    }

    public class InvokeServiceClient : ServiceClientWrapper<IInvokeService>, IInvokeService
    {
        public InvokeServiceClient()
            : base("Client_IInvokeService", "InvokeService")
        {
        }

        public void DoOperation(string operationName, params object[] args)
        {
            // args crosses as one object array, so each element's type must be one the WCF
            // serializer knows.
            Invoke(svc => svc.DoOperation(operationName, args));
        }
    }
}
