using Core.AndroidSupport.AdbTool;
using Core.AndroidSupport.AndroidSocket.MutilConnect;
using Core.AndroidSupport.Cmd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Core.AndroidSupport.AndroidSocket.MutilConnect
{
    /// <summary>
    /// 创建Tcp socket连接
    /// 管理所有Socket的连接,超时队列阻塞的Socket资源销毁
    /// </summary>
    public class SocketFactory
    {
        /// <summary>
        /// 缓存设备的连接
        /// </summary>
        private static Dictionary<string, List<TcpForwardSocket>> connections = null;
        /// <summary>
        /// Guards both singleton creation in getInstance and every read or change of connections
        /// during socket creation and release, so a thread building a USB forward holds it across
        /// the whole adb command round trip.
        /// </summary>
        private static readonly object syncLock = new object();
        /// <summary>
        /// 每个连接最多线程同时使用数
        /// </summary>
        private static readonly int ItemMaxConnectionCount = 4;
        /// <summary>
        /// 本机ip
        /// </summary>
        const string localIP = "127.0.0.1";
        /// <summary>
        /// Android设备上的监听端口
        /// </summary>
        const int androidPort = 55518;
        /// <summary>
        /// 创建单例
        /// </summary>
        private static volatile SocketFactory _instance = null;

        /// <summary>
        /// 设备序列号中不允许出现的字符，防止命令注入
        /// </summary>
        private static readonly char[] unsafeSerialChars = { ' ', '\t', '\r', '\n', '"', '\'', '&', '|', '<', '>', '^', ';', '`', '$', '(', ')', '%', '!' };

        /// <summary>
        /// Keyed by the serial exactly as passed, so lookups are case-sensitive, unlike connections
        /// whose keys are upper-cased. It holds the mode and Wifi address set with SetConnectMode
        /// and is read by GetSocket and CloseSocketWhenDeviceDisconnect.
        /// </summary>
        private Dictionary<string, ConnectModeData> connectModeDict = new Dictionary<string, ConnectModeData>();

        /// <summary>
        /// Private so instances come only from getInstance; it assigns the static connections map,
        /// which relies on this constructor running just once.
        /// </summary>
        private SocketFactory()
        {
            connections = new Dictionary<string, List<TcpForwardSocket>>();
        }

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static SocketFactory getInstance()
        {
            // Double-checked locking: the unlocked null test skips the lock once the instance
            // exists, and the second test inside the lock stops two threads that both saw null
            // from building two factories; _instance is volatile so the assigned reference is seen
            // by other threads.
            if (_instance == null)
            {
                lock (syncLock)
                {
                    if (_instance == null)
                    {
                        _instance = new SocketFactory();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// 序列号是否可以安全地拼入adb命令
        /// </summary>
        private static bool IsSafeSerialNumber(string serialNumber)
        {
            // Null or empty serials pass; a serial containing any of unsafeSerialChars
            // (whitespace, quotes, shell operators and similar) is refused before it is formatted
            // into an adb argument string.
            return string.IsNullOrEmpty(serialNumber) || serialNumber.IndexOfAny(unsafeSerialChars) < 0;
        }

        /// <summary>
        /// 执行adb命令,转换端口
        /// </summary>
        /// <returns></returns>
        private int TcpForward(string serialNumber)
        {
            // The serial is refused and -1 returned before a port is taken from PortTable, so a
            // rejected serial reserves nothing.
            if (!IsSafeSerialNumber(serialNumber))
            {
                return -1;
            }
            // CPort of the item is the local port on this machine and SPort the port forwarded to
            // on the device; a null item yields -1.
            var item = PortTable.Instance.GetPortItem();
            if (item == null)
            {
                return -1;
            }
            var port = item.CPort;
            var cmd = new ShellCmd();
            // Same shape as AdbCode.Shell_TcpForward: for serial ABC and a pair 40001/55518 it
            // runs "-s ABC forward tcp:40001 tcp:55518 " and returns 40001. The command output is
            // not checked, so success is judged later by whether a connect to that port works.
            var shellStr = string.Format("-s {0} forward tcp:{1} tcp:{2} ", serialNumber, item.CPort, item.SPort);
            cmd.SyncCmdExcute(shellStr);
            return port;
        }

        /// <summary>
        /// 列表中创建连接
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private Socket CreateSocketConnect(int port)
        {
            // USB sockets always dial the loopback address, where adb listens on the forwarded
            // local port.
            return CommonCreateSocketConnect(port, localIP);
        }

        /// <summary>
        /// 列表中创建连接
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private Socket CreateSocketConnect(int port, string ip)
        {
            return CommonCreateSocketConnect(port, ip);
        }

        /// <summary>
        /// Returns either a socket whose blocking IPv4 TCP Connect succeeded, or null. A null or
        /// malformed address string, an out-of-range port such as -1, or a refused connection all
        /// throw inside the try and end as null.
        /// </summary>
        private Socket CommonCreateSocketConnect(int port, string ipAddress)
        {
            Socket client = null;
            IPEndPoint endPoint = null;
            bool isError = false;
            try
            {
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                endPoint = new IPEndPoint(IPAddress.Parse(ipAddress), port);
                //连接
                client.Connect(endPoint);
            }
            catch (SocketException)
            {
                isError = true;
            }
            catch (Exception)
            {
                isError = true;
            }
            finally
            {
                // Only a socket that failed is disposed and cleared, so callers never get a
                // half-built socket; exceptions from Dispose itself are swallowed.
                if (client != null && isError)
                {
                    try
                    {
                        client.Dispose();
                    }
                    catch (Exception) { }
                    client = null;
                }
            }
            return client;
        }

        // Android默认4个连接，PC端重复使用，IDLE连接互不干扰。
        /// <summary>
        /// 获取缓存的socket
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private Socket GetConnectionFromAreadyConnections(string serialNumber)
        {
            return null;
        }

        /// <summary>
        /// 更新缓存的socket
        /// </summary>
        private void UpdateConnections(string serialNumber, Socket socket)
        {
            // Keys are upper-cased so release matches the entry InsertToConnections stored,
            // whatever casing the caller uses; a null serial throws here.
            string newSerialNumber = serialNumber.ToUpper();
            if (connections.ContainsKey(newSerialNumber))
            {
                List<TcpForwardSocket> list = connections[newSerialNumber];
                if (list != null)
                {
                    // count is read once; every branch that removes from the list then leaves the
                    // loop by return or break, so the shrinking list is never indexed past its
                    // end.
                    var count = list.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // The entry is matched by Equals against the socket handed back; if no
                        // entry matches, nothing changes.
                        if (list[i].socket != null && socket != null && list[i].socket.Equals(socket))
                        {
                            // Both counts include the entry being returned, and a limit is
                            // exceeded only at five or more entries of one mode, since
                            // ItemMaxConnectionCount is 4.
                            int usbDeviceCount = list.Where(t => t.ConnectModeEnum == ConnectModeEnum.Usb).Count();
                            int wifiDeviceCount = list.Where(t => t.ConnectModeEnum == ConnectModeEnum.Wifi).Count();
                            // 超时的socket
                            bool isOverTimeSocket = (DateTime.Now.Ticks - list[i].BirthTime) > 9000000000;
                            // The age test just above compares DateTime.Now ticks with BirthTime:
                            // 9,000,000,000 ticks of 100 ns is 900 seconds, so an entry older than
                            // 15 minutes counts as timed out.
                            bool isRemove = false;// 是否移出，关掉socket，释放端口
                            Socket removeSocket = null;
                            // 超过连接数
                            if (isOverTimeSocket || usbDeviceCount > ItemMaxConnectionCount || wifiDeviceCount > ItemMaxConnectionCount)
                            {
                                // A lone entry that is too old or over the limit takes the whole
                                // serial key out of connections, and the method ends at once.
                                if (count == 1)
                                {
                                    isRemove = true;
                                    removeSocket = socket;
                                    connections.Remove(newSerialNumber);
                                    return;
                                }
                                else
                                {
                                    // With several entries, a timed-out socket has its own entry
                                    // removed whatever the per-mode counts are.
                                    if (isOverTimeSocket)
                                    {
                                        isRemove = true;
                                        removeSocket = socket;
                                        list.RemoveAt(i);
                                    }
                                    else
                                    {
                                        // 如果超过连接数，找到未工作的并且属于超出模式默认的连接数模式，进行清除超出的连接
                                        var item = list[i];
                                        // 默认
                                        ConnectModeEnum connectMode = item.ConnectModeEnum;
                                        // 超出USB最大连接数
                                        if (usbDeviceCount > ItemMaxConnectionCount)
                                        {
                                            connectMode = item.ConnectModeEnum;
                                        }// 超出wifi的最大连接数
                                        else if (wifiDeviceCount > ItemMaxConnectionCount)
                                        {
                                            connectMode = item.ConnectModeEnum;
                                        }
                                        bool isRemoveItem = false; ;
                                        for (int j = 0; j < list.Count; j++)
                                        {
                                            if (item.ConnectModeEnum == connectMode && !item.IsUsing)
                                            {
                                                list.RemoveAt(j);
                                                isRemoveItem = true;
                                                isRemove = true;
                                                // 移除Socket
                                                removeSocket = list[j].socket;
                                                break;
                                            }
                                        }
                                        // When the loop above evicted nothing, the returned
                                        // socket's own entry is dropped instead, so the list still
                                        // shrinks by one.
                                        if (!isRemoveItem)
                                        {
                                            isRemove = true;
                                            removeSocket = socket;
                                            list.RemoveAt(i);
                                        }
                                    }
                                    // 全部socket超时，清理
                                    if (list.Count == 0)
                                    {
                                        // An emptied list is not kept; its key is removed so the
                                        // serial is treated as having no connections.
                                        connections.Remove(newSerialNumber);
                                        return;
                                    }
                                    // Stops the scan after one eviction, because the indices of
                                    // later entries have shifted.
                                    break;
                                }
                            }
                            // 1.如果未超时并且最大连接没有超出，则更新状态
                            else
                            {
                                // Under both limits and not expired, the entry stays cached and is
                                // marked idle.
                                list[i].IsUsing = false;
                            }

                            if (isRemove && removeSocket != null)
                            {
                                // CloseInternalDisposeSocket also returns the forwarded port to
                                // PortTable and removes the adb forward, which a bare Close would
                                // not do.
                                CloseInternalDisposeSocket(removeSocket, serialNumber);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 放入缓存
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="socket"></param>
        private void InsertToConnections(string serialNumber, Socket socket, ConnectModeEnum connectModeEnum)
        {
            // New entries start with IsUsing true and BirthTime at the current tick count, which
            // UpdateConnections later measures against its 15-minute limit.
            TcpForwardSocket tcpForard = new TcpForwardSocket
            {
                SerialNumber = serialNumber,
                IsNormal = true,
                BirthTime = DateTime.Now.Ticks,
                socket = socket,
                IsUsing = true,
                ConnectModeEnum = connectModeEnum
            };
            // The key is upper-cased, matching UpdateConnections and
            // CloseSocketWhenDeviceDisconnect; a key holding a null list gets a fresh list rather
            // than failing.
            string newSerialNumber = serialNumber.ToUpper();
            if (connections.ContainsKey(newSerialNumber))
            {
                if (connections[newSerialNumber] == null)
                {
                    connections[newSerialNumber] = new List<TcpForwardSocket>();
                }
                connections[newSerialNumber].Add(tcpForard);
            }
            else
            {
                connections.Add(newSerialNumber, new List<TcpForwardSocket> { tcpForard });
            }
        }

        /// <summary>
        /// 获取Socket可以连接Android设备
        /// </summary>
        /// <param name="socket"></param>
        /// <returns></returns>
        private bool CheckSocketIsAllow(Socket socket)
        {
            return false;
        }

        /// <summary>
        /// 获取Socket
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public Socket GetSocket(string serialNumber)
        {
            // A null or empty serial returns null before any adb work.
            if (string.IsNullOrEmpty(serialNumber))
            {
                return null;
            }
            // Because connectModeDict uses the serial's exact casing, a registered mode is found
            // only with the same string; without one the USB route is used.
            if (connectModeDict.ContainsKey(serialNumber))
            {
                var connectMode = connectModeDict[serialNumber];
                return CommonGetSocketMethod(serialNumber, connectMode);
            }
            else
                return CreateUsbSocket(serialNumber);
        }

        /// <summary>
        /// 获取Socket
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="connectMode"></param>
        /// <returns></returns>
        public Socket GetSocket(string serialNumber, ConnectModeData connectMode)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                return null;
            }
            return CommonGetSocketMethod(serialNumber, connectMode);
        }

        /// <summary>
        /// 获取Socket通用的方法
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="connectMode"></param>
        /// <returns></returns>
        private Socket CommonGetSocketMethod(string serialNumber, ConnectModeData connectMode)
        {
            if (connectMode == null || string.IsNullOrEmpty(serialNumber))
            {
                return null;
            }
            // Usb
            if (connectMode.ConnectModeItem == ConnectModeEnum.Usb)
            {
                return CreateUsbSocket(serialNumber);
            }
            // Wifi
            else if (connectMode.ConnectModeItem == ConnectModeEnum.Wifi)
            {
                // Wifi dials the IPEndPoint string stored by SetConnectMode as the address; if it
                // is null or not a valid IP, both connect attempts end as null.
                return CreateWifiSocket(serialNumber, connectMode.IPEndPoint);
            }
            // A mode other than Usb or Wifi yields null.
            return null;
        }

        /// <summary>
        /// Connects directly to the device address, with no adb forward and no PortTable port. It
        /// tries port 55518 first and 55519 if that connect fails.
        /// </summary>
        private Socket CreateWifiSocket(string serialNumber, string IPAddress)
        {
            Socket socket = null;
            lock (syncLock)
            {
                // 如果有缓存的Socket，清空数据并关闭
                Socket socketTemp = GetConnectionFromAreadyConnections(serialNumber);
                if (socketTemp != null)
                {
                    // Any bytes still waiting on a cached socket are read and discarded before it
                    // is closed.
                    if (socketTemp.Available > 0)
                    {
                        var buffer = new byte[socketTemp.Available];
                        socketTemp.Receive(buffer);
                    }
                    if (socketTemp != null)
                    {
                        socketTemp.Close();
                        socketTemp = null;
                    }
                }
                socket = CreateSocketConnect(androidPort, IPAddress);
                if (socket == null)
                {
                    var conunt = 55519;
                    socket = CreateSocketConnect(conunt, IPAddress);
                }
                if (socket != null && socket.Connected)
                {
                    // A connected socket is cached as a Wifi entry and returned only if
                    // CheckSocketIsAllow accepts it; otherwise the caller gets null.
                    if (CheckSocketIsAllow(socket))
                    {
                        InsertToConnections(serialNumber, socket, ConnectModeEnum.Wifi);
                        return socket;
                    }
                    return null;
                }
            }
            // Reached only when both connects returned null, so the result is null.
            return socket;
        }

        /// <summary>
        /// 创建Socket
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private Socket CreateUsbSocket(string serialNumber)
        {
            Socket socket = null;
            lock (syncLock)
            {
                System.Diagnostics.Trace.TraceInformation("-----------create socket---------");
                Socket socketTemp = GetConnectionFromAreadyConnections(serialNumber);
                if (socketTemp != null)
                {
                    System.Diagnostics.Trace.TraceInformation("Get from aready connections, Point:" + socketTemp.RemoteEndPoint.ToString());
                    System.Diagnostics.Trace.TraceInformation("-----------create socket end---------");
                    // Pending bytes on a reused socket are drained so the next caller does not
                    // read data left from earlier use.
                    if (socketTemp.Available > 0)
                    {
                        var buffer = new byte[socketTemp.Available];
                        socketTemp.Receive(buffer);
                    }
                    // A cached socket is returned only if CheckSocketIsAllow accepts it; otherwise
                    // a fresh forward and connection are built below.
                    if(CheckSocketIsAllow(socketTemp))
                    return socketTemp;
                }
                System.Diagnostics.Trace.TraceInformation("Create new connections:");
                // TcpForward gives -1 for a refused serial or a null PortTable item, and in that
                // case no connect is tried.
                var port = TcpForward(serialNumber);
                if (port != -1)
                {
                    socket = CreateSocketConnect(port);
                }
                // One retry: kill the adb process, start the server again and request a new
                // forward. If this second TcpForward also gives -1, the port is rejected inside
                // CommonCreateSocketConnect and socket stays null.
                if (socket == null)
                {
                    KillADBResetForward();
                    port = TcpForward(serialNumber);
                    socket = CreateSocketConnect(port);
                }
                // Only a socket accepted by CheckSocketIsAllow is recorded as a USB entry and
                // returned; a connected socket it rejects is not returned.
                if (socket != null && socket.Connected)
                {
                    if (CheckSocketIsAllow(socket))
                    {
                        InsertToConnections(serialNumber, socket, ConnectModeEnum.Usb);
                        return socket;
                    }
                    System.Diagnostics.Trace.TraceInformation("New Create socket can't be used");
                    return null;
                }
            }
            System.Diagnostics.Trace.TraceInformation("-----------create socket end---------");
            // Reached when no connection was made, so the result is null.
            return socket;
        }

        /// <summary>
        /// Restarts adb as a whole: the process is killed and AdbHelper.StartAdbServer is given
        /// null rather than a serial.
        /// </summary>
        private void KillADBResetForward()
        {
            AdbHelper.KillAdbProcess();//手动关闭adb进程，目的是为了加速adb转发
            AdbHelper.StartAdbServer(null);
        }

        /// <summary>
        /// 清除本类中维护的socket记录
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serialNumber"></param>
        private void CloseInternalDisposeSocket(Socket client, string serialNumber)
        {
            if (client != null)
            {
                //连接
                EndPoint point = null;
                // Port and forward cleanup needs the remote end point, which is read only while
                // the socket is still connected; a disconnected socket is just disposed, and no
                // PortTable release or forward removal runs.
                if (client.Connected)
                {
                    point = client.RemoteEndPoint;
                }
                if (point != null)
                {
                    var ipPoint = point.ToString();
                    if (!string.IsNullOrEmpty(ipPoint))
                    {
                        var ipStrs = ipPoint.Split(new char[] { ':' });
                        if (ipStrs.Length > 1)
                        {
                            int port = 0;
                            int.TryParse(ipStrs[1] as string, out port);
                            PortTable.Instance.Release(port);

                            //取消连接
                            if (IsSafeSerialNumber(serialNumber))
                            {
                                // The remove command runs only for serials that pass
                                // IsSafeSerialNumber; the port has already been released to
                                // PortTable either way.
                                var cmd = new ShellCmd();
                                var shellStr = string.Format("-s {0} forward --remove tcp:{1} ", serialNumber, port);
                                cmd.SyncCmdExcute(shellStr);
                            }
                        }
                    }
                }

                // Close runs only on a connected socket, while Dispose always runs.
                if (client.Connected)
                    client.Close();
                client.Dispose();
            }
        }

        /// <summary>
        /// (外部使用一个socket以后必须关闭连接操作)关闭socket，并释放资源
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serialNumber">从缓存里查找socket使用</param>
        public void CloseDisposeSocket(Socket client, string serialNumber)
        {
            // Callers must return every socket they got, because entries are marked idle or
            // evicted by age and count only here. The serial selects the cached list and must not
            // be null.
            lock (syncLock)
            {
                UpdateConnections(serialNumber, client);
            }
        }

        /// <summary>
        /// USB连接断掉，关闭socket
        /// </summary>
        /// <param name="serialNumber"></param>
        public void CloseSocketWhenDeviceDisconnect(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                return;
            }
            string newSerialNumber = serialNumber.ToUpper();
            lock (syncLock)
            {
                if (connections.ContainsKey(newSerialNumber))
                {
                    List<TcpForwardSocket> list = connections[newSerialNumber];
                    // Acts only if SetConnectMode recorded Usb for this exact serial string; Wifi
                    // entries in the list are left in place.
                    if (connectModeDict.ContainsKey(serialNumber) &&
                        connectModeDict[serialNumber].ConnectModeItem == ConnectModeEnum.Usb)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            var item = list[i];
                            // 1.USB
                            if (item.ConnectModeEnum == ConnectModeEnum.Usb)
                            {
                                CloseInternalDisposeSocket(item.socket, item.SerialNumber);
                                list.RemoveAt(i);
                                // Steps back after RemoveAt so the element that shifted into slot
                                // i is checked too.
                                i--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置连接模式
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="connectMode"></param>
        public void SetConnectMode(string serialNumber, ConnectModeEnum connectMode, string ipAddress = null)
        {
            ConnectModeData connectModeData;
            // Adds or updates the mode. A null or empty ipAddress keeps any address stored
            // earlier, so switching to Usb does not clear a saved Wifi address.
            if (!connectModeDict.ContainsKey(serialNumber))
            {
                connectModeData = new ConnectModeData();
                if (!string.IsNullOrEmpty(ipAddress))
                    connectModeData.IPEndPoint = ipAddress;
                connectModeData.ConnectModeItem = connectMode;
                connectModeDict.Add(serialNumber, connectModeData);
            }
            else
            {
                var data = connectModeDict[serialNumber];
                if (!string.IsNullOrEmpty(ipAddress))
                    data.IPEndPoint = ipAddress;
                data.ConnectModeItem = connectMode;
            }
        }

        /// <summary>
        /// After removal, GetSocket falls back to the USB route for this serial; cached sockets are
        /// not touched.
        /// </summary>
        public void RemoveConnectModeData(string serialNumber)
        {
            if (connectModeDict.ContainsKey(serialNumber))
            {
                connectModeDict.Remove(serialNumber);
            }
        }


        /// <summary>
        ///  采取映射手机的tcp端口的方式来执行这些命令
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public int GetHttpSocket(string serialNumber, int port = -1)
        {
            // A port above 5000 is used directly as the local port and is not taken from
            // PortTable; otherwise, including the default -1, a local port is taken from
            // PortTable. For example, GetHttpSocket(s, 8080) forwards tcp:8080 to device port 9928
            // and returns 8080.
            if (port > 5000)
                return TcpForward(serialNumber, port, 9928);
            return TcpForward(serialNumber, 9928);
        }

        /// <summary>
        /// Same rule as GetHttpSocket, forwarding to device port 9999.
        /// </summary>
        public int GetWebSocket(string serialNumber, int port = -1)
        {
            if (port > 5000)
                return TcpForward(serialNumber, port, 9999);
            return TcpForward(serialNumber, 9999);
        }

        /// <summary>
        /// Same rule again, with device port 2487.
        /// </summary>
        public int GetCleanWebSocket(string serialNumber, int port = -1)
        {
            if (port > 5000)
                return TcpForward(serialNumber, port, 2487);
            return TcpForward(serialNumber, 2487);
        }

        /// <summary>
        /// 执行adb命令,转换http端口
        /// </summary>
        /// <returns></returns>
        private int TcpForward(string serialNumber, int sport)
        {
            if (!IsSafeSerialNumber(serialNumber))
            {
                return -1;
            }
            // Only the item's local CPort is used; the device port comes from sport, and the
            // result is the local port or -1.
            var item = PortTable.Instance.GetPortItem();
            if (item == null)
            {
                return -1;
            }
            var port = item.CPort;
            var cmd = new ShellCmd();
            var shellStr = string.Format("-s {0} forward tcp:{1} tcp:{2} ", serialNumber, item.CPort, sport);
            cmd.SyncCmdExcute(shellStr);
            return port;
        }

        /// <summary>
        /// 执行adb命令,转换http端口
        /// </summary>
        /// <returns></returns>
        private int TcpForward(string serialNumber, int port, int sport)
        {
            if (!IsSafeSerialNumber(serialNumber))
            {
                return -1;
            }
            // The caller's port is forwarded as is, with no PortTable reservation, and is returned
            // without checking the adb output.
            var cmd = new ShellCmd();
            var shellStr = string.Format("-s {0} forward tcp:{1} tcp:{2} ", serialNumber, port, sport);
            cmd.SyncCmdExcute(shellStr);
            return port;
        }

    }

    /// <summary>
    ///  TCP FORWARD数据结构
    /// </summary>
    public class TcpForwardSocket
    {
        /// <summary>
        /// Holds the serial as passed in, not upper-cased; CloseSocketWhenDeviceDisconnect passes
        /// it on for the adb forward removal.
        /// </summary>
        public string SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是正常请求
        /// </summary>
        public bool IsNormal
        {
            get;
            set;
        } = true;

        public Socket socket
        {
            get;
            set;
        }

        /// <summary>
        /// True from insertion until the socket comes back through CloseDisposeSocket and is kept
        /// as idle.
        /// </summary>
        public bool IsUsing
        {
            get;
            set;
        }

        /// <summary>
        /// DateTime.Now.Ticks at insertion; UpdateConnections treats the entry as expired after
        /// 9,000,000,000 ticks, which is 15 minutes.
        /// </summary>
        public long BirthTime
        {
            get;
            set;
        }

        /// <summary>
        /// Used to count USB and Wifi entries separately against ItemMaxConnectionCount and to pick
        /// the USB entries when a device disconnects.
        /// </summary>
        public ConnectModeEnum ConnectModeEnum
        {
            get;
            set;
        }
    }
}
