/*
 * Provides a lazily created shared instance that resolves the configured export folder, optionally
 * under a subfolder, checks free disk space when asked, and hands back a usable directory path.
 */
using System;
using System.Windows.Forms;
using Project.Enums.SocialApp;
using Utilities.Config;

using Utilities.FileOperation;
using Project.Enums.Data;
using Utilities.Disk;
using Utilities.Extensions;

namespace Service.Export.Tool
{
    public class ExportTool
    {
        private static ExportTool _exportTool = null;
        private static Object _lockInit = new Object();
        public static ExportTool Instance
        {
            get
            {
                // The lock makes concurrent first reads create only one instance.
                lock (_lockInit)
                {
                    if (_exportTool == null)
                    {
                        _exportTool = new ExportTool();
                    }
                    return _exportTool;
                }
            }
        }

        /// <summary>
        /// 获取导出路径
        /// </summary>
        /// <param name="folderName">文件夹名称，为空则导出到根目录</param>
        /// <param name="needSize">需要的空间大小，小于0则会忽略空间判断</param>
        /// <returns>所导出的地址：磁盘空间不足 返回-100</returns>
        public string GetExportPath(string folderName = "", long needSize = -1)
        {
            string exportPath = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.ExportLocation, CSecondNodeKey.ExportPath);

            if (!string.IsNullOrEmpty(folderName))
            {
                exportPath = exportPath.Combine(folderName);
            }
            // A zero or negative size skips the space check; when free space on the target is
            // smaller than needed, the string -100 is returned instead of a path, so callers must
            // compare against it before using the result.
            if (needSize > 0)
            {
                var availableSpace = DiskTool.GetHardDiskFreeSpace(exportPath);
                if (needSize > availableSpace) return "-100";
            }
            exportPath=DirectoryTool.GetAvailablePath(exportPath, true);
            
            return exportPath;
        }
    }
}
