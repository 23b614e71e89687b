/*
 * Exports one social chat history to PDF by handing it to ChatHistoryToPDF. That helper's progress
 * callback is forwarded as name and progress events. Pause and skip requests are forwarded to the
 * helper while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Service.Export.Model;
using Utilities.ThreadOperation;
using  Service.Export.Tool.ChatHistoryExport;

namespace Service.Export.ExportFormat.ExportPDF
{
    class EPDFChat : EFormatBase
    {
        /// <summary>
        /// Null until StartExport runs, which is why the thread overrides use ?. before forwarding.
        /// </summary>
        ChatHistoryToPDF toHtml;
        public override void StartExport<T>(List<T> data, string savePath)
        {
            // Only the first message model's SocialData is exported. Any further models in the
            // list are ignored.
            var eData = data?.OfType<EMessageModel>().ToList();
            if (eData == null || !eData.Any()) return;


            toHtml = new ChatHistoryToPDF();
            toHtml.socialDetailModel = eData.First().SocialData;
            toHtml._savePath = savePath;

            toHtml._progressValueEvent += ToHtml__progressValueEvent;
            toHtml.HistoryToExport();

            // Set after HistoryToExport returns, to the number of messages across all chats of
            // that SocialData. TotalCount is not set here.
            SuccessCount = eData.First().SocialData.ChatCollection.Sum(p => p.MsgList.Count);
            
        }
        private void ToHtml__progressValueEvent(string msg, double progress)
        {
            OnExportNameEvent(msg);
            OnExportProgressEvent(progress);
        }

        public override void OnCurretnThreadSkiped(ThreadHandle handle)
        {
            // The helper is told first so it stops its own work, then the base records the skip.
            toHtml?.SkipThread(handle);
            base.OnCurretnThreadSkiped(handle);
        }

        public override void OnThreadPaused()
        {
            toHtml?.PauseThread();
            base.OnThreadPaused();
        }
    }
}
