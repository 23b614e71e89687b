/*
 * Reads the NTFS boot sector into the shared geometry fields, checking the sector size the same
 * way the FAT32 parser does.
 */
using System;
using System.IO;
using PartitionScan.Model;
using PartitionScan.Model.PartitionData;

namespace PartitionScan.Partition
{
    class PartitionNTFS : PartitionBase
    {
        public PartitionNTFS() : base()
        {
            PartitionType = Enum.PartitionType.NTFS;
        }

        protected override void InitializeDisk()
        {
            LengthPerSector = GetInt64FromByte(Head, 11, 2);

            // A size outside 512 to 4096 or not a power of two throws InvalidDataException; 1000
            // fails because 1000 & 999 is 992.
            if (LengthPerSector < 512 || LengthPerSector > 4096 || (LengthPerSector & (LengthPerSector - 1)) != 0)
            {
                throw new InvalidDataException(string.Format("Invalid bytes per sector <{0}>.", LengthPerSector));
            }

            // Sectors per cluster at offset 13 and reserved sectors at offset 14 sit at the same
            // boot-sector positions as in FAT32.
            SectorCountPerCluster = GetInt64FromByte(Head, 13, 1);
            ReservedAreaSectorCount = GetInt64FromByte(Head, 14, 2);
            // The total sector count is an 8-byte field at offset 40, unlike FAT32's 4-byte field
            // at offset 32.
            SectorTotalCount = GetInt64FromByte(Head, 40, 8);
            SectorCountPerFAT = GetInt64FromByte(Head, 36, 4);

            FATBeginSector = ReservedAreaSectorCount;
            RootDirectoryBeginSector = FATBeginSector + FATCount * SectorCountPerFAT;

            long rootDirectoryLength = DirectoryRecordCount * 32;
            DataBeginSector = RootDirectoryBeginSector + rootDirectoryLength / LengthPerSector;


        }

        protected override void ScanDeletedData(FileItem directory, long fromSector, bool isChild)
        {

        }

        protected override void ScanFormatedData(FileItem directory, long fromSector, bool isChild)
        {
            
        }

        protected override DirectoryItem AnalysisSignleDocument()
        {
            return null;
        }
    }
}
