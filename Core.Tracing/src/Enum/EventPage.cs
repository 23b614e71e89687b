/*
 * Lists page states as an enum. No member sets a value, so each takes its position from zero:
 * DK_Main is 0 and Guide is 26. Inserting a member mid-list shifts the number of every member
 * after it.
 */
using System;
using System.Collections.Generic;

namespace Core.Tracing.Enum
{
    /// <summary>
    /// DroidKit界面状态
    /// </summary>
    public enum EventPage
    {
        DK_Main,
        Main,
        DataDisplay,
        Transmission,
        CheckRoot,
        UnRoot,
        Rooting,
        RootFailed,
        NotConnect,
        Connecting,
        Connected,
        Brand,
        Firmware_Download,
        Firmware_DownloadCompleted,
        Firmware_Flash,
        Firmware_FlashCompleted,
        Completed,
        Login,
        List,
        Auth,
        Wiping,
        Select_Version,
        EnterRecoveryMode,
        FRP_Removing,
        FRP,
        Cleaning,
        Guide
    }
}
