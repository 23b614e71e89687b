/*
 * Models one contact entry in the displayed-data tree. It has a nickname, a few text fields, and
 * lists of labelled values for phones, emails, websites and postal addresses. Search matches the
 * nickname, phones or emails and recurses into the cached children. Selection returns the original
 * contact when it is checked and passes the deleted filter.
 */
using Project.Enums.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;

namespace Module.Base.Model.DataDisplayed.Data
{
    public class DataContact : DataItemBase
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Mark { get; set; }
        /// <summary>
        /// 组织
        /// </summary>
        public string Organization { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        public string BirthStr { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public List<ValueModel> PhoneNumber { get; set; }
        /// <summary>
        /// 网站
        /// </summary>
        public List<ValueModel> WebSite { get; set; }
        /// <summary>
        /// 邮编
        /// </summary>
        public List<ValueModel> postalAddress { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public List<ValueModel> Email { get; set; }


        /// <summary>
        /// The value lists start empty, so IsMatchSearch can enumerate PhoneNumber and Email
        /// without null checks unless a caller replaces them with null.
        /// </summary>
        public DataContact()
        {
            PhoneNumber = new List<ValueModel>();
            Email = new List<ValueModel>();
            WebSite = new List<ValueModel>();
            postalAddress = new List<ValueModel>();
            ItemType = DataCategory.Contact;

        }

        /// <summary>
        /// Children that match are kept. A child that does not match is searched recursively and
        /// kept only if one of its own children matched.
        /// </summary>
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
            // Phone values are compared against the lowered text without being lowered
            // themselves, so case matters for them. A null Value throws.
            return (NickName?.ToLower().Contains(searchText) ?? false) || PhoneNumber.FirstOrDefault(p => p.Value.Contains(searchText)) != null || Email.FirstOrDefault(p => p.Value.ToLower().Contains(searchText)) != null;
        }

        /// <summary>
        /// Returns the original contact when it is checked. When isDeleted is true it must also be
        /// marked deleted; otherwise the list is empty.
        /// </summary>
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

    /// <summary>
    /// One labelled entry in a contact's phone, email, website or address list.
    /// </summary>
    public class ValueModel
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string Lable { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }
    }
}
