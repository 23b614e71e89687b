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


            // No answer (the request failed, e.g. the phone is gone) and the replies "001" and "007"
            // count as failure; any other body is a successful delete.
            if (html == null || html == "001"|| html == "007")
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
