/*
 * Hands out client ports from a fixed pool owned by the single PortTable instance. GetPortItem
 * scans the pool under a lock, flags ports that a local TCP listener already holds, and claims the
 * first free entry. Release clears the flag by client port. IsUsing is the only ownership record.
 * ConnectModeData pairs an endpoint string with a connect mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Core.AndroidSupport.AndroidSocket.MutilConnect
{
    public class PortItem
    {
        public int Id
        {
            get;
            set;
        }

        public int CPort
        {
            get;
            set;
        }

        public int SPort
        {
            get;
            set;
        }

        public bool IsUsing
        {
            get;
            set;
        }
    }

    public class PortTable
    {
        public static readonly PortTable Instance = new PortTable();

        private IList<PortItem> _portTableList = new List<PortItem>();
        

        private PortTable()
        {
            InitTable();
        }
        

        /// <summary>
        /// Returns true only when some active TCP listener on this machine uses the port. If the
        /// listener query throws, the error is swallowed and the port counts as free.
        /// </summary>
        private bool PortInUse(int port)
        {
            bool inUse = false;

            IPEndPoint[] ipEndPoints = null;

            try
            {
                ipEndPoints = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            }
            catch (Exception)
            {
               
            }
            

            if (ipEndPoints != null)
            {
                foreach (IPEndPoint endPoint in ipEndPoints)
                {
                    if (endPoint.Port == port)
                    {
                        inUse = true;
                        break;
                    }
                }
            }

            return inUse;
        }

        public PortItem GetPortItem()
        {
            lock (_portTableList)
            {              
                // The predicate has side effects. An entry whose port is already being listened on
                // is flagged IsUsing and skipped. The first unflagged entry is flagged and
                // returned, so the caller owns it on return. Returns null when all 1000 entries
                // are flagged.
                return _portTableList.FirstOrDefault(t =>
                {
                    if (PortInUse(t.CPort))
                    {
                        t.IsUsing = true;
                        return false;
                    }
                    if (!t.IsUsing)
                    {
                        t.IsUsing = true;
                        return true;
                    }
                    return false;
                });  
            }

        }

        public void Release(int id)
        {
            lock (_portTableList)
            {   
                // Matches on CPort, not Id. Since InitTable gives each entry a distinct CPort, at
                // most one entry is freed.
                var items = _portTableList.Where(p => p.CPort == id);
                if (items != null && items.Count() > 0)
                {
                    foreach (var item in items)
                    {
                        item.IsUsing = false;
                    }
                }
            }
        }

        private void InitTable()
        {
            // Ids run from 0 to 999 with CPort = 55518 + Id, so Id 3 gets 55521 and the last entry
            // gets 56517. Every entry shares SPort 55518.
            for (int i = 0; i < 1000; i++)
            {
                PortItem portItem = new PortItem();
                portItem.Id = i;
                portItem.SPort = 55518;
                portItem.CPort = 55518 + i;
                portItem.IsUsing = false;
                _portTableList.Add(portItem);
            }

        }
    }

    public class ConnectModeData
    {
        public string IPEndPoint
        {
            get;
            set;
        }

        public ConnectModeEnum ConnectModeItem
        {
            get;
            set;
        }
    }
}
