/*
 * Registers two WMI event watchers on root\CIMV2, one for creation and one for deletion of
 * Win32_USBControllerDevice instances, and forwards each arrival to USBInsertEvent or
 * USBRemoveEvent. Arrivals come on WMI threads, and handlers must be attached before
 * RegisterWatcher, since events can come right after Start.
 */
using Project.AndroidData.Connect.Enums;
using System;
using System.Management;

namespace Core.AndroidConnect.New.UsbWatcher
{
    public class UsbWatcherService
    {
        ManagementEventWatcher _insertWatcher;
        ManagementEventWatcher _removeWatcher;

        public event Action<EventArrivedEventArgs> USBInsertEvent;
        public event Action<EventArrivedEventArgs> USBRemoveEvent;
       
        public bool RegisterWatcher()
        {
            bool registerResult = false;
            try
            {
                // Used as the WITHIN polling interval, so an insert or removal can be reported up
                // to two seconds late.
                TimeSpan sleepSpan = new TimeSpan(0,0,2);
                ManagementScope connectionScope = new ManagementScope("root\\CIMV2");
                connectionScope.Options.EnablePrivileges = true;
                WqlEventQuery insertQuery = new WqlEventQuery("__InstanceCreationEvent",sleepSpan, 
                    "TargetInstance isa 'Win32_USBControllerDevice'");
                _insertWatcher = new ManagementEventWatcher(connectionScope, insertQuery);
                _insertWatcher.EventArrived += new EventArrivedEventHandler(_insertWatcher_EventArrived);
                _insertWatcher.Start();

                WqlEventQuery removeQuery = new WqlEventQuery("__InstanceDeletionEvent",sleepSpan,
                     "TargetInstance isa 'Win32_USBControllerDevice'");
                _removeWatcher = new ManagementEventWatcher(connectionScope, removeQuery);
                _removeWatcher.EventArrived += new EventArrivedEventHandler(_removeWatcher_EventArrived);
                _removeWatcher.Start();
                registerResult = true;
            }
            catch(Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.Message);
                _insertWatcher?.Stop();
                _removeWatcher?.Stop();
                // After stopping any watcher already started, the failure goes to
                // DeviceConnection's MonitorErrorEvent as Crash and false is returned.
                DeviceConnection.OnMonitorErrorEvent(MonitorErrorType.Crash);
            }
            return registerResult;
        }

        private void _removeWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            USBRemoveEvent?.Invoke(e);
        }

        private void _insertWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            USBInsertEvent?.Invoke(e);
        }
    }
}
