/*
 * Passes an SD card recovery request between pages: the disk and its scanner, whether to scan
 * deleted data or scan again, the output folder and the chosen items.
 */
using Module.Base.Model.Parameter;
using PartitionScan.Model;
using PartitionScan.Partition;
using System.Collections.Generic;

namespace Module.Recover.Model.SDCard
{
    public class SDCardRecoverParameter : NavigateParameterBase
    {
        public List<SDCardDataItem> SelectedItems { get; set; }

        public RemovableDisk partition;
        public PartitionBase partitionScan;
        public bool isScanDeletedData;
        public bool isNeedScaning;
        public string saveFolderPath;

        public SDCardRecoverParameter()
        {
            SelectedItems = new List<SDCardDataItem>();
        }
    }
}
