/*
 * Decides whether a client may be served by combining an authentication flag with an optional IP
 * check against an accept list or a refuse list. HasAccess is true only when both the flag and the
 * IP check pass.
 */
using System.Collections.Generic;
using System.Net;

namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer
{
    public class SecurityChecker
    {
        public enum FilterMode
        {
            Accept,
            Refuse,
            /// <summary>
            /// Unused, like any value other than Accept or Refuse, skips the IP check and accepts
            /// every address.
            /// </summary>
            Unused
        }

        /// <summary>
        /// Defaults to authenticated with no IP filtering, so HasAccess is true.
        /// </summary>
        public SecurityChecker() : this(true, FilterMode.Unused, null, null)
        {
        }

        public SecurityChecker(bool authenticated) : this(authenticated, FilterMode.Unused, null, null)
        {
        }

        public SecurityChecker(FilterMode ipFilterMode, List<string> ipsFilterList, IPAddress ip)
            : this(true, ipFilterMode, ipsFilterList, ip)
        {
        }

        public SecurityChecker(bool authenticated, FilterMode ipFilterMode, List<string> ipsFilterList, IPAddress ip)
        {
            Authenticated = authenticated;

            switch (ipFilterMode)
            {
                case FilterMode.Accept:
                    // Addresses are compared as exact strings from ToString. With a null list,
                    // both Accept and Refuse reject the address, and ip is read only when the list
                    // is non-null.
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

        public bool HasAccess { get { return Authenticated && AcceptedIp; } }
    }
}
