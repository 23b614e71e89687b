/*
 * Uploads a WhatsApp backup folder's msgstore.db and the media files listed for it to an Android
 * device over HTTP, then restarts the com.fwhatsapp app through adb. Restore reads the
 * constructor's backup path, endpoint and media list, and raises UploadProgress as it goes: the
 * database counts for the first 30 percent and the media share the other 70.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.AndroidSupport.AdbTool;
using System.Diagnostics;
using Core.AndroidSupport.Communicate.Restore;
using Core.AndroidSupport;
using Project.DB.WhatsApp.Model;

namespace calriVio.Service.WhatsApp.Restore
{
    public class RestoreAndroid
    {
        string _targetPath = null;
        string _ipAndPort;
        string _serialNumber;
        List<WAMedia> _waMedias = null;
        /// <summary>
        /// Receives a percent from 0 to 100 and the name or relative path of the file just handled.
        /// </summary>
        public event Action<double, string> UploadProgress;
        public RestoreAndroid(string ipAndPort,string serialNumber, string targetPath,List<WAMedia> wAMedias)
        {
            _ipAndPort = ipAndPort;
            _serialNumber = serialNumber;
            _targetPath = targetPath;
            _waMedias = wAMedias;
        }

        public bool Restore()
        {
            string dbpath = Path.Combine(_targetPath, "msgstore.db");

            FileInfo dbFileInfo = new FileInfo(dbpath);
            if (dbFileInfo.Exists)
            {
                HttpRestore http = new HttpRestore(_ipAndPort, true);
                // The database goes first; media are only tried once this upload reports success.
                bool result = http.UploadFile("", File.OpenRead(dbpath), "/data/data/com.fwhatsapp/databases/msgstore.db");
                if (result)
                {
                    UploadProgress?.Invoke(30, "msgstore.db");
                    var i = 0.0;
                    if (_waMedias == null)
                    {
                        // A null media list ends here, before the app stop and start below.
                        return true;
                    }
                    
                    foreach (var media in _waMedias)
                    {
                        i++;
                        // i is a double, so this is true division: with 4 media, the third gives 3
                        // / 4 * 70 = 52.5, reported as 82.5.
                        double percent = i / _waMedias.Count * 70;
                        if (media.MediaLocalPath.StartsWith("\\") || media.MediaLocalPath.StartsWith("/"))
                        {
                            // A leading separator would make Path.Combine treat the path as rooted
                            // and drop _targetPath. This also changes the caller's WAMedia object.
                            media.MediaLocalPath = media.MediaLocalPath.Substring(1);
                        }
                        string path = Path.Combine(_targetPath, media.MediaLocalPath);
                        FileInfo mediafileInfo = new FileInfo(path);
                        if (mediafileInfo.Exists)
                        {
                            // Keeps the part from the first "Media" on, so
                            // ".../WhatsApp/Media/Images/a.jpg" becomes "Media/Images/a.jpg",
                            // uploaded under "WhatsApp".
                            string remoteMediaPath = media.MediaLocalPath.Substring(media.MediaLocalPath.IndexOf("Media"));
                            http.UploadFile("", File.OpenRead(path), Path.Combine("WhatsApp", remoteMediaPath));
                        }
                        else
                        {
                            // Fallback: looks for the file by MediaName directly in the backup
                            // folder.
                            mediafileInfo = new FileInfo(Path.Combine(_targetPath, media.MediaName));
                            if (mediafileInfo.Exists)
                            {
                                path = Path.Combine(_targetPath, media.MediaName);
                                http.UploadFile("",File.OpenRead(path), Path.Combine("WhatsApp",media.MediaName));
                            }
                        }
                        // Progress is reported for every media entry, whether a file was found and
                        // uploaded or not.
                        UploadProgress?.Invoke(percent + 30, media.MediaLocalPath);
                    }
                }
            }
            else
            {
                Trace.TraceError("msgstore.db not exist,please check backup!");
                return false;
            }
            AdbHelper.stopApp(_serialNumber, "com.fwhatsapp");
            AdbHelper.startApp(_serialNumber, "com.fwhatsapp", "com.whatsapp.Main");
            return true;
        }
       
    }
}
