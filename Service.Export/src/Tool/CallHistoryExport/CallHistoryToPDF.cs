/*
 * Renders each call group as its own PDF file using PdfSharp. The three fields hold the current
 * document, page and graphics context, which are shared between methods. CreateGroupPdfDocument
 * must run first for each group, AddSocialCallList then draws rows and opens new pages as needed,
 * and SavePdfDocument writes the file. Every group and every call in it is drawn; no IsChecked
 * filter is applied. HistoryToPrint reuses the export to produce PDFs in a fresh folder and sends
 * each one to the printer.
 */
using Project.Enums.SocialApp;
using Resource.Utilities;
using Service.Export.Model.SocailModel;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Printing;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using Utilities.Config;

namespace Service.Export.Tool.CallHistoryExport
{
    public class CallHistoryToPDF : HistoryExport
    {
        /// <summary>
        /// Replaced for each group by CreateGroupPdfDocument. _pdfPage and _pdfGfx are replaced
        /// together whenever AddSocialCallList starts a new page.
        /// </summary>
        PdfDocument _pdfDoc;
        XGraphics _pdfGfx;
        PdfPage _pdfPage;
        public CallHistoryToPDF(string savePath)
        {
            this._savePath = savePath;
        }
        public CallHistoryToPDF()
        {

        }
        public override void HistoryToExport()
        {
            base.HistoryToExport();
            if (this.socialDetailModel.CallCollection == null)
            {
                return;
            }
            
            if (this._savePath == null)
            {
                _savePath = this._savePath = ExportService.ExportBase.GetExportPath(Project.Enums.Data.DataCategory.CallLog);
            }
            // Counts all groups. The loop below raises a progress event once for each call but
            // advances _index once for each group.
            _count = this.socialDetailModel.CallCollection.Count();

            foreach (var item in this.socialDetailModel.CallCollection)
            {
                CreateGroupPdfDocument(item);
                if (item.CallList != null)
                {
                    // If stopFlag is set, every file under _savePath, including subfolders, is
                    // deleted before this group's rows are drawn.
                    if (stopFlag)
                    {
                        string[] files = Directory.GetFiles(_savePath, "*.*", SearchOption.AllDirectories);
                        foreach (var file in files)
                        {
                            File.Delete(file);
                        }
                    }

                    // The row counter restarts for each group because each group begins a new
                    // document.
                    int index = 0;
                    foreach (var callInfoItem in item.CallList)
                    {
                        this.AddSocialCallList(callInfoItem, ref index);
                        base.ProgressValueEvent();
                    }
                }
                _index++;
                // On stop, the current group's document is dropped unsaved. Files saved earlier
                // are left for CleanExportPath below.
                if (stopFlag)
                {
                    break;
                }
                SavePdfDocument(_savePath, item.CallTitle);
            }
            if (stopFlag)
            {
                CleanExportPath();
            }
        }

        /// <summary>
        /// 创建pdf
        /// </summary>
        /// <param name="CallGroup"></param>
        private void CreateGroupPdfDocument(SocialCallGroupModel CallGroup)
        {
            // 创建一个新的PDF文件
            _pdfDoc = new PdfSharp.Pdf.PdfDocument();
            _pdfDoc.Info.Title = "Call History";

            // 添加新的PDF页
            _pdfPage = _pdfDoc.AddPage();

            // 创建一个图形对象可以将东西绘制到PDF中
            _pdfGfx = PdfSharp.Drawing.XGraphics.FromPdfPage(_pdfPage);

            XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.Unicode);


            int width = 300;
            int height = 30;
            int roundeWidth = 20;
            // Centres a 300x30 rounded box at y=20. Worked example: on a 595pt-wide A4 page its
            // left edge is at (595-300)/2 = 147.5. The group title is then drawn centred inside
            // it.
            _pdfGfx.DrawRoundedRectangle(XBrushes.LightGray, ((_pdfPage.Width - width) / 2), 20, width, height, roundeWidth, roundeWidth);

