/*
 * Models one file or folder found on a scanned SD card as a node in the recovery tree, built from
 * a PartitionScan FileItem. The constructor derives the display name, size, extension and
 * category, and ToolTip, CalculateCount and GetChildSize read back over the Child tree. Searching
 * filters the cached full child list into Child. GetSelectedItem turns checked nodes into items
 * for recovery, rebuilding each folder as a new name-only FileItem that holds only its selected
 * descendants.
 */
using Core.PartitionScan.Enum;
using Module.Base.Model.DataDisplayed;
using PartitionScan.Model;
using PartitionScan.Model.PartitionData;
using PartitionScan.Utilities;
using Project.Enums.Data;
using Resource;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Module.Recover.Model.SDCard
{
    public class SDCardDataItem : DataFileBase
    {
        public bool IsFolder { get; set; }

        /// <summary>
        /// A fresh random identifier is made for each instance, formatted as 32 hex digits without
        /// dashes.
        /// </summary>
        public string _guid;
        public FileItem _file;
        public override string ToolTip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(GetResource("ListBoxHead_Name") + ": " + FileName);
                // Folders show no size line, and the date comes from the FileItem's CreateTime.
                if (!IsFolder)
                {
                    sb.AppendLine(GetResource("ListBoxHeade_Size") + ": " + Utilities.UnitConversion.UnitTool.GetFileSizeString(FileSize, 2));
                }
                sb.Append(GetResource("ListBoxHeade_Date") + ": " + _file.CreateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                return sb.ToString();
            }
        }
        public SDCardDataItem(FileItem item)
        {
            _guid = Guid.NewGuid().ToString("N");
            _file = item;
            IsDeleted = item.IsDeleted;
            FileSize = item.Length;
            FileExtensions = Path.GetExtension(item.FileName);
            // The category comes from the extension alone, through the partition tool's file type
            // mapping.
            ItemType = MatchCategory(FileExtensions);
            IsShowFileName = true;
            FileName = ReplaceFolderName(item.FileName, !item.IsFile);
            IsFolder = !item.IsFile;
        }

        private string ReplaceFolderName(string old, bool isFolder)
        {
            // TrimEnd(null) strips trailing whitespace, and for folders one trailing dot is then
            // dropped, so "DCIM. " becomes "DCIM".
            string temp = old.TrimEnd(null);

            if(isFolder && temp?.EndsWith(".") == true)
            {
                temp = temp.Remove(temp.Length - 1);
            }

            return temp;
        }

        public static DataCategory MatchCategory(string extension)
        {
            return MatchCategory(PartitionTool.Instance.MatchFileCategory(extension));
        }

        public static DataCategory MatchCategory(FileType ftype)
        {
            // Only document, audio, video and image types get their own category. Every other type
            // falls back to File.
            DataCategory categroy = DataCategory.File;

            switch (ftype)
            {
                case FileType.Document:
                    categroy = DataCategory.Document;
                    break;
                case FileType.Audio:
                    categroy = DataCategory.Audio;
                    break;
                case FileType.Video:
                    categroy = DataCategory.Video;
                    break;
                case FileType.Image:
                    categroy = DataCategory.Image;
                    break;
            }

            return categroy;
        }

        public string GetResource(string key)
        {
            return Resource.Utilities.ResourceManager.GetResourceValue(key);
        }

        public int CalculateCount()
        {
            int count = 0;

            // Counts files only: a folder holding two files and a subfolder with one file yields
            // 3, and an empty folder yields 0.
            if(IsFolder)
            {
                foreach (SDCardDataItem item in Child)
                {
                    if(item.IsFolder)
                    {
                        count += item.CalculateCount();
                    }
                    else
                    {
                        count++;
                    }
                }
            }
            else
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Sums FileSize over all nested files in the same way, and folder entries add nothing
        /// themselves.
        /// </summary>
        internal long GetChildSize()
        {
            long size = 0;

            if(IsFolder)
            {
                foreach (SDCardDataItem item in Child)
                {
                    size += item.GetChildSize();
                }
            }
            else
            {
                size += FileSize;
            }            

            return size;
        }

        protected override void OnSearchData(string searchText)
        {
            foreach (var x in _cacheChild)
            {
                // Children are searched first, so a folder stays visible when any descendant
                // matches even if its own name does not.
                x.SearchData(searchText);                            

                if (x.Child.Count > 0)
                {
                    Child.Add(x);
                }
                else if(x.IsMatchSearch(searchText))
                {
                    Child.Add(x);
                }
            }

            base.OnSearchData(searchText);
        }

        public override bool IsMatchSearch(string searchText)
        {
            // Matches a substring without regard to case, so "IMG_001.jpg" matches "img", and a
            // null FileName never matches.
            return FileName?.ToLower().Contains(searchText.ToLower()) ?? false;
        }

        public override List<object> GetSelectedItem(bool isDeleted)
        {
            List<object> lst = new List<object>();

            if (IsFolder)
            {
                // A folder is collected when it is checked or null (partly checked), a file only
                // when IsChecked is exactly true.
                if(IsChecked != false)
                {
                    // Builds a name-only FileItem for the folder and fills its Child with the
                    // FileItem of each selected child. A subfolder contributes its own rebuilt
                    // copy, so the selected subtree is reproduced.
                    var cF = new FileItem()
                    {
                        FileName = _file.FileName,
                    };
                    SDCardDataItem item = new SDCardDataItem(cF);

                    // The cached list is preferred, so children hidden by an active search are
                    // still recovered.
                    if (_cacheChild == null)
                    {
                        foreach (var x in Child)
                        {
                            x.GetSelectedItem(isDeleted).OfType<SDCardDataItem>().ToList().ForEach(obj => 
                            {
                                cF.Child.Add(obj._file);
                            }); 
                        }
                    }
                    else
                    {
                        _cacheChild.ForEach(x =>
                        {
                            x.GetSelectedItem(isDeleted).OfType<SDCardDataItem>().ToList().ForEach(obj =>
                            {
                                cF.Child.Add(obj._file);
                            });
                        });
                    }

                    lst.Add(item);
                }                

                
            }
            else
            {
                if (IsChecked == true)
                {
                    lst.Add(this);
                }
            }

            return lst;
        }
    }
}
