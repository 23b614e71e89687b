/*
 * Brings a USB-attached Android device to a connected state by driving adb.exe through cmd.exe.
 * ConnectAdbDevice finds the device in 'adb devices', makes sure the companion app is installed
 * and running, and replaces old port forwards with three new ones. It stores the resulting local
 * addresses on the registered AdbDevice, reads device info, and then opens the WebSocket. Failures
 * are reported through DeviceConnection events, and some branches sleep two seconds and call
 * ConnectAdbDevice again while the shared retryCheckAdb budget lasts. Every adb step goes through
 * ExecuteCmd, which returns stdout and stderr joined together.
 */
using Core.AndroidConnect.New.Brand;
using Core.AndroidConnect.New.Driver;
using Core.AndroidConnect.New.Info;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using Utilities.Extensions;

namespace Core.AndroidConnect.New.Connnect
{
	public class ConnectService
	{
		private BrandTool brandTool;//获取品牌(vid => brand)

		/// <summary>
		/// Both retry branches in ConnectAdbDevice share this budget, and it is reset to 3 only
		/// after a fully successful connection.
		/// </summary>
		private int retryCheckAdb = 3;//重新检查adb(软件打开时会检测huawei错误,所以此处要重复检测)

		public ConnectService()
		{
			this.brandTool = new BrandTool();
		}

		/// <summary>
		/// 连接手机
		/// </summary>
		/// <param name="vid"></param>
		/// <param name="pid"></param>
		/// <param name="serialNumber"></param>
		public void ConnectAdbDevice(string vid, string pid, ref string serialNumber)
		{
			if (brandTool.GetBrand(vid).EqualsIgnoreCase("huawei"))
			{
				if (!ExistHuaweiAdb())
				{
					// A retry happens only when the failure handler returns false and budget
					// remains. Either way, this call returns right afterwards, and the recursive
					// call does the remaining work.
					if (!DeviceConnection.OnDeviceConnectFailed(ConnectErrorType.UsbPermissionDenyAdbHuawei) && (retryCheckAdb > 0))
					{
						retryCheckAdb--;
						Thread.Sleep(2000);
						ConnectAdbDevice(vid, pid, ref serialNumber);
					}
					return;
				}
			}

			bool listed;
			// listed separates a device missing from 'adb devices', which may need a driver, from
			// one that is listed but unauthorized or offline and has already been reported.
			if (DeviceExist(vid, pid, ref serialNumber, out listed))
			{
				if (AppExist(serialNumber))
				{
					if (RunApp(serialNumber))
					{
						// Forwards for this serial are removed first. Each TcpForward then takes
						// the next local port from the shared DeviceConfig.port counter.
						RemoveAllTcpForward(serialNumber);
						int localPort = TcpForward(serialNumber, DeviceConfig.phonePort);
						int localSocketPort = TcpForward(serialNumber, DeviceConfig.phoneSocket);
						int localClearSocketPort = TcpForward(serialNumber, DeviceConfig.phoneCleanSocket);
						DeviceConnection._adbDevices[serialNumber].IP = string.Format("127.0.0.1:{0}", localPort);
						DeviceConnection._adbDevices[serialNumber].SocketIP = string.Format("ws://127.0.0.1:{0}", localSocketPort);
						DeviceConnection._adbDevices[serialNumber].CleanSocketIP = string.Format("127.0.0.1:{0}", localClearSocketPort);
						DeviceInfoGet deviceInfoGet = new DeviceInfoGet();
						if (deviceInfoGet.GetDeviceInfo(serialNumber))
						{
							// Must come after the SocketIP assignment above, because
							// ConnectWebSocket reads it in its constructor.
							StartWebSocket(serialNumber);
							DeviceConnection.OnDeviceConnected(DeviceConnection._adbDevices[serialNumber]);
							retryCheckAdb = 3;
						}
						else
						{
							DeviceConnection.OnDeviceDisconnected(DeviceConnection._adbDevices[serialNumber]);
						}
					}
					else
					{
						DeviceConnection.OnDeviceConnectFailed(ConnectErrorType.AppMonitorStartFailed);
					}
				}
				else if (InstallApp(serialNumber))
				{
					// After a successful install the whole sequence restarts, so AppExist is
					// checked again before the app is run.
					ConnectAdbDevice(vid, pid, ref serialNumber);
				}
				else
				{
					DeviceConnection.OnDeviceConnectFailed(ConnectErrorType.AppMonitorInstallFailed);
				}
			}
			else if (!listed)
			{
				// The device is not listed at all. If the driver check fails, the driver-list
				// message is sent first, any exception from it is swallowed, and then the driver
				// is installed.
				DriverService driverService = new DriverService();
				if (!driverService.Check())
				{
					try
					{
						DeviceConnection.OnDeviceConnectingMessage(ConnectMessageType.DriverList, new AdbDevice { VID = vid, PID = pid, SerialNumber = serialNumber, Brand = brandTool.GetBrand(vid) });
					}
					catch { }
					driverService.InstallDriver();
				}
				else
				{
					// When the driver is present, an unknown vendor ends the attempt silently,
					// while a known one is reported as incorrectly connected and may be retried.
					if (string.IsNullOrEmpty(brandTool.GetBrand(vid)))
					{
						return;
					}

					if (!DeviceConnection.OnDeviceConnectFailed(ConnectErrorType.DeviceIncorrectConnect) && retryCheckAdb > 0)
					{
						retryCheckAdb--;
						Thread.Sleep(2000);
						ConnectAdbDevice(vid, pid, ref serialNumber);
					}
				}
			}
		}

