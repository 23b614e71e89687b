/*
 * Represents an installed app package as a file item in the app-data category. Its version is kept
 * both as a Version object and as display text. Search matches on package name or version text,
 * and selection yields the wrapped original data.
 */
using Resource.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataApk : DataFileBase
    {
        private Version version;

        public string PackageName { get; set; }

        public string VersionString { get; set; }

        /// <summary>
        /// Setting Version also refreshes VersionString, so the two stay in step. A null version
        /// gives null text.
        /// </summary>
        public Version Version
        {
            get => version;
            set
            {
                VersionString = value?.ToString();
                version = value;
            }
        }

        public DataApk() : base()
        {
            ItemType = Project.Enums.Data.DataCategory.App_Data;
        }

        /// <summary>
        /// Matching children are kept whole. Non-matching children stay only if a recursive search
        /// leaves them with visible children.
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
        /// Matching is case-insensitive and by substring. For example, "EXAMPLE" matches the
        /// package name "com.example.app", and "2.1" matches the version text "12.1.0".
        /// </summary>
        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();
            if (PackageName?.ToLower().Contains(searchText) is true ||
                VersionString?.ToLower().Contains(searchText) is true)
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
                // A checked item is returned when isDeleted is false, or when both isDeleted and
                // the item's IsDeleted are true.
                if (isDeleted && IsDeleted || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }

            return result;
        }
    }
}
