/*
 * Applies a visual theme by swapping a XAML resource dictionary from a theme assembly into the
 * application's merged resources. The first SetTheme call fills skinList from the default theme
 * assembly already loaded and from each file in the Themes folder, reading each assembly's
 * exported Config type into a SkinModel by reflection. SetTheme then picks the skin whose SkinType
 * matches the request, or else the first listed one. It removes merged dictionaries whose source
 * contains "Theme." and adds the chosen one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Utilities.WPF.Photo;

namespace Resource.Utilities
{
    /// <summary>
    /// Skin 切换工具(单例模式)
    /// </summary>
    public class ThemeSwitchTool
    {
        private static ThemeSwitchTool _themeSwitchTool;
        private static object _lockInit = new object();

        /// <summary>
        /// //静态单例对象
        /// </summary>
        public static ThemeSwitchTool Instance
        {
            get
            {
                // Locking _lockInit makes concurrent first accesses build a single instance.
                lock (_lockInit)
                {
                    if (_themeSwitchTool == null)
                    {
                        _themeSwitchTool = new ThemeSwitchTool();
                    }
                    return _themeSwitchTool;
                }
            }
        }

        /// <summary>
        /// 标记当前的皮肤类型
        /// </summary>
        public SkinType CurrentSkin;

        /// <summary>
        /// This folder name is resolved against the application's base directory.
        /// </summary>
        private readonly string _skinFolderName = "Themes";

        #region private function

        /// <summary>
        /// Filled once, on the first SetTheme call that finds it empty.
        /// </summary>
        public List<SkinModel> skinList = new List<SkinModel>();

        /// <summary>
        /// 构造函数
        /// </summary>
        private ThemeSwitchTool()
        {
        }

        #endregion

        #region API

        /// <summary>
        /// 设置皮肤
        /// </summary>
        public void SetTheme(SkinType skinType = SkinType.White)
        {
            var skinTypeFrach = SkinType.White;
            if (this.skinList.Count == 0)
            {
                GetSkinList();
            }

            // With no skins loaded, the method returns before CurrentSkin is assigned, leaving the
            // merged resources as they were.
            if (this.skinList.Count == 0)
            {
                return;
            }

            // MatchSkinType gives every loaded skin the type White. A request for White therefore
            // matches the first listed skin, and any other request falls back to that same skin.
            var modelFrach = this.skinList.FirstOrDefault(p => p.SkinType == skinType);
            if (modelFrach == null)
            {
                // The list is known to be non-empty here, so First cannot throw.
                modelFrach = this.skinList.First();
            }
            if (modelFrach != null)
            {
                //移除现有皮肤资源
                RemoveCurrentSkin();
                //添加新的皮肤资源
                Application.Current.Resources.MergedDictionaries.Add(modelFrach.LResource);
                skinTypeFrach = modelFrach.SkinType;
            }
            // This records the requested type, which can differ from the type of the skin actually
            // applied after a fallback.
            CurrentSkin = skinType;
        }

        /// <summary>
        /// 移除现有皮肤资源
        /// </summary>
        private void RemoveCurrentSkin()
        {
            // The matches are copied into a list before removal. Only sources containing "Theme."
            // match, so the pack path built from the assembly or resource name must contain that
            // text to be replaced on the next switch.
            List<ResourceDictionary> resourceDictionaries = Application.Current.Resources.MergedDictionaries?.Where((p => p.Source?.OriginalString.Contains("Theme.") ?? false)).ToList();
            if (resourceDictionaries != null)
            {
                for (int i = 0; i < resourceDictionaries.Count(); i++)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(resourceDictionaries[i]);
                }
            }
        }

        /// <summary>
        /// 从Themes文件夹下获取皮肤文件(.dll) 缓存在skinList中
        /// </summary>
        private void GetSkinList()
        {
            try
            {
                // The default theme is read first, so a copy of its file in the Themes folder is
                // skipped by the name check below.
                LoadDefaultLanguage();
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _skinFolderName);
                if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path);
                    if (files != null)
                    {
                        foreach (var item in files)
                        {
                            // Files are deduplicated by file name against the assembly paths
                            // already listed.
                            if (skinList.FirstOrDefault(p => Path.GetFileName(p.AssmeblyPath) == Path.GetFileName(item)) == null)
                            {
                                ReadLanguage(item);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Skins read before an exception stay in skinList.
                Trace.TraceError("Get skin list failed: " + ex.ToString());
            }

        }

        private void LoadDefaultLanguage()
        {
            // Picks the first non-dynamic loaded assembly that exports a type whose full name
            // contains "Theme.Default".
            var assembly =
                AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault((p => !p.IsDynamic &&
                   p.ExportedTypes.FirstOrDefault(q => q.FullName.Contains("Theme.Default")) != null));
            if (assembly != null)
            {
                ReadAssemably(assembly, assembly.Location);
            }
        }

        /// <summary>
        /// 从皮肤文件加载皮肤数据
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private void ReadLanguage(string path)
        {
            // Files that fail to load or parse are skipped without any trace output.
            try
            {
                Assembly assembly = Assembly.LoadFile(path);
                ReadAssemably(assembly, path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 解析Assembly
        /// </summary>
        /// <param name="assembly">程序集</param>
        private void ReadAssemably(Assembly assembly, string path)
        {
            if (assembly.ExportedTypes != null && assembly.ExportedTypes.Count() > 0)
            {
                foreach (Type type in assembly.ExportedTypes)
                {
                    // Only the first exported type named "Config" is read, giving one SkinModel
                    // per assembly.
                    if (type.Name == "Config")
                    {
                        SkinModel languageModel = new SkinModel();
                        var fieldInfos = assembly.GetType(type.FullName).GetFields();
                        foreach (FieldInfo field in fieldInfos)
                        {
                            // Field names are matched case-insensitively, and any field not listed
                            // is ignored.
                            switch (field.Name.ToLower())
                            {
                                case "skinkey":
                                    languageModel.LKey = field.GetValue(null)?.ToString();
                                    // The skin type is derived from the key right after it is
                                    // read.
                                    languageModel.SkinType = MatchSkinType(languageModel.LKey);
                                    break;
                                case "languagename":
                                    languageModel.LName = field.GetValue(null)?.ToString();
                                    break;
                                case "skinresourcename":
                                    string skinResourceName = field.GetValue(null)?.ToString();
                                    // The XAML path comes from Config: assembly Theme.Dark.dll
                                    // with skinresourcename "Skin.xaml" gives
                                    // "/Theme.Dark;component/Skin.xaml".
                                    ReadSkinResource(languageModel,
                                        string.Format(
                                            $"/{Path.GetFileNameWithoutExtension(assembly.ManifestModule.ScopeName)};component/{skinResourceName}"));
                                    break;
                                case "skinindex":
                                    string tempIndex = field.GetValue(null)?.ToString();
                                    // If parsing fails, TryParse sets LIndex to 0.
                                    int.TryParse(tempIndex, out languageModel.LIndex);
                                    break;
                                case "skinimagename":
                                    languageModel.LImageName = field.GetValue(null)?.ToString();
                                    // Unlike the language tool, the manifest resource name here
                                    // uses the Config type's namespace: namespace "Theme.Dark"
                                    // with image "p.png" gives "Theme.Dark.p.png". A missing
                                    // resource yields a null stream and no image.
                                    ReadLanguageImage(languageModel, assembly.GetManifestResourceStream(field.DeclaringType.Namespace + "." + languageModel.LImageName));
                                    break;
                            }
                        }
                        languageModel.AssmeblyPath = path;
                        this.skinList.Add(languageModel);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The key is not examined; every skin gets White.
        /// </summary>
        private SkinType MatchSkinType(string lKey)
        {
            SkinType result = SkinType.White;
            return result;
        }

        /// <summary>
        /// 解析皮肤图片
        /// </summary>
        /// <param name="languageModel"></param>
        /// <param name="stream"></param>
        private void ReadLanguageImage(SkinModel languageModel, Stream stream)
        {
            if (stream == null)
            {
                return;
            }
            // The buffer is sized from stream.Length, and the Read counts are added up until it is
            // full.
            byte[] data = new byte[stream.Length];
            int length = 0;
            do
            {
                length += stream.Read(data, length, data.Length);
            } while (length < data.Length);
            languageModel.LImageSource = ImageHelper.GetBitMapSource(data);
        }

        /// <summary>
        /// 解析皮肤资源
        /// </summary>
        /// <param name="languageModel"></param>
        /// <param name="xamlPath"></param>
        private void ReadSkinResource(SkinModel languageModel, string xamlPath)
        {
            // Assigning Source loads the XAML at once, so a missing component throws to
            // ReadLanguage's catch for folder files or to GetSkinList's catch for the default
            // assembly.
            var uri = new Uri(xamlPath, UriKind.Relative);
            languageModel.LResource = new ResourceDictionary();
            languageModel.LResource.Source = uri;
        }
        #endregion
    }
}
