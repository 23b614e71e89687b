/*
 * Application settings singleton stored as a binary plist named settingconfig in the config
 * folder, with a second copy in the cache folder. Init must be called first: it sets both paths
 * and loads the file through a cache copy. If the file is missing or unreadable, it writes
 * defaults. If it is readable, it adds any missing default keys and saves when it added something.
 * Reads and writes go to the in-memory _settings dictionary with root and second-level keys taken
 * from enum names. SaveConfig writes the cache file and copies it over the real config under a
 * static lock.
 */
using System;
using System.Collections.Generic;
using Utilities.AppTool;
using Utilities.CorrectString;
using Utilities.FileOperation;
using Utilities.Plist;
using System.IO;
using Utilities.Extensions;

namespace Utilities.Config
{
    public class SettingConfigTool
    {
        private string _configPath;
        private string _configCachePath;
        /// <summary>
        /// Null until Init runs; every getter and setter dereferences it.
        /// </summary>
        private Dictionary<string, object> _settings;
        
        private static object _lockInit = new object();
        /// <summary>
        /// Static, so saves are serialized across the whole process.
        /// </summary>
        private static object _lockWrite = new object();
        private static SettingConfigTool _configTool;

        public static SettingConfigTool Instance
        {
            get
            {
                lock (_lockInit)
                {
                    return _configTool ?? (_configTool = new SettingConfigTool());
                }
            }
        }

        protected readonly string _configName = "settingconfig";

        private SettingConfigTool()
        {
        }

        public void Init()
        {
            InitPath();
            LoadConfig();
        }

        /// <summary>
        /// Both files use the same name in different folders; the cache one is the staging copy for
        /// reading and writing.
        /// </summary>
        private void InitPath()
        {
            //ConfigPath
            _configPath = Path.Combine(ApplicationTool.ConfigFolderPath, _configName);

            //CachePath
            _configCachePath = Path.Combine(ApplicationTool.GetApplicationCachePath(), _configName);
        }

        private void LoadConfig()
        {
            if (_configPath.IsExistsFile()) //Config文件存在则读入其信息至系统里
            {
                var readPath = _configPath;
                //copy the config file to temp file for protecting the config been occupied.
                if (FileTool.CopyFile(_configPath, _configCachePath) == 0)
                {
                    readPath = _configCachePath;
                }

                _settings = PlistReadWrite.readPlist(readPath) as Dictionary<string, object>;
                // A file that does not parse as a dictionary is replaced: defaults are written
                // over it.
                if (_settings == null) //实现系统内部参数初始化功能
                {
                    CreateDefaultConfig();
                }
                else if (CheckSetting(GetDefaultConfig(), _settings))
                {
                    SaveConfig();
                }
            }
            else
            {
                CreateDefaultConfig();
            }
        }

        //check the default setting.
        private bool CheckSetting(Dictionary<string, object> source, Dictionary<string, object> target)
        {
            // Fills target in place from source: missing keys are added, nested dictionaries are
            // checked recursively, and a default dictionary replaces a non-dictionary value. Extra
            // keys and existing non-dictionary values in target stay. Returns true if anything
            // changed at any depth.
            var isSave = false;
            foreach (var sitem in source)
            {
                if (!target.ContainsKey(sitem.Key))
                {
                    target.Add(sitem.Key, sitem.Value);
                    isSave = true;
                    continue;
                }

                if (sitem.Value is Dictionary<string, object> sItemDic)
                {
                    if (target[sitem.Key] is Dictionary<string, object> titemDic)
                    {
                        var tempsave = CheckSetting(sItemDic, titemDic);
                        // Once a change is recorded, later unchanged subtrees cannot reset the
                        // flag to false.
                        if (!isSave)
                        {
                            isSave = tempsave;
                        }
                    }
                    else
                    {
                        target[sitem.Key] = sitem.Value;
                        isSave = true;
                    }
                }
            }

            return isSave;
        }


        //从根节点下信息
        //get the node setting from root node.
        public T GetValueOfNode<T>(SRootKey key)
        {
            return _settings.GetValue<object, T>(EnctyptKey(key));
        }

        //从根节点下的次节点的信息
        //get the node setting from second node.
        public T GetValueOfNode<T>(SRootKey rootKey, SSecondNodeKey sceondKey)
        {
            // A missing root key, or one that is not a dictionary, ends in the default of T.
            var value = _settings.GetValue<object, Dictionary<string, object>>(EnctyptKey(rootKey));
            if (value == null)
            {
                return default;
            }

            return value.GetValue<object, T>(EnctyptKey(sceondKey));
        }

        private string EnctyptKey(SRootKey key)
        {
            // Keys are just the enum member names, so the file's keys change if the enums are
            // renamed.
            return key.ToString();
        }

        private string EnctyptKey(SSecondNodeKey key)
        {
            return key.ToString();
        }

        //设置根节点的值
        //input the root node setting.
        public void SetValueOfRootNode(SRootKey key, object value, bool isSave = true)
        {
            // Changes memory first; with isSave false the change lasts only until the next
            // SaveConfig.
            _settings[EnctyptKey(key)] = value;
            if (isSave)
            {
                SaveConfig();
            }
        }

