using System;
using System.ServiceModel;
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

        public ServiceClientWrapper(string endpointName, string serviceName)
        {
            _endpointName = endpointName;
            _serviceName = serviceName;
        }

        /// <summary>
        /// Runs the action against the service over a channel of its own. A call that fails is
        /// logged and returns, so whatever the action would have assigned keeps its value.
        /// </summary>
        public void Invoke(Action<T> action)
        {
            // A factory per call: under Mono, aborting a failed channel also disposes its factory.
            var factory = new ChannelFactory<T>(_endpointName);
            try
            {
                T channel = factory.CreateChannel();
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
}
