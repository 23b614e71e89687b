/*
 * Exports one social chat history as text by passing it to ChatHistoryToTxt, which does the
 * writing. Its progress callback is relayed as name and progress events. Pause and skip requests
 * are passed on to that helper while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Service.Export.Model;
using Service.Export.Enums;

using Utilities.Config;
using Service.Export.Tool.ChatHistoryExport;
using Utilities.ThreadOperation;

namespace Service.Export.ExportFormat.ExportTxt
{
    class ETxtChat : EFormatBase
    {
        /// <summary>
        /// Assigned in StartExport, so the thread overrides guard with ?. for calls made before or
        /// without an export.
        /// </summary>
        ChatHistoryToTxt toHtml;
        public override void StartExport<T>(List<T> data, string savePath)
        {
            var eData = data?.OfType<EMessageModel>().ToList();
            // A null or empty list ends the export with no events and counts left unchanged.
            if (eData == null || !eData.Any()) return;

            toHtml = new ChatHistoryToTxt();
            toHtml.socialDetailModel = eData.First().SocialData;
            toHtml._savePath = savePath;
            
            toHtml._progressValueEvent += ToHtml__progressValueEvent;
            toHtml.HistoryToExport();
            // Only the first model's chats are counted, as only they were exported. This is the
            // total message count across those chats.
            SuccessCount = eData.First().SocialData.ChatCollection.Sum(p => p.MsgList.Count);
        }

        private void ToHtml__progressValueEvent(string msg, double progress)
        {
            OnExportNameEvent(msg);
            OnExportProgressEvent(progress);
        }

        public override void OnCurretnThreadSkiped(ThreadHandle handle)
        {
            // Forwarded before the base handles the skip, so the helper's running export is told
            // too.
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
