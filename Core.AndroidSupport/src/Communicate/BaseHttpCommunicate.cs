/*
 * Provides the shared base for talking to an Android device over HTTP at a stored IP address.
 * Subclasses implement query, export, import, delete and erase, and inherit helpers for raw
 * requests, bulk download, duplicate filtering and device erase. A transfer started by
 * ExportHttpData or ImportHttpData stores a TaskModel in _taskWait that shares the autoReset event
 * and a cancellation source. PauseCommand, SkipCommand and StartCommand change IsSuspend and
 * IsSkip, copy them into that model, signal autoReset or cancel the token, and then pass a code to
 * StopProcessing. Progress and results flow back through the On...Event methods, which the
 * download receives as callbacks. RequestHttpData, RequestHttpByteData, ExportHttpData and
 * ImportHttpData bracket their work with SetHttpRequestCount, which updates a static counter
 * shared by all instances.
 */
using System;
using System.Text;
using System.IO;
using Core.BasicHttpLib;
using Core.Http;
using Core.AndroidSupport.Utility;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Core.AndroidSupport.Enum;
using Core.AndroidSupport.Model;
using System.Collections.Generic;
using System.Linq;
using Core.AndroidSupport.Model.RequestModel;
using Core.Json;
namespace Core.AndroidSupport.Communicate
{
    /// <summary>
    /// 与Android 设备通讯的基类
    /// 1. http通讯
    /// 2. ACT广播通讯
    /// 3. adb通讯
    /// </summary>
    public abstract class BaseHttpCommunicate
    {
        /// <summary>
        /// 单个删除委托
        /// </summary>
        /// <returns></returns>
        public delegate void SingleDeleteADTrackHandler(string id);
        /// <summary>
        /// 传输进度委托
        /// </summary>
        /// <returns></returns>
        public delegate void TransferProgressHandler(double progress);

        /// <summary>
        /// 单个文件传输进度委托
        /// </summary>
        /// <returns></returns>
        public delegate void SingleTransferItemHandler(string itemName);
        /// <summary>
        /// 单个文件传输出错委托
        /// </summary>
        /// <returns></returns>
        public delegate void SingleTransferItemErrorHandler(string message, string errorCode);
        /// <summary>
        /// 文档传输文件路径已删除
        /// 当item删除 同时删除文件
        /// </summary>
        /// <returns></returns>
        public delegate void DocumentDeleteItemPathHandler(string id);
        /// <summary>
        /// 单个文件传输结果委托
        /// </summary>
        /// <returns></returns>
        public delegate void SingleTransferSuccessHandler(bool isSucess, int count, int totalCount);
        /// <summary>
        /// 传输进度事件
        /// </summary>
        /// <returns></returns>
        public event TransferProgressHandler TransferProgressEvent;

        /// <summary>
        /// 单个文件传输进度事件
        /// </summary>
        /// <returns></returns>
        public event SingleTransferItemHandler SingleTransferItemEvent;
        /// <summary>
        /// 单个文件传输出错事件
        /// </summary>
        /// <returns></returns>
        public event SingleTransferItemErrorHandler SingleTransferItemErrorEvent;
        /// <summary>
        /// 单个文档传输结果事件
        /// </summary>
        /// <returns></returns>
        public event SingleTransferSuccessHandler SingleTransferSuccessEvent;

        public event SingleDeleteADTrackHandler SingleDeleteADTrackEvent;
        public event DocumentDeleteItemPathHandler DocumentDeleteItemPathEvent;
        /// <summary>
        /// Raised through OnImportFailedEvent with a caller-chosen type code and payload.
        /// </summary>
        public event Action<int, object> ImportFailedEvent;
        /// <summary>
        /// 请求IP地址
        /// </summary>
        protected string _requestIP;
        /// <summary>
        /// 设备序列号
        /// </summary>
        protected string _serialNumber;

        /// <summary>
        /// Static, so it counts outstanding requests across every instance; it is changed only
        /// through SetHttpRequestCount.
        /// </summary>
        static int _httpRequestCount = 0;
        /// <summary>
        /// Set by Distinct and cleared by the next FilesDistinct call, so duplicate filtering
        /// applies to one backup only.
        /// </summary>
        protected bool _isDistinct = false;
        // 判断是否是老的apk, 针对 Android 4.x
        protected bool _isOldApp = false;
        /// <summary>
        /// When true before ExportHttpData, that export records each reported save path in
        /// exportPath; ExportHttpData sets the flag back to false when it finishes.
        /// </summary>
        public bool isGetPath = false;
        /// <summary>
        /// Holds the last file save path reported during an export run with isGetPath set; it is
        /// cleared at the start of such an export.
        /// </summary>
        public string exportPath = "";

