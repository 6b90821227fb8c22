/*
 * Implements ICifx by forwarding channel I/O writes, reads and error-description lookups to a
 * remote WCF service. WcfCifx creates one WcfCifxServiceClient in its constructor and passes every
 * call straight through. The client runs each call inside the wrapper's Invoke and copies the
 * service's return value out of the lambda.
 */
namespace MIDEVO.Framework.Common.EtherCAT.Hongke
{
    public class WcfCifx : ICifx
    {
        IWcfCifxService _plcClient;
        public WcfCifx()
        {
            // Uses the endpoint configuration named "Client_IWcfCifxService".
            _plcClient = new WcfCifxServiceClient();
        }

        #region ICifx 成员

        public uint ChannelIOWrite(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, byte[] pvData, uint ulTimeout)
        {
            return _plcClient.ChannelIOWrite(hChannel, ulAreaNumber, ulOffset, ulDataLen, pvData, ulTimeout);
        }

        public uint ChannelIORead(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, ref byte[] pvData, uint ulTimeout)
        {
            return _plcClient.ChannelIORead(hChannel, ulAreaNumber, ulOffset, ulDataLen, ref pvData, ulTimeout);
        }

        public uint DriverGetErrorDescription(uint lError, byte[] szBuffer, uint ulBufferLen)
        {
            return _plcClient.DriverGetErrorDescription(lError, szBuffer, ulBufferLen);
        }

        #endregion
    }

    public class WcfCifxServiceClient : global::Torrozo.Core.WCF.ServiceClientWrapper<IWcfCifxService>, IWcfCifxService
    {
        /// <summary>
        /// configName picks the endpoint configuration, and the service name stays
        /// "WcfCifxService".
        /// </summary>
        public WcfCifxServiceClient(string configName)
            : base(configName, "WcfCifxService")
        {

        }
        public WcfCifxServiceClient():
            base("Client_IWcfCifxService", "WcfCifxService")
        {

        }
        #region IWcfCifxService Member

        public uint ChannelIOWrite(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, byte[] pvData, uint ulTimeout)
        {
            // Stays 0 unless Invoke runs the lambda.
            uint result = 0;
            Invoke(svc => { result = svc.ChannelIOWrite(hChannel, ulAreaNumber, ulOffset, ulDataLen, pvData, ulTimeout); });
            return result;
        }

        public uint ChannelIORead(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, ref byte[] pvData, uint ulTimeout)
        {
            uint result = 0;
            // A lambda cannot capture a ref parameter, so the call goes through this local, which
            // hands the service the caller's array.
            byte[] temp = pvData;
            Invoke(svc => { result = svc.ChannelIORead(hChannel, ulAreaNumber, ulOffset, ulDataLen, ref temp, ulTimeout); });
            // Copies back so the caller's ref argument holds the array the service returned.
            pvData = temp;
            return result;
        }

        public uint DriverGetErrorDescription(uint lError, byte[] szBuffer, uint ulBufferLen)
        {
            uint result = 0;
            Invoke(svc => { result = svc.DriverGetErrorDescription(lError, szBuffer, ulBufferLen); });
            return result;
        }

        #endregion
    }  
}
