/*
 * Wraps one photo album as a checkable tree node whose children are photo items. A search rebuilds
 * the visible Child list from the cached full list of children. GetSelectedItem turns the checked
 * photos back into one album object for the caller.
 */
using System.Collections.Generic;
using Resource.Utilities;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataAlbum : DataItemBase
    {
        public string AlbumName { get; set; }

        public int ItemCount { get; set; }

        public DataAlbum() : base()
        {
            ItemType = Project.Enums.Data.DataCategory.Photo_Album;
            IsAsChildren = false;
        }

        /// <summary>
        /// A cached child that matches is added whole. Otherwise its own children are searched, and
        /// it is added only when at least one of them matched.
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

            // Only an IsChecked value of false returns early. Any other value goes on to gather
            // the checked photos.
            if (IsChecked is false)
            {
                return result;
            }

            // The returned album is built from OriginalData. Its Photo list is then emptied and
            // refilled with just the photos chosen below.
            SELLEVEXAlbum album = new SELLEVEXAlbum((SELLEVEXAlbum)OriginalData);
            result.Add(album);
            album.Photo.Clear();


            // A cached list, when present, holds every child, so photos hidden by a search still
            // count. Without one, the visible Child list is used.
            if (_cacheChild == null)
            {
                foreach (DataItemBase item in Child)
                {
                    if (item.IsChecked is true)
                    {
                        // With isDeleted false, every checked photo is taken. With isDeleted true,
                        // only checked photos that are also marked deleted are taken.
                        if (isDeleted && item.IsDeleted || !isDeleted)
                        {
                            album.Photo.Add((SELLEVEXAlbum.Types.Photo)item.OriginalData);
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
                            album.Photo.Add((SELLEVEXAlbum.Types.Photo)item.OriginalData);
                        }
                    }
                });
            }

            return result;

        }
    }
}
