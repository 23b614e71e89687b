/*
 * Contract for exporting a list of file models into a directory while raising progress events.
 */
using System.Collections.Generic;

namespace Service.Export.Interface
{
    public interface IFileExportService
    {
        event Project.Events.TransferProgressEvent.TransferProgressValueHandle ProgressValueEvent;
        bool Export(List<Model.EFileModel> fileDatas, string saveDir);
    }
}
