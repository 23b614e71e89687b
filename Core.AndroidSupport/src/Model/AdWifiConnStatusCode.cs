/*
 * Status codes for Wi-Fi and ADB connection messages, grouped by range: 800s for handshakes, 900s
 * for app, screen and transfer state, 920s for notifications and backups, 200s for connection
 * results, 300 for disconnect, 1 for keep-alive and -1 for error.
 */
using Core.AndroidSupport.Interface;
using Core.AndroidSupport.Model;

namespace Core.AndroidSupport.Model
{
        public enum AdWifiConnStatusCode
        {
            WIFIHandshake = 800,
            ADBHandshake = 801,
            ReWIFIHandshake=802,
            ReADBHandshake=803,
            KeepAlive=1,
            Disconnect = 300,
            ConnError = -1,
            WIFIConnecting=222,//wifi正在连接
            AppFG=900,
            AppBG=901,
            ScreenLighten=902,
            ScreenShut=903,
            Unknown=904,
            ConnSuccess = 200,
            Reconnect = 201,
            Error_VIP_NOT_MATCH = 202,
            AppStatus = 910,
            COPYING = 911,
            IMPORTING = 912,
            INSTALLING = 913,
            NotifyStart = 920,
            BackupStart = 921,
            DataUpdata = 922,
            Disturb = 923
        }

}
