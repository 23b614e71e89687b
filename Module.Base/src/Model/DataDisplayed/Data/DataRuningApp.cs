/*
 * Represents an app running on the device as a file item in the running-app category, shown with
 * the APK icon. It carries the app name, package name and version text. Search matches on app or
 * package name, and selection returns the wrapped original data.
 */
using Resource.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataRuningApp : DataFileBase
    {
        private ImageSource cacheImage;
        public ImageSource CacheImage
        {
            // The getter looks up the APK image in the current application's resources on each
            // read. It gives null when there is no current application.
            get
            {
                return (ImageSource)Application.Current?.FindResource("IMG_Data_FileType_APK");
            }
            set
            {
                cacheImage = value;
            }
        }
        
        public string AppName { get; set; }

        public string PackageName { get; set; }

        public string VersionString { get; set; }
        
        public DataRuningApp() : base()
        {
            ItemType = Project.Enums.Data.DataCategory.App_Running;
        }

        /// <summary>
        /// Cached children that match are added whole. Others are searched recursively and added
        /// when they end up with children.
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
        /// Case-insensitive substring match against the package name or the app name. VersionString
        /// is not searched.
        /// </summary>
        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();
            if (PackageName?.ToLower().Contains(searchText) is true ||
                AppName?.ToLower().Contains(searchText) is true)
            {
                return true;
            }

            return false;
        }
        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> result = new List<object>();
            if (IsChecked is true)
            {
                // With isDeleted false, any checked item is returned. With isDeleted true, a
                // checked item must also be marked deleted.
                if (isDeleted && IsDeleted || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }

            return result;
        }
    }
}
