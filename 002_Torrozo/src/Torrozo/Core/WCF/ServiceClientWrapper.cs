using System;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.WCF
{
    /// <summary>
    /// The client side of a service of type T, at the &lt;client&gt; endpoint of the given name in
    /// the program's config file.
    /// </summary>
    public class ServiceClientWrapper<T>
    {
        private readonly string _endpointName;
        private readonly string _serviceName;

        /// <summary>
        /// Mono's service side keeps its sessions and serializers in dictionaries without a lock:
        /// two calls to one service opened at once can corrupt them, and a call then never returns.
        /// So a program makes its calls to one service one at a time.
        /// </summary>
        private static readonly object _locker = new object();

        public ServiceClientWrapper(string endpointName, string serviceName)
        {
            _endpointName = endpointName;
            _serviceName = serviceName;
        }

        /// <summary>
        /// Runs the action against the service over a channel of its own, after any call to the
        /// service in progress. A call that fails is logged and returns, so whatever the action
        /// would have assigned keeps its value.
        /// </summary>
        public void Invoke(Action<T> action)
        {
            lock (_locker)
            {
                // A factory per call: under Mono, aborting a failed channel also disposes its factory.
                var factory = new ChannelFactory<T>(_endpointName);
                try
                {
                    T channel = factory.CreateChannel();
                    for (int attempt = 1; !Opened(channel); attempt++)
                    {
                        // Mono's listener now and then loses a new connection before it answers the
                        // preamble: the open waits until that socket is reset. Such an open is given up
                        // after 10 s and tried again, up to three times, on a new factory; no call was
                        // sent yet.
                        factory.Abort();
                        if (attempt == 3)
                            throw new TimeoutException("the service did not answer three opens");
                        LOG.Write($"{_serviceName} open lost, opening again");
                        factory = new ChannelFactory<T>(_endpointName);
                        channel = factory.CreateChannel();
                    }
                    action(channel);
                    ((ICommunicationObject)channel).Close();
                    factory.Close();
                }
                catch (Exception ex)
                {
                    factory.Abort();
                    LOG.Write(ex, $"{_serviceName} call failed: {ex.Message}");
                }
            }
        }

        private static bool Opened(T channel)
        {
            try
            {
                return Task.Run(() => ((ICommunicationObject)channel).Open()).Wait(10000);
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException is IOException)
                    return false;
                throw ex.InnerException;
            }
        }
    }
}
