/*
 * Picks a UI language from plugin assemblies and swaps its XAML resource dictionary into the
 * application's merged resources. On the first SetLanguage call, GetLanguageList builds
 * languageList from the default language assembly already loaded and from each file in the
 * Languages folder beside the executable. Each assembly's exported Config type is read by
 * reflection into a LanguageModel. SetLanguage takes a key from its argument, the config file or
 * the thread culture, replaces merged dictionaries whose source mentions Language, and writes the
 * key back to config. It then derives LanguageType, which the three lookup tables turn into
 * domain, short and server strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Core.Tracing;
using Utilities.Config;
using Utilities.Extensions;
using Utilities.WPF.Photo;
using AppTool = Utilities.AppTool;
using Path = System.IO.Path;

namespace Resource.Utilities
{
    /// <summary>
    /// Language 切换工具(单例模式)
    /// </summary>
    public class LanguageSwitchTool
    {
        /// <summary>
        /// Created on first read of Instance; the constructor fills the three lookup tables before
        /// anything else can use them.
        /// </summary>
        private static LanguageSwitchTool switchTool;

        /// <summary>
        /// 系统当前语言
        /// </summary>
        public static string SystemCultureName { get; set; }

        /// <summary>
        /// 自定义切换语言名称（无国家后缀）(如 en)
        /// </summary>
        public string CultureName { get; private set; }

        /// <summary>
        /// 语言类型
        /// </summary>
        public LanguageType LanguageType { get; private set; }

        /// <summary>
        /// 各种语言对应的域名Com地址集合（Dictionary的key为Language类型）
        /// </summary>
        private Dictionary<LanguageType, string> _domainNameDic;

        /// <summary>
        /// 当前语言的 域名Com 地址
        /// </summary>
        public string LanguageDomainName
        {
            // LanguageType defaults to en until SetLanguage runs, so this gives "com" before any
            // language has been set.
            get { return _domainNameDic[LanguageType]; }
        }

        /// <summary>
        /// 各种语言简写的集合（Dictionary的key为Language类型）
        /// </summary>
        private Dictionary<LanguageType, string> _sortHandNameDic;

        /// <summary>
        /// 当前语言的简写
        /// </summary>
        public string LanguageSortHandName
        {
            get { return _sortHandNameDic[LanguageType]; }
        }

        /// <summary>
        /// 各种语言的语言字符串集合（Dictionary的key为Language类型）
        /// </summary>
        private Dictionary<LanguageType, string> _serviceFullNameDic;

        /// <summary>
        /// 当前语言的语言字符串
        /// </summary>
        public string LanguageFullNameOfService
        {
            // Returns an Accept-Language style string such as "de-DE,de;q=0.9" for the current
            // LanguageType.
            get { return _serviceFullNameDic[LanguageType]; }
        }

        /// <summary>
        /// //静态单例对象
        /// </summary>
        public static LanguageSwitchTool Instance
        {
            get
            {
                if (switchTool == null)
                {
                    switchTool = new LanguageSwitchTool();
                }
                return switchTool;
            }
        }

        #region private function

        /// <summary>
        /// Filled once, on the first SetLanguage call that finds it empty, so language files added
        /// to the folder afterwards are not picked up.
        /// </summary>
        public List<LanguageModel> languageList = new List<LanguageModel>();

        /// <summary>
        /// 构造函数
        /// </summary>
        private LanguageSwitchTool()
        {
            // The table builders throw when an enum value is added or removed without updating
            // them, so that failure surfaces from the first Instance access.
            InitParameter();
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitParameter()
        {
            InitDomainName();
            InitSortHandName();
            InitServiceFullName();
        }

        /// <summary>
        /// 初始化语言的域名Com地址
        /// </summary>
        private void InitDomainName()
        {
            _domainNameDic = new Dictionary<LanguageType, string>();
            _domainNameDic.Add(LanguageType.en, "com");
            _domainNameDic.Add(LanguageType.ar, "ar");
            _domainNameDic.Add(LanguageType.de, "de");
            _domainNameDic.Add(LanguageType.es, "es");
            _domainNameDic.Add(LanguageType.fr, "fr");
            // Domain suffixes do not always equal the language code: ja maps to "jp", and both en
            // and zh map to "com".
            _domainNameDic.Add(LanguageType.ja, "jp");
            // ReSharper disable StringLiteralTypo
            // ReSharper disable once IdentifierTypo
            _domainNameDic.Add(LanguageType.zh, "com");
            _domainNameDic.Add(LanguageType.it, "it");
            // pt uses the "br" domain.
            _domainNameDic.Add(LanguageType.pt, "br");
            // ReSharper restore StringLiteralTypo
            if (Enum.GetValues(typeof(LanguageType)).Length != _domainNameDic.Count)
            {
                // Comparing the table size with the enum count makes construction fail whenever
                // LanguageType and this table fall out of step.
                throw new Exception("The number of domain names does not match the number of enumeration(<LanguageType>).");
            }
        }

        /// <summary>
        /// 初始化语言的所谓简写（一般是语言的名字简写）
        /// </summary>
        private void InitSortHandName()
        {
            _sortHandNameDic = new Dictionary<LanguageType, string>();
            _sortHandNameDic.Add(LanguageType.en, "en");
            _sortHandNameDic.Add(LanguageType.ar, "ar");
            _sortHandNameDic.Add(LanguageType.de, "de");
            _sortHandNameDic.Add(LanguageType.es, "es");
            _sortHandNameDic.Add(LanguageType.fr, "fr");
            // The short names feed AppTool.SoftwareInfo.CurrentLang, and zh is given "en" here.
            _sortHandNameDic.Add(LanguageType.ja, "ja");
            // ReSharper disable once StringLiteralTypo
            _sortHandNameDic.Add(LanguageType.zh, "en");
            // ReSharper disable StringLiteralTypo
            _sortHandNameDic.Add(LanguageType.it, "it");
            _sortHandNameDic.Add(LanguageType.pt, "pt");
            // ReSharper restore StringLiteralTypo
            if (Enum.GetValues(typeof(LanguageType)).Length != _domainNameDic.Count)
            {
                throw new Exception("The number of sorthand names does not match the number of enumeration(<LanguageType>).");
            }
        }

        /// <summary>
        /// 初始化服务器所需的语言字符串
        /// </summary>
        private void InitServiceFullName()
        {
            _serviceFullNameDic = new Dictionary<LanguageType, string>();
            // en is the only entry that separates its first two parts with a semicolon instead of
            // a comma.
            _serviceFullNameDic.Add(LanguageType.en, "en-US;en;q=0.9");
            _serviceFullNameDic.Add(LanguageType.ar, "ar-AR,ar;q=0.9");
            _serviceFullNameDic.Add(LanguageType.de, "de-DE,de;q=0.9");
            _serviceFullNameDic.Add(LanguageType.es, "es-MX,es;q=0.9");
            _serviceFullNameDic.Add(LanguageType.fr, "fr-FR,fr;q=0.9");
            _serviceFullNameDic.Add(LanguageType.ja, "ja-JP,ja;q=0.9");
            // ReSharper disable once StringLiteralTypo
            _serviceFullNameDic.Add(LanguageType.zh, "zh-CN,zh;q=0.9");
            // ReSharper disable StringLiteralTypo
            _serviceFullNameDic.Add(LanguageType.it, "en-US;en;q=0.9");
            // it and pt have no string of their own and send the English one.
            _serviceFullNameDic.Add(LanguageType.pt, "en-US;en;q=0.9");
            // ReSharper restore StringLiteralTypo
            if (Enum.GetValues(typeof(LanguageType)).Length != _domainNameDic.Count)
            {
                throw new Exception("The number of service support full names does not match the number of enumeration(<LanguageType>).");
            }
        }
        #endregion

        #region API

        /// <summary>
        /// 设置语言（默认跟随系统语言）
        /// </summary>
        public void SetLanguage(string languageKey = "")
        {
            // The stored key is read before any change so that the config is written further down
            // only when the applied key differs from it.
            string rootLanguageKey = ConfigTool.Instance.GetValueOfNode<string>(CRootKey.Common, CSecondNodeKey.Language);
            // The list is built lazily on the first call, not in the constructor.
            if (this.languageList.Count == 0)
            {
                GetLanguageList();
            }
            // With no language assemblies found, the method returns without touching resources,
            // CultureName or LanguageType.
            if (this.languageList.Count == 0)
            {
                return;
            }
            // The key is chosen by priority: argument, then the config value, then a match on the
            // thread culture.
            if (string.IsNullOrEmpty(languageKey))
            {
                languageKey = rootLanguageKey;
            }
            if (string.IsNullOrEmpty(languageKey))
            {
                languageKey = MatchCurrentThreadCulture();
            }
            // Keys are compared exactly and case-sensitively against the LKey read from each
            // assembly's Config.
            var modelFrach = this.languageList.FirstOrDefault(p => p.LKey == languageKey);
            if (modelFrach != null)
            {
                //移除现有语言资源
                RemoveCurrentLanguage();
                //添加新的语言资源
                Application.Current.Resources.MergedDictionaries.Add(modelFrach.LResource);
                // The new key is written to config before GetServerAcceptLanguage runs below,
                // because that method reads the key from config rather than from CultureName.
                if (rootLanguageKey != modelFrach.LKey)
                {
                    ConfigTool.Instance.SetValueOfSecondNode(CRootKey.Common, CSecondNodeKey.Language, modelFrach.LKey, true);
                }
            }
            // This is set even when no model matched, so CultureName can name a language whose
            // resources were never applied.
            CultureName = languageKey;
            // Must run before the next line, because LanguageSortHandName looks up the
            // LanguageType set here.
            SetLanguageType();
            //赋值匹配当前语言
            AppTool.SoftwareInfo.CurrentLang = LanguageSortHandName;
            // Passes the tracing layer the short server code for the key now stored in config.
            TracingUserAction.Instance.CurrentLanguage = GetServerAcceptLanguage();
        }

        /// <summary>
        /// 匹配当前线程的Culture
        /// </summary>
        /// <returns></returns>
        private string MatchCurrentThreadCulture()
        {
            // Anything unmatched falls back to English; for example, a thread culture of "zh-CN"
            // yields "en-US", while "ar-SA" yields "ar-AR".
            string result = "en-US";
            string culturename = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            if (!string.IsNullOrEmpty(culturename))
            {
                // Contains is used, not StartsWith, so the prefix is found anywhere in the culture
                // name.
                if (culturename.Contains("ar-"))
                {
                    result = "ar-AR";
                }
                else if (culturename.Contains("de-"))
                {
                    result = "de-DE";
                }
                else if (culturename.Contains("es-"))
                {
                    result = "es-MX";
                }
                else if (culturename.Contains("fr-"))
                {
                    result = "fr-FR";
                }
                else if (culturename.Contains("ja-"))
                {
                    result = "ja-JP";
                }
            }
            return result;
        }

        /// <summary>
        /// 获取服务器可用的语言参数
        /// </summary>
        /// <returns></returns>
        public static string GetServerAcceptLanguage()
        {
            // Works from the config value alone, lower-cased, so SetLanguage must persist the key
            // first for this to reflect a change.
            string languageKey = ConfigTool.Instance.GetValueOfNode<string>(CRootKey.Common, CSecondNodeKey.Language)?.ToLower();
            // A missing or empty config value gives "en".
            if (languageKey.IsNullOrEmpty())
            {
                return "en";
            }
            string result;
            // The checks run in order and the first substring hit wins; "ja-jp", for example,
            // stops at the second test and returns "jp".
            if (languageKey.Contains("zh"))
            {
                result = "zh";
            }
            else if (languageKey.Contains("ja"))
            {
                result = "jp";
            }
            else if (languageKey.Contains("fr"))
            {
                result = "fr";
            }
            else if (languageKey.Contains("de"))
            {
                result = "de";
            }
            else if (languageKey.Contains("es"))
            {
                result = "es";
            }
            else if (languageKey.Contains("ar"))
            {
                result = "ar";
            }
            else if (languageKey.Contains("it"))
            {
                result = "it";
            }
            else if (languageKey.Contains("pt"))
            {
                result = "pt";
            }
            else
            {
                result = "en";
            }
            return result;
        }

        /// <summary>
        /// 移除现有语言资源
        /// </summary>
        private void RemoveCurrentLanguage()
        {
            // The matches are copied into a list first so that removing them does not alter the
            // collection while it is being filtered. Only dictionaries whose Source contains
            // "Language" are removed; a dictionary with no Source is kept.
            List<ResourceDictionary> resourceDictionaries = Application.Current.Resources.MergedDictionaries?.Where((p => p.Source?.OriginalString.Contains("Language") ?? false)).ToList();
            if (resourceDictionaries != null)
            {
                // Each matched dictionary is removed once by reference, so dictionaries without a
                // language source stay merged.
                for (int i = 0; i < resourceDictionaries.Count(); i++)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(resourceDictionaries[i]);
                }
            }
        }

        /// <summary>
        /// 从Languages文件夹下获取多语言文件(.dll) 缓存在languageList中
        /// </summary>
        private void GetLanguageList()
        {
            try
            {
                // The default assembly goes in first, so the file-name check below skips a copy of
                // it that sits in the Languages folder.
                LoadDefaultLanguage();
                // Every file in this folder is tried, whatever its extension.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
                if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path);
                    if (files != null)
                    {
                        foreach (var item in files)
                        {
                            // Files are skipped when a listed model's assembly has the same file
                            // name, so the same file name is never loaded twice.
                            LanguageModel find = this.languageList.FirstOrDefault(p => Path.GetFileName(p.AssmeblyPath) == Path.GetFileName(item));
                            if (find == null)
                            {
                                ReadLanguage(item);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the scan, but languageList keeps every model added before the
                // failure.
                System.Diagnostics.Trace.TraceError("Get language list failed: " + ex.ToString());
            }

        }

        private void LoadDefaultLanguage()
        {
            // Picks the first non-dynamic loaded assembly that exports a type whose full name
            // contains "Language.Default".
            var assembly =
                AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault((p => !p.IsDynamic &&
                   p.ExportedTypes.FirstOrDefault(q => q.FullName.Contains("Language.Default")) != null));
            if (assembly != null)
            {
                ReadAssemably(assembly, assembly.Location);
            }
        }

        /// <summary>
        /// 从语言文件加载语言数据
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private void ReadLanguage(string path)
        {
            try
            {
                // Assembly.LoadFile loads by exact path, and any load or parse failure is caught
                // below so only that file is skipped.
                Assembly assembly = Assembly.LoadFile(path);
                ReadAssemably(assembly, path);
            }
            catch (Exception ex)
            {
                // Only the inner exception's message is logged, so failures without an inner
                // exception log an empty message.
                Trace.TraceInformation($"load language <{Path.GetFileName(path)} failed: {ex.InnerException?.Message}>");
            }

        }

        /// <summary>
        /// 解析Assembly
        /// </summary>
        /// <param name="assembly">程序集</param>
        private void ReadAssemably(Assembly assembly, string path)
        {
            // Only the first exported type named "Config", in any namespace, is read, and exactly
            // one model is added per assembly.
            if (assembly.ExportedTypes != null && assembly.ExportedTypes.Count() > 0)
            {
                foreach (Type type in assembly.ExportedTypes)
                {
                    if (type.Name == "Config")
                    {
                        LanguageModel languageModel = new LanguageModel();
                        // GetFields returns public fields, and each one is read with a null
                        // target.
                        var fieldInfos = assembly.GetType(type.FullName).GetFields();
                        foreach (FieldInfo field in fieldInfos)
                        {
                            // Field names are matched case-insensitively through ToLower, and
                            // unknown names are ignored.
                            switch (field.Name.ToLower())
                            {
                                case "languagekey":
                                    languageModel.LKey = field.GetValue(null)?.ToString();
                                    break;
                                case "languagename":
                                    languageModel.LName = field.GetValue(null)?.ToString();
                                    break;
                                case "languageindex":
                                    string tempIndex = field.GetValue(null)?.ToString();
                                    // If parsing fails, TryParse sets LIndex to 0.
                                    int.TryParse(tempIndex, out languageModel.LIndex);
                                    break;
                                case "languageimagename":
                                    languageModel.LImageName = field.GetValue(null)?.ToString();
                                    // The image and the resource dictionary are loaded only when
                                    // Config declares languageimagename, so without that field
                                    // LResource stays null. The resource name is the assembly file
                                    // name without extension, a dot, then the image name: a file
                                    // named Lang.Fr.dll with image "flag.png" gives
                                    // "Lang.Fr.flag.png".
                                    ReadLanguageImage(languageModel, assembly.GetManifestResourceStream(Path.GetFileNameWithoutExtension(assembly.Location) + "." + languageModel.LImageName));
                                    // ScopeName is the module's file name, so for Lang.Fr.dll this
                                    // builds "/Lang.Fr;component/Language.xaml", which contains
                                    // "Language" and is therefore removed by RemoveCurrentLanguage
                                    // on the next switch.
                                    ReadLanguageResource(languageModel, string.Format($"/{Path.GetFileNameWithoutExtension(assembly.ManifestModule.ScopeName)};component/Language.xaml"));
                                    break;

                            }
                        }
                        // The path is stored so that GetLanguageList can skip this file name
                        // during later scans.
                        languageModel.AssmeblyPath = path;
                        this.languageList.Add(languageModel);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 解析语言图片
        /// </summary>
        /// <param name="languageModel"></param>
        /// <param name="stream"></param>
        private void ReadLanguageImage(LanguageModel languageModel, Stream stream)
        {
            if (stream == null)
            {
                return;
            }
            // The buffer is sized from stream.Length, which requires a seekable manifest resource
            // stream.
            byte[] data = new byte[stream.Length];
            int length = 0;
            do
            {
                // Read can return fewer bytes than requested, so the counts are added up until the
                // buffer is full.
                length += stream.Read(data, length, data.Length);
            } while (length < data.Length);
            languageModel.LImageSource = ImageHelper.GetBitMapSource(data);
        }

        /// <summary>
        /// 解析语言资源
        /// </summary>
        /// <param name="languageModel"></param>
        /// <param name="xamlPath"></param>
        private void ReadLanguageResource(LanguageModel languageModel, string xamlPath)
        {
            // The relative path keeps the pack-style "/Assembly;component/..." form.
            var uri = new Uri(xamlPath, UriKind.Relative);
            languageModel.LResource = new ResourceDictionary();
            // Assigning Source makes WPF load the XAML right away, so a missing or broken
            // component throws to the caller's catch block.
            languageModel.LResource.Source = uri;
        }

        /// <summary>
        /// 根据目标语言赋值语言类型属性
        /// </summary>
        private void SetLanguageType()
        {
            // Any key not listed, including null and "zh-CN", leaves the default en.
            LanguageType languageType = LanguageType.en;
            // Matching ignores case, so "ja-JP" and "JA-jp" both give ja.
            switch (CultureName?.ToLower())
            {
                case "en-us":
                    languageType = LanguageType.en;
                    break;
                case "ja-jp":
                    languageType = LanguageType.ja;
                    break;
                case "fr-fr":
                    languageType = LanguageType.fr;
                    break;
                case "de-de":
                    languageType = LanguageType.de;
                    break;
                case "ar-ar":
                    languageType = LanguageType.ar;
                    break;
                case "pt-pt":
                    languageType = LanguageType.pt;
                    break;
                case "es-mx":
                    languageType = LanguageType.es;
                    break;
                case "it-it":
                    languageType = LanguageType.it;
                    break;
                default:
                    break;
            }
            LanguageType = languageType;
        }
        #endregion
    }
}
