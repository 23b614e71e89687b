/*
 * Lists WhatsApp backups linked to Google and lets the user pick one for extraction. LoadData
 * clears the list, then on a worker thread turns saved local records and the cloud data from the
 * shared parameter into items, adding each one on the main thread, and finally selects the first
 * item or shows the refresh link. The shared ExtractModuleParameter carries account, password,
 * login state, cloud data and the chosen backup between pages; its isBack flag lets a return visit
 * keep the current list. Choosing a downloaded backup leads to the extract settings page, and
 * deleting removes its folder and record.
 */
using Module.Base.ViewModel.Module;
using Module.Extract.Model;
using Module.Extract.Model.Google;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.BackupRecord.Model;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Events.FunctionButton;
using Service.Google.Model;
using Service.Google.Record;
using Service.Google.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Utilities.Exceptions;
using Utilities.FileOperation;
using Utilities.ThreadInvoke;
using Utilities.WPF.UI;

namespace Module.Extract.ViewModel.GoogleBackup.WhatsApp
{
    public class WhatsAppDataListViewModel : ModuleBase
    {
        /// <summary>
        /// Only reset on arrival; skipping the reload depends on googleParameter.isBack instead.
        /// </summary>
        private bool isBack = false;
        private ExtractModuleParameter extract;

        /// <summary>
        /// Holds a clickable text block built in OnNavigatedTo, whose link runs OnRefresh.
        /// </summary>
        private object _CheckText;

        public object CheckText
        {
            get { return _CheckText; }
            set { SetProperty(ref _CheckText, value); }
        }

        private bool _IsShowData;

        public bool IsShowData
        {
            get { return _IsShowData; }
            set { SetProperty(ref _IsShowData, value); }
        }

        /// <summary>
        /// Starts true so the loading animation shows before the first load completes.
        /// </summary>
        private bool _NoDataAnimation = true;

        public bool NoDataAnimation
        {
            get { return _NoDataAnimation; }
            set { SetProperty(ref _NoDataAnimation, value); }
        }

        private bool _IsShowRefresh;

        public bool IsShowRefresh
        {
            get { return _IsShowRefresh; }
            set { SetProperty(ref _IsShowRefresh, value); }
        }

        private bool _NextEnabled;

        public bool NextEnabled
        {
            get { return _NextEnabled; }
            set { SetProperty(ref _NextEnabled, value); }
        }

        /// <summary>
        /// Bound to the view, so every add, insert and remove is dispatched to the main thread;
        /// saved records are appended in order and cloud-only backups are inserted at the top.
        /// </summary>
        public ObservableCollection<GoogleBackupItem> GoogleBackups { get; } = new ObservableCollection<GoogleBackupItem>();

        public WhatsAppDataListViewModel()
        {
            ExtractCommand = new DelegateCommand(OnExtract);
            // The handler unsubscribes itself, so it reacts to the first change notification only.
            GoogleBackups.CollectionChanged += GoogleBackups_CollectionChanged;
        }

        private void OnRefresh()
        {
            LoadData();
        }

        /// <summary>
        /// Runs once: the first change either shows the list with Next disabled, or enables Next
        /// when the list is empty.
        /// </summary>
        private void GoogleBackups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GoogleBackups.CollectionChanged -= GoogleBackups_CollectionChanged;
            if (GoogleBackups.Count > 0)
            {
                NextEnabled = false;
                IsShowRefresh = false;
                NoDataAnimation = false;
                IsShowData = true;
            }
            else
            {
                NextEnabled = true;
            }
        }

        public DelegateCommand ExtractCommand { get; set; }

