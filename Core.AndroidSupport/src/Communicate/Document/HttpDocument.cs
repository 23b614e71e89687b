/*
 * Manages a device's files over HTTP: paged listing and type search, folder creation, rename,
 * move, delete, thumbnails, downloads to a local folder and uploads of files or whole folder
 * trees. The paging loops request 100 entries at a time, and each reply carries the next start
 * offset or -1 at the end. Export walks remote folders recursively into _downloadList before
 * passing it to ExportHttpData. ImportDocument recreates a local tree by creating each remote
 * folder and then uploading its files. _isSdCard switches listing, delete, folder creation and
 * ImportFile uploads to SD card endpoints. Most methods catch all exceptions and return empty or
 * default values.
 */
using Core.AndroidSupport.Enum;
using Core.AndroidSupport.Model;
using Core.AndroidSupport.Model.RequestModel;
using Core.AndroidSupport.Utility;
using Core.Json;
using Core.BasicHttpLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Core.AndroidSupport.Communicate.Document
{
    public class HttpDocument : BaseHttpCommunicate
    {
        /// <summary>
        /// Read each time a URL is chosen; search, rename, move, download, thumbnail and Import
        /// requests ignore it and use one endpoint whatever its value.
        /// </summary>
        private bool _isSdCard;//True for uploading to SD cards in the file management  

        public event DocumentChangedHandler DocumentChangedEvent;
        public delegate void DocumentChangedHandler(HttpDocumentModel documentModel);


        /// <summary>
        /// Download entries for one Export call. It is instance state, so Export clears it before
        /// building, and entries from an earlier export are not sent again.
        /// </summary>
        private List<ExportRequestEntity> _downloadList = new List<ExportRequestEntity>();

        public HttpDocument(string ip)
            : base(ip)
        {
        }

        /// <summary>
        /// The parameter defaults to false, so calling it with no argument switches back to the
        /// non-SD endpoints.
        /// </summary>
        public void SetIsSdCard(bool isSdCard = false)
        {
            _isSdCard = isSdCard;
        }
        /// <summary>
        /// Accepts only a List&lt;HttpDocumentModel&gt;; anything else returns an empty string
        /// without a request. Each model's filePath becomes one fileId in a single POST, and the
        /// reply lists the paths the device deleted. The raw reply string is returned even if
        /// parsing it then throws.
        /// </summary>
        public override string Delete(object deleteObject)
        {
            string result = string.Empty;
            try
            {
                List<HttpDocumentModel> deleteList = deleteObject as List<HttpDocumentModel>;
                if (deleteList == null)
                {
                    return result;
                }

                HttpDeleteFileTrack deleteTrack = new HttpDeleteFileTrack();
                deleteTrack.delFileData = new List<HttpDeleteFileItemTrack>();
                foreach (HttpDocumentModel item in deleteList)
                {
                    HttpDeleteFileItemTrack fileItem = new HttpDeleteFileItemTrack();
                    fileItem.fileId = item.filePath;
                    deleteTrack.delFileData.Add(fileItem);
                }

                string requestData = JsonConvert.SerializeObject(deleteTrack);
                string requestrUrl = string.Format(!_isSdCard ? AdHttpRequestURLManager.getInstance().requestFileDelURL : AdHttpRequestURLManager.getInstance().requestSDFileDelURL, _requestIP);
                result = RequestHttpData(requestrUrl, 10 * 1000, "POST", requestData, true);
                // The reply is parsed as the paths actually removed; one per-path event is raised
                // for each, and a null parse skips them and counts as zero successes.
                List<string> deleteResultDataList = JsonConvert.DeserializeObject<List<string>>(result);
                if (deleteResultDataList != null)
                {
                    foreach (string path in deleteResultDataList)
                    {
                        OnSingleDeleteADTrackEvent(path);
                    }
                }


                // The summary event compares returned paths with requested ones: asking to delete
                // 3 files when the reply lists 2 gives (true, 2, 3).
                int successCount = deleteResultDataList == null ? 0 : deleteResultDataList.Count;
                OnSingleTransferSuccessEvent(true, successCount, deleteTrack.delFileData.Count);
            }
            catch (Exception)
            { }
            return result;
        }

        /// <summary>
        /// Accepts a single HttpDocumentModel, wrapped into a one-item list, or a List of them.
        /// Null, other types and empty lists return at once. Every path returns an empty string;
        /// the work is done by ExportHttpData.
        /// </summary>
        public override string Export(string targetPath, object exportObject)
        {
            string result = string.Empty;
            try
            {
                List<HttpDocumentModel> exportList = null;
                if (exportObject is HttpDocumentModel)
                {
                    HttpDocumentModel model = exportObject as HttpDocumentModel;
                    exportList = new List<HttpDocumentModel>();
                    exportList.Add(model);
                }
                else if (exportObject is List<HttpDocumentModel>)
                {
                    exportList = exportObject as List<HttpDocumentModel>;
                }

                if (exportList == null || exportList.Count == 0)
                {
                    return result;
                }

                _downloadList.Clear();

                CreateDownloadList(exportList, targetPath);

                // Transfers start only after the whole remote tree has been walked, so a deep
                // folder is listed completely before any file is downloaded.
                ExportHttpData(targetPath, _downloadList, 6, false);

                // Cleared afterwards too, so the built entries are not kept until the next export.
                _downloadList.Clear();
                return result;

            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Recursively turns remote entries into download entries. A file becomes one
        /// ExportRequestEntity whose exportUrl is the local folder for its depth. A folder is
        /// listed page by page, and its collected children are processed with targetPath extended
        /// by the cleaned folder name. For example, target "Out" and a folder "Pics" holding
        /// "a.jpg" give an entry for a.jpg with exportUrl Path.Combine("Out", "Pics").
        /// </summary>
        private void CreateDownloadList(List<HttpDocumentModel> exportList, string targetPath)
        {
            foreach (HttpDocumentModel model in exportList)
            {
                // IsSkip is checked before each entry and each page; returning leaves only this
                // level, and outer levels check it again at their next entry.
                if (IsSkip)
                {
                    return;
                }
                if (model.isFile)
                {
                    ExportRequestEntity exportEntity = new ExportRequestEntity();
                    exportEntity.fileName = model.displayName;
                    exportEntity.fileSize = model.fileSize;
                    // The template takes the device address as {0} and the model's downloadUrl as
                    // {1}.
                    string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestDownloadURL, this._requestIP, model.downloadUrl);
                    exportEntity.requestUrl = requestUrl;
                    exportEntity.ip = _requestIP;
                    exportEntity.exportUrl = targetPath;

                    _downloadList.Add(exportEntity);
                }
                else
                {
                    List<HttpDocumentModel> exportFolderList = new List<HttpDocumentModel>();
                    int start = 0;
                    int count = 100;
                    while (true)
                    {
                        if (IsSkip)
                        {
                            return;
                        }
                        // Requests 100 children from the offset the device returned last; a null
                        // page ends the listing with whatever was gathered so far.
                        HttpDocumentRoot folderExportDataList = this.QueryList<HttpDocumentRoot>(model.filePath, start, count);

                        if (folderExportDataList == null)
                        {
                            break;
                        }
                        if (folderExportDataList.list != null && folderExportDataList.list.Count > 0)
                        {
                            folderExportDataList.list.ForEach(delegate (HttpDocumentModel httpDocumentModel)
                            {
                                if (httpDocumentModel != null)
                                {
                                    exportFolderList.Add(httpDocumentModel);
                                }
                            });
                        }

                        // -1 marks the last page; otherwise the returned start becomes the next
                        // request's offset.
                        if (folderExportDataList.start == -1)
                        {
                            break;
                        }
                        start = folderExportDataList.start;
                    }

                    // The folder name goes through CorrectFileName before joining, so names
                    // containing characters such as : or ? still form a usable local folder.
                    string childName = CorrectFileName(model.displayName);
                    string childPath = Path.Combine(targetPath, childName);
                    // A folder with no children produces no download entries, so its local folder
                    // is created here to keep empty folders in the export.
                    if (exportFolderList.Count > 0)
                    {
                        CreateDownloadList(exportFolderList, childPath);
                    }
                    else
                    {
                        if (!Directory.Exists(childPath))
                        {
                            Directory.CreateDirectory(childPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes a name usable as a local file name in several passes. TryCheckDirNameOrFileName
        /// strips separators and wildcards and caps the length. The regex and the loop then remove
        /// what the platform rejects, and the AUX spellings are dropped. For example,
        /// "aux&lt;1&gt;.txt" loses &lt; and &gt; to become "aux1.txt", then "aux" to become
        /// "1.txt". "???" is emptied and becomes "unknown name".
        /// </summary>
        public static string CorrectFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            fileName = TryCheckDirNameOrFileName(fileName, true);

            // Removes backslash, ?, /, *, |, <, >, :, the double quote and control characters such
            // as tab, newline, carriage return and NUL.
            string checkName = Regex.Replace(fileName, @"[\\\\\\?\\/\\*\\|<>:\\\""\a\b\f\n\r\t\v\0]", string.Empty);
            StringBuilder sbOut = new StringBuilder();
            string checkResultName = string.Empty;
            try
            {
                // Despite its name, bIllegal stays true when the character is not in
                // Path.GetInvalidFileNameChars, and only those characters are kept.
                char[] illegalChars = Path.GetInvalidFileNameChars();
                for (int j = 0; j < checkName.Length; j++)
                {
                    char c = checkName[j];
                    int num = c;
                    // 65533 is U+FFFD, the Unicode replacement character, and 127 is DEL; both are
                    // dropped before the invalid-character check.
                    if (num == 65533 || num == 127)
                    {
                        continue;
                    }
                    bool bIllegal = true;
                    foreach (char ch in illegalChars)
                    {
                        if (ch == c)
                        {
                            bIllegal = false;
                            break;
                        }
                    }
                    if (bIllegal)
                    {
                        sbOut.Append(checkName[j]);
                    }
                }
            }
            catch (Exception)
            {
            }
            checkResultName = sbOut.ToString();
            // AUX is a reserved device name on Windows; the listed case spellings are removed
            // wherever they occur, not only as the whole name, e.g. "AUXdata.txt" becomes
            // "data.txt".
            if (!string.IsNullOrEmpty(checkResultName))
            {
                checkResultName = checkResultName.Replace("AUX", string.Empty);
                checkResultName = checkResultName.Replace("AUx", string.Empty);
                checkResultName = checkResultName.Replace("AuX", string.Empty);
                checkResultName = checkResultName.Replace("aUX", string.Empty);
                checkResultName = checkResultName.Replace("aUx", string.Empty);
                checkResultName = checkResultName.Replace("aux", string.Empty);
            }
            // A name emptied by the passes above becomes "unknown name", so a non-empty input
            // never yields an empty result.
            if (string.IsNullOrEmpty(checkResultName))
            {
                checkResultName = "unknown name";
            }
            return checkResultName;
        }

        /// <summary>
        /// Returns null for a null or empty name. Otherwise it strips characters through
        /// GetCurrentCharsName, which also removes dots for folders, and limits the length. The
        /// limit is 248 for folders and 260 for files, reduced by targetPath's length when that
        /// path is shorter. A name over the limit is cut to limit − 2 characters: a 200-character
        /// file name with a 100-character targetPath has limit 160 and keeps its first 158
        /// characters.
        /// </summary>
        public static string TryCheckDirNameOrFileName(string checkName, bool isFile, string targetPath = "")
        {
            if (string.IsNullOrEmpty(checkName))
            {
                return null;
            }
            int maxLength = 248;
            checkName = GetCurrentCharsName(checkName, !isFile);

            if (!isFile)
            {
                if (!string.IsNullOrEmpty(targetPath))
                {
                    if (maxLength > targetPath.Length)
                    {
                        maxLength -= targetPath.Length;
                    }
                    else
                    {
                        // A targetPath at least as long as the limit leaves 10, so an over-long
                        // folder name is cut to 8 characters.
                        maxLength = 10;
                    }
                }
                if (checkName.Length > maxLength)
                {
                    // Only names longer than the limit are cut, and the cut keeps two fewer
                    // characters than the limit.
                    return checkName.Substring(0, maxLength - 2);
                }
                return checkName;
            }
            else
            {
                maxLength = 260;
                if (!string.IsNullOrEmpty(targetPath))
                {
                    if (maxLength > targetPath.Length)
                    {
                        maxLength -= targetPath.Length;
                    }
                    else
                    {
                        // Same fallback for files: a targetPath of 260 or more characters leaves a
                        // limit of 10.
                        maxLength = 10;
                    }
                }
                if (checkName.Length > maxLength)
                {
                    return checkName.Substring(0, maxLength - 2);
                }
                return checkName;
            }

        }

        /// <summary>
        /// Drops every character in the list, which includes separators, :, wildcards, the quote,
        /// angle brackets and |, plus the dot for folders. It also drops U+FFFD, DEL, | and the
        /// control character with code 5. For example, "a.b:c" gives "abc" as a folder name and
        /// "a.bc" as a file name.
        /// </summary>
        public static string GetCurrentCharsName(string resourceName, bool isFolder)
        {
            string[] arr;
            if (isFolder)
                arr = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|", "." };
            else
                arr = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };

            StringBuilder sbOut = new StringBuilder();
            for (int j = 0; j < resourceName.Length; j++)
            {
                char c = resourceName[j];
                int num = c;
                if (num == 65533 || num == 127 || num == 124 || num == 5)
                {
                    continue;
                }
                bool bIllegal = true;
                foreach (string str in arr)
                {
                    // bIllegal again means the character is allowed; each character is compared to
                    // the list as a one-character string.
                    if (str == new string(new char[] { c }))
                    {
                        bIllegal = false;
                        break;
                    }
                }
                if (bIllegal)
                {
                    sbOut.Append(c);
                }
            }
            resourceName = sbOut.ToString();
            return resourceName;
        }



        /// <summary>
        /// Uploads local files, given as a List&lt;string&gt; of paths, to the non-SD upload
        /// endpoint. Each file is tagged with fileType "book", the URL-encoded file name, a session
        /// id from GenerateSessionIdCode(7) and its size in bytes from FileInfo. The whole batch
        /// goes to ImportHttpData at once and its result is returned as a string. A missing file
        /// makes FileInfo.Length throw, and the catch then returns an empty string for the whole
        /// batch.
        /// </summary>
        public override string Import(object importObject)
        {
            string result = string.Empty;
            try
            {
                List<string> importList = importObject as List<string>;
                if (importList == null || importList.Count == 0)
                {
                    return result;
                }
                List<string> exportList = new List<string>();

                foreach (string item in importList)
                {
                    exportList.Add(item);
                }

                if (exportList == null && exportList.Count == 0)
                {
                    return string.Empty;
                }
                List<ImportRequestEntity> requestList = new List<ImportRequestEntity>();
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestFileUploadURL, _requestIP);
                foreach (string item in exportList)
                {
                    ImportRequestEntity requestEntity = new ImportRequestEntity();
                    requestEntity.requestUrl = requestUrl;
                    requestEntity.ip = _requestIP;
                    requestEntity.sourceUrl = item;

                    FileInfo importFile = new FileInfo(item);
                    string fileName = importFile.Name;
                    string fileSize = importFile.Length.ToString();
                    requestEntity.attributes.Add("fileType", "book");
                    requestEntity.attributes.Add("fileName", RequestUrlEncode(fileName));
                    requestEntity.attributes.Add("sessionId", GenerateSessionIdCode(7));
                    requestEntity.attributes.Add("size", fileSize);
                    requestList.Add(requestEntity);
                }
                return ImportHttpData(requestList, 7).ToString();
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Takes one local path. A folder is recreated under importDirPath on the device with its
        /// contents, a file is uploaded into importDirPath, and any other path is ignored. The
        /// return value is an empty string in every case, failures included.
        /// </summary>
        public override string ImportDocument(object importObject, string importDirPath)
        {
            try
            {
                string originalPath = importObject as string;

                if (string.IsNullOrEmpty(originalPath))
                {
                    return string.Empty;
                }
                if (Directory.Exists(originalPath))
                {
                    ImportFolder(originalPath, importDirPath);
                }
                else if (File.Exists(originalPath))
                {
                    List<string> importFileList = new List<string>();
                    importFileList.Add(originalPath);
                    ImportFile(importFileList, importDirPath);
                }

            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Collects the full listing from the list endpoint, 100 entries per request, skipping null
        /// entries. Unlike the other paging loops, it advances start by its own count and uses the
        /// reply's start only to detect the -1 end marker. The result is a
        /// List&lt;HttpDocumentModel&gt;, and Convert.ChangeType returns it only when T is exactly
        /// that type. Otherwise ChangeType throws and default(T) is returned.
        /// </summary>
        public override T Query<T>()
        {
            try
            {
                List<HttpDocumentModel> result = new List<HttpDocumentModel>();
                int start = 0;
                string requestrUrl = string.Format(!_isSdCard ? AdHttpRequestURLManager.getInstance().requestFilelistURL : AdHttpRequestURLManager.getInstance().requestSDFileListURL, _requestIP);
                HttpDocumentRoot response;
                do
                {
                    AlbumRequestTrack Track = new AlbumRequestTrack();
                    Track.albumId = null;
                    Track.start = start;
                    Track.count = 100;
                    string requestData = JsonConvert.SerializeObject(Track);
                    response = RequestDocumentList(requestData, requestrUrl, "POST");
                    start += Track.count;

                    // A null reply ends the loop with the entries gathered so far.
                    if (response == null)
                    {
                        break;
                    }
                    if (response.list != null)
                    {
                        response.list.ForEach(delegate (HttpDocumentModel model)
                        {
                            if (model != null)
                            {
                                result.Add(model);
                            }
                        });
                    }

                } while (response.start != -1);

                return (T)Convert.ChangeType(result, typeof(T));

            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Fetches one page of the folder listId starting at start. The reply's start field holds
        /// the next offset or -1. T must be HttpDocumentRoot for ChangeType to succeed, and any
        /// failure gives default(T).
        /// </summary>
        public override T QueryList<T>(string listId, int start, int count)
        {
            try
            {
                string requestData = JsonConvert.SerializeObject(new HttpDocumentTrack() { parentId = listId, start = start, count = count });
                string requestUrl = string.Format(!_isSdCard ? AdHttpRequestURLManager.getInstance().requestFilelistURL : AdHttpRequestURLManager.getInstance().requestSDFileListURL, _requestIP);
                HttpDocumentRoot response = RequestDocumentList(requestData, requestUrl, "POST");
                if (response == null)
                {
                    return default(T);
                }
                return (T)Convert.ChangeType(response, typeof(T));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Gathers every page of search results for one document type by calling SearchFile
        /// repeatedly, following the offset each reply returns. Returns null when IsSkip becomes
        /// set mid-way, discarding pages already read, and also on any exception. A null reply ends
        /// the loop with what was collected, and unlike in Query, null entries in a page are kept.
        /// </summary>
        public List<HttpDocumentModel> QueryHttpDocument(HttpDocumentMIME typeName)
        {
            try
            {
                List<HttpDocumentModel> result = new List<HttpDocumentModel>();
                int start = 0;
                int count = 100;
                HttpDocumentRoot response;
                do
                {
                    if (IsSkip)
                    {
                        result = null;
                        break;
                    }
                    int apkstart = start;
                    response = this.SearchFile<HttpDocumentRoot>(typeName, apkstart, count, null);

                    if (response == null)
                    {
                        break;
                    }
                    start = response.start;
                    if (response.list != null)
                    {
                        response.list.ForEach(delegate (HttpDocumentModel model)
                        {
                            result.Add(model);
                        });

                    }

                } while (response.start != -1);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks the device to create folderName under sourceFolder and returns the device's
        /// description of the new folder. It returns null for an empty name, a failed request or an
        /// unparseable reply, and CreateChildFolder relies on that null to skip a folder's
        /// contents.
        /// </summary>
        public override HttpDocumentModel CreateFolder(string sourceFolder, string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                return null;
            }
            try
            {
                string requestData = JsonConvert.SerializeObject(new HttpCreateFolderTrack()
                {
                    fileName = folderName,
                    parentId = sourceFolder
                });

                string requestUrl = string.Format(!_isSdCard ? AdHttpRequestURLManager.getInstance().requestFileCreatefolderURL : AdHttpRequestURLManager.getInstance().requestSDFolderCreateURL
                    , _requestIP);
                string result = RequestHttpData(requestUrl, 10 * 1000, "POST", requestData, true);
                return JsonConvert.DeserializeObject<HttpDocumentModel>(result);
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Only type names in the allow-list reach the device. GetDocTypeString produces four of
        /// them (all, book, document, zip), so any other HttpDocumentMIME maps to an empty string
        /// and returns default(T) without a request. The keyword may be null.
        /// </summary>
        public override T SearchFile<T>(HttpDocumentMIME typeEnum, int start, int count, string keyword = null)
        {
            try
            {
                string requestListType = GetDocTypeString(typeEnum);
                if (requestListType != "all" && requestListType != "video" && requestListType != "image" && requestListType != "audio" && requestListType != "document" && requestListType != "book"
                    && requestListType != "apk" && requestListType != "zip" && requestListType != "epub" && requestListType != "pdf" && requestListType != "ppt" && requestListType != "excel" && requestListType != "txt" && requestListType != "clientdocument"
                )
                {
                    return default(T);
                }

                string requestData = JsonConvert.SerializeObject(new HttpSearchFileTrak()
                {
                    type = requestListType,
                    keyword = keyword,
                    start = start,
                    count = count,

                }
                );
                // The search endpoint is used whatever _isSdCard holds.
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestFileSearchURL, _requestIP);


                HttpDocumentRoot response = RequestDocumentList(requestData, requestUrl, "POST");
                if (response == null)
                {
                    return default(T);
                }

                return (T)Convert.ChangeType(response, typeof(T));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Sends the original path and the new name. "0000" is returned when the reply parses to a
        /// model, and an empty string otherwise or on any exception.
        /// </summary>
        public override string RenameFileOrFolder(string sourcePath, string name)
        {
            string result = string.Empty;
            try
            {

                string requestData = JsonConvert.SerializeObject(new HttpFileRenameTrack()
                {
                    desPath = name,
                    oriPath = sourcePath
                });

                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestFileReNameURL, _requestIP);
                string requestResult = RequestHttpData(requestUrl, 10 * 1000, "POST", requestData, true);

                HttpDocumentModel model = JsonConvert.DeserializeObject<HttpDocumentModel>(requestResult);
                if (model != null)
                {
                    result = "0000";
                }

            }
            catch (Exception)
            {
                return result;
            }
            return result;

        }
        /// <summary>
        /// Same request shape as a rename, with desPath set to dicPaht and the move endpoint. A
        /// null sourcePath throws inside the try and yields an empty string.
        /// </summary>
        public override string MoveFileOrFolder(HttpDocumentModel sourcePath, string dicPaht)
        {
            string result = string.Empty;
            try
            {

                string requestData = JsonConvert.SerializeObject(new HttpFileRenameTrack()
                {
                    desPath = dicPaht,
                    oriPath = sourcePath.filePath
                });

                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestFileMoveURL, _requestIP);
                string requestResult = RequestHttpData(requestUrl, 10 * 1000, "POST", requestData, true);

                HttpDocumentModel model = JsonConvert.DeserializeObject<HttpDocumentModel>(requestResult);
                if (model != null)
                {
                    result = "0000";
                }

            }
            catch (Exception)
            {
                return result;
            }
            return result;
        }


        /// <summary>
        /// Needs an HttpDocumentModel with a thumbnailUrl; the template takes the device address as
        /// {0} and that URL as {1}. Returns null when either is missing or the request throws.
        /// </summary>
        public override byte[] GetThumbnailData(object thumb)
        {
            byte[] result = null;
            try
            {
                HttpDocumentModel model = thumb as HttpDocumentModel;
                if (model == null || string.IsNullOrEmpty(model.thumbnailUrl))
                {
                    return result;
                }
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestThumbnailURL, _requestIP, model.thumbnailUrl);
                result = RequestHttpByteData(requestUrl, 10 * 1000, "Get", "");
            }
            catch (Exception)
            {
            }
            return result;
        }


        /// <summary>
        /// Used by Query, QueryList and SearchFile: sends the request with a timeout value of 60000
        /// and parses the reply as one page. It catches nothing, so each caller's try block handles
        /// failures.
        /// </summary>
        private HttpDocumentRoot RequestDocumentList(string requestData, string url, string requestMethod)
        {
            string result = RequestHttpData(url, 60000, requestMethod, requestData, true);
            HttpDocumentRoot documentRoot = JsonConvert.DeserializeObject<HttpDocumentRoot>(result);
            return documentRoot;
        }

        /// <summary>
        /// Starts from the local folder's own name, so the folder itself, not just its contents,
        /// appears under importDirPath.
        /// </summary>
        private void ImportFolder(string folderPath, string importDirPath)
        {
            if (!Directory.Exists(folderPath))
            {
                return;
            }
            DirectoryInfo parentInfo = new DirectoryInfo(folderPath);
            if (parentInfo != null)
            {
                CreateChildFolder(importDirPath, parentInfo.Name, parentInfo);
            }
        }

        /// <summary>
        /// Recursive foundation is the root folder, in turn to create the child folders and upload documents
        /// </summary>
        public void CreateChildFolder(string importDirPath, string folderName, DirectoryInfo ParentInfo)
        {
            // The remote folder is created first, and if that fails nothing below it is uploaded.
            // Subfolders are handled before this folder's files, and each file is uploaded in its
            // own ImportFile call. The child path joins with "/" using the local name, e.g. "Docs"
            // and "Trip" give "Docs/Trip".
            HttpDocumentModel childModel = CreateFolder(importDirPath, folderName);
            if (childModel != null)
            {
                DirectoryInfo[] infoDirs = ParentInfo.GetDirectories();
                string childPath = importDirPath + "/" + folderName;
                foreach (DirectoryInfo item in infoDirs)
                {
                    CreateChildFolder(childPath, item.Name, item);
                }
                foreach (FileInfo item in ParentInfo.GetFiles())
                {
                    List<string> importFileList = new List<string>();
                    importFileList.Add(item.FullName);
                    ImportFile(importFileList, childPath);
                }
            }
        }
        /// <summary>
        /// Uploads files into importDirPath, which is URL-encoded into the parentId attribute, and
        /// _isSdCard chooses between the SD and non-SD upload endpoints. Each entry gets its own
        /// session id from GenerateSessionIdCode(7), and the batch is passed to ImportHttpData.
        /// </summary>
        private string ImportFile(List<string> importList, string importDirPath)
        {
            if (importList == null && importList.Count == 0)
            {
                return string.Empty;
            }
            List<ImportRequestEntity> requestList = new List<ImportRequestEntity>();
            string requestUrl = string.Format(!_isSdCard ? AdHttpRequestURLManager.getInstance().requestFileUploadURL : AdHttpRequestURLManager.getInstance().requestSDFileUploadURL, _requestIP);

            foreach (string item in importList)
            {
                ImportRequestEntity requestEntity = new ImportRequestEntity();
                requestEntity.requestUrl = requestUrl;
                requestEntity.ip = _requestIP;
                requestEntity.sourceUrl = item;

                FileInfo importFile = new FileInfo(item);
                string fileName = importFile.Name;
                string fileSize = importFile.Length.ToString();
                requestEntity.attributes.Add("parentId", RequestUrlEncode(importDirPath));
                requestEntity.attributes.Add("fileName", RequestUrlEncode(fileName));
                requestEntity.attributes.Add("sessionId", GenerateSessionIdCode(7));
                requestEntity.attributes.Add("size", fileSize);
                requestList.Add(requestEntity);
            }
            return ImportHttpData(requestList, 6).ToString();
        }

        /// <summary>
        /// Maps only ALL, iBooks, Document and Compressed; every other value returns an empty
        /// string, which SearchFile rejects.
        /// </summary>
        private string GetDocTypeString(HttpDocumentMIME type)
        {
            string result = string.Empty;
            switch (type)
            {
                case HttpDocumentMIME.ALL:
                    result = "all";
                    break;
                case HttpDocumentMIME.iBooks:
                    result = "book";
                    break;
                case HttpDocumentMIME.Document:
                    result = "document";
                    break;
                case HttpDocumentMIME.Compressed:
                    result = "zip";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Calls the SD check endpoint with a short timeout value of 1500. It returns true only
        /// when the reply parses and its available flag is set; a failed request or parse gives
        /// false.
        /// </summary>
        public bool CheckSDPermission()
        {
            bool result = false;
            try
            {
                string requestUrl = string.Format(AdHttpRequestURLManager.getInstance().requestSDCheckSettingURL, this._requestIP);
                HttpRequestPermissionResultTrack requestData = JsonConvert.DeserializeObject<HttpRequestPermissionResultTrack>(
                    RequestHttpData(requestUrl, 1500, "GET", "", false));
                if (requestData != null && requestData.available)
                {
                    result = true;
                }

            }
            catch (Exception)
            {
            }
            return result;
        }
        public override bool EraseDevice()
        {
            throw new NotImplementedException();
        }

        public override void StopQuery()
        {
            throw new NotImplementedException();
        }
    }
}
