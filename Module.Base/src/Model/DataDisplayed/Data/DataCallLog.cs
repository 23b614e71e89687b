/*
 * Represents call-log data, either as one call entry or as a contact that owns its call entries.
 * The call type and deleted flag choose a localized type name and an icon. Search matches on phone
 * number. GetSelectedItem rebuilds the checked call history either as one contact object with its
 * History list, or as a flat list of records, depending on the kind of source object.
 */
using SocialApp = Project.Enums.SocialApp;
using Resource.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataCallLog : DataMediaBase
    {
        private DateTime dateTime;

        public string PhoneNumber { get; set; }

        public string DateTimeString { get; set; }

        public SocialApp.CallEnum CallLogType { get; set; }

        public string CallLogTypeName { get; set; }

        public ImageSource CallLogImage { get; set; }

        public DateTime DateTime
        {
            get => dateTime;
            set
            {
                // The formatted text is written before the backing field, in month-day-year and
                // 24-hour form.
                DateTimeString = value.ToString("MM-dd-yyyy HH:mm:ss");
                dateTime = value;
            }
        }
        
        /// <summary>
        /// This constructor does not run Init, so CallLogTypeName and CallLogImage stay unset
        /// unless assigned later.
        /// </summary>
        public DataCallLog() : base()
        {
            ItemType = Project.Enums.Data.DataCategory.Calllog;
        }

        public DataCallLog(SocialApp.CallEnum callLogType, bool isDeleted) : this()
        {
            // IsDeleted and CallLogType must be set before Init, because Init reads both to choose
            // its keys.
            IsDeleted = isDeleted;
            CallLogType = callLogType;
            Init();
        }
        
        /// <summary>
        /// The defaults are the missed-call keys, so any type not listed below keeps the missed
        /// name and icon.
        /// </summary>
        private void Init()
        {
            string typeKey = "Analysis_View_MediaData_CallType_3";
            // Each branch picks the deleted-icon variant when IsDeleted is true. For example, a
            // deleted Received call gets the incoming-call name with the deleted incoming icon.
            string imagKey = IsDeleted ? "IMG_CallLogTypeDeleted_Missed" : "IMG_CallLogType_Missed";
            switch (CallLogType)
            {
                case SocialApp.CallEnum.Dialed:
                case SocialApp.CallEnum.DialedKnown:
                case SocialApp.CallEnum.DialedNoService:
                    {
                        typeKey = "Analysis_View_MediaData_CallType_2";
                        imagKey = IsDeleted ? "IMG_CallLogTypeDeleted_OutGoing" : "IMG_CallLogType_OutGoing";
                        break;
                    }
                case SocialApp.CallEnum.Received:
                case SocialApp.CallEnum.ReceivedKnown:
                    {
                        typeKey = "Analysis_View_MediaData_CallType_1";
                        imagKey = IsDeleted ? "IMG_CallLogTypeDeleted_InComing" : "IMG_CallLogType_InComing";
                        break;
                    }
                case SocialApp.CallEnum.Missed:
                    {
                        typeKey = "Analysis_View_MediaData_CallType_3";
                        imagKey = IsDeleted ? "IMG_CallLogTypeDeleted_Missed" : "IMG_CallLogType_Missed";
                        break;
                    }
                // An unsupported type only logs a warning and keeps the missed-call defaults set
                // above.
                default:
                    Trace.TraceWarning($"call log of <{CallLogType}> is not support to init");
                    break;
            }

            CallLogTypeName = ResourceManager.GetResourceValue(typeKey);
            CallLogImage = ResourceManager.GetImageSourceValue(imagKey);
        }
        
        /// <summary>
        /// A matching cached child is added whole. Otherwise its own children are searched, and it
        /// is added when any of them remain.
        /// </summary>
        protected override void OnSearchData(string searchText)
        {
            foreach (DataItemBase item in _cacheChild)
            {
                if (item.IsMatchSearch(searchText))
                {
                    Child.Add(item);
                    continue;
                }

                item.SearchData(searchText);
                if (item.Child.Count > 0)
                {
                    Child.Add(item);
                }
            }

            base.OnSearchData(searchText);
        }
        
        /// <summary>
        /// Case-insensitive substring match on the phone number only. For example, "555" matches
        /// "+1 555 0100".
        /// </summary>
        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();
            if (PhoneNumber?.ToLower().Contains(searchText) is true)
            {
                return true;
            }
            return false;
        }

        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> result = new List<object>();

            // Only an explicit false stops here. Any other IsChecked value continues.
            if (IsChecked is false)
            {
                return result;
            }

            // For a contact source, a new contact built from OriginalData is returned. Its History
            // list is cleared and refilled with the chosen call entries.
            if(OriginalData is SELLEVEXCallContact callContact)
            {

                SELLEVEXCallContact album = new SELLEVEXCallContact(callContact);
                result.Add(album);
                album.History.Clear();
                // The cached list, when present, holds every call entry, even those hidden by a
                // search. Otherwise Child is used.
                if (_cacheChild == null)
                {
                    foreach (DataItemBase item in Child)
                    {
                        if (item.IsChecked is true)
                        {
                            // isDeleted false takes each checked entry. isDeleted true takes only
                            // checked entries also marked deleted.
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                album.History.Add((SELLEVEXCallContact.Types.History)item.OriginalData);
                            }
                        }
                    }
                }
                else
                {
                    _cacheChild.ForEach(item =>
                    {
                        if (item.IsChecked is true)
                        {
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                album.History.Add((SELLEVEXCallContact.Types.History)item.OriginalData);
                            }
                        }
                    });
                }
            }
            else if(OriginalData is DB.AndroidDataBase.Model.InfomationModel.CallHistoryDALModel)
            {
                if (_cacheChild == null)
                {
                    foreach (DataItemBase item in Child)
                    {
                        if (item.IsChecked is true)
                        {
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                result.Add(item.OriginalData);
                            }
                        }
                    }
                }
                else
                {
                    _cacheChild.ForEach(item =>
                    {
                        if (item.IsChecked is true)
                        {
                            if (isDeleted && item.IsDeleted || !isDeleted)
                            {
                                result.Add(item.OriginalData);
                            }
                        }
                    });
                }

            }

            // A source object of any other type gives an empty result.
            return result;

        }
    }
}
