/*
 * Models a music file in the displayed-data tree with album, singer and title fields. Search
 * matches the file name, album or singer and recurses into the cached children. Selection returns
 * the original object when the item is checked and passes the deleted filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Project.Enums.Data;
using Utilities;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataMusic : DataMediaBase
    {
        private string album;

        public string Album
        {
            get { return album; }
            set { SetProperty(ref album, value); }
        }

        private string singer;

        public string Singer
        {
            get { return singer; }
            set { SetProperty(ref singer, value); }
        }

        private string title;

        /// <summary>
        /// new hides the base Title, so a base-typed reference does not see this value.
        /// </summary>
        public new string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        public DataMusic()
        {
            ItemType = DataCategory.Music;
        }
        protected override void OnSearchData(string searchText)
        {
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
            searchText = searchText.ToLower();

            // Title is not part of the match; only FileName, Album and Singer are tested,
            // case-insensitively.
            return (FileName?.ToLower().Contains(searchText) ?? false)
                || (Album?.ToLower().Contains(searchText) ?? false)
                || (Singer?.ToLower().Contains(searchText) ?? false)
                ;

        }

        /// <summary>
        /// Returns the original object only when checked, and when isDeleted is true also only when
        /// marked deleted.
        /// </summary>
        public override List<object> GetSelectedItem(bool isDeleted)
        {
            var result = new List<object>();
            if (IsChecked == true)
            {
                if ((isDeleted && IsDeleted) || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }
            return result;
        }
    }
}
