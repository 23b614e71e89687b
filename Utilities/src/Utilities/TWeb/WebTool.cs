using System;
using System.Diagnostics;

namespace Utilities.TWeb
{
    public static class WebTool
    {
        /// <summary>
        /// Opens the address in the default browser; failures are traced.
        /// </summary>
        public static void OpenWebPage(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Trace.TraceError("OpenWebPage <{0}> failed: {1}", url, ex.Message);
            }
        }
    }
}
