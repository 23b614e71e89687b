/*
 * Shows whether a newer release of the application exists and lets the user act on it. When the
 * dialog opens, it either uses an UpdateInfo passed in the dialog parameters or queries AutoUpdate
 * on a background thread. QuerySoftWareUpate then fills the release notes, version, tip text and
 * button visibility from the result. UpdateDetailViewModel picks the release-log entry for the
 * current culture and turns it into display text. The Skip and Update Now commands write the
 * outcome to the update section of ConfigTool before the dialog closes.
 */
using Module.Base.ViewModel.DialogWindow;
using Project.Shell.Model.Update;
using Project.Shell.Utilities.UpdateConfig;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Resource.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Utilities.Config;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.TWeb;
using Visibility = System.Windows.Visibility;

namespace Project.Shell.ViewModel.Window
{
    public class CheckUpdateViewModel : DialogWindowBase
    {
        private string linkwebhttp = "";
        public UpdateInfo UpdateData { get; set; }
        public string NewVersion { get; set; }
        private string _updateInfo;
        public string UpdateInfo {
            get { return _updateInfo; }
            set { _updateInfo = value;RaisePropertyChanged("UpdateInfo"); }
        }
        private string _updateTip;
        public string UpdateTip
        {
            get { return _updateTip; }
            set { _updateTip = value;RaisePropertyChanged("UpdateTip"); }
        }

        /// <summary>
        /// All three action buttons start collapsed, so none of them show until QuerySoftWareUpate
        /// reports an available update.
        /// </summary>
        private Visibility _updateNowBtnVisibility = Visibility.Collapsed;
        public Visibility UpdateNowBtnVisibility
        {
            get { return _updateNowBtnVisibility; }
            set { _updateNowBtnVisibility = value; RaisePropertyChanged("UpdateNowBtnVisibility"); }
        }
        private Visibility _updateSkipBtnVisibility = Visibility.Collapsed;
        public Visibility UpdateSkipBtnVisibility
        {
            get { return _updateSkipBtnVisibility; }
            set { _updateSkipBtnVisibility = value; RaisePropertyChanged("UpdateSkipBtnVisibility"); }
        }
        private Visibility _updateRemindBtnVisibility = Visibility.Collapsed;
        public Visibility UpdateRemindBtnVisibility
        {
            get { return _updateRemindBtnVisibility; }
            set { _updateRemindBtnVisibility = value; RaisePropertyChanged("UpdateRemindBtnVisibility"); }
        }
        /// <summary>
        /// True only while the background query started by DialogOpened is running; it is never set
        /// when an UpdateInfo is supplied by the caller.
        /// </summary>
        private bool isCheckUpdating;

        public bool IsCheckUpdating
        {
            get { return isCheckUpdating; }
            set { isCheckUpdating = value;RaisePropertyChanged("IsCheckUpdating"); }
        }

        public ICommand SkipCommand { get; }
        public ICommand RemindCommand { get; }
        public ICommand UpdateNowCommand { get; }

        public CheckUpdateViewModel()
        {
            UpdateTip = ResourceManager.GetResourceValue("UpdateWindow_id_9");
            SkipCommand = new DelegateCommand(() => OnSkipCommand());
            RemindCommand = new DelegateCommand(() => OnRemindCommand());
            UpdateNowCommand = new DelegateCommand(() => OnUpdateNowCommand());
        }

        /// <summary>
        /// Clears the CAutoUpdate flag, opens the upgrade web page and closes the dialog; the
        /// skipped-version entry written by OnSkipCommand is left as it is.
        /// </summary>
        void OnUpdateNowCommand()
        {
            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CUpdateSetKey, CSecondNodeKey.CAutoUpdate, false);
            WebTool.OpenWebPage("https://www.calrivio.com/de/droidkit/upgrade-android.htm?ref=chip");
            CloseDialog(false);
        }
        #region Remind Command
        void OnRemindCommand()
        {
            CloseDialog(false);
        }
        #endregion

