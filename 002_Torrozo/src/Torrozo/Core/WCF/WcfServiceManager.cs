using System;
using System.Collections.Generic;
using System.ServiceModel;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;

namespace Torrozo.Core.WCF
{
    /// <summary>
    /// Hosts the RT's WCF services, each at the endpoints of its &lt;service&gt; entry in the
    /// program's config file.
    /// </summary>
    public class WcfServiceManager : Singleton<WcfServiceManager>
    {
        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();

        public void Initialize(Type[] serviceTypes)
        {
            foreach (var serviceType in serviceTypes)
            {
                Initialize(serviceType);
            }
        }

        /// <summary>
        /// A service that fails to open is logged; the RT runs on without it.
        /// </summary>
        public void Initialize(Type serviceType)
        {
            try
            {
                var host = new ServiceHost(serviceType);
                host.Open();
                lock (_hosts)
                    _hosts.Add(host);
                foreach (var endpoint in host.Description.Endpoints)
                {
                    LOG.Write($"WCF service {serviceType.Name} listening at {endpoint.Address}");
                }
            }
            catch (Exception ex)
            {
                LOG.Write(ex, $"WCF service {serviceType.Name} failed to open: {ex.Message}");
            }
        }

        /// <summary>
        /// Closes every hosted service.
        /// </summary>
        public void Terminate()
        {
            lock (_hosts)
            {
                foreach (var host in _hosts)
                {
                    try
                    {
                        host.Close();
                    }
                    catch (Exception)
                    {
                        host.Abort();
                    }
                }
                _hosts.Clear();
            }
        }
    }
}
