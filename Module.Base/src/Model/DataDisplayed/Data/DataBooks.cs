/*
 * Represents a PDF or EPUB document as a file item in the document category. Setting BookType
 * looks up a localized type name and an icon. Setting FileName derives the extension. GetBookType
 * maps a file name to a BookType, which callers can feed back into BookType. Search matches on
 * this class's FileName, and selection yields the original data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Resource.Utilities;
using Project.Enums.Data;
using Utilities.UnitConversion;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataBooks : DataFileBase
    {
        private BookType bookType;
        private string fileName;
        
        public ImageSource Icon { get; set; }

        public string Title { get; set; }

        public int ItemCount { get; set; }

        public string BookTypeString { get; private set; }

        public ImageSource BookTypeImage { get; private set; }

        public BookType BookType
        {
            get => bookType;
            set
            {
                // The field is stored before SetDocumentName runs, because that method reads the
                // BookType property.
                bookType = value;
                SetDocumentName();
            }
        }

        /// <summary>
        /// This FileName is separate from DataFileBase.FileName, and IsMatchSearch here reads this
        /// one.
        /// </summary>
        public string FileName
        {
            get => fileName;
            set
            {
                // The dot is stripped from the extension, so "Report.PDF" gives FileExtensions
                // "PDF".
                FileExtensions = System.IO.Path.GetExtension(value)?.Replace(".","");
                fileName = value;
            }
        }

        public DataBooks() : base()
        {
            ItemType = DataCategory.Document;
        }

        /// <summary>
        /// Only PDF and Epub have resource keys. Any other type returns early and leaves
        /// BookTypeImage and BookTypeString as they were.
        /// </summary>
        private void SetDocumentName()
        {
            string key, imgKey;
            switch (BookType)
            {
                case BookType.PDF:
                    {
                        key = "Data_Category_PDF";
                        imgKey = "IMG_Data_FileType_PDF";
                        break;
                    }
                case BookType.Epub:
                    {
                        key = "Data_Category_EPUB";
                        imgKey = "IMG_Data_FileType_EPUB";
                        break;
                    }
                default:
                    {
                        return;
                    }
            }

            BookTypeImage = ResourceManager.GetImageSourceValue(imgKey);
            BookTypeString = ResourceManager.GetResourceValue(key);
        }


        public static BookType GetBookType(string fileName)
        {
            BookType bookType = BookType.Unknown;
            // GetExtension gives "" for a name without an extension, and null only for a null
            // name. In both cases the result stays Unknown.
            string extension = System.IO.Path.GetExtension(fileName)?.Replace(".", "");
            if (extension != null)
                switch (extension.ToLower())
                {
                    case "pdf":
                        bookType = BookType.PDF;
                        break;
                    case "epub":
                        bookType = BookType.Epub;
                        break;
                }
            return bookType;
        }

        /// <summary>
        /// Each cached child that matches is kept. Otherwise it is kept only if its own recursive
        /// search leaves it with children.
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
        
        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();
            // Substring match ignoring case. A null FileName never matches.
            return FileName?.ToLower().Contains(searchText) ?? false;
        }

        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> result = new List<object>();
            if (IsChecked is true)
            {
                // With isDeleted false, any checked item is returned. With isDeleted true, only a
                // checked item that is also marked deleted is returned.
                if (isDeleted && IsDeleted || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }

            return result;
        }
    }
}
