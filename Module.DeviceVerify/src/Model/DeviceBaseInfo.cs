/*
 * Backs one device's summary panel with bindable text and flag properties and four commands that
 * open web pages. Each setter stores its value through SetProperty, so a binding can update when a
 * field changes. The constructor builds the commands once. Each command looks up its address by
 * resource key only when it runs. Only the warranty query reads device data, and it takes
 * SerailNumberStr at click time, so that property must be filled before the command is used.
 */
using Module.Base.ViewModel;
using Prism.Commands;
using Utilities.TWeb;

namespace Module.DeviceVerify.Model
{
    public class DeviceBaseInfo : ViewModelBase
    {
        #region 生产日期
        private string _productionData;
        /// <summary>
        /// 生产日期
        /// </summary>
        public string ProductionData
        {
            get { return _productionData; }
            set
            {
                // Each setter passes its own property name as a string literal, so renaming a
                // property also means renaming the string in its setter.
                this.SetProperty(ref _productionData, value, "ProductionData");
            }
        }
        #endregion

        #region 有限保修期
        private string _limitWarranty;
        /// <summary>
        ///  有限保修期
        /// </summary>
        public string LimitWarranty
        {
            get { return _limitWarranty; }
            set
            {
                this.SetProperty(ref _limitWarranty, value, "LimitWarranty");
            }
        }
        #endregion

        #region AppleI="FiveYard">iCloud</a>
        private string _AppleIDLockAppleIDLockstr;
        public string AppleIDLockAppleIDLockStr
        {
            get { return _AppleIDLockAppleIDLockstr; }
            set
            {
                this.SetProperty(ref _AppleIDLockAppleIDLockstr, value, "AppleIDLockAppleIDLockStr");
            }
        }
        #endregion

        #region AppleIDLock="" />
        private bool _isAppleIDLockAppleIDLock;
        public bool IsAppleIDLockAppleIDLock
        {
            get { return _isAppleIDLockAppleIDLock; }
            set
            {
                this.SetProperty(ref _isAppleIDLockAppleIDLock, value, "IsAppleIDLockAppleIDLock");
            }
        }
        #endregion

        #region 激活
        private string _activated;
        /// <summary>
        /// 激活
        /// </summary>
        public string Activated
        {
            get { return _activated; }
            set
            {
                this.SetProperty(ref _activated, value, "Activated");
            }
        }
        #endregion

        #region 越狱状态
        private string isJalibroken;
        /// <summary>
        /// 越狱状态
        /// </summary>
        public string IsJalibroken
        {
            get { return isJalibroken; }
            set
            {
                this.SetProperty(ref isJalibroken, value, "IsJalibroken");
            }
        }
        #endregion

        #region 电池循环寿命
        private string _barreryLife;
        /// <summary>
        ///  电池循环寿命
        /// </summary>
        public string BarreryLife
        {
            get { return _barreryLife; }
            set
            {
                this.SetProperty(ref _barreryLife, value, "BarreryLife");
            }
        }
        #endregion

        #region 最近更改时间
        private string _changeTime;
        /// <summary>
        /// 最近更改时间
        /// </summary>
        public string ChangeTime
        {
            get { return _changeTime; }
            set
            {
                this.SetProperty(ref _changeTime, value, "ChangeTime");
            }
        }

        #endregion

        #region Iphone序列号
        private string _serialNumber;
        /// <summary>
        /// Iphone序列号
        /// </summary>
        public string SerailNumber
        {
            get { return _serialNumber; }
            set
            {
                // SerailNumber and SerailNumberStr are separate fields. Setting one leaves the
                // other unchanged, and only SerailNumberStr is read by the commands below.
                this.SetProperty(ref _serialNumber, value, "SerailNumber");
            }
        }
        #endregion

        #region SerailNumberStr="FiveYard">序列号匹配结果</a>
        private string _serialNumberStr;
        public string SerailNumberStr
        {
            get { return _serialNumberStr; }
            set
            {
                this.SetProperty(ref _serialNumberStr, value, "SerailNumberStr");
            }
        }
        #endregion

        #region UDIDMatch>UDID匹配结果</a>
        /// <summary>
        ///  UDID是否匹配
        /// </summary>
        private bool isuuidMatch;

        public bool IsUDIDMatch
        {
            get { return isuuidMatch; }
            set
            {
                this.SetProperty<bool>(ref isuuidMatch, value, "IsUDIDMatch");
            }
        }

        #endregion

        #region SerialatchCommand="" />
        private bool isSerialMatch;
        /// <summary>
        /// 序列号是否匹配
        /// </summary>
        public bool IsSerialMatch
        {
            get { return isSerialMatch; }
            set
            {
                this.SetProperty(ref isSerialMatch, value, "IsSerialMatch");
            }
        }
        #endregion

        #region UDIDMatch="" />
        private string _UDIDMatch;
        public string UDIDMatch
        {
            get { return _UDIDMatch; }
            set
            {
                this.SetProperty(ref _UDIDMatch, value, "UDIDMatch");
            }
        }
        #endregion

        #region 保修期查询
        /// <summary>
        ///  保修期查询
        /// </summary>
        public DelegateCommand OnLineQueryCommand { get; set; }
        #endregion
        #region  AppleIDLockCommand  // FiveYard
        /// <summary>
        /// The command properties have public setters, so any code holding the object can replace a
        /// command after the constructor has assigned it.
        /// </summary>
        public DelegateCommand AppleIDLockCommand { get; set; }
        #endregion
        #region 序列号匹配
        public DelegateCommand SerialatchCommandCommand { get; set; }
        #endregion
        #region //匹配
        public DelegateCommand UDIDMatchCommand { get; set; }
        #endregion

        /// <summary>
        /// Runs once per instance and creates every command, so a new DeviceBaseInfo already has
        /// all four commands set.
        /// </summary>
        public DeviceBaseInfo()
        {
            OnLineQueryCommand = new DelegateCommand(() =>
            {
                // The resource text is used as a format pattern, and SerailNumberStr goes into its
                // {0} slot. For example, with pattern "…?sn={0}" and value "ABC123", the page
                // opened is "…?sn=ABC123". A null SerailNumberStr is formatted as an empty string,
                // but a null pattern would make string.Format throw ArgumentNullException.
                WebTool.OpenWebPage(string.Format(GetResourceStringValue("URL_WarraytyQuery"), SerailNumberStr));
            });
            AppleIDLockCommand = new DelegateCommand(() =>
            {
                // This address is opened exactly as stored in the resource, with no device data
                // added.
                WebTool.OpenWebPage(GetResourceStringValue("URL_AppleIDLock"));
            });
            //匹配
            UDIDMatchCommand = new DelegateCommand(() =>
            {
                WebTool.OpenWebPage(GetResourceStringValue("URL_FiveYard"));
            });
            SerialatchCommandCommand = new DelegateCommand(() =>
            {
                WebTool.OpenWebPage(GetResourceStringValue("URL_SerialNumber"));
            });

        }
    }
}
