/*
 * Models one chat conversation or message in the displayed-data tree, built for a given
 * DataCategory such as SMS, WhatsApp, Line or WeChat. The ChatDateTime and Duration setters derive
 * formatted strings for display. Search first matches text against the message, description and
 * title, then walks the cached children. GetSelectedItem turns the checked state back into export
 * objects: for most chat kinds it rebuilds a copy of the original conversation that holds only the
 * selected messages. Attachments holds nested DataChat entries for files attached to a message.
 */
using DB.AndroidDataBase.Model.InfomationModel;
using Project.Enums.Data;
using Project.Enums.SocialApp;
using Resource;
using Service.Export.Model.SocailModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using UI.Controls;
using Utilities;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataChat : DataFileBase
    {
        #region 属性
        private string _Title;
        /// <summary>
        /// new hides the base Title, so code that holds the object as a DataFileBase reads the base
        /// property, not this one; IsMatchSearch uses this one.
        /// </summary>
        public new string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }

        private string _descrition;

        public string Descrition
        {
            get { return _descrition; }
            set { SetProperty(ref _descrition, value); }
        }

        private int _duration;
        public int Duration
        {
            get { return _duration; }
            set
            {
                // Seconds are turned into the constant TimeSpan format; for example 125 gives
                // "00:02:05" and 90061 gives "1:01:01:01". A negative value is accepted and gives
                // a leading minus sign.
                DurationString = new TimeSpan(0, 0, value).ToString("c");
                _duration = value;
            }
        }

        /// <summary>
        /// 聊天内容
        /// </summary>
        private string _msgText;
        public string MsgText
        {
            get { return _msgText; }
            set { SetProperty(ref _msgText, value); }
        }

        /// <summary>
        /// 聊天时间
        /// </summary>
        private DateTime chatDateTime;
        /// <summary>
        /// 聊天时间
        /// </summary>
        public DateTime ChatDateTime
        {
            get { return chatDateTime; }
            set
            {
                // Both strings are set before the field changes. The date uses month-day-year and
                // the time string adds a 24-hour clock.
                ChatDateString = value.ToString("MM-dd-yyyy");
                ChatTimeString = value.ToString("MM-dd-yyyy HH:mm:ss");
                SetProperty(ref chatDateTime, value);
            }
        }

        private string chatDateString;

        public string ChatDateString
        {
            get { return chatDateString; }
            set { SetProperty(ref chatDateString, value); }
        }

        private string _ChatTimeString;
        /// <summary>
        /// 发送聊天时间
        /// </summary>
        public string ChatTimeString
        {
            get { return _ChatTimeString; }
            set { SetProperty(ref _ChatTimeString, value); }
        }

        private bool _IsOneself;
        /// <summary>
        /// 是否是自己的消息
        /// </summary>
        public bool IsOneself
        {
            get { return _IsOneself; }
            set { SetProperty(ref _IsOneself, value); }
        }

        public string DurationString { get; private set;} = "--";

        /// <summary>
        /// Defaults to plain text until a message type is assigned.
        /// </summary>
        private MsgTypeEnum _MsgType = MsgTypeEnum.TXT;
        public MsgTypeEnum MsgType
        {
            get { return _MsgType; }
            set { SetProperty(ref _MsgType, value); }
        }

        private ImageSource _Img=null;
        public ImageSource Img
        {
            get { return _Img; }
            set { SetProperty(ref _Img, value); }
        }
        
        private bool _IsAttachment;
        /// <summary>
        /// 是否拥有附件
        /// </summary>
        public bool IsAttachment
        {
            get { return _IsAttachment; }
            set { SetProperty(ref _IsAttachment, value); }
        }

        /// <summary>
        /// 附件
        /// </summary>
        public ObservableCollection<DataChat> Attachments { get; private set; }

        private string _location;
        public string Location
        {
            get { return _location; }
            set { SetProperty(ref _location, value); }
        }
        #endregion

        /// <summary>
        /// The category passed in decides which branch GetSelectedItem takes, so it must match the
        /// type of OriginalData.
        /// </summary>
        public DataChat(DataCategory category)
        {
            ItemType = category;
            Attachments = new ObservableCollection<DataChat>();
        }

        /// <summary>
        /// If this chat matches, every cached child is shown and the early return skips
        /// base.OnSearchData. Otherwise each child that matches is kept. A child that does not
        /// match is searched recursively and kept only if something below it matched.
        /// </summary>
        protected override void OnSearchData(string searchText)
        {
            if (IsMatchSearch(searchText))
            {
                Child.AddRange(_cacheChild);
                return;
            }
            // _cacheChild holds the children that search filters into Child.
            foreach (var item in _cacheChild)
            {
                if (item.IsMatchSearch(searchText))
                {
                    Child.Add(item);
                }
                else
                {
                    item.SearchData(searchText);
                    if (item.Child.Count > 0)
                    {
                        Child.Add(item);
                    }
                }
            }
            base.OnSearchData(searchText);
        }

        public override bool IsMatchSearch(string searchText)
        {
            // searchText must not be null, because ToLower is called on it directly. Matching is a
            // case-insensitive substring test on MsgText, Descrition or Title.
            searchText = searchText.ToLower();
            return (MsgText?.ToLower().Contains(searchText) ?? false)
                || (Descrition?.ToLower().Contains(searchText) ?? false)
                || (Title?.ToLower().Contains(searchText) ?? false);
        }

        /// <summary>
        /// Returns a list with at most one element: a copy of the conversation holding only the
        /// checked messages, or the whole original for WeChat. An unchecked chat, an empty
        /// selection or an unhandled category gives an empty list.
        /// </summary>
        public override List<object> GetSelectedItem(bool isDeleted)
        {
            if (IsChecked == false)
            {
                return new List<object>();
            }

            var result = new List<object>();

            switch (ItemType)
            {
                case DataCategory.SMS:
                    // SMS data may arrive as either of two types, so both are tried in turn.
                    if (OriginalData is IMBSMSChat imbsms)
                    {
                        // A new chat is built from the original and its message list is emptied,
                        // so only the selected messages are added back.
                        IMBSMSChat album = new IMBSMSChat(imbsms);
                        album.SmsMessage.Clear();
                        // The full cached child list is used when it exists; otherwise Child is
                        // used.
                        if (_cacheChild == null)
                        {
                            foreach (var item in Child)
                            {
                                if (item.IsChecked == true)
                                {
                                    // With isDeleted false every checked message counts; with
                                    // isDeleted true only checked messages marked deleted count.
                                    // For example, with three checked messages of which one is
                                    // deleted, false gives 3 and true gives 1.
                                    if ((isDeleted && item.IsDeleted) || !isDeleted)
                                    {
                                        // Each child's OriginalData must be a message of this
                                        // type, or the cast throws.
                                        album.SmsMessage.Add((IMBSMSChat.Types.Message)item.OriginalData);
                                    }
                                }
                            }
                        }
                        else
                        {
                            _cacheChild.ForEach(item =>
                            {
                                if (item.IsChecked == true)
                                {
                                    if ((isDeleted && item.IsDeleted) || !isDeleted)
                                    {
                                        album.SmsMessage.Add((IMBSMSChat.Types.Message)item.OriginalData);
                                    }
                                }
                            });
                        }
                        // A conversation with no selected messages is left out entirely.
                        if (album.SmsMessage.Count > 0)
                        {
                            result.Add(album);
                        }

                    }
                    else
                    {
                        //导出模块回传值有数据库或iBackup两种类型.
                        if (OriginalData is SMSChatDALModel smsChat)
                        {
                            // Same steps as the branch above, using the database model's Clone and
                            // MessageList.
                            var item = smsChat.Clone();
                            item.MessageList.Clear();
                            if (_cacheChild == null)
                            {
                                foreach (var child in Child)
                                {
                                    if (child.IsChecked == true)
                                    {
                                        if ((isDeleted && child.IsDeleted) || !isDeleted)
                                        {
                                            item.MessageList.Add((SMSMessageDALModel)child.OriginalData);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                _cacheChild.ForEach(child =>
                                {
                                    if (child.IsChecked == true)
                                    {
                                        if ((isDeleted && child.IsDeleted) || !isDeleted)
                                        {
                                            item.MessageList.Add((SMSMessageDALModel)child.OriginalData);
                                        }
                                    }
                                });
                            }
                            if (item.MessageList.Count > 0)
                            {
                                result.Add(item);
                            }
                        }
                    }
                    break;
                case DataCategory.WAChat:

                    // WhatsApp chats follow the same copy-clear-refill steps with MsgModelList and
                    // WAMessageModel children.
                    if (OriginalData is WAChatDALModel waChat)
                    {
                        var item = waChat.Clone();
                        item.MsgModelList.Clear();
                        if (_cacheChild == null)
                        {
                            foreach (var child in Child)
                            {
                                if (child.IsChecked == true)
                                {
                                    if ((isDeleted && child.IsDeleted) || !isDeleted)
                                    {
                                        item.MsgModelList.Add((WAMessageModel)child.OriginalData);
                                    }
                                }
                            }
                        }
                        else
                        {
                            _cacheChild.ForEach(child =>
                            {
                                if (child.IsChecked == true)
                                {
                                    if ((isDeleted && child.IsDeleted) || !isDeleted)
                                    {
                                        item.MsgModelList.Add((WAMessageModel)child.OriginalData);
                                    }
                                }
                            });
                        }
                        if (item.MsgModelList.Count > 0)
                        {
                            result.Add(item);
                        }
                    }
                    break;
                case DataCategory.LineChat:
                    // Line chats follow the same steps with LineMessageModel children.
                    if (OriginalData is LineChatDALModel lineChat)
                    {
                        var item = lineChat.Clone();
                        item.MsgModelList.Clear();
                        if (_cacheChild == null)
                        {
                            foreach (var child in Child)
                            {
                                if (child.IsChecked == true)
                                {
                                    if ((isDeleted && child.IsDeleted) || !isDeleted)
                                    {
                                        item.MsgModelList.Add((LineMessageModel)child.OriginalData);
                                    }
                                }
                            }
                        }
                        else
                        {
                            _cacheChild.ForEach(child =>
                            {
                                if (child.IsChecked == true)
                                {
                                    if ((isDeleted && child.IsDeleted) || !isDeleted)
                                    {
                                        item.MsgModelList.Add((LineMessageModel)child.OriginalData);
                                    }
                                }
                            });
                        }
                        if (item.MsgModelList.Count > 0)
                        {
                            result.Add(item);
                        }
                    }
                    break;
                case DataCategory.WeChat:
                    // For WeChat the whole original is added once the chat is checked, without
                    // looking at children or the isDeleted filter.
                    result.Add(OriginalData);
                    break;
                default:
                    break;
            }
            return result;
        }

    }
    
}
