namespace Core.AndroidSupport.Utility
{
    public class AdHttpRequestURLManager
    {
        private static AdHttpRequestURLManager _instance;
        /// <summary>
        /// Creates the shared instance on the first call, without locking; every later call returns
        /// that same object, so all callers read one set of templates.
        /// </summary>
        public static AdHttpRequestURLManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new AdHttpRequestURLManager();
            }
            return _instance;
        }

        public readonly string webSocketWSRequest = "ws://{0}";
        /// <summary>
        /// The only https template and the only one with a fixed host; {0} fills the last path
        /// segment, not a host.
        /// </summary>
        public readonly string requestWIFIURL = "https://api.service.example/api/wifi/{0}";
        public readonly string requestDownloadURL = "http://{0}{1}";
        public readonly string requestThumbnailURL = "http://{0}/{1}";


        /// <summary>
        /// Templates that hold only {0} take just the host; the endpoint path is fixed in the
        /// string, and nothing else can be substituted.
        /// </summary>
        public readonly string requestPermissionURL = "http://{0}/checkpermission";
        public readonly string requestPermissionSetURL = "http://{0}/permissionsettings";
        public readonly string requestResetURL = "http://{0}/reset";
        public readonly string requestResetNewURL = "http://{0}/reset/new";
        public readonly string requestDeviceInfoURL = "http://{0}/deviceinfo";


        //照片相关
        public readonly string requestPhotoAlbumURL = "http://{0}/photoalbumlist";
        /// <summary>
        /// The photo list, delete, upload and pack templates each take only {0}.
        /// </summary>
        public readonly string requestPhotoListURL = "http://{0}/photolist";
        public readonly string requestPhotoDelURL = "http://{0}/deletephoto";
        public readonly string requestPhotoUploadURL = "http://{0}/photoupload";
        public readonly string requestPrephotopackURL = "http://{0}/prephotopack";
        public readonly string requestPhotoThumbnailURL = "http://{0}/{1}";
        public readonly string requestPhotoAlbumCreateURL = "http://{0}/createalbum";
        /// <summary>
        /// Erase and delete are separate paths for photos, as they are for videos, audio, contacts,
        /// call logs, messages and calendars.
        /// </summary>
        public readonly string requestPhotoEraseURL = "http://{0}/erasephoto";
        public readonly string requestPhotoeigenURL = "http://{0}/photoeigenvalue";

        //视频相关
        public readonly string requestVideoAlbumURL = "http://{0}/videoalbumlist";
        public readonly string requestVideoListURL = "http://{0}/videolist";
        /// <summary>
        /// Same form as requestPhotoThumbnailURL, with the slash already in the template.
        /// </summary>
        public readonly string requestVideoThumbnailURL = "http://{0}/{1}";
        public readonly string requestVideoDelURL = "http://{0}/deletevideo";
        public readonly string requestVideoUploadURL = "http://{0}/videoupload";
        public readonly string requestVideoDownloadURL = "http://{0}/{1}?category=download";
        /// <summary>
        /// There is no slash and no {1}, so {0} must carry both host and path, as in
        /// "host:80/v/1.mp4", before the fixed play query is appended.
        /// </summary>
        public readonly string requestVideoPlayURL = "http://{0}?category=play";
        public readonly string requestPrevideopackURL = "http://{0}/prevideopack";
        public readonly string requestVideoEraseURL = "http://{0}/erasevideo";
        public readonly string requestVedioeigenURL = "http://{0}/vedioeigenvalue";
        //音频相关
        public readonly string requestAudioAlbumURL = "http://{0}/audioalbumlist";
        public readonly string requestAudioListURL = "http://{0}/audiolist";
        /// <summary>
        /// Audio thumbnails use the slash-less form of requestDownloadURL, while the audio play
        /// template below inserts a slash. The same file path therefore needs a leading '/' here
        /// and none there.
        /// </summary>
        public readonly string requestAudioThumbnailURL = "http://{0}{1}";
        public readonly string requestAudioPackURL = "http://{0}/preaudiopack";
        public readonly string requestAudioPlayURL = "http://{0}/{1}?category=play";
        public readonly string requestAudioDeleteURL = "http://{0}/deleteaudio";
        public readonly string requestAudioUploadURL = "http://{0}/audioupload";
        public readonly string requestAudioEraseURL = "http://{0}/eraseaudio";
        public readonly string requestAudioeigenURL = "http://{0}/audioeigenvalue";
        //文件相关
        public readonly string requestFilelistURL = "http://{0}/filelist";
        /// <summary>
        /// The file-management templates hold only {0}, so no path, name or search term can be
        /// substituted into these URLs.
        /// </summary>
        public readonly string requestFileDelURL = "http://{0}/deletefile";
        public readonly string requestFileCreatefolderURL = "http://{0}/createfolder";
        public readonly string requestFileUploadURL = "http://{0}/fileupload";
        public readonly string requestPrefilepackURL = "http://{0}/prefilepack";
        public readonly string requestFileSearchURL = "http://{0}/managerfilesearch";
        public readonly string requestFileReNameURL = "http://{0}/renamefile";
        public readonly string requestFileMoveURL = "http://{0}/movefile";
        public readonly string requestFileCopyURL = "http://{0}/copyfile";
        //SD Card file相关
        public readonly string requestSDFileUploadURL = "http://{0}/sdcardfileupload";
        /// <summary>
        /// SD-card versions of the file templates, each on its own sdcard-prefixed path.
        /// </summary>
        public readonly string requestSDFileListURL = "http://{0}/sdcardfilelist";
        public readonly string requestSDFileDelURL = "http://{0}/sdcarddeletefile";
        public readonly string requestSDFolderCreateURL = "http://{0}/sdcardcreatefolder";
        /// <summary>
        /// This settings check has no twin among the general file templates.
        /// </summary>
        public readonly string requestSDCheckSettingURL = "http://{0}/checksecondarysdcardsettings";
        public readonly string requestSDFileReNameURL = "http://{0}/sdcardrenamefile";

        //APK
        public readonly string requestApkListURL = "http://{0}/apklist";
        /// <summary>
        /// APK list, delete and upload; the separate install template is requestInstallApkURL at
        /// the end of the class.
        /// </summary>
        public readonly string requestApkDelURL = "http://{0}/deleteapk";
        public readonly string requestApkUploadURL = "http://{0}/apkupload";


        /// <summary>
        /// 恢复相关-恢复File 相关
        /// </summary>
        public readonly string requestRestoreFileURL = "http://{0}/restore/file";
        /// <summary>
        /// 恢复相关-恢复通话记录
        /// </summary>
        public readonly string requestRestoreCallLogURL = "http://{0}/restore/calllog";
        /// <summary>
        /// 恢复相关-恢复联系人
        /// </summary>
        public readonly string requestRestoreContactURL = "http://{0}/restore/contact";
        /// <summary>
        /// 恢复相关-恢复消息
        /// </summary>
        public readonly string requestRestoreMessageURL = "http://{0}/restore/message";
        /// <summary>
        /// 恢复相关-恢复WIFI密码
        /// </summary>
        public readonly string requestRestoreWifiURL = "http://{0}/restore/wifi";
        /// <summary>
        /// 恢复相关-恢复日历
        /// </summary>
        public readonly string requestRestoreCalendarURL = "http://{0}/restore/calendar";

        /// <summary>
        /// 备份-单个备份短信
        /// </summary>
        public readonly string requestBackupMessageURL = "http://{0}/backup/message";
        /// <summary>
        /// 备份-单个备份联系人
        /// </summary>
        public readonly string requestBackupContactURL = "http://{0}/backup/contact";
        /// <summary>
        /// 备份-单个备份图片
        /// </summary>
        public readonly string requestBackupPhotoURL = "http://{0}/backup/photo";
        /// <summary>
        /// 备份-单个备份视频
        /// </summary>
        public readonly string requestBackupVideoURL = "http://{0}/backup/video";
        /// <summary>
        /// 备份-单个备份音频
        /// </summary>
        public readonly string requestBackupAudioURL = "http://{0}/backup/audio";
        /// <summary>
        /// 备份-单个备份应用程序
        /// </summary>
        public readonly string requestBackupAppURL = "http://{0}/backup/app";
        /// <summary>
        /// 备份-单个备份日历
        /// </summary>
        public readonly string requestBackupCalendarURL = "http://{0}/backup/calendar";
        /// <summary>
        /// 备份-单个备份通话记录
        /// </summary>
        public readonly string requestBackupCallLogURL = "http://{0}/backup/calllog";
        /// <summary>
        /// 备份-单个备份铃声
        /// </summary>
        public readonly string requestBackupRingtoneURL = "http://{0}/backup/ringtone";
        /// <summary>
        /// 备份-单个备份文档
        /// </summary>
        public readonly string requestBackupDocumentURL = "http://{0}/backup/document";
        /// <summary>
        /// 备份-单个备份书籍
        /// </summary>
        public readonly string requestBackupBookURL = "http://{0}/backup/book";
        /// <summary>
        /// 备份-单个备份安装文件
        /// </summary>
        public readonly string requestBackupApkURL = "http://{0}/backup/apk";
        /// <summary>
        /// 备份-单个备份压缩文件
        /// </summary>
        public readonly string requestBackupZipURL = "http://{0}/backup/zip";
        /// <summary>
        /// 备份-单个备份info
        /// </summary>
        public readonly string requestBackupInfoURL = "http://{0}/backup/info";

        /// <summary>
        /// sim卡属性查看
        /// </summary>
        public readonly string requestSimContactURL = "http://{0}/simcontact";

        /// <summary>
        /// Contacts
        /// </summary>
        public readonly string requestContactListURL = "http://{0}/contactlist";
        /// <summary>
        /// 删除联系人
        /// </summary>
        public readonly string requestContactDelURL = "http://{0}/delcontact";
        /// <summary>
        /// 插入联系人
        /// </summary>
        public readonly string requestContactInsertURL = "http://{0}/insertcontact";
        /// <summary>
        /// 更新联系人
        /// </summary>
        public readonly string requestContactUpateURL = "http://{0}/updatecontact";
        /// <summary>
        /// 请求联系人头像
        /// </summary>
        public readonly string requestContactHeadImgURL = "http://{0}/contactheadimage?id={1}";
        /// <summary>
        /// 擦除联系人
        /// </summary>
        public readonly string requestContactEraseURL = "http://{0}/erasecontact";



        /// <summary>
        /// Call log
        /// </summary>
        public readonly string requestCallogListURL = "http://{0}/callloglist";//通话记录 获取
        /// <summary>
        /// 根据指定条件删除通讯记录
        /// </summary>
        public readonly string requestCallogDelURL = "http://{0}/deletecalllog";//删除通话记录
        /// <summary>
        /// 插入新的通话记录
        /// </summary>
        public readonly string requestCallogInsertURL = "http://{0}/insertcalllog";//底层调插入通讯录接口success：插入成功 failed: 插入失败 
        /// <summary>
        /// 擦除通讯记录
        /// </summary> 
        public readonly string requestCallLogEraseURL = "http://{0}/erasecalllog";//擦除calllog，传回success：成功擦除 error : xxx

        /// <summary>
        /// Ringtone
        /// </summary>
        public readonly string requestRingtoneListURL = "http://{0}/ringtonelist";


        /// <summary>
        /// SMS
        /// </summary>
        public readonly string requestSMSListURL = "http://{0}/messagelist";//信息列表，接口提供
        /// <summary>
        /// A second message-list path alongside requestSMSListURL; both take only {0}.
        /// </summary>
        public readonly string requestSMSListURL_New = "http://{0}/newmessagelist";//信息列表，接口提供
        /// <summary>
        /// The three default-app templates are separate endpoints; each takes only {0} and carries
        /// no parameters in the URL.
        /// </summary>
        public readonly string requestSMSIsDefAppURL = "http://{0}/isDefaultSMSApp";//实现该功能，需在手机中获取当前APP是默认短信应用程序，如果是返回true，不是返回false, 返回的类型 textJson
        public readonly string requestSMSSetDefAppURL = "http://{0}/setDefaultSMSApp";//实现该功能，需要在手机中设置当前APP是默认短信应用程序，成功返回true, 失败返回false 返回的类型textJson。
        public readonly string requestSMSReDefAppURL = "http://{0}/resetDefaultSMSApp";//实现该功能，将再默认短信应用程序中，重新设置为之前保存的默认短信应用程序。 不需要返回值。
        public readonly string requestSMSDelURL = "http://{0}/deletemessage";//信息删除，接口提供
        /// <summary>
        /// Same path as requestFileUploadURL, so message upload and general file upload format to
        /// identical URLs for a given host.
        /// </summary>
        public readonly string requestSMSUploadURL = "http://{0}/fileupload";//信息上传以及恢复，接口提供
        public readonly string requestSMSInsertURL = "http://{0}/insertmessage ";//接收一个消息的json，将消息插入到手机中
        public readonly string requestSMSEraseURL = "http://{0}/erasemessage";//处理信息擦除的接口

        /// <summary>
        /// Calendar
        /// </summary>

        public readonly string requestCalendarListURL = "http://{0}/calendarlist";//获取日历列表
        /// <summary>
        /// The calendar list and event templates take only {0}.
        /// </summary>
        public readonly string requestCalendarEventURL = "http://{0}/calendarevent";//获取日历事件
        public readonly string requestCalendarEventUpdateURL = "http://{0}/updatecalendarevent";//更新日历事件
        public readonly string requestCalendarEventInsertURL = "http://{0}/insertcalendarevent";//插入日历事件
        public readonly string requestCalendarEventDelURL = "http://{0}/deletecalendarevent";//删除日历事件
        /// <summary>
        /// The path is "delCalendar" with a capital C, unlike the all-lower-case paths around it;
        /// string.Format leaves it exactly as written.
        /// </summary>
        public readonly string requestCalendarDelURL = "http://{0}/delCalendar";
        //日历擦除
        public readonly string requestCalendarEraseURL = "http://{0}/erasecalendar";

        /// <summary>
        /// whatsApp
        /// </summary>
        //检查whatsapp是安装成功， 并返回相应的类型            
        public readonly string requestCheckWhatsAppInstallURL = "http://{0}/whatsapptype";

        public readonly string requestWhatsAppIsbackupURL = "http://{0}/whatsappisbackup";//检查当前手机是否已经备份过消息 返回类型 textJson

        public readonly string requestWhatsAppbackupURL = "http://{0}/whatsappbackup";

        public readonly string requestWhatsAppAppInfoURL = "http://{0}/openappinfo?packageName={1}";//打开应用程序详细界面

        public readonly string requestWhatsAppMediaListURL = "http://{0}/whatsappmedialist";//获取所有whatsappMedia的 媒体文件详情
        /// <summary>
        /// A different path from requestWhatsAppMediaListURL; each formats independently from the
        /// same host.
        /// </summary>
        public readonly string requestNewWhatsAppMediaListURL = "http://{0}/newwhatsappmedialist";
        public readonly string requestCheckExistMediaListURL = "http://{0}/checkexistmedialist"; //检测对应名称的媒体集是否存在1 存在 2：不存在
        public readonly string requestWhatsAppContactListURL = "http://{0}/whatsappcontact";//获取在android中备份的whatsapp联系人数据

        public readonly string requestWhatsAppCheckPermissionURL = "http://{0}/checkwhatsappstoragepermmsion";//检查在sd卡中是否已经授权
        public readonly string requestWhatsAppIsRestoreURL = "http://{0}/checkwhatsapprestore"; //检查是否可以进行恢复操作

        public readonly string requestJavaArrayListContactsURL = "http://{0}/buildwhatsappcontacts";//判断当前的rarArrayList对象是否已经序列化，若已经序列化 不需要进行上传 若未序列化 进行序列化之后上传到sd

        public readonly string requestJavaMediaDataURL = "http://{0}/buildwhatsappmediadata";//创建总的媒体集合对象

        /// <summary>
        /// Like the other WhatsApp checks here, it takes only the host.
        /// </summary>
        public readonly string requestWhatsAppIsLoginURL = "http://{0}/checkwhatsapplogin";//检查whatsApp是否登录 返回类型 textJson。


        public readonly string requestGoogleBackupInsertURL = "http://{0}/googlebackupinsert";


        /// <summary>
        /// Goes to the host in {0}, unlike requestWIFIURL above, which uses a fixed external host.
        /// </summary>
        public readonly string requestInsertWifiURL = "http://{0}/insertwifi";

        public readonly string requestInstallApkURL = "http://{0}/restore/install?path=\\DroidKit\\App";
    }
}