        /// <summary>
        /// Records the click for tracking, then requires a selection; only the first selected item
        /// is used.
        /// </summary>
        private void OnExtract()
        {
            ((Base.Model.Parameter.NavigateParameterBase)ModuleParameter).SubmitAction(Core.Tracing.Enum.EventAction.NEXT_BTN_CLICKED, TrackingLableType.COMMON_LABEL, "Click");

            if (!GoogleBackups.Any(j => j.IsSelected))
            {
                OpenConfirmationWindow(GetResourceValue("PromptWindow_Tip_NoSelectedItem"), ConfirmWindowButtonType.Confirm);
                return;
            }

            extract.googleParameter.isBack = false;
            // The choice is stored even when the download check below then stops navigation.
            extract.googleParameter.CurrentGoogleBackup = GoogleBackups.FirstOrDefault(j => j.IsSelected).InfoModel;
            // A backup that has not been downloaded cannot be extracted, so an alert is shown and
            // the page stays.
            if (!GoogleBackups.FirstOrDefault(j => j.IsSelected).IsDownloaded)
            {
                OpenConfirmationWindow(GetResourceValue("Extract_GoogleWhatsapp_DownMore_AlertTip"), ConfirmWindowButtonType.Confirm);
                return;
            }
            RequestNavigate("Extract_SwitchFunction", NavigationName.Google_WhatsAppMsgExtractSetting);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            isBack = false;
            extract = (ExtractModuleParameter)ModuleParameter;
            // Coming back from a later page with isBack set keeps the existing list and state,
            // skipping the button, bar and reload setup.
            if (extract.googleParameter.isBack)
            {
                return;
            }
            // Disables the shared function buttons while this page is showing.
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);
            extract.NavigationBarVM.IsShowBackButton = true;
            extract.NavigationBarVM.IsBackButtonEnabled = true;
            // Builds the no-data message with a refresh link wired to OnRefresh.
            CheckText = UITool.CreateClickTextBlock(GetResourceValue("Extract_GoogleCloud_NoData"), GetBrushValue("Brush_Foreground_Explian"), "XXXX", GetResourceValue("Extract_GoogleAndroid_DataList_Refresh"), new DelegateCommand(() => { OnRefresh(); }), "StyleFontButton");
            LoadData();
        }

        /// <summary>
        /// Clears isBack so the next arrival on this page reloads, then returns to the
        /// GoogleAndroidInfo page.
        /// </summary>
        public override void OnGoBackEvent()
        {
            extract.googleParameter.isBack = false;
            RequestNavigate("Extract_SwitchFunction", NavigationName.GoogleAndroidInfo);
            base.OnGoBackEvent();
        }

        /// <summary>
        /// Resets the view to its loading state, then does the reading on a thread named
        /// LoadDevice; failures are traced and show the refresh link, and on completion the number
        /// of items is submitted for tracking.
        /// </summary>
        private void LoadData()
        {
            IsShowData = false;
            IsShowRefresh = false;
            NoDataAnimation = true;
            NextEnabled = false;
            GoogleBackups.Clear();
            FunctionInvoke.InvokeByThread(() =>
            {
                // The saved records serve twice: as local items and as the list that cloud entries
                // are checked against for duplicates.
                var backupList = BackupRecordService.Instance.GetGoogleBackups();
                // 读取本地备份数据
                ReadLocalRecord(backupList);
                // 从云端备份中获取备份数据
                AddBackupInGoogleCloud(backupList);
                if (GoogleBackups.Any())
                {
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        // Cloud items are inserted at index 0, so the first item selected here can
                        // be a cloud backup rather than the first saved record.
                        GoogleBackups.FirstOrDefault().IsSelected = true;
                        IsShowData = true;
                        NoDataAnimation = false;
                        NextEnabled = true;
                        IsShowRefresh = false;
                        return;
                    });
                }
                else
                {
                    // No items: stops the animation and offers the refresh link.
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        NoDataAnimation = false;
                        IsShowRefresh = true;
                        NoDataAnimation =false;
                        return;
                    });
                }
            }, "LoadDevice", (System.Action<string>)((string error) =>
            {
                // Load failure: the error is traced and the user can retry through the refresh
                // link.
                Trace.TraceError("Load Google Whatsapp failed," + error);
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    NoDataAnimation = false;
                    IsShowRefresh = true;
                });
            }),
            (System.Action<bool>)((bool result) =>
            {
                ((Base.Model.Parameter.NavigateParameterBase)ModuleParameter).SubmitAction(Core.Tracing.Enum.EventAction.WHATSAPP_BACKUP_LOADED_TOCLOUD, TrackingLableType.NUMBER_VALUE, GoogleBackups.Count());
            }));
        }

        /// <summary>
        /// 读取本地保存的备份记录
        /// </summary>
        private void ReadLocalRecord(List<GoogleBackupInfo> backupList)
        {
            // Each saved record becomes one item unless an account filter below drops it.
            if (backupList.Any())
            {
                backupList.ForEach(
                    p =>
                    {
                        WhatsAppAccount accout = new WhatsAppAccount();
                        // With a known account, a record of that account (compared
                        // case-insensitively) gets its email and the stored password; a record of
                        // another account is dropped only while logged in. Without an account,
                        // every record is kept with no email.
                        if (extract.googleParameter.Account != null)
                        {
                            if (p.GoogleAccount.ToLower() == extract.googleParameter.Account.ToLower())
                            {
                                accout.Email = p.GoogleAccount;
                                accout.Password = extract.googleParameter.Password;
                            }
                            else
                            {
                                if (extract.googleParameter.IsLogin)
                                {
                                    return;
                                }
                            }
                        }
                        accout.PhoneNumber = p.name;
                        WhatsAppGoogleBackupClient googleClient = new WhatsAppGoogleBackupClient();
                        // Saved records are already on disk, so they start as downloaded with no
                        // download button; viewing goes through ViewDetail and deleting through
                        // DeleteItem.
                        GoogleBackupItem item = new GoogleBackupItem(googleClient, accout, info => ViewDetail(info), DeleteItem)
                        {
                            Name = "+" + p.name,
                            Size = p.size.Replace("i", ""),
                            Version = p.version,
                            Date = FormatUTCToLocalDateTime(p.time),
                            IsDownloaded = true,
                            IsShowDownload = false,
                        };
                        item.SelectCommand = new DelegateCommand<GoogleBackupItem>(OnSelect);
                        string keyPath = "";
                        // The key file is looked up inside BackupPath for IsAbove14 backups,
                        // otherwise next to it: for BackupPath C:\b\x that is C:\b\key. HasKey
                        // reflects whether it exists at load time.
                        if (p.IsAbove14)
                        {
                            keyPath = Path.Combine(p.BackupPath, "key");
                        }
                        else
                        {
                            var parent = Path.GetDirectoryName(p.BackupPath);
                            keyPath = Path.Combine(parent, "key");
                        }
                        // Size has every "i" removed, so "12 MiB" is shown and stored as "12 MB";
                        // time is stored as the local-time string.
                        item.InfoModel = new InfoModel
                        {
                            ID = p.ID,
                            IsAbove14 = p.IsAbove14,
                            BackupPath = p.BackupPath,
                            GoogleAccount = p.GoogleAccount,
                            Videos = p.Videos,
                            version = p.version,
                            time = FormatUTCToLocalDateTime(p.time).ToString(),
                            size = p.size.Replace("i", ""),   //Get file size
                            Photos = p.Photos,
                            Password_protected = p.Password_protected,
                            name = p.name,
                            Messages = p.Messages,
                            key = p.key,
                            Media_files = p.Media_files,
                            HasKey = File.Exists(keyPath),
                            ChatCount = p.ChatCount,
                            CallCount = p.CallCount,
                        };

                        // Added on the main thread because the collection is bound to the view.
                        FunctionInvoke.InvokeByMainThread(() => { GoogleBackups.Add(item); });

                    });
            }
        }

        /// <summary>
        /// 获取云端备份
        /// </summary>
        /// <param name="backupList"></param>
        private void AddBackupInGoogleCloud(List<GoogleBackupInfo> backupList)
        {
            // Without cloud data only saved records are listed.
            if (extract.googleParameter.WhatAppData == null)
            {
                return;
            }
            foreach (var info in extract.googleParameter.WhatAppData)
            {

                // A cloud entry already saved locally is skipped so it is not listed twice.
                if (IsExistBackup(backupList, info))
                {
                    continue;
                }
                WhatsAppAccount account = new WhatsAppAccount();
                account.PhoneNumber = info.name;
                account.Email = extract.googleParameter.Account;
                account.Password = extract.googleParameter.Password;
                // Marks the entry as cloud-backed; DeleteItem then resets such an item to
                // downloadable instead of removing it.
                info.FromCloud = true;
                WhatsAppGoogleBackupClient backupClient = new WhatsAppGoogleBackupClient();
                // This detail callback sets the chosen backup and navigates directly, without
                // clearing isBack or dispatching to the main thread as ViewDetail does; the date
                // is parsed as is, not converted to local time.
                var googleBackupItem = new GoogleBackupItem(backupClient, account, ((InfoModel info1) =>
                {
                    extract.googleParameter.CurrentGoogleBackup = info1;
                    RequestNavigate("Extract_SwitchFunction", NavigationName.Google_WhatsAppMsgExtractSetting);
                }), DeleteItem)
                {
                    Name = "+" + info.name,
                    Size = info.size,
                    Version = info.version,
                    Date = Convert.ToDateTime(info.time),
                    InfoModel = info
                };

                googleBackupItem.SelectCommand = new DelegateCommand<GoogleBackupItem>(OnSelect);
                // The cloud item is listed only when it reports itself downloaded or the user is
                // logged in, and goes to the top of the list.
                if (googleBackupItem.IsDownloaded || extract.googleParameter.IsLogin)
                {
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        GoogleBackups.Insert(0, googleBackupItem);
                    });
                }
            }
        }

        /// <summary>
        /// Parses the stored time string with Convert.ToDateTime and converts it to the machine's
        /// local time through TimeZone.CurrentTimeZone.
        /// </summary>
        private DateTime FormatUTCToLocalDateTime(string utc)
        {
            return TimeZone.CurrentTimeZone.ToLocalTime(Convert.ToDateTime(utc));
        }

        /// <summary>
        /// Stores the chosen backup and clears isBack, so returning here reloads the list, then
        /// opens the extract settings page on the main thread.
        /// </summary>
        private void ViewDetail(InfoModel info)
        {
            FunctionInvoke.InvokeByMainThread(() =>
            {
                extract.googleParameter.CurrentGoogleBackup = info;
                extract.googleParameter.isBack = false;
                RequestNavigate("Extract_SwitchFunction", NavigationName.Google_WhatsAppMsgExtractSetting);
            });
        }

        /// <summary>
        /// After confirmation the folder is deleted on a background task; only when that succeeds
        /// is the saved record removed and the list updated on the main thread.
        /// </summary>
        private void DeleteItem(GoogleBackupItem info)
        {
            if (OpenConfirmationWindow(GetResourceValue("Dialog_Confirm_DeleteGoogle"), ConfirmWindowButtonType.ConfirmCancel))
            {
                FunctionInvoke.InvokeByTaskFactory(() =>
                {
                    var isDelete = DirectoryTool.DeleteFolder(info.InfoModel.BackupPath);
                    if (isDelete)
                    {
                        BackupRecordService.Instance.DeleteGoogleBackupRecord(info.InfoModel.ID);
                        FunctionInvoke.InvokeByMainThread(() =>
                        {
                            // The item is found by reference to its InfoModel.
                            var data = GoogleBackups.FirstOrDefault(p => p.InfoModel == info.InfoModel);
                            if (data.IsSelected)
                            {
                                NextEnabled = false;
                            }

                            // While logged in, or for a cloud-backed backup, the item stays listed
                            // and returns to the not-downloaded state so it can be fetched again;
                            // otherwise it is removed.
                            if (extract.googleParameter.IsLogin || info.InfoModel.FromCloud)
                            {
                                info.IsShowDownload = true;
                                info.IsDownloaded = false;
                                info.IsShowProgress = false;
                                info.Progress = 0;
                            }
                            else
                            {
                                GoogleBackups.Remove(data);
                            }
                            if (!GoogleBackups.Any())
                            {
                                IsShowRefresh = true;
                            }
                        });
                    }
                });
            }
            // Checked right after the dialog, before the background delete has finished, so it
            // sees the list as it was.
            if (!GoogleBackups.Any())
            {
                IsShowRefresh = true;
            }
        }

        private void OnSelect(GoogleBackupItem obj)
        {
            // Next is enabled only when the selected backup has a non-empty BackupPath.
            NextEnabled = !string.IsNullOrEmpty(obj.InfoModel?.BackupPath);
            obj.IsSelected = true;
        }

        /// <summary>
        /// A cloud entry counts as already saved when time, name, size, message count and media
        /// count all match a saved record; a single differing field, such as the size text, keeps
        /// both listed.
        /// </summary>
        private bool IsExistBackup(List<GoogleBackupInfo> backupList, InfoModel infoModel)
        {
            var googleBackupInfo = backupList.FirstOrDefault(p => p.time.Equals(infoModel.time) && p.name.Equals(infoModel.name) && p.size.Equals(infoModel.size) && p.Messages.Equals(infoModel.Messages) && p.Media_files.Equals(infoModel.Media_files));
            return googleBackupInfo != null;
        }
    }
}
