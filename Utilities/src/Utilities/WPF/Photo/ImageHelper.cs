using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Utilities.ImageConvert;

namespace Utilities.WPF.Photo
{
    public static class ImageHelper
    {
        /// <summary>
        /// The file's bytes, or null when the path is empty, missing or unreadable.
        /// </summary>
        public static byte[] GetBitmapSourceBytes(string path)
        {
            try
            {
                return string.IsNullOrEmpty(path) || !File.Exists(path) ? null : File.ReadAllBytes(path);
            }
            catch (IOException)
            {
                return null;
            }
        }

        public static BitmapSource GetBitMapSource(byte[] data)
        {
            return ImageConvertTool.GetBitMapSource(data);
        }

        /// <summary>
        /// A size x size thumbnail of the picture in data.
        /// </summary>
        public static BitmapSource GetBitMapSource(byte[] data, int size)
        {
            return ImageConvertTool.GetBitMapSource(data, size);
        }

        /// <summary>
        /// A 90-pixel-wide thumbnail of an attachment file, or null when it cannot be decoded.
        /// </summary>
        public static ImageSource GetSMSAttaThumbnailData(string path)
        {
            var data = GetBitmapSourceBytes(path);
            try
            {
                return data == null ? null : ImageConvertTool.ConvertByteToImageSource(ImageConvertTool.GetImageThumb(data));
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The picture in the file, fully loaded and frozen; null when the path is empty, missing or not a picture.
        /// </summary>
        public static BitmapSource GetBitmapSource(string path)
        {
            return GetThumbnailFromFile(path, 0, 0);
        }

        /// <summary>
        /// The picture in the file decoded at the given size (0 keeps the file's size); null when it cannot be read.
        /// </summary>
        public static BitmapSource GetThumbnailFromFile(string path, int width, int height)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    return null;
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.DecodePixelWidth = width;
                image.DecodePixelHeight = height;
                image.UriSource = new System.Uri(path);
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
