/*
 * A single process-wide instance that dispatches queued device connection messages on one
 * background task. Callers put an AdConnectMessageQueueStack into ConnectMsgMQ and set EventWait.
 * The worker wakes, takes one item at a time under EnQueueMsgLock and routes it by
 * ConnectEnumType: USB items go to ConnectMsgEvevnt, WiFi items to WifiConnectMsgEvevnt, and ERROR
 * items to a TryConnect on the device's socket manager. ConnectedStateList is separate; it maps an
 * IP string to a connection object for lookup, removal and insertion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Core.AndroidSupport.Interface;
using Core.AndroidSupport.Model;

namespace Core.AndroidSupport.Utility
{
    public class AdHttpConnectMsgQManager
    {


        private static AdHttpConnectMsgQManager _instence;
        public event ConnectMsgEvevntHandler ConnectMsgEvevnt;
        public event WifiConnectMsgEvevntHandler WifiConnectMsgEvevnt;
        public delegate void ConnectMsgEvevntHandler(AdConnectMessageQueueStack queueStack);
        public delegate void WifiConnectMsgEvevntHandler(AdConnectMessageQueueStack queueStack);
        /// <summary>
        /// Manual-reset, so the worker resets it after waking. Left set, WaitOne would return at
        /// once and the loop would not block.
        /// </summary>
        private EventWaitHandle _eventWait = new EventWaitHandle(false, EventResetMode.ManualReset);

        private ConcurrentQueue<AdConnectMessageQueueStack> _connectMsgMQ = new ConcurrentQueue<AdConnectMessageQueueStack>();
        /// <summary>
        /// Keyed by IP string; the add, find and remove helpers ignore null or empty keys.
        /// </summary>
        public Dictionary<string, object> _connectedStateList = new Dictionary<string, object>();
        public Dictionary<string, object> ConnectedStateList
        {
            get { return _connectedStateList; }
            set { _connectedStateList = value; }
        }

        /// <summary>
        /// Held while one message is dequeued and its handlers run, so other code taking this lock
        /// waits until those handlers return.
        /// </summary>
        public object EnQueueMsgLock = new object();

        public EventWaitHandle EventWait
        {
            get { return _eventWait; }
            set { _eventWait = value; }
        }

        public ConcurrentQueue<AdConnectMessageQueueStack> ConnectMsgMQ
        {
            get { return _connectMsgMQ; }
            set { _connectMsgMQ = value; }
        }

        /// <summary>
        /// Private, so instances come only from getInstence; the worker task starts as soon as the
        /// instance is built.
        /// </summary>
        private AdHttpConnectMsgQManager()
        {

            MonitorConnectState();

        }

        /// <summary>
        /// Builds the instance on the first call and returns that same instance on later calls.
        /// </summary>
        public static AdHttpConnectMsgQManager getInstence()
        {
            if (_instence == null)
            {
                _instence = new AdHttpConnectMsgQManager();
                return _instence;
            }
            else
            {
                return _instence;
            }
        }

        private void MonitorConnectState()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    while (true)
                    {
                        // Waits only when the queue is empty, so items already queued are drained
                        // one per loop pass without blocking.
                        if (_connectMsgMQ.Count == 0)
                        {
                            EventWait.WaitOne();
                            EventWait.Reset();
                        }

                        lock (EnQueueMsgLock)
                        {
                            AdConnectMessageQueueStack adConnectMessageQueueStack;
                            bool de = _connectMsgMQ.TryDequeue(out adConnectMessageQueueStack);
                            if (de)
                            {
                                if (adConnectMessageQueueStack != null)
                                {
                                    switch (adConnectMessageQueueStack.ConnectEnumType)
                                    {
                                        case DeviceConnectEnum.USB:
                                            ConnectMsgEvevnt?.Invoke(adConnectMessageQueueStack);
                                            break;
                                        case DeviceConnectEnum.WiFi:
                                            WifiConnectMsgEvevnt?.Invoke(adConnectMessageQueueStack);
                                            break;
                                        case DeviceConnectEnum.ERROR:
                                            // For an ERROR item, the device's socket manager is
                                            // asked to send again when it implements IWSOperate;
                                            // other manager types are skipped.
                                            IWSOperate ws = adConnectMessageQueueStack.DeviceInfo.soketManager as IWSOperate;
                                            if (ws != null)
                                            {
                                                ws.TryConnect(5000);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }


                }
                catch (Exception ex)
                {
                    // An exception from a handler ends this task. A new task is started so
                    // dispatching continues, and the Reset makes it wait for a fresh signal
                    // whenever the queue is empty.
                    Trace.TraceError("MonitorConnectState Exception:" + ex.StackTrace);
                    EventWait.Reset();
                    MonitorConnectState();
                }

            });


        }

        public object FindConnectedWebSocket(string ip)
        {

            // Null, empty or unknown IPs give null.
            if (!string.IsNullOrEmpty(ip) && ConnectedStateList.ContainsKey(ip))
            {
                return ConnectedStateList[ip];
            }
            return null;
        }

        public void RemoveConnectedWebSocket(string ip)
        {

            if (!string.IsNullOrEmpty(ip) && ConnectedStateList.ContainsKey(ip))
            {
                ConnectedStateList.Remove(ip);
            }
        }

        public void AddConnectedWebSocket(string ip, object webSocket)
        {
            // An IP that is already present keeps its first object; the new one is ignored.
            if (!string.IsNullOrEmpty(ip) && !ConnectedStateList.ContainsKey(ip))
            {
                ConnectedStateList.Add(ip, webSocket);
            }

        }

    }
}
