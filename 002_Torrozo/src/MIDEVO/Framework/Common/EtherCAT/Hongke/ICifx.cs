namespace MIDEVO.Framework.Common.EtherCAT.Hongke
{
    /// <summary>
    /// The EtherCAT card's channel IO: each call returns the card's status code, 0 for success.
    /// </summary>
    public interface ICifx
    {
        uint ChannelIOWrite(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, byte[] pvData, uint ulTimeout);

        uint ChannelIORead(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, ref byte[] pvData, uint ulTimeout);

        uint DriverGetErrorDescription(uint lError, byte[] szBuffer, uint ulBufferLen);
    }
}
