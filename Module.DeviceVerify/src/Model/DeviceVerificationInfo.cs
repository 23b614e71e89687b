/*
 * Models one row of a verification result table. It holds the test item, its factory value, the
 * value read from the report, a normal/abnormal flag with its text, and a status image and text
 * brush. The row's Index also sets a 0/1 value used to alternate row background colours. The
 * remaining properties are plain bindable values stored through SetProperty.
 */
using Module.Base.ViewModel;
using System;
using System.Windows.Media;

namespace Module.DeviceVerify.Model
{
    public class DeviceVerificationInfo : ViewModelBase
    {
        #region 序号
        private int index;
        /// <summary>
        /// 序号
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {

                // The setter assigns the field directly instead of going through SetProperty, then
                // derives the alternating colour value from the new index.
                index = value;
                // The remainder alternates with the row number. Index 4 gives 0 and index 5 gives
                // 1. In C# a negative odd index gives -1, which falls outside the 0/1 pair.
                colorindex = index % 2;
                RaisePropertyChanged("index");

            }
        }

        //设备详细信息背景色
        private int colorindex;
        /// <summary>
        /// Coloindex is normally derived from Index, but it can still be set directly. The last
        /// write, whether from Index or from this setter, wins.
        /// </summary>
        public int Coloindex
        {
            get { return colorindex; }
            set
            {
                this.SetProperty(ref colorindex, value, "Coloindex");
            }
        }
        #endregion

        #region 测试项目
        private string testItem;
        /// <summary>
        /// 测试项目
        /// </summary>
        public string TestItem
        {
            get { return testItem; }
            set
            {
                this.SetProperty(ref testItem, value, "TestItem");
            }
        }
        #endregion

        #region 出厂值
        private string factoryValue;
        /// <summary>
        /// 出厂值
        /// </summary>
        public string FactoryValue
        {
            get { return factoryValue; }
            set
            {
                this.SetProperty(ref factoryValue, value, "FactoryValue");
            }
        }
        #endregion

        #region 报告读出值
        private string readValue;
        /// <summary>
        /// 报告读出值
        /// </summary>
        public string ReadValue
        {
            get { return readValue; }
            set
            {
                this.SetProperty(ref readValue, value, "ReadValue");
            }
        }
        #endregion

        #region 是否正常
        private bool _isNormal;
        /// <summary>
        /// 是否正常
        /// </summary>
        public bool IsNormal
        {
            get { return _isNormal; }
            set
            {
                this.SetProperty(ref _isNormal, value, "IsNormal");
            }
        }
        #endregion

        #region 测试是否正常描述
        private string _isNormalStr;
        /// <summary>
        /// 测试是否正常描述
        /// </summary>
        public string IsNormalStr
        {
            get { return _isNormalStr; }
            set
            {
                this.SetProperty(ref _isNormalStr, value, "IsNormalStr");
            }
        }
        #endregion
        #region 测试是否正常图片
        /// <summary>
        /// ImageSource and Brush are WPF objects, so these properties carry display resources
        /// rather than test data.
        /// </summary>
        private ImageSource _teststatus;
        public ImageSource TestStatus
        {
            get { return _teststatus; }
            set
            {
                this.SetProperty(ref _teststatus, value, "TestStatus");
            }
        }
        #endregion
        #region 测试是否正常字体颜色
        private Brush _strforeground;
        public Brush StrForeground
        {
            get { return _strforeground; }
            set
            {
                this.SetProperty(ref _strforeground, value, "StrForeground");
            }
        }
        #endregion
    }
}
