// Stand-in interop assembly for NATUPNPLib, Windows' UPnP NAT COM library (the router's static port
// mappings), which can't be had here: the members the Web Server plug-in calls, with the mappings
// kept in this process's memory in place of a router.
using System.Collections.Generic;

namespace NATUPNPLib
{
    public class UPnPNAT
    {
        private static readonly StaticPortMappingCollection s_Mappings = new StaticPortMappingCollection();

        public StaticPortMappingCollection StaticPortMappingCollection
        {
            get { return s_Mappings; }
        }
    }

    public class StaticPortMappingCollection
    {
        private readonly Dictionary<string, string> m_Mappings = new Dictionary<string, string>();

        public void Add(int externalPort, string protocol, int internalPort, string internalClient, bool enabled, string description)
        {
            lock (m_Mappings)
                m_Mappings[externalPort + "/" + protocol] = internalClient + ":" + internalPort;
        }

        public void Remove(int externalPort, string protocol)
        {
            lock (m_Mappings)
                m_Mappings.Remove(externalPort + "/" + protocol);
        }
    }
}
