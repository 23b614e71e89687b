using Service.Export.Model;
using System.Collections.Generic;
using static Project.Events.TransferProgressEvent;

namespace Service.Export.Interface
{
    /// <summary>
    /// Entry point for exporting file data, with progress events and a way to skip the running
    /// thread.
    /// </summary>
    public interface IFileExportService
    {
        /// <summary>
        /// 进度接口
        /// </summary>
        event TransferProgressValueHandle ProgressValueEvent;

        /// <summary>
        /// 线程跳过
        /// </summary>
        void SkipThread();

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="fileDatas"></param>
        /// <param name="saveDir"></param>
        /// <returns></returns>
        bool Export(List<EFileModel> fileDatas, string saveDir);
    }
}
