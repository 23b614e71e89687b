/*
 * Uploads local files over HTTP in two styles. In the block-by-block style, each chunk of the file
 * goes out as its own HttpReqNetClient request. In the multipart/form-data style, the whole file
 * is streamed into one HttpWebRequest body between a preamble of form parts and a closing
 * boundary. The block methods refill one shared UnfixedHeadInfo before every block and hand it to
 * a caller callback, while an UploadProceed flag lets a response callback stop the loop. The
 * multipart methods open the body through TryConnect and ReallyConnect, which set method, length,
 * headers and content type first, and read the server reply only after the whole body is written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Core.BasicHttpLib;
using HttpResponse = Core.BasicHttpLib.HttpResponse;
using Utilities;
using Utilities.AppTool;

namespace Core.Http
{
    /// <summary>
    /// 文件上传
    /// </summary>
    public class UploadFileUtil
    {
        /// <summary>
        ///
        ///局部文件上传
        /// </summary>
        /// <param name="uploadEntity">上传的实体</param>
        /// <param name="option">0：logon或删除 1：更改 2:获取</param>
        /// <param name="fixedHeader">固定head</param>
        /// <param name="unfixed">动态head</param>
        /// <returns></returns>
        public async Task<bool> UploadFile(UploadEntity uploadEntity, IDictionary<string, string> fixedHeader, Action<HttpReqNetClient, UnfixedHeadInfo, byte[]> unfixed, Action<double, long, double, string> process, int option = 0, Action<HttpResponse, UploadProceed> response = null)
        {
            // Chunked upload: each block is sent as its own request carrying fixed headers plus
            // whatever the unfixed callback sets. Returns false on cancel, on a block with no
            // response, on a response handler that clears Proceed, or on any exception.
            string url = uploadEntity.Url;
            // The block loop reads only the file on disk, so FileSize serves just for block counts
            // and percentages; the file should actually have that many bytes for progress to reach
            // 100.
            long fileSize = uploadEntity.FileSize;
            int chunkSize = uploadEntity.ChunkSize;
            string srcPath = uploadEntity.SourcePath;
            // Block count rounds up: FileSize 2,500,000 and ChunkSize 1,048,576 give 2.38, so 3
            // blocks, the last carrying 402,848 bytes.
            int numChunks = (int)Math.Ceiling((double)fileSize / (double)chunkSize);
            long offset = 0;
            string taskId = uploadEntity.TaskId;
            // One UnfixedHeadInfo is reused for every block; FileSize is set once here and the
            // other fields are overwritten per block, so the callback always sees the current
            // block's values.
            UnfixedHeadInfo headinfo = new UnfixedHeadInfo { FileSize = fileSize };
            // A null or empty Method falls back to POST.
            var method = string.IsNullOrEmpty(uploadEntity.Method) ? "POST" : uploadEntity.Method;
            // Proceed starts true through its field initializer; it is both the loop switch and
            // the method's return value.
            UploadProceed uploadProceed = new UploadProceed();
            try
            {
                // FileShare.ReadWrite lets the file be opened even while other handles have it
                // open for writing.
                using (var fs = new FileStream(srcPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    int bytesRead;
                    int numChunk = 1;
                    // One buffer is reused for every read; Read returns 0 at end of file, which
                    // ends the loop, so an empty file sends nothing and the method returns true.
                    var bytes = new byte[chunkSize];
                    while ((bytesRead = fs.Read(bytes, 0, chunkSize)) > 0)
                    {
                        // Cancellation is checked before each block is built, so a request already
                        // sent completes and only the next block is stopped; the result is then
                        // false.
                        if (uploadEntity.CancelToken.IsCancellationRequested||!uploadProceed.Proceed)
                        {
                            uploadProceed.Proceed = false;
                            break;
                        }

                        // A fresh client is built for each block; once NewUrl in the shared head
                        // info is non-empty, it replaces the entity's Url for this and every later
                        // request.
                        HttpReqNetClient reqClient = new HttpReqNetClient(string.IsNullOrEmpty(headinfo.NewUrl) ? uploadEntity.Url : headinfo.NewUrl, method);

                        if (fixedHeader != null)
                        {
                            foreach (var key in fixedHeader.Keys)
                            {
                                // The same fixed headers are added to every block's request.
                                reqClient.AddHead(key, fixedHeader[key]);
                            }
                        }


                        // Offset is the byte position of this block in the file, the sum of the
                        // sizes of the blocks already accepted; IsAdd is set true for every block.
                        headinfo.Offset = offset;
                        headinfo.IsAdd = true;
                        headinfo.BlockSize = bytesRead;
                        headinfo.NumChunk = numChunk;
                        headinfo.NumChunks = numChunks;

                        byte[] sendBytes = null;

                        // A short read, normally the last block, is copied into an exact-size
                        // array so the body carries no leftover bytes from the previous block:
                        // 402,848 bytes read into a 1,048,576-byte buffer become a 402,848-byte
                        // array.
                        if (bytesRead != chunkSize)
                        {
                            sendBytes = new byte[bytesRead];
                            Array.Copy(bytes, sendBytes, bytesRead);
                        }
                        else
                        {
                            // A full block sends the shared buffer itself, which the next Read
                            // overwrites, so callbacks must not rely on its contents after this
                            // iteration.
                            sendBytes = bytes;
                        }


                        // The callback runs after the fixed headers and head info are set and
                        // before the send, so it can add headers based on this block's position
                        // and bytes.
                        unfixed?.Invoke(reqClient, headinfo, sendBytes);

                        // The stopwatch times only the request itself, not the file read or the
                        // callbacks.
                        Stopwatch watch = new Stopwatch();
                        watch.Start();

                        long lenMB = chunkSize / (1024 * 1024);
                        lenMB = lenMB < 1 ? 1 : lenMB;



                        // The request call is synchronous and the method contains no await, so the
                        // whole upload runs on the caller's thread before the returned task
                        // completes.
                        var responseContent = reqClient.GetHttpResponse(sendBytes);
                        watch.Stop();
                        // A null response ends the loop as a failure, since the rest of the file
                        // is not sent.
                        if (null == responseContent)
                        {
                            uploadProceed.Proceed = false;
                            break;
                        }
                        // The response callback can inspect each reply and set Proceed false; the
                        // loop then stops before offset and progress account for this block.
                        response?.Invoke(responseContent, uploadProceed);
                        if(!uploadProceed.Proceed)
                        {
                            break;
                        }

                        // Offset advances only after a block's reply was accepted.
                        offset += bytesRead;

                        // Dividing by 1000.0 keeps fractions of a second, so a 500 ms request
                        // gives 0.5.
                        double elapsedSecs = watch.ElapsedMilliseconds / 1000.0;



                        // Percentage of this file sent: after 2 of the 3 blocks in the example
                        // above, 2,097,152 / 2,500,000 * 100 = 83.886.
                        double process1 = offset / (double)fileSize * 100;


                        double speed = 0.00;

                        if (elapsedSecs > 0)
                        {
                            // bytesRead / 1024 is integer division, giving whole KiB, then divided
                            // by seconds for KiB/s: 1,048,576 bytes in 0.5 s gives 1024 / 0.5 =
                            // 2048. A request timed at 0 ms leaves speed 0.
                            speed = (bytesRead / 1024 / elapsedSecs);
                        }



                        // The block number is 1-based and advances only after an accepted block,
                        // matching NumChunk in the head info.
                        numChunk++;
                        // Progress receives the percentage, the file's total size, the speed and
                        // the task id after every accepted block.
                        process?.Invoke(process1, fileSize, speed, taskId);


                    }
                }



            }
            catch (Exception)
            {
                // Any exception, whether from opening the file, sending or a callback, is
                // swallowed and reported as false.
                uploadProceed.Proceed = false;

            }

            return uploadProceed.Proceed;
        }

        /// <summary>
        ///
        ///局部文件上传
        /// </summary>
        /// <param name="uploadEntity">上传的实体</param>
        /// <param name="option">0：logon或删除 1：更改 2:获取</param>
        /// <param name="fixedHeader">固定head</param>
        /// <param name="unfixed">动态head</param>
        /// <returns></returns>
        public async Task<bool> UploadFilelist(UploadEntity uploadEntity, IDictionary<string, string> fixedHeader, long loadsize, Action<HttpReqNetClient, UnfixedHeadInfo, byte[]> unfixed, Action<double, long, double, string> process, int option = 0, Action<HttpResponse, UploadProceed> response = null)
        {
            string url = uploadEntity.Url;
            long fileSize = uploadEntity.FileSize;
            // Totalsize is the size of the whole batch and is the denominator for progress;
            // loadsize is the number of bytes earlier files already sent, passed by value so the
            // caller's variable does not change.
            long fileSizes = uploadEntity.Totalsize;
            int chunkSize = uploadEntity.ChunkSize;
            string srcPath = uploadEntity.SourcePath;
            int numChunks = (int)Math.Ceiling((double)fileSize / (double)chunkSize);
            long offset = 0;
            string taskId = uploadEntity.TaskId;
            UnfixedHeadInfo headinfo = new UnfixedHeadInfo { FileSize = fileSize };
            var method = string.IsNullOrEmpty(uploadEntity.Method) ? "POST" : uploadEntity.Method;
            try
            {
                using (var fs = new FileStream(srcPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    int bytesRead;
                    int numChunk = 1;
                    var bytes = new byte[chunkSize];
                    // Here the flag lives inside the using block, so an exception bypasses it and
                    // the method returns false at the end.
                    UploadProceed uploadProceed = new UploadProceed();
                    while ((bytesRead = fs.Read(bytes, 0, chunkSize)) > 0)
                    {
                        if (uploadEntity.CancelToken.IsCancellationRequested || !uploadProceed.Proceed)
                        { 
                            uploadProceed.Proceed = false; 
                            break; 
                        }

                        HttpReqNetClient reqClient = new HttpReqNetClient(string.IsNullOrEmpty(headinfo.NewUrl) ? uploadEntity.Url : headinfo.NewUrl, method);

                        if (fixedHeader != null)
                        {
                            foreach (var key in fixedHeader.Keys)
                            {
                                reqClient.AddHead(key, fixedHeader[key]);
                            }
                        }


                        headinfo.Offset = offset;
                        headinfo.IsAdd = true;
                        headinfo.BlockSize = bytesRead;
                        headinfo.NumChunk = numChunk;
                        headinfo.NumChunks = numChunks;

                        byte[] sendBytes = null;

                        if (bytesRead != chunkSize)
                        {
                            sendBytes = new byte[bytesRead];
                            Array.Copy(bytes, sendBytes, bytesRead);
                        }
                        else
                        {
                            sendBytes = bytes;
                        }


                        unfixed?.Invoke(reqClient, headinfo, sendBytes);

                        Stopwatch watch = new Stopwatch();
                        watch.Start();

                        long lenMB = chunkSize / (1024 * 1024);
                        lenMB = lenMB < 1 ? 1 : lenMB;



                        var responseContent = reqClient.GetHttpResponse(sendBytes);
                        watch.Stop();

                        // A null response ends the loop as a failure, so no later block is sent
                        // after the missing one.
                        if(responseContent != null)
                        {
                            response?.Invoke(responseContent, uploadProceed);
                            if (!uploadProceed.Proceed)
                            {
                                break;
                            }

                            offset += bytesRead;
                            // Batch progress: entering with loadsize 5,000,000 against Totalsize
                            // 10,000,000, one 1,048,576-byte block gives 6,048,576 / 10,000,000 *
                            // 100 = 60.48576.
                            loadsize += bytesRead;
                            // ElapsedMilliseconds / 1000 is long division, giving whole seconds,
                            // so any block sent in under a second reports speed 0.
                            var elapsedSecs = watch.ElapsedMilliseconds / 1000;



                            double process1 = loadsize / (double)fileSizes * 100;


                            double speed = 0.00;

                            if (elapsedSecs > 0)
                            {
                                // Both divisions are integer here: 1,048,576 bytes in 2,500 ms
                                // gives 1024 / 2 = 512.
                                speed = (bytesRead / 1024 / elapsedSecs);
                            }



                            numChunk++;
                            // The size handed to progress is the batch total rather than this
                            // file's size.
                            process?.Invoke(process1, fileSizes, speed, taskId);
                        }
                        else
                        {
                            uploadProceed.Proceed = false;
                            break;
                        }
                        



                    }
                    // Returns the flag after the loop; an empty file never enters the loop and
                    // returns true.
                    return uploadProceed.Proceed;
                }



            }
            catch (Exception)
            {
            }
            // Reached only when an exception was caught.
            return false;
            
        }

        /// <summary>
        /// 多文件表单上传
        /// </summary>
        /// <returns>最后一个服务器响应内容</returns>
        public async Task<string> UploadFilelist(List<ImportRequestEntity> imports, Action<bool, int, int> TransferSuccessEvent, Action<double> ProgressEvent, Action<string> SingleTransferItemEvent, Action<int, object> FailedDataEvent, TaskModel task)
        {
            // sResult holds the body of the last reply that was read and is returned at the end;
            // it stays empty if no reply was read.
            var sResult = "";
            int iIndex = 0;
            long totalSize = 0;
            long currentTotalSize = 0;
            // Progress denominator for the whole list: only files that exist add their length, so
            // a missing file contributes nothing.
            foreach (var item in imports)
            {
                if (File.Exists(item.sourceUrl))
                {
                    var fi = new FileInfo(item.sourceUrl);
                    totalSize += fi.Length;
                }
            }

            foreach (var item in imports)
            {
                var url = item.requestUrl;
                var fileName = "";
                try
                {
                    // The bare file name is used for the header, the form part and every result
                    // record.
                    fileName = Path.GetFileName(item.sourceUrl);
                    SingleTransferItemEvent?.Invoke(fileName);

                    if (File.Exists(item.sourceUrl))
                    {
                        // An existing zero-length file is recorded as ErrorNoFile and skipped; a
                        // missing file is not caught here but fails when opened below and is
                        // recorded by the outer catch.
                        if (new FileInfo(item.sourceUrl).Length == 0)
                        {
                            FailedDataEvent?.Invoke(task.TransferDataType, item.sourceUrl);
                            ResultDataManager.Instance.Record(TransmissionType.UploadFileByPathUrl, EnumTransferResult.ErrorNoFile, Path.GetFileName(fileName));
                            continue;
                        }
                    }

                    // While the task is suspended, WaitOne blocks this thread until the handle is
                    // signaled; the check runs once per file, before its request is created.
                    if (task.AutoReset != null)  //空闲自动传输暂停
                    {
                        if (task.IsSuspend)
                        {
                            task.AutoReset.WaitOne();
                        }
                    }
                    ///跳过或取消
                    if (task.IsSkip || task.cts.IsCancellationRequested)
                    {
                        FailedDataEvent?.Invoke(task.TransferDataType, item.sourceUrl);
                        ResultDataManager.Instance.Record(TransmissionType.UploadFileByPathUrl, EnumTransferResult.Cancel, Path.GetFileName(fileName));
                        continue;
                    }

                    var request = (HttpWebRequest)WebRequest.Create(url);
                    // Twenty seconds, in milliseconds, for the synchronous GetResponse call below.
                    request.Timeout = 20000;
                    // The name is URL-encoded so it fits in a header: "a b.txt" becomes "a+b.txt".
                    request.Headers.Add("filename", RequestUrlEncode(fileName));

                    using (var fs = new FileStream(item.sourceUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        var fileSize = fs.Length;
                        Guid guid = Guid.NewGuid();
                        // A new GUID per file serves as the multipart boundary.
                        string boundary = guid.ToString();
                        Dictionary<string, string> attributes = new Dictionary<string, string>();
                        attributes = item.attributes;
                        StringBuilder builder = new StringBuilder();
                        // Each attribute becomes a form part placed before the file part.
                        if (attributes != null && attributes.Count > 0)
                        {
                            foreach (var key in attributes.Keys)
                            {
                                builder.Append(string.Format("--{0}\r\n", boundary));
                                builder.Append("Content-Disposition: form-data; name=\"" + key + "\"\r\n\r\n");
                                builder.Append(attributes[key] + "\r\n");
                            }
                        }

                        builder.Append(string.Format("--{0}\r\n", boundary));
                        builder.Append("Content-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\n");
                        // The file part is declared as UTF-8 text whatever the file holds.
                        builder.Append("Content-Type: text/plain; charset=utf-8\r\n\r\n");
                        var fileInfo = builder.ToString();
                        var bytes = Encoding.UTF8.GetBytes(fileInfo);

                        var endFileInfo = string.Format("\r\n--{0}--\r\n", boundary);
                        var endByte = Encoding.UTF8.GetBytes(endFileInfo);
                        // The exact body length is declared up front because ReallyConnect turns
                        // off write buffering: a 200-byte preamble, a 3,000,000-byte file and the
                        // 44-byte closing boundary give 3,000,244.
                        var length = bytes.Length + fileSize + endByte.Length;
                        long currentSize = 0;
                        // A null stream is reported as failed and the next file begins; disposing
                        // the stream at the end of the using block finishes the body.
                        using (var sendStream = await TryConnect(boundary, length, "POST", request, url))
                        {
                            if (sendStream == null)
                            {
                                FailedDataEvent?.Invoke(task.TransferDataType, item.sourceUrl);
                                continue;
                            }
                            sendStream.Write(bytes, 0, bytes.Length);
                            // The file is copied in 1 MiB reads.
                            int chunkSize = 1024 * 1024; //每块1.0M
                            var bytes1 = new byte[chunkSize];
                            int bytesRead = 0;
                            while ((bytesRead = fs.Read(bytes1, 0, chunkSize)) > 0)
                            {
                                sendStream.Write(bytes1, 0, bytesRead);
                                currentSize += bytesRead;
                                currentTotalSize += bytesRead;
                                // Progress across the whole list, rounded to two decimals before
                                // scaling, so it moves in whole-percent steps: 1,234,567 of
                                // 4,000,000 is 0.30864, rounded to 0.31, reported as about 31.
                                var process = Math.Round((double)currentTotalSize / totalSize, 2) * 100;
                                ProgressEvent?.Invoke(process);
                                // Stopping mid-file leaves currentSize short of fileSize, so the
                                // file also takes the failure branch after the reply.
                                if (task.IsSkip || task.cts.IsCancellationRequested)
                                {
                                    ResultDataManager.Instance.Record(TransmissionType.UploadFileByPathUrl, EnumTransferResult.Cancel, Path.GetFileName(fileName));
                                    FailedDataEvent?.Invoke(task.TransferDataType, item.sourceUrl);
                                    break;
                                }
                            }
                            // The closing boundary is written even after an early stop.
                            sendStream.Write(endByte, 0, endByte.Length);
                        }

                        bool replied = false;
                        if (request != null)
                        {
                            // An error status or a reply that cannot be read raises an exception
                            // here, which leaves replied false.
                            try
                            {
                                // An error status or a reply that cannot be read leaves replied
                                // false, so the file counts as failed below.
                                WebResponse webResponse = request.GetResponse();
                                using (var sr = new StreamReader(webResponse.GetResponseStream()))
                                {
                                    sResult = sr.ReadToEnd();
                                }
                                webResponse.Close();
                                replied = true;
                            }
                            catch (Exception)
                            {
                            }
                        }


                        // Logs bytes written against file length to the console for each file.
                        Console.WriteLine("currentSize:" + currentSize.ToString() + "===fileSize:" + fileSize.ToString());
                        // The file counts as sent only when every byte was written to the request
                        // stream and the server's reply was read.
                        if (currentSize == fileSize && replied)
                        {
                            // Success is reported as (true, 1, list count) and failure as (false,
                            // 0, list count), one call per file that reached this point.
                            iIndex++;
                            TransferSuccessEvent?.Invoke(true, 1, imports.Count);
                        }
                        else
                        {
                            FailedDataEvent?.Invoke(task.TransferDataType, item.sourceUrl);
                            ResultDataManager.Instance.Record(TransmissionType.UploadFileByPathUrl, EnumTransferResult.ExceptionFail, fileName);
                            TransferSuccessEvent?.Invoke(false, 0, imports.Count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception for one file is recorded with the exception, and the loop
                    // moves on to the next file.
                    FailedDataEvent?.Invoke(task.TransferDataType, item.sourceUrl);
                    ResultDataManager.Instance.Record(TransmissionType.UploadFileByPathUrl, EnumTransferResult.Exception, fileName, ex);
                }
            }
            return sResult;
        }

        /// <summary>
        /// Windows .NET系统提供 HttpWebRequest/HttpWebResponse方式的文件上传的功能与方式
        /// </summary>
        /// <param name="accessToken">文件服务器提供的认证</param>
        /// <param name="attributes">文件服务器附加检验的参数（如，文件MD5验证等）</param>
        /// <param name="syncFileEntity">上传的文件信息</param>
        public async Task<bool> FormUploadAsync(string accessToken, Dictionary<string, string> attributes, UploadEntity syncFileEntity, Action<double, long, double, string> process, Action<string> response)
        {
            var url = syncFileEntity.Url;
            var fileUrl = syncFileEntity.SourcePath;
            var fileSize = syncFileEntity.FileSize;
            int chunkSize = syncFileEntity.ChunkSize;
            var method = string.IsNullOrEmpty(syncFileEntity.Method) ? "POST" : syncFileEntity.Method;
            var taskId = syncFileEntity.TaskId;
            bool result = false;
            // The request is created before the try so the reply can be read from it after the
            // body is written.
            var request = (HttpWebRequest)WebRequest.Create(url);

            byte[] endBytes;
            Stream sendStream;
            try
            {
                var boundary = Guid.NewGuid().ToString();
                var builder = new StringBuilder();
                // Each attribute part carries its own text/plain Content-Type; the file part that
                // follows names SourceName and has no Content-Type.
                if (attributes != null && attributes.Count > 0)
                {
                    // Each attribute is a part of its own, opened by the boundary.
                    foreach (var key in attributes.Keys)
                    {
                        builder.Append(string.Format("--{0}\r\n", boundary));
                        builder.Append("Content-Type: text/plain; charset=utf-8\r\n");
                        builder.Append("Content-Disposition: form-data; name=\"" + key + "\"\r\n\r\n");
                        builder.Append(attributes[key] + "\r\n");
                    }
                }

                builder.Append(string.Format("--{0}\r\n", boundary));
                builder.Append("Content-Disposition: form-data; name=\"file\"; filename=\"" + syncFileEntity.SourceName +
                               "\"\r\n\r\n");
                var fileInfo = builder.ToString();
                var startBytes = Encoding.UTF8.GetBytes(fileInfo);

                var endFileInfo = string.Format("\r\n--{0}--\r\n", boundary);
                endBytes = Encoding.UTF8.GetBytes(endFileInfo);

                int numChunks = (int)Math.Ceiling((double)fileSize / (double)chunkSize);
                long offset = 0;
                // The declared length uses FileSize, not the file on disk, so the file must hold
                // exactly FileSize bytes for the body to match it.
                var length = startBytes.Length + syncFileEntity.FileSize + endBytes.Length;

                using (var fs = new FileStream(fileUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The access token becomes a Bearer Authorization header in ReallyConnect.
                    using (sendStream = await TryConnect(boundary, length, method, request, accessToken))
                    {
                        await sendStream.WriteAsync(startBytes, 0, startBytes.Length);

                        var bytes = new byte[chunkSize];
                        int size = 0;
                        while ((size = fs.Read(bytes, 0, chunkSize)) > 0)
                        {
                            // result turns true once at least one block is read; an empty file
                            // leaves it false, so no reply is read and false is returned.
                            result = true;
                            // Cancellation stops further blocks, and the closing boundary is then
                            // written after the blocks already sent.
                            if (syncFileEntity.CancelToken.IsCancellationRequested)
                            {
                                break;
                            }
                            byte[] sendBytes = null;
                            if (size != chunkSize)
                            {
                                sendBytes = new byte[size];
                                Array.Copy(bytes, sendBytes, size);
                            }
                            else
                            {
                                sendBytes = bytes;
                            }
                            var watch = new Stopwatch();
                            watch.Start();
                            long lenMB = chunkSize / (1024 * 1024);
                            lenMB = lenMB < 1 ? 1 : lenMB;
                            // The stopwatch times only this write into the request stream.
                            await sendStream.WriteAsync(sendBytes, 0, sendBytes.Length);
                            watch.Stop();


                            offset += sendBytes.Length;

                            // Long division gives whole seconds, so writes under a second report
                            // speed 0.
                            var elapsedSecs = watch.ElapsedMilliseconds / 1000;

                            double process1 = offset / (double)fileSize * 100;

                            double speed = 0.00;

                            if (elapsedSecs > 0)
                            {
                                speed = (size / 1024 / elapsedSecs);
                            }

                            process?.Invoke(process1, fileSize, speed, taskId);
                        }

                        await sendStream.WriteAsync(endBytes, 0, endBytes.Length);
                    }
                }


            }
            catch (Exception)
            {
                // On any exception the reply is not read and false is returned.
                result = false;
            }

            // Awaiting a completed task just yields result.
            var re= await Task.FromResult(result);



            if (re)
            {
                if (request != null)
                {
                    // The reply is read outside the try, so an HTTP error status raised by
                    // GetResponseAsync as a WebException reaches the caller instead of becoming
                    // false.
                    using (WebResponse webResponse = await request.GetResponseAsync())
                    {

                        using (sendStream = webResponse.GetResponseStream())
                        {
                            // Only what one ReadAsync returns, at most 16 MiB, is decoded and
                            // passed on; a body longer than that first read is not read further.
                            byte[] bytes = new byte[1024 * 1024 * 16];
                            int read = await sendStream.ReadAsync(bytes, 0, bytes.Length);


                            string body = Encoding.UTF8.GetString(bytes, 0, read);

                            // The body is decoded as UTF-8 and handed to the response callback.
                            response.Invoke(body);
                        }
                
                    }
                }

            }

            return re;


        }
        /// <summary>
        /// Windows .NET系统提供 HttpWebRequest/HttpWebResponse方式的文件上传的功能与方式
        /// </summary>
        /// <param name="accessToken">文件服务器提供的认证</param>
        /// <param name="attributes">文件服务器附加检验的参数（如，文件MD5验证等）</param>
        /// <param name="syncFileEntity">上传的文件信息</param>
        public async Task<bool> FormUploadAsynclist(string accessToken, Dictionary<string, string> attributes, UploadEntity syncFileEntity,long loadsize, Action<double, long, double, string> process, Action<string> response)
        {
            var url = syncFileEntity.Url;
            var fileUrl = syncFileEntity.SourcePath;
            var fileSize = syncFileEntity.FileSize;
            // Totalsize is the batch total used as the progress denominator; loadsize is bytes
            // already sent by earlier files and is a local copy.
            var fileSizes = syncFileEntity.Totalsize;
            int chunkSize = syncFileEntity.ChunkSize;
            var method = string.IsNullOrEmpty(syncFileEntity.Method) ? "POST" : syncFileEntity.Method;
            var taskId = syncFileEntity.TaskId;
            bool result = false;
            var request = (HttpWebRequest)WebRequest.Create(url);

            byte[] endBytes;
            Stream sendStream;
            try
            {
                var boundary = Guid.NewGuid().ToString();
                var builder = new StringBuilder();
                if (attributes != null && attributes.Count > 0)
                {
                    // Each attribute is a part of its own, opened by the boundary.
                    foreach (var key in attributes.Keys)
                    {
                        builder.Append(string.Format("--{0}\r\n", boundary));
                        builder.Append("Content-Type: text/plain; charset=utf-8\r\n");
                        builder.Append("Content-Disposition: form-data; name=\"" + key + "\"\r\n\r\n");
                        builder.Append(attributes[key] + "\r\n");
                    }
                }

                builder.Append(string.Format("--{0}\r\n", boundary));
                builder.Append("Content-Disposition: form-data; name=\"file\"; filename=\"" + syncFileEntity.SourceName +
                               "\"\r\n\r\n");
                var fileInfo = builder.ToString();
                var startBytes = Encoding.UTF8.GetBytes(fileInfo);

                var endFileInfo = string.Format("\r\n--{0}--\r\n", boundary);
                endBytes = Encoding.UTF8.GetBytes(endFileInfo);

                int numChunks = (int)Math.Ceiling((double)fileSize / (double)chunkSize);
                long offset = 0;
                var length = startBytes.Length + syncFileEntity.FileSize + endBytes.Length;

                using (var fs = new FileStream(fileUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (sendStream = await TryConnect(boundary, length, method, request, accessToken))
                    {
                        await sendStream.WriteAsync(startBytes, 0, startBytes.Length);

                        var bytes = new byte[chunkSize];
                        int size = 0;
                        while ((size = fs.Read(bytes, 0, chunkSize)) > 0)
                        {
                            result = true;
                            if (syncFileEntity.CancelToken.IsCancellationRequested)
                            {
                                break;
                            }
                            byte[] sendBytes = null;
                            if (size != chunkSize)
                            {
                                sendBytes = new byte[size];
                                Array.Copy(bytes, sendBytes, size);
                            }
                            else
                            {
                                sendBytes = bytes;
                            }
                            var watch = new Stopwatch();
                            watch.Start();
                            long lenMB = chunkSize / (1024 * 1024);
                            lenMB = lenMB < 1 ? 1 : lenMB;
                            await sendStream.WriteAsync(sendBytes, 0, sendBytes.Length);
                            watch.Stop();


                            offset += sendBytes.Length;
                            loadsize += sendBytes.Length;
                            // Dividing by 1000.0 keeps fractions of a second here.
                            var elapsedSecs = watch.ElapsedMilliseconds / 1000.0;

                            // Batch percentage: entering with loadsize 5,000,000 against Totalsize
                            // 10,000,000, a 1,048,576-byte block gives 60.48576.
                            double process1 = loadsize / (double)fileSizes * 100;

                            double speed = 0.00;

                            if (elapsedSecs > 0)
                            {
                                // size / 1024 is integer KiB, then divided by real seconds:
                                // 1,048,576 bytes in 0.8 s gives 1024 / 0.8 = 1280.
                                speed = (size / 1024 / elapsedSecs);
                            }

                            // The percentage is against the batch total, while the size passed is
                            // this file's FileSize.
                            process?.Invoke(process1, fileSize, speed, taskId);
                        }

                        await sendStream.WriteAsync(endBytes, 0, endBytes.Length);
                    }
                }


            }
            catch (Exception)
            {
                result = false;
            }

            var re = await Task.FromResult(result);



            if (re)
            {
                if (request != null)
                {
                    // As in FormUploadAsync, an error status here propagates to the caller and
                    // only the first read of the body is passed on.
                    using (WebResponse webResponse = await request.GetResponseAsync())
                    {

                        using (sendStream = webResponse.GetResponseStream())
                        {
                            byte[] bytes = new byte[1024 * 1024 * 16];
                            int read = await sendStream.ReadAsync(bytes, 0, bytes.Length);


                            string body = Encoding.UTF8.GetString(bytes, 0, read);

                            response.Invoke(body);
                        }

                    }
                }

            }

            return re;


        }


        /// <summary>
        /// The loop runs exactly once; a stream returned there ends the method. After any exception
        /// it disposes what it has and blocks the thread for one second, then makes a final
        /// ReallyConnect attempt outside any try, so at most two attempts are made and the second
        /// one's exception reaches the caller.
        /// </summary>
        private async Task<Stream> TryConnect(String boundary, long contentLength, String method,HttpWebRequest request,string accessToken)
        {
            Stream sendStream = null;
            for (int tryCount = 1, i = 0; i < tryCount; i++)
            {
                try
                {
                    sendStream =await ReallyConnect(boundary, contentLength, method, request, accessToken);
                    if (sendStream != null)
                    {
                        return sendStream;
                    }
                }
                catch (WebException)
                {
                    if (sendStream != null)
                    {
                        sendStream.Dispose();
                        sendStream = null;
                    }
                    // Thread.Sleep blocks the calling thread instead of awaiting.
                    Thread.Sleep(1000 * tryCount);
                }
                catch (Exception)
                {
                    if (sendStream != null)
                    {
                        sendStream.Dispose();
                        sendStream = null;
                    }
                    Thread.Sleep(1000 * tryCount);
                }
            }

            if (sendStream == null)
            {
                // The retry reuses the same request object, so ReallyConnect's header additions
                // run on it a second time.
                sendStream =await  ReallyConnect(boundary, contentLength, method, request, accessToken);
            }
            return sendStream;
        }

        /// <summary>
        /// Sets method, length, headers and content type before opening the body stream, because
        /// HttpWebRequest accepts these settings only before the request has started.
        /// </summary>
        private async Task<Stream> ReallyConnect(string boundary, long contentLength, string method, HttpWebRequest request, string accessToken)
        {
            request.Method = method;
            request.ContentLength = contentLength;
            request.Headers.Add("Authorization", string.Format("Bearer {0}", accessToken));
            request.Headers.Add("Accept-Encoding", "gzip, deflate");
            // With buffering off, the body goes straight to the network, so ContentLength must be
            // set and the bytes written must match it.
            request.AllowWriteStreamBuffering = false;
            // The boundary declared here must be the same one that separates the parts written
            // into the body.
            request.ContentType = string.Format("multipart/form-data; boundary=\"{0}\"", boundary);
            Stream sendStream =await request.GetRequestStreamAsync();
            return sendStream;
        }


        /// <summary>
        /// Null stays null; anything else is URL-encoded, so "a b.txt" becomes "a+b.txt".
        /// </summary>
        protected string RequestUrlEncode(string url)
        {
            if (url == null)
            {
                return null;
            }

            return HttpUtility.UrlEncode(url);
        }
    }
    /// <summary>
    /// A flag shared between an upload loop and its response callback: it starts true, and the
    /// callback or the loop sets it false to stop. The public field and the property read and write
    /// the same value.
    /// </summary>
    public class UploadProceed
    {
        public bool _proceed = true;
        public bool Proceed { get=> _proceed; set=>_proceed= value; }
    }
}