        public BaseHttpCommunicate(string requestIP)
        {
            this._requestIP = requestIP;
        }
        /// <summary>
        /// TaskModel of the transfer in progress. It is null before any transfer and after its
        /// token is cancelled; in that case the pause, skip and start commands only update this
        /// object's own flags.
        /// </summary>
        private TaskModel _taskWait;
        /// <summary>
        /// 请求改方法必须等待
        /// </summary>
        public AutoResetEvent autoReset = new AutoResetEvent(false);

        /// <summary>
        /// 请求IP地址
        /// </summary>
        public string RequestIP
        {
            get
            {
                return _requestIP;
            }
            set
            {
                _requestIP = value;
            }
        }
        #region 抽象方法

        /// <summary>
        /// 查询设备上指定的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public abstract T Query<T>();

        /// <summary>
        /// 查询列表数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listId">列表id</param>
        /// <param name="start">起始index</param>
        /// <param name="count">跳过多少个</param>
        /// <returns></returns>
        public virtual T QueryList<T>(string listId, int start, int count)
        {
            // Returns default(T), which is null for reference types, unless a subclass overrides
            // it.
            return default(T);
        }

        /// <summary>
        /// document 搜索查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type">文档类型</param>
        /// <param name="start">起始index</param>
        /// <param name="count">跳过多少个</param>
        /// <param name="keyword">关键字</param>
        /// <returns></returns>
        public virtual T SearchFile<T>(HttpDocumentMIME type, int start, int count, string keyword = null)
        {
            return default(T);
        }

        /// <summary>
        /// 导出设备上指定的数据的到目标位置
        /// </summary>
        /// <param name="exportObject">导出对象（文件类型）</param>
        /// <returns></returns>
        public abstract string Export(String targetPath, object exportObject);

        /// <summary>
        /// 导入到设备上指定（文件类型）
        /// </summary>
        /// <param name="importObject">导入对象</param>
        public abstract string Import(object importObject);

