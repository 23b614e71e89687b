/*
 * Base class for history exports that carries the shared state a derived exporter fills in: the
 * source model, the save folder, progress counters and a stop flag. Derived classes override
 * HistoryToExport, advance _index and call ProgressValueEvent, which turns the counters into a
 * percentage for subscribers. The helpers copy attachments and icon images, pick file names that
 * do not clash, count checked items, find a font able to draw a given text into a PDF, and print a
 * PDF through the shell.
 */
using Project.Enums.SocialApp;
using static Project.Events.TransferProgressEvent;
using PdfSharp.Drawing;
using Service.Export.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Service.Export.Model.SocailModel;
using Utilities.ThreadOperation;
using System.Diagnostics;
using System.Drawing.Text;

namespace Service.Export.Tool
{
    public class HistoryExport: ThreadControl
    {
        
        public event TransferProgressValueHandle _progressValueEvent;
        public event TransferCompleteHandle __ExportComleteEvent;
        public SocialDetailModel socialDetailModel { get; set; }
        public string _savePath { get; set; }//保存路径
        /// <summary>
        /// Accumulates checked messages and calls across CheckItemCount calls.
        /// </summary>
        private int _itemCount=0;
        public int _count = 0;//导出总数
        public int _index = 0;//当前进度数量
        public int _errorCount = 0;//取消时未执行的数量　　　　　
        public bool isShowTips = false;//点击取消后的提示
        public bool stopFlag = false;

        /// <summary>
        /// Reused by DrawString between calls, so fonts are searched again only when the current
        /// one cannot render a text.
        /// </summary>
        private XFont _font;//pdF字体
        //导出操作
        virtual public void HistoryToExport()
        {
        }
        virtual public void ProgressValueEvent()
        {
            // The integer percentage truncates, e.g. 3 of 8 gives 300 / 8 = 37; _count must be
            // nonzero by the time this runs.
            _progressValueEvent?.Invoke("", _index * 100 / _count);
        }



        //完成事件
        virtual public void ExportComleteEvent(bool msg)
        {
            __ExportComleteEvent?.Invoke(msg);
        }

        //方法：停止导出pdf
        public void StopExportDoc()
        {
            stopFlag = true;
            // Remaining items are counted as not exported, e.g. stopping at 4 of 10 gives 6.
            _errorCount = _count - _index;
        }

        /// <summary>
        /// 获取可以显示Text所有文字的字体
        /// </summary>
        /// <param name="xFont">当前Pdf中的字体对象</param>
        /// <param name="text">文本</param>
        /// <param name="size">文字大小</param>
        /// <returns></returns>
        public XFont BulidFont(XFont xFont, string text, double size)
        {
            // The current font is kept when it can render the text; otherwise candidates are
            // searched first among .ttf files in the application folder, then among those in the
            // system font folder.
            if (xFont != null && xFont.IsSupport(text))
            {
                return xFont;
            }

            //判断字体库是否支持当前文本
            PrivateFontCollection pfc = new PrivateFontCollection();
            XPdfFontOptions xpFonts = new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode);
            string[] paths = Directory.GetFiles(System.Windows.Forms.Application.StartupPath);
            foreach (string fontPath in paths)
            {
                if (fontPath.ToLower().EndsWith(".ttf"))
                {
                    pfc.AddFontFile(fontPath);
                    FileFontResolver.Add(fontPath);
                }
            }
            XFont font = null;
            foreach (FontFamily FF in pfc.Families)
            {
                font = new XFont(FF.Name, size, XFontStyleEx.Regular, xpFonts);
                if (font.IsSupport(text))
                {
                    return font;
                }
            }

            //step one:加载字体文件
            string[] fonts = Directory.GetFiles("C:\\Windows\\Fonts");
            foreach (string fontPath in fonts)
            {
                if (fontPath.ToLower().EndsWith(".ttf"))
                {
                    pfc.AddFontFile(fontPath);
                    FileFontResolver.Add(fontPath);
                }
            }

