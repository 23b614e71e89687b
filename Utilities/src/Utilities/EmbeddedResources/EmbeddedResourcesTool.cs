/*
 * Copies resources embedded in an assembly's manifest out to disk or into memory, reading each
 * stream through FileTool.ReadStream and writing with FileTool.SaveFile. ReleasingResourcesList
 * releases a batch of named files into a folder and leaves files already present there untouched.
 * ReleasingResources deletes a single target before rewriting it, and GetResourceByte returns the
 * raw bytes. A null assembly or an absent resource name produces no stream, which each method
 * treats as nothing to copy.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Utilities.FileOperation;

namespace Utilities.EmbeddedResources
{
    public static class EmbeddedResourcesTool
    {
        /// <summary>
        /// 读取内置dll
        /// </summary>
        /// <param name="assembly">程序集</param>
        /// <param name="sourceSaveFolderPath">资源存储文件加路径</param>
        /// <param name="targetSaveFolderPath">释放文件夹路径</param>
        /// <param name="fileNames">文件名列表</param>
        public static void ReleasingResourcesList(Assembly assembly, string sourceSaveFolderPath, string targetSaveFolderPath, List<string> fileNames)
        {
            // A null list returns before the target folder is created; an empty list still creates
            // it.
            if (fileNames == null)
            {
                return;
            }
            //创建文件夹
            Directory.CreateDirectory(targetSaveFolderPath);
            foreach (string fileName in fileNames)
            {
                //文件已存在不录入
                if (Extensions.StringExtension.IsExistsFile(Extensions.StringExtension.Combine(targetSaveFolderPath, fileName)))
                {
                    continue;
                }
                // Manifest resource names are dot-separated, so folder "MyApp.Libs" and file
                // "a.dll" look up "MyApp.Libs.a.dll".
                string sourcePath = sourceSaveFolderPath + "." + fileName;
                using (Stream stream = assembly?.GetManifestResourceStream(sourcePath))
                {
                    // A missing resource is skipped silently, unlike in ReleasingResources, which
                    // traces it.
                    if (stream is object)
                    {
                        byte[] bytes = FileTool.ReadStream(stream, null);
                        FileTool.SaveFile(Extensions.StringExtension.Combine(targetSaveFolderPath, fileName), bytes, null);
                    }
                }
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="sourcePath">资源路径</param>
        /// <param name="releasePath">释放路径</param>
        public static bool ReleasingResources(Assembly assembly, string sourcePath, string releasePath)
        {
            // True only when the resource exists, DeleteFile reports success for the old target
            // and SaveFile reports success; otherwise false.
            bool ret = false;
            using (Stream stream = assembly?.GetManifestResourceStream(sourcePath))
            {
                if (stream is object)
                {
                    // The old file is removed first, and nothing is written if that removal is not
                    // reported as successful.
                    if (FileTool.DeleteFile(releasePath, null))
                    {
                        byte[] bytes = FileTool.ReadStream(stream, null);
                        ret = FileTool.SaveFile(releasePath, bytes, null);
                    }
                }
                else
                {
                    Trace.TraceInformation("the resource of <" + sourcePath + "> is not exists");
                }
                return ret;
            }
        }

        public static byte[] GetResourceByte(Assembly assembly, string sourcePath)
        {
            // Returns the resource's full contents, or null when the assembly is null or has no
            // resource with exactly that name.
            using (Stream stream = assembly?.GetManifestResourceStream(sourcePath))
            {
                if (stream is object)
                {
                    byte[] bytes = FileTool.ReadStream(stream, null);
                    return bytes;
                }
                return null;
            }
        }
    }
}