        /// <summary>
        /// 修改设备上对的应的数据内容
        /// </summary>
        /// <param name="editObject"></param>
        public virtual string Edit(object editObject)
        {
            return "";
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="deleteObject"></param>
        public abstract string Delete(object deleteObject);
        /// <summary>
        /// document导入数据
        /// </summary>
        /// <param name="importObject"></param>
        /// <returns></returns>
        public virtual string ImportDocument(object importObject, string importDirPath)
        {
            return "";
        }

        /// <summary>
        /// document导入数据，增加对导入设备的通用api call方法
        /// </summary>
        /// <param name="importObject"></param>
        /// <returns></returns>
        public virtual string ImportDocument(object importObject, string importDirPath, bool isImpotyDevice = false)
        {
            return "";
        }

        /// <summary>
        /// document 添加文件夹
        /// </summary>
        /// <param name="sourceFolder"></param> source folder name
        public virtual HttpDocumentModel CreateFolder(string sourceFolder, string folderName)
        {
            return null;
        }

        /// <summary>
        /// document 文件夹或者文件的重命名
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string RenameFileOrFolder(string sourcePath, string name)
        {
            return "";
        }

        /// <summary>
        /// document 文件或文件夹的移动
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="dicPaht"></param>
        /// <returns></returns>
        public virtual string MoveFileOrFolder(HttpDocumentModel sourcePath, string dicPaht)
        {
            return "";
        }
        /// <summary>
        /// 隐藏照片
        /// </summary>
        /// <param name="deleteObject"></param>
        /// <returns></returns>
        public virtual string Hide(object deleteObject)
        {
            return "";
        }
        /// <summary>
        /// 显示照片
        /// </summary>
        /// <param name="deleteObject"></param>
        /// <returns></returns>
        public virtual string Show(object deleteObject)
        {
            return "";
        }
        /// <summary>
        /// 删除隐藏照片
        /// </summary>
        /// <param name="deleteObject"></param>
        /// <returns></returns>
        public virtual string DeleteHidePhoto(object deleteObject)
        {
            return "";
        }
        /// <summary>
        /// 通道停止指令
        /// 文档导入 设备上的导出 停止
        /// </summary>
        /// <param name="type">1 暂停 2停止 3 跳过</param>
        public virtual void StopProcessing(int type)
        {

        }
        /// <summary>
        /// 退出设备连接
        /// </summary>
        public abstract void StopQuery();

        public virtual void EraseBook(Object eraseObject)
        { }
        /// <summary>
        /// 重点动作 擦除
        /// </summary>
        /// <returns></returns>
        public abstract bool EraseDevice();

        /// <summary>
        /// 获取缩略图二进制数据
        /// </summary>
        /// <param name="thumbnail"></param>
        /// <returns></returns>
        public virtual byte[] GetThumbnailData(object thumbnail)
        {
            return null;
        }
        #endregion

        #region 备份去重的判断

        /// <summary>
        /// 备份之前对文件是否和之前的备份数据重复，然后去除重复的数据
        /// </summary>
        public virtual void Distinct()
        {
            // Only arms the flag; the next FilesDistinct call does the comparison and disarms it.
            _isDistinct = true;
        }
        #endregion

        #region 事件模拟

        /// <summary>
        /// 触发传输进度事件
        /// </summary>
        /// <param name="progress"></param>
        public void OnTransferProgressEvent(double progress)
        {
            // Each On...Event method returns without effect when no handler is attached;
            // ExportHttpData passes three of these methods to the download as callbacks.
            if (this.TransferProgressEvent != null)
            {
                this.TransferProgressEvent(progress);
            }
        }

        /// <summary>
        /// 触发单条信息传输事件
        /// </summary>
        /// <param name="ItemName"></param>
        public void OnSingleTransferItemEvent(string ItemName)
        {
            if (this.SingleTransferItemEvent != null)
            {
                this.SingleTransferItemEvent(ItemName);
            }
        }

        /// <summary>
        /// 触发单个文档传输结果
        /// </summary>
        /// <param name="issucess"></param>
        /// <param name="successCount"></param>
        /// <param name="totalCount"></param>
        public void OnSingleTransferSuccessEvent(bool issucess, int successCount, int totalCount)
        {
            if (this.SingleTransferSuccessEvent != null)
            {
                this.SingleTransferSuccessEvent(issucess, successCount, totalCount);
            }
        }

        public void OnSingleDeleteADTrackEvent(string adID)
        {
            if (this.SingleDeleteADTrackEvent != null)
            {
                this.SingleDeleteADTrackEvent(adID);
            }
        }

        public void OnImportFailedEvent(int type, object data)
        {
            ImportFailedEvent?.Invoke(type, data);
        }
        #endregion

        #region 业务逻辑上的扩展
        /// <summary>
        /// Opaque value handed between modules; this class only stores it.
        /// </summary>
        private object _data;

        /// <summary>
        /// 辅助查询时，数据的的传输
        /// 这样做的时机是由各个模块的分离动作产生的
        /// </summary>
        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// Set by SkipCommand and copied into the next TaskModel; ExportHttpData clears it when the
        /// export returns.
        /// </summary>
        private bool _isSkip = false;
        /// <summary>
        /// 是否跳过（单个文件传输时跳过，批量文件时也是跳过单个文件）
        /// 用户手动跳过
        /// </summary>
        public bool IsSkip
        {
            get { return _isSkip; }
            set { _isSkip = value; }
        }

        /// <summary>
        /// Set by PauseCommand and cleared by SkipCommand and StartCommand; ResetThread and
        /// CheckSuspendThread copy it into the active TaskModel.
        /// </summary>
        private bool _isSuspend = false;
        /// <summary>
        /// 是否暂停 
        /// </summary>
        public bool IsSuspend
        {
            get { return _isSuspend; }
            set { _isSuspend = value; }
        }

        /// <summary>
        /// 恢复线程
        /// </summary>
        private void ResetThread()
        {
            // Acts only when not paused and a transfer is active. It clears the model's IsSuspend
            // and signals autoReset, which releases one thread waiting on it.
            if (!this.IsSuspend)
            {
                if (autoReset != null && _taskWait != null)
                {
                    _taskWait.IsSuspend = this.IsSuspend;
                    autoReset.Set();

                }
            }
        }
        /// <summary>
        /// 挂起线程
        /// </summary>
        private void CheckSuspendThread()
        {
            // Only records the pause in the active model; it does not touch autoReset.
            if (this.IsSuspend)
            {
                if (_taskWait != null)
                {
                    _taskWait.IsSuspend = this.IsSuspend;
                }
            }
        }

        /// <summary>
        /// 暂停的指令
        /// </summary>
        public void PauseCommand()
        {
            // The flag is set first so that CheckSuspendThread copies true; the subclass is then
            // told with code 1.
            this.IsSuspend = true;
            CheckSuspendThread();
            StopProcessing(1);
        }
        /// <summary>
        /// 跳过的指令
        /// </summary>
        public void SkipCommand()
        {
            // Clearing the pause and signalling first releases a paused transfer, so it can run on
            // and observe the skip.
            this.IsSuspend = false;
            ResetThread();
            this.IsSkip = true;
            if (_taskWait != null)
            {
                _taskWait.IsSkip = this.IsSkip;
                // Cancel runs the registered callback synchronously, so _taskWait is null after
                // this line and later commands have no model to update.
                _taskWait.cts.Cancel();
            }
            StopProcessing(3);
        }
        /// <summary>
        /// 开始(继续)
        /// </summary>
        public void StartCommand()
        {
            // Resumes by clearing the pause and releasing the waiting transfer via ResetThread,
            // then forwards code 2 to the subclass.
            this.IsSuspend = false;
            ResetThread();
            StopProcessing(2);
        }

        /// <summary>
        /// Restores the flags to their initial values and leaves autoReset unsignaled, ready for
        /// the next transfer.
        /// </summary>
        public void DisposeAndroidCommunicate()
        {
            IsSuspend = false;
            IsSkip = false;
            this._isDistinct = false;
            autoReset.Reset();
        }

        #endregion

        #region Http协议通信

        /// <summary>
        /// 请求HTTP资源
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeOut">超时</param>
        /// <param name="requestMethod">请求方法</param>
        /// <param name="requestData">请求数据</param>
        /// <returns></returns>
        public string RequestHttpData(string url, int timeOut, string requestMethod = "", string requestData = "", bool isRetry = true)
        {
            // Creates a new client per call. The counter is raised before the request and lowered
            // after it, so it tracks requests in flight.
            HttpReqNetClientExtend client = new HttpReqNetClientExtend();
            SetHttpRequestCount(1, true);
            string result = client.RequestHttpData(url, timeOut, requestMethod, requestData);
            SetHttpRequestCount(1, false);
            return result;
        }

        /// <summary>
        /// 请求HTTP资源 （返回二进制）
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeOut">超时</param>
        /// <param name="requestMethod">请求方法</param>
        /// <param name="requestData">请求数据</param>
        /// <returns></returns>
        protected byte[] RequestHttpByteData(string url, int timeOut, string requestMethod = "", string requestData = "")
        {
            // Uses the same counter bracketing as RequestHttpData but returns the raw response
            // bytes.
            HttpReqNetClientExtend client = new HttpReqNetClientExtend();
            SetHttpRequestCount(1, true);
            byte[] retByteArray = client.RequestHttpByteData(url, timeOut, requestMethod, requestData);
            SetHttpRequestCount(1, false);
            return retByteArray;
        }

        /// <summary>
        /// 导出android数据
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="httpExports"></param>
        /// <param name="transferType">备份数据类型</param>
        /// <param name="isKeepCreateDate">是否保留创建时间</param>
        protected string ExportHttpData(string targetPath, List<ExportRequestEntity> httpExports, int transferType, bool isKeepCreateDate = false)
        {
            // The counter stays raised for the whole export, not once per file.
            SetHttpRequestCount(1, true);
            CancellationTokenSource cts = new CancellationTokenSource();
            DownloadUtil download = new DownloadUtil();
            // Subscribes only when requested, and clears exportPath so that it reflects this
            // export only.
            if (isGetPath)
            {
                download.CurrentFileSavePathEvent += Download_CurrentFileSavePathEvent;
                exportPath = "";
            }
            TaskModel tmodel = new TaskModel();
            tmodel.cts = cts;
            tmodel.TransferDataType = transferType;
            // Reset before handing the event to the model, so a Set left over from an earlier
            // transfer cannot release this one early.
            autoReset.Reset();
            tmodel.AutoReset = autoReset;
            tmodel.IsSkip = IsSkip;
            _taskWait = tmodel;
            CancellationToken token = cts.Token; // 调用Cancel时token.IsCancellationRequested为true
            // SkipCommand cancels cts; this callback then drops the reference to this transfer's
            // model.
            token.Register(() =>
            {
                _taskWait = null;
            });
            // Because the lambda is async, the outer task finishes as soon as the lambda hands
            // back DownLoadAllList's pending task, so t.Wait() alone does not wait for the
            // download. t.Result.Result is what blocks until the inner task completes and yields
            // its string.
            Task<Task<string>> t = new Task<Task<string>>(async () =>
            {
                return await download.DownLoadAllList(httpExports, targetPath,
                         this.OnSingleTransferSuccessEvent, OnTransferProgressEvent,
                                               OnSingleTransferItemEvent, tmodel, isKeepCreateDate);
            }, token);
            t.Start();
            t.Wait();
            string result = t.Result.Result;
            // Undoes the isGetPath subscription, so the flag applies to one export only.
            if (isGetPath)
            {
                isGetPath = false;
                download.CurrentFileSavePathEvent -= Download_CurrentFileSavePathEvent;
            }
            SetHttpRequestCount(1, false);
            // A skip applies to one export; clearing it lets the next transfer start unskipped.
            IsSkip = false;
            return result;
        }

        /// <summary>
        /// Keeps only the most recent path reported.
        /// </summary>
        private void Download_CurrentFileSavePathEvent(string obj)
        {
            exportPath = obj;
        }

        /// <summary>
        /// 导入android数据
        /// </summary>
        /// <param name="importObject"></param>
        protected string ImportHttpData(List<ImportRequestEntity> importObject, int type)
        {
            // Sets up the same TaskModel, cancellation and autoReset wiring as ExportHttpData, so
            // pause and skip commands target this import. The method then lowers the counter and
            // returns an empty string.
            SetHttpRequestCount(1, true);
            CancellationTokenSource cts = new CancellationTokenSource();
            UploadFileUtil upload = new UploadFileUtil();
            TaskModel tmodel = new TaskModel();
            tmodel.TransferDataType = type; //当前是book 也可能是其他类型 比如iTune ADMS
            tmodel.cts = cts;
            autoReset.Reset();
            tmodel.AutoReset = autoReset;
            tmodel.IsSkip = IsSkip;
            CancellationToken token = cts.Token; // 调用Cancel时token.IsCancellationRequested为true
            _taskWait = tmodel;
            token.Register(() =>
            {
                _taskWait = null;
            });
            SetHttpRequestCount(1, false);
            return "";
        }
        #endregion

        #region 设备擦除
        /// <summary>
        /// 擦除设备
        /// </summary>
        protected bool EraseDeviceData(string url)
        {
            // Sends a DELETE to the given url and returns true only when the JSON reply parses and
            // its result field is exactly "OK". Any exception, such as a failed request or bad
            // JSON, yields false.
            bool result = false;
            try
            {
                string resut = RequestHttpData(url, 50000, "DELETE", "", true);
                var model = JsonConvert.DeserializeObject<HttpEraseDeviceResultTrack>(resut);
                if (model != null)
                {
                    if (model.result == "OK")
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return result;
        }
        #endregion

        #region 备份去重
        protected void FilesDistinct(List<string> eventModel, string url)
        {
            // Runs only once per Distinct() call: it returns unless the flag is armed, and disarms
            // the flag before doing any work.
            if (!_isDistinct)
            { return; }
            _isDistinct = false;

            // Asks the device for items starting at 0 with count 10000 in a single page; only what
            // comes back in this page is compared.
            HttpPageRequestTrack pageModel = new HttpPageRequestTrack();
            pageModel.start = 0;
            pageModel.count = 10000;

            string jsonString = JsonConvert.SerializeObject(pageModel);
            string resut = RequestHttpData(url, 50000, "POST", jsonString, false);
            var itemModel = JsonConvert.DeserializeObject<HttpEiGenItemRoot>(resut);
            if (itemModel != null)
            {
                if (itemModel.list != null)
                {
                    List<HttpEiGenTrack> androidModel = itemModel.list;

                    List<string> deleteModel = new List<string>();
                    FileToHeavyHelper helper = new FileToHeavyHelper();
                    foreach (var item in eventModel)
                    {
                        // FileInfo.Length throws if a local path no longer exists.
                        FileInfo info = new FileInfo(item);
                        var fventModel = helper.GetFileIdentification(item);
                        // A local file counts as already backed up when some device item has the
                        // same byte size and an eigenvalue equal to the file's identification
                        // string. For example, a 2048-byte file matches only a device item with
                        // size 2048 and the same identification.
                        var device = androidModel.Find((p) => { return info.Length == p.size && fventModel.ToString().Equals(p.eigenvalue); });
                        if (device != null)
                        { deleteModel.Add(item); }
                    }
                    // Removes matches from the caller's list in place and reports each one as a
                    // single success (true, 1, 1).
                    foreach (var item in deleteModel)
                    {
                        eventModel.Remove(item);
                        string name = HttpTools.GetFileName(item);
                        this.OnSingleTransferSuccessEvent(true, 1, 1);
                    }
                    // If the user skipped in the meantime, every remaining file is reported as a
                    // failure (false, 0, 1) and the list is emptied, so nothing is transferred.
                    if (IsSkip)
                    {
                        foreach (var item in eventModel)
                        {
                            OnSingleTransferSuccessEvent(false, 0, 1);
                            string name = HttpTools.GetFileName(item);
                        }
                        eventModel.Clear();
                    }
                }
            }
        }

        #endregion

        #region 获取Android数据请求次数
        /// <summary>
        /// 添加数据请求次数统计
        /// </summary>
        /// <param name="isAdd"></param>
        public void SetHttpRequestCount(int cout, bool isAdd)
        {
            if (isAdd)
            {
                _httpRequestCount += cout;
            }
            else
            {
                _httpRequestCount -= cout;
            }
            // Logs only at the extremes. For example, starting from 0, one request adds 1 and its
            // completion subtracts 1; the return to 0 prints the count, and it also prints
            // whenever more than 10 are outstanding.
            if (_httpRequestCount > 10 || _httpRequestCount == 0)
            {
                Console.WriteLine("_httpRequestCount:" + _httpRequestCount.ToString());
            }
        }
        #endregion

        #region  生成编码
        /// <summary>
        /// Builds a string of codeCount characters from a cryptographic random source; a codeCount
        /// of 0 or less gives an empty string.
        /// </summary>
        public string GenerateSessionIdCode(int codeCount)
        {
            string tempCode = string.Empty;
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < codeCount; i++)
                {
                    char ch;
                    random.GetBytes(buffer);
                    // Masking with int.MaxValue clears the sign bit, so num and the modulo results
                    // below are non-negative.
                    int num = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                    // An even num selects a digit and an odd num selects a capital letter. Since
                    // num % 10 keeps the parity of num, only 0, 2, 4, 6 and 8 appear; an odd num
                    // modulo 26 is odd, so letters come from B, D, F up to Z. Example: num 12
                    // gives '2', and num 7 gives 'H'.
                    if (num % 2 == 0)
                    {
                        ch = (char)(0x30 + ((ushort)(num % 10)));
                    }
                    else
                    {
                        ch = (char)(0x41 + ((ushort)(num % 0x1a)));
                    }
                    tempCode = tempCode + ch.ToString();
                }
            }
            return tempCode;
        }

        #endregion

        #region 对请求的URL进行编码

        /// <summary>
        /// Encodes the whole string with HttpUtility.UrlEncode, so separators are escaped as well:
        /// "a/b c" becomes "a%2fb+c". A null input returns null.
        /// </summary>
        protected string RequestUrlEncode(string url)
        {
            if (url == null)
            {
                return null;
            }
            string reqUrl = System.Web.HttpUtility.UrlEncode(url);
            return reqUrl;
        }

        /// <summary>
        /// 对url中中文字符进行编码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        protected string CNUrlEncode(string url)
        {
            if (url == null)
            {
                return null;
            }
            string encodeStr = "";
            string str = url;
            foreach (char c in str)
            {
                // Only characters from U+4E00 to U+9FBB are percent-encoded, as UTF-8 bytes;
                // everything else, including spaces, is copied as is. Example: "a中b" becomes
                // "a%e4%b8%adb".
                if (c >= '\u4e00' && c <= '\u9fbb')
                {
                    string encode = System.Web.HttpUtility.UrlEncode(c.ToString());
                    encodeStr += encode;
                }
                else
                {
                    encodeStr += c;
                }

            }
            return encodeStr;
        }

        #endregion

        #region 设备是否还在连接(看日志)
        protected bool DeviceIsDisConned()
        {
            // Returns true when the device manager no longer reports this IP as connected.
            bool isDevicefirst = AndroidDeviceManager.getInstance().IsConnectedDevice(this._requestIP);
            return !isDevicefirst;
        }
        #endregion

        #region 获取APPDATA 路径

        /// <summary>
        /// 获取Windows APPDATA路径
        /// </summary>
        /// <returns></returns>
        public static string GetAPPDATAPath()
        {
            // Tries three sources in order, each only when the previous one gave nothing: the
            // ApplicationData special folder, then the AppData value under the current user's
            // Shell Folders registry key, then an AppData folder created inside the Personal
            // folder. It returns an empty string if all three fail.
            string appDataPath = "";
            try
            {
                appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            catch (Exception)
            {

                appDataPath = "";
            }
            if (string.IsNullOrEmpty(appDataPath))
            {
                try
                {
                    // 开始从注册表查找
                    string strRegPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\";  // 用户的 “应用程序数据”目录
                    Utilities.RegistryOperation.Register reg1 = new Utilities.RegistryOperation.Register(strRegPath, Utilities.RegistryOperation.RegDomain.CurrentUser);
                    if (reg1.IsSubKeyExist())
                    {
                        appDataPath = reg1.ReadRegeditKey("AppData").ToString();
                    }
                }
                catch (Exception ex)
                {

                    appDataPath = "";
                }
            }
            if (string.IsNullOrEmpty(appDataPath))
            {
                string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Creates the AppData subfolder only when the Personal folder itself exists.
                if (Directory.Exists(dirPath))
                {
                    dirPath = Path.Combine(dirPath, "AppData");
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    appDataPath = dirPath;
                }
            }
            return appDataPath;
        }
        #endregion

        #region 获取 log_system_app.log
        /// <summary>
        /// 获取设备生成的log文件
        /// </summary>
        public void GetLogFile()
        {
            // Asks the device for a JSON array of log file paths.
            string url = string.Format("Http://{0}/logcat", _requestIP);
            try
            {
                string urlJson = RequestHttpData(url, 50000, "GET", "", true);
                if (!string.IsNullOrEmpty(urlJson))
                {
                    List<string> listUrl = new List<string>();
                    // Parses the array by hand: it strips the opening [" and closing "], then
                    // splits on ",", so ["/a","/b"] yields /a and /b, each given the
                    // ?category=download query.
                    urlJson = urlJson.Replace("[\"", "").Replace("\"]","");
                    if (!string.IsNullOrEmpty(urlJson))
                    {
                        string[] strs = urlJson.Split(new string[] { "\",\"" }, StringSplitOptions.RemoveEmptyEntries);
                        if (strs != null && strs.Length >0)
                        {
                            for (int i = 0; i < strs.Length; i++)
                            {
                                if (strs.Contains("message"))
                                {
                                    continue;
                                }
                                else
                                {
                                    listUrl.Add(strs[i] + "?category=download");
                                }
                            }
                        }
                        if (listUrl != null && listUrl.Count > 0)
                        {
                            // Ensures an ErrorLog folder exists under the AppData path.
                            string path = GetAPPDATAPath();
                            path = Path.Combine(path, "ErrorLog");
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            foreach (var item in listUrl)
                            {
                                if (!File.Exists(Path.Combine(path, "log_system_app.log")))
                                {
                                    break;
                                }
                                int i = 0;
                                while (File.Exists(Path.Combine(path, "log_system_app" + i.ToString() + ".log")))
                                {
                                    i++;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region 拷贝json文件
        /// <summary>
        /// 获取设备生成的json文件内容
        /// </summary>
        public string GetJsonFile(string fileUrlJson)
        {
            // Returns an empty string when the input is empty, when nothing downloads, or when any
            // step throws.
            string str = "";
            try
            {
                if (!string.IsNullOrEmpty(fileUrlJson))
                {
                    List<string> listUrl = new List<string>();
                    // Parses a flat object by hand: it strips {" and "}, splits on ":", and keeps
                    // every piece after the first. For {"file":"/x.json"} this gives
                    // /x.json?category=download.
                    fileUrlJson = fileUrlJson.Replace("{\"", "").Replace("\"}", "");
                    if (!string.IsNullOrEmpty(fileUrlJson))
                    {
                        string[] strs = fileUrlJson.Split(new string[] { "\":\"" }, StringSplitOptions.RemoveEmptyEntries);
                        if (strs != null && strs.Length > 0)
                        {
                            for (int i = 1; i < strs.Length; i++)
                            {
                                
                                listUrl.Add(strs[i] + "?category=download");
                            }
                        }
                        if (listUrl != null && listUrl.Count > 0)
                        {
                            // Unlike GetLogFile, this uses the Backup folder from
                            // GetAppDataTempPath, so the ErrorLog folder is created under Backup.
                            string path = GetAppDataTempPath();
                            path = Path.Combine(path, "ErrorLog");
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            // Each URL is fetched in turn and str is overwritten, so the result is
                            // the decoded body of the last successful download. A failure for one
                            // URL is caught and the loop moves on to the next.
                            foreach (var item in listUrl)
                            {

                                using (Stream stream = new MemoryStream())
                                {
                                    try
                                    {
                                        HttpResponse response = new HttpReqNetClient(
                            string.Format("Http://{0}{1}", _requestIP, item), "GET").GetDownloadResponse();
                                        // Accepts OK and PartialContent replies; any other reply
                                        // leaves str unchanged.
                                        if (response != null && (response.ResponseCode == "PartialContent" || response.ResponseCode == "OK"))
                                        {
                                            // Copies the body into memory in 1 MiB chunks,
                                            // rewinds, reads it as text, and Base64-decodes it as
                                            // UTF-8.
                                            byte[] buffer = new byte[1048576];
                                            int receiveBufferSize = 0;
                                            while ((receiveBufferSize = response.ResponseStream.Read(buffer, 0, buffer.Length)) > 0)
                                            {
                                                stream.Write(buffer, 0, receiveBufferSize);
                                            }
                                            stream.Seek(0, SeekOrigin.Begin);
                                            StreamReader sr = new StreamReader(stream);
                                            string s = sr.ReadToEnd();
                                            str = DecodeBase64(Encoding.UTF8, s);
                                            sr.Close();
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return str;
        }
        /// <summary>  
        /// 获取AppData/Local/Backup 目录
        /// </summary>  
        /// <returns></returns>  
        public static string GetAppDataTempPath()
        {
            // If GetAPPDATAPath returns an empty string, that empty string is returned and no
            // folder is created.
            string AppDataPath = GetAPPDATAPath();
            if (!string.IsNullOrEmpty(AppDataPath))
            {
                AppDataPath = Path.Combine(AppDataPath, "Backup");
                if (!Directory.Exists(AppDataPath))
                {
                    Directory.CreateDirectory(AppDataPath);
                }
            }
            return AppDataPath;
        }
        public string DecodeBase64(Encoding encode, string result)
        {
            string decode = "";
            // FromBase64String throws a FormatException on invalid input before the try, so that
            // exception reaches the caller. The catch covers only the text decoding and then
            // returns the input unchanged.
            byte[] bytes = Convert.FromBase64String(result);
            try
            {
                decode = encode.GetString(bytes);
            }
            catch
            {
                decode = result;
            }
            return decode;
        }
        #endregion
        /// <summary>
        /// 获取APPDATA下的Temps临时目录，不存在时创建
        /// </summary>
        /// <returns></returns>
        public static string GetTempPath()
        {
            // With an empty AppData path, Path.Combine yields the relative path Temps, which is
            // then created relative to the current directory.
            string dirPath = Path.Combine(GetAPPDATAPath(), "Temps");
            if (!Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);
            return dirPath;
        }
        /// <summary>
        /// 尝试删除文件
        /// </summary>
        /// <param name="path">要删除的文件路径</param>
        /// <returns>文件是否被成功删除</returns>
        public static bool TryDeleteFile(string path)
        {
            // Also returns true when the file did not exist; it returns false only when the
            // existence check or the delete threw.
            bool result = true;
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
    }
}
