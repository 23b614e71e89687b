/*
 * Writes saved Wi-Fi networks to one UTF-8 CSV under savePath: a localized header, then a name and
 * password row for each EWiFiModel. Rows are built in memory and saved with one
 * FileTool.CreateFile call. If the error callback runs, every network is reported failed and
 * SuccessCount goes back to 0.
 */
using Service.Export.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Utilities.FileOperation;

namespace Service.Export.ExportFormat.ExportExcel
{
    class EExcelWiFi : EFormatBase
    {
        public override void StartExport<T>(List<T> data, string savePath)
        {
            var models = data?.OfType<EWiFiModel>().ToList();
            if (models == null)
                return;
            TotalCount = models.Count;
            var headTitle = "WiFi";
            var content = new List<string>();
            // No Directory.CreateDirectory call comes before this, unlike the calendar and contact
            // exporters, so savePath must already exist.
            var path = FileTool.GetAvailableFilePath(Path.Combine(savePath, headTitle + ".csv"));
            StringBuilder builder = new StringBuilder();
            builder.Append(GetResourceValue("ListBoxHead_Name") + ",");
            builder.Append(GetResourceValue("Data_Category_WiFi") + ",");
            content.Add(builder.ToString());
            foreach (var model in models)
            {
                OnExportNameEvent(model.WifiName);
                content.Add(CreateSingleContent(model, savePath));
                SuccessCount++;
                OnExportProgressEvent((SuccessCount / TotalCount) * 100);
            }

            FileTool.CreateFile(path, stream =>
            {
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    foreach (var line in content)
                        writer.WriteLine(line);
                }
            },
            (error) =>
            {
                WriteWarning($"save <{error.path}> failed: {error.exception.Message}");
                models.ForEach(p => OnExportSignleFailedEvent(p));
                SuccessCount = 0;
            });
        }

        /// <summary>
        /// Two cells, network name then password, in the same order as the header titles.
        /// </summary>
        private string CreateSingleContent(EWiFiModel model, string savePath)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(ReplaceExcelTextSpecialChar(model.WifiName));
            builder.Append(",");
            builder.Append(ReplaceExcelTextSpecialChar(model.Password));
            return builder.ToString();
        }
    }
}
