/*
 * Moves data from a Google account or a Google backup in two directions: onto an Android device
 * over HTTP, or out to files on the PC. The login methods report a GoogleMobileService or login
 * info through events, and GetGoogleData then lists messages, calls, WiFi, contacts, calendar,
 * photos or albums for the user to choose from. The chosen items arrive as a dictionary from
 * DataCategory to objects. TransferDataToAndroid downloads media when asked, uploads files, WiFi
 * entries and Protobuf-serialized records, and hands WhatsApp chats or calls to a
 * backup-then-restore step; TransferFileToPC writes each category in its configured export format.
 * Both paths run on a worker thread, count results in ResultDataManager, scale progress by the
 * number of non-empty categories, and raise CompleteEvent with false when nothing succeeded.
 */
using Core.AndroidSupport.Communicate.Restore;
using Core.AndroidSupport.Communicate.Wifi;
using Core.AndroidSupport.Communicate.Wifi.entity;
using Core.Downloader.Business;
using Core.Downloader.Events;
using Core.Google.AndroidBackup;
using Core.Google.AndroidBackup.Models;
using Core.Google.Data.DriveApi;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Login;
using Core.Google.Data.Model.contact;
using Core.Google.Data.Model.user;
using Core.Google.Data.QueryData;
using Google.Protobuf;
using calriVio.Service.WhatsApp.Backup;
using calriVio.Service.WhatsAppTransfer.Transfer;
using Project.DB.WhatsApp.Model;
using Project.Enums.Data;
using Project.Events;
using Service.Export;
using Service.Export.ExportFormat;
using Service.Export.ExportService;
using Service.Export.Model;
using Service.Export.Model.SocailModel;
using Service.Export.Tool;
using Service.Export.Tool.CallHistoryExport;
using Service.Export.Tool.ChatHistoryExport;
using Service.GoogleBuffTransfer.ConvertBak;
using Service.Google.Android;
using Service.Google.Enums;
using Service.Google.Model;
using Service.Google.Service;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.Converts;
using Utilities.ThreadInvoke;
using Utilities.TimeStamp;

namespace Service.Google
{
    /// <summary>
    /// One instance holds the progress counters and the WhatsApp restore arguments in fields, so
    /// two transfers running at once on the same instance share and overwrite that state.
    /// </summary>
    public class GoolgeRestoreServer : IGoogle
    {
        /// <summary>
        /// Count of files copied so far by TransferMediaToPc; reset at the start of each call and
        /// used to work out its percentage.
        /// </summary>
        private int _completedCount = 0;
        /// <summary>
        /// Number of selected categories whose list is non-empty, set at the start of each
        /// transfer; Calculateprogress divides every progress value by it.
        /// </summary>
        private int _TransferCatelogCount = 0;
        /// <summary>
        /// Exporter for the latest chat, call or SMS export; each export method replaces it before
        /// use.
        /// </summary>
        private HistoryExport _historyExport;
        /// <summary>
        /// Last progress value sent through ProgressValueEvent, after Calculateprogress has scaled
        /// and capped it.
        /// </summary>
        private double _currentProgress = 0;
        /// <summary>
        /// Set by TransferDataToAndroid and read later by the WhatsApp completion handler, which
        /// passes its negation to WhatsAppToAndroidTransfer.
        /// </summary>
        private bool _isGoogleData = true;
        /// <summary>
        /// Folder the WhatsApp restore reads from; with Google data it is the given source path
        /// plus a "files" subfolder.
        /// </summary>
        private string _sourcePath;
        /// <summary>
        /// Chat accounts or contact IDs chosen for the WhatsApp restore, kept until the device
        /// backup finishes.
        /// </summary>
        private List<string> _socialModels;
        /// <summary>
        /// Maps each chosen WhatsApp call_id to its ContactID; filled only on the call-history path
        /// and handed to TransCallLogRestore.
        /// </summary>
        private Dictionary<string, string> CallDic;
        /// <summary>
        /// Device address kept from TransferWhatsAppToAndroid so the completion handler can connect
        /// to the same device.
        /// </summary>
        private string _DeviceIPAndPort;
        /// <summary>
        /// Device serial kept for the completion handler, which hands it to
        /// WhatsAppToAndroidTransfer.
        /// </summary>
        private string _serialNumber;
        /// <summary>
        /// When true the completion handler restores WhatsApp call logs; when false it restores the
        /// chosen chats.
        /// </summary>
        private bool _isCall;

        /// <summary>
        /// 完成转移
        /// </summary>
        public event Project.Events.TransferProgressEvent.TransferCompleteHandle CompleteEvent;

        /// <summary>
        /// Starts with an empty handler, so the delegate is not null even when no one has
        /// subscribed.
        /// </summary>
        public event System.Action<WhatsAppResultCodeEnum, string> WhatsappBackupErrorEvent = (d,e) =>
        {
        };
        /// <summary>
        /// Starts with an empty handler so raising it needs no subscriber; it carries the backup
        /// list from WhatsAppGoogleBackupClient.
        /// </summary>
        public event Action<List<InfoModel>> WhatsappBackupResultEvent = (d) =>
        {
        };

        /// <summary>
        /// 谷歌登陆时间
        /// </summary>
        public event Project.Events.TransferProgressEvent.LoginGoogleAndroidResultHandle LoginGoogleAndroidEvent;
        /// <summary>
        /// 谷歌登陆事件
        /// </summary>
        public event Project.Events.TransferProgressEvent.LoginGoogleResultHandle LoginGoogleEvent;

        /// <summary>
        /// 谷歌登陆事件
        /// </summary>
        public event Project.Events.TransferProgressEvent.LoginGoogleAndroidTwoAuthHandle LoginGoogleTwoAuthEvent;

        /// <summary>
        /// 进度事件
        /// </summary>
        public event Project.Events.TransferProgressEvent.TransferProgressValueHandle ProgressValueEvent;

        /// <summary>
        /// Declared for callers, but no method in this class raises it; failures on the transfer
        /// paths are reported through CompleteEvent(false).
        /// </summary>
        public event Project.Events.TransferProgressEvent.TransferErrorHandle ErrorEvent;

        #region 谷歌账户登录
        /// <summary>
        /// Signs in with an account and password and reports the outcome through
        /// LoginGoogleAndroidEvent; the service passed on success is the one GetGoogleData and
        /// GetAndroidDevice need later.
        /// </summary>
        public void LoginAdnroidGoogle(string Account, string Password)
        {
            GoogleMobileService googleMobileService = new GoogleMobileService(Account, Password);
            // The handler is attached before InitService, so a two-step verification link raised
            // while the service starts up is passed on through LoginGoogleTwoAuthEvent.
            googleMobileService.GoogleTwoVerificationEvent += GoogleMobileService_GoogleTwoVerificationEvent;
            if (googleMobileService.InitService())
            {
                LoginGoogleAndroidEvent?.Invoke(true, googleMobileService);
            }
            else
            {
                // On failure the service object is dropped and listeners get null in its place.
                LoginGoogleAndroidEvent?.Invoke(false, null);
            }
        }

        /// <summary>
        /// Passes the verification link from the mobile service to LoginGoogleTwoAuthEvent without
        /// changing it.
        /// </summary>
        private void GoogleMobileService_GoogleTwoVerificationEvent(string url)
        {
            LoginGoogleTwoAuthEvent?.Invoke(url);
        }

        /// <summary>
        /// Starts the shared LoginAccount sign-in; the result comes later through its LoginResult
        /// event and is passed on as LoginGoogleEvent, with null login info when it fails.
        /// </summary>
        public void LoginGoogle()
        {
            LoginAccount.Getinstance().LoginGoogle();
            LoginAccount.Getinstance().LoginResult += (issuccsss, LoginInfo) =>
            {
                if (issuccsss)
                {
                    LoginGoogleEvent?.Invoke(true, LoginInfo);
                }
                else
                {
                    LoginGoogleEvent?.Invoke(false, null);
                }
            };
        }

