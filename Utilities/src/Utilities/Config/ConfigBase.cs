/*
 * Base for enum-keyed settings stored in a plist file with at most two levels: root keys, and
 * under a root key a dictionary of second keys. The derived class supplies the file path, a loader
 * and a defaults dictionary. The constructor calls these overrides and merges the result, so
 * defaults set the shape and the file's values win where they fit. SetValue changes ConfigRoot in
 * memory and by default starts a background save. SaveAsync writes a binary plist to the temp
 * folder and then replaces the config file with it, one save at a time under a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utilities.Extensions;
using Utilities.FileOperation;
using Utilities.Plist;
using System.IO;
using System.Diagnostics;

namespace Utilities.Config
{
    /// <summary>
    /// Enum values are turned into dictionary keys with ToString, so renaming an enum member
    /// orphans the value stored under its old name.
    /// </summary>
    public abstract class ConfigBase<TRootKey, TSecondKey> where TRootKey : Enum
        where TSecondKey : Enum

    {
        /// <summary>
        /// 子类调用ConfigPath获取配置文件路径
        /// </summary>
        private string configPath;
        /// <summary>
        /// 子类重写此方法以返回具体的配置文件路径，当ConfigBase实例化时会被调用
        /// </summary>
        protected abstract string OnGetConfigPath();

        /// <summary>
        /// 子类重写此方法以返回按「Dictionary」方式读到的「配置文件Config Root」
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected abstract Dictionary<string, object> OnLoadConfig(string path);

        /// <summary>
        /// 子类重写此方法去返回「Default配置文件」
        /// </summary>
        /// <returns></returns>
        protected abstract Dictionary<string, object> OnCreateDefaultConfig();

        /// <summary>
        /// 「Config根」字典，配置文件转成<string, object>字典
        /// </summary>
        protected Dictionary<string, object> ConfigRoot { get; private set; }


        /// <summary>
        /// 「Config配置文件」路径，读取时会确保其所在目录存在
        /// </summary>
        protected string ConfigPath
        {
            // Reading this property has a side effect: it creates the parent directory of a
            // non-empty path.
            get
            {
                if (!string.IsNullOrEmpty(configPath))
                {
                    Directory.GetParent(configPath).Create();
                }
                return configPath;
            }
            private set { configPath = value; }
        }
        
        /// <summary>
        /// save文件锁
        /// </summary>
        private readonly object _lockSave = new object();

        /// <summary>
        /// The abstract overrides run before the derived class's constructor body, so they must not
        /// depend on state that constructor sets.
        /// </summary>
        public ConfigBase()
        {
            ConfigRoot = new Dictionary<string, object>();
            configPath = OnGetConfigPath();
            LoadConfig();
        }

        /// <summary>
        /// 异步加载配置文件 <see cref="ConfigBase"/>
        /// </summary>
        protected async Task LoadConfigAsync()
        {
            // Reading ConfigPath here can already create the folder; an empty path skips loading
            // entirely.
            if (string.IsNullOrEmpty(ConfigPath))
            {
                return;
            }
            await Task.Run(() =>
            {
                try
                {
                    // Unlike the synchronous call in the constructor, exceptions from the
                    // overrides or from file access are logged instead of thrown.
                    LoadConfig();
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning($"load config <{ConfigPath}> ex: {ex.Message}");
                }
            });
        }

        /// <summary>
        /// 加载配置文件
        /// <see cref="ConfigBase"/>
        /// </summary>
        protected void LoadConfig()
        {
            // The defaults decide which keys exist at all; a null result is treated as no
            // defaults, which leaves ConfigRoot empty.
            var defaultConfig = OnCreateDefaultConfig();
            if (defaultConfig == null)
            {
                defaultConfig = new Dictionary<string, object>();
            }

            Dictionary<string, object> localConfig = null;
            // A missing file or a loader that returns null both give an empty local dictionary, so
            // ConfigRoot becomes exactly the defaults.
            if (File.Exists(ConfigPath))
            {
                localConfig = OnLoadConfig(ConfigPath);
            }

            if (localConfig == null)
            {
                localConfig = new Dictionary<string, object>();
            }

            // ConfigRoot is replaced with a new dictionary rather than changed in place.
            ConfigRoot = CompareDictionary(defaultConfig, localConfig);
        }


        /// <summary>
        /// 以s为主来比较s跟t（Default配置文件VS本地配置文件合并）
        /// <see cref="ConfigBase"/>
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        private Dictionary<string, object> CompareDictionary(Dictionary<string, object> s, Dictionary<string, object> t)
        {
            // Merge rules: keys only in s keep the default; keys only in t are dropped; when both
            // sides are dictionaries they are merged recursively; a default dictionary wins over a
            // non-dictionary in t; otherwise t's value wins whatever its type. Example:
            // s={A:1,B:{C:2,D:3}}, t={A:5,B:{C:7},E:9} gives {A:5,B:{C:7,D:3}}.
            var retDic = new Dictionary<string, object>();
            foreach (var sitem in s)
            {
                if (!t.ContainsKey(sitem.Key))
                {
                    retDic[sitem.Key] = sitem.Value;
                    continue;
                }

                if (sitem.Value is Dictionary<string, object> sItemDic)
                {
                    if (t[sitem.Key] is Dictionary<string, object> titemDic)
                    {
                        retDic[sitem.Key] = CompareDictionary(sItemDic, titemDic);
                    }
                    else
                    {
                        retDic[sitem.Key] = sitem.Value;
                    }

                    continue;
                }

                retDic[sitem.Key] = t[sitem.Key];
            }

            return retDic;
        }

        /// <summary>
        /// 设置Root下的值<see cref="ConfigBase"/>
        /// </summary>
        /// <param name="rootKey"></param>
        /// <param name="value"></param>
        /// <param name="isSave"></param>
        public void SetValue(TRootKey rootKey, object value, bool isSave = true)
        {
            // Overwrites any existing value, including a nested dictionary.
            ConfigRoot[rootKey.ToString()] = value;
            if (isSave)
            {
            // Fire-and-forget: the caller returns before the file is written, and save errors only
            // reach the trace log.
            _ = SaveAsync();
            }
        }

        /// <summary>
        /// 设置Second下的值<see cref="ConfigBase"/>
        /// </summary>
        /// <param name="rootKey"></param>
        /// <param name="secondKey"></param>
        /// <param name="value"></param>
        /// <param name="isSave"></param>
        public void SetValue(TRootKey rootKey, TSecondKey secondKey, object value, bool isSave = true)
        {
            // When GetValue gives null for the root key, a new dictionary is stored under that key
            // and replaces whatever was there.
            var rootItem = GetValue<Dictionary<string, object>>(rootKey);
            if (rootItem == null)
            {
                rootItem = new Dictionary<string, object>();
                ConfigRoot[rootKey.ToString()] = rootItem;
            }

            rootItem[secondKey.ToString()] = value;
            if (isSave)
            {
               _ = SaveAsync();
            }
        }

        /// <summary>
        /// 获取Root根下内容<see cref="ConfigBase"/>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootKey"></param>
        /// <returns></returns>
        public T GetValue<T>(TRootKey rootKey)
        {
            return ConfigRoot.GetValue<object, T>(rootKey.ToString());
        }

        /// <summary>
        /// 获取Second下的内容<see cref="ConfigBase"/>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootKey"></param>
        /// <param name="secondKey"></param>
        /// <returns></returns>
        public T GetValue<T>(TRootKey rootKey, TSecondKey secondKey)
        {
            var rootItem = GetValue<Dictionary<string, object>>(rootKey);
            if (rootItem == null)
            {
                // No root dictionary means no second-level value, so T's default is returned.
                return default;
            }

            return rootItem.GetValue<object, T>(secondKey.ToString());
        }

        /// <summary>
        /// 异步保存配置<see cref="ConfigBase"/>
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {
            await Task.Run(() =>
            {
                lock (_lockSave)
                {
                    try
                    {
                        // The temp file is named after the config file in the system temp folder,
                        // so two configs with the same file name share it; the lock is per
                        // instance.
                        var tempPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(ConfigPath) + ".tmp");
                        FileTool.DeleteFile(tempPath);
                        // The whole ConfigRoot is written out each time, not only the changed key.
                        PlistReadWrite.writeBinary(ConfigRoot, tempPath);
                        // The old config is deleted before the copy, so an interrupted copy can
                        // leave no config file; the next load then falls back to defaults.
                        FileTool.DeleteFile(ConfigPath);
                        FileTool.CopyFile(tempPath, ConfigPath);
                        FileTool.DeleteFile(tempPath);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceWarning($"save config <{ConfigPath}> ex: {ex.Message}");
                    }
                }
            });
        }
    }
}
