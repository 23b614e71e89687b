/*
 * Exports contacts to a single UTF-8 CSV, based on the name Contact.csv, under savePath. The file
 * has a localized twelve-column header followed by one row per EContactModel. Scalar fields go
 * through ReplaceExcelTextSpecialChar or ReplaceExcelTimeSpecialChar, while each multi-valued
 * KeyValue list is packed into one quoted cell by CreateListContent. Rows are collected in memory
 * before one FileTool.CreateFile call, and the error callback reports every contact as failed and
 * resets SuccessCount to 0.
 */
using Service.Export.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Utilities.FileOperation;

namespace Service.Export.ExportFormat.ExportExcel
{
    class EExcelContact : EFormatBase
    {
        /// <summary>
        /// 导出总入口
        /// </summary>
        /// <param name="data"></param>
        /// <param name="savePath"></param>
        public override void StartExport<T>(List<T> data, string savePath)
        {
            var models = data?.OfType<EContactModel>().ToList();
            if (models == null)
                return;
            // TotalCount counts only the contacts that passed the OfType filter, so progress is
            // measured against those alone.
            TotalCount = models.Count;
            var contactHead = "Contact";
            Directory.CreateDirectory(savePath);
            var path = FileTool.GetAvailableFilePath(Path.Combine(savePath, contactHead + ".csv"));
            var content = new List<string>();
            //添加头
            StringBuilder builder = new StringBuilder();
            builder.Append(GetResourceValue("ContactCSVRecovery_ContactName") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Birthday") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Company") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Department") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Job") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Note") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Url") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Phone") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Email") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_Address") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_IM") + ",");
            builder.Append(GetResourceValue("ContactCSVRecovery_RelatedPerson"));
            content.Add(builder.ToString());
            //添加body
            foreach (var model in models)
            {
                OnExportNameEvent(model.FullName);
                content.Add(CreateSingleContent(model));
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
        /// The column order here must match the header built in StartExport; a new field has to be
        /// added to both at the same position.
        /// </summary>
        private string CreateSingleContent(EContactModel model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append($"{ReplaceExcelTextSpecialChar(model.FullName)},");
            builder.Append($"{ReplaceExcelTimeSpecialChar(model.Birthday?.ToString("MM-dd-yyyy HH:mm:ss"))},");
            builder.Append($"{ReplaceExcelTextSpecialChar(model.CompanyName)},");
            builder.Append($"{ReplaceExcelTextSpecialChar(model.CompanyDepartment)},");
            builder.Append($"{ReplaceExcelTextSpecialChar(model.CompanyPosition)},");
            builder.Append($"{ReplaceExcelTextSpecialChar(model.Note)},");
            // Website fills the Url column. This and the five cells after it are list cells, which
            // CreateListContent already wraps in quotes.
            builder.Append($"{CreateListContent(model.Website)},");
            builder.Append($"{CreateListContent(model.PhoneNumber)},");
            builder.Append($"{CreateListContent(model.Email)},");
            builder.Append($"{CreateListContent(model.FullAddresses)},");
            builder.Append($"{CreateListContent(model.InstantMessaging)},");
            builder.Append($"{CreateListContent(model.RelatedPerson)}");
            return builder.ToString();
        }

        /// <summary>
        /// Joins each pair as Key, a run of spaces, Value, a space and CR LF. It then doubles every
        /// double quote and wraps the whole text in quotes, so line breaks and commas stay inside
        /// one CSV field. For example, key Mobile with value 555 becomes one quoted cell holding
        /// that line, and an empty list gives just two quote characters. values must not be null,
        /// since foreach over null throws.
        /// </summary>
        private string CreateListContent(List<KeyValue> values)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var item in values)
            {
                builder.Append($"{item.Key}      {item.Value} \r\n");
            }
            return $"\"{builder.Replace("\"", "\"\"")}\"";
        }
    }
}
