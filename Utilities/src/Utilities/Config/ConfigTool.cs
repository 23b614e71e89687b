/*
 * Keeps the application's settings as a nested dictionary held by one lazily created instance, and
 * stores it on disk as a binary property list. On first use the file is loaded, through a copy in
 * the cache folder when the copy succeeds. The loaded settings are discarded when the stored
 * version is below the current one or the content is not a dictionary; otherwise any missing
 * defaults are added. Getters and setters address values by a root key and an optional
 * second-level key, both enum names passed through EncryptString. Every save rewrites the whole
 * file through the cache path under a lock.
 */
namespace Utilities.Config
{
    using Utilities.AppTool;
    using Utilities.AES;
    using Utilities.Plist;
    using Utilities.Extensions;
    using Utilities.FileOperation;
    using Utilities.Disk;
    using Utilities.Exceptions;
    using System;
    using System.IO;
    using System.Collections.Generic;

    /// <summary>
    /// The stored key is the member's name run through EncryptString, not its number. Members may
    /// be reordered or added freely, but renaming one loses the values saved under the old name.
    /// </summary>
    public enum CRootKey
    {
        Settings,SoftwareLimitations, BetaTest, CheckUpdate, Regist,Version,FirstOpen,IsShowActive,
        RIB_Service, ERootKeyLangguage, IsFormExtra, Promotion, Localconfig, LastRemindBlackFridayKey, Product, LatestAutoCloseBlackFridayCouponByTime, CUpdateSetKey, CDataSetKey, ExportPath, RootKey_DocumentSetting, User, Common, PageConfig, Global, ExtractConfigFile, LastPath, LanguageConfig, Global_Config, IsRegister, ExportLocation, System,
    }

    /// <summary>
    /// Second-level keys follow the same naming rule as CRootKey, so renaming a member orphans its
    /// saved values. They are looked up only inside the section of a given root key.
    /// </summary>
    public enum CSecondNodeKey
    {
        //Settings

        //语言文化
        SSoftwareCulture,
        //名字
        SUserName,
        //邮箱
        SEmail,
        //用户描述信息
        SCrashMsg,


        //跳过更新
        SkipUpdate,
        //跳过的更新版本号
        SkipVersion,




        //软件限制

        //登陆的邮箱
        SREmail,
        //登陆的订单号
        SROrderID,
        SRCurrentUsingOrder,
        //机器码
        SRMachineCode,
        //设备码


        SRDeviceCode,
        //设备数

        SRAvailableCount,
        //正在等待激活的订单号
        SRWaitList,
        //已经激活的订单号
        SRConnectedList,

        //默认保存路径
        SGBackupSavePath,
        /// <summary>
        /// SBackupSavePath and SExportSavePath get the same default from GetDefaultSetting: the
        /// checked Documents path, or the fallback folder.
        /// </summary>
        SBackupSavePath,
        SExportSavePath,

        LoginPhoneCountryCode,



        /// <summary>
        /// Each format value is stored as a dot plus an ExportFormatType name, such as ".vcf".
        /// GetExportFormat strips the dots before parsing.
        /// </summary>
        SContactFormat,
        SCalllogFormat,
        SMessageFormat,
        SCalenderFormat,
        SWhatsAppFormat,
        SLineFormat,
        SWiFiFormat,


        SIsPrompt,




        /// <summary>
        /// SoftwareLimitations stores these two as EncryptData output rather than plain text,
        /// starting from the encrypted form of "0".
        /// </summary>
        SRReinstall,
        SRCleanSystem,

