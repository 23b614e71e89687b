/*
 * Groups the calls with one contact under a title, a call count and an icon, and links the group's
 * checked state with that of its calls. Assigning CallList subscribes the group to each call's
 * SelectedEvent. When a call changes, CallSelected recomputes the group's IsChecked; when the
 * group itself changes, SelectChanged pushes its state down to every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Utilities.ThreadInvoke;
using Utilities.WPF.Photo;

namespace Service.Export.Model.SocailModel
{
    public class SocialCallGroupModel : SelectableBase
    {
        private string callTitle;
        private int callCount;
        private string callCountStr;
        private byte[] iconBytes;
        private ImageSource iconImage;
        private List<SocialCallModel> callList;

        public SocialCallGroupModel()
        {

        }
        /// <summary>
        /// Requires CallList to be set. The pushed state is true only when IsChecked is true, so
        /// both false and null clear every call, and each call's SetSelectState keeps it from
        /// raising its event back.
        /// </summary>
        protected override void SelectChanged()
        {
            base.SelectChanged();
            if (IsStop)
                return;
            callList.ForEach(p=>p.SetSelectState(IsChecked == true));
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string CallTitle
        {
            get { return callTitle; }
            set
            {
                this.SetProperty<string>(ref callTitle, value);
                this.Title = callTitle;
            }
        }

        /// <summary>
        /// 通话次数
        /// </summary>
        public int CallCount
        {
            get { return callCount; }
            set
            {
                SetProperty(ref callCount, value);
            }
        }

        /// <summary>
        /// 通话次数字符串
        /// </summary>
        public string CallCountStr
        {
            get { return callCountStr; }
            set
            {
                SetProperty(ref callCountStr, value);
            }
        }

        /// <summary>
        /// 头像数据
        /// </summary>
        public byte[] IconBytes
        {
            get { return iconBytes; }
            set { SetProperty(ref iconBytes, value); }
        }

        /// <summary>
        /// 头像预览
        /// </summary>
        public ImageSource IconImage
        {
            get
            {
                // The decoded image is cached. When IconBytes is missing or empty, DefultHead is
                // returned without caching. Once an image is cached, a later IconBytes value is
                // not decoded again.
                if (iconImage != null)
                    return iconImage;
                if (IconBytes == null || IconBytes.Length == 0)
                    return DefultHead;

                iconImage = ImageHelper.GetBitMapSource(IconBytes);
                return iconImage;
            }
        }

        /// <summary>
        /// 通话记录
        /// </summary>
        public List<SocialCallModel> CallList
        {
            get { return callList; }
            set
            {
                SetProperty(ref callList, value, CallListChanged);
            }
        }

        private void CallListChanged()
        {
            callList.ForEach(p =>
            {
                // Removing before adding keeps a call that is already wired from getting the
                // handler twice when a new list holding it is assigned.
                p.SelectedEvent -= CallSelected;
                p.SelectedEvent += CallSelected;
            });
        }

        private void CallSelected()
        {
            // IsStop makes the group's SelectChanged return early, so recomputing its state
            // neither raises SelectedEvent nor pushes the state back down to the calls.
            IsStop = true;
            int total = callList.Count;
            int selectCount = callList.Count(p => p.IsChecked == true);
            // Example: of 3 calls, 0 checked gives false, 3 gives true and 1 gives null; an empty
            // list also gives false, because the zero case is tested first.
            if (selectCount == 0)
            {
                IsChecked = false;
            }
            else if (total == selectCount)
            {
                IsChecked = true;
            }
            else
            {
                IsChecked = null;
            }
            IsStop = false;
        }
    }
}
