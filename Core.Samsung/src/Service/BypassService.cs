using System;
using System.Text.RegularExpressions;

namespace Core.Samsung.Service
{
    // Written from its caller (Core.AndroidConnect.New GetUsbDevices, a device bound to "libusbk devices"):
    // removes the libusbK driver packages from the Windows driver store so the phone's own driver binds again.
    public class BypassService
    {
        public void UninstallDriver()
        {
            string drivers = SamsungDriverService.PnpUtil("/enum-drivers");
            foreach (var block in Regex.Split(drivers, @"\r?\n\s*\r?\n"))
            {
                if (block.IndexOf("libusbk", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                var published = Regex.Match(block, @"oem\d+\.inf", RegexOptions.IgnoreCase);
                if (published.Success)
                    SamsungDriverService.PnpUtil("/delete-driver " + published.Value + " /uninstall /force");
            }
        }
    }
}