        /// <summary>
        /// The default is a WhatsAppBackup folder on the drive chosen by DiskTool.GetMaxDiskSpace.
        /// Unlike the other default paths, it is not passed through DirectoryTool.CheckFolder.
        /// </summary>
        SWhatsAppBakupPath,
        upgradeNishimsUsedTime, cleanNishimsUsedTiem, ESecondNodeKeyIOS, PromotionMemoMonth, IsRgister, FilterUpdatePushIfSameOrEarlierConfig, FilterUpdatePushVersionNumberConfig, CAutoUpdate, CAutoUpdateVersion, CLanguageKey, CDisClaimer, CDefaultExportPath, CExportMessageFormat, CExportEventsFormat, CExportContactFormat, CExportCallLogFormat, CExportWhatsAppFormat, CExportLineFormat, CExportWifiFormat, ExportWhatsAppFileType, ExportWhatsAppCallHistoryFileType, ExportMessageFileType, ExportCalendarFileType, ExportWiFiFileType, SecondNode_IsToExportGuidePage, Email, PrimaryUserName, Language, TranserWAToUseConfigPath, IsMobileDetectedConnected, IsHaveContactToPC, SuppressPage_Extract_SelectExportDataTypeView, LanguageConfigFirst, Global_DecryptTip, IsRegister, ExportPath, VCard2, WeChatFormat, KakaoTalkFormat, TXT, ICS, VCard, HTML, Export_CustomSavePath,
    }

    public enum ExportFormatType
    {
        /// <summary>
        /// unknown is 0 and the formats count up from 1; XML and EXCEL follow at 6 and 7. Each
        /// alias below shares a number with its lowercase form, so both spellings parse to the same
        /// value.
        /// </summary>
        unknown,
        html,
        csv,
        txt,
        pdf,
        vcf,
        XML, EXCEL,
        // Names the export code uses for the formats above.
        HTML = html, TXT = txt, CSV = csv, VCF = vcf, Vcf = vcf, PDF = pdf,
    }

    /// <summary>
    /// 系统配置文件操作工具
    /// </summary>
    public class ConfigTool
    {
        /// <summary>
        /// Used as the folder name appended to the fallback save path when Documents cannot be
        /// used.
        /// </summary>
        public const string appName = "DroidKit";

        public bool IsSendWindowHookMsg { get; set; } = false;

        public bool IsHandleAdbConnect { get; set; } = false;

        public const int _limitTime = 3;

        /// <summary>
        /// Double-checked lock: the outer test skips locking once the instance exists, and the
        /// inner test stops two threads that both saw null from each creating an instance. The
        /// constructor loads or creates the settings file, so the first access does disk work.
        /// </summary>
        public static ConfigTool Instance
        {
            get
            {
                if(_configTool == null)
                {
                    lock (_lockInit)
                    {
                        if (_configTool == null)
                        {
                            _configTool = new ConfigTool();
                        }
                    }
                }
                return _configTool;

            }
        }

        /// <summary>
        /// 配置名称
        /// </summary>
        protected readonly string _configName = "settings";

        /// <summary>
        /// 配置文件版本，不同的版本的配置文件将会被删除。
        /// </summary>
        protected readonly int _configVersion = 4;

        /// <summary>
        /// 配置文件路径
        /// </summary>
        private string _configPath;

        /// <summary>
        /// 配置文件缓存目录
        /// </summary>
        private string _configCachePath;

        /// <summary>
        /// 配置信息
        /// </summary>
        private Dictionary<string, object> _settings;

        /// <summary>
        /// 加载配置文件
        /// </summary>
        private ConfigTool()
        {
            // Must run before LoadConfig, which reads both paths it sets.
            InitPath();
            LoadConfig();
        }

        /// <summary>
        /// 初始化配置文件路径
        /// </summary>
        private void InitPath()
        {
            // The settings file and its working copy share a file name but sit in different
            // folders: the application's config folder and its cache folder.
            _configPath = Path.Combine(ApplicationTool.GetAppConfigSaveFolderPath(), _configName);
            _configCachePath = Path.Combine(ApplicationTool.GetApplicationCachePath(), _configName);
        }

        private static object _lockInit = new object();

