using Core.Trash.Clear.Models;
using Core.Json;
using System;
using System.Diagnostics;
using WebSocket4Net;

namespace Core.Trash.Clear
{
    public class ScanBigFile
    {

        /// <summary>
        /// 扫描系统中的大文件进度通知
        /// </summary>
        public event Action<TrashModel> ScanProgress;

        /// <summary>
        /// 扫描完成通知
        /// </summary>
        public event Action ScanComplete;


        WebSocket websocket;


        public long minsize;



        public ScanBigFile(string cleanSocket,long minsize)
        {
            websocket = new WebSocket(string.Format("ws://{0}", cleanSocket));
            websocket.Opened += Websocket_Opened;
            websocket.Error += Websocket_Error;
            websocket.Closed += Websocket_Closed;
            websocket.MessageReceived += Websocket_MessageReceived;
            this.minsize = minsize;
        }


        public bool StartScan()
        {

            try
            {
                // True here means only that Open did not throw; results and completion arrive
                // later through the event handlers.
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

            if(e.Message == "I'm ready")
            {
                // Example: minsize 1048576 produces
                // {"task":"start","type":"big","minsize":1048576}.
                websocket.Send("{\"task\":\"start\",\"type\":\"big\",\"minsize\":"+minsize+"}");
            }
            else if(e.Message == "Scan Success")
            {
                websocket.Send("close");
            }
            else
            {
                // Any message other than the two control strings is logged and treated as one file
                // record.
                Trace.TraceInformation(e.Message);
                TrashModel trashModel = JsonConvert.DeserializeObject<TrashModel>(e.Message);
                ScanProgress?.Invoke(trashModel);
            }
           
        }

        private void Websocket_Closed(object sender, EventArgs e)
        {
            Trace.TraceInformation("Websocket Closed");
            // Raised on every close, not only after "Scan Success", so subscribers also get it
            // when the connection ends early.
            ScanComplete?.Invoke();
        }

        private void Websocket_Opened(object sender, EventArgs e)
        {
            websocket.Send("ready");
        } 
    }
}
