/*
 * Hands chat export to ChatHistoryToHtml, relaying its progress messages as name and progress
 * events and passing skip and pause requests on to it.
 */
using Service.Export.Model;
using Service.Export.Model.SocailModel;
using Service.Export.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.ThreadOperation;

namespace Service.Export.ExportFormat.ExportHtml
{
    class EHtmlChat : EFormatBase
    {
        private ChatHistoryToHtml toHtml;

        /// <summary>
        /// 开始导出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="savePath"></param>
        public override void StartExport<T>(List<T> data, string savePath)
        {
            // Only the first message model's SocialData is exported, and an empty list returns
            // before any converter is created.
            var models = data.OfType<EMessageModel>().ToList();
            if (models == null || !models.Any())
                return;
            toHtml = new ChatHistoryToHtml();
            toHtml.socialDetailModel = models.First().SocialData;
            toHtml._savePath = savePath;
            toHtml._progressValueEvent += ToHtml__progressValueEvent;
            // SuccessCount is set once HistoryToExport returns, to the number of messages summed
            // over every chat in that SocialData.
            toHtml.HistoryToExport();
            SuccessCount = models.First().SocialData.ChatCollection.Sum(p => p.MsgList.Count);
        }

        private void ToHtml__progressValueEvent(string msg, double progress)
        {
            OnExportNameEvent(msg);
            OnExportProgressEvent(progress);
        }

        #region
        /// <summary>
        /// toHtml stays null until StartExport runs, so a skip before then reaches only the base
        /// handler. Otherwise the converter is told first, then the base.
        /// </summary>
        public override void OnCurretnThreadSkiped(Utilities.ThreadOperation.ThreadHandle handle)
        {
            toHtml?.SkipThread(handle, null);
            base.OnCurretnThreadSkiped(handle);
        }

        public override void OnThreadPaused()
        {
            toHtml?.PauseThread();
            base.OnThreadPaused();
        }
        #endregion

    }
}
