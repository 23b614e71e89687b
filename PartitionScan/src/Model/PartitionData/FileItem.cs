/*
 * Tree node for a scanned file or directory: a file carries its length and the byte offsets of its
 * clusters, and a directory carries children. FileCount and GetLength sum over the subtree
 * recursively, and SortChild reorders every level so directories come first.
 */
using PartitionScan.Model.FAT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PartitionScan.Model.PartitionData
{
    public class FileItem
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 是否是文件
        /// </summary>
        public bool IsFile { get; set; }

        /// <summary>
        /// 是否是系统目录
        /// </summary>
        public bool IsRoot { get; set; }

        /// <summary>
        /// 数据起始地址
        /// </summary>
        public long BeginPosition { get; set; }

        /// <summary>
        /// 数据长度
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// 文件创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 是否是删除数据
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// 文件数据第一簇
        /// </summary>
        public Cluster FirstCluster { get; set; }

        /// <summary>
        /// 文件目录扇区
        /// </summary>
        public long DirectoryPosition { get; set; }

        public long DirectoryBeginPosition { get; set; }

        public List<FileItem> Child { get; set; } = new List<FileItem>();

        /// <summary>
        /// Byte offsets of the file's clusters in order; FAT32 parsing adds BeginPosition first.
        /// </summary>
        public List<long> DataAddresses { get; set; } = new List<long>();

        public int FileCount
        {
            get
            {
                // Only files are counted: a subdirectory contributes its own FileCount, not one
                // for itself.
                var count = 0;
                foreach (var item in Child)
                {
                    if (item.IsFile)
                        count++;
                    else
                        count += item.FileCount;
                }

                return count;
            }
        }

        public double GetLength()
        {
            // A directory's length is the sum over all files beneath it; its own Length is
            // ignored.
            double length = 0;
            if (IsFile)
            {
                length = Length;
            }
            else
            {
                Child.ForEach(p => length += p.GetLength());
            }
            return length;
        }

        public void SortChild()
        {
            // OrderBy on a bool puts false first and is stable, so directories precede files and
            // keep their relative order.
            Child = Child.OrderBy(p => p.IsFile).ToList();
            Child.ForEach(p => p.SortChild());
        }
    }
}
