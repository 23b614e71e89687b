/*
 * Shows a Google account's cloud contacts, calendars and photos in the data view, and passes the
 * user's checked items on for export to a device or to the PC. On navigation in, the view model
 * reads the shared module parameter and builds one category for each selected type. It then starts
 * one background load per category: each load fetches through the injected Google service, builds
 * display items on the main thread, and bumps a shared counter. When that counter reaches the
 * number of selected types, loading is marked finished. The export commands gather the checked
 * items into a map keyed by category on the shared parameter, send a tracking event and navigate
 * to the device selection view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Module.Base.ViewModel.CommonControl.DataDisplayed;
using Module.Base.Enums;
using Module.Base.Model;
using Module.Base.Model.Parameter;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Utilities;
using Core.Tracing.Enum;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.Config;
using Utilities.AppTool;
using Prism.Regions;
using System.Diagnostics;
using Project.Enums.Control.ConfirmWindow;
using Project.Enums.Control;
using System.IO;
using Prism.Services.Dialogs;
using Module.Extract.Model;
using Utilities;
using Project.AndroidData.Connect;
using Project.Enums.Data;
using Service.Google;
using Service.Google.Enums;
using Core.Google.Data.Model.contact;
using Core.Google.Data.Model.calendar;
using Core.Google.Data.DriveApi.model;
using Service.Google.Model;
using Module.Extract.Enums;

namespace Module.Extract.ViewModel.GoogleBackup.GoogleCloud
{
    /// <summary>
    /// Fills its categories in place as the background loads finish, so the view's loading and
    /// has-data flags follow whichever category is selected.
    /// </summary>
    public class GoogleCloudDetailViewModel : DataDisplayedViewModel
    {
        /// <summary>
        /// Every cloud fetch goes through this service, keyed by the account email.
        /// </summary>
        readonly IGoogle _goolgeRetore;
        /// <summary>
        /// Selects which category's loading state and item count drive the view flags; it stays
        /// Photo until the user picks another category.
        /// </summary>
        DataCategory _currentDataCategory = DataCategory.Photo;
        /// <summary>
        /// Assigned in OnNavigatedToNew, so every command and loader here needs navigation to have
        /// happened first.
        /// </summary>
        ExtractModuleParameter extract;

        List<GoogleContactData> _contacts;
        List<GoogleCalendarEntity> _calenders;
        Dictionary<AlbumData, List<ItemMetaData>> _album_photos;

        /// <summary>
        /// Account email taken from the cloud info on navigation and passed to every fetch.
        /// </summary>
        string Email = "";
        /// <summary>
        /// Number of loaders that have reported completion in the current load; reset to zero
        /// before the loaders start.
        /// </summary>
        int _loadTaskCount;

        public GoogleCloudDetailViewModel(IGoogle goolgeRetore)
        {
            // Kept for all loads; no other assignment exists in the class.
            this._goolgeRetore = goolgeRetore;

            ShowSwitchListViewBtn = true;
            DataDisplayedRegionName = RegionName.Extract_DataDisplayed_GoogleCloud;
            
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnGoBackEvent()
        {
            // Sends the switch-function region back to the account view before the base back
            // handling runs.
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountView);

            base.OnGoBackEvent();
        }

        /// <summary>
        /// Clears the previous result records, then asks the user to pick a device in a dialog;
        /// cancelling the dialog ends the command with nothing changed.
        /// </summary>
        public override void OnCommandToDevice()
        {
            ResultDataManager.ClearRecord();
            extract.googleParameter.transferType = TransferType.ToDevice;
            DialogWindowResult dialogResult = OpenDialogWindowNew(DialogWindowName.DeviceSelectView, string.Empty, true);
            if (dialogResult.Result)
            {
                var dialogResultParameter = dialogResult.Parameters;
                AdbDevice dialogDevice = dialogResultParameter.GetValue<AdbDevice>(DialogWindowParameter.CurrentDevice.ToString());
                extract._currentDevice = dialogDevice;

                var currentSelectData = new List<DataItemBase>();
                // Items are gathered from GetSelectData called with both false and true, so either
                // selection set counts toward the export.
                currentSelectData.AddRange(this.GetSelectData(false));
                currentSelectData.AddRange(this.GetSelectData(true));

                //处理未选择问题
                if (currentSelectData.Count == 0)
                {
                    base.OpenConfirmationWindow(GetResourceValue("Not_Connect_Device_Dialog_Title"), ConfirmWindowButtonType.Ok, "", "");
                    return;
                }

                // Registration is checked against the chosen device's serial number, after the
                // dialog rather than before it as on the PC path.
                if (!CheckIsRegisted(PageType.ma, dialogDevice.SerialNumber, true))
                    return;
                // All four keys are always present, even with empty lists; only the non-empty ones
                // appear in the label.
                Dictionary<DataCategory, List<object>> transferData = new Dictionary<DataCategory, List<object>>();
                transferData.Add(DataCategory.App, currentSelectData.Where(j => j.ItemType == DataCategory.App).Select(j => j.OriginalData).ToList());
                transferData.Add(DataCategory.Contact, currentSelectData.Where(j => j.ItemType == DataCategory.Contact).Select(j => j.OriginalData).ToList());
                transferData.Add(DataCategory.Calendars, currentSelectData.Where(j => j.ItemType == DataCategory.Calendars).Select(j => j.OriginalData).ToList());
                transferData.Add(DataCategory.Photo, currentSelectData.Where(j => j.ItemType == DataCategory.Photo).Select(j => j.OriginalData).ToList());
                extract.googleParameter.TransferData = transferData;

                // The label lists the non-empty categories in the order the keys were added, e.g.
                // selected contacts and photos give "Contact,Photo," and then "Contact,Photo" once
                // the last character is cut.
                string lable = "";
                transferData.Where(j => j.Value.Count > 0).Select(j => j.Key).ToList().ForEach(i => { lable += i.ToString() + ","; });
                lable = lable.Substring(0, lable.Length - 1);
                extract.SelectedTypeString = lable;

                // The tracking event carries the label as built just above, so it must be set
                // before this call.
                ModuleParameter.SubmitAction(EventAction.GoogleCloudExportToDevice, TrackingLableType.ExtractType, new object[] { "Click", extract.SelectedTypeString });
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountSelectionDeviceView);
            }
        }

        /// <summary>
        /// Checks registration before anything else, so an unregistered user keeps the previous
        /// result records.
        /// </summary>
        public override void OnCommandToPC()
        {
            if (!base.CheckIsRegisted(PageType.Extract, string.Empty, true))
                return;
            ResultDataManager.ClearRecord();

            // When this stored setting is true, the data-type dialog is skipped and navigation
            // goes straight to the device selection view.
            bool suppressPage = ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.LastPath, CSecondNodeKey.SuppressPage_Extract_SelectExportDataTypeView);
            extract.googleParameter.transferType = TransferType.ToPC;
            List<DataItemBase> currentSelectData = new List<DataItemBase>();
            // Only GetSelectData(false) is used here, and App items are not put in the map, unlike
            // the device export.
            currentSelectData.AddRange(this.GetSelectData(false));
            Dictionary<DataCategory, List<object>> transferData = new Dictionary<DataCategory, List<object>>();
            transferData.Add(DataCategory.Photo, currentSelectData.Where(j => j.ItemType == DataCategory.Photo).Select(j => j.OriginalData).ToList());
            transferData.Add(DataCategory.Calendars, currentSelectData.Where(j => j.ItemType == DataCategory.Calendars).Select(j => j.OriginalData).ToList());
            transferData.Add(DataCategory.Contact, currentSelectData.Where(j => j.ItemType == DataCategory.Contact).Select(j => j.OriginalData).ToList());
            extract.googleParameter.TransferData = transferData;

            string lable = "";
            // Unlike the device path, there is no empty-selection check here, so the label is
            // empty when nothing is selected.
            transferData.Where(j => j.Value.Count > 0).Select(j => j.Key).ToList().ForEach(i => { lable += i.ToString() + ","; });
            lable = lable.TrimEnd(',');
            extract.SelectedTypeString = lable;

            ModuleParameter.SubmitAction(EventAction.GoogleCloudExportToPC, TrackingLableType.ExtractType, new object[] { "Click", extract.SelectedTypeString });

            if (suppressPage)
            {
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountSelectionDeviceView);
            }
            else
            {
                DialogParameters par = new DialogParameters();
                par.Add(DialogWindowParameter.SelectedTransferData.ToString(), transferData);
                // The dialog receives the same transfer map stored on the parameter; navigation
                // happens only if the dialog returns a positive result.
                DialogWindowResult RequestResult = OpenDialogWindowNew(DialogWindowName.ExtractSelectDataTypeView, par, string.Empty, true);
                if (RequestResult.Result)
                {
                    RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountSelectionDeviceView);
                }
            }
        }

        public override void OnItemsClickCommand(object obj)
        {
            base.OnItemsClickCommand(obj);

            // The clicked object's text becomes the single-export format read by the next view.
            extract.googleParameter.singleExportDataFormat = obj.ToString();
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountSelectionDeviceView);
        }

        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {
            // The cast fails if the shared module parameter is not an ExtractModuleParameter.
            extract = (ExtractModuleParameter)ModuleParameter;
            Email = extract.googleParameter.CloudInfo.UserInfo.email;
            ModuleParameter.SubmitAction(EventAction.GoogleCloudDetail);

            IsShowToDevice = true;
            IsToDeviceEnabled = true;

            extract.NavigationBarVM.IsShowBackButton = true;
            extract.NavigationBarVM.IsBackButtonEnabled = true;

            // When the view is reached by going back, the categories and data already built are
            // kept and nothing is reloaded.
            if (extract.googleParameter.isBack)//如果是返回过来的
                return;

            CategoryRoot.CategoryName = extract.googleParameter.CloudInfo.UserInfo.name;
            // The category root name must be set before GetCloudData rebuilds the child
            // categories.
            GetCloudData();


        }

        /// <summary>
        /// Returns without calling onComplete when no Contact category was created, so the
        /// completion target counts only the types that were selected.
        /// </summary>
        private void LoadContact(Action onComplete)
        {
            if (CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Contact) == null)
                return;

            FunctionInvoke.InvokeByThread(() =>
            {
                // The fetch runs on a worker thread; the model is built on the main thread because
                // it changes collections bound to the view.
                _contacts = _goolgeRetore.GetGoogleData<GoogleContactData>(GoogleDataTypeEnum.Contact, Email, null, "");
                FunctionInvoke.InvokeByMainThread(() => { this.CreateContactsModel(_contacts); });
            }, "Google_Loading_Contact"
            , (error) => Trace.TraceError("Google loading contact data error:" + error)
            , (r) => { onComplete(); }
            );
        }

        private void LoadCalendar(Action onComplete)
        {
            if (CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Calendars) == null)
                return;

            FunctionInvoke.InvokeByThread(() =>
            {
                _calenders = _goolgeRetore.GetGoogleData<GoogleCalendarEntity>(GoogleDataTypeEnum.Calendar, Email, null, "");
                FunctionInvoke.InvokeByMainThread(() => { this.CreateCalenderModel(_calenders); });
            }, "Google_Loading_Calendar"
            , (error) => Trace.TraceError("Google loading calendar data error:" + error)
            , (r) => { onComplete(); }
            );
        }

        /// <summary>
        /// GetPhotos makes several sequential service calls, all kept on the worker thread.
        /// </summary>
        private void LoadPhotos(Action onComplete)
        {
            if (CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Photo) == null)
                return;

            FunctionInvoke.InvokeByThread(() =>
            {
                var album_photos = GetPhotos();
                FunctionInvoke.InvokeByMainThread(() => { this.CreatePhotoModel(album_photos); });
            }, "Google_Loading_Photos"
            , (error) => Trace.TraceError("Google loading photo data error:" + error)
            , (r) => { onComplete(); }
            );
        }

        /// <summary>
        /// Remembers the chosen category so the loading and has-data flags reflect it.
        /// </summary>
        protected override void OnSelectCategoryChanged(DataCategoryBase category)
        {
            base.OnSelectCategoryChanged(category);
            this._currentDataCategory = category.CategoryType;
            UpdateCurrentCategoryView();
        }

        /// <summary>
        /// Sets the loading flag, rebuilds the categories and resets the counter before any loader
        /// starts, so no completion is counted against stale state.
        /// </summary>
        private void GetCloudData()
        {
            IsLoadingData = true;
            CreateCategoryModel();
            RegistCategorySelectionChangeEvent();
            _loadTaskCount = 0;

            // Each loader only schedules its work and returns, so the three fetches can run at the
            // same time.
            LoadContact(onComplete);
            LoadCalendar(onComplete);
            LoadPhotos(onComplete);
        }

        private void onComplete()
        {
            // Interlocked is used because completions may arrive from different threads. For
            // example, with Contact and Photo selected the target is 2, and LoadDataFinished runs
            // after the second completion.
            Interlocked.Increment(ref _loadTaskCount);
            if (_loadTaskCount == extract.googleParameter.SelectTypeList.Count())
            {
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    LoadDataFinished();
                });
            }
        }

        private void UpdateCurrentCategoryView()
        {
            // Copies the loading flag and whether the category has any items from the current
            // category into the view.
            var currentCategory = CategoryItems.FirstOrDefault((j) => j.CategoryType == this._currentDataCategory);
            IsLoadingData = currentCategory.IsLoadingData;
            IsHasData = currentCategory.GetTotalCount() > 0;
        }

        #region 获取google云端照片根据相册区分

        /// <summary>
        /// Makes one call for the album list and one for all photos, then one per album. The result
        /// maps each album to its photo list.
        /// </summary>
        private Dictionary<AlbumData, List<ItemMetaData>> GetPhotos()
        {
            List<AlbumData> album_list = _goolgeRetore.GetGoogleData<AlbumData>(GoogleDataTypeEnum.Album, Email, null, "");

            Dictionary<AlbumData, List<ItemMetaData>> album_photos = new Dictionary<AlbumData, List<ItemMetaData>>();

            List<ItemMetaData> total = _goolgeRetore.GetGoogleData<ItemMetaData>(GoogleDataTypeEnum.GooglePhoto, Email, null, null);
            // An "All photos" entry with a localized name goes in first, but only when the full
            // photo list is non-empty.
            if (total != null && total.Any())
            {
                AlbumData album = new AlbumData { Name = base.GetResourceValue("All_Photos"), Count = total.Count };
                album_photos.Add(album, total);
            }

            if (album_list.Any())
            {
                foreach (var album in album_list)
                {
                    var photos = _goolgeRetore.GetGoogleData<ItemMetaData>(GoogleDataTypeEnum.GooglePhoto, Email, null, album.Id);

                    // An album whose photo fetch returns null is left out of the result, with a
                    // warning.
                    if (photos == null)
                    {
                        Trace.TraceWarning("Get photos from  album is null.");
                        continue;
                    }
                    album_photos.Add(album, photos);
                }
            }
            return album_photos;
        }

        #endregion

        /// <summary>
        /// Resets the view, then creates one category per selected type in selection order, each
        /// added both to CategoryItems and under CategoryRoot.
        /// </summary>
        private void CreateCategoryModel()
        {
            ResetProperty();
            CategoryItems.Clear();

            this.extract.googleParameter.SelectTypeList.ForEach(i =>
            {
                // Each selected value is turned into an int, then a DataType, then a DataCategory;
                // a type with no mapping becomes Unknow.
                var category = new DataCategoryBase(TransferSupportType((DataType)Convert.ToInt32(i)), false);
                CategoryItems.Add(category);
                CategoryRoot.Child.Add(category);
                category.Parent = CategoryRoot;
            });
        }

        /// <summary>
        /// Only the feed entries of the first returned contact result are used.
        /// </summary>
        private void CreateContactsModel(List<GoogleContactData> contacts)
        {
            var buff = CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Contact);
            if (buff == null)
                return;
            // Checking stays off while items are built; SetChcekEnabled turns it back on if any
            // contacts were added.
            buff.IsCheckEnabled = false;
            List<EntryItem> entry = contacts.FirstOrDefault()?.feed?.entry;
            // Starts at the raw entry count and loses one for each skipped entry; e.g. 10 entries,
            // 3 with neither phone nor email, gives 7.
            buff.ItemCount = entry == null ? 0 : entry.Count;

            if (entry != null)
                foreach (var i in entry)
                {
                    if ((i.phoneNumber == null || !(i.phoneNumber.Any())) && (i.email == null || !(i.email.Any())))
                    {
                        buff.ItemCount--;
                        continue;
                    }
                    var contact = new DataContact();
                    // The name is the title followed by the nickname in parentheses; if it ends up
                    // empty, the first email address and then the first phone number are used
                    // instead.
                    contact.NickName = i.title?.title + (i.contactNickName == null ? "" : "  (" + i.contactNickName?.nickName + ")");
                    contact.BirthStr = i.contactBirthday?.when;
                    if (contact.NickName.IsNullOrEmpty() && i.email != null && i.email.Any())
                    {
                        contact.NickName = i.email[0].address;
                    }
                    if (contact.NickName.IsNullOrEmpty() && i.phoneNumber != null && i.phoneNumber.Any())
                    {
                        contact.NickName = i.phoneNumber[0].phoneNumber;
                    }
                    i.email?.ForEach(j => { contact.Email.Add(new ValueModel { Lable = j.label, Value = j.address }); });
                    i.phoneNumber?.ForEach(j => { contact.PhoneNumber.Add(new ValueModel { Lable = j.label, Value = j.phoneNumber }); });
                    i.website?.ForEach(j => { contact.WebSite.Add(new ValueModel { Lable = j.label, Value = j.href }); });
                    i.organization?.ForEach(j =>
                    {
                        // Each organization that qualifies overwrites the one before it, so the
                        // last one wins. Parts are joined as "Org-Dept-Title", with any missing
                        // part left empty.
                        if (j.orgName != null || (j.orgDepartment != null && j.orgTitle != null))
                        {
                            contact.Organization = j.orgName?.orgName + "-" + j.orgDepartment?.orgDepartment + "-" + j.orgTitle?.orgTitle;
                        }
                    });
                    // Address parts are joined as country, city, region and street with no
                    // separators, and the label is left empty.
                    i.postalAddress?.ForEach(j => { contact.postalAddress.Add(new ValueModel { Lable = "", Value = j.country?.t + j.city?.t + j.region?.t + j.street?.t }); });
                    if (i.content != null)
                    {
                        contact.Mark = i.content.remark;
                    }
                    // The raw entry is kept as OriginalData; it is what goes into the transfer map
                    // on export.
                    contact.OriginalData = i;
                    contact.Parent = buff;
                    buff.Child.Add(contact);
                }
            SetChcekEnabled(buff);
        }

        private void CreateCalenderModel(List<GoogleCalendarEntity> calenders)
        {
            var buff = CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Calendars);
            if (buff == null)
                return;

            // Each calendar with at least one event becomes a group named by its summary;
            // calendars with no events are skipped.
            foreach (var i in calenders)
            {
                if (i.GoogleCalendarEvent.items.Count == 0)
                    continue;
                var group = new DataCalendarGroup();
                group.GroupName = i.GoogleCalendarEvent.summary;
                foreach (var j in i.GoogleCalendarEvent.items)
                {
                    var data = new DataCalendar();
                    data.Description = j.description;
                    DateTime buffTime;
                    // Times that fail to parse are left unset.
                    if (!j.start.dateTime.IsNullOrEmpty() && DateTime.TryParse(j.start.dateTime, out buffTime))
                    {
                        data.StartDateTime = buffTime;
                    }
                    if (!j.end.dateTime.IsNullOrEmpty() && DateTime.TryParse(j.end.dateTime, out buffTime))
                    {
                        // End times are parsed a second time from the string; the value equals the
                        // one TryParse produced.
                        data.EndDateTime = DateTime.Parse(j.end.dateTime);
                    }
                    data.Title = j.summary;
                    data.OriginalData = j;
                    data.Parent = group;
                    group.Child.Add(data);
                }
                group.Parent = buff;
                buff.Child.Add(group);
            }

            // The count is the total number of events across groups, e.g. groups of 3 and 5 events
            // give 8.
            buff.ItemCount = buff.Child.Sum(j => j.Child.Count);

            SetChcekEnabled(buff);
        }

        /// <summary>
        /// Marks a category as loaded, allows checking only when it has children, refreshes the
        /// view flags and registers the selection-change event again.
        /// </summary>
        void SetChcekEnabled(DataCategoryBase buff)
        {
            buff.IsLoadingData = false;
            buff.IsCheckEnabled = buff.Child.Any();
            UpdateCurrentCategoryView();
            RegistCategorySelectionChangeEvent();
        }

        /// <summary>
        /// The category count comes from the entry whose name matches the localized "All photos"
        /// text; albums with an empty list get no album node.
        /// </summary>
        private void CreatePhotoModel(Dictionary<AlbumData, List<ItemMetaData>> album_photos)
        {
            var buff = CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Photo);
            foreach (var i in album_photos.Keys)
            {
                if (i.Name == GetResourceValue("All_Photos"))
                    buff.ItemCount = album_photos[i].Count;
                if (album_photos[i].Count == 0)
                {
                    Trace.TraceWarning("Get photos from  album is null.");
                    continue;
                }
                // The album's shown count comes from AlbumData.Count, not from the length of the
                // fetched list.
                BuildPhotos(buff, i.Name, i.Count, album_photos[i]);
            }
            SetChcekEnabled(buff);
        }

        /// <summary>
        /// Builds one album node under the category and one photo node for each item in the list.
        /// </summary>
        void BuildPhotos(DataCategoryBase buff, string albumName, int photoCount, List<ItemMetaData> photos)
        {
            var album = new DataAlbum();
            album.AlbumName = albumName;
            album.ItemCount = photoCount;
            album.Parent = buff;
            buff.Child.Add(album);
            foreach (var j in photos)
            {
                var photo = new DataPhoto();
                photo.FileName = j.Name;
                try
                {
                    // The extension keeps its dot and is upper-cased, e.g. "IMG_1.jpg" gives
                    // ".JPG". If the name makes Path.GetExtension throw ArgumentException, the
                    // format is left unset and a warning is traced.
                    photo.FileFormat = Path.GetExtension(j.Name)?.ToUpper();
                }
                catch (ArgumentException e)
                {
                    Trace.TraceWarning("Get google media file extension error:" + e.Message);
                }
                photo.CreateTime = DateTime.Parse(j.CreateTime);
                // The export uses this download descriptor; its FileType is read from the photo
                // node's ItemType.
                photo.OriginalData = new MediaModel
                {
                    DownloadUrl = j.DownloadUrl,
                    FileSize = j.Size,
                    FileName = j.Name,
                    FileType = photo.ItemType
                };
                photo.FileSize = j.Size;
                album.Child.Add(photo);
                photo.Parent = album;
                photo.ThumbnailUrl = j.ThumbnailUrl;
            }
            // An album can be checked only when it has at least one photo.
            album.IsCheckEnabled = album.Child.Any();
        }

        /// <summary>
        /// Maps only Photo, Contact and Calendar; every other DataType gives Unknow.
        /// </summary>
        private DataCategory TransferSupportType(DataType fileType)
        {
            DataCategory dataCategory = DataCategory.Unknow;
            switch (fileType)
            {
                case DataType.Photo:
                    dataCategory = DataCategory.Photo; break;
                case DataType.Contact:
                    dataCategory = DataCategory.Contact; break;
                case DataType.Calendar:
                    dataCategory = DataCategory.Calendars; break;
            }

            return dataCategory;
        }

        public override void OnCommandToTrash()
        {
        }
    }
}
