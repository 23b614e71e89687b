/*
 * Models a saved Wi-Fi network in the displayed-data tree. Password shows either the real password
 * or a fixed mask, depending on IsShowRealPassword. The CheckPassWord command asks a subscriber of
 * CheckIsRegistedEvent whether the real value may be shown. Search matches the network name, and
 * selection returns the original object.
 */
using Prism.Commands;
using Project.Enums.Data;
using Resource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataWiFi : DataItemBase
    {
        public string WiFiName { get; set; }

        public string RealPassword { get; set; }
        public const string _maskPassword = "******";
        private string password;

        public string Password
        {
            // The getter recomputes the shown text from IsShowRealPassword on every read, so any
            // value stored through the setter is replaced on the next read.
            get { 
                password = IsShowRealPassword ? RealPassword : _maskPassword;
                return password;
            }
            set { SetProperty(ref password, value); }
        }

        private bool isShowRealPassword;

        public bool IsShowRealPassword
        {
            get { return isShowRealPassword; }
            set {
                SetProperty(ref isShowRealPassword, value);
            }
        }

        /// <summary>
        /// With no subscriber, the null-conditional call in OnCheckPassWord yields false.
        /// </summary>
        public event Func<bool> CheckIsRegistedEvent;
        public DelegateCommand CheckPassWord { get; set; }

        public DataWiFi()
        {
            ItemType = DataCategory.Wifi;
            CheckPassWord = new DelegateCommand(OnCheckPassWord);
        }

        private void OnCheckPassWord()
        {
            // A true answer assigns an empty Password, which raises a change notification; the
            // getter then recomputes the shown text. A false or missing answer turns the
            // real-password display off.
            if (CheckIsRegistedEvent?.Invoke() ?? false)
            {
                Password = "";
            }
            else
            {
                IsShowRealPassword = false;
            }
        }
        protected override void OnSearchData(string searchText)
        {
            foreach (var item in _cacheChild)
            {
                if (item.IsMatchSearch(searchText))
                {
                    Child.Add(item);
                }
                else
                {
                    item.SearchData(searchText);
                    if (item.Child.Count > 0)
                    {
                        Child.Add(item);
                    }
                }
            }
            base.OnSearchData(searchText);
        }

        public override bool IsMatchSearch(string searchText)
        {
            searchText = searchText.ToLower();


            // Only WiFiName is searched, so a null name never matches.
            return WiFiName?.ToLower().Contains(searchText) ?? false;

        }

        public override List<object> GetSelectedItem(bool isDeleted)
        {
            var result = new List<object>();
            if (IsChecked == true)
            {
                if ((isDeleted && IsDeleted) || !isDeleted)
                {
                    result.Add(OriginalData);
                }
            }
            return result;
        }
    }
}
