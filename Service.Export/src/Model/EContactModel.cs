using System;
using System.Collections.Generic;

namespace Service.Export.Model
{
    /// <summary>
    /// 联系人JSON数据实体类
    /// </summary>
    public class EContactModel : EModelBase
    {
        /// <summary>
        /// 通过全名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 通过名
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// 通过中间名
        /// </summary>
        public string MiddleName { get; set; }

        /// <summary>
        /// 通过姓
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// 通过昵称
        /// </summary>
        public string NickName { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 公司部门
        /// </summary>
        public string CompanyDepartment { get; set; }

        /// <summary>
        /// 公司职能
        /// </summary>
        public string CompanyPosition { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 生日字符
        /// </summary>
        public string BirthdayString { get; set; }

        /// <summary>
        /// 电话号码
        /// </summary> 
        public List<KeyValue> PhoneNumber { get; set; }

        /// <summary>
        /// 邮件地址
        /// </summary> 
        public List<KeyValue> Email { get; set; }

        /// <summary>
        /// 即时通讯帐号
        /// </summary>
        public List<KeyValue> InstantMessaging { get; set; }

        /// <summary>
        /// 完整地址集合(地址,定位 ---> KeyValueProperty)
        /// </summary> 
        public List<KeyValue> FullAddresses { get; set; }

        /// <summary>
        /// 关系人集合(父母,妻子等... ---> KeyValueProperty)
        /// </summary>
        public List<KeyValue> RelatedPerson { get; set; }

        /// <summary>
        /// 网址集合(备注们,备注,公司,搜狐首页... --> KeyValueProperty)
        /// </summary>
        public List<KeyValue> Website { get; set; }

        /// <summary>
        /// Every list starts empty, never null, so exporters can add or enumerate entries without
        /// null checks.
        /// </summary>
        public EContactModel()
        {
            this.PhoneNumber = new List<KeyValue>();
            this.Email = new List<KeyValue>();
            this.InstantMessaging = new List<KeyValue>();
            this.FullAddresses = new List<KeyValue>();
            this.RelatedPerson = new List<KeyValue>();
            this.Website = new List<KeyValue>();
        }
    }

    /// <summary>
    /// A label and value pair used for a contact's phones, emails, messaging accounts, addresses,
    /// related people and websites.
    /// </summary>
    public class KeyValue
    {
        private string key;
        
        public string Key
        {
            get
            {
                // A null key is replaced by an empty string and stored, so Key never returns null
                // even when it was never set or was set to null.
                if (string.IsNullOrEmpty(key))
                {
                    key = "";
                }
                return key;
            }
            set
            {
                key = value;
            }
        }

        public string Value { get; set; }
    }

}
