/*
 * Wraps a RemovableDisk for display, exposing its name, drive letter and format, a used-space
 * percentage and a used/total text. It subscribes to the WindowActivated event, so each activation
 * refreshes the disk through the partition tool and recomputes both values.
 */
using Module.Base.Model;
using PartitionScan.Model;
using PartitionScan.Utilities;
using Utilities.UnitConversion;
using Project.Events;
using Prism.Mvvm;
using System;
using CommonServiceLocator;
using Prism.Events;

namespace Module.Recover.Model.SDCard
{
    public class SDCardItem : ModelBase
    {
        public RemovableDisk _removableDisk;

        public string DiskName
        {
            get
            {
                return _removableDisk.DiskName;
            }
            // The empty private setters discard writes, and the values always come from the
            // wrapped disk.
            private set { }
        }

        public string DiskLetter
        {
            get
            {
                // Appends a colon, so the letter E shows as "E:".
                return _removableDisk.DiskLetter + ":";
            }
            private set { }
        }

        public string DiskFormat
        {
            get
            {
                return _removableDisk.Format;
            }
            private set
            { }
        }

        private double progress;
        public double Progress
        {
            get { return progress; }
            private set { SetProperty(ref progress, value); }
        }

        private string storageTip;
        public string StorageTip
        {
            get { return storageTip; }
            private set { SetProperty(ref storageTip, value); }
        }

        public SDCardItem(RemovableDisk removableDisk)
        {
            _removableDisk = removableDisk;
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<WindowActivated>().Subscribe(OnWindowActivated);
            Init();
        }

        private void OnWindowActivated()
        {
            PartitionTool.Instance.RefreshDisk(_removableDisk);
            Init();
        }

        private void Init()
        {
            // Divides used space by total space and rounds the percentage to two decimals: a total
            // of 100 with 25 free gives 75.
            Progress = Math.Round((double)(_removableDisk.TotalSize - _removableDisk.FreeSize) / (double)_removableDisk.TotalSize * 100, 2);
            string usedSpace = UnitTool.GetFileSizeString(_removableDisk.TotalSize - _removableDisk.FreeSize, 2);
            string totalSpace = UnitTool.GetFileSizeString(_removableDisk.TotalSize, 2);
            // UnitTool formats both sizes with two decimals, and a slash joins them.
            StorageTip = usedSpace + "/" + totalSpace;
        }
    }
}
