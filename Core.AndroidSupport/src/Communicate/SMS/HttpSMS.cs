/*
 * Moves SMS and MMS data between this program and an Android device over HTTP. Every endpoint is
 * built from an AdHttpRequestURLManager URL template and the device address given to the
 * constructor. Query pages through all threads with QueryList and keeps the result in Data. Import
 * later reads that Data in DistinctData to drop messages already on the device, then posts each
 * remaining thread. Delete, attachment upload and download, and the default-SMS-app calls are each
 * a single request. Results go out through the base class events, and most methods swallow
 * exceptions and return an empty or null value instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.AndroidSupport.Model;
using Core.AndroidSupport.Utility;
using Core.BasicHttpLib;
using Core.Android.Message;
using Core.Json;
using Core.AndroidSupport.Communicate.WhatsApp;

namespace Core.AndroidSupport.Communicate.SMS
{
    /// <summary>
    /// Device-side SMS channel built on BaseHttpCommunicate. The base class supplies the request
    /// helpers, the transfer events, Data, IsSkip and the _isOldApp and _isDistinct flags used
    /// below.
    /// </summary>
    public class HttpSMS : BaseHttpCommunicate
    {
        /// <summary>
        /// The address is only stored by the base class; each method below formats it into its URL
        /// as _requestIP.
        /// </summary>
        public HttpSMS(string requestIP)
            : base(requestIP)
        {

        }

        /// <summary>
        /// Expects a Dictionary&lt;string, int&gt; whose keys are "id:TYPE" with TYPE being THREAD,
        /// SMS or MMS, and whose values are item counts. It returns the raw reply, or "" when the
        /// input is empty, of another type, or anything throws.
        /// </summary>
        public override string Delete(object deleteObject)
        {
            string result = "";
            try
            {
                // A wrong argument type yields null here, which takes the same early return as an
                // empty dictionary.
                Dictionary<string, int> deleteList = deleteObject as Dictionary<string, int>;

                if (deleteList == null || deleteList.Count == 0)
                {
                    return result;
                }
                // The request body groups ids by kind; all three lists start empty so the
                // serialized body always carries every list.
                HttpDeleteSMSTrack node = new HttpDeleteSMSTrack();
                node.mms_ids = new List<string>();
                node.sms_ids = new List<string>();
                node.threads_ids = new List<string>();

                int totalCount = 0;
                foreach (var tmpdata in deleteList)
                {
                    totalCount = tmpdata.Value;
                    // For example, "42:SMS" splits into ["42", "SMS"] and adds "42" to sms_ids. A
                    // key with an extra colon, such as "4:2:SMS", has three parts and is ignored.
                    string[] ids = tmpdata.Key.Split(':');

                    if (tmpdata.Key.EndsWith(":THREAD"))
                    {
                        if (ids.Length == 2)
                        {
                            node.threads_ids.Add(ids[0]);
                        }
                    }
                    else if (tmpdata.Key.EndsWith(":SMS"))
                    {
                        if (ids.Length == 2)
                        {
                            node.sms_ids.Add(ids[0]);
                        }
                    }
                    else if (tmpdata.Key.EndsWith(":MMS"))
                    {
                        if (ids.Length == 2)
                        {
                            node.mms_ids.Add(ids[0]);
                        }
                    }
                }
                // The same track type is used in both directions: the reply is parsed back into it
                // to learn which ids were actually deleted.
                string nodelist = JsonConvert.SerializeObject(node);

                string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSDelURL, _requestIP);
                // POST with a 20-second timeout; the reply is kept as the method's return value.
                result = RequestHttpData(requestURL, 20000, "POST", nodelist, true);

                HttpDeleteSMSTrack nodeResult = JsonConvert.DeserializeObject<HttpDeleteSMSTrack>(result);

                // The count of deleted items is the sum of the dictionary values whose id appears
                // in the matching list of the reply. For example, {"7:THREAD":12, "42:SMS":1} with
                // only thread 7 confirmed gives 12.
                int sucessCount = 0;
                foreach (var tmpdata in deleteList)
                {
                    string[] ids = tmpdata.Key.Split(':');

                    if (tmpdata.Key.EndsWith(":THREAD"))
                    {
                        // List.Find returns null when the id is absent, so IsNullOrEmpty is the
                        // "not confirmed" test.
                        if (ids.Length == 2 && !string.IsNullOrEmpty(nodeResult.threads_ids.Find(p => p == ids[0])))
                        {
                            sucessCount += tmpdata.Value;
                        }
                    }
                    else if (tmpdata.Key.EndsWith(":SMS"))
                    {
                        if (ids.Length == 2 && !string.IsNullOrEmpty(nodeResult.sms_ids.Find(p => p == ids[0])))
                        {
                            sucessCount += tmpdata.Value;
                        }
                    }
                    else if (tmpdata.Key.EndsWith(":MMS"))
                    {
                        if (ids.Length == 2 && !string.IsNullOrEmpty(nodeResult.mms_ids.Find(p => p == ids[0])))
                        {
                            sucessCount += tmpdata.Value;
                        }
                    }
                }

                // Reports the whole delete as one success event carrying the confirmed count.
                this.OnSingleTransferSuccessEvent(true, sucessCount, totalCount);
            }
            catch (Exception)
            {
            }

            return result;
        }


        /// <summary>
        /// Delegates to the base EraseDeviceData with the SMS erase endpoint and returns its
        /// result.
        /// </summary>
        public override bool EraseDevice()
        {
            string URL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSEraseURL, _requestIP);
            bool isSuccess = EraseDeviceData(URL);
            return isSuccess;
        }        

        /// <summary>
        /// SMS export is not offered through this channel; callers always get
        /// NotSupportedException.
        /// </summary>
        public override string Export(string targetPath, object exportObject)
        {

            throw new NotSupportedException();
            
        }


        /// <summary>
        /// Expects a List&lt;HttpThreadsEntity&gt; and posts one thread per request. It returns ""
        /// for empty or wrong input and "0100" when deduplication leaves nothing to send. After any
        /// thread succeeds it returns "0000"; otherwise it returns the last raw reply.
        /// </summary>
        public override string Import(object importObject)
        {
            string result = "";
            List<HttpThreadsEntity> importObjectTmp = importObject as List<HttpThreadsEntity>;

            if (importObjectTmp == null || importObjectTmp.Count == 0)
            {
                return result;
            }

            // The index of the next thread to send, kept outside the try so the catch block can
            // report the remaining threads as failed.
            int i = 0;
            try
            {
                // Must run before the totals are counted, because it removes messages and whole
                // threads from importObjectTmp in place.
                DistinctData(importObjectTmp);

                if (importObjectTmp.Count == 0)
                {
                    result = "0100";
                    return result;
                }
                // Both totals are doubles so the progress division below is not integer division.
                double alreadyImportCount = 0;
                double totalCount = 0;

                importObjectTmp.ForEach(p =>
                {
                    if (p.smsList != null)
                    {
                        totalCount += p.smsList.Count;
                    }
                });

                foreach (HttpThreadsEntity tmpPhotoData in importObjectTmp)
                {
                    i++;

                    // Once skipping is requested or the device drops, every remaining thread is
                    // still reported as failed (code 10) instead of being silently left out.
                    if (IsSkip)
                    {
                        OnImportFailedEvent(10, tmpPhotoData);
                        continue;
                    }
                    if (DeviceIsDisConned())
                    {
                        OnImportFailedEvent(10, tmpPhotoData);
                        continue;
                    }

                    this.OnSingleTransferItemEvent(tmpPhotoData.threadsname);
                    // Each thread goes out as a whole JSON object in its own POST with a 10-second
                    // timeout.
                    string nodelist = JsonConvert.SerializeObject(tmpPhotoData);
                    string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSInsertURL, _requestIP);
                    string reply = RequestHttpData(requestURL, 10000, "POST", nodelist, true);
                    // Once any thread has succeeded, result stays "0000"; before that, each reply
                    // overwrites it.
                    if (result != "0000") result = reply;
                    HttpInsertSMSResultTrack node = JsonConvert.DeserializeObject<HttpInsertSMSResultTrack>(reply);

                    if (node != null && node.result)
                    {
                        result = "0000";
                        if (tmpPhotoData.smsList != null)
                        {
                            alreadyImportCount += tmpPhotoData.smsList.Count;
                            for (int j = 0; j < tmpPhotoData.smsList.Count; j++)
                            {
                                // Fires one event per message (count 1, thread size as total), so
                                // listeners count messages rather than threads.
                                this.OnSingleTransferSuccessEvent(true, 1, tmpPhotoData.smsList.Count);
                            }
                        }
                        else
                        {
                            this.OnSingleTransferSuccessEvent(false, 0, 0);
                        }

                    }
                    else
                    {
                        OnImportFailedEvent(10, tmpPhotoData);
                    }
                    // Progress is the share of messages sent so far. For example, 10 of 40
                    // messages gives 25.
                    OnTransferProgressEvent(alreadyImportCount / totalCount * 100);
                }
            }
            catch (Exception)
            {
                for (int j = i; j < importObjectTmp.Count; j++)
                {
                    OnImportFailedEvent(10, importObjectTmp[j]);
                }
            }


            return result;
        }

        /// <summary>
        /// Collects every thread on the device, stores the list in Data for a later Import's
        /// DistinctData, and returns it as T. It returns default(T) if anything throws.
        /// </summary>
        public override T Query<T>()
        {
            try
            {
                List<HttpThreadsEntity> httpthreadList = new List<HttpThreadsEntity>();

                    int offside = 0;
                    // Asks for 8 threads per page; the next offset comes from the reply rather
                    // than from adding 8.
                    int count = 8;
                    int start = 0;
                    HttpThreadsRoot postEntity = null;

                    do
                    {
                        start = offside;
                        postEntity = QueryList<HttpThreadsRoot>(null, start, count);
                        if (postEntity == null)
                        {
                            // A failed or empty page ends paging and keeps the threads collected
                            // so far.
                            break;
                        }
                        if (postEntity.list == null)
                        {
                            break;
                        }
                        offside = postEntity.start;
                        postEntity.list.ForEach(p => httpthreadList.Add(p));

                    }
                    while (postEntity.start != -1);

                    this.Data = httpthreadList;
                    return (T)Convert.ChangeType(httpthreadList, typeof(List<HttpThreadsEntity>));
            }
            catch (Exception)
            {


            }
            return default(T);
        }

        /// <summary>
        /// Fetches one page of threads by posting a start and count. Negative values give
        /// default(T). The reply is parsed as HttpThreadsRoot and converted to T.
        /// </summary>
        public override T QueryList<T>(string listId, int start, int count)
        {
                try
                {
                    if (start < 0 || count < 0)
                    {
                        return default(T);
                    }

                    Model.RequestModel.HttpPageRequestTrack node = new Model.RequestModel.HttpPageRequestTrack();
                    node.start = start;
                    node.count = count;
                    string nodelist = JsonConvert.SerializeObject(node);

                    if (string.IsNullOrEmpty(nodelist))
                    {
                        return default(T);
                    }
                    string result;
                    // The new list endpoint is tried first. A reply of "007" switches this
                    // instance to the old endpoint for good and retries, so later calls go
                    // straight to the old one.
                    while (true)
                    {
                        string requestURL = string.Format(_isOldApp ? AdHttpRequestURLManager.getInstance().requestSMSListURL : AdHttpRequestURLManager.getInstance().requestSMSListURL_New, _requestIP);
                        // The five-minute timeout allows for large message stores.
                        result = RequestHttpData(requestURL, 300000, "POST", nodelist, true);
                        if (!result.Equals("007"))
                        {
                            break;
                        }
                        _isOldApp = true;
                    }

                    // Old-endpoint replies are JSON as they stand; new-endpoint replies first pass
                    // through GetJsonFile before parsing.
                    return (T)Convert.ChangeType(JsonConvert.DeserializeObject<HttpThreadsRoot>((_isOldApp ? result : GetJsonFile(result))), typeof(T));
                }
                catch (Exception)
                {
                    return default(T);
                }
        }

        /// <summary>
        /// Cancelling a query is not supported by this channel.
        /// </summary>
        public override void StopQuery()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Downloads one message attachment by part id with a GET (60-second timeout); returns null
        /// on any failure.
        /// </summary>
        public byte[] GetMsgAttachment(string partId)
        {
            byte[] result = null;
            try
            {
                string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestDownloadURL, _requestIP, partId);
                result = RequestHttpByteData(requestURL, 60000, "GET", "");
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Uploads one attachment, taken from the file at name if it exists or else from the
        /// in-memory _data. On success it returns "0000" and sets fileName to the code the device
        /// knows the file by; otherwise it returns "".
        /// </summary>
        public string UploadSMSAtta(object importSMSImg, out string fileName)
        {
            fileName = "";
            string result = "";
            try
            {
                HttpPartModel smsTmp = importSMSImg as HttpPartModel;

                if (smsTmp == null || (smsTmp._data == null && !File.Exists(smsTmp.name)))
                {
                    return "";
                }
                List<Core.BasicHttpLib.ImportRequestEntity> postEntityList = new List<Core.BasicHttpLib.ImportRequestEntity>(); ;

                string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSUploadURL, _requestIP);
                string fileCode = "";
                // A part without an id gets a generated 7-character code, written back to
                // smsTmp.id so a repeat upload of the same part reuses it.
                if (string.IsNullOrEmpty(smsTmp.id))
                {
                    fileCode = GenerateSessionIdCode(7);
                    smsTmp.id = fileCode;
                }
                else
                {
                    fileCode = smsTmp.id;
                }

                // The extension is derived from the part's content type (cl) and only gets its dot
                // when one was found.
                string extType = Core.AndroidSupport.Utility.HttpTools.GetExtension(smsTmp.cl);
                string filePath = smsTmp.name;

                long fileSize = 0;
                if (!string.IsNullOrEmpty(extType))
                {
                    extType = "." + extType;
                }

                if (File.Exists(smsTmp.name))
                {
                    filePath = smsTmp.name;
                    FileInfo info = new FileInfo(filePath);
                    fileSize = info.Length;
                }
                else
                {
                    // In-memory data is written to a temp file named by the file code, because the
                    // upload helper sends from sourceUrl on disk.
                    filePath = BaseHttpCommunicate.GetTempPath() + "/" + fileCode + extType;
                    fileSize = smsTmp._data.Length;
                    using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        fs.Write(smsTmp._data, 0, (int)fileSize);
                    }
                }

                ImportRequestEntity photoObj = new ImportRequestEntity();
                photoObj.requestUrl = requestURL;
                photoObj.ip = _requestIP;
                photoObj.sourceUrl = filePath;

                fileName = fileCode;
                string fileSizeStr = fileSize.ToString();
                //传参数
                photoObj.attributes.Add("fileType", "messageAttachMent");
                // The session id is generated fresh for each request and is separate from the file
                // code sent as fileName.
                photoObj.attributes.Add("sessionId", GenerateSessionIdCode(7));
                photoObj.attributes.Add("fileName", RequestUrlEncode(fileCode));
                photoObj.attributes.Add("size", fileSizeStr);
               
                postEntityList.Add(photoObj);



                // Any reply that parses into a document model counts as success; its contents are
                // not checked.
                HttpDocumentModel itemResult = JsonConvert.DeserializeObject<HttpDocumentModel>(ImportHttpData(postEntityList, 10).ToString());

                if (itemResult != null)
                {
                    result = "0000";
                }

                return result;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Asks whether this program's device app is the default SMS app (1-second timeout);
        /// returns null on failure.
        /// </summary>
        public HttpDefaultSMSAppTrack IsDefaultSMSApp()
        {
            HttpDefaultSMSAppTrack result = null;
            try
            {
                string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSIsDefAppURL, _requestIP);
                result = JsonConvert.DeserializeObject<HttpDefaultSMSAppTrack>(RequestHttpData(requestURL, 1000, "POST", "", true));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Requests that the device app become the default SMS app; returns null on failure.
        /// </summary>
        public HttpSetDefaultSMSAppTrack SetDefaultSMSApp()
        {
            HttpSetDefaultSMSAppTrack result = null;
            try
            {
                string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSSetDefAppURL, _requestIP);
                result = JsonConvert.DeserializeObject<HttpSetDefaultSMSAppTrack>(RequestHttpData(requestURL, 1000, "POST", "", true));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Requests that the previous default SMS app be restored (2-second timeout); returns null
        /// on failure.
        /// </summary>
        public HttpResetDefaultSMSAppTrack ResetDefaultSMSApp()
        {
            HttpResetDefaultSMSAppTrack result = null;
            try
            {
                string requestURL = string.Format(AdHttpRequestURLManager.getInstance().requestSMSReDefAppURL, _requestIP);
                result = JsonConvert.DeserializeObject<HttpResetDefaultSMSAppTrack>(RequestHttpData(requestURL, 2000, "POST", "", true));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Removes from eventModel the messages already present in Data, which is filled by Query.
        /// A message matches on equal date, address and non-null equal body. It runs only while
        /// _isDistinct is set and clears that flag first.
        /// </summary>
        private void DistinctData(List<HttpThreadsEntity> eventModel)
        {
            if (!_isDistinct)
                return;
            _isDistinct = false;
            if (this.Data is List<HttpThreadsEntity>)
            {
                List<HttpThreadsEntity> tmpdata = this.Data as List<HttpThreadsEntity>;
                List<HttpThreadsEntity> list = null;
                foreach (var item in tmpdata)
                {
                    // Stops comparing once every import thread has been removed.
                    if (eventModel.Count == 0)
                        break;
                    list = eventModel.FindAll(a =>
                    {
                        bool Result = false;
                        if (item.smsList != null && a.smsList != null)
                        {
                            // Collects the matches before removing them, so a.smsList is not
                            // changed while it is being searched.
                            var itemFind = a.smsList.FindAll(b =>
                            {
                                if (item.smsList.Find(c =>
                                {
                                    if (c.date == b.date && c.address == b.address &&
                                    ((c.body != null && b.body != null && c.body.Equals(b.body))))
                                    {
                                        return true;
                                    }
                                    return false;
                                }) != null)
                                {

                                    return true;
                                }
                                return false;
                            });
                            foreach (var tmpA in itemFind)
                            {
                                a.smsList.Remove(tmpA);
                                // Each skipped duplicate is reported as a success, so the caller's
                                // counts include messages that were already present.
                                this.OnSingleTransferSuccessEvent(true, 1, eventModel.Count);
                            }
                        }

                        // A thread left with no messages is dropped; a thread with a null smsList
                        // is kept.
                        if (a.smsList != null && a.smsList.Count == 0)
                        {
                            return true;
                        }

                        return Result;
                    });
                    // Matched threads are removed after FindAll finishes, since eventModel cannot
                    // change while FindAll walks it.
                    if (list != null)
                    {
                        foreach (var tmpA in list)
                        {
                            eventModel.Remove(tmpA);
                        }
                    }
                }

            }
        }
    }
}
