/*
 * Exports each chat in the collection as a fixed-width text file with date, direction and message
 * columns. Message attachments are copied into an "Attachment" folder beside the text files. The
 * data category chosen at construction picks the default export folder when no path was supplied.
 * Every chat is visited, whether or not it is checked; IsChecked only affects _count. Unless
 * stopFlag is set, each chat is either recorded as skipped in ResultDataManager or written to its
 * own file.
 */
using Service.Export.Model.SocailModel;
using System;
using System.Linq;
using System.IO;
using Project.Enums.Data;
using Service.Export.ExportService;
using Utilities.AppTool;
namespace Service.Export.Tool.ChatHistoryExport
{
    public class ChatHistoryToTxt : HistoryExport
    {
        private DataCategory _dataCategory;

        public ChatHistoryToTxt()
        {

        }
        /// <summary>
        /// The parameterless constructor leaves _dataCategory at its default enum value, and that
        /// value then decides the fallback export folder.
        /// </summary>
        public ChatHistoryToTxt(DataCategory dataCategory)
        {
            this._dataCategory = dataCategory;
        }

        public override void HistoryToExport()
        {
            base.HistoryToExport();

            if (this._savePath == null)
            {
                _savePath = ExportBase.GetExportPath(_dataCategory);
            }
            if (!Directory.Exists(this._savePath))
            {
                Directory.CreateDirectory(_savePath);
            }
            this._count = this.socialDetailModel.ChatCollection.Count(prop => prop.IsChecked == true);
            string attachmentFile = Path.Combine(this._savePath, "Attachment");
            foreach (SocialChatModel item in this.socialDetailModel.ChatCollection)
            {
                this.CheckThread();
                // IsSkip is read right after CheckThread for each chat. A skipped chat is only
                // recorded as a Skip result; no file is written for it and _index is not advanced.
                if (this.IsSkip)
                {
                    ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Skip, item);
                }
                else
                {
                    if (this.stopFlag)
                        break;
                    // OpenOrCreate does not truncate an existing file; it overwrites from the
                    // start and keeps any longer old tail.
                    using (FileStream fileStream = new FileStream(this.GetNewSavePath(System.IO.Path.Combine(_savePath, GetFileNameFromTitle(item.ChatTitle)), ".txt"), FileMode.OpenOrCreate))
                    {
                        StreamWriter streamWriter = new StreamWriter((Stream)fileStream);
                        streamWriter.WriteLine(item.ChatTitle);
                        streamWriter.WriteLine("-------------------------------------------------------------------------------------------------------------------");
                        string str1 = "{0}{1}{2}";
                        streamWriter.WriteLine(string.Format(str1, (object)"Date".PadRight(50), (object)"Type".PadRight(50), (object)"Message".PadRight(50)));
                        foreach (SocialMsgModel socialMsgModel in item.MsgList)
                        {
                            string str3 = "";
                            // Outgoing messages are labelled "Sent" and all others "Read".
                            string str4 = socialMsgModel.IsSend ? "Sent" : "Read";
                            if (!string.IsNullOrEmpty(socialMsgModel.AttachUri))
                            {
                                if (!Directory.Exists(attachmentFile))
                                {
                                    Directory.CreateDirectory(attachmentFile);
                                }
                                // An attachment is copied only if its source file exists and no
                                // file with the same name is already in the Attachment folder.
                                // With two attachments of the same name, only the first is kept.
                                if (File.Exists(socialMsgModel.AttachUri) && !File.Exists(Path.Combine(attachmentFile, Path.GetFileName(socialMsgModel.AttachUri))))
                                {
                                    File.Copy(socialMsgModel.AttachUri,Path.Combine(attachmentFile, Path.GetFileName(socialMsgModel.AttachUri)));
                                }
                                
                            }
                            // Text messages show their text, or an empty string when the text is
                            // null. Video, remark-video and file messages show the attachment's
                            // file name. Every other type shows the word "attachment".
                            switch (socialMsgModel.MsgType)
                            {
                                case MsgTypeEnum.Text:
                                    str3 = socialMsgModel.MsgText;
                                    if (str3 == null)
                                    {
                                        str3 = "";
                                        break;
                                    }
                                    break;
                                case MsgTypeEnum.Video:
                                case MsgTypeEnum.VideoRemark:
                                case MsgTypeEnum.File:
                                    str3 = System.IO.Path.GetFileName(socialMsgModel.AttachUri);
                                    break;
                                case MsgTypeEnum.Image:
                                case MsgTypeEnum.ImageRemark:
                                case MsgTypeEnum.Gif:
                                case MsgTypeEnum.Audio:
                                case MsgTypeEnum.System:
                                case MsgTypeEnum.Location:
                                case MsgTypeEnum.Contact:
                                case MsgTypeEnum.Call:
                                default:
                                    str3 = "attachment";
                                    break;
                            }
                            streamWriter.WriteLine(string.Format(str1, (object)socialMsgModel.MsgDateStr.PadRight(50), (object)str4.PadRight(50), (object)str3.PadRight(50)));
                        }
                        ++this._index;
                        streamWriter.Close();
                    }
                }
            }
            // Progress is raised once, after all chats, rather than per chat.
            base.ProgressValueEvent();
            if (this.stopFlag)
                this.CleanExportPath();
        }

        private static string GetFileNameFromTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
                return title;
            foreach (char c in Path.GetInvalidFileNameChars())
                title = title.Replace(c, '_');
            return title;
        }
    }
}
