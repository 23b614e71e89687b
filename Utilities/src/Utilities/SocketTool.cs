/*
 * Provides a lazily created shared instance and a static check of whether a local port number is
 * free, done by scanning the machine's active TCP listeners, TCP connections and UDP listeners.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace Utilities
{
    public class SocketTool
    {
        private static object _lockInit = new object();
        private static SocketTool _instance = null;

        SocketTool()
        {
        }

        public static SocketTool Instance
        {
            get
            {
                // Holding the lock around both the null check and the assignment means concurrent
                // first callers all get the same instance.
                lock (_lockInit)
                {
                    if (_instance != null)
                    {
                        return _instance;
                    }
                    SocketTool socketTool = new SocketTool();
                    _instance = socketTool;
                    return socketTool;
                }
            }
        }

        public static bool IsPortAvailable(int port)
        {
            var ipstats = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
            foreach (IPEndPoint tcpVar in ipstats.GetActiveTcpListeners())
            {
                if (tcpVar.Port == port)
                {
                    return false;
                }
            }
             // A port held only as the local end of an open TCP connection also counts as taken.
             foreach (TcpConnectionInformation tcpVar in ipstats.GetActiveTcpConnections())
            {
                if (tcpVar.LocalEndPoint.Port == port)
                {
                    return false;
                }
            }
            // UDP bindings are compared by port number alone, so a port used only for UDP also
            // yields false.
            foreach (IPEndPoint tcpVar in ipstats.GetActiveUdpListeners())
            {
                if (tcpVar.Port == port)
                {
                    return false;
                }
            }


            return true;
        }
    }
}
