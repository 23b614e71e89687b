/*
 * Turns each chat of a social detail model into a standalone HTML page in the export folder.
 * HistoryToExport walks the chats, honoring the skip and stop state inherited from HistoryExport,
 * and hands each one to AddSignleChat. AddSignleChat fills an embedded HTML template with a style
 * block and a JSON list of messages. Only checked messages become ChatModel entries;
 * ExportAttachment then copies their attachments beside the page and drops entries with nothing to
 * show, and ExportResource copies the icon images those entries point at. The DataMember members
 * of ChatModel decide which fields reach the page's JSON.
 */
using Project.Enums.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace Service.Export.Tool
{
    public class ChatHistoryToHtml:HistoryExport
    {

        /// <summary>
        /// Passed to the export-path lookup when no save path was set before HistoryToExport runs;
        /// the parameterless constructor leaves it at its default value.
        /// </summary>
        private DataCategory _dataCategory;
        public ChatHistoryToHtml()
        {

        }
        public ChatHistoryToHtml(DataCategory dataCategory)
        {
            this._dataCategory = dataCategory;
        }

        /// <summary>
        /// 创建html文件
        /// </summary>
        public override void HistoryToExport()
        {
            base.HistoryToExport();

            // A caller may preset _savePath; otherwise the folder comes from the category-based
            // path lookup.
            if (_savePath == null)
            {
                _savePath = Export.ExportService.ExportBase.GetExportPath(_dataCategory);
            }
            // _count is the number of chats, not of checked messages, so progress advances one
            // step per written chat; e.g. with 4 chats each page adds 25 percent.
            _count = socialDetailModel.ChatCollection.Count();
            foreach (Model.SocailModel.SocialChatModel I in socialDetailModel.ChatCollection)
            {

                base.CheckThread();
                // Once the thread control reports a skip, each remaining chat is recorded as an
                // unauthorized export result instead of being written.
                if (IsSkip)
                {
                    Utilities.AppTool.ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Export, Utilities.AppTool.EnumTransferResult.UNAUTHORIZED, I);
                    continue;
                }
                // A chat without a message list is passed over without advancing _index or raising
                // progress.
                if (I.MsgList == null)
                    continue;
                // After a stop request, everything already written under the save folder,
                // including its subfolders, is deleted before this iteration goes on.
                if (stopFlag)
                {
                    string[] files = Directory.GetFiles(this._savePath, "*.*", SearchOption.AllDirectories);
                    foreach (string filePath in files)
                    {
                        File.Delete(filePath);
                    }
                }
                this.AddSignleChat(I);
                _index++;
                base.ProgressValueEvent();
            }
            if (stopFlag)
            {
                CleanExportPath();
            }
        }

        /// <summary>
        /// 聊天详情添加为html文件
        /// </summary>
        /// <param name="chat">联系人对象</param>
        private void AddSignleChat(Model.SocailModel.SocialChatModel chat)
        {
            // Any exception while building or writing this page is swallowed, so a failing chat
            // leaves no page but does not end the loop in HistoryToExport.
            try
            {
                byte[] buffer = GetHtmlData();
                
                // A missing template resource yields null, and then no page is written for the
                // chat.
                if (buffer != null)
                {
                    string str = System.Text.Encoding.UTF8.GetString(buffer);
                    string replaceStr = Style.HtmlStyle.GetHtmlStyle();
                    str = str.Replace("REPLACE_STYLE", replaceStr);

                    List<Tool.ChatModel> chatList = new List<ChatModel>();
                    #region 聊天列表

                        foreach (Model.SocailModel.SocialMsgModel J in chat.MsgList)
                        {
                            // Only messages explicitly marked checked are exported; a null
                            // IsChecked counts as unchecked.
                            if (!J.IsChecked.HasValue || !J.IsChecked.Value)
                            {
                                continue;
                            }
                            ChatModel chatInfo = new ChatModel();
                            chatInfo._attachmentFileName = J.AttachFileName;
                            chatInfo._attachmentRealPath = J.AttachUri;
                            chatInfo.ThumbnailPath = J.AttachThumbUri;
                            chatInfo.ChatMessage = J.MsgText;
                            chatInfo.ChatTimeString = J.MsgDateStr;
                            // Sent messages align right and received ones left; the switch below
                            // overrides this to centered for call and system entries.
                            chatInfo.ChatType = J.IsSend ? ChatType.RIGHT : ChatType.LEFT;
                            switch (J.MsgType)
                            {
                                case Model.SocailModel.MsgTypeEnum.Call:
                                    chatInfo.ChatType = ChatType.CENTER;
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Text:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.TXT;
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Gif:
                                case Model.SocailModel.MsgTypeEnum.GifRemark:
                                    chatInfo.ThumbnailPath = J.AttachThumbUri;
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.Image;
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Image:
                                case Model.SocailModel.MsgTypeEnum.ImageRemark:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.Image;
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Video:
                                case Model.SocailModel.MsgTypeEnum.VideoRemark:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.Video;
                                    // Video, contact and file entries point their thumbnail at a
                                    // static icon in the img subfolder, which ExportResource
                                    // fills, so ExportAttachment keeps this icon instead of
                                    // falling back to the copied file.
                                    chatInfo.ThumbnailPath = Path.Combine(_savePath, "img", "file_video.png");
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Audio:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.VOICE;
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Location:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.LOCATION;
                                    break;
                                case Model.SocailModel.MsgTypeEnum.Contact:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.VCARD;
                                    chatInfo.ThumbnailPath = Path.Combine(_savePath, "img", "contact.png");
                                    break;
                                case Model.SocailModel.MsgTypeEnum.File:
                                    chatInfo.AttachmentType = Project.Enums.SocialApp.AttachmentType.FILE;
                                    chatInfo.ThumbnailPath = Path.Combine(_savePath, "img", "file.png");
                                    break;
                                case Model.SocailModel.MsgTypeEnum.System:
                                    chatInfo.ChatType = ChatType.CENTER;
                                    // Clearing the attachment fields, together with the centered
                                    // type, makes ExportAttachment drop every system entry from
                                    // the page.
                                    chatInfo._attachmentFileName = null;
                                    chatInfo._attachmentRealPath = null;
                                    break;
                            }
                            // The enum name is stored explicitly and becomes the mimetype field in
                            // the JSON; messages of types not listed in the switch keep the enum's
                            // default value.
                            chatInfo.AttachmentTypeString = chatInfo.AttachmentType.ToString();
                            chatList.Add(chatInfo);
                        }

                    // Copies attachments and prunes chatList in place, so it must run before the
                    // list is serialized.
                    ExportAttachment(Path.Combine(_savePath, "Attachment"), chatList);

                    #endregion
                    // Copies the application's icon images into the img subfolder that the static
                    // thumbnail paths above refer to.
                    ExportResource(Path.Combine(_savePath, "img"));
                    //定义数据
                    string adatJsonStr = "";
                    // DataContractJsonSerializer writes only the DataMember members of ChatModel,
                    // so source paths and enum fields stay out of the page.
                    using (MemoryStream jsonStream = new MemoryStream())
                    {
                        //实例化一个能够序列化数据的类
                        var jsonSerializer = new DataContractJsonSerializer(typeof(List<Tool.ChatModel>));
                        jsonSerializer.WriteObject(jsonStream, chatList);
                        jsonStream.Position = 0;
                        using(StreamReader reader=new StreamReader(jsonStream,System.Text.Encoding.UTF8))
                        {
                            adatJsonStr = reader.ReadToEnd();
                        }
                    }
                    // The braces are passed as format arguments so string.Format does not read
                    // them as placeholders; for a chat titled Bob the result is
                    // {'chatlist':[...],'chatname':'Bob','chattype':'Message'}, with the title run
                    // through the call-history script escaper first.
                    string data = string.Format("{0}'chatlist':{1},'chatname':'{2}','chattype':'{3}'{4}", "{", adatJsonStr, CallHistoryExport.CallHistoryToHTML.EscapeScriptString(chat.ChatTitle),"Message", "}");
                    str = str.Replace("REPLACE_DATA", data);
                    
                    // The page is named after the chat title with invalid file-name characters
                    // replaced, and GetNewSavePath appends (1), (2) and so on when a page of that
                    // name exists; a null title makes Path.Combine throw, which the catch below
                    // absorbs.
                    using (FileStream stream5 = new FileStream(GetNewSavePath(Path.Combine(_savePath, ToFileName(chat.ChatTitle)), ".html"), FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    {
                        byte[] bytes5 = System.Text.Encoding.UTF8.GetBytes(str);
                        stream5.Write(bytes5, 0, bytes5.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 将名称中不能用于文件名的字符替换为下划线
        /// </summary>
        private static string ToFileName(string name)
        {
            // Each invalid character becomes one underscore, so a/b:c becomes a_b_c and a<>b
            // becomes a__b; a null name is returned as null.
            if (name == null)
            {
                return null;
            }
            return string.Join("_", name.Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>
        /// 获取html流数据
        /// </summary>
        /// <returns></returns>
        private byte[] GetHtmlData()
        {
            byte[] buffer = null;
            try
            {
                // The template is an embedded manifest resource of this assembly; when the name
                // does not match, the stream is null and the method returns null.
                Stream stream1 = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Service.Export.Tool.Resource.HtmlData");
                if (stream1 != null)
                {

                    using (MemoryStream stream2 = new MemoryStream())
                    {
                        // The resource is copied in chunks of 1 MiB (0x100000 bytes) into a memory
                        // buffer.
                        byte[] bytes = new byte[0x100000];
                        int count = 0;
                        while ((count = stream1.Read(bytes, 0, bytes.Length)) > 0)
                        {
                            stream2.Write(bytes, 0, count);
                        }
                        buffer = stream2.ToArray();
                    }
                    stream1.Dispose();
                    stream1.Close();
                }
            }
            catch (Exception)
            {
            }
            // Null stands for both a missing resource and a read failure.
            return buffer;
        }
    }

    /// <summary>
    /// Message entry serialized into the page's chatlist JSON; only members marked DataMember are
    /// written, under the short names given, while the rest only feed the export steps.
    /// </summary>
    [DataContract]
    /// <summary>
    /// 聊天对象
    /// </summary>
    public class ChatModel
    {
        [NonSerialized]
        public ChatType ChatType;//聊天类型
        [NonSerialized]
        public DateTime? ChatTime;//聊天时间
        [NonSerialized]
        public Project.Enums.SocialApp.AttachmentType AttachmentType;
        [DataMember(Name = "type")]
        public string ChatTypeString
        {
            // The setter does nothing, but DataContractJsonSerializer requires both accessors on a
            // data-member property.
            get { return ChatType.ToString(); }
            set { }
        }

        private string _chatTimeString;
        [DataMember(Name = "time")]
        public string ChatTimeString
        {
            get
            {
                // An explicitly set string wins and is cached; otherwise ChatTime is formatted
                // time first, then date, and the result stays null when both are unset.
                if (string.IsNullOrEmpty(_chatTimeString))
                {
                    _chatTimeString = ChatTime?.ToString("HH:mm:ss yyyy/MM/dd");
                }
                return _chatTimeString;
            }
            set => _chatTimeString = value;
        }


        /// <summary>
        /// Source location of the attachment; ExportAttachment copies from here, and the value does
        /// not reach the JSON.
        /// </summary>
        [NonSerialized]
        public string _attachmentRealPath;//附件在原帐户电脑上的路径
        [NonSerialized]
        public string _attachmentFileName;//附件文件名
        [DataMember(Name = "thumbnail"),Description("缩略图路径")]
        public string ThumbnailPath;
        
        /// <summary>
        /// Set by ExportAttachment to the copy's location; internal members marked DataMember are
        /// still serialized.
        /// </summary>
        [DataMember(Name = "path"), Description("附件在本地的路径")]
        internal string AttachmentPath;

        [DataMember(Name = "text"), Description("聊天内容")]
        public string ChatMessage;
        
        /// <summary>
        /// ExportAttachment only processes entries whose list is empty, and the list starts empty
        /// here.
        /// </summary>
        [NonSerialized]
        [Description("同一个聊天中的附件")]
        public List<ChatModel> SameChatList = new List<ChatModel>();

        private string _attachmentTypeString;
        [DataMember(Name = "mimetype"), Description("附件类型")]
        internal string AttachmentTypeString { get
            {
                // Caches the enum name on first read unless a value was assigned before.
                if(string.IsNullOrEmpty(_attachmentTypeString))
                {
                    _attachmentTypeString = AttachmentType.ToString();
                }
                return _attachmentTypeString; 
            }
            set { _attachmentTypeString = value; } }

    }

}
