/*
 * Keeps the list of produced media records, newest first, and stores it as history.plist in the
 * application config folder. LoadConfig copies the file to a temp plist and reads that copy,
 * falling back to the original. It rebuilds HistoryModel records and skips entries whose media
 * file is gone. Add, Delete and Modify change the in-memory list and start a background save. Save
 * writes the temp plist and SaveAsync copies it over the real file under a lock.
 * ActionUpdateRecord lets listeners refresh after Add and Delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Utilities.AppTool;
using Utilities.CorrectString;
using Utilities.FileOperation;
using Utilities.Plist;
using System.Diagnostics;

namespace Utilities.Config
{
    public class HistoryTool
    {
        private static object _lockInit = new object();
        /// <summary>
        /// Created lazily in Instance with a double null check around the lock.
        /// </summary>
        static HistoryTool _instance;
        private List<HistoryModel> historyCollection;
        /// <summary>
        /// Raised after Add and Delete but not after Modify.
        /// </summary>
        public Action ActionUpdateRecord;

        public static HistoryTool Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new HistoryTool();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Timestamp-based base name, e.g. 20240131_093005 for 09:30:05; two calls within the same
        /// second give the same name.
        /// </summary>
        public static string FileNameWidthoutExtension => DateTime.Now.ToString("yyyyMMdd_HHmmss");

        /// <summary>
        /// Returns a copy of the list, so callers can iterate or change it without affecting the
        /// stored order.
        /// </summary>
        public List<HistoryModel> HistoryCollection => new List<HistoryModel>(historyCollection);

        /// <summary>
        /// Counts records whose file exists right now; each read hits the disk once per record.
        /// </summary>
        public int AvailableRecord => HistoryCollection.FindAll(p => File.Exists(p.FilePath)).Count;


        private object _lockSave = new object();
        public HistoryTool()
        {
            historyCollection = new List<HistoryModel>();
        }

        private string ConfigTempPath
        {
            get
            {
                var path = ApplicationTool.ConfigFolderPath;
                if (!Directory.Exists(path))
                {
                    DirectoryTool.CreateFolder(path);
                }
                DirectoryTool.CreateFolder(path);
              // Scratch copy used both for reading and as the staging file for writes.
              return  Path.Combine(path, "history.Tmep" + ".plist");
            }
        }

        private string ConfigPath
        {
            get
            {
                var path = ApplicationTool.ConfigFolderPath;
                if (!Directory.Exists(path))
                {
                    DirectoryTool.CreateFolder(path);
                }
                DirectoryTool.CreateFolder(path);
                return Path.Combine(path, "history" + ".plist");
            }
        }


        public void LoadConfig()
        {

            // Reading from a copy keeps the original file free while the plist is parsed.
            FileTool.CopyFile(ConfigPath, ConfigTempPath);
            List<object> config = new List<object>();
            config = PlistReadWrite.readPlist(ConfigTempPath) as List<object>;
            // Falls back to the original when the copy could not be read, for example because the
            // copy failed.
            if (config == null)
            {
                config = PlistReadWrite.readPlist(ConfigPath) as List<object>;
            }
           
            if (config == null)
            {
                // Neither file parsed, so the temp copy is removed and the list stays as it was.
                FileTool.DeleteFile(ConfigTempPath);
                return;
            }

            // Records are appended to the existing list, so calling LoadConfig a second time
            // duplicates them.
            foreach (var item in config)
            {
                if (item is Dictionary<string, object> model)
                {
                    HistoryModel record = new HistoryModel();
                    // An entry is kept only if FilePath is non-null, FileName and FileType are
                    // present, FileSize parses as a long and CreateDateTime parses as a date;
                    // Duration is optional and becomes "" when absent.
                    if (model.TryGetValue("FilePath", out var obj_Path) && obj_Path!= null &&
                        model.TryGetValue("FileName", out var obj_Name) &&
                        model.TryGetValue("FileSize", out var obj_Size) &&
                        long.TryParse(obj_Size?.ToString(), out long size) &&
                        model.TryGetValue("CreateDateTime", out var obj_CreateDateTime) &&
                        DateTime.TryParse(obj_CreateDateTime?.ToString(), out DateTime createDateTime) &&
                        model.TryGetValue("FileType", out var obj_Type))
                    {
                        record.Duration = model.TryGetValue("Duration", out var obj_Duration)? obj_Duration.ToString() : "";
                        record.FilePath = obj_Path.ToString();
                        record.FileName = obj_Name.ToString();
                        record.FileSize = size.ToString();
                        record.CreateDateTime = createDateTime;
                        record.FileType = obj_Type.ToString();
                        // Records whose media file has been removed are logged and dropped from
                        // memory; they vanish from disk at the next save.
                        if (!File.Exists(record.FilePath))
                        {
                            Trace.TraceWarning($"record file \"{record.FilePath}\" is not exists");
                        }
                        else
                        {
                            historyCollection.Add(record);
                        }
                    }
                }
            }
        }

        public void Add(string savePath, MediaFileType fileType)
        {
            // Inserting at index 0 keeps the list newest first; Duration stays its initial empty
            // string.
            historyCollection.Insert(0, new HistoryModel
            {
                FilePath = savePath,
                FileName = CorrectStringTool.TryGetFileName(savePath),
                FileSize = FileTool.GetFileSize(savePath).ToString(),
                FileType = fileType.ToString(),
                CreateDateTime = DateTime.Now,
            });

            ActionUpdateRecord?.Invoke();
            // Fire-and-forget; listeners are notified before the file is written.
            _=SaveAsync();
        }

        public void Add(HistoryModel model)
        {
            historyCollection.Insert(0, model);
            ActionUpdateRecord?.Invoke();
            _ = SaveAsync();
        }

        public async Task SaveAsync()
        {
            await Task.Run(() =>
            {
                lock (_lockSave)
                {
                    try
                    {
                        Save();
                        // Save writes the temp plist; this copy puts it over history.plist, and
                        // both run inside the lock so concurrent saves do not interleave.
                        FileTool.CopyFile(ConfigTempPath, ConfigPath);
                    }
                    catch (Exception e)
                    {
                        Trace.TraceInformation($"save history error:{e.Message}");
                    }
                }
            });
        }

        private void Save()
        {
            List<object> config = new List<object>();
            for (int i = 0; i < historyCollection.Count; i++)
            {
                Dictionary<string, object> lastChoose = new Dictionary<string, object>();
                lastChoose.Add("FilePath", historyCollection[i].FilePath);
                lastChoose.Add("FileName", historyCollection[i].FileName);
                lastChoose.Add("FileSize", historyCollection[i].FileSize);
                lastChoose.Add("FileType", historyCollection[i].FileType);
                lastChoose.Add("Duration", historyCollection[i].Duration);
                // Stored as a DateTime value; LoadConfig reads it back through ToString and
                // DateTime.TryParse.
                lastChoose.Add("CreateDateTime", historyCollection[i].CreateDateTime);
                config.Add(lastChoose);
            }

            // Deleted first so writeBinary always starts from a fresh file.
            FileTool.DeleteFile(ConfigTempPath);
            PlistReadWrite.writeBinary(config, ConfigTempPath);
        }

        public void Delete(HistoryModel model)
        {
            historyCollection.Remove(model);
            // Deletes the media file from disk too, not just the record.
            FileTool.DeleteFile(model.FilePath);

            ActionUpdateRecord?.Invoke();
            _ = SaveAsync();
        }

        public void Modify(string souce, string filePath)
        {
            // Exact, case-sensitive path comparison; only the first matching record is updated.
            var source = historyCollection.FirstOrDefault(p => p.FilePath.Equals(souce));
            if (source != null)
            {
                var index = historyCollection.IndexOf(source);
                historyCollection[index].FilePath = filePath;
                historyCollection[index].FileName = CorrectStringTool.TryGetFileName(filePath);
                // Changes the path and name in place and saves, without raising
                // ActionUpdateRecord.
                _ = SaveAsync();
            }
            else
            {
                System.Diagnostics.Trace.TraceInformation(souce + " not exists");
            }
        }
    }
}
