/*
 * Declares four startup argument kinds, numbered 0 to 3 in order.
 */
using System.Diagnostics.Contracts;
using Microsoft.WindowsAPICodePack.Shell;

namespace Utilities.AppTool
{
    public enum StartupArgsType
    {
        IP,
        Lang,
        RT,
        P
    }
}
