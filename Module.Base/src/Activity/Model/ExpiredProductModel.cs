/*
 * Represents one expired product row, with a bindable name, numeric product ID, order number and
 * usage text, plus two commands. ReplaceCommand passes the feature code and product ID to the
 * replace-product dialog and then opens it. ToGetCommand hands a fixed web address to
 * WebTool.OpenWebPage.
 */
using Module.Base.ViewModel;
using Prism.Commands;
using Project.Enums.Control;
using System.Diagnostics;

namespace Module.Base.Activity.Model
{
    public class ExpiredProductModel: ViewModelBase
    {
        /// <summary>
        /// A plain auto-property with no change notification; Replace reads it to build the dialog
        /// parameter.
        /// </summary>
        public string FeatureCode { get; set; }
        private string _FeatureName;//到期的产品名称
        public string FeatureName
        {
            get { return _FeatureName; }
            set { SetProperty(ref _FeatureName, value); }
        }
        private int _ProductID;//到期的产品ID
        public int ProductID
        {
            get { return _ProductID; }
            set { SetProperty(ref _ProductID, value); }
        }
        private string _OrderID;//到期的产品订单号
        public string OrderID
        {
            get { return _OrderID; }
            set { SetProperty(ref _OrderID, value); }
        }
        private string _LimitStr;//  1/1设备   0/0电脑  到期的产品设备和电脑占用情况显示
        public string LimitStr
        {
            get { return _LimitStr; }
            set { SetProperty(ref _LimitStr, value); }
        }

        private bool _isExitsOtherOrder;
        /// <summary>
        /// 是否存在可替换的订单
        /// </summary>
        public bool isExitsOtherOrder
        {
            get { return _isExitsOtherOrder; }
            set { SetProperty(ref _isExitsOtherOrder, value); }
        }
        public DelegateCommand<object> ToGetCommand { get; set; }
        public DelegateCommand<object> ReplaceCommand { get; set; }
		public ExpiredProductModel()
        {
            ToGetCommand = new DelegateCommand<object>(OnGet);
            ReplaceCommand = new DelegateCommand<object>(Replace);
        }
        void Replace(object arg)
        {
            // The command argument is only checked for null; its value is not otherwise used.
            if (arg != null)
            {
                // The parameter must be added before OpenDialogWindow.
                // ReplaceProductViewModel.DialogOpened reads it back as a ValueTuple<string, int>
                // under ReplaceProductParm, so the order (code, ID) must stay matched to Item1 and
                // Item2 there.
                AddDialogWindowParameter(DialogWindowParameter.ReplaceProductParm, (FeatureCode, ProductID));
                OpenDialogWindow(DialogWindowName.ReplaceProductWindow);
            }
            else
            {
                Trace.TraceError("Replace parameter is Null");
            }
        }
        void OnGet(object arg)
        {
            var url = "https://www.sample-vendor.example/de/droidkit/upgrade-android.htm?ref=chip";
            global::Utilities.TWeb.WebTool.OpenWebPage(url);
        }
    }
}
