/*
 * Models a document file in the displayed-data tree. Setting DocumentType looks up a localized
 * label and icon for Word, Excel, PowerPoint or text files. Setting FileName derives the
 * extension. The static GetDocumentType maps a file name's extension to one of those kinds. Search
 * matches on the file name, and selection returns the original object when it is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Project.Enums.Data;
using Resource.Utilities;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataDocument : DataFileBase
    {
        private DocumentType documentType;

        public ImageSource Icon { get; set; }

        /// <summary>
        /// new hides the base Title, so a DataFileBase reference reads the base property instead of
        /// this one.
        /// </summary>
        public new string Title { get; set; }

        public int ItemCount { get; set; }

        public string DocumentTypeString { get; private set; }

        public ImageSource DocumentTypeImage { get; private set; }

        public DocumentType DocumentType
        {
            get { return documentType; }
            set
            {
                this.documentType = value;
                // Every assignment re-runs the lookup, even when the value has not changed.
                SetDocumentName();
            }
        }

        private string fileName;

        public string FileName
        {
            get { return fileName; }
            set
            {
                // Only the last extension is kept and the dot is removed, so "a.tar.gz" gives "gz"
                // and a name without an extension gives an empty string.
                FileExtensions = Path.GetExtension(value)?.Replace(".", "");
                fileName = value;
            }
        }

        public DataDocument()
        {
            ItemType = DataCategory.Document;
        }

        /// <summary>
        /// Fills DocumentTypeString and DocumentTypeImage from resource keys chosen by
        /// DocumentType.
        /// </summary>
        private void SetDocumentName()
        {
            string resourceKey;
            string imageKey;
            switch (DocumentType)
            {
                case DocumentType.World:
                    resourceKey = "Data_Category_World";
                    imageKey = "IMG_Data_FileType_World";
                    break;
                case DocumentType.Excel:
                    resourceKey = "Data_Category_Excel";
                    imageKey = "IMG_Data_FileType_Excel";
                    break;
                case DocumentType.PPT:
                    resourceKey = "Data_Category_PPT";
                    imageKey = "IMG_Data_FileType_PPT";
                    break;
                case DocumentType.TXT:
                    resourceKey = "Data_Category_TXT";
                    imageKey = "IMG_Data_FileType_TXT";
                    break;
                // Any other kind, Unknown included, returns before either property is set, so
                // values from an earlier kind stay in place.
                default:
                    return;
            }
            DocumentTypeImage = ResourceManager.GetImageSourceValue(imageKey);
            DocumentTypeString = ResourceManager.GetResourceValue(resourceKey);
        }

        /// <summary>
        /// Matching is case-insensitive on the last extension, so "Report.DOCX" gives World and
        /// "notes.md" gives Unknown.
        /// </summary>
        public static DocumentType GetDocumentType(string fileName)
        {
            DocumentType result = DocumentType.Unknown;
            // A name with no extension gives an empty string, which falls to default and leaves
            // the result Unknown.
            string fileExtension = Path.GetExtension(fileName).Replace(".", "")?.ToLower();
            if (fileExtension != null)
            {
                switch (fileExtension)
                {
                    case "doc":
                    case "docx":
                    case "docm":
                    case "dot":
                    case "dotx":
                    case "dotm":
                        result = DocumentType.World;
                        break;
                    case "xls":
                    case "xlsx":
                    case "xlsm":
                    case "xlsb":
                    case "xlt":
                    case "xlts":
                    case "xltm":
                        result = DocumentType.Excel;
                        break;
                    case "ppt":
                    case "pptx":
                    case "pptm":
                    case "pot":
                    case "potx":
                    case "potm":
                    case "pps":
                    case "ppsx":
                    case "ppsm":
                        result = DocumentType.PPT;
                        break;
                    case "txt":
                        result = DocumentType.TXT;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }
        protected override void OnSearchData(string searchText)
        {
            //搜索文档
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
            

            // Only FileName is searched, so a document with a null FileName never matches.
            return FileName?.ToLower().Contains(searchText) ?? false;
        }

        /// <summary>
        /// Returns the original document when it is checked. When isDeleted is true it must also be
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
