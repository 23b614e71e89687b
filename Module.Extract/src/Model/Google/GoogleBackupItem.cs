using Prism.Commands;
using Prism.Mvvm;
using Project.BackupRecord.Model;
using Service.Google.Model;
using Service.Google.Record;
using Service.Google.Service;
using System;
using System.IO;
using Utilities.AppTool;
using Utilities.ThreadInvoke;

namespace Module.Extract.Model.Google
{
    /// <summary>
    /// One WhatsApp backup in the list: a local copy or a backup in the account's Drive, which
    /// Download fetches through the backup client into the cache folder and records locally.
    /// </summary>
    public class GoogleBackupItem : BindableBase
    {
        private readonly WhatsAppGoogleBackupClient _client;
        private readonly WhatsAppAccount _account;

        public GoogleBackupItem(WhatsAppGoogleBackupClient client, WhatsAppAccount account, Action<InfoModel> viewDetail, Action<GoogleBackupItem> delete)
        {
            _client = client;
            _account = account;
            ViewCommand = new DelegateCommand(() => viewDetail(InfoModel));
            DeleteCommand = new DelegateCommand(() => delete(this));
            // The backup client starts its helper program, so it runs off the UI thread.
            DownloadCommand = new DelegateCommand(() => FunctionInvoke.InvokeByThread(() => Download(), "Google_WhatsApp_Download"));
        }

        public string Name { get; set; }
        public string Size { get; set; }
        public string Version { get; set; }
        public DateTime Date { get; set; }
        public InfoModel InfoModel { get; set; }

        private bool _isSelected;
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        private bool _isDownloaded;
        public bool IsDownloaded { get => _isDownloaded; set => SetProperty(ref _isDownloaded, value); }

        private bool _isShowDownload = true;
        public bool IsShowDownload { get => _isShowDownload; set => SetProperty(ref _isShowDownload, value); }

        private bool _isShowProgress;
        public bool IsShowProgress { get => _isShowProgress; set => SetProperty(ref _isShowProgress, value); }

        private double _progress;
        public double Progress { get => _progress; set => SetProperty(ref _progress, value); }

        public DelegateCommand<GoogleBackupItem> SelectCommand { get; set; }
        public DelegateCommand ViewCommand { get; }
        public DelegateCommand DeleteCommand { get; }
        public DelegateCommand DownloadCommand { get; }

        /// <summary>
        /// Fetches the backup into a folder of its own; false when the client cannot start, and a
        /// failing download leaves the item to download again. The finished backup is recorded so the
        /// list shows it as local next time.
        /// </summary>
        public bool Download()
        {
            string backupDir = Path.Combine(ApplicationTool.GetApplicationCachePath(), "GoogleBackup", _account.PhoneNumber ?? "", DateTime.Now.Ticks.ToString(), "backup");
            Directory.CreateDirectory(backupDir);
            IsShowDownload = false;
            IsShowProgress = true;
            _client.ErrorResultEvent += (code, message) =>
            {
                IsShowProgress = false;
                IsShowDownload = true;
            };
            _client.SyncResultEvent += sync =>
            {
                if (double.TryParse(sync.Progress, out double progress))
                    Progress = progress;
                if (sync.Complete)
                    Downloaded(backupDir);
            };
            if (_client.FileSync(_account, backupDir))
                return true;
            IsShowProgress = false;
            IsShowDownload = true;
            return false;
        }

        private void Downloaded(string backupDir)
        {
            if (IsDownloaded)
                return;
            InfoModel.BackupPath = backupDir;
            InfoModel.ID = BackupRecordService.Instance.InsertGoogleBackupInfo(new GoogleBackupInfo
            {
                BackupPath = backupDir,
                name = InfoModel.name,
                time = InfoModel.time,
                version = InfoModel.version,
                size = InfoModel.size,
                Password_protected = InfoModel.Password_protected,
                Messages = InfoModel.Messages,
                Media_files = InfoModel.Media_files,
                Photos = InfoModel.Photos,
                Videos = InfoModel.Videos,
                GoogleAccount = _account.Email,
                IsAbove14 = InfoModel.IsAbove14
            });
            IsShowProgress = false;
            IsDownloaded = true;
        }
    }
}
