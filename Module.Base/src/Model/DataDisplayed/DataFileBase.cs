/*
 * Base class for file-like display items. It holds a name, extension, size, format, creation time
 * and a thumbnail, along with their display strings. Setting a raw value, such as the size or
 * time, also writes its formatted text, and changes go through SetProperty. The thumbnail is
 * loaded lazily: the first read starts a background download, and the image is set later on the
 * main thread. It also supplies the default name search and single-item selection that derived
 * file types reuse.
 */
using System;
using System.Windows.Media;
using Core.BasicHttpLib;
using Utilities.ThreadInvoke;
using Utilities.UnitConversion;
using Utilities.WPF.Photo;

namespace Module.Base.Model.DataDisplayed
{
    public class DataFileBase : DataItemBase
    {
        private string fileName;
        private string fileExtensions;
        private long fileSize;
        private string fileSizeString;
        /// <summary>
        /// Shows "--" until a format is assigned.
        /// </summary>
        private string fileFormat = "--";
        private DateTime createTime;
        private string createTimeString;
        private bool isShowFileName;
        private ImageSource thumbnailImage;

        private string _thumbnailUrl;

        public string FileName
        {
            // A null name is replaced by "" on read and stored, so callers always get a non-null
            // string.
            get => fileName == null ? fileName = "" : fileName;
            set => SetProperty(ref fileName, value);
        }

        public string FileExtensions
        {
            get => fileExtensions;
            set => SetProperty(ref fileExtensions, value);
        }

        public long FileSize
        {
            get => fileSize;
            set
            {
                // The size text is refreshed first, by passing the byte count and 2 to
                // UnitTool.GetFileSizeString. The raw size is stored after that.
                FileSizeString = UnitTool.GetFileSizeString(value, 2);
                SetProperty(ref fileSize, value);
            }
        }

        public string FileSizeString
        {
            get => fileSizeString;
            set => SetProperty(ref fileSizeString, value);
        }

        public string FileFormat
        {
            get => fileFormat;
            set => SetProperty(ref fileFormat, value);
        }

        public DateTime CreateTime
        {
            get => createTime;
            set
            {
                // The creation time text uses month-day-year with 24-hour time. It can only be set
                // here, keeping it in step with CreateTime.
                CreateTimeString = value.ToString("MM-dd-yyyy HH:mm:ss");
                SetProperty(ref createTime, value);
            }
        }

        public string CreateTimeString
        {
            get => createTimeString;
            private set => SetProperty(ref createTimeString, value);
        }

        public bool IsShowFileName
        {
            get => isShowFileName;
            set => SetProperty(ref isShowFileName, value);
        }

        public ImageSource ThumbnailImage
        {
            get
            {
                // A download is started only while no image is held and a URL is set. Once the
                // image arrives, later reads skip this block.
                if (thumbnailImage == null&&!string.IsNullOrEmpty(_thumbnailUrl))
                {
                    FunctionInvoke.InvokeByTaskFactory(() =>
                    {
                        // When no local file exists at that path, the bytes are fetched over HTTP
                        // with a GET on a task-factory thread. This keeps the request off the
                        // caller's thread.
                        if (!System.IO.File.Exists(_thumbnailUrl))
                        {
                            HttpReqNetClientExtend client = new HttpReqNetClientExtend();

                            var iconbyte = client.RequestHttpByteData(ThumbnailUrl, 3000, "GET", "");

                            // The image is built and assigned on the main thread, and the
                            // assignment goes through the setter. The read that started the
                            // download still returns null, and the image appears afterwards.
                            FunctionInvoke.InvokeByMainThread(() =>
                            {
                                ThumbnailImage = ImageHelper.GetBitMapSource(iconbyte, 100);
                            });
                        }
                    });
                }
                return thumbnailImage;
            }
            set => SetProperty(ref thumbnailImage, value);
        }


        public string ThumbnailUrl
        {
            get => _thumbnailUrl;
            set => SetProperty(ref _thumbnailUrl, value);
        }
        

        /// <summary>
        /// Derived types can override this. The default is an empty tooltip.
        /// </summary>
        public virtual string ToolTip => "";

        /// <summary>
        /// Case-insensitive substring match on the file name. Because the FileName getter turns
        /// null into "", the null fallback is not reached here.
        /// </summary>
        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();
            return FileName?.ToLower().Contains(searchText) ?? false;
        }

        public override System.Collections.Generic.List<object> GetSelectedItem(bool isDeleted)
        {
            System.Collections.Generic.List<object> result = new System.Collections.Generic.List<object>();

            if (IsChecked is true)
            {
                // isDeleted false returns any checked item. isDeleted true returns it only if it
                // is also marked deleted.
                if (isDeleted && IsDeleted || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }

            return result;
        }
    }
}
