/*
 * Opens a WebSocket to the device's forwarded socket address and replies to the integer status
 * codes it receives. The constructor attaches five event handlers, and Open starts the connection.
 * Open returns the same WebSocket object even when opening throws. Handshakes and keep-alives get
 * the reply "1", and every parsed code is passed on to DeviceConnection. A closed socket is
 * reopened after two seconds only if a keep-alive has turned retrying on, attempts remain, and the
 * device is still registered.
 */
using Project.AndroidData.Connect;
using SuperSocket.ClientEngine;
using System;
using System.Diagnostics;
using System.Threading;
using WebSocket4Net;
using DataReceivedEventArgs = WebSocket4Net.DataReceivedEventArgs;

namespace Core.AndroidConnect.New.AndroidWebSocket
{
	public class ConnectWebSocket
	{
		private AdbDevice _adbDevice;
		private WebSocket webSocket;
		/// <summary>
		/// Stays false until the first keep-alive arrives, so a socket that closes before any
		/// keep-alive is not reopened; a Disconnect message turns it off again.
		/// </summary>
		private bool retryConnect = false;//websocket失败后重新连接
		private int retryConnectCount = 3;
		public ConnectWebSocket(AdbDevice adbDevice)
		{
			this._adbDevice = adbDevice;
			webSocket = new WebSocket(adbDevice.SocketIP);
			webSocket.Opened += new EventHandler(Websocket_Opened);
			webSocket.Error += new EventHandler<ErrorEventArgs>(Websocket_Error);
			webSocket.Closed += new EventHandler(Websocket_Closed);
			webSocket.MessageReceived += new EventHandler<MessageReceivedEventArgs>(Websocket_MessageReceived);
			webSocket.DataReceived += new EventHandler<DataReceivedEventArgs>(Websocket_DataReceived);
		}

		public WebSocket Open()
		{
			try
			{
				webSocket.Open();
				
			}
			catch (Exception e)
			{
				Trace.TraceError(e.Message);
				webSocket.Close();
			}
			return webSocket;
		}

		private void Websocket_DataReceived(object sender, DataReceivedEventArgs e)
		{
			Trace.TraceInformation("Websocket_DataReceived : " + e.Data.ToString());
		}

		private void Websocket_MessageReceived(object sender, MessageReceivedEventArgs e)
		{
			WebSocket client = sender as WebSocket;
			// The message text must be an integer, because int.Parse throws on anything else. A
			// number with no enum member still converts, falls to the default case, and is still
			// forwarded at the end.
			AdWifiConnStatusCode messageType = (AdWifiConnStatusCode)Enum.ToObject(typeof(AdWifiConnStatusCode), int.Parse(e.Message));
			switch (messageType)
			{
				case AdWifiConnStatusCode.KeepAlive:
					Thread.Sleep(2000);
					retryConnect = true;
					// Each keep-alive restores the budget to 10, so ten reopen attempts, two
					// seconds apart, are possible only between keep-alives.
					retryConnectCount = 10;
					client.Send(1.ToString());
					break;
				case AdWifiConnStatusCode.Disconnect:
					retryConnect = false;
					client.Close();
					DeviceConnection.OnDeviceDisconnected(_adbDevice);
					break;
				case AdWifiConnStatusCode.WIFIHandshake:
				case AdWifiConnStatusCode.ADBHandshake:
					client.Send(1.ToString());
					break;
				default:
					break;
			}
			DeviceConnection.OnDeviceMessageEvent(messageType);
		}

		private void Websocket_Closed(object sender, EventArgs e)
		{
			Trace.TraceInformation("Websocket_Closed : " + e.ToString());
			if (!DeviceConnection._adbDevices.ContainsKey(_adbDevice.SerialNumber))
			{
				return;
			}

			if (this.retryConnect && this.retryConnectCount > 0)
			{
				// Each close uses up one attempt; example: with the count at 10 after a
				// keep-alive, the tenth close in a row without another keep-alive is the last one
				// that reopens.
				this.retryConnectCount--;
				Thread.Sleep(2000);
				this.Open();
			}
		}

		private void Websocket_Error(object sender, ErrorEventArgs e)
		{
			Trace.TraceInformation("Websocket_Error : " + e.Exception.Message);
		}

		/// <summary>
		/// Sends 801, the ADBHandshake value of the enum below, as soon as the connection opens.
		/// </summary>
		private void Websocket_Opened(object sender, EventArgs e)
		{
			(sender as WebSocket).Send("801");
		}
	}

	/// <summary>
	/// These values are the integers exchanged as message text; KeepAlive is 1, which is also what
	/// the client sends back as its reply.
	/// </summary>
	public enum AdWifiConnStatusCode
	{
		WIFIHandshake = 800,
		ADBHandshake = 801,
		ReWIFIHandshake = 802,
		ReADBHandshake = 803,
		KeepAlive = 1,
		Disconnect = 300,
		ConnError = -1,
		WIFIConnecting = 222,
		AppFG = 900,
		AppBG = 901,
		ScreenLighten = 902,
		ScreenShut = 903,
		Unknown = 904,
		// The network and connection states the shell tells apart (it does nothing with them yet).
		NetworkDisabled = 930,
		WifiConnected = 931,
		WifiDisconnected = 932,
		WebsocketDisconnected = 933
	}
}