        //设置根节点下的次节点的值
        //input the node setting in root node.
        public void SetValueOfSecondNode(SRootKey rootKey, SSecondNodeKey nodeKey, object value, bool isSave = true)
        {
            Dictionary<string, object> roottemp = null;
            if (_settings.ContainsKey(EnctyptKey(rootKey)))
            {
                 // A root value that is not a dictionary becomes null here and is then replaced by
                 // a new dictionary.
                 roottemp = _settings[EnctyptKey(rootKey)] as Dictionary<string, object>;
            }

            if (roottemp == null)
            {
                roottemp = new Dictionary<string, object>();
                _settings[EnctyptKey(rootKey)] = roottemp;
            }

            roottemp[EnctyptKey(nodeKey)] = value;
            if (isSave)
            {
                SaveConfig();
            }
        }

        //------------------START HERE TO WRITE DEFAULT SETTING----------------------------------------
        private void CreateDefaultConfig()
        {
            // Replaces the whole settings dictionary, discarding any values that were loaded.
            _settings = GetDefaultConfig();
            SaveConfig();
        }

        private Dictionary<string, object> GetDefaultConfig()
        {
            // Builds a new dictionary on every call, so CheckSetting can add its nested
            // dictionaries to the live settings without sharing them with a later default set.
            var sett = new Dictionary<string, object>();
            sett.Add(EnctyptKey(SRootKey.SavePath), Environment.GetFolderPath(Environment.SpecialFolder.MyVideos));
            sett.Add(EnctyptKey(SRootKey.IsStartup), true);
            sett.Add(EnctyptKey(SRootKey.IsMiniMize), true);

            SetDefaultVideoSetting(sett);
            SetDefaultAudioSetting(sett);
            SetDefaultWatermark(sett);
            SetDefaultConfirmWindow(sett);

            sett.Add(EnctyptKey(SRootKey.Screenshot), "PNG");
            sett.Add(EnctyptKey(SRootKey.IsShowCountdown), true);
            sett.Add(EnctyptKey(SRootKey.IsShowRecPanel), true);
            sett.Add(EnctyptKey(SRootKey.IsRemoveRecPanel), true);
            sett.Add(EnctyptKey(SRootKey.IsHideTaskBar), true);
            sett.Add(EnctyptKey(SRootKey.IsHideDesktop), true);
            sett.Add(EnctyptKey(SRootKey.IsShowMousePointer), true);

            return sett;
        }

        //Set the default video setting.
        private void SetDefaultVideoSetting(Dictionary<string, object> config)
        {
            Dictionary<string, object> Sett_Video = new Dictionary<string, object>();
            Sett_Video.Add(EnctyptKey(SSecondNodeKey.V_OutputFmt), "MP4");
            Sett_Video.Add(EnctyptKey(SSecondNodeKey.V_OutputQuality), 1);
            Sett_Video.Add(EnctyptKey(SSecondNodeKey.V_FrameRate), 30);
            // Each Add throws if the key already exists, so every root key may appear once in this
            // builder.
            config.Add(EnctyptKey(SRootKey.VideoFormat), Sett_Video);
        }

        //Set the default audio setting.
        private void SetDefaultAudioSetting(
           Dictionary<string, object> config)
        {
            Dictionary<string, object> Sett_Audio = new Dictionary<string, object>();
            Sett_Audio.Add(EnctyptKey(SSecondNodeKey.A_OutputFmt), "MP3");
            Sett_Audio.Add(EnctyptKey(SSecondNodeKey.A_SampleRate), 44100);
            Sett_Audio.Add(EnctyptKey(SSecondNodeKey.A_Channels), 2);
            config.Add(EnctyptKey(SRootKey.AudioFromat), Sett_Audio);
        }

        private void SetDefaultWatermark(Dictionary<string, object> config)
        {
            Dictionary<string, object> Sett_Watermark = new Dictionary<string, object>();
            Sett_Watermark.Add(EnctyptKey(SSecondNodeKey.IsSetWatermark), false);
            Sett_Watermark.Add(EnctyptKey(SSecondNodeKey.WatermarkContent), string.Empty);
            config.Add(EnctyptKey(SRootKey.Wartermark), Sett_Watermark);
        }

        private void SetDefaultConfirmWindow(Dictionary<string, object> config)
        {
            Dictionary<string, object> ConfirmWindow = new Dictionary<string, object>();
            ConfirmWindow.Add(EnctyptKey(SSecondNodeKey.CW_SpaceWarning), true);
            ConfirmWindow.Add(EnctyptKey(SSecondNodeKey.CW_HotKey), true);
            ConfirmWindow.Add(EnctyptKey(SSecondNodeKey.CW_NoDeviceSelected), true);
            config.Add(EnctyptKey(SRootKey.ConfirmWindow), ConfirmWindow);
        }

        //------------------END HERE TO WRITE DEFAULT SETTING----------------------------------------
        private void SaveConfig()
        {
            //save setting must be thread safe.
            lock (_lockWrite)
            {
                // Old staging file is removed so writeBinary starts clean before the copy to the
                // real path.
                FileTool.DeleteFile(_configCachePath);
                PlistReadWrite.writeBinary(_settings, _configCachePath);
                FileTool.CopyFile(_configCachePath, _configPath);
            }
        }

        public void RestoreDefalutSetting()
        {
            // The config file is removed and then rewritten from defaults at once.
            FileTool.DeleteFile(_configPath);
            CreateDefaultConfig();
        }

        public void SaveOfRootNode(Dictionary<SRootKey, object> Rootdic)
        {
            // Applies all entries to memory and then saves once, not once per key.
            foreach (var item in Rootdic)
            {
                _settings[EnctyptKey(item.Key)] = item.Value;
            }
            SaveConfig();
        }

    }
}