        /// <summary>
        /// 加载配置文件
        /// </summary>
        private void LoadConfig()
        {
            //添加配置文件
            if (_configPath.IsExistsFile())
            {
                // Reads the real file when the copy into the cache folder fails; a CopyFile result
                // of 0 is taken as success.
                string readPath = _configPath;
                //复制到缓存文件成功，则从缓存文件里面读取
                if (FileTool.CopyFile(_configPath, _configCachePath) == 0)
                {
                    readPath = _configCachePath;
                }
                // The cast gives null when the root of the file is not a dictionary.
                // CheckConfigVersion and the null test below then replace the content with
                // defaults.
                _settings = PListReadWrite.readPlist(readPath) as Dictionary<string, object>;

                //对比版本
                CheckConfigVersion();

                // Null here means unreadable content or an outdated version. CreateDefaultConfig
                // then overwrites the file with defaults, discarding every saved value.
                if (_settings == null)
                {
                    //如果配置文件中内容有误，则创建默认配置文件。
                    CreateDefaultConfig();
                }
                else
                {
                    //将默认配置与配置文件中的内容进行对比
                    if (CheckSetting(GetDefaultConfig(), _settings))
                    {
                        //补充了缺失的配置项，则保存到配置文件中。
                        SaveConfig();
                    }
                    // The cache copy is removed only in this branch. In the default branch,
                    // SaveConfig already deletes it before and after writing.
                    FileTool.DeleteFile(_configCachePath);
                }
            }
            else
            {
                //创建配置文件
                CreateDefaultConfig();
            }
        }

        private void CheckConfigVersion()
        {
            // Whenever the settings are reset, either because they are unreadable or because their
            // version is below _configVersion, this folder under the user's ApplicationData is
            // deleted as well.
            string bfpath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                "calriVio", "BackupDecryption");

            if (_settings == null)
            {
                DirectoryTool.DeleteFolder(bfpath);

                return;
            }

            // Example: a file saved with version 3 is below _configVersion 4, so _settings becomes
            // null and LoadConfig rebuilds the defaults. A file with version 4 or higher is kept.
            int version = GetValveOfRoot<int>(CRootKey.Version);
            if (version < _configVersion)
            {
                _settings = null;
                DirectoryTool.DeleteFolder(bfpath);
            }
        }

        /// <summary>
        /// 检查配置文件，如果补充或修正了配置项，则返回true
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private bool CheckSetting(Dictionary<string, object> source, Dictionary<string, object> target)
        {
            // Merges defaults into target recursively and reports whether anything changed. A
            // missing key gets the default value. An existing key keeps its value unless the
            // default is a dictionary: then a dictionary in target is merged level by level, and
            // any other value there is replaced by the default dictionary. Extra keys in target
            // are never removed. Example: a Settings section lacking SIsPrompt gets false added
            // and the call returns true, so LoadConfig saves.
            bool result = false;
            foreach (var item in source)
            {
                if (!target.ContainsKey(item.Key))
                {
                    // Inserts the default object itself, not a copy; GetDefaultConfig builds new
                    // dictionaries on each call, so nothing else holds them.
                    target.Add(item.Key, item.Value);
                    result = true;
                }
                else
                {
                    if (item.Value is Dictionary<string, object> sd)
                    {
                        var tempDic = target[item.Key];
                        if (tempDic is Dictionary<string, object> td)
                        {
                            bool temp = CheckSetting(sd, td);
                            // Once any branch has changed something, result stays true; a later
                            // sub-dictionary with no changes cannot reset it.
                            if (!result)
                            {
                                result = temp;
                            }
                        }
                        else
                        {
                            // A scalar or wrongly typed value where a section belongs is replaced
                            // by the whole default section, dropping that value.
                            target[item.Key] = item.Value;
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 创建默认
        /// </summary>
        private void CreateDefaultConfig()
        {
            // Replaces all settings in memory and writes them at once, so the file exists after
            // the first run.
            _settings = GetDefaultConfig();
            SaveConfig();
        }

        /// <summary>
        /// 获取默认配置项值内容
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetDefaultConfig()
        {
            // Version is written as _configVersion, so a freshly created file passes the version
            // check on the next start. FirstOpen starts as true and IsShowActive as
            // default(DateTime), which is DateTime.MinValue.
            return new Dictionary<string, object>
            {
                { MatchCRootKey(CRootKey.Version), _configVersion },
                { MatchCRootKey(CRootKey.Settings), GetDefaultSetting()},
                { MatchCRootKey(CRootKey.SoftwareLimitations), GetDefaultSoftwareLimitations()},
                { MatchCRootKey(CRootKey.BetaTest), GetDefaultBetaTest()},
                { MatchCRootKey(CRootKey.CheckUpdate), GetDefaultUpdate()},

                { MatchCRootKey(CRootKey.FirstOpen), true},
                { MatchCRootKey(CRootKey.IsShowActive), default(DateTime)}
            };
        }

        /// <summary>
        /// 获取默认设置项值
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetDefaultSetting()
        {
            Dictionary<string, object> root = new Dictionary<string, object>();

            string downloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // An empty result from CheckFolder triggers the fallback below.
            downloadPath = DirectoryTool.CheckFolder(downloadPath);
            //downloadPath返回值为空时，表示Documents文件夹，已经不能新建文件夹，
            //此时则创建新的
            if (downloadPath.IsNullOrEmpty())
            {
                downloadPath = DiskTool.GetMaxDiskSpace("calriVio").Combine(appName);
            }
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SBackupSavePath), downloadPath);

            // Stored as whatever CheckFolder returns, which may be empty; no fallback applies
            // here, unlike downloadPath.
            var folderPath = System.IO.Path.Combine(DiskTool.GetMaxDiskSpace("calriVioBackup"), "WhatsApp Google Backup");
            folderPath = DirectoryTool.CheckFolder(folderPath);
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SGBackupSavePath), folderPath);
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SExportSavePath), downloadPath);


