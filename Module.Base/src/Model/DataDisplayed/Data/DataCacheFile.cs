/*
 * Represents a cached file from an app, with a display icon chosen from its MIME-style type
 * string. Assigning FileType is the only step that sets CacheImage, so the icon follows the most
 * recent type assigned. Search and selection follow the same pattern as the other file items:
 * cached children are refiltered into Child, and a checked item yields its original data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Project.Enums.Data;

using Resource.Utilities;

using Utilities.UnitConversion;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataCacheFile : DataFileBase
    {
        private string fileType;
        public ImageSource CacheImage { get; set; }

        public string FileType
        {
            get => fileType;
            set
            {
                fileType = value;
                // A null type is replaced with "other". That value matches none of the tests
                // below, so it gets the unknown icon.
                if (fileType == null)
                {
                    fileType = "other";
                }

                // This exact string is the Android package MIME type. It is checked first so it
                // gets the APK icon rather than falling into a later substring test.
                if (fileType == "application/vnd.android.package-archive")
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_APK");
                }
                else if (fileType.StartsWith("image"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Photo_List");
                }
                else if (fileType.Contains("word"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_World");
                }
                else if (fileType.Contains("excel"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Excel");
                }
                else if (fileType.Contains("point"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_PPT");
                }
                else if (fileType.Contains("pdf"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_PDF");
                }
                else if (fileType.Contains("plain"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_TXT");
                }
                else if (fileType.Contains("epub"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_EPUB");
                }
                else if (fileType.Contains("text"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Books");
                }
                else if (fileType.Contains("zip") || fileType.Contains("rar") ||
                         fileType.Contains("7z") || fileType.Contains("tar"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_ZIP");
                }
                else if (fileType.Contains("video"))
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Video_List");
                }
                else
                {
                    CacheImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Unknown");
                }
            }
        }

        public DataCacheFile() : base()
        {
            ItemType = DataCategory.App_Cache_File;
        }

        /// <summary>
        /// Each cached child that matches is added whole. A non-matching child is searched
        /// recursively and added only when something beneath it matched.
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
        
        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> result = new List<object>();
            if (IsChecked is true)
            {
                // Checked items are returned either way when isDeleted is false. When it is true,
                // a checked item is returned only if it is also marked deleted.
                if (isDeleted && IsDeleted || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }

            return result;
        }
    }
}
