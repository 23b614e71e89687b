/*
 * Writes calendar events to one UTF-8 CSV under savePath: first a header row of localized column
 * titles, then one row per ECalendarModel in list order. All rows are built in memory first, and
 * name and progress events are raised for each event as it is built. The file is then written in a
 * single FileTool.CreateFile call at the end. As a result, a failed save marks every model failed
 * and zeroes SuccessCount after progress has already been reported.
 */
using Service.Export.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Utilities.FileOperation;
namespace Service.Export.ExportFormat.ExportExcel
{
    class EExcelCalendar : EFormatBase
    {
        /// <summary>
        /// 开始导出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="savePath"></param>
        public override void StartExport<T>(List<T> data, string savePath)
        {
            // OfType drops items that are not calendar models. Only a null list stops the export;
            // an empty one still goes on and yields a header-only file.
            var models = data?.OfType<ECalendarModel>().ToList();
            if (models == null)
                return;
            TotalCount = data.Count;
            var headTitle = GetResourceValue("CalendarTxTRecovery_Item");
            // Creates savePath when it is missing and does nothing when it exists, so the later
            // write has a folder to go into.
            Directory.CreateDirectory(savePath);
            var path = FileTool.GetAvailableFilePath(Path.Combine(savePath, headTitle + ".csv"));
            var content = new List<string>();
            StringBuilder builder = new StringBuilder();
            builder.Append(GetResourceValue("CalendarCSVRecovery_Summary") + ",");
            builder.Append(GetResourceValue("CalendarCSVRecovery_Description") + ",");
            builder.Append(GetResourceValue("CalendarCSVRecovery_StartTime") + ",");
            builder.Append(GetResourceValue("CalendarCSVRecovery_EndTime") + ",");
            builder.Append(GetResourceValue("CalendarCSVRecovery_Location"));
            content.Add(builder.ToString());
            foreach (var model in models)
            {
                OnExportNameEvent(model.Title);
                content.Add(CreateSingleContent(model, savePath));
                SuccessCount++;
                OnExportProgressEvent((SuccessCount / TotalCount) * 100);
            }
            // The StreamWriter is disposed inside the callback, which flushes every buffered line
            // before FileTool is done with the stream.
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
        /// Builds one CSV row in header order: title, description, start, end, place. Dates are
        /// formatted as MM-dd-yyyy HH:mm:ss, and a null date passes null on to
        /// ReplaceExcelTimeSpecialChar.
        /// </summary>
        private string CreateSingleContent(ECalendarModel model, string savePath)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(ReplaceExcelTextSpecialChar(model.Title));
            builder.Append(",");
            builder.Append(ReplaceExcelTextSpecialChar(model.Description));
            builder.Append(",");
            builder.Append(ReplaceExcelTimeSpecialChar(model.StartDateTime?.ToString("MM-dd-yyyy HH:mm:ss")));
            builder.Append(",");
            builder.Append(ReplaceExcelTimeSpecialChar(model.EndDateTime?.ToString("MM-dd-yyyy HH:mm:ss")));
            builder.Append(",");
            builder.Append(ReplaceExcelTextSpecialChar(model.Place));
            return builder.ToString();
        }
    }
}
