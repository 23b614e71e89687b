using System.Diagnostics.Contracts;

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
