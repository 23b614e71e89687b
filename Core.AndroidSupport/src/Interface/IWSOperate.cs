/*
 * Contract for the server-side WebSocket link to a device client: connect with a wait time that
 * defaults to 5000, query state, compare networks and disconnect.
 */
using Core.AndroidSupport.Model;

namespace Core.AndroidSupport.Interface
{
    /// <summary>
    /// 服务端连接客户端的WS连接
    /// </summary>
    public interface IWSOperate
    {
        void TryConnect(int waitTime = 5000);
        bool IsConnected();
        int IsSameNet(string ips);
        void DisConnected();
        /// <summary>
        /// 获取设备当前连接的websocket状态为什么接口
        /// </summary>
        /// <returns></returns>
        string GetWebSocketIPAddressPort();
    }
    
}
