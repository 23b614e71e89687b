/*
 * Converts image bytes and GDI+ bitmaps into WPF image sources and thumbnails. Byte arrays are
 * either decoded directly as a WPF BitmapImage, or go through GDI+: GetBitMapSource shrinks them
 * with GetThumbnail onto a square transparent canvas, then TransForm copies the result into a
 * BitmapSource through a GDI handle. GetImageThumb instead center-crops a WPF image to a square
 * and re-encodes it as JPEG bytes. All methods but GetImageThumb catch failures and return null.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Utilities.ImageConvert
{
    public static class ImageConvertTool
    {
        #region Image Convert

        /// <summary>
        /// Returns null for null data or any decode failure.
        /// </summary>
        public static ImageSource ConvertByteToImageSource(byte[] data)
        {
            ImageSource imgsource = null;
            if (data != null)
            {
                try
                {
                    using (MemoryStream ms = new System.IO.MemoryStream(data))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad makes EndInit read all pixels now, so the image stays usable
                        // after the using block disposes the stream.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource = ms;
                        bitmapImage.EndInit();
                        imgsource = bitmapImage;
                    }
                }
                catch (Exception)
                {
                }
            }
            return imgsource;
        }
        public static BitmapSource GetBitMapSource(byte[] IconByte, int size = 60)
        {
            BitmapSource icon = null;
            try
            {
                // Null or empty input yields null, and so does any exception, including one caused
                // by a null thumbnail from GetThumbnail.
                if (IconByte != null && IconByte.Length > 0)
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream(IconByte);
                    // Copying into a second Bitmap detaches the pixels from the stream, which is
                    // closed two lines later.
                    var bp = new Bitmap(new Bitmap(ms));
                    // GetThumbnail disposes bp, and TransForm disposes realIcon on success.
                    var realIcon = GetThumbnail(bp, size, size);
                    ms.Close();
                    icon = TransForm(realIcon);
                    realIcon.Dispose();
                }
            }
            catch
            {
                icon = null;
            }
            return icon;
        }

        /// <summary>
        /// Scales b to fit inside a destWidth by destHeight box, keeping its aspect ratio and never
        /// enlarging it, and centers it on a transparent canvas of exactly that size. On success
        /// the input bitmap is disposed.
        /// </summary>
        public static Bitmap GetThumbnail(Bitmap b, int destHeight, int destWidth)
        {
            try
            {
                System.Drawing.Image imgSource = b;
                System.Drawing.Imaging.ImageFormat thisFormat = imgSource.RawFormat;
                int sW = 0, sH = 0;
                // get size
                int ow = imgSource.Width;
                int oh = imgSource.Height;

                if (oh > destHeight || ow > destWidth)
                {
                    // Cross-multiplying compares aspect ratios to find the limiting side: for
                    // 200x100 into 60x60, 12000 > 6000, so sW = 60 and sH = 60*100/200 = 30, with
                    // integer division.
                    if ((ow * destHeight) > (oh * destWidth))
                    {
                        sW = destWidth;
                        sH = (destWidth * oh) / ow;
                    }
                    else
                    {
                        sH = destHeight;
                        sW = (ow * destHeight) / oh;
                    }
                }
                else
                {
                    sW = ow;
                    sH = oh;
                }

                Bitmap newImage = new Bitmap(destWidth, destHeight);
                Graphics g = Graphics.FromImage(newImage);
                g.Clear(System.Drawing.Color.Transparent);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality; 
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // Centering offsets: the 60x30 example lands at (0, 15), leaving transparent bands
                // above and below.
                g.DrawImage(imgSource, new System.Drawing.Rectangle((destWidth - sW) / 2, (destHeight - sH) / 2, sW, sH), 0, 0, imgSource.Width, imgSource.Height, GraphicsUnit.Pixel);

                g.Dispose();
                EncoderParameters patameter = new EncoderParameters();
                long[] quality = new long[1];
                quality[0] = 100;
                EncoderParameter quaLPatameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                patameter.Param[0] = quaLPatameter;

                // imgSource is the caller's b, so the caller must not use it afterwards.
                imgSource.Dispose();

                return newImage;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 图片裁切内存正方形并保持质量
        /// </summary>
        /// <param name="imageByte">需要转换的图片</param>
        public static byte[] GetImageThumb(byte[] imageByte)
        {
            if (imageByte == null)
            {
                return imageByte;
            }

            BitmapImage bigImage = new BitmapImage();
            bigImage.BeginInit();
            bigImage.StreamSource = new MemoryStream(imageByte);
            bigImage.DecodePixelWidth = 90;
            bigImage.EndInit();

            // When the limited decode still reports a width over 90, the image is decoded again at
            // full size.
            if (bigImage.PixelWidth > 90)
            {
                bigImage = new BitmapImage();
                bigImage.BeginInit();
                bigImage.StreamSource = new MemoryStream(imageByte);
                bigImage.EndInit();
            }

            //计算截取的矩形
            Int32Rect rect= new Int32Rect();
            
            if (bigImage.PixelWidth > bigImage.PixelHeight)
            {
                //左右截取
                double x = (bigImage.PixelWidth - bigImage.PixelHeight) / 2;
                rect.X = Convert.ToInt32(x);
                rect.Y = 0;
                rect.Width = Convert.ToInt32(bigImage.PixelHeight);
                rect.Height = Convert.ToInt32(bigImage.PixelHeight);
            }
            else
            {
                //上下截取
                double y = (bigImage.PixelHeight - bigImage.PixelWidth) / 2;
                rect.X = 0;
                rect.Y = Convert.ToInt32(y);
                rect.Width = Convert.ToInt32(bigImage.PixelWidth);
                rect.Height = Convert.ToInt32(bigImage.PixelWidth);
            }

            //计算Stride
            int stride = PixelFormats.Bgr32.BitsPerPixel * rect.Width / 8;

            //创建字节数组
            byte[] data = new byte[rect.Height * stride];

            //复制指定区域的数据到相关数组
            new FormatConvertedBitmap(bigImage, PixelFormats.Bgr32, null, 0).CopyPixels(rect, data, stride, 0);

            //创建截取后的图片资源
            BitmapSource cutImage = BitmapSource.Create(rect.Width, rect.Height, 0, 0, PixelFormats.Bgr32, null, data, stride);

            //创建编码器
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            // Neither Bgr32 nor JPEG carries alpha, so the output is an opaque square.
            encoder.Frames.Add(BitmapFrame.Create(cutImage));

            //创建恢复源
            byte[] newByte = null;

            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                newByte = stream.ToArray();
            }
            if (newByte == null)
            {
                return imageByte;
            }
            else
            {
                return newByte;
            }
        }

        /// <summary>
        /// Frees the GDI bitmap handle that GetHbitmap allocates, which the garbage collector does
        /// not release.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static BitmapSource TransForm(Bitmap BitMapImg)
        {
            BitmapSource bitmapSource = null;
            try
            {
                IntPtr ptr = BitMapImg.GetHbitmap();
                // CreateBitmapSourceFromHBitmap copies the pixels, so the handle can be deleted
                // right after; the input bitmap is disposed on success.
                bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(ptr, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                BitMapImg.Dispose();
                DeleteObject(ptr);
            }
            catch (Exception ex)
            {
                // Failures are only traced, and null is returned.
                Trace.TraceInformation("Transfrom bitmap to bitmapsource exception:" + ex.Message);
            }
            return bitmapSource;
        }
        #endregion
    }
}
