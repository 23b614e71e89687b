/*
 * Represents one data category in the SD card recovery tree and groups SDCardDataItem nodes. It
 * gathers checked files from its children, totals their file counts and filters its children by a
 * search text.
 */
using Module.Base.Model.DataDisplayed;
using Project.Enums.Control;
using Project.Enums.Data;
using System.Collections.Generic;

namespace Module.Recover.Model.SDCard
{
    public class SDCardCategoryItem : DataCategoryBase
    {
        public SDCardCategoryItem(DataCategory category)
            : base(category, false)
        {
            // Every category except App opens the SD card review page when navigated.
            if (category != DataCategory.App)
                NavigationName = NavigationName.SDCardRecoverDataReview;
        }
        
        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> lst = new List<object>();

            // Comparing with false lets a category that is checked or null (partly checked) still
            // collect, and each child then decides for itself.
            if (IsChecked != false)
            {
                
                // The cached full list is used when present, so children hidden by a search are
                // still collected.
                if(_cacheChild == null)
                {
                    foreach (var item in Child)
                    {
                        lst.AddRange(item.GetSelectedItem(isDeleted));
                    }
                }
                else
                {
                    _cacheChild.ForEach(item =>
                    {
                        lst.AddRange(item.GetSelectedItem(isDeleted));
                    });
                }
            }

            return lst;
        }

        public void CalculateAllCount()
        {
            ItemCount = 0;

            foreach (var item in Child)
            {
                // Each child must be an SDCardDataItem, and folders add their nested file count
                // rather than themselves.
                ItemCount += ((SDCardDataItem)item).CalculateCount();
            }
        }

        protected override void OnSearchData(string searchText)
        {
            foreach (var x in _cacheChild)
            {
                // A matching child is added whole without searching inside it. Otherwise it stays
                // only if its own search left descendants.
                if (x.IsMatchSearch(searchText))
                {
                    Child.Add(x);
                }
                else
                {
                    x.SearchData(searchText);

                    if (x.Child.Count > 0)
                    {
                        Child.Add(x);
                    }
                }
            }
        }
    }
}
