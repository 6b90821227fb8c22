// Stands in for the EtherCAT card's WCF service (IWcfCifxService), which WcfCifx calls: it keeps
// an IO image per channel and area, so that what ChannelIOWrite writes ChannelIORead reads back.
// Start: mono CifxCard.exe [address], by default at the address of Client_IWcfCifxService in the
// RT's App.config.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using System.Threading;
using MIDEVO.Framework.Common.EtherCAT.Hongke;

namespace CifxCard
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CifxCardService : IWcfCifxService
    {
        public const uint CIFX_NO_ERROR = 0;

        private readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();

        /// <summary>
        /// Hosts a card on net.tcp at the address.
        /// </summary>
        public static ServiceHost Open(string address)
        {
            var host = new ServiceHost(new CifxCardService());
            host.AddServiceEndpoint(typeof(IWcfCifxService), new NetTcpBinding(SecurityMode.None), address);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "net.tcp://127.0.0.1:8774/WcfCifxService";
            Open(address);
            Console.WriteLine("EtherCAT card service at " + address);
            Thread.Sleep(Timeout.Infinite);
        }

        private byte[] Image(uint hChannel, uint ulAreaNumber, uint length)
        {
            string key = hChannel + "." + ulAreaNumber;
            if (!_images.TryGetValue(key, out var image) || image.Length < length)
            {
                var grown = new byte[length];
                image?.CopyTo(grown, 0);
                _images[key] = image = grown;
            }
            return image;
        }

        public uint ChannelIOWrite(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, byte[] pvData, uint ulTimeout)
        {
            Array.Copy(pvData, 0, Image(hChannel, ulAreaNumber, ulOffset + ulDataLen), ulOffset, ulDataLen);
            return CIFX_NO_ERROR;
        }

        public uint ChannelIORead(uint hChannel, uint ulAreaNumber, uint ulOffset, uint ulDataLen, ref byte[] pvData, uint ulTimeout)
        {
            Array.Copy(Image(hChannel, ulAreaNumber, ulOffset + ulDataLen), ulOffset, pvData, 0, ulDataLen);
            return CIFX_NO_ERROR;
        }

        public uint DriverGetErrorDescription(uint lError, byte[] szBuffer, uint ulBufferLen)
        {
            string text = lError == CIFX_NO_ERROR ? "No error" : "Error 0x" + lError.ToString("X8");
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            Array.Copy(bytes, szBuffer, Math.Min(bytes.Length, Math.Min(szBuffer.Length, (int)ulBufferLen)));
            return CIFX_NO_ERROR;
        }
    }
}
