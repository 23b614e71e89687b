/*
 * Uploads a local file to Google Photos in three stages. A start request returns a resumable
 * session URL in a response header. The file then goes to that URL in sequential 256 KiB chunks,
 * the last one marked finalize. A batchCreate call turns the token from the final reply into a
 * media item. MulUpload is the entry point, and one ProgressData object is changed and passed to
 * onProgress at each stage. A failed HTTP step sets failed and returns null, but nothing here
 * catches exceptions, so file or network errors reach the caller.
 */
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.Model;
using Core.BasicHttpLib.imp;
using Core.Google.Data.Model;
using Core.Google.Data.Model.photo;
using Core.Google.Data.DriveApi.ICommon;
using Core.Google.Data.DriveApi.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Core.Google.Data.Model.photo
{
    public partial class GooglePhotoUpload : IUpload
    {
        /// <summary>
        /// 262,144 bytes; every chunk but the last is exactly this size, and the offset grows by it
        /// after each accepted chunk.
        /// </summary>
        private const int ChunkSize = 256 * 1024;
        /// <summary>
        /// Gets the session URL, then reports waiting before checking it, so on failure the caller
        /// sees waiting, then failed, and gets null.
        /// </summary>
        public async Task<ItemMetaData> MulUpload(CloudUserAuth auth, UploadRequest uploadRequest, Action<ProgressData> onProgress)
        {
            string uploadUrl = await GetUploadUrl(auth, uploadRequest);

            var progressData = new ProgressData();
            progressData.TotalSize = uploadRequest.FileSize;
            progressData.TaskId = uploadRequest.TaskId;
            progressData.State = TaskState.waiting;
            onProgress?.Invoke(progressData);

            if (string.IsNullOrEmpty(uploadUrl))
            {
                System.Diagnostics.Trace.TraceInformation("Photo To Google Get Upload URL Fail.");
                progressData.State = TaskState.failed;
                onProgress?.Invoke(progressData);
                return null;
            }

            return await Upload(auth, uploadRequest, uploadUrl, progressData, onProgress);
        }

        /// <summary>
        /// Sends the start command with the file name and raw byte size. It returns the session URL
        /// from the X-Goog-Upload-URL response header, or null for any status other than 200 or a
        /// missing header.
        /// </summary>
        private async Task<string> GetUploadUrl(CloudUserAuth auth, UploadRequest uploadRequest)
        {
            /// <url>
            ///https://photoslibrary.googleapis.com/v1/uploads
            ///</url>
            IHttpCURD httpCURD = new calriVioHttpCURD();
            HttpReqData httpReqData = new HttpReqData();
            httpReqData.Url = GoogleServer.Url("https://photoslibrary.googleapis.com/v1/uploads");
            var httpHeaders = new Dictionary<string, string>();
            httpHeaders.Add("X-Goog-Upload-Command", "start");
            httpHeaders.Add("X-Goog-Upload-File-Name", uploadRequest.FileName);
            httpHeaders.Add("X-Goog-Upload-Protocol", "resumable");
            httpHeaders.Add("X-Goog-Upload-Raw-Size", uploadRequest.FileSize.ToString());
            httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
            httpReqData.Headers = httpHeaders;
            HttpRespData httpRespData = await httpCURD.Post(httpReqData);
                                    
            if (httpRespData.HttpStatusCode == HttpStatusCode.OK &&
                httpRespData.Headers != null &&
                httpRespData.Headers.ContainsKey("X-Goog-Upload-URL"))
            {
                return httpRespData.Headers["X-Goog-Upload-URL"];
            }
            return null;
        }

        private async Task<ItemMetaData> Upload(CloudUserAuth auth,
                UploadRequest uploadRequest,
                string uploadUrl,
                ProgressData progressData,
                Action<ProgressData> onProgress)
        {
            IHttpCURD httpCURD = new calriVioHttpCURD();
            // The loop below treats the last index of this count as the final, possibly shorter
            // chunk.
            var numChunks = CalculateBlockNumbers.GetBlockNumber(uploadRequest.FileSize, ChunkSize);
            byte[] bufferByte = null;
            // The shared buffer is needed only for non-final chunks, and those exist only when
            // there is more than one chunk.
            if(numChunks > 1)
            {
                bufferByte = new byte[ChunkSize];
            }
            // Final chunk size: for a 600,000-byte file, 600,000 % 262,144 = 75,712. For exactly
            // 524,288 bytes the remainder is 0, so the final chunk is a full 262,144.
            var lastChunkSize = (int)(uploadRequest.FileSize % ChunkSize);
            lastChunkSize = lastChunkSize == 0 ? ChunkSize : lastChunkSize;
            long offset = 0;
            using (FileStream fs = new FileStream(uploadRequest.Path, FileMode.Open, FileAccess.Read))
            {
                for (int blockIndex = 0; blockIndex < numChunks; blockIndex++)
                {
                    // The final chunk is read into a buffer of its exact size and sent with
                    // finalize; both outcomes of this branch return, so the loop never runs past
                    // it.
                    if (blockIndex == numChunks - 1)
                    {
                        var lastBuffer = new byte[lastChunkSize];
                        fs.Read(lastBuffer, 0, lastChunkSize);
                        
                        HttpRespData httpRespData = await uploadBlock(httpCURD,
                            uploadUrl,
                            offset,
                            lastBuffer,
                            true);
                        if (httpRespData.HttpStatusCode != HttpStatusCode.OK)
                        {
                            System.Diagnostics.Trace.TraceInformation("Photo To Google Upload Chunk Fail. HttpCode: " + (int)httpRespData.HttpStatusCode);
                            progressData.State = TaskState.failed;
                            onProgress?.Invoke(progressData);
                            return null;
                        }
                        offset = offset + lastChunkSize;
                        // The finalize reply's body is passed on as the upload token. Succeed and
                        // the full offset are reported after this call whatever it returns, so a
                        // null here still reaches the caller as null.
                        var itemMetaData = await CreateMediaItem(httpCURD, auth, httpRespData.Body);
                        
                        progressData.Received = offset;
                        progressData.State = TaskState.succeed;
                        onProgress?.Invoke(progressData);
                        return itemMetaData;
                    }
                    else
                    {
                        // The same buffer is refilled for each full chunk; the await on
                        // uploadBlock finishes before the next read overwrites it.
                        fs.Read(bufferByte, 0, ChunkSize);
                        HttpRespData chunkRespData = await uploadBlock(httpCURD,
                            uploadUrl,
                            offset,
                            bufferByte,
                            false);
                        if (chunkRespData.HttpStatusCode != HttpStatusCode.OK)
                        {
                            System.Diagnostics.Trace.TraceInformation("Photo To Google Upload Chunk Fail. HttpCode: " + (int)chunkRespData.HttpStatusCode);
                            progressData.State = TaskState.failed;
                            onProgress?.Invoke(progressData);
                            return null;
                        }
                            
                        // Running is reported after each accepted full chunk, with Received equal
                        // to the bytes sent so far.
                        offset = offset + ChunkSize;
                        progressData.Received = offset;
                        progressData.State = TaskState.running;
                        onProgress?.Invoke(progressData);
                    }
                }
            }
            // Reached only when the loop runs zero times; no progress is reported beyond waiting.
            return null;
        }
                
        /// <summary>
        /// Posts one chunk's bytes to the session URL. The headers carry the upload command, with
        /// finalize added for the last chunk, and the byte offset where the chunk starts. The
        /// caller checks the status.
        /// </summary>
        private async Task<HttpRespData> uploadBlock(IHttpCURD httpCURD,
            string uploadUrl,
            long offset,
            byte[] bytes,
            bool final)
        {
            HttpReqData httpReqData = new HttpReqData();
            httpReqData.Url = uploadUrl;
            var httpHeaders = new Dictionary<string, string>();
            if (final)
            {
                httpHeaders.Add("X-Goog-Upload-Command", "upload, finalize");
            }
            else
            {
                httpHeaders.Add("X-Goog-Upload-Command", "upload");
            }
            httpHeaders.Add("X-Goog-Upload-Offset", offset.ToString());
                    
            httpReqData.Headers = httpHeaders;
            httpReqData.Bytes = bytes;

            return await httpCURD.PostBytes(httpReqData);
        }

        /// <summary>
        /// Registers the uploaded bytes through batchCreate, with one entry carrying an empty
        /// description and the given token. On 200 it maps the first result's media item into
        /// ItemMetaData, then makes one more request, a HEAD to the product URL, to fill Size.
        /// Other statuses are traced and give null.
        /// </summary>
        private async Task<ItemMetaData> CreateMediaItem(IHttpCURD httpCURD, CloudUserAuth auth, string uploadToken)
        {
            HttpReqData httpReqData = new HttpReqData();
            httpReqData.Url = GoogleServer.Url("https://photoslibrary.googleapis.com/v1/mediaItems:batchCreate");
            var httpHeaders = new Dictionary<string, string>();
            httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
            httpReqData.Headers = httpHeaders;
            var createReqData = new GooglePhotoCreateMediaReqData();
            createReqData.newMediaItems = new List<NewMediaItemsItem>();
            var item = new NewMediaItemsItem();
            item.description = "";
            item.simpleMediaItem = new SimpleMediaItem()
            {
                uploadToken = uploadToken
            };
            createReqData.newMediaItems.Add(item);
            httpReqData.Body = JsonConvert.SerializeObject(createReqData);
            var httpRespData = await httpCURD.Post(httpReqData);
            if (httpRespData.HttpStatusCode == HttpStatusCode.OK)
            {
                var creaeteRespData = JsonConvert.DeserializeObject<GooglePhotoCreateMediaRespData>(httpRespData.Body);
                if (creaeteRespData != null)
                {
                    var itemMetaData = new ItemMetaData();
                    // Only the first result is read, matching the single entry sent.
                    var mediaItem = creaeteRespData.newMediaItemResults[0].mediaItem;
                    itemMetaData.DownloadUrl = mediaItem.productUrl;
                    itemMetaData.Id = mediaItem.id;
                    itemMetaData.MimeType = mediaItem.mimeType;
                    itemMetaData.Name = mediaItem.filename;
                    itemMetaData.CreateTime = mediaItem.mediaMetadata.creationTime;
                    itemMetaData.Size = UrlFileSize.GetSizeByHttpHeadRequest(itemMetaData.DownloadUrl);
                    return itemMetaData;
                }
            }
            else
            {
                System.Diagnostics.Trace.TraceInformation("Photo To Google CreateMediaItem Fail. HttpCode: " + (int)httpRespData.HttpStatusCode);
            }
            return null;
        }
    }
}
