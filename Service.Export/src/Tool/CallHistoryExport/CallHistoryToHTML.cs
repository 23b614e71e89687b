/*
 * Exports the checked call groups as standalone HTML pages built from an embedded template. For
 * each group, the selected calls are turned into HtmlCallModel objects and serialized to a JSON
 * array. That array is wrapped in an object literal with the escaped group title and substituted
 * for the REPLACE_DATA placeholder in the template. The template's images are exported into an
 * "img" folder beside the pages. _index and _count are the shared progress counters, advanced
 * before each ProgressValueEvent.
 */
using Project.Enums.SocialApp;
using Resource.Utilities;
using Service.Export.Model.SocailModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;

namespace Service.Export.Tool.CallHistoryExport
{
    public class CallHistoryToHTML : HistoryExport
    {
        public override void HistoryToExport()
        {
            base.HistoryToExport();
            //1、判断路径是否为空
            if (this._savePath == null)
            {
                // Falls back to the default call-log export folder when no path was supplied
                // before the export started.
                _savePath = ExportService.ExportBase.GetExportPath(Project.Enums.Data.DataCategory.CallLog);
            }
            _count = this.socialDetailModel.CallCollection.Count(prop => prop.IsChecked == true);
            //3、导出记录
            foreach (var item in this.socialDetailModel.CallCollection)
            {
                if (item.IsChecked != false)
                {
                    if (item.CallList != null)
                    {
                        if (stopFlag)
                        {
                            // If stopFlag is already set, every file under _savePath, including
                            // files in subfolders, is deleted before this group is written.
                            string[] files = Directory.GetFiles(_savePath, "*.*", SearchOption.AllDirectories);
                            foreach (var file in files)
                            {
                                File.Delete(file);
                            }
                        }
                        AddSignleCall(item);
                        _index++;
                        base.ProgressValueEvent();
                    }
                }
            }
            if (stopFlag)
            {
                CleanExportPath();
            }
        }
        /// <summary>
        /// Writes nothing for the group when GetHtmlData returns null, which happens when the
        /// template resource is missing or could not be read.
        /// </summary>
        private void AddSignleCall(SocialCallGroupModel callGroup)
        {
            var data = GetHtmlData();
            if (data != null)
            {
                string html = System.Text.Encoding.UTF8.GetString(data);
                string savePath = GetNewSavePath(Path.Combine(_savePath, GetFileNameFromTitle(callGroup.CallTitle)), ".html");
                List<HtmlCallModel> htmlCallList = new List<HtmlCallModel>();
                foreach (var item in callGroup.CallList)
                {
                    // Only calls explicitly checked (true) are included. Calls whose flag is null
                    // or false are left out of the page.
                    if (item.IsChecked.HasValue)
                    {
                        if (item.IsChecked.Value == true)
                        {
                            HtmlCallModel callModel = new HtmlCallModel();
                            callModel._dateTimeStr = item.DatetimeStr;
                            callModel._poneNumber = item.PhoneNumber;
                            callModel._callType = item.CallType;
                            htmlCallList.Add(callModel);
                        }
                    }
                }
                // The image resources are exported again for every group into the same "img"
                // folder next to the pages.
                this.ExportResource(Path.Combine(_savePath, "img"));
                string callString = "";

                using (MemoryStream stream = new MemoryStream())
                {
                    DataContractJsonSerializer objJsonSerializer = new DataContractJsonSerializer(typeof(List<HtmlCallModel>));
                    objJsonSerializer.WriteObject(stream, htmlCallList);
                    stream.Position = 0;
                    using (StreamReader sr = new StreamReader(stream,Encoding.UTF8))
                    {
                        callString = sr.ReadToEnd();
                    }
                }
                string cellDataString = string.Format("{0}'call':{1},'callname':'{2}','chattype':'{3}'{4}", "{",
                    callString,
                    EscapeScriptString(callGroup.CallTitle),
                    "",
                    "}");
                // string.Replace substitutes every occurrence of the placeholder, not just the
                // first.
                html = html.Replace("REPLACE_DATA", cellDataString);
                // FileMode.Create truncates any existing file at this path before the new page is
                // written.
                using (FileStream fileStream = new FileStream(savePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                {
                    Byte[] htmlData = System.Text.Encoding.UTF8.GetBytes(html);
                    fileStream.Write(htmlData, 0, htmlData.Length);
                }
            }
        }
        /// <summary>
        /// Replaces each character that is invalid in a file name with '_'; for example, on Windows
        /// "a/b:c" becomes "a_b_c". Null or empty titles are returned unchanged.
        /// </summary>
        private static string GetFileNameFromTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
                return title;
            foreach (char c in Path.GetInvalidFileNameChars())
                title = title.Replace(c, '_');
            return title;
        }
        internal static string EscapeScriptString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == ' ')
                    sb.Append(c);
                else
                    sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Copies the embedded template into memory in 1 MiB chunks. Any exception is swallowed,
        /// and the method then returns null.
        /// </summary>
        private byte[] GetHtmlData()
        {
            byte[] data = null;
            try
            {
                Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Service.Export.Tool.Resource.CallHtmlData");
                if (resourceStream != null)
                {
                    using (MemoryStream htmlStream = new MemoryStream())
                    {
                        byte[] buffStream = new byte[1048576];
                        int i;
                        while ((i = resourceStream.Read(buffStream, 0, buffStream.Length)) > 0)
                        {
                            htmlStream.Write(buffStream, 0, i);
                        }
                        data = htmlStream.ToArray();
                    }
                    resourceStream.Dispose();
                    resourceStream.Close();
                }
            }
            catch (Exception)
            {
            }
            return data;
        }
    }

    /// <summary>
    /// With [DataContract], only members marked [DataMember] are serialized. The three public
    /// fields are left out, and the JSON carries just "type", "phoneNumber" and "time".
    /// </summary>
    [DataContract]
    public class HtmlCallModel
    {
        public CallEnum _callType;
        public string _poneNumber;
        public string _dateTimeStr;
        [DataMember(Name = "type")]
        public string ChatTypeString
        {
            get { return this._callType.ToString(); }
            set { }
        }
        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber
        {
            get { return _poneNumber; }
            set { }
        }
        [DataMember(Name = "time")]
        public string DateTimeStr
        {
            get { return this._dateTimeStr; }
            set { }
        }
    }
}