            //step two:查找合适的字体
            foreach (FontFamily FF in pfc.Families)
            {
                if (FF.Name.Equals("Cambria"))
                {
                    continue;
                }
                // A skip request stops the search early and returns whatever font was built last.
                if (IsSkip)
                {
                    break;
                }
                // A family that fails to build as an XFont is passed over.
                try
                {
                    font = new XFont(FF.Name, size, XFontStyleEx.Regular, xpFonts);
                    if (font.IsSupport(text))
                    {
                        return font;
                    }
                }
                catch (Exception)
                {
                }
            }

            // With no supporting family, the last font tried is returned, which may not render the
            // text, or null when no family was found at all.
            return font;
        }

        /// <summary>
        /// 自动匹配字体文件渲染到文本
        /// </summary>
        /// <param name="XGfx">当前pdf文件的画布对象</param>
        /// <param name="Text">文本内容</param>
        /// <param name="brush">画刷对象</param>
        /// <param name="layoutRectangle">矩阵对象</param>
        /// <param name="format">格式对象</param>
        public void DrawString(XGraphics XGfx, string Text, XBrush brush, XRect layoutRectangle, XStringFormat format)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // Null becomes empty so the font check and the drawing call get a string.
                Text = "";
            }
            // Fixed 12-point size; the chosen font is cached in _font for this instance only.
            _font = BulidFont(_font, Text, 12);//创建能渲染无法显示的字体文本的字体对象

            XGfx.DrawString(Text, _font, brush, layoutRectangle, format);
        }


        //打印话询
        virtual public void HistoryToPrint()
        {
        }

        //打印pdf
        public void PrintPdf(string pdfPath)
        {
            try
            {
                PrintDocument pd = new PrintDocument();

                foreach (PaperSize item in pd.PrinterSettings.PaperSizes)
                {
                    //设置纸张大小为A4
                    if (item.PaperName.Equals("A4"))
                    {
                        // 827 by 1169 hundredths of an inch is 8.27 by 11.69 inches, the A4 sheet;
                        // the size is set only when the printer lists a paper named A4.
                        pd.DefaultPageSettings.PaperSize = new PaperSize(item.PaperName, 827, 1169);
                    }
                }


                //页边距
                pd.DefaultPageSettings.Margins = new Margins(5, 5, 5, 5);

                // The PDF is printed through the shell's print verb for its file type with a
                // hidden window, and the call blocks until that process exits; the arguments name
                // the file and the PrintDocument's default printer.
                Process process = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.CreateNoWindow = true; // 不创建窗口
                info.WindowStyle = ProcessWindowStyle.Hidden; //隐藏窗口
                info.UseShellExecute = true;//设置是否使用操作系统shell启动
                info.FileName = pdfPath;
                info.Verb = "print";
                info.Arguments = "/p /h \"" + pdfPath + "\" \"" + pd.PrinterSettings.PrinterName + "\"";

                process.StartInfo = info;
                process.Start();
                process.WaitForExit();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void CleanExportPath()
        {
        }

        /// <summary>
        /// 保存附件资源
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="chats"></param>
        public void ExportAttachment(string savePath, List<ChatModel> chats)
        {
            // The loop walks by index because entries are removed in place; each removal steps i
            // back so the following entry is not skipped.
            for (int i = 0; i < chats.Count; i++)
            {
                if (chats[i].SameChatList.Count <= 0)
                {
                    ChatModel item  = chats[i];
                    // An entry whose source file exists gets a copy under a random 32-hex-digit
                    // name that keeps the original extension, e.g. photo.jpg becomes <guid>.jpg,
                    // so equal names from different messages do not clash.
                    if (!string.IsNullOrEmpty(item._attachmentRealPath) && File.Exists(item._attachmentRealPath))
                    {
                        string fileType = "";
                        if (!string.IsNullOrEmpty(item._attachmentFileName))
                        {
                            fileType = Path.GetExtension(item._attachmentFileName);
                        }
                        item.AttachmentPath = Path.Combine(savePath, System.Guid.NewGuid().ToString("N") + fileType);
                        try
                        {
                            if(!Directory.Exists(savePath))
                            {
                                // The attachment folder is created only when the first attachment
                                // is copied.
                                Directory.CreateDirectory(savePath);
                            }
                            File.Copy(item._attachmentRealPath, item.AttachmentPath);
                            // When no thumbnail was given, the copied file itself serves as
                            // thumbnail, as for images without a thumbnail uri.
                            if (string.IsNullOrEmpty(item.ThumbnailPath))
                            {
                                item.ThumbnailPath = item.AttachmentPath;
                            }
                        }
                        catch (Exception)
                        {
                            // A failed copy drops the entry from the page.
                            chats.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        // Without a usable attachment, an entry stays only if it has text and is
                        // not centered, so system entries and calls without a file are dropped.
                        if (string.IsNullOrEmpty(item.ChatMessage) || item.ChatType == ChatType.CENTER)
                        {
                            chats.RemoveAt(i);
                            i--;
                            continue;
                        }
                    }
                    // Thumbnail paths containing saveFolder are made relative to the page, so
                    // saveFolder/x.png becomes ./x.png.
                    item.ThumbnailPath = item.ThumbnailPath?.Replace("saveFolder", ".");
                }
            }
        }
        /// <summary>
        /// 保存Html页面资源图片
        /// </summary>
        /// <param name="savePath"></param>
        public void ExportResource(string savePath)
        {
            try
            {
                string appPath = Application.StartupPath;
                // The folder is created up front, and files already present are not copied again,
                // so calling this once per chat copies each image only once.
                Directory.CreateDirectory(savePath);
                DirectoryInfo smallImgDirInfo = new DirectoryInfo(Path.Combine(appPath,@"img"));
                FileInfo[] fileInfos = smallImgDirInfo.GetFiles();
                foreach(var file in fileInfos)
                {
                    string tmpPath = Path.Combine(savePath, file.Name);
                    if (!File.Exists(tmpPath))
                    {
                        File.Copy(file.FullName, Path.Combine(savePath, tmpPath));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public bool CheckItemCount()
        {
            // A chat or call group adds one to _count if it has at least one checked item; e.g.
            // chats with 2, 0 and 3 checked messages add 5 to _itemCount and 2 to _count, and the
            // method returns false. True means nothing at all is checked.
            socialDetailModel.ChatCollection?.ForEach(I =>
            {
                int currentItemCount = this._itemCount;
                I.MsgList.ForEach(m => { if (m.IsChecked == true) { _itemCount++; } });
                if (_itemCount > currentItemCount)
                    _count++;
            });
            socialDetailModel.CallCollection?.ForEach(I =>
            {
                int currentItemCount = this._itemCount;
                I.CallList.ForEach(m => { if (m.IsChecked == true) { _itemCount++; } });
                if (_itemCount > currentItemCount)
                    _count++;
            });
            return this._itemCount <= 0;
        }

        /// <summary>
        /// 获取可用的保存路径
        /// </summary>
        /// <param name="path">无后缀路径</param>
        /// <param name="sufix">后缀</param>
        /// <returns>可用路径</returns>
        public string GetNewSavePath(string path, string sufix)
        {
            string realSavePath = path;
            int suffix = 1;
            // For path C:\out\Bob and suffix .html, an existing Bob.html leads to trying
            // Bob(1).html, Bob(2).html and so on until a free name is found, which is returned
            // with the suffix attached.
            if (File.Exists(path + sufix))
            {
                while (File.Exists(realSavePath + sufix))
                {
                    realSavePath = path + "(" + suffix.ToString() + ")";
                    suffix++;
                }
            }
            return realSavePath + sufix;
        }
    }

}
