/*
 * Backs one downloadable Samsung ROM entry in the ROM list: it finds an archive already on disk,
 * runs and stops the download through the ISamsungService shared by the whole list, and opens or
 * deletes the local copy. IsShowDownload, IsShowProgress and IsDownloaded move together as the
 * item goes from not downloaded to downloading to downloaded, and back again on stop, failure or
 * delete. Decisions that span the list are handed to the owner through the events: confirming a
 * stop, refusing a second download and deleting files. RomManagerViewModel subscribes to these
 * events before it calls CheckRomExists.
 */
using Core.Samsung.Interface;
using Core.Samsung.Model;
using Prism.Commands;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Utilities;
using Utilities.AppTool;
using Utilities.FileOperation;
using Utilities.ThreadInvoke;
using Utilities.Win32;
using Utilities.ZIP_7z;

namespace Module.Reinstall.Model
{
    public class RomViewModel : Prism.Mvvm.BindableBase
    {
        ISamsungService _samsungService;

        /// <summary>
        /// Full path of the downloaded archive, or empty when none is present; OnShow, OnDelete and
        /// the manager's Next step all read it.
        /// </summary>
        public string ZipRomPath { get; private set; }

        private string _version;

        public string Version
        {
            get { return _version; }
            set { SetProperty(ref _version, value); }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _size;

        public string Size
        {
            get { return _size; }
            set { SetProperty(ref _size, value); }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set 
            {
                SetProperty(ref _isSelected, value);
                // Raised on every set, even when the value does not change, so the owner
                // recomputes the Next button each time an item is assigned.
                SelectItemChangedEvent?.Invoke(this);
            }
        }

        private double _progress;

        public double Progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value); }
        }

        private bool _isShowProgress;

        public bool IsShowProgress
        {
            get { return _isShowProgress; }
            set { SetProperty(ref _isShowProgress, value); }
        }

        private bool _isShowDownload = true;

        public bool IsShowDownload
        {
            get { return _isShowDownload; }
            set { SetProperty(ref _isShowDownload, value); }
        }

        private bool _isDownloaded;

        public bool IsDownloaded
        {
            get { return _isDownloaded; }
            set { SetProperty(ref _isDownloaded, value); }
        }

        private string _pdacode;

        public string PDACode
        {
            get { return _pdacode; }
            set
            {
                SetProperty(ref _pdacode, value);
            }
        }

        private bool _pdacodeMatched;

        public bool PdacodeMatched
        {
            get { return _pdacodeMatched; }
            set
            {
                SetProperty(ref _pdacodeMatched, value);
            }
        }

        private string _region;

        public string Region
        {
            get { return _region; }
            set
            {
                SetProperty(ref _region, value);
            }
        }

        #region Event

        /// <summary>
        /// DeleteRomEvent handlers return true only when the user confirmed and the files were
        /// removed; IsConfirmStopEvent returns the user's answer, and IsDownloadingEvent reports
        /// the list-wide download flag.
        /// </summary>
        public event Func<RomViewModel, bool> DeleteRomEvent;
        public event Action<RomViewModel> UpdateItemEvent;
        public event Action<bool> DownloadEvent;
        public event Action<RomViewModel> SelectItemChangedEvent;
        public event Action MoreThanOneDownloadAlertEvent;
        public event Func<bool> IsConfirmStopEvent;
        public event Func<bool> IsDownloadingEvent;

        #endregion

        public RomViewModel(ISamsungService samsungService)
        {
            _samsungService = samsungService;
            DownloadCommand = new DelegateCommand(OnDownload);
            ShowBackupCommand = new DelegateCommand(OnShow);
            DeleteCommand = new DelegateCommand(OnDelete);
            SelectCommand = new DelegateCommand<RomViewModel>(p => { UpdateItemEvent?.Invoke(p); });
            StopDownloadCommand = new DelegateCommand(OnStop);
        }

        private void OnStop()
        {
            // Without a subscriber or without confirmation nothing is stopped; on confirm the
            // service download stops and the item returns to the not-downloaded state.
            if (IsConfirmStopEvent == null || !IsConfirmStopEvent.Invoke())
                return;
           
            _samsungService.Stop();
            ZipRomPath = "";
            IsShowDownload = true;
            IsDownloaded = false;
            IsShowProgress = false;
        }

        public void CheckRomExists()
        {
            string path     = Path.Combine(ApplicationTool.GetFirmwarePath(), "Reinstall", "SamsungROM");
            string filePath = _samsungService.GetRomPath(path, SamsungRomModel);
            ZIP_7z zip_7z   = new ZIP_7z();
            // The archive counts as present only if it exists and passes the 7z completeness
            // check, so a partly written file leaves the item in the download state.
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath) && zip_7z.Completeness(filePath))
            {
                ZipRomPath        = filePath;
                IsShowDownload    = false;
                IsDownloaded      = true;
                UpdateItemEvent?.Invoke(this);
            }
        }

        public RomInfo SamsungRomModel
        {
            get;set;
        }

        private void OnShow()
        {
            if(string.IsNullOrEmpty(ZipRomPath) || !File.Exists(ZipRomPath))
            {
                Trace.TraceWarning("Rom not exists!");
                return;
            }          
            WindowsTool.OpenInFolder(Path.GetDirectoryName(ZipRomPath), "");
        }

        private void OnDelete()
        {
            // A missing archive just resets the item without asking, which keeps the list in step
            // with the disk.
            if (string.IsNullOrEmpty(ZipRomPath) || !File.Exists(ZipRomPath))
            {
                Trace.TraceWarning("Rom not exists!");

                IsShowDownload = true;
                IsDownloaded = false;
                UpdateItemEvent?.Invoke(this);
                return;
            }
            // The owner shows the confirmation and deletes the archive's folder; the state is
            // reset only when it returns true.
            if (DeleteRomEvent != null && DeleteRomEvent(this))
            {                
                IsShowDownload = true;
                IsDownloaded = false;
                UpdateItemEvent?.Invoke(this);
            }
               
        }

        private void OnDownload()
        {
            // The flag is shared by every item, so at most one download runs at a time; a second
            // request shows an alert and leaves this item undownloaded.
            if(IsDownloadingEvent())
            {
                MoreThanOneDownloadAlertEvent?.Invoke();
                IsShowDownload = true;
                IsDownloaded = false;
                IsShowProgress = false;
                return;
            }
            // Raised true on the calling thread before the worker starts and false in the
            // completion callback; the owner uses this to set its downloading flag and disable the
            // Home button.
            DownloadEvent?.Invoke(true);
            FunctionInvoke.InvokeByThread(() =>
            {
                StartDownload();
            }, "Reinstall_Download_Rom", null, (final)=> 
            {
                DownloadEvent?.Invoke(false);
            });                  
        }

        private void StartDownload()
        {
            Progress             = 0;
            IsShowDownload       = false;
            IsShowProgress       = true;
            string TmpRomDirPath = Path.Combine(ApplicationTool.GetFirmwarePath(), "Reinstall", "SamsungROM");

            // Handlers are attached only around the blocking StartDownload call because every item
            // in the list uses the same service instance; otherwise a later download by another
            // item would also move this item's progress bar.
            _samsungService.ProgressEvent += _samsungService_ProgressEvent;
            _samsungService.ErrorEvent += _samsungService_ErrorEvent;
            ZipRomPath = _samsungService.StartDownload(SamsungRomModel, TmpRomDirPath);
            _samsungService.ProgressEvent -= _samsungService_ProgressEvent;
            _samsungService.ErrorEvent -= _samsungService_ErrorEvent;


            // A result counts only if the path exists and passes the service's completeness check;
            // otherwise the path is cleared so Show, Delete and Next treat the ROM as absent.
            if (string.IsNullOrEmpty(ZipRomPath) || !File.Exists(ZipRomPath) || !_samsungService.CheckRomCompleteness(ZipRomPath))
            {
                Trace.TraceError("Download rom error.");
                ZipRomPath = "";
                IsShowDownload = true;
                IsDownloaded = false;
            }
            else
            {
                IsShowDownload = false;
                IsDownloaded = true;
                UpdateItemEvent?.Invoke(this);
            }
            IsShowProgress = false;
        }

        private void _samsungService_ErrorEvent(Core.Samsung.Enums.RomGetError obj)
        {
        }

        /// <summary>
        /// Maps two phases onto one 0 to 100 bar from arg1 over arg2: step 0 fills 0 to 90 and any
        /// later step fills 90 to 100. For example, step 0 at 45 of 100 gives 40.5, and a later
        /// step at 50 of 100 gives 95.
        /// </summary>
        private void _samsungService_ProgressEvent(Core.Samsung.Model.PrepareRomStep step, long arg1, long arg2)
        {
            if (step == 0)
                Progress = arg1 * 90.00 / arg2;
            else
                Progress = 90.00 + arg1 * 10.00 / arg2;
        }

        public DelegateCommand<RomViewModel> SelectCommand { get; set; }
        public DelegateCommand ShowBackupCommand { get; }
        public DelegateCommand DeleteCommand { get; }
        public DelegateCommand DownloadCommand { get; }
        public DelegateCommand StopDownloadCommand { get; }
    }
}
