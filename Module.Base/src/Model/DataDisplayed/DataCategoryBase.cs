using Project.Enums.Control;
using Project.Enums.Data;

namespace Module.Base.Model.DataDisplayed
{
    /// <summary>
    /// A category of the displayed data (contacts, photos, ...): the group that the category list
    /// shows, with the page its items are displayed on. It is loading until the caller says it
    /// has its items; an encrypted (locked) category asks for its password before it is shown.
    /// </summary>
    public class DataCategoryBase : DataItemBase
    {
        private int itemCount;
        private bool isLoadingData;
        private string categoryName;

        public DataCategoryBase(DataCategory category, bool isEncryted = false)
        {
            CategoryType = category;
            ItemType = category;
            IsAsChildren = false;
            IsEncryted = isEncryted;
            IsLoadingData = true;
            CategoryName = category.ToString();
            NavigationName = GetNavigationName(category);
        }

        public DataCategory CategoryType { get; }

        public string CategoryName
        {
            get => categoryName;
            set => SetProperty(ref categoryName, value);
        }

        /// <summary>
        /// The page that displays this category's items.
        /// </summary>
        public NavigationName NavigationName { get; set; }

        public int ItemCount
        {
            get => itemCount;
            set => SetProperty(ref itemCount, value);
        }

        public bool IsLoadingData
        {
            get => isLoadingData;
            set => SetProperty(ref isLoadingData, value);
        }

        public bool IsEncryted { get; }

        public bool IsHasDeletedData => GetDeletedCount() > 0;

        /// <summary>
        /// Keeps the children that match, and the groups with something below that matches.
        /// </summary>
        protected override void OnSearchData(string searchText)
        {
            foreach (var item in _cacheChild)
            {
                if (item.IsMatchSearch(searchText))
                {
                    Child.Add(item);
                    continue;
                }
                item.SearchData(searchText);
                if (item.Child.Count > 0)
                    Child.Add(item);
            }
            base.OnSearchData(searchText);
        }

        /// <summary>
        /// The display page of each category, after the item kind its Data* model gives it.
        /// </summary>
        private static NavigationName GetNavigationName(DataCategory category)
        {
            switch (category)
            {
                case DataCategory.Contacts:
                case DataCategory.ContactSIM:
                case DataCategory.SIMContacts:
                    return NavigationName.DisplayedContact;
                case DataCategory.Calllog:
                case DataCategory.CallLog:
                case DataCategory.Call_log:
                case DataCategory.calllog:
                    return NavigationName.DisplayedCallLog;
                case DataCategory.chat:
                case DataCategory.SMS:
                case DataCategory.WhatsApp_Chat:
                    return NavigationName.DisplayedChat;
                case DataCategory.Calendar:
                    return NavigationName.DisplayedCalendar;
                case DataCategory.Photo_Album:
                case DataCategory.Album:
                    return NavigationName.DisplayedAlbumPhoto;
                case DataCategory.Videos:
                case DataCategory.video:
                    return NavigationName.DisplayedVideo;
                case DataCategory.Music:
                case DataCategory.music:
                    return NavigationName.DisplayedMusic;
                case DataCategory.Documents:
                case DataCategory.document:
                    return NavigationName.DisplayedDocument;
                case DataCategory.Books:
                    return NavigationName.DisplayedBooks;
                case DataCategory.Zip:
                case DataCategory.Compressed:
                    return NavigationName.DisplayedZip;
                case DataCategory.Wifi:
                case DataCategory.WiFi:
                    return NavigationName.DisplayedWiFi;
                case DataCategory.App_Data:
                case DataCategory.ApkFile:
                    return NavigationName.DisplayedApk;
                case DataCategory.App_Cache_File:
                    return NavigationName.DisplayedCache;
                case DataCategory.App_Running:
                    return NavigationName.DisplayedRunAppData;
                default:
                    return NavigationName.DisplayedGrild;
            }
        }
    }
}
