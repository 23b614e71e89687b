/*
 * Exports call history as one standalone HTML page per ECallLogModel, each named after the model's
 * Name and holding a table of its records. StartExport sizes progress by the total record count
 * across all models. For each model it builds the page lines (head with inline CSS, title bar,
 * table rows, closing tags) and writes them through FileTool.CreateFile. SuccessCount grows by a
 * model's record count only when its write callback completes; if the error callback runs, the
 * whole model is reported failed. Call types become localized text through MatchCallType.
 */
using Service.Export.Model;
using System.IO;
using System.Text;
using Utilities.FileOperation;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Service.Export.Enums;

namespace Service.Export.ExportFormat.ExportHtml
{
    class EHtmlCallLog : EFormatBase
    {
        /// <summary>
        /// 开始导出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="savePath"></param>
        public override void StartExport<T>(List<T> data, string savePath)
        {
            var models = data?.OfType<ECallLogModel>().ToList();
            if (models == null)
                return;

            // Progress is weighted by records rather than by contacts, so a model with many calls
            // moves it further. For example, models with 3 and 1 records give TotalCount 4, and
            // progress reads 75 after the first model and 100 after the second.
            TotalCount = models.Sum(p => p.Records.Count);

            // A double accumulator makes the progress division run in floating point, so fractions
            // are kept.
            double _progress = 0;
            foreach (var model in models)
            {
                OnExportNameEvent(model.Name);
                CreateSingleFile(model, savePath);
                _progress += model.Records.Count;
                OnExportProgressEvent((_progress / TotalCount) * 100);
            }
        }

        #region 文件导出

        private void CreateSingleFile(ECallLogModel model, string savePath)
        {
            var path = FileTool.GetAvailableFilePath(Path.Combine(savePath, FileTool.GetAvailableFileName(model.Name) + ".html"));
            var content = CreateSingleContent(model);
            FileTool.CreateFile(path, (stream) =>
            {
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    foreach (var line in content)
                        writer.WriteLine(line);
                }
                // This is reached only after every line has been written and the writer disposed,
                // so a page's records are counted only when its whole write callback runs.
                SuccessCount += model.Records.Count;
            }, (error) =>
            {
                WriteWarning($"save <{error.path}> failed: {error.exception.Message}");
                OnExportSignleFailedEvent(model);
            });
        }

        /// <summary>
        /// Assembles the page in document order: CreateHeader, CreateBody, a 604-pixel table with
        /// one row per record, then CreateEnd. Each string becomes one line of the written file.
        /// </summary>
        private List<string> CreateSingleContent(ECallLogModel model)
        {
            var htmls = new List<string>();
            htmls.AddRange(CreateHeader(model.Name));
            htmls.AddRange(CreateBody(model.Name));
            var contents = new List<string>();
            contents.Add("<table cellpadding=\"0\" cellspacing=\"0\" width=\"604\" >");
            foreach (var item in model.Records)
            {
                contents.Add(CreateContent(item));
            }
            contents.Add("</table>");
            htmls.AddRange(contents);
            htmls.AddRange(CreateEnd());
            return htmls;
        }

        /// <summary>
        /// The title is HTML-encoded so characters such as &lt; or &amp; in a name show as text
        /// instead of being read as markup. The utf-8 charset meta matches the UTF-8 StreamWriter
        /// used for the file.
        /// </summary>
        private List<string> CreateHeader(string title)
        {
            return new List<string>()
            {
                 "<!DOCTYPE html><html><head>",
                 "<meta charset=\"utf-8\" />",
                 $"<title>{WebUtility.HtmlEncode(title)}</title>",
                 "<style type=\"text/css\">",

                 "*{margin: 0;padding: 0; font:normal 12px \"Lucida Grande\", \"Lucida Sans Unicode\", \"Arial\";color:#333;}",
                 "body{ background: #eee}",
                 ".wrap{ width: 640px; margin: 0 auto;}",
                 ".top{ width: 100%; height: 42px; background: #3dc79c; text-align: center; font-size: 18px; color: #fff; font-weight: bolder; line-height: 42px;}",
                 ".cont{ background: #fff; padding: 18px;}",
                 ".cont h1{ height: 32px; font-size:20px; color: #000;  border-bottom: 1px solid #e5e5e5;}",
                 ".cont p{ font-size: 14px;  line-height:24px; color: #000; margin: 14px 0 0 0;}",
                 ".cont table td{ font-size: 14px; text-align: left; line-height: 18px; padding: 30px 0 0 0;}",
                "</style></head>"
            };
        }

        private List<string> CreateBody(string title)
        {
            return new List<string>()
            {
                 "<body><div class=\"wrap\">",
                  $"<div class=\"top\">{WebUtility.HtmlEncode(title)}</div>",
                  "<div class=\"cont\">",
            };
        }


        /// <summary>
        /// Builds one table row of four cells whose widths, 175+225+100+104, add up to the table's
        /// 604. Number and type text are HTML-encoded, and a null number or date leaves its cell
        /// empty. Duration is in seconds and is formatted with the constant c pattern, so 125 gives
        /// 00:02:05.
        /// </summary>
        private string CreateContent(ECallHistory model)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"<tr><td width=\"175\">{WebUtility.HtmlEncode(model.PhoneNumber?.ToString())}</td>");
            sb.Append($"<td width=\"225\">{model.CreateDateTime?.ToString("MM-dd-yyyy HH:mm:ss")}</td>");
            sb.Append($"<td width=\"100\">{WebUtility.HtmlEncode(MatchCallType(model.Type))}</td>");
            sb.Append($"<td width=\"104\">{(TimeSpan.FromSeconds(model.Duration).ToString("c"))}</td></tr>");
            return sb.ToString();
        }

        private List<string> CreateEnd()
        {
            return new List<string>()
            {
                "</div></div></body></html>"
            };
        }


        #endregion

        #region Tools

        /// <summary>
        /// Maps a call type to a localized label. OutGoing_NoResponse shares OutGoing's resource
        /// key, and both refused kinds share one key. Unknown and any unlisted value return the
        /// literal text Null.
        /// </summary>
        private string MatchCallType(ECallLogType type)
        {
            string result = "Null";
            switch (type)
            {
                case ECallLogType.InComing:
                    result = GetResourceValue("Analysis_View_MediaData_CallType_1");
                    break;
                case ECallLogType.InComing_Refused:
                    result = GetResourceValue("Analysis_View_MediaData_CallType_10");
                    break;
                case ECallLogType.InComing_Missed:
                    result = GetResourceValue("Analysis_View_MediaData_CallType_3");
                    break;
                case ECallLogType.OutGoing:
                    result = GetResourceValue("Analysis_View_MediaData_CallType_2");
                    break;
                case ECallLogType.OutGoing_NoResponse:
                    result = GetResourceValue("Analysis_View_MediaData_CallType_2");
                    break;
                case ECallLogType.OutGoing_Refused:
                    result = GetResourceValue("Analysis_View_MediaData_CallType_10");
                    break;
                case ECallLogType.Unknown:
                    break;
                default:
                    break;
            }
            return result;
        }

        #endregion


    }
}
