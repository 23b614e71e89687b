/*
 * Models a photo in the displayed-data tree. It relies on the base class for matching and returns
 * the original object when the photo is checked and passes the deleted filter.
 */
using System.Collections.Generic;
using Project.Enums.Data;
using Utilities;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataPhoto : DataFileBase
    {
        public DataPhoto()
        {
            ItemType = DataCategory.Photo;
        }

        /// <summary>
        /// A child is kept when it matches, or when a recursive search leaves it with matching
        /// children of its own.
        /// </summary>
        protected override void OnSearchData(string searchText)
        {
            //搜索照片,不搜索相册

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

        /// <summary>
        /// When isDeleted is false a checked photo is returned; when true it must also be marked
        /// deleted.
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