            DrawString(_pdfGfx, CallGroup.CallTitle, XBrushes.Black,
                             new XRect((_pdfPage.Width - width) / 2, 20, width, height), XStringFormats.Center);
        }
        /// <summary>
        /// 保存pdf
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="title"></param>
        private void SavePdfDocument(string savePath, string title)
        {
            try
            {

                // An empty path skips saving silently. The file name joins the folder and the
                // sanitized title with a backslash. The catch rethrows unchanged, so save errors
                // reach the caller.
                if (!string.IsNullOrEmpty(savePath))
                {
                    savePath = GetNewSavePath(savePath + "\\" + GetFileNameFromTitle(title), ".pdf");
                    _pdfDoc.Save(savePath);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Replaces each character that is invalid in a file name with '_'. Null or empty titles
        /// are returned unchanged.
        /// </summary>
        private static string GetFileNameFromTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
                return title;
            foreach (char c in Path.GetInvalidFileNameChars())
                title = title.Replace(c, '_');
            return title;
        }
        /// <summary>
        /// 添加手机备份内容到pdf
        /// </summary>
        /// <param name="socialCall"></param>
        /// <param name="index"></param>
        private void AddSocialCallList(SocialCallModel socialCall, ref int index)
        {
            // The counter is incremented before use, so the first row on the first page sits at
            // offset 100, below the title box. Worked example for an 842pt-high page: (842-50)/50
            // = 15.84, so rows 1-15 fit. Row 16 opens a new page, resets the counter to 0, and
            // draws at offset 50, because no title box is drawn on later pages.
            index += 1;
            if (index > ((_pdfPage.Height - 50) / 50))
            {
                _pdfPage = _pdfDoc.AddPage();
                _pdfGfx = PdfSharp.Drawing.XGraphics.FromPdfPage(_pdfPage);
                index = 0;
            }
            int offset = 50 * index + 50;

            this.AddPhoneImg(offset, socialCall.CallType);
            this.AddPhoneNumber(offset, socialCall.PhoneNumber, socialCall.CallType);
            this.AddCallDate(offset, socialCall.DatetimeStr);
            this.AddBottomLine(offset + 25);
        }

        /// <summary>
        /// 添加电话号码
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="text"></param>
        /// <param name="callEnum"></param>
        private void AddPhoneNumber(int offset, string text, CallEnum callEnum)
        {
            XBrush brush = XBrushes.Black;
            // Rejected and missed calls print their number in red; all other types print in black.
            if (callEnum == CallEnum.Rejeted || callEnum == CallEnum.Missed)
            {
                brush = XBrushes.Red;
            }
            DrawString(_pdfGfx, text, brush,
                         new XRect(80, offset, 450, 20),
                         XStringFormats.CenterLeft);
        }
        /// <summary>
        ///  通话日期
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="text"></param>
        private void AddCallDate(int offset, string text)
        {
            DrawString(_pdfGfx, text, XBrushes.Black,
                             new XRect(48, offset, 450, 20), XStringFormats.CenterRight);
        }
        /// <summary>
        /// 添加底部边线
        /// </summary>
        /// <param name="offset"></param>
        private void AddBottomLine(int offset)
        {
            _pdfGfx.DrawLine(XPens.LightGray, new XPoint(48, offset), new XPoint(550, offset));
        }
        /// <summary>
        /// 添加电话手机备份图标
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="callEnum"></param>
        private void AddPhoneImg(int offset, CallEnum callEnum)
        {
            string src = string.Empty;
            // Any call type not listed falls back to the incoming-call icon.
            switch (callEnum)
            {
                case CallEnum.InComing:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_CallLogType_InComing");
                        break;
                    }
                case CallEnum.Dialled:
                case CallEnum.Connected:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_CallLogType_OutGoing");
                        break;
                    }
                case CallEnum.OutGoing:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_mediaCallOut");
                        break;
                    }
                case CallEnum.Incoming:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_CallLogType_InComing");
                        break;
                    }
                case CallEnum.Voicemail:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_CallLogType_InComing");
                        break;
                    }
                case CallEnum.Missed:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_noPhone");
                        break;
                    }
                case CallEnum.Rejeted:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_mediaCallNo");
                        break;
                    }
                default:
                    {
                        src = ResourceManager.GetStringFromImageSource("IMG_CallLogType_InComing");
                        break;
                    }
            }

            // Resolving the resource stream happens outside the try block, so a bad URI or missing
            // resource throws to the caller. Only image decoding and drawing failures are
            // swallowed, and those leave the row without an icon.
            System.IO.Stream twitterLogoStream = System.Windows.Application.GetResourceStream(new Uri(src)).Stream;
            try
            {
                var img = PdfSharp.Drawing.XImage.FromStream(twitterLogoStream);
                _pdfGfx.DrawImage(img, new XRect(60, offset, 12, 12));
            }
            catch (Exception)
            { }

        }
        public override void HistoryToPrint()
        {
            // Builds a new folder from the configured custom export path, then "Call", then a
            // timestamp down to the second, so each print run exports into its own folder.
            this._savePath = Path.Combine(ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.System, CSecondNodeKey.Export_CustomSavePath), "Call", DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
            this.HistoryToExport();
            this.ExportComleteEvent(true);
            using (PrintDialog printDialog = new PrintDialog())
            {
                printDialog.PrinterSettings = new PrinterSettings();
                printDialog.AllowSelection = true;
                printDialog.AllowSomePages = true;
                // Every file found under the folder, including subfolders, is printed only if the
                // user confirms the dialog. If the user cancels, the exported PDFs stay on disk.
                if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] files = Directory.GetFiles(this._savePath, "*.*", SearchOption.AllDirectories);
                    foreach (var file in files)
                    {
                        PrintPdf(file);
                    }
                }
            }
        }
    }
}
