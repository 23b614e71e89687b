namespace RestoreIPSW
{
    #region 

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using LogLib;
    using Win32ApiLib;
    using PlistLib;
    using IPhoneConnector;

    #endregion

    /// <summary>
    /// Restore IPSW Class.
    /// </summary>
    public class RestoreIPSWCore
    {
        #region Private Member

        /// <summary>
        /// Delegate of restorePerformRestoreCallBack.
        /// </summary>
        private static RestorePerformRestoreCallBack _restorePerformRestoreDelegate = null;

        /// <summary>
        /// List contains operation with status.
        /// </summary>
        private static List<string> operationList = new List<string>();

        /// <summary>
        /// ipsw path
        /// </summary>
        private static string ipswPath;

        /// <summary>
        /// wouldErase phone or not
        /// </summary>
        private static bool isErase;

        /// <summary>
        /// Device ptr
        /// </summary>
        private static IntPtr devicePtr = IntPtr.Zero;

        /// <summary>
        /// Counts callbacks that parsed to a dictionary. It is reset only on a first attempt, so a
        /// retry keeps the count. The count gates the single retry and the final error report in
        /// AMRestoreCallBackHandler.
        /// </summary>
        private static int restoreCallBackCount;

        /// <summary>
        /// Whether the automatic retry has already been started for the current restore.
        /// </summary>
        private static bool hasRetried;

        #endregion

        #region Public Method

        /// <summary>
        /// Gets the restorable device's ecid.
        /// </summary>
        /// <param name="deviceHandle">
        /// The device handle.
        /// </param>
        /// <returns>
        /// The ECID.
        /// </returns>
        public static long GetRestorableDeviceGetECID(IntPtr deviceHandle)
        {
            // A zero handle is treated as a lost connection, and 0 is returned in place of an
            // ECID.
            if (deviceHandle == IntPtr.Zero)
            {
                LogMessager.WriteInfo("Recovery device handle is null, device connection lost.");
                return 0;
            }

            return AppleMobileDeviceAPI.AMRestorableDeviceGetECID(deviceHandle);
        }

        /// <summary>
        /// Gets The Device state.
        /// </summary>
        /// <param name="deviceHandle">
        /// The device handle.
        /// </param>
        /// <returns>
        /// The Enum which containing the device state.
        /// </returns>
        public static int GetRestorableDeviceGetState(IntPtr deviceHandle)
        {
            // The result is 0 for a zero handle, so callers cannot tell this case apart from a
            // state whose value is 0.
            if (deviceHandle == IntPtr.Zero)
            {
                LogMessager.WriteInfo("Recovery device handle is null, device connection lost.");
                return 0;
            }

            return AppleMobileDeviceAPI.AMRestorableDeviceGetState(deviceHandle);
        }

        /// <summary>
        /// Copies the restorable device to DFU mode device.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <returns>
        /// The type ID of DFU device.
        /// </returns>
        public static int GetRestorableDeviceCopyDFUModeDevice(IntPtr device)
        {
            return AppleMobileDeviceAPI.AMRestorableDeviceCopyDFUModeDevice(device);
        }

        /// <summary>
        /// Copies the restorable device to Recovery Mode device.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <returns>
        ///  The handle of recovery device.
        /// </returns>
        public static IntPtr GetRestorableDeviceCopyRecoveryModeDevice(IntPtr device)
        {
            return AppleMobileDeviceAPI.AMRestorableDeviceCopyRecoveryModeDevice(device);
        }

        /// <summary>
        /// Copies the restorable device to Restore purpose device.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <returns>
        ///  The type ID of restore device.
        /// </returns>
        public static int GetRestorableDeviceCopyRestoreModeDevice(IntPtr device)
        {
            return AppleMobileDeviceAPI.AMRestorableDeviceCopyRestoreModeDevice(device);
        }

        /// <summary>
        /// Gets DFU mode device Type ID.
        /// </summary>
        /// <returns>
        /// The device type.
        /// </returns>
        public static int GetDFUModeDeviceGetTypeID()
        {
            return AppleMobileDeviceAPI.AMDFUModeDeviceGetTypeID();
        }

        /// <summary>
        /// Gets recovery mode device Type ID.
        /// </summary>
        /// <returns>
        /// The device type.
        /// </returns>
        public static int GetRecoveryModeDeviceGetTypeID()
        {
            return AppleMobileDeviceAPI.AMRecoveryModeDeviceGetTypeID();
        }

        /// <summary>
        /// Gets restore mode device Type ID.
        /// </summary>
        /// <returns>
        /// The device type.
        /// </returns>
        public static int GetRestoreModeDeviceGetTypeID()
        {
            return AppleMobileDeviceAPI.AMRestoreModeDeviceGetTypeID();
        }

        /// <summary>
        /// Restore call back handler.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="user_info">
        /// The user info.
        /// </param>
        private static void RestorePerformRestoreCallBackHandler(IntPtr device, int operation, int progress, IntPtr user_info)
        {
        }

        /// <summary>
        /// Device enter recovery.
        /// </summary>
        /// <param name="deviceHandle">
        /// Device handle.
        /// </param>
        public static int DeviceEnterRecovery(IntPtr deviceHandle)
        {
            // A zero handle is logged and 0 is returned without calling into the native library.
            if (deviceHandle == IntPtr.Zero)
            {
                LogMessager.WriteInfo("Recovery device handle is null, device connection lost.");
                return 0;
            }

            return AppleMobileDeviceAPI.AMDeviceEnterRecovery(deviceHandle);
        }

        /// <summary>
        /// Serialises a CoreFoundation property list to XML and parses it with PListReadWrite. It
        /// returns null when serialisation fails, when the data is empty, or when parsing throws.
        /// </summary>
        private static object ConvertCFDictonary(IntPtr lpdict)
        {
            IntPtr dataPtr = AppleMobileDeviceAPI.CFPropertyListCreateXMLData(IntPtr.Zero, lpdict);
            int len = 0;
            IntPtr lpBuffer = IntPtr.Zero;
            if (dataPtr != IntPtr.Zero)
            {
                len = AppleMobileDeviceAPI.CFDataGetLength(dataPtr);
                lpBuffer = AppleMobileDeviceAPI.CFDataGetBytePtr(dataPtr);
            }
            // When dataPtr is zero, len stays 0 and the empty buffer leads to a null return below.
            byte[] buffer = new byte[len];
            if (lpBuffer != IntPtr.Zero)
            {
                byte c = 0;
                for (int i = 0; i < len; i++)
                {
                    c = System.Runtime.InteropServices.Marshal.ReadByte(lpBuffer, i);
                    if (c != 0)
                    {
                        buffer[i] = c;
                    }
                    else
                    {
                        // NUL bytes are replaced with spaces (32) before parsing, so that embedded
                        // zeros do not upset the XML parser. The length stays the same.
                        buffer[i] = 32;
                    }
                }
            }

            if (buffer != null && buffer.Length > 0)
            {
                object data = null;
                try
                {
                    data = PListReadWrite.readPlist(buffer);
                }
                catch
                {
                    data = null;
                }

                return data;
            }

            return null;
        }

        /// <summary>
        /// Restore IPSW progress event.
        /// </summary>
        public static event RestoreIPSWProgressHandler RestoreIPSWProgressEvent;

        /// <summary>
        /// The restore IPSW progress handler.
        /// </summary>
        /// <param name="Status">
        /// The status.
        /// </param>
        /// <param name="Progress">
        /// The progress.
        /// </param>
        /// <param name="Operation">
        /// The current operation.
        /// </param>
        public delegate void RestoreIPSWProgressHandler(string Status, string Progress, string Operation);

        /// <summary>
        /// Convert Core Foundation dictionary or array to NSObject.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <param name="lpdict">
        /// The pointer reference the dictionary.
        /// </param>
        /// <returns>
        /// NSObject represent the CoreFoundation dictionary.
        /// </returns>
        private static object ConvertCFDictonary(IntPtr device, IntPtr lpdict)
        {
            IntPtr dataPtr = AppleMobileDeviceAPI.CFPropertyListCreateXMLData(IntPtr.Zero, lpdict);
            int len = 0;
            IntPtr lpBuffer = IntPtr.Zero;
            if (dataPtr != IntPtr.Zero)
            {
                len = AppleMobileDeviceAPI.CFDataGetLength(dataPtr);
                lpBuffer = AppleMobileDeviceAPI.CFDataGetBytePtr(dataPtr);
            }
            byte[] buffer = new byte[len];
            if (lpBuffer != IntPtr.Zero)
            {
                byte c = 0;
                for (int i = 0; i < len; i++)
                {
                   c =  System.Runtime.InteropServices.Marshal.ReadByte(lpBuffer, i);
                   if (c != 0)
                   {
                       buffer[i] = c;
                   }
                   else
                   {
                       buffer[i] = 32;
                   }
                }
            }

            if (buffer != null && buffer.Length > 0)
            {
                object data = null;
                try
                {
                    data = PListReadWrite.readPlist(buffer);
                }
                catch
                {
                    data = null;
                }

                return data;
            }

            return null;
        }

        private static IPhoneConnector.AMRestoreCallBack _amRestoreCallBack = null;

        /// <summary>
        /// Restore the device with specified IPSW.
        /// </summary>
        /// <param name="device">
        /// the pointer of the device
        /// </param>
        /// <param name="IPSWPath">
        /// Path of the specified IPSW
        /// </param>
        /// <param name="_isErase">
        /// if the device would be erase or not
        /// </param>
        /// <returns>
        /// The <see cref="int"/> indicate whethe the method Successed or not
        /// </returns>
        public static int AMRestoreIPSWToDevice(IntPtr device, string IPSWPath, bool _isErase, bool isRetry = false)
        {
            // A null or empty path returns -1 before any static state is touched.
            if (string.IsNullOrEmpty(IPSWPath))
            {
                return -1;
            }

            // The device, path and erase flag are saved in static fields so the callback can start
            // a retry with the same inputs. Only one restore can be tracked at a time.
            devicePtr = device;
            ipswPath = IPSWPath;
            isErase = _isErase;
            // A retry keeps the callback count, so only one automatic retry can follow an early
            // failure.
            operationList.Clear();
            if (!isRetry)
            {
                restoreCallBackCount = 0;
                hasRetried = false;
            }
            
            unsafe
            {
            // Starts from the library's default restore options and then overrides the behaviour,
            // bundle path, locale and the wait flag.
            void* dict = AppleMobileDeviceAPI.AMRestorableDeviceCopyDefaultRestoreOptions();
            LogMessager.WriteInfo("Erase Model erase:" + _isErase.ToString());

            // "Erase" wipes the phone. "Update" keeps user data.
            if (_isErase)
            {
                AppleMobileDeviceAPI.CFDictionarySetValue(dict, (void*)AppleMobileDeviceAPI.StringToCFString("AuthInstallRestoreBehavior"), (void*)AppleMobileDeviceAPI.StringToCFString("Erase"));
            }
            else
            {
                AppleMobileDeviceAPI.CFDictionarySetValue(dict, (void*)AppleMobileDeviceAPI.StringToCFString("AuthInstallRestoreBehavior"), (void*)AppleMobileDeviceAPI.StringToCFString("Update"));
            }
            
            AppleMobileDeviceAPI.CFDictionarySetValue(dict, (void*)AppleMobileDeviceAPI.StringToCFString("RestoreBundlePath"), (void*)AppleMobileDeviceAPI.StringToCFString(IPSWPath));

            AppleMobileDeviceAPI.CFDictionarySetValue(dict, (void*)AppleMobileDeviceAPI.StringToCFString("UserLocale"), (void*)AppleMobileDeviceAPI.StringToCFString("en_US"));
            // In a 32-bit process the kCFBooleanFalse constant is read straight from
            // CoreFoundation.dll. The export is the address of a global that holds the CFBoolean
            // reference, so it is read through once as a 32-bit value and that value is passed.
            // The 64-bit branch reads the same reference as a 64-bit value.
            if (!Environment.Is64BitProcess)
            {
                int libHandle = DLLWrapper.LoadLibrary("CoreFoundation.dll");
                IntPtr addr = DLLWrapper.GetFunctionAddress(libHandle, "kCFBooleanFalse");
                int* sp_kCFBooleanFalse = (int*)(addr).ToPointer();
                AppleMobileDeviceAPI.CFDictionarySetValue(
                        dict,
                        (void*)AppleMobileDeviceAPI.StringToCFString("WaitForDeviceConnectionToFinishStateMachine"),
                        (void*)(*sp_kCFBooleanFalse));
                // Freeing the library is safe only while the process holds another load of
                // CoreFoundation, so the stored boolean reference stays valid after this.
                DLLWrapper.FreeLibrary(libHandle);
            }
            else
            {
                void* sp_kCFBooleanFalse = (void*)AppleMobileDeviceAPI.kCFBooleanFalse();
                AppleMobileDeviceAPI.CFDictionarySetValue(
                        dict,
                        (void*)AppleMobileDeviceAPI.StringToCFString("WaitForDeviceConnectionToFinishStateMachine"),
                        (void*)(*((ulong*)sp_kCFBooleanFalse)));
            }

            // The delegate is kept in a static field so the garbage collector does not collect it
            // while native code can still call it during the restore.
            _amRestoreCallBack = new IPhoneConnector.AMRestoreCallBack(AMRestoreCallBackHandler); 
            int result = AppleMobileDeviceAPI.AMRestorableDeviceRestore(device, dict, _amRestoreCallBack, null);
            Console.WriteLine("Device restore ipsw result:" + result);
            // AMRestorableDeviceRestore's result is returned: 0 when the restore has started. Its
            // outcome is reported through RestoreIPSWProgressEvent.
            return result;
            }
        }

        /// <summary>
        /// Restore call back handler.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="arg">
        /// The arg.
        /// </param>
        private static void AMRestoreCallBackHandler(IntPtr device, IntPtr data, IntPtr arg)
        {
            object curNSObject = null;
            try
            {
                // A null result means the data could not be serialised or parsed. The code treats
                // this as the end of the restore and judges success from the last recorded
                // operation.
                curNSObject = ConvertCFDictonary(device, data);
                if (curNSObject == null)
                {
                    // With no operation recorded yet, a null callback is ignored.
                    if (operationList.Count > 0)
                    {
                        string currentOperation = operationList.Last();
                        // Looks for operation 18 at progress 100 among all recorded
                        // "operation:progress" entries, not only the last one. A null result means
                        // that step never reached 100, and then no "Complete" event is raised.
                        string complete = operationList.Find(o => o == new string("18:100".ToCharArray()));
                        bool code = false;
                        // Contains is a substring test, so an entry such as "25:0" also matches,
                        // and so does any progress text that holds these digits. A last entry with
                        // one of these operation codes counts as a good finish, but only together
                        // with the 18:100 entry found above.
                        if (currentOperation.Contains("29") || currentOperation.Contains("51") || currentOperation.Contains("25"))
                        {
                            code = true;
                        }    
                        else
                        {
                            LogMessager.WriteInfo("Restore failed:" + currentOperation);
                            code = false;

                            // A retry happens only while at most one dictionary callback has
                            // arrived, so a failure after real progress is not retried. The retry
                            // passes isRetry = true, so the count is not reset, and it reuses the
                            // path, erase flag and device saved by the first call.
                            if (restoreCallBackCount <= 1 && !hasRetried)
                            {
                                hasRetried = true;
                                AMRestoreIPSWToDevice(devicePtr, ipswPath, isErase, true);
                            }
                        }

                        if (code && !string.IsNullOrEmpty(complete))
                        {
                            // Clearing the list means a later null callback finds it empty and
                            // raises no second "Complete" event.
                            operationList.Clear();
                            if (RestoreIPSWProgressEvent != null)
                            {
                                RestoreIPSWProgressEvent("Complete", "-1", "-1");
                            }   
                        }
                        else if (restoreCallBackCount > 1)
                        {
                            LogMessager.WriteInfo("Restore failed:" + currentOperation);
                            if (RestoreIPSWProgressEvent != null)
                            {
                                RestoreIPSWProgressEvent("Error", "-1", "-1");
                            }  
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMessager.WriteInfo("AMRestoreCallBack ConvertCFDictonary Exception:" + ex.Message);
            }


            // Only dictionary payloads count toward restoreCallBackCount and are forwarded to
            // listeners.
            if (curNSObject != null && curNSObject is Dictionary<string, object>)
            {
                restoreCallBackCount++;
                string restoreProgress = "";
                string restoreStatus = "";
                string restoreOperation = "";

                Dictionary<string, object> dictObj = curNSObject as Dictionary<string, object>;

                System.Console.WriteLine("***********Restore result*****************");

                foreach (KeyValuePair<string, object> item in dictObj)
                {
                    if (item.Value is Dictionary<string, object>)
                    {
                        Console.WriteLine(item.Key + ":");
                        foreach (KeyValuePair<string, object> subItem in item.Value as Dictionary<string, object>)
                        {
                            System.Console.WriteLine("   " + subItem.Key + "--" + subItem.Value);
                        }
                    }
                    else
                    {
                        System.Console.WriteLine(item.Key + "--" + item.Value);
                    }
                }

                if (dictObj.ContainsKey("Status"))
                {
                    restoreStatus = dictObj["Status"] != null ? dictObj["Status"].ToString() : "";
                }

                if (dictObj.ContainsKey("Progress"))
                {
                    restoreProgress = dictObj["Progress"] != null ? dictObj["Progress"].ToString() : "";
                }

                // An entry is recorded only when "Operation" is present. Progress is empty when
                // the key is missing, which gives entries such as "18:".
                if (dictObj.ContainsKey("Operation"))
                {
                    restoreOperation = dictObj["Operation"] != null ? dictObj["Operation"].ToString() : "";
                    string str = restoreOperation + ":" + restoreProgress;
                    operationList.Add(str);
                }

                curNSObject = null;
                if (RestoreIPSWProgressEvent != null)
                {
                    RestoreIPSWProgressEvent(restoreStatus, restoreProgress, restoreOperation);
                }
            }
            else
            {
                System.Console.WriteLine("callback data is unable to resolve.");
            }
        }

        #endregion
    }
}
