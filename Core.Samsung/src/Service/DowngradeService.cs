using Core.BasicHttpLib;
using Core.Samsung.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;

namespace Core.Samsung.Service
{
    /// <summary>
    /// Looks up the firmware list of a model (and region) on the firmware catalogue server; its address
    /// comes from the appSetting "SamsungRomServer". No address or a failed request gives an empty list.
    /// </summary>
    public class DowngradeService
    {
        public static string ServerAddress { get; set; } = ConfigurationManager.AppSettings["SamsungRomServer"];

        public List<RomInfo> GetRomInfos(string model, string region)
        {
            if (string.IsNullOrEmpty(ServerAddress) || string.IsNullOrEmpty(model))
                return new List<RomInfo>();
            var url = $"{ServerAddress.TrimEnd('/')}/roms?model={Uri.EscapeDataString(model)}";
            if (!string.IsNullOrEmpty(region))
                url += $"&region={Uri.EscapeDataString(region)}";
            try
            {
                var json = new HttpReqNetClientExtend().RequestHttpData(url, 30000, "GET", "");
                return JsonConvert.DeserializeObject<List<RomInfo>>(json ?? "") ?? new List<RomInfo>();
            }
            catch (JsonException e)
            {
                Trace.TraceError($"Read rom list failed: {e.Message}");
                return new List<RomInfo>();
            }
        }
    }
}