            // The culture defaults to en-US whatever the system culture is.
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SSoftwareCulture), "en-US");
            // This gives ".vcf" for contacts, ".csv" for calendar, ".html" for call log, messages,
            // LINE and WhatsApp, and ".txt" for WiFi. Because several ExportFormatType names share
            // a value, ToString may return an alias such as VCF; GetExportFormat parses either
            // spelling to the same value.
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SContactFormat), "."+ GetDefaultExportFormat(CSecondNodeKey.SContactFormat).ToString());
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SCalenderFormat), "."+GetDefaultExportFormat(CSecondNodeKey.SCalenderFormat).ToString());
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SCalllogFormat), "."+ GetDefaultExportFormat(CSecondNodeKey.SCalllogFormat).ToString());
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SMessageFormat), "."+GetDefaultExportFormat(CSecondNodeKey.SMessageFormat).ToString());
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SLineFormat), "."+ GetDefaultExportFormat(CSecondNodeKey.SLineFormat).ToString());
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SWhatsAppFormat), "."+ GetDefaultExportFormat(CSecondNodeKey.SWhatsAppFormat).ToString());
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SWiFiFormat), "." + GetDefaultExportFormat(CSecondNodeKey.SWiFiFormat).ToString());

            root.Add(MatchSecondNodeKey(CSecondNodeKey.SIsPrompt), false);

            var waBackupPath = System.IO.Path.Combine( DiskTool.GetMaxDiskSpace("calriVioBackup"), "WhatsAppBackup");
            root.Add(MatchSecondNodeKey(CSecondNodeKey.SWhatsAppBakupPath), waBackupPath);


            return root;
        }

        /// <summary>
        /// 获取默认软件限制
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetDefaultSoftwareLimitations()
        {
            // The account fields start empty. The two counters are stored already encrypted, so
            // reading them back needs DecryptData with the same key. Building these defaults calls
            // EncryptData, which loads AesKey from DefaultKey if needed and yields an empty string
            // when no key can be built.
            return new Dictionary<string, object>
            {
                 {MatchSecondNodeKey(CSecondNodeKey.SREmail),"" },
                 {MatchSecondNodeKey(CSecondNodeKey.SROrderID),"" },
                 {MatchSecondNodeKey(CSecondNodeKey.SRCurrentUsingOrder),"" },
                 {MatchSecondNodeKey(CSecondNodeKey.SRReinstall),BaseAES.EncryptData("0") },
                 {MatchSecondNodeKey(CSecondNodeKey.SRCleanSystem),BaseAES.EncryptData("0") },
            };
        }

        /// <summary>
        /// 获取默认用户反馈
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetDefaultBetaTest()
        {
            return new Dictionary<string, object>
            {
                 {MatchSecondNodeKey(CSecondNodeKey.SUserName),"" },
                 {MatchSecondNodeKey(CSecondNodeKey.SEmail),"" },
                 {MatchSecondNodeKey(CSecondNodeKey.SCrashMsg),"" },

            };
        }

        /// <summary>
        /// 获取默认检查更新
        /// </summary>
        /// <returns></returns>
        private object GetDefaultUpdate()
        {
            // The update section starts with SkipUpdate false and SkipVersion "1.0.0".
            return new Dictionary<string, object>
            {
                 {MatchSecondNodeKey(CSecondNodeKey.SkipUpdate),false },
                 {MatchSecondNodeKey(CSecondNodeKey.SkipVersion),"1.0.0" },

            };
        }


        /// <summary>
        /// 获取根节点下的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public T GetValveOfRoot<T>(CRootKey key)
        {
            // Transforms the key the same way as every write does, so a read and a write of the
            // same CRootKey always use the same stored key.
            return _settings.GetValue<T>(MatchCRootKey(key));
        }

        /// <summary>
        /// Same lookup as GetValueOfSecondNode, under a shorter name.
        /// </summary>
        public T GetValueOfNode<T>(CRootKey rootKey, CSecondNodeKey sceondKey) => GetValueOfSecondNode<T>(rootKey, sceondKey);

        /// <summary>
        /// 获取2级节点下的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootKey"></param>
        /// <param name="sceondKey"></param>
        /// <returns></returns>
        public T GetValueOfSecondNode<T>(CRootKey rootKey, CSecondNodeKey sceondKey)
        {
            // When the section lookup gives null, returns default(T) without creating the section.
            var root = _settings.GetValue<Dictionary<string, object>>(MatchCRootKey(rootKey));
            if (root == null)
            {
                return default(T);
            }
            T value = root.GetValue<T>(MatchSecondNodeKey(sceondKey));
            // For a value type T this test is never true, so only reference types reach
            // CreateDefaultNode. That method supplies a value only for SExportSavePath and returns
            // null for every other key. Convert.ChangeType turns null into null for a reference
            // type, so the caller then gets null.
            if (value == null)
            {
                value = (T)Convert.ChangeType(CreateDefaultNode(root, sceondKey), typeof(T));
            }
            return value;
        }

        /// <summary>
        /// 创建默认2级节点
        /// </summary>
        /// <param name="root"></param>
        /// <param name="sceondKey"></param>
        /// <returns></returns>
        private object CreateDefaultNode(Dictionary<string, object> root, CSecondNodeKey sceondKey)
        {
            // Only SExportSavePath gets a default: the checked Documents path is written into the
            // given root dictionary and returned. It reaches disk only when a later call saves.
            // Every other key falls through and returns null.
            object result = null;
            switch (sceondKey)
            {
                case CSecondNodeKey.SExportSavePath:
                        result = DirectoryTool.CheckFolder(ApplicationTool.GetEnvironmentFolderPath(Environment.SpecialFolder.Personal, ""));
                    CreateSecondNode(root, sceondKey, result);
                    break;
                case CSecondNodeKey.SSoftwareCulture:
                    
                    break;


                //cmsnode
                case CSecondNodeKey.SUserName:
                    break;
                case CSecondNodeKey.SEmail:
                    break;
                case CSecondNodeKey.SCrashMsg:
                    break;


                //update
                case CSecondNodeKey.SkipUpdate:
                    break;
                case CSecondNodeKey.SkipVersion:
                    break;



                case CSecondNodeKey.SREmail:
                    break;
                case CSecondNodeKey.SROrderID:
                    break;
                case CSecondNodeKey.SRCurrentUsingOrder:
                    break;
                case CSecondNodeKey.SRMachineCode:
                    break;
                case CSecondNodeKey.SRDeviceCode:
                    break;
                case CSecondNodeKey.SRAvailableCount:
                    break;
                case CSecondNodeKey.SRWaitList:
                    break;
                case CSecondNodeKey.SRConnectedList:
                    break;
                case CSecondNodeKey.SGBackupSavePath:
                    break;
                case CSecondNodeKey.SBackupSavePath:
                    break;
                case CSecondNodeKey.LoginPhoneCountryCode:
                    break;
                case CSecondNodeKey.SContactFormat:
                    break;
                case CSecondNodeKey.SCalllogFormat:
                    break;
                case CSecondNodeKey.SMessageFormat:
                    break;
                case CSecondNodeKey.SCalenderFormat:
                    break;
                case CSecondNodeKey.SWhatsAppFormat:
                    break;
                case CSecondNodeKey.SLineFormat:
                    break;
                case CSecondNodeKey.SWiFiFormat:
                    break;
                case CSecondNodeKey.SIsPrompt:
                    break;
                case CSecondNodeKey.SRReinstall:
                    break;
                case CSecondNodeKey.SRCleanSystem:
                    break;

                case CSecondNodeKey.SWhatsAppBakupPath:
                    break;

                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// 创建2级节点
        /// </summary>
        /// <param name="rootKey"></param>
        /// <param name="key"></param>
        /// <param name="root"></param>
        /// <param name="value"></param>
        public void CreateSecondNode(Dictionary<string, object> root, CRootKey rootKey, CSecondNodeKey key, object value)
        {
            // Writes into the given dictionary, or into the section looked up from _settings by
            // rootKey, without saving. When neither exists, a new dictionary is created and
            // receives the value.
            if (root == null)
            {
                root = _settings.GetValue<Dictionary<string, object>>(MatchCRootKey(rootKey));
            }
            if (root == null)
            {
                root = new Dictionary<string, object>();
            }
            root[MatchSecondNodeKey(key)] = value;
        }

        /// <summary>
        /// 创建2级节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="root"></param>
        /// <param name="value"></param>
        public void CreateSecondNode(Dictionary<string, object> root, CSecondNodeKey key, object value)
        {
            // Without a root key, only the supplied dictionary receives the value, or a new one
            // when it is null; nothing is saved.
            if (root == null)
            {
                root = new Dictionary<string, object>();
            }
            root[MatchSecondNodeKey(key)] = value;
        }

        /// <summary>
        /// 设置根节点下的值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetValueOfRoot(CRootKey key, object value)
        {
            // Adds or overwrites the value and saves the whole file at once. The value must be
            // something PlistReadWrite can write.
            _settings[MatchCRootKey(key)] = value;
            SaveConfig();
        }

        /// <summary>
        /// 设置2级节点下的值
        /// </summary>
        /// <param name="rootKey"></param>
        /// <param name="nodeKey"></param>
        /// <param name="value"></param>
        public void SetValueOfSecondNode(CRootKey rootKey, CSecondNodeKey nodeKey, object value, bool isSave = true)
        {
            // A missing section, or a root key that holds something other than a dictionary, is
            // replaced by a new empty section before the value is set.
            Dictionary<string, object> oldValues = null;
            if (_settings.ContainsKey(MatchCRootKey(rootKey)))
            {
                oldValues = _settings[MatchCRootKey(rootKey)] as Dictionary<string, object>;
            }

            if (oldValues == null)
            {
                oldValues = new Dictionary<string, object>();
                _settings[MatchCRootKey(rootKey)] = oldValues;
            }

            oldValues[MatchSecondNodeKey(nodeKey)] = value;

            // Passing isSave false batches several updates. They reach disk with the next call
            // that saves, because SaveConfig writes all of _settings.
            if (isSave)
            {
                SaveConfig();
            }
        }

        /// <summary>
        /// 移除根节点的key的对应值
        /// </summary>
        /// <param name="key"></param>
        public void RemoveValueOfRoot(CRootKey key)
        {
            // Saves only when the key was present, so removing an absent key costs no disk write.
            if (_settings.ContainsKey(MatchCRootKey(key)))
            {
                _settings.Remove(MatchCRootKey(key));
                SaveConfig();
            }
        }

        /// <summary>
        /// 移除2级节点下的值
        /// </summary>
        /// <param name="rootKey"></param>
        /// <param name="secondKey"></param>
        public void RemoveValueOfSecondNode(CRootKey rootKey, CSecondNodeKey secondKey)
        {
            var root = _settings.GetValue<Dictionary<string, object>>(MatchCRootKey(rootKey));
            if (root == null)
            {
                return;
            }

            // Same rule one level down; a missing section or key changes nothing and writes
            // nothing.
            if (root.ContainsKey(MatchSecondNodeKey(secondKey)))
            {
                root.Remove(MatchSecondNodeKey(secondKey));
                SaveConfig();
            }

        }

        /// <summary>
        /// 将key转换为对应的字符
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string MatchCRootKey(CRootKey key)
        {
            // The transform is applied on every read and write, so the keys in the file are never
            // the plain enum names.
            return key.ToString().EncryptString();
        }

        /// <summary>
        /// 将key转换为对应的字符
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string MatchSecondNodeKey(CSecondNodeKey key)
        {
            return key.ToString().EncryptString();
        }


        /// <summary>
        /// 获取文件输出格式
        /// </summary>
        /// <param name="nodeKey"></param>
        /// <returns></returns>
        public ExportFormatType GetExportFormat(CSecondNodeKey nodeKey)
        {
            // Example: ".vcf" becomes "vcf" and parses to vcf. A value TryParse rejects, such as a
            // misspelled or differently cased name, is replaced by the default for nodeKey; that
            // default is stored without a leading dot, which the Replace handles either way. A
            // numeric string parses as that underlying number.
            var result = GetValueOfSecondNode<string>(CRootKey.Settings, nodeKey);
            bool isTtransform = true;
            if (Enum.TryParse<ExportFormatType>(result.Replace(".", "").ToString(), out ExportFormatType format))
            {
                isTtransform = false;
            }

            if (isTtransform)
            {
                format = GetDefaultExportFormat(nodeKey);
                SetValueOfSecondNode(CRootKey.Settings, nodeKey, format.ToString());
            }

            return format;
        }

        /// <summary>
        /// 获取默认输出格式
        /// </summary>
        /// <param name="nodeKey"></param>
        /// <returns></returns>
        private ExportFormatType GetDefaultExportFormat(CSecondNodeKey nodeKey)
        {
            // Any key not listed, including keys that are not export formats, gets html.
            ExportFormatType result = ExportFormatType.html;

            switch (nodeKey)
            {
                case CSecondNodeKey.SContactFormat:
                    result = ExportFormatType.vcf;
                    break;
                case CSecondNodeKey.SCalenderFormat:
                    result = ExportFormatType.csv;
                    break;
                case CSecondNodeKey.SCalllogFormat:
                    result = ExportFormatType.html;
                    break;
                case CSecondNodeKey.SMessageFormat:
                case CSecondNodeKey.SWhatsAppFormat:
                case CSecondNodeKey.SLineFormat:
                    result = ExportFormatType.html;
                    break;
                case CSecondNodeKey.SWiFiFormat:
                    result = ExportFormatType.txt;
                    break;
                default:
                    break;
            }
            return result;
        }

        private static object _lockWrite = new object();

        /// <summary>
        /// 保存配置
        /// </summary>
        private void SaveConfig()
        {
            // The lock is static, so all saves run one at a time. The plist is written to the
            // cache path first and then copied over the real file, so if writing throws, the real
            // file is left untouched. Deleting the cache first clears any copy left over from
            // LoadConfig.
            lock (_lockWrite)
            {
                //首先存储到缓存文件
                FileTool.DeleteFile(_configCachePath);
                PListReadWrite.writeBinary(_settings, _configCachePath);
                FileTool.CopyFile(_configCachePath, _configPath);
                FileTool.DeleteFile(_configCachePath);
            }
        }

        /// <summary>
        /// ConfigTool Instance
        /// </summary>
        private static ConfigTool _configTool;
    }

}
