using Core.Trash.Clear.Models;
using Core.Json;
using System;
using System.Diagnostics;
using WebSocket4Net;

namespace Core.Trash.Clear
{
    public class ScanTrash
    {

        /// <summary>
        /// 扫描系统中的垃圾文件进度通知
        /// </summary>
        public event Action<TrashModel> ScanProgress;

        /// <summary>
        /// 扫描完成通知
        /// </summary>
        public event Action ScanComplete;


        WebSocket websocket;


        string[] fileTypes;



        public ScanTrash(string cleanSocket, string[] fileTypes)
        {
            websocket = new WebSocket(string.Format("ws://{0}", cleanSocket));
            websocket.Opened += Websocket_Opened;
            websocket.Error += Websocket_Error;
            websocket.Closed += Websocket_Closed;
            websocket.MessageReceived += Websocket_MessageReceived;
            this.fileTypes = fileTypes;
        }


        /// <summary>
        /// Returns true when Open does not throw; the scan itself runs later through the event
        /// handlers.
        /// </summary>
        public bool StartScan()
        {

            try
            {
                websocket.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void Websocket_Error(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
        {
            Trace.TraceInformation(e.Exception.Message);
        }

        private void Websocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message == "I'm ready")
            {
                // Example: fileTypes {"log","tmp"} produces
                // {"task":"start","type":"cache","fileTypes":["log","tmp"]}.
                websocket.Send("{\"task\":\"start\",\"type\":\"cache\",\"fileTypes\":" + JsonConvert.SerializeObject(fileTypes) + "}");
            }
            else if (e.Message == "Scan Success")
            {
                websocket.Send("close");
            }
            else
            {
                // Every message other than the two control strings is parsed as one file record.
                TrashModel trashModel = JsonConvert.DeserializeObject<TrashModel>(e.Message);
                ScanProgress?.Invoke(trashModel);
            }

        }

        private void Websocket_Closed(object sender, EventArgs e)
        {
            Trace.TraceInformation("Websocket Closed");
            // Raised whenever the socket reports closed, including when it closes before "Scan
            // Success" arrives.
            ScanComplete?.Invoke();
        }

        private void Websocket_Opened(object sender, EventArgs e)
        {
            websocket.Send("ready");
        } 
    }
}
