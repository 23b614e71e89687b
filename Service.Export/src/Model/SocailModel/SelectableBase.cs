/*
 * Gives social-record view models a shared checked state, a title and default icon images loaded
 * from application resources. Changing IsChecked through its setter runs SelectChanged, which
 * raises SelectedEvent unless IsStop is set. SetSelectState sets IsStop around the assignment, so
 * a state can be pushed in without raising the event. Derived classes read the protected default
 * images and override SelectChanged to react to changes.
 */
using Resource.Utilities;
using System;
using System.Windows.Media;
using Utilities.ThreadInvoke;
using Utilities.WPF.Photo;

namespace Service.Export.Model.SocailModel
{
    /*社交基类型*/
    public class SelectableBase : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// This is a plain delegate field rather than an event, so owners add and remove handlers
        /// on it directly; a call group subscribes to each of its calls here.
        /// </summary>
        public Action SelectedEvent;
      
        /// <summary>
        /// 头像类型
        /// </summary>
        #region 加载部分的头像。
        protected ImageSource DefultHead;
        protected ImageSource DefultGroupHead;
        protected ImageSource DefultLocation_L;
        protected ImageSource DefultLocation_R;
        #endregion

        #region 文件的类型
        protected ImageSource DefultFile;
        protected ImageSource DefultVideo;
        protected ImageSource DefultPackage;
        protected ImageSource DefultMusic;
        protected ImageSource DefultImage;
        #endregion


        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get;
            set;
        } = "";
        public SelectableBase()
        {
             // Runs the resource lookups on the main thread; both head images use the same key.
             FunctionInvoke.InvokeByMainThread(() =>
            {
                DefultHead = GetResourceValue("IMG_file_users");
                DefultGroupHead = GetResourceValue("IMG_file_users");
                DefultLocation_R = GetResourceValue("IMG_file_right_address");
                DefultLocation_L = GetResourceValue("IMG_file_left_address");
                DefultFile = GetResourceValue("IMG_Chat_Attachment_Default");
                DefultMusic = GetResourceValue("IMG_file_music");
                DefultImage = GetResourceValue("IMG_file_picture");
                DefultVideo = GetResourceValue("IMG_file_video");
                DefultPackage = GetResourceValue("IMG_file_package");
            });
        }

        private ImageSource GetResourceValue(string key)
        {
            return ResourceManager.GetImageSourceValue(key);
        }



        /// <summary>
        /// While true, SelectChanged returns early and no SelectedEvent is raised.
        /// </summary>
        protected bool IsStop = false;
        protected bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                SetProperty(ref isSelected, value);
            }
        }


        protected bool? isChecked= false;
        public bool? IsChecked
        {
            get
            {
                return isChecked=true;
            }
            set
            {
                // Prism's SetProperty calls SelectChanged only when the stored value actually
                // changes.
                SetProperty(ref isChecked, value,SelectChanged);
            }
        }
        /// <summary>
        /// 选中状态改变
        /// </summary>
        protected virtual void SelectChanged()
        {
            if (IsStop) return;
            SelectedEvent?.Invoke();
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        protected void IsSelectedChanged()
        {
            if (IsStop) return;
            SelectedEvent?.Invoke();
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="isSelected"></param>
        public void SetSelectState(bool isSelected)
        {
            // IsStop is raised only for the length of the assignment, so a state pushed in from
            // outside does not echo back to SelectedEvent subscribers.
            IsStop = true;
            IsChecked =  isSelected;
            IsStop = false;
        }
    }
}
