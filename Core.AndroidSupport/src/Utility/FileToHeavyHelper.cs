/*
 * Computes a cheap content fingerprint by summing the byte values of three samples of len bytes
 * taken from a file's start, middle and end. Identical files give equal sums, though different
 * files can too. Any open or read failure returns 0.
 */
using System;
using System.IO;

namespace Core.AndroidSupport.Utility
{
    public class FileToHeavyHelper
    {
        public int GetFileIdentification(string filePath, int len = 64)
        {
            int count = 0;
            try
            {
                byte[] start = new byte[len];
                byte[] mid = new byte[len];
                byte[] end = new byte[len];
                long fileLen = 0;
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fileLen = fs.Length;

                    // Samples that don't fit stay zero: with len 64, a 100-byte file contributes
                    // only its first 64 bytes, since 100 is below 128. The sum is at most 3 × len
                    // × 255, which is 48960 for len 64.
                    if (fs.Length >= len)
                    {
                        fs.Read(start, 0, len);
                    }
                    else
                    {
                        fs.Read(start, 0, (int)fileLen);
                    }
                    if (fs.Length >= (len * 2))
                    {
                        var middlePosition = fs.Length / 2;
                        fs.Seek(middlePosition, SeekOrigin.Begin);
                        fs.Read(mid, 0, len);
                    }
                    if (fs.Length >= (len * 3))
                    {
                        fs.Seek(-len, SeekOrigin.End);
                        fs.Read(end, 0, len);
                    }
                }

                foreach (var itrm in start)
                {
                    count += itrm;
                }

                foreach (var itrm in mid)
                {
                    count += itrm;
                }
                foreach (var itrm in end)
                {
                    count += itrm;
                }
            }
            catch (Exception)
            { }
            return count;
        }
    }
}