		/// <summary>
		/// 移除已经建立的端口映射
		/// </summary>
		/// <param name="serialNumber"></param>
		private void RemoveAllTcpForward(string serialNumber)
		{
			ExecuteCmd(string.Format("adb -s {0} forward --remove-all", QuoteArg(serialNumber)));
		}

		/// <summary>
		/// 检测华为adb
		/// </summary>
		/// <returns></returns>
		public bool ExistHuaweiAdb()
		{
			// Returns true for the first PnP entity with vendor ID 12D1 whose caption contains
			// "ADB Interface" or whose description contains "ADB".
			using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
			{
				foreach (ManagementObject mo in searcher.Get())
				{
					string pnpDeviceId = mo["PNPDeviceID"].ToString();

					string vid = "";
					var groups = Regex.Match(pnpDeviceId, "VID_[0-9|A-Z]{4}");
					if (groups.Success)
					{
						vid = groups.Value;
					}
					if (vid == "VID_12D1" && (mo["Caption"].ToString().Contains("ADB Interface") || mo["Description"].ToString().Contains("ADB")))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// adb设备是否存在
		/// </summary>
		/// <returns></returns>
		private bool DeviceExist(string vid, string pid, ref string serialNumber, out bool listed)
		{
			listed = false;
			string adbDevices = ExecuteCmd("adb devices");
			// The serial is first matched anywhere in the output, ignoring case. The matching line
			// then supplies the exact serial, which replaces the caller's value through ref.
			if (adbDevices.ToLower().Contains(serialNumber.ToLower()))
			{
				foreach (string deviceString in adbDevices.Split('\r'))
				{
					if (deviceString.ToLower().Contains(serialNumber.ToLower()))
					{
						serialNumber = deviceString.Split('\t')[0].Trim();
						listed = true;
						// Each line is expected to be serial, tab, status; a matching line without
						// a tab would throw here.
						string deviceStatus = deviceString.Split('\t')[1].Trim();
						if (deviceStatus == "unauthorized")
						{
							DeviceConnection.OnDeviceConnectFailed(ConnectErrorType.DeviceUnauthorized);
							return false;
						}
						else if (deviceStatus == "offline")
						{
							DeviceConnection.OnDeviceConnectFailed(ConnectErrorType.DeviceOffline);
							// Kills every adb.exe process on the machine, so other adb users lose
							// their server too. The device is reported as not existing.
							KillProcess("adb.exe");
							return false;
						}
						break;
					}
				}

				// A listed device in any other state is registered once under its adb serial and
				// counts as existing.
				if (!DeviceConnection._adbDevices.ContainsKey(serialNumber))
				{
					DeviceConnection._adbDevices.Add(serialNumber, new AdbDevice { VID = vid, PID = pid, SerialNumber = serialNumber, Brand = brandTool.GetBrand(vid) });
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 杀掉指定名称的进程
		/// </summary>
		/// <param name="exe"></param>
		private void KillProcess(string exe)
		{
			foreach (Process item in Process.GetProcesses())
			{
				if (item.ProcessName == Path.GetFileNameWithoutExtension(exe))
				{
					item.Kill();
				}
			}
		}

		/// <summary>
		/// 启动websocket
		/// </summary>
		/// <param name="serialNumber"></param>
		private void StartWebSocket(string serialNumber)
		{
			AndroidWebSocket.ConnectWebSocket connectWebSocket = new AndroidWebSocket.ConnectWebSocket(DeviceConnection._adbDevices[serialNumber]);
			DeviceConnection._adbDevices[serialNumber].WebSocket = connectWebSocket.Open();
		}

		/// <summary>
		/// 建立端口映射
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <returns></returns>
		private int TcpForward(string serialNumber, int phonePort)
		{
			// Each call takes the next value of the shared counter. The adb output is not checked,
			// so the port is returned even if forwarding did not happen.
			DeviceConfig.port++;
			ExecuteCmd(string.Format("adb.exe -s {0} forward tcp:{1} tcp:{2}", QuoteArg(serialNumber), DeviceConfig.port, phonePort));
			return DeviceConfig.port;
		}

		/// <summary>
		/// 安装app
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <returns></returns>
		private bool InstallApp(string serialNumber)
		{
			// The install command passes the relative appPath, so it depends on ExecuteCmd setting
			// the working directory to this same base directory.
			if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DeviceConfig.appPath)))
			{
				DeviceConnection.OnMonitorErrorEvent(Project.AndroidData.Connect.Enums.MonitorErrorType.MonitorNotFind);
				return false;
			}
			DeviceConnection.OnDeviceConnectingMessage(ConnectMessageType.AppMonitorInstalling, DeviceConnection._adbDevices[serialNumber]);

			string res = ExecuteCmd(string.Format("adb.exe -s {0} install {1}", QuoteArg(serialNumber), DeviceConfig.appPath));
			// A package that is already installed also counts as success.
			return res.Contains("Success") || res.Contains("INSTALL_FAILED_ALREADY_EXISTS");
		}

		/// <summary>
		/// 运行指定的app
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <param name="waitTime">等待时间</param>
		/// <returns></returns>
		internal bool RunApp(string serialNumber, int waitTime = 2000)
		{
			if (string.IsNullOrEmpty(serialNumber))
			{
				return false;
			}
			DeviceConnection.OnDeviceConnectingMessage(ConnectMessageType.AppMonitorStarting, DeviceConnection._adbDevices[serialNumber]);
			// Success is judged only by the launcher-intent text in the am start output; the wait
			// of waitTime milliseconds, 2000 by default, happens before returning.
			string res = ExecuteCmd(string.Format("adb.exe -s {0} shell am start {1}/{2}", QuoteArg(serialNumber), DeviceConfig.packageName, DeviceConfig.activity));
			Thread.Sleep(waitTime);
			return res.Contains(@"Starting: Intent { act=android.intent.action.MAIN cat=[android.intent.category.LAUNCHER]");
		}

		/// <summary>
		/// 判断app是否安装
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <returns></returns>
		private bool AppExist(string serialNumber)
		{
			string res = ExecuteCmd(string.Format("adb.exe -s {0} shell pm list packages {1}", QuoteArg(serialNumber), DeviceConfig.packageName));
			// If the output mentions kill-server, the server is killed, but the result is still
			// based on the original output.
			if (res.Contains("adb.exe kill-server"))
			{
				ExecuteCmd("adb.exe kill-server");
			}
			return res.Contains("package:" + DeviceConfig.packageName);
		}

		/// <summary>
		/// 为命令行参数加引号,并去掉会破坏命令的字符
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string QuoteArg(string value)
		{
			// Removes double quotes, percent signs, carriage returns and line feeds, then wraps
			// the rest in quotes; null becomes an empty quoted string.
			return "\"" + Regex.Replace(value ?? string.Empty, "[\"%\\r\\n]", string.Empty) + "\"";
		}

		/// <summary>
		/// 在后台执行命令行
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public string ExecuteCmd(string cmd)
		{
			Process process = new Process
			{
				StartInfo =
				{
					FileName = "cmd.exe",
					UseShellExecute = false,
					RedirectStandardInput = true,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
					CreateNoWindow = true,
					WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
				}
			};
			process.Start();
			var input = process.StandardInput;
			var output = process.StandardOutput;
			// "&exit" makes cmd.exe end after the command, which lets ReadToEnd on stdout finish.
			input.WriteLine(cmd + "&exit");
			input.AutoFlush = true;
			// Stderr is read in the background while stdout is read, so neither pipe can fill
			// and block the child.
			var errorTask = process.StandardError.ReadToEndAsync();
			string outStr = output.ReadToEnd();
			Trace.TraceInformation(outStr);
			var errorStr = errorTask.Result;
			if (!string.IsNullOrEmpty(errorStr))
			{
				Trace.TraceInformation(errorStr);
			}
			process.WaitForExit();
			process.Close();
			// Stderr is appended to stdout, so the callers' Contains checks match text from either
			// stream.
			return outStr + errorStr;
		}
	}
}
