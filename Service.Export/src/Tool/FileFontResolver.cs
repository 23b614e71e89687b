using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using PdfSharp.Fonts;

namespace Service.Export.Tool
{
    /// <summary>
    /// Serves PDFsharp (whose served build finds no fonts by itself) the .ttf files HistoryExport
    /// collects from the program folder and the system font folder, by family name.
    /// </summary>
    public class FileFontResolver : IFontResolver
    {
        private static readonly Dictionary<string, string> _files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void Add(string fontPath)
        {
            lock (_files)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new FileFontResolver();
                using (var pfc = new PrivateFontCollection())
                {
                    pfc.AddFontFile(fontPath);
                    foreach (var family in pfc.Families)
                        if (!_files.ContainsKey(family.Name))
                            _files[family.Name] = fontPath;
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            lock (_files)
                return _files.ContainsKey(familyName) ? new FontResolverInfo(familyName) : null;
        }

        public byte[] GetFont(string faceName)
        {
            lock (_files)
                return File.ReadAllBytes(_files[faceName]);
        }
    }
}
