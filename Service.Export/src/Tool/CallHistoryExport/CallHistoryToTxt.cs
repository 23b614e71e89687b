/*
 * Writes each checked call group to a plain-text file as a fixed-width table. The table has a
 * title line, a separator, and one row per checked call, with each column padded to 50 characters.
 * Call types are shown by their CallEnum names, looked up in a list rebuilt for every group.
 */
using Project.Enums.SocialApp;
using Resource.Utilities;
using Service.Export.Model.SocailModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Project.Enums.Data;


namespace Service.Export.Tool.CallHistoryExport
{
    public class CallHistoryToTxt : HistoryExport
    {
        /// <summary>
        /// Enum member names in declaration order. A call type is looked up by (int)CallType, so
        /// this matches only when the enum values run 0, 1, 2 and so on in that order. A value
        /// outside that range throws.
        /// </summary>
        private List<string> _callType;
        private static string GetFileNameFromTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
                return title;
            foreach (char c in Path.GetInvalidFileNameChars())
                title = title.Replace(c, '_');
            return title;
        }
        public override void HistoryToExport()
        {
            base.HistoryToExport();
            //1、判断路径是否为空
            if (this._savePath == null)
            {
                _savePath = this._savePath = ExportService.ExportBase.GetExportPath(Project.Enums.Data.DataCategory.CallLog);
            }
            _count = this.socialDetailModel.CallCollection.Count(prop => prop.IsChecked == true);

            foreach (var item in this.socialDetailModel.CallCollection)
            {
                if (item.IsChecked != false)
                {
                    // Stopping returns at once. Files written so far are kept, because this
                    // exporter does not call CleanExportPath.
                    if (stopFlag)
                    {
                        return;
                    }
                    try
                    {
                        string strPath = GetNewSavePath(Path.Combine(_savePath, GetFileNameFromTitle(item.CallTitle)), ".txt");
                        this._callType = new List<string>();
                        foreach (var callType in Enum.GetValues(typeof(CallEnum)))
                        {
                            this._callType.Add(callType.ToString());
                        }
                        // OpenOrCreate does not truncate an existing file; it overwrites from the
                        // start and keeps any longer old tail.
                        using (FileStream fileStream = new FileStream(strPath, FileMode.OpenOrCreate))
                        {
                            StreamWriter sw = new StreamWriter(fileStream);
                            sw.WriteLine(item.CallTitle);
                            sw.WriteLine("-------------------------------------------------------------------------------------------------------------------");
                            string operationStr = "{0}{1}{2}";
                            sw.WriteLine(string.Format(operationStr, "type".PadRight(50), "PhoneNumber".PadRight(50), "Date".PadRight(50)));
                            foreach (var callInfoItem in item.CallList)
                            {
                                if (callInfoItem.IsChecked == true)
                                {
                                    // A null PhoneNumber or DatetimeStr makes PadRight throw. The
                                    // catch below then skips the rest of this group.
                                    sw.WriteLine(string.Format(operationStr, this._callType[(int)callInfoItem.CallType].PadRight(50), callInfoItem.PhoneNumber.PadRight(50), callInfoItem.DatetimeStr.PadRight(50)));
                                }
                            }
                            sw.Close();
                        }

                        _index++;
                    }
                    catch (Exception)
                    {
                        _index++;
                        continue;
                    }
                }
            }
        }
    }
}