        #region Skip Command
        /// <summary>
        /// Marks CAutoUpdate true and records NewVersion as the skipped version, then closes the
        /// same way Remind does. NewVersion is empty if no update was found, because
        /// ClearUpdateInfo resets it on every open.
        /// </summary>
        void OnSkipCommand()
        {
            //不再提示此版本更新 
            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CUpdateSetKey, CSecondNodeKey.CAutoUpdate, true);
            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CUpdateSetKey, CSecondNodeKey.CAutoUpdateVersion,NewVersion);
            OnRemindCommand();
        }
        #endregion

        #region Overrides of DialogWindowBase
        /// <summary>
        /// ClearUpdateInfo runs first so that text from an earlier opening of the dialog is never
        /// shown alongside a new result.
        /// </summary>
        public override void DialogOpened(IDialogParameters parameters)
        {
            ClearUpdateInfo();

            UpdateData = GetDialogParameterValue<UpdateInfo>(parameters, Project.Enums.Control.DialogWindowParameter.CUpdateInfo);
            if (UpdateData != null)
            {
                QuerySoftWareUpate(true);
            }
            else
            {
                // The query runs off the caller's thread, and IsCheckUpdating is cleared only
                // after QuerySoftWareUpate has set every display property.
                IsCheckUpdating = true;
                FunctionInvoke.InvokeByThread(() =>
                {
                    QuerySoftWareUpate(false);
                    IsCheckUpdating = false;
                });
            }
        }
        /// <summary>
        /// Resets the tip to its initial resource text and empties the version, notes and link,
        /// matching the state the constructor leaves.
        /// </summary>
        private void ClearUpdateInfo()
        {
            UpdateTip = ResourceManager.GetResourceValue("UpdateWindow_id_9");
            linkwebhttp = "";
            UpdateInfo = "";
            NewVersion = "";
        }
        #endregion

        /// <summary>
        /// When isAtuoUpdate is true it relies on UpdateData having been set already and does no
        /// query; when it is false it replaces UpdateData with a fresh query result. In both cases
        /// UpdateData must be non-null before IsHasUpdate is read.
        /// </summary>
        private bool QuerySoftWareUpate(bool isAtuoUpdate)
        {
            bool flag = false;
            if (!isAtuoUpdate)
            {
                UpdateData = AutoUpdate.Instance.QuerySoftwareUpate(false);
            }
            if (UpdateData.IsHasUpdate)
            {
                // The release notes are chosen by the culture currently active in
                // LanguageSwitchTool, not by the configured language key.
                UpdateDetailViewModel model = new UpdateDetailViewModel(UpdateData, LanguageSwitchTool.Instance.CultureName);
                UpdateInfo = model.Releaselog;

                NewVersion = model.Version.ToString();

                linkwebhttp = model.UpdateUri;

                // A mandatory update shows only the Update Now button, so the user cannot skip it
                // or postpone it from this dialog.
                if (UpdateData.MustUpdate)
                {
                    UpdateTip = string.Format(ResourceManager.GetResourceValue("UpdateWindow_id_8"), ResourceManager.GetResourceValue("Software_Name"));
                    UpdateNowBtnVisibility = Visibility.Visible;
                    UpdateSkipBtnVisibility = Visibility.Collapsed;
                    UpdateRemindBtnVisibility = Visibility.Collapsed;

                }
                else
                {
                    UpdateTip = string.Format(ResourceManager.GetResourceValue("Update_Window_Text2"), ResourceManager.GetResourceValue("Software_Name"));
                    UpdateNowBtnVisibility = Visibility.Visible;
                    UpdateSkipBtnVisibility = Visibility.Visible;
                    UpdateRemindBtnVisibility = Visibility.Visible;

                }
            }
            else
            {
                UpdateInfo = "";
                // The listed error states and CAlreadNew share one tip resource, and every other
                // state gets a second one. Both are formatted with the software name.
                switch (UpdateData.UpdateState)
                {
                    case UpdateStatueEnum.CNetworkEmpty:
                    case UpdateStatueEnum.CSearchErr:
                    case UpdateStatueEnum.CTimeOut:
                    case UpdateStatueEnum.CCfgFileErr:
                    case UpdateStatueEnum.COtherError:
                    case UpdateStatueEnum.CAlreadNew:
                        UpdateTip = string.Format(ResourceManager.GetResourceValue("UpdateWindow_id_10"), ResourceManager.GetResourceValue("Software_Name"));
                        break;
                    default:
                        UpdateTip = string.Format(ResourceManager.GetResourceValue("Update_Window_Text1"), ResourceManager.GetResourceValue("Software_Name"));
                        break;
                }

                UpdateNowBtnVisibility = Visibility.Collapsed;
                UpdateSkipBtnVisibility = Visibility.Collapsed;
                UpdateRemindBtnVisibility = Visibility.Collapsed;
            }
            return flag;
        }

    }

    /// <summary>
    /// Builds display text for one UpdateInfo: version, release date, the localized release log and
    /// the download link of the chosen log entry.
    /// </summary>
    public class UpdateDetailViewModel
    {
        readonly UpdateInfo _updateInfo;
        public UpdateDetailViewModel(UpdateInfo updateInfo, string culture)
        {
            _updateInfo = updateInfo;
            // GetInfo must run after _updateInfo is assigned, because the title it builds reads
            // Version and Releasedate from that field.
            GetInfo(updateInfo.ReleaseLogList, culture);
        }

        public string Version
        {
            get
            {
                // Yields an empty string when AppVersion is null, so callers can always call
                // ToString on the result.
                return _updateInfo.AppVersion == null ? "" : _updateInfo.AppVersion.ToString();
            }
        }

        public string Releasedate
        {
            get
            {
                return _updateInfo.ReleaseTime;
            }
        }
        string _updateUri;
        public string UpdateUri
        {
            get
            {
                return _updateUri;
            }
            set
            {
                _updateUri = value;
            }
        }

        string _releaselog;

        public string Releaselog
        {
            get
            {
                return _releaselog;
            }
            set
            {
                _releaselog = value;
            }
        }

        string _messageTips;

        public string MessageTips
        {
            get
            {
                return _messageTips;
            }
            set
            {
                _messageTips = value;
            }
        }

        /// <summary>
        /// Takes the first entry whose Language exactly equals the culture (a case-sensitive
        /// comparison); if there is none, or the culture is empty, it takes the first "en-US"
        /// entry. With no match either way, UpdateUri and Releaselog stay null.
        /// </summary>
        private void GetInfo(List<ReleaseLog> ReleaseLoglist, string cultre)
        {
            if (ReleaseLoglist != null && ReleaseLoglist.Count() > 0)
            {
                ReleaseLog release = null;
                if (!string.IsNullOrEmpty(cultre))
                {
                    foreach (var re in ReleaseLoglist)
                    {
                        if (re.Language == cultre)
                        {
                            release = re;
                            break;
                        }
                    }
                }
                if (release == null)
                {
                    foreach (var re in ReleaseLoglist)
                    {
                        if (re.Language == "en-US")
                        {
                            release = re;
                            break;
                        }
                    }
                }
                if (release != null)
                {
                    // The title line comes from the Update_Window_Text3 resource filled with
                    // version and release date, and it ends in a newline so the details start on
                    // their own line.
                    string title = Resource.Utilities.ResourceManager.GetResourceValue("Update_Window_Text3").Format(this.Version, Releasedate) + "\n";

                    UpdateUri = release.Url;

                    string value = "";
                    if (release.Details != null && release.Details.Count > 0)
                    {
                        // Joins the details with newlines but adds none after the last one; for
                        // example, ["a", "b"] gives "a\nb".
                        for (int i = 0; i < release.Details.Count; i++)
                        {
                            value += release.Details[i];
                            if (i < release.Details.Count - 1)
                            {
                                value += "\n";
                            }
                        }
                    }
                    // When the selected entry has no details, Releaselog is left unset rather than
                    // holding the title alone.
                    if (!string.IsNullOrEmpty(value))
                    {
                        Releaselog = title + value;
                    }

                }

            }

        }
    }

    
}