        /// <summary>
        /// Asks for the list of WhatsApp backups on the account; results and errors come back only
        /// through WhatsappBackupResultEvent and WhatsappBackupErrorEvent, both raised by the
        /// client's own events.
        /// </summary>
        public void WhatsAppBackupLogin(string Email, string Password)
        {
            // Each call builds a new client and attaches these handlers to it.
            var client = new WhatsAppGoogleBackupClient();
            client.ErrorResultEvent += Client_ErrorResultEvent;
            client.InfoResultEvent += Client_InfoResultEvent;
            WhatsAppAccount account = new WhatsAppAccount
            {
                Email = Email,
                Password = Password
            };
            client.GetInfo(account);
        }

        private void Client_InfoResultEvent(List<InfoModel> obj)
        {
            WhatsappBackupResultEvent?.Invoke(obj);
        }

        private void Client_ErrorResultEvent(WhatsAppResultCodeEnum arg1, string arg2)
        {
            WhatsappBackupErrorEvent?.Invoke(arg1, arg2);
        }

        /// <summary>
        /// 获取谷歌备份的数据列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataTypeEnum"></param>
        /// <param name="GoogleID"></param>
        /// <param name="googleMobileService"></param>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public List<T> GetGoogleData<T>(GoogleDataTypeEnum dataTypeEnum, string GoogleID, GoogleMobileService googleMobileService = null, string Parameter = "")
        {
            // Picks a loader by data type and turns its result into List<T> with OfType, so asking
            // for a T that does not match the loader's element type gives an empty list instead of
            // an error. Message, Call and WiFi need googleMobileService and treat Parameter as the
            // device ID; the others use GoogleID.
            List<T> datas = new List<T>();
            switch (dataTypeEnum)
            {
                case GoogleDataTypeEnum.Message:
                    datas = GetMessage(googleMobileService, Parameter).OfType<T>().ToList();
                    break;
                case GoogleDataTypeEnum.Call:
                    datas = GetAndroidCall(googleMobileService, Parameter).OfType<T>().ToList();
                    break;
                case GoogleDataTypeEnum.WiFi:
                    datas = GetWifiConfigs(googleMobileService, Parameter).OfType<T>().ToList();
                    break;
                case GoogleDataTypeEnum.Contacts:
                    datas = GetContacts(GoogleID).OfType<T>().ToList();
                    break;
                case GoogleDataTypeEnum.Calender:
                    datas = GetCalender(GoogleID).OfType<T>().ToList();
                    break;
                // Photos and videos share one loader, which treats Parameter as an album ID; an
                // empty string is passed through unchanged.
                case GoogleDataTypeEnum.Phone:
                case GoogleDataTypeEnum.PhoneVedio:
                    datas = GetPhone(GoogleID, Parameter).OfType<T>().ToList();
                    break;
                case GoogleDataTypeEnum.Album:
                    datas = GetPhotoAlbum(GoogleID).OfType<T>().ToList();
                    break;
                // none, and any value without a case, returns the empty list made above.
                case GoogleDataTypeEnum.none:
                    break;
            }
            return datas;
        }

        /// <summary>
        /// 获取安卓设备列表
        /// </summary>
        /// <returns></returns>
        public List<DeviceModel> GetAndroidDevice(GoogleMobileService googleMobileService)
        {
            // Needs the service from LoginAdnroidGoogle; the device IDs it lists are what the
            // Message, Call and WiFi queries take as their Parameter.
            return googleMobileService.GetListDevicesModel();
        }

        /// <summary>
        /// 获取谷歌备份中的whatsapp 数据
        /// </summary>
        /// <param name="socialGBackupPath"></param>
        /// <returns></returns>
        public SocialDetailModel GetGoogleWhatsAppData(string socialGBackupPath)
        {
            // Reads chats and calls from a WhatsApp backup downloaded from Google; the result is
            // the SocialDetailModel that TransferFileToPC later searches by account and call
            // title.
            return QueryGoogle.Instance.GetSocialDetail(socialGBackupPath);
        }

        /// <summary>
        /// 获取未备份的Whatsapp 数据
        /// </summary>
        /// <param name="AndroirdPath"></param>
        /// <returns></returns>
        public SocialDetailModel GetAndroidWhatsAppData(string AndroirdPath)
        {
            // Same kind of result as GetGoogleWhatsAppData, read from a WhatsApp folder taken from
            // the Android device instead of from a Google backup.
            return QueryGoogle.Instance.GetAndroidSocialDetail(AndroirdPath);
        }
        #endregion

        #region 获取安卓数据

        /// <summary>
        /// 获取安卓callhistory 数据
        /// </summary>
        /// <param name="googleMobileService"></param>
        private List<Call> GetAndroidCall(GoogleMobileService googleMobileService, string DeviceID)
        {
            List<Call> calls = new List<Call>();
            // A null device ID is passed as an empty string.
            calls = googleMobileService.GetCalls(DeviceID ?? "");
            return calls;
        }

        /// <summary>
        /// 获取安卓短信数据
        /// </summary>
        /// <param name="googleMobileService"></param>
        /// <returns></returns>
        private List<Message> GetMessage(GoogleMobileService googleMobileService, string DeviceID)
        {
            List<Message> messages = new List<Message>();
            // The message service must start first; when it does not, the empty list is returned
            // and GetMessages is never called.
            if (googleMobileService.InitMessageService())
            {
                messages = googleMobileService.GetMessages(DeviceID);
            }
            return messages;
        }

        /// <summary>
        /// 获取安卓wifi数据
        /// </summary>
        /// <param name="googleMobileService"></param>
        /// <returns></returns>
        private List<WifiConfig> GetWifiConfigs(GoogleMobileService googleMobileService, string DeviceID)
        {

            // The list made above is replaced by whatever the service returns for this device.
            List<WifiConfig> wifiConfigs = new List<WifiConfig>();
            wifiConfigs = googleMobileService.GetWifiConfig(DeviceID);
            return wifiConfigs;
        }

        /// <summary>
        /// 获取通讯录数据
        /// </summary>
        /// <param name="GoogleID"></param>
        /// <returns></returns>
        private List<GoogleContactData> GetContacts(string GoogleID)
        {
            List<GoogleContactData> datas = new List<GoogleContactData>();
            GoogleAllContact googleAllContact = new GoogleAllContact(GoogleID);
            // The load runs on a pool thread while the caller blocks on Wait; IsLoadComplete is
            // checked only after that.
            var contactAction = Task.Factory.StartNew(async () =>
            {
                googleAllContact.InitData();
            });
            contactAction.Wait();
            if (googleAllContact.IsLoadComplete)
            {
                var list = googleAllContact.Contact;
               
                // The result holds one element, the whole contact collection, not one element per
                // contact; it stays empty if loading did not finish.
                datas = new List<GoogleContactData>();
                datas.Add(list);
            }
          
            return datas;
        }

        /// <summary>
        /// 获取日历数据
        /// </summary>
        /// <param name="GoogleID"></param>
        /// <returns></returns>
        private List<Core.Google.Data.Model.calendar.GoogleCalendarEntity> GetCalender(string GoogleID)
        {
            List<Core.Google.Data.Model.calendar.GoogleCalendarEntity> datas = new List<Core.Google.Data.Model.calendar.GoogleCalendarEntity>();
            GoogleAllCalender googleAllCalender = new GoogleAllCalender(GoogleID);
            // Same blocking pattern as GetContacts; events are copied only when the loader reports
            // it finished.
            var contactAction = Task.Factory.StartNew(() =>
            {
                googleAllCalender.InitData();
            });
            contactAction.Wait();
            if (googleAllCalender.IsLoadComplete)
            {
                var list = googleAllCalender.CalendarList.Datas;
                datas.AddRange(list);
            }


            return datas;
        }

