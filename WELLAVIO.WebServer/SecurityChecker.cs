/*
 * Decides whether a client may be served by combining an authentication flag with an IP allow or
 * deny list check done once in the constructor. The shorter constructors chain to the full one,
 * defaulting to authenticated and to no IP filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace WELLAVIO.WebServer
{
    public class SecurityChecker
    {
        public enum FilterMode
        {
            Accept, Refuse, Unused
        }
        public SecurityChecker() : this(true, FilterMode.Unused, null, null)
        { 

        }
        public SecurityChecker(bool authenticated) : this(authenticated, FilterMode.Unused, null, null)
        { 

        }
        public SecurityChecker(FilterMode ipFilterMode, List<string> ipsFilterList, IPAddress ip) : this(true, ipFilterMode, ipsFilterList, ip)
        { 

        }
        public SecurityChecker(bool authenticated, FilterMode ipFilterMode, List<string> ipsFilterList, IPAddress ip)
        {
            Authenticated = authenticated;

            // Addresses are compared as IPAddress.ToString text; in both filter modes a null list
            // refuses every address, and under Unused the ip argument is not read, so it may be
            // null.
            switch (ipFilterMode)
            {
                case FilterMode.Accept:
                    AcceptedIp = ipsFilterList != null && ipsFilterList.Contains(ip.ToString());
                    break;
                case FilterMode.Refuse:
                    AcceptedIp = ipsFilterList != null && !ipsFilterList.Contains(ip.ToString());
                    break;
                default:
                    AcceptedIp = true;
                    break;
            }
        }
        public bool Authenticated { get; private set; }
        public bool AcceptedIp { get; private set; }
        public bool HasAccess
        {
            get
            {
                // Access needs both checks to pass.
                return Authenticated && AcceptedIp;
            }
        }
    }
}
