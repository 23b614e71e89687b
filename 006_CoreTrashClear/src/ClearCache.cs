using Core.Trash.Clear.Models;
using Core.BasicHttpLib;
using Core.Json;
using System.Diagnostics;

namespace Core.Trash.Clear
{
    public class ClearCache
    {
        public string IpAndPort { get; set; }

        public ClearCache(string ipAndPort)
        {
            IpAndPort = ipAndPort;
        }



        /// <summary>
        /// 删除设备上的缓存文件
        /// </summary>
        /// <param name="path"></param>
        public bool StartClear(string path)
        {
            // The request always carries exactly one entry, whose fileId is the device path passed
            // in.
            DeleteFilesModel model=new DeleteFilesModel();
            model.delFileData = new System.Collections.Generic.List<DeleteFileModel>();
            DeleteFileModel file = new DeleteFileModel();
            file.fileId = path;
            model.delFileData.Add(file);

            string json = JsonConvert.SerializeObject(model);
            string url = string.Format("http://{0}/deletefile", IpAndPort);


            Trace.TraceInformation("Start Delete Cache File:" + path);

            //删除文件
            string html = new HttpReqNetClientExtend().RequestHttpData(url, 10000, "POST", json);


            // Only the replies "001" and "007" count as failure, so any other body, including an
            // empty one, is reported as a successful delete.
            if (html == "001"|| html == "007")
            {
                //删除失败
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