        /// <summary>
        /// 获取照片
        /// </summary>
        /// <param name="GoogleID"></param>
        /// <param name="Albumid"></param>
        /// <returns></returns>
        private List<ItemMetaData> GetPhone(string GoogleID, string Albumid = "")
        {
            List<ItemMetaData> datas = new List<ItemMetaData>();
            // This variable is a photo loader despite its name; InitData gets the album ID, and an
            // empty ID is passed on as is.
            GoolgleAllPhoto googleAllCalender = new GoolgleAllPhoto(GoogleID);
            var contactAction = Task.Factory.StartNew(() =>
            {
                googleAllCalender.InitData(Albumid);
            });
            contactAction.Wait();
            if (googleAllCalender.IsLoadComplete)
            {
                datas.AddRange(googleAllCalender.PhotoData.Datas);
            }
            return datas;
        }

        /// <summary>
        /// 获取相册集
        /// </summary>
        /// <param name="GoogleID"></param>
        /// <returns></returns>
        private List<AlbumData> GetPhotoAlbum(string GoogleID)
        {
            List<AlbumData> datas = new List<AlbumData>();
            GoolgleAllPhoto googleAllPhoto = new GoolgleAllPhoto(GoogleID);
            var contactAction = Task.Factory.StartNew(() =>
            {
                // The album loader's own task is waited on inside the pool task, so Albums has
                // been set once the outer Wait returns.
                googleAllPhoto.LoadGooglePhotoAlbunm().Wait();
            });
            contactAction.Wait();
            // A null album list gives an empty result, so callers never receive null.
            if (googleAllPhoto.Albums != null)
            {
                datas = googleAllPhoto.Albums;
            }
            return datas;
        }
        #endregion

