/*
 * Exposes the EtherCAT card's channel calls over WCF with the same three signatures as ICifx, each
 * returning the card's status code.
 */
using System.ServiceModel;

namespace MIDEVO.Framework.Common.EtherCAT.Hongke
{
    /// <summary>
    /// The EtherCAT card's service: ICifx over WCF.
    /// </summary>
    [ServiceContract]
    public interface IWcfCifxService
    {
        [OperationContract]
        uint ChannelIOWrite(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, byte[] pvData, uint ulTimeout);

        /// <summary>
        /// Because pvData is ref, WCF sends the array back and replaces the caller's reference with
        /// the bytes the service returns.
        /// </summary>
        [OperationContract]
        uint ChannelIORead(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, ref byte[] pvData, uint ulTimeout);

        [OperationContract]
        uint DriverGetErrorDescription(uint lError, byte[] szBuffer, uint ulBufferLen);
    }
}
