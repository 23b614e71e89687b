using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Project.Enums.Data;
using Service.Export.ExportService;
using Service.Export.Model.SocailModel;
using Utilities.AppTool;

namespace Service.Export.Tool.ChatHistoryExport
{
    /// <summary>
    /// Writes each chat to its own PDF file: the title, then one line per message with its date,
    /// direction and text (or the attachment's file name).
    /// </summary>
    public class ChatHistoryToPDF : HistoryExport
    {
        private DataCategory _dataCategory;

        public ChatHistoryToPDF()
        {
        }

        public ChatHistoryToPDF(DataCategory dataCategory)
        {
            this._dataCategory = dataCategory;
        }

        public override void HistoryToExport()
        {
            base.HistoryToExport();
            if (this._savePath == null)
            {
                _savePath = ExportBase.GetExportPath(_dataCategory);
            }
            Directory.CreateDirectory(_savePath);
            _count = socialDetailModel.ChatCollection.Count;
            foreach (SocialChatModel chat in socialDetailModel.ChatCollection)
            {
                CheckThread();
                if (IsSkip)
                {
                    ResultDataManager.Instance.Record(TransmissionType.Export, EnumTransferResult.Skip, chat);
                    continue;
                }
                if (stopFlag)
                    break;
                var doc = new PdfDocument();
                doc.Info.Title = chat.ChatTitle;
                var page = doc.AddPage();
                var gfx = XGraphics.FromPdfPage(page);
                DrawString(gfx, chat.ChatTitle, XBrushes.Black, new XRect(48, 20, page.Width - 96, 30), XStringFormats.Center);
                double offset = 60;
                foreach (SocialMsgModel msg in chat.MsgList)
                {
                    if (offset > page.Height - 50)
                    {
                        page = doc.AddPage();
                        gfx = XGraphics.FromPdfPage(page);
                        offset = 20;
                    }
                    string text = string.IsNullOrEmpty(msg.AttachUri) ? msg.MsgText : Path.GetFileName(msg.AttachUri);
                    DrawString(gfx, msg.MsgDateStr + "  " + (msg.IsSend ? "Sent" : "Read"), XBrushes.Gray, new XRect(48, offset, page.Width - 96, 20), XStringFormats.CenterLeft);
                    DrawString(gfx, text, XBrushes.Black, new XRect(48, offset + 20, page.Width - 96, 20), XStringFormats.CenterLeft);
                    gfx.DrawLine(XPens.LightGray, new XPoint(48, offset + 45), new XPoint(page.Width - 48, offset + 45));
                    offset += 50;
                }
                doc.Save(GetNewSavePath(Path.Combine(_savePath, string.Join("_", (chat.ChatTitle ?? "").Split(Path.GetInvalidFileNameChars()))), ".pdf"));
                _index++;
                ProgressValueEvent();
            }
        }
    }
}