        #region 普通数据传输
        /// <summary>
        /// 开始转移数据到安卓
        /// </summary>
        /// <param name="DeviceIP">ip端口信息</param>
        /// <param name="SerialNumber">唯一标识 sn信息</param>
        /// <param name="Selectdata">谷歌传输基础数据</param>
        /// <param name="isNeedDownload">是否需要下载</param>
        /// <param name="parameter">传输前备用参数 当传输App时可以是source参考路径</param>
        /// <param name="IsGoogleData">是否是谷歌传输</param>
        public void TransferDataToAndroid(string DeviceIP, string SerialNumber, Dictionary<DataCategory, List<Object>> Selectdata, bool isNeedDownload = false, object parameter = null, bool isGoogleData = true)
        {
            // The flag is stored in a field because the WhatsApp completion handler, which runs
            // after the device backup, reads it in place of its own isGoogle argument.
            _isGoogleData = isGoogleData;
            _currentProgress = 0;
            // Only non-empty categories count. For example, Photo with 3 items, SMS with 0 and
            // WiFi with 2 give 2, the divisor used by Calculateprogress.
            _TransferCatelogCount = Selectdata.Count(j => j.Value.Count > 0);
            // Clears earlier results so the success count checked when the run ends covers this
            // run only.
            ResultDataManager.ClearRecord();
            HttpWifi httpWifi = new HttpWifi(DeviceIP);
            HttpRestore httpRestore = new HttpRestore(DeviceIP, true);
            // Upload progress is divided by the category count here and again in
            // Calculateprogress: with 2 categories a report of 50 becomes 25 here and 12.5 when
            // sent.
            httpRestore.UploadProgressEvent += (msg, e) =>
            {
                Calculateprogress(msg, e / _TransferCatelogCount);
            };
            // Downloaded media go to a Media folder under the application cache, created if
            // missing, before the worker starts.
            string SavePath = Path.Combine(Utilities.AppTool.ApplicationTool.GetApplicationCachePath(), "Media");
            if (!Directory.Exists(SavePath))
            {
                Directory.CreateDirectory(SavePath);
            }
            // The work runs on a separate thread, and the end result arrives through the error and
            // completion callbacks below. The first pass handles files and WiFi, and the second
            // handles the record types and WhatsApp, so files always go first.
            FunctionInvoke.InvokeByThread(() =>
            {
                foreach (var item in Selectdata)
                {
                    if (item.Value == null) return;
                    switch (item.Key)
                    {
                        // File categories are downloaded first when isNeedDownload is set;
                        // DownloadFile writes each new local path back onto its MediaModel, which
                        // is the path TransferFileToAndroid then uploads.
                        case DataCategory.Photo:
                        case DataCategory.Video:
                        case DataCategory.Audio:
                        case DataCategory.Books:
                        case DataCategory.Document:
                        case DataCategory.Files:
                            {
                                List<MediaModel> Medias = new List<MediaModel>();
                                // Entries that are not MediaModel become null in this list.
                                item.Value.ToList().ForEach(i =>
                                {
                                    Medias.Add(i as MediaModel);
                                });
                                if (isNeedDownload)
                                {
                                    DownloadFile(Medias, SavePath);
                                }
                                TransferFileToAndroid(DeviceIP, Medias, isNeedDownload);
                                break;
                            }
                        case DataCategory.WiFi:
                            {
                                item.Value.ToList().ForEach(i =>
                                {
                                    // Each network is sent on its own; a success adds one to the
                                    // count, and a failure is logged under its SSID.
                                    WifiInfo tmp = new WifiInfo();
                                    tmp.name = (i as WifiConfig).SSID;
                                    tmp.password = (i as WifiConfig).PreSharedKey;
                                    if (httpWifi.InsertWifi(tmp))
                                    {
                                        ResultDataManager.Instance.AddSuccessCount(1);
                                    }
                                    else
                                    {
                                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, tmp.name);
                                    }
                                });
                            }
                            break;
                    }
                    
                }
                foreach (var item in Selectdata)
                {
                    // A new Protobuf container is made for every category, so each upload holds
                    // only that category's records.
                    SELLEVEXDevice selleVexDevice = new SELLEVEXDevice();
                    if (item.Value.Count == 0) { continue; }
                    switch (item.Key)
                    {
                        case DataCategory.SMS:
                            {
                                List<Message> messages = new List<Message>();
                                foreach (var successsms in item.Value)
                                {
                                    messages.Add(successsms as Message);
                                }
                                // Messages are converted to SMS chat records, serialized with
                                // ToByteArray, and sent as one stream; if the upload fails, every
                                // chat is logged as failed under its CId.
                                List<IMBSMSChat> iMBSMSChats = CreateGoogleBuffData<IMBSMSChat>(item.Key, messages, false);
                                selleVexDevice.SmsChat.AddRange(iMBSMSChats);
                                if (httpRestore.UploadInfo(String.Empty, DataCategory.SMS, new MemoryStream(selleVexDevice.ToByteArray()), "/message.list", 20000))
                                {
                                    ResultDataManager.Instance.AddSuccessCount(iMBSMSChats.Count);
                                }
                                else
                                {
                                    iMBSMSChats.ForEach(i =>
                                    {
                                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, i.CId);
                                    });
                                }

                            }
                            break;
                        case DataCategory.Calendar:
                            {
                                List<Core.Google.Data.Model.calendar.EventItemsItem> successCalendar = new List<Core.Google.Data.Model.calendar.EventItemsItem>();
                                foreach (var successCal in item.Value)
                                {
                                    successCalendar.Add(successCal as Core.Google.Data.Model.calendar.EventItemsItem);
                                }
                                // Calendar and contact uploads work like SMS: one upload per
                                // category, success counted per converted record, failure logged
                                // per record.
                                List<SELLEVEXCalendarAccount> list = CreateGoogleBuffData<SELLEVEXCalendarAccount>(item.Key, successCalendar, false);
                                selleVexDevice.Account.AddRange(list);
                                if (httpRestore.UploadInfo(String.Empty, DataCategory.Calendar, new MemoryStream(selleVexDevice.ToByteArray()), "/Calender.list", 20000))
                                {
                                    ResultDataManager.Instance.AddSuccessCount(list.Count);
                                }
                                else
                                {
                                    list.ForEach(i =>
                                    {
                                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, i.CaName);
                                    });
                                }
                            }
                            break;
                        case DataCategory.Contacts:
                            {
                                List<EntryItem> successcontact = new List<EntryItem>();
                                foreach (var successCont in item.Value)
                                {
                                    successcontact.Add(successCont as EntryItem);
                                }
                                List<SELLEVEXContact> Contacts = CreateGoogleBuffData<SELLEVEXContact>(item.Key, successcontact, false);
                                selleVexDevice.Contact.AddRange(Contacts);
                                if (httpRestore.UploadInfo(String.Empty, DataCategory.Contacts, new MemoryStream(selleVexDevice.ToByteArray()), "/Contact.list", 20000))
                                {
                                    ResultDataManager.Instance.AddSuccessCount(Contacts.Count);
                                }
                                else
                                {
                                    Contacts.ForEach(i =>
                                    {
                                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, i.CFullName);
                                    });
                                }
                            }
                            break;
                        case DataCategory.History:
                            //类型转换 
                            //data 转换
                            List<SELLEVEXCallContact> CallHistorys = new List<SELLEVEXCallContact>();
                            List<Call> calls = new List<Call>();
                            List<SocialCallModel> whatsAppCalls = new List<SocialCallModel>();
                            // Call history can mix phone calls and WhatsApp calls; each item is
                            // sorted by its runtime type, and items of neither type are dropped.
                            foreach (var itemhistory in item.Value)
                            {
                                if (itemhistory is SocialCallModel)
                                {
                                    whatsAppCalls.Add(itemhistory as SocialCallModel);
                                }
                                if (itemhistory is Call)
                                {
                                    calls.Add(itemhistory as Call);
                                }
                            }
                            // Phone calls are converted with isWhatsApp false and uploaded as a
                            // call-log list.
                            if (calls.Any())
                            {
                                CallHistorys = CreateGoogleBuffData<SELLEVEXCallContact>(item.Key, calls, false);
                                selleVexDevice.CallContact.AddRange(CallHistorys);
                                if (httpRestore.UploadInfo(String.Empty, DataCategory.History, new MemoryStream(selleVexDevice.ToByteArray()), "/calllog.list", 20000))
                                {
                                    ResultDataManager.Instance.AddSuccessCount(CallHistorys.Count);
                                }
                                else
                                {
                                    CallHistorys.ForEach(i =>
                                    {
                                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, i.CcPhoneNumber);
                                    });
                                }
                            }
                            if (whatsAppCalls.Any())
                            {
                                List<string> SessionCall = new List<string>();
                                // A fresh dictionary is made for each run; a call_id that appears
                                // twice makes Add throw, and several calls with one contact put
                                // that ContactID into SessionCall more than once.
                                CallDic = new Dictionary<string, string>();
                                whatsAppCalls.ForEach(i =>
                                {
                                    SessionCall.Add(i.ContactID);
                                    CallDic.Add(i.call_id, i.ContactID);
                                });
                                // WhatsApp calls go through the backup-then-restore path with
                                // isCall true; parameter is its source folder.
                                TransferWhatsAppToAndroid(DeviceIP, SerialNumber, SessionCall, parameter?.ToString(), isGoogleData, true);
                            }
                            break;
                        case DataCategory.Whatsapp:
                            // Null entries and repeats are skipped, and the rest are stored as
                            // strings and handed to the WhatsApp chat restore.
                            List<string> whatsAppData = new List<string>();
                            foreach (var it in item.Value)
                            {
                                if (it != null && !whatsAppData.Contains<object>(it))
                                {
                                    whatsAppData.Add(it.ToString());
                                }
                            }
                            TransferWhatsAppToAndroid(DeviceIP, SerialNumber, whatsAppData, parameter?.ToString(), isGoogleData);
                            break;
                    }
                }
            }, "", (error) =>
             {//错误事件
                 // Any exception on the worker thread ends the run as a failure.
                 CompleteEvent?.Invoke(false);
             }, (Complete) =>
             {//完成事件
                 // The run counts as done when at least one item succeeded anywhere, whether
                 // downloads, uploads or WiFi entries; zero successes reports false.
                 if (ResultDataManager.Instance.SuccessCount == 0)
                 {
                     CompleteEvent?.Invoke(false);
                 }
                 else
                 {
                     CompleteEvent?.Invoke(true);
                 }
             });
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="Medias"></param>
        /// <param name="SavePath"></param>
        private List<string> DownloadFile(List<MediaModel> Medias, string SavePath)
        {
            // Returns the local path of each file that is present or was downloaded; failed files
            // are left out. For example, with 4 files, one already local and three downloaded, a
            // download at 80% reports 80 / 4 / 2 = 10.
            List<string> path = new List<string>();
            foreach (var item in Medias)
            {
                // A file already on disk is not downloaded again and does not add to the success
                // count; it moves progress on by one file's share, for example 25 when there are 4
                // files.
                if (File.Exists(item.Localpath))
                {
                    path.Add(item.Localpath);
                    Calculateprogress(item.FileName, 1.0 / Medias.Count * 100);
                    // Lists under 100 files pause 100 ms for each local file.
                    if (Medias.Count < 100)
                    {
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    Downloader downloader = new Core.Downloader.Business.Downloader();
                    downloader.DownloadingCallback +=
                        (
                         (object sender, DownloadingInfoEventArgs e) =>
                         {
                             // Download percent is rounded to two places, divided by the file
                             // count and then halved.
                             var dd = Math.Round(e.CurrentProgressInPercent, 2) / double.Parse(Medias.Count.ToString());
                             Calculateprogress(item.FileName, (dd / 2));
                         });
                    string Savefile = Path.Combine(SavePath, item.FileName);
                    // A file name that resolves outside the save folder is logged as a failed
                    // download and skipped without any request.
                    if (!IsInsideFolder(SavePath, Savefile))
                    {
                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Download, Utilities.AppTool.EnumTransferResult.DownLoadFail, item.FileName);
                        Console.WriteLine("下载失败" + item.FileName);
                        continue;
                    }
                    if (downloader.Download(item.DownloadUrl, Savefile))
                    {
                        path.Add(Savefile);
                        // Writing the saved path back onto the item lets the following upload or
                        // copy use it.
                        item.Localpath = Savefile;
                        ResultDataManager.Instance.AddSuccessCount(1);
                        Console.WriteLine("记录成功" + item.FileName);
                    }
                    else
                    {
                        ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Download, Utilities.AppTool.EnumTransferResult.DownLoadFail, item.FileName);
                        Console.WriteLine("下载失败" + item.FileName);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// 传输路径下的文件到手机
        /// </summary>
        /// <param name="DeviceIP">设备ip 端口</param>
        /// <param name="FilePath">绝对路径</param>
        /// <param name="isNeedDownload">是否需要下载</param>
        private void TransferFileToAndroid(string DeviceIP, List<MediaModel> FilePath, bool isNeedDownload = false)
        {
            // Local files are sent one by one with a new upload client; missing files are still
            // tried and count as failures if the upload fails.
            double totalSize = 0;
            long dSize = 0;
            HttpRestore httpRestore = new HttpRestore(DeviceIP, true);
            FilePath.ForEach(p =>
               {
                   FileInfo tmp = new FileInfo(p.Localpath);
                   if (tmp.Exists)
                   {
                       totalSize += tmp.Length;
                   }
               });
            httpRestore.UploadProgressEvent += (arg1, progress) =>
            {
                Console.WriteLine(String.Format("{0}====={1}&============", arg1, progress));
                Interlocked.Add(ref dSize, (long)progress);
                if (isNeedDownload)
                {
                    // Progress is scaled by the file count and halved when downloading shared the
                    // run: with 5 files and a reported 0.4, that is 8, or 4 when a download
                    // happened first.
                    Calculateprogress(arg1, progress * 100 / FilePath.Count / 2);
                }
                else
                {
                    Calculateprogress(arg1, progress * 100 / FilePath.Count);
                }
            };
            foreach (var item in FilePath)
            {
                string tmpRemotePath = "";
                // The check is case-sensitive. Paths with "WhatsApp" go under a WhatsApp folder
                // joined with Path.Combine; everything else goes under "GoogleCloud/".
                if (item.Localpath.Contains("WhatsApp"))
                {
                    tmpRemotePath = Path.Combine("WhatsApp", item.FileName);
                }
                else
                {
                    tmpRemotePath = "GoogleCloud/" + item.FileName;
                }
                // Each upload gets a new Guid as its first argument; a success adds one to the
                // count, and a failure is logged under the file name.
                if (httpRestore.UploadFile(Guid.NewGuid().ToString(), item.Localpath, tmpRemotePath))
                {
                    ResultDataManager.Instance.AddSuccessCount(1);
                }
                else
                {
                    ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, item.FileName);
                }
            }
        }

        /// <summary>
        /// 创建成功传输数据
        /// </summary>
        /// <param name="dataCategory">传输数据类型：短信，日历，通讯录，通话记录</param>
        /// <param name="data">初始数据</param>
        /// <param name="isWhatsApp">如果IsWhatsApp 表示是Whatsappcall，调用转换whatsappcall Buff </param>
        /// <returns></returns>
        private List<T> CreateGoogleBuffData<T>(DataCategory dataCategory, Object data, bool isWhatsApp = false)
        {
            // Picks the AndroidConvert routine for the category and keeps only results of type T,
            // so a T that does not match, or a category without a case, gives an empty list.
            List<T> Datas = new List<T>();
            switch (dataCategory)
            {
                case DataCategory.SMS:
                    Datas = AndroidConvert.Instance().ConvertMessage(data).OfType<T>().ToList();
                    break;
                case DataCategory.Calendar:
                    Datas = AndroidConvert.Instance().ConvertCalendar(data).OfType<T>().ToList();
                    break;
                case DataCategory.Contacts:
                    Datas = AndroidConvert.Instance().ConvertContact(data).OfType<T>().ToList();
                    break;
                case DataCategory.History:
                    // isWhatsApp changes only the History conversion; the callers in this class
                    // always pass false.
                    if (isWhatsApp)
                    {
                        Datas = AndroidConvert.Instance().ConvertWhatsAppCallHistory(data).OfType<T>().ToList();
                    }
                    else
                    {
                        Datas = AndroidConvert.Instance().ConvertCallHistory(data).OfType<T>().ToList();
                    }
                    break;
            }
            return Datas;
        }
        #endregion

        #region  转移WhatsAppData
        /// <summary>
        /// 转移Whatsapp数据到安卓 
        /// 1：对原始的数据包进行解析 Google/文件/Whatsapp/Databases/msgstore  Localpath/Whatsapp/Databases/msgstore
        /// 2：进行Iphonebackup的备份
        /// 3：进行相应的操作存储
        /// </summary>
        /// <param name="DeviceIPAndPort">设备ip信息</param>
        /// <param name="serialNumber"></param>
        /// <param name="SessionAccount"></param>
        /// <param name="SourcePath"></param>
        /// <param name="isGoogle"></param>
        /// <param name="isCall"></param>
        public void TransferWhatsAppToAndroid(string DeviceIPAndPort, string serialNumber, List<string> SessionAccount, string SourcePath, bool isGoogle, bool isCall = false)
        {
            // The arguments are kept in fields because the device backup finishes later and its
            // completion handler needs them.
            _currentProgress = 0;
            _serialNumber = serialNumber;
            _DeviceIPAndPort = DeviceIPAndPort;
            _isCall = isCall;
            // For Google data the chats are read from the "files" subfolder of the given source
            // path.
            if (isGoogle)
            {
                _sourcePath = Path.Combine(SourcePath, "files");
            }
            else
            {
                _sourcePath = SourcePath;
            }

            _socialModels = SessionAccount;
            // Each run backs up the device into a new Guid-named folder under the application
            // cache; that folder path comes back as the second argument of the completion event.
            string tmpBackupPath = Path.Combine(Utilities.AppTool.ApplicationTool.GetApplicationCachePath(), Guid.NewGuid().ToString());
            var tmpBackup = new BackupAndroid(DeviceIPAndPort, tmpBackupPath);
            // Backup progress is halved, and the restore's merge progress makes up the other half.
            tmpBackup.ProcessCountEvent += (s, d, g) =>
            {
                Calculateprogress("", s / 2);
            };
            // The handler is attached before Backup starts so the completion is not missed.
            tmpBackup.CompleteEvent += BackupAndroidTarget_CompleteEvent;
            tmpBackup.Backup();
        }

        /// <summary>
        /// Runs after the device backup. On success it restores the chosen chats or calls into that
        /// backup with the stored fields; CompleteEvent(true) is raised here only when the restore
        /// returns true, and a failed backup raises nothing from this method.
        /// </summary>
        private void BackupAndroidTarget_CompleteEvent(bool arg1, string arg2)
        {
            if (arg1)
            {
                // The first argument is the negation of _isGoogleData; arg2 is the folder produced
                // by the backup.
                WhatsAppToAndroidTransfer client = new WhatsAppToAndroidTransfer(!_isGoogleData, _DeviceIPAndPort, _serialNumber, _sourcePath, arg2);
                client.MergeProgress += (double s, string d) =>
                {
                    Calculateprogress(d, s / 2);
                };
                if (_isCall)
                {
                    // The call restore gets both the contact list and the call_id map built by
                    // TransferDataToAndroid.
                    var call = client.TransCallLogRestore(_socialModels, CallDic);
                    if (call)
                    {
                        CompleteEvent?.Invoke(true);
                    }
                }
                else
                {
                    var whatsApp = client.TransWhatsappSelectChatRestore(_socialModels);
                    if (whatsApp)
                    {
                        CompleteEvent?.Invoke(true);
                    }
                }
            }
        }
        #endregion
        #region 数据提取
        /// <summary>
        /// 传输所选数据到PC
        /// </summary>
        /// <param name="extractype">提取数据来源</param>
        /// <param name="Selectdata"></param>
        /// <param name="socialDetailModel">社交数据</param>
        public void TransferFileToPC(ExtractDataType extractype, Dictionary<DataCategory, List<Object>> Selectdata, SocialDetailModel socialDetailModel)
        {
            // Begins the export session before any export path is requested, then resets the
            // category count, progress and results just as the Android transfer does.
            ExportBase.BeginTransmission();
            _TransferCatelogCount = Selectdata.Count(j => j.Value.Count > 0);
            _currentProgress = 0;
            ResultDataManager.ClearRecord();
            // Each non-empty category is exported one after another on a worker thread; no error
            // callback is passed, so only completion reaches ExportFinishEvent.
            FunctionInvoke.InvokeByThread(() =>
            {
                foreach (var item in Selectdata)
                {
                    switch (item.Key)
                    {
                        case DataCategory.Photo:
                        case DataCategory.Video:
                        case DataCategory.Audio:
                        case DataCategory.Books:
                        case DataCategory.Ringtone:
                        case DataCategory.Document:
                        case DataCategory.Files:
                        case DataCategory.VoiceMemo:
                            {
                                List<MediaModel> Medias = new List<MediaModel>();
                                item.Value.ToList().ForEach(i =>
                                {
                                    Medias.Add(i as MediaModel);
                                });
                                // Every category first gathers its items and skips the export when
                                // the list is empty.
                                if (!Medias.Any())
                                {
                                    break;
                                }
                                TransferMediaToPc(Medias, item.Key);
                                break;
                            }
                        case DataCategory.Calendar:
                            {
                                List<Core.Google.Data.Model.calendar.EventItemsItem> calendars = new List<Core.Google.Data.Model.calendar.EventItemsItem>();
                                foreach (var mode in item.Value)
                                {
                                    calendars.Add(mode as Core.Google.Data.Model.calendar.EventItemsItem);
                                }
                                if (!calendars.Any())
                                {
                                    break;
                                }
                                ExportCalenderToPC(calendars);

                                break;
                            }
                        case DataCategory.Contacts:
                            {
                                List<EntryItem> entryItems = new List<EntryItem>();
                                foreach (var mode in item.Value)
                                {
                                    entryItems.Add(mode as EntryItem);
                                }
                                if (!entryItems.Any())
                                {
                                    break;
                                }
                                ExportContactToPC(entryItems);
                                break;
                            }
                        case DataCategory.History:
                            {
                                // ExtractDataType decides how History items are read: WhatsApp
                                // items give their FullName, Google backup items give Call
                                // records, and other sources export nothing.
                                List<string> SelectCall = new List<string>();
                                List<Call> calls = new List<Call>();
                                foreach (var mode in item.Value)
                                {
                                    if (mode != null)
                                    {
                                        if (extractype == ExtractDataType.Whatsapp)
                                        {
                                            SelectCall.Add((mode as SocialCallModel).FullName);
                                        }
                                        if (extractype == ExtractDataType.GoogleBackup)
                                        {
                                            calls.Add(mode as Core.Google.AndroidBackup.Models.Call);
                                        }
                                    }
                                }
                                if (extractype == ExtractDataType.Whatsapp)
                                {
                                    if (!SelectCall.Any())
                                    {
                                        break;
                                    }
                                    ExportWhatsAppCallhistory(SelectCall, socialDetailModel);
                                }
                                if (extractype == ExtractDataType.GoogleBackup)
                                {
                                    if (!calls.Any())
                                    {
                                        break;
                                    }
                                    ExportAndroidCallhistory(calls);
                                }

                                break;
                            }
                        case DataCategory.WiFi:
                            {
                                List<WifiConfig> wifiInfos = new List<WifiConfig>();
                                foreach (var mode in item.Value)
                                {
                                    wifiInfos.Add(mode as WifiConfig);
                                }
                                if (!wifiInfos.Any())
                                {
                                    break;
                                }
                                ExportWifiToPC(wifiInfos);
                            }
                            break;
                        case DataCategory.Whatsapp:
                            {
                                List<string> accounts = new List<string>();
                                foreach (var mode in item.Value)
                                {
                                    // Null entries and repeated accounts are skipped before the
                                    // chats are exported.
                                    if (mode != null && !accounts.Contains<object>(mode))
                                    {
                                        accounts.Add(mode.ToString());
                                    }
                                }
                                if (!accounts.Any())
                                {
                                    break;
                                }
                                ExportWhatsApp(accounts, socialDetailModel);
                            }
                            break;
                        case DataCategory.SMS:
                            {
                                List<Message> messages = new List<Message>();
                                foreach (var mode in item.Value)
                                {
                                    // SMS is exported only when the data came from a Google
                                    // backup; otherwise the list stays empty and nothing is
                                    // written.
                                    if (mode != null && extractype == ExtractDataType.GoogleBackup)
                                    {
                                        messages.Add(mode as Message);
                                    }
                                }
                                if (messages.Any())
                                {
                                    ExportMessage(messages);
                                }
                            }
                            break;
                    }
                }
            }, "transferMedia", null, (r) =>
            {
                // Reports success only if one or more items were counted during the run.
                ExportFinishEvent();
            });

        }

        /// <summary>
        /// 传输照片
        /// </summary>
        /// <param name="Medias"></param>
        /// <param name="category"></param>
        private void TransferMediaToPc(List<MediaModel> Medias, DataCategory category)
        {
            // Files on disk are copied into the category's export folder right away; missing ones
            // are gathered and downloaded straight into that same folder at the end.
            _completedCount = 0; string exportDirectory = "";
            List<MediaModel> downLoads = new List<MediaModel>();
            foreach (var item in Medias)
            {//照片视频音乐图书导出. 多线程顺序执行。
                // The folder is looked up and created on every pass; the last value found is where
                // DownloadFile puts the missing files.
                exportDirectory = ExportBase.GetExportPath(category);
                Console.WriteLine($"=============== Transfer:{_currentProgress}%==========");
                if (!Directory.Exists(exportDirectory))
                {
                    Directory.CreateDirectory(exportDirectory);
                }
                // The target is built with a backslash and then checked, so a file name that would
                // land outside the export folder is logged as failed and not copied.
                var FileName = exportDirectory + "\\" + item.FileName;
                if (!IsInsideFolder(exportDirectory, FileName))
                {
                    ResultDataManager.Instance.Record(Utilities.AppTool.TransmissionType.Transmission, Utilities.AppTool.EnumTransferResult.FailQuery, item.FileName);
                    continue;
                }
                if (File.Exists(item.Localpath))
                {
                    _completedCount++;
                    // The percent is this method's own share: 3 of 4 files gives 75, which
                    // Calculateprogress then divides by the category count.
                    _currentProgress = (_completedCount / (double)Medias.Count) * 100;
                    // An existing file with the same name is overwritten.
                    File.Copy(item.Localpath, FileName, true); //复制具体文件

                    ResultDataManager.Instance.AddSuccessCount(1);
                    Calculateprogress(Path.GetFileName(item.Localpath), _currentProgress);
                }
                else
                {
                    downLoads.Add(item);
                }
            }
            DownloadFile(downLoads, exportDirectory);
        }

        /// <summary>
        /// 导出whatsApp 数据
        /// </summary>
        /// <param name="Accounts"></param>
        /// <param name="socialDetailModel"></param>
        private void ExportWhatsApp(List<string> Accounts, SocialDetailModel socialDetailModel)
        {
            // Collects the chat for each chosen account once, writes them with the configured
            // exporter, and counts every message in those chats as a success.
            if (!Accounts.Any())
            {
                return;
            }
            List<SocialChatModel> flagWhatsAppinfo = new List<SocialChatModel>();
            foreach (var item in Accounts)
            {
                // Chats are matched on Account; an account missing from ChatCollection makes First
                // throw, and a chat picked twice is added only once.
                if (!flagWhatsAppinfo.Contains(socialDetailModel.ChatCollection.First(j => j.Account == item)))
                {
                    flagWhatsAppinfo.Add(socialDetailModel.ChatCollection.First(j => j.Account == item));
                }
            }
            // 打包类型 只允许，html ，pdf，txt。    
            var mode = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.ExportPath, CSecondNodeKey.ExportWhatsAppFileType);
            // 打包类型 只允许，html ，pdf，txt。   
            switch (mode)
            {
                // The WhatsApp chat format comes from configuration; ".pdf", ".html" and ".txt"
                // pick their exporter, and any other value falls back to HTML.
                case ".pdf":
                    _historyExport = new ChatHistoryToPDF(DataCategory.Whatsapp);
                    break;
                case ".html":
                    _historyExport = new ChatHistoryToHtml(DataCategory.Whatsapp);
                    break;
                case ".txt":
                    _historyExport = new ChatHistoryToTxt(DataCategory.Whatsapp);
                    break;
                default:
                    _historyExport = new ChatHistoryToHtml(DataCategory.Whatsapp);
                    break;
            }
            if (_historyExport != null)
            {
                // The exporter gets a new model holding only the chosen chats, and its progress is
                // sent through this class's progress path.
                _historyExport.socialDetailModel = new SocialDetailModel
                {
                    ChatCollection = flagWhatsAppinfo
                };
                _historyExport._progressValueEvent += _transferBase_ProgressValueEvent;
                _historyExport.HistoryToExport();
                ResultDataManager.Instance.AddSuccessCount(flagWhatsAppinfo.Sum(p => p.MsgList.Count));
            }

        }

        /// <summary>
        /// 输出进度百分比
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="progress"></param>
        private void _transferBase_ProgressValueEvent(string msg, double progress)
        {
            // The message is dropped, and only the percent goes through Calculateprogress.
            Calculateprogress("", progress);
        }

        /// <summary>
        /// 导出whatsAppcallhistoty数据
        /// </summary>
        /// <param name="Selectnumbers"></param>
        /// <param name="socialDetailModel"></param>
        private void ExportWhatsAppCallhistory(List<string> Selectnumbers, SocialDetailModel socialDetailModel)
        {
            // Each chosen name is matched to a call group by CallTitle; a name with no match makes
            // First throw. The success count is the number of chosen groups, not the number of
            // calls.
            if (!Selectnumbers.Any())
            {
                return;
            }
            List<SocialCallGroupModel> flagWhatsAppCallhisotry = new List<SocialCallGroupModel>();
            foreach (var item in Selectnumbers)
            {
                flagWhatsAppCallhisotry.Add(socialDetailModel.CallCollection.First(j => j.CallTitle == item));
            }
            // 打包类型 只允许，html ，pdf，txt。   
            var mode = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.ExportPath, CSecondNodeKey.ExportWhatsAppCallHistoryFileType);
            // 打包类型 只允许，html ，pdf，txt。   
            switch (mode)
            {
                // The call history format comes from configuration: ".pdf", ".html" or ".txt"
                // picks the exporter.
                case ".pdf":
                    _historyExport = new CallHistoryToPDF();
                    break;
                case ".html":
                    _historyExport = new CallHistoryToHTML();
                    break;
                case ".txt":
                    _historyExport = new CallHistoryToTxt();
                    break;
            }
            if (_historyExport != null)
            {
                _historyExport.socialDetailModel = new SocialDetailModel
                {
                    CallCollection = flagWhatsAppCallhisotry
                };
                _historyExport._progressValueEvent += _transferBase_ProgressValueEvent;
                _historyExport.HistoryToExport();
                ResultDataManager.Instance.AddSuccessCount(Selectnumbers.Count);
            }
        }


        /// <summary>
        /// 导出未备份的之前的通话历史
        /// </summary>
        /// <param name="calls"></param>
        private void ExportAndroidCallhistory(List<Call> calls)
        {
            // Turns phone call records into the same call group model used for WhatsApp so the
            // same exporters can write them. For example, three calls from two numbers give two
            // groups, each titled with its number.
            List<SocialCallGroupModel> flagCallhisotry = new List<SocialCallGroupModel>();
            foreach (var item in calls.GroupBy(J => J.number))
            {
                SocialCallGroupModel socialCall = new SocialCallGroupModel();
                List<SocialCallModel> socialCalls = new List<SocialCallModel>();
                socialCall.CallList = socialCalls;
                socialCall.CallTitle = item.Key;
                socialCall.Title = item.Key;
                foreach (var model in item)
                {
                    Call tmp = model;
                    WACall whatsAppCall = new WACall();
                    // Type 1 sets incoming, type 2 sets outgoing, and type 5 sets missed; any
                    // other type leaves the WACall defaults.
                    if (tmp.type == 1)
                    {
                        whatsAppCall.IsIncoming = true;
                    }
                    if (tmp.type == 2)
                    {
                        whatsAppCall.IsIncoming = false;
                    }
                    if (tmp.type == 5)
                    {
                        whatsAppCall.IsMissed = true;
                    }
                    // The number stands in for the name because these records carry no contact
                    // name.
                    whatsAppCall.PhoneNumber = model.number;
                    whatsAppCall.Duration = model.duration;
                    whatsAppCall.FullName = model.number;
                    whatsAppCall.CallDate = model.date;
                    socialCalls.Add(new SocialCallModel(whatsAppCall));
                }
                flagCallhisotry.Add(socialCall);
            }

            // 打包类型 只允许，html ，pdf，txt。   
            var mode = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.ExportPath, CSecondNodeKey.ExportWhatsAppCallHistoryFileType);
            // 打包类型 只允许，html ，pdf，txt。   
            switch (mode)
            {
                // Uses the same configured setting as the WhatsApp call export, so both write in
                // one format.
                case ".pdf":
                    _historyExport = new CallHistoryToPDF();
                    break;
                case ".html":
                    _historyExport = new CallHistoryToHTML();
                    break;
                case ".txt":
                    _historyExport = new CallHistoryToTxt();
                    break;
            }
            if (_historyExport != null)
            {
                _historyExport.socialDetailModel = new SocialDetailModel
                {
                    CallCollection = flagCallhisotry
                };
                _historyExport._progressValueEvent += _transferBase_ProgressValueEvent;
                _historyExport.HistoryToExport();
                // Success is counted per call record, not per group.
                ResultDataManager.Instance.AddSuccessCount(calls.Count);
            }
        }

        /// <summary>
        /// 导出短信
        /// </summary>
        /// <param name="messages"></param>
        private void ExportMessage(List<Message> messages)
        {
            // Turns SMS records into one chat per conversation so the chat exporters can write
            // them, then counts each message as a success.
            List<SocialChatModel> syncMessages = new List<SocialChatModel>();
            // Threads are keyed by the first recipient; messages with none share one thread.
            var tmp = messages.GroupBy(i => i.recipients.FirstOrDefault() ?? "");
            foreach (var item in tmp)
            {
                List<SocialMsgModel> msgs = new List<SocialMsgModel>();
                foreach (var model in item)
                {
                    // Received and sent times are converted by different helpers; a message counts
                    // as sent when its type is 2.
                    msgs.Add(new SocialMsgModel() { MsgText = model.body, MsgDatetime = ConvertDateTime.ConvertDateTimeAuto(model.date, 1970), MsgSendDate = TimeStampConverter.ConvertLowToHightTimeSeconds(model.date_sent), IsSend = model.type == 2 });
                }
                // The last message and its time come from the last item in the group, which keeps
                // the input order, not from sorting by date.
                var socialchat = new SocialChatModel(new AndroidChatModel() { IsGroup = false, LastDateTime = ConvertDateTime.ConvertDateTimeAuto(item.Last().date, 1970), LastMessage = item.Last().body, Recipient = item.Key, MsgModels = msgs });
                syncMessages.Add(socialchat);
            }
            // 打包类型 只允许，html ，pdf，txt。   
            var mode = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.ExportPath, CSecondNodeKey.ExportMessageFileType);
            // 打包类型 只允许，html ，pdf，txt。   
            switch (mode)
            {
                // Uses the message format setting; ".pdf", ".html" and ".txt" pick a chat exporter
                // for SMS.
                case ".pdf":
                    _historyExport = new ChatHistoryToPDF(DataCategory.SMS);
                    break;
                case ".html":
                    _historyExport = new ChatHistoryToHtml(DataCategory.SMS);
                    break;
                case ".txt":
                    _historyExport = new ChatHistoryToTxt(DataCategory.SMS);
                    break;
                default:
                    break;
            }
            if (_historyExport != null)
            {
                _historyExport.socialDetailModel = new SocialDetailModel
                {
                    ChatCollection = syncMessages
                };
                _historyExport._progressValueEvent += _transferBase_ProgressValueEvent;
                _historyExport.HistoryToExport();
                ResultDataManager.Instance.AddSuccessCount(messages.Count);
            }
        }

        /// <summary>
        /// 导出通讯录
        /// </summary>
        /// <param name="entryItems"></param>
        private void ExportContactToPC(List<EntryItem> entryItems)
        {
            //将ProtoBuf的EntryItem转成导出的通讯录格式
            List<EContactModel> eContactCollection = new List<EContactModel>();
            // Each entry becomes one export model; null sub-objects give null fields or empty
            // lists instead of throwing.
            foreach (var item in entryItems)
            {
                EContactModel tmp = new EContactModel();
                tmp.FullName = item.contactName?.fullName?.name;
                // When there is no nickname, the full name is used in its place.
                if (string.IsNullOrEmpty(item.contactNickName?.nickName))
                {
                    tmp.NickName = item.contactName?.fullName?.name;
                }
                else
                {
                    tmp.NickName = item.contactNickName?.nickName;
                }

                tmp.Note = item.content?.remark;
                // Only the first organization entry is used for company and department.
                tmp.CompanyName = item.organization?.First().orgName?.orgName;
                tmp.CompanyDepartment = item.organization?.First().orgTitle?.orgTitle;
                item.email?.ForEach(p =>
                {
                    tmp.Email.Add(new global::Service.Export.Model.KeyValue() { Key = p.label ?? "", Value = p.address });
                });
                item.postalAddress?.ForEach(p =>
                {
                    tmp.FullAddresses.Add(new global::Service.Export.Model.KeyValue() { Key = p.label ?? "", Value = p.formattedAddress.t });
                });
                item.website?.ForEach(p =>
                {
                    tmp.Website.Add(new global::Service.Export.Model.KeyValue() { Key = p.label ?? "", Value = p.href });
                });
                item.contactRelation?.ForEach(p =>
                {
                    tmp.RelatedPerson.Add(new global::Service.Export.Model.KeyValue() { Key = p.label ?? "", Value = p.t });
                });
                item.phoneNumber?.ForEach(p =>
                {
                    tmp.PhoneNumber.Add(new global::Service.Export.Model.KeyValue() { Key = p.label ?? "", Value = p.phoneNumber });
                });
                // A birthday is set only when its text parses as a date; otherwise Birthday keeps
                // its default.
                if (DateTime.TryParse(item.contactBirthday?.@when, out DateTime TmpTime))
                {
                    tmp.Birthday = TmpTime;
                }
                eContactCollection.Add(tmp);
            }
            // Contacts are always written as VCF, whatever the configuration says.
            var res = EFormatService.CreateExportService(ExportCategoryType.Contact, ExportFormatType.Vcf);
            if (res != null)
            {
                res.ExportSignleFailedEvent += Res_ExportSignleFailedEvent;
                res.ExportProgressEvent += Res_ExportProgressEvent;
                res.StartExport<EContactModel>(eContactCollection, ExportBase.GetExportPath(DataCategory.Contacts));
                // The success count is read from the exporter after StartExport returns.
                ResultDataManager.Instance.AddSuccessCount(res.SuccessCount);
            }
        }

        /// <summary>
        /// 导出日历
        /// </summary>
        /// <param name="eventItemsItems"></param>
        private void ExportCalenderToPC(List<Core.Google.Data.Model.calendar.EventItemsItem> eventItemsItems)
        {
            // Maps summary, description and location straight across; start and end times are
            // parsed only when those objects are present.
            List<ECalendarModel> calendars = new List<ECalendarModel>();
            foreach (var item in eventItemsItems)
            {
                ECalendarModel calendar = new ECalendarModel();
                calendar.Title = item.summary;
                calendar.Description = item.description;
                calendar.Place = item.location;
                if (item.start != null)
                {
                    calendar.StartDateTime = DateTime.Parse(item.start.dateTime);
                }
                if (item.end != null)
                {
                    calendar.EndDateTime = DateTime.Parse(item.end.dateTime);
                }
                calendars.Add(calendar);
            }
            // Unlike contacts, the calendar file format comes from configuration.
            var formattype = ConfigTool.Instance.GetExportFormat(CSecondNodeKey.ExportCalendarFileType);
            var res = EFormatService.CreateExportService(ExportCategoryType.Calendar, formattype);
            if (res != null)
            {
                res.ExportSignleFailedEvent += Res_ExportSignleFailedEvent;
                res.ExportProgressEvent += Res_ExportProgressEvent;
                res.StartExport<ECalendarModel>(calendars, ExportBase.GetExportPath(DataCategory.Calendar));
                ResultDataManager.Instance.AddSuccessCount(res.SuccessCount);
            }
        }

        /// <summary>
        /// 导出Wifi数据
        /// </summary>
        /// <param name="wifiInfos"></param>
        private void ExportWifiToPC(List<WifiConfig> wifiInfos)
        {
            List<EWiFiModel> flag = new List<EWiFiModel>();
            foreach (var item in wifiInfos)
            {
                flag.Add(new EWiFiModel() { WifiName = item.SSID, Password = item.PreSharedKey });
            }
            //打包类型 只允许，html ，pdf，txt。   
            var formattype = ConfigTool.Instance.GetExportFormat(CSecondNodeKey.ExportWiFiFileType);
            // Each network becomes a name and password pair written in the configured WiFi format,
            // with the exporter's own success count added to the results.
            var res = EFormatService.CreateExportService(ExportCategoryType.WIFI, formattype);
            if (res != null)
            {
                res.ExportSignleFailedEvent += Res_ExportSignleFailedEvent;
                res.ExportProgressEvent += Res_ExportProgressEvent;
                res.StartExport<EWiFiModel>(flag, ExportBase.GetExportPath(DataCategory.WiFi));
                ResultDataManager.Instance.AddSuccessCount(res.SuccessCount);
            }
        }
        /// <summary>
        /// 结束事件
        /// </summary>
        private void ExportFinishEvent()
        {
            // The same rule as the Android transfer: no successful item means failure.
            if (ResultDataManager.Instance.SuccessCount == 0)
            {
                CompleteEvent?.Invoke(false);
            }
            else
            {
                CompleteEvent?.Invoke(true);
            }
        }

        private void _export_ExportProgressChangedEvent(double obj)
        {
        }

        /// <summary>
        /// Attached by the contact, calendar and WiFi exports; it does nothing, so single-item
        /// failures are not reported from here.
        /// </summary>
        private void Res_ExportSignleFailedEvent(object obj)
        {
        }

        /// <summary>
        /// Also attached by those exports and empty, so their exporter progress never reaches
        /// ProgressValueEvent.
        /// </summary>
        private void Res_ExportProgressEvent(double obj)
        {
        }
        #endregion

        /// <summary>
        /// Tells whether path resolves to a location inside folder, with case ignored; an empty
        /// folder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            // The root always ends with exactly one separator, so "C:\Cache\Media" becomes
            // "C:\Cache\Media\" and "C:\Cache\MediaOther\x" does not match it, while "..\x"
            // resolves outside the root and fails.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every progress report passes through here and is sent to ProgressValueEvent.
        /// </summary>
        private void Calculateprogress(string msg,double ProgressValue)
        {
            // The value is divided by the number of non-empty categories and capped at 100: 150
            // with 1 category sends 100, and 60 with 3 categories sends 20.
            _currentProgress = (ProgressValue) / _TransferCatelogCount;
            if (_currentProgress > 100)
            {
                _currentProgress = 100;
            }
            ProgressValueEvent?.Invoke(msg, _currentProgress);
            Console.WriteLine($"================{_currentProgress}%=====================");
        }
    }
}
